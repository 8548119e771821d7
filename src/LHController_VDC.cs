/*
 * Wraps a native light-source controller library, imported with DllImport using the Cdecl
 * convention, in an instance class whose public methods each forward one call to a matching
 * private extern. A connection call (CreateEtheConnectionByIP over Ethernet, or InitSerialPort
 * over a serial port) makes the native side write a handle into the public ControllerHandle field
 * through a pinned pointer. Every other public method passes that stored value back as its first
 * argument, so a connection call comes first and DestroyEtheConnection or ReleaseSerialPort ends
 * the session. Values that the library returns arrive through pinned ref integers or
 * caller-supplied StringBuilder buffers. Every wrapper returns the native status code unchanged,
 * for comparison with LH_SUCCEED and the LH_ERR_ constants, and nothing is thrown for a failing
 * code.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LHController_VDC_CS
{
    /// <summary>
    /// LHController类，用于控制光源，该类封装光源提供的DLL接口
    /// </summary>

    public class LHController_VDC
    {
        //控制器的句柄值，每个控制器拥有一个句柄值，越过串口或者以太网初始化控制器，此为22位数值
        public Int64 ControllerHandle;
        //声明DLL文件名称
        const string OPTControler_DLL = "LHController_VDC.dll";
        #region 定义错误值
        /// <summary>
        /// 无错误时返回值
        /// </summary>
        public const Int32 LH_SUCCEED = 0;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_CREATEETHECON_FAILED = 1001;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_UNKNOWN = 1002;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_INVALIDHANDLE = 1003;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_MAXIMUM = 1004;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_INITSERIAL_FAILED = 1005;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_SEND_DATA = 1006;
        /// <summary>
        /// 通道索引越界
        /// </summary>
        public const Int32 LH_ERR_CHINDEX_OUTRANGE = 1007;
        /// <summary>
        /// 断开连接
        /// </summary>
        public const Int32 LH_ERR_DISCONNECTED = 1008;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_CHINDEX_LACK = 1009;
        /// <summary>
        ///  错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_BRIGHTNESS_LEVElL = 1010;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_TRIGGRRWIDTH = 1012;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_TRIGGRRMODE = 1013;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_VOLTAGE = 1014;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_DEFAULT = 1015;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_BAUDRATE = 1016;
        /// <summary>
        /// 错误提示模块1-6
        /// </summary>
        public const Int32 LH_ERR_PARAMETER = 1017;
        //错误码定义模块7 开关通道
        /// <summary>
        /// 开关通道，错误提示模块7
        /// </summary>
        public const Int32 LH_ERR_TURNONCH_FAILED = 1018;
        /// <summary>
        /// 开关通道，错误提示模块7
        /// </summary>
        public const Int32 LH_ERR_TURNOFFCH_FAILED = 1019;
        //错误码定义模块8 开关通道+亮度
        /// <summary>
        /// 开关通道+亮度，错误提示模块8
        /// </summary>
        public const Int32 LH_ERR_SETBRIGHTNESS_FAILED = 1020;
        /// <summary>
        /// 开关通道+亮度，错误提示模块8
        /// </summary>
        public const Int32 LH_ERR_READBRIGHTNESS_FAILED = 1021;
        //错误码定义模块9 闪光灯
        /// <summary>
        /// 闪光灯，错误提示模块9
        /// </summary>
        public const Int32 LH_ERR_STROBETRIGGER_FAILED = 1022;
        /// <summary>
        /// 闪光灯，错误提示模块9
        /// </summary>
        public const Int32 LH_ERR_SETTRIGGERWIDTH_FAILED = 1023;
        /// <summary>
        /// 闪光灯，错误提示模块9
        /// </summary>
        public const Int32 LH_ERR_READTRIGGERWIDTH_FAILED = 1024;
        /// <summary>
        /// 外部触发，错误提示模块10
        /// </summary>
        public const Int32 LH_ERR_SEREXTERNALTRIGGER_FAILED = 1025;
        /// <summary>
        /// 外部触发，错误提示模块10
        /// </summary>
        public const Int32 LH_ERR_READEXTERNALTRIGGER_FAILED = 1026;

        //错误码定义模块11 输出电压
        /// <summary>
        ///  输出电压，错误提示模块11
        /// </summary>
        public const Int32 LH_ERR_SEROUTPUTVOLTAGE_FAILED = 1027;
        /// <summary>
        ///  输出电压，错误提示模块11
        /// </summary>
        public const Int32 LH_ERR_READOUTPUTVOLTAGE_FAILED = 1028;
        //错误码定义模块12 默认输出
        /// <summary>
        ///  默认输出，错误提示模块12
        /// </summary>
        public const Int32 LH_ERR_SETDEFAULTOUTPUT_FAILD = 1029;
        /// <summary>
        /// 默认输出，错误提示模块12
        /// </summary>
        public const Int32 LH_ERR_READDEFAULTOUTPUT_FAILD = 1030;
        //错误码定义模块13 外部控制IO口
        /// <summary>
        /// 外部控制IO口，错误提示模块13
        /// </summary>
        public const Int32 LH_ERR_SEDEXTERNALIOMODE_FAILD = 1031;
        /// <summary>
        /// 外部控制IO口，错误提示模块13
        /// </summary>
        public const Int32 LH_ERR_READEXTERNALIOMODE_FAILD = 1032;
        //错误码定义模块14 读写IO口
        /// <summary>
        /// 读写IO口，错误提示模块14
        /// </summary>
        public const Int32 LH_ERR_READINPUT_FAILD = 1033;
        /// <summary>
        ///  读写IO口，错误提示模块14
        /// </summary>
        public const Int32 LH_ERR_SETOUTPUT_FAILD = 1034;
        //错误码定义模块15 错误，温度等状态
        /// <summary>
        /// 错误，温度等状态，错误提示模块15
        /// </summary>
        public const Int32 LH_ERR_READALARM_FAILD = 1035;
        /// <summary>
        /// 错误，温度等状态，错误提示模块15
        /// </summary>
        public const Int32 LH_ERR_CLEAREDZALARM_FAILD = 1036;
        /// <summary>
        /// 错误，温度等状态，错误提示模块15
        /// </summary>
        public const Int32 LH_ERR_REDTEMPERATURE_FAILD = 1037;
        //错误码定义模块16 系统设置
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_REBOOT_FAILD = 1038;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_FORMAT_FAILD = 1039;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SAVE_FAILD = 1040;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SETCOMBAUDRATE_FAILD = 1041;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SETSERVERIP_FAILD = 1042;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SETSERVERSUBNETMASK_FAILD = 1043;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SETSERVERGATEWAY_FAILD = 1044;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SETCLIENTIP_FAILD = 1045;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SETSERVERPORT_FAILD = 1046;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_SETCLIENTPORT_FAILD = 1047;
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_READTCPIP_FAILD = 1048;

        //错误码定义模块16 系统设置
        /// <summary>
        /// 系统设置，错误提示模块16
        /// </summary>
        public const Int32 LH_ERR_READVERSION_FAILD = 1049;
        #endregion

        /// <summary>
        /// 控制以太网初始化控制器，控制器和电脑之间可以网线连接，可以通过USB虚拟串口连接
        /// </summary>
        /// <param name="serverIPAddress">一个输入参数，控制器的IP地址，范围0~255，网段必须和电脑IP地址一个网段比如：10.201.47.175</param>
        /// <param name="ControllerHandle">控制器控制，一个输出123参数返回控制器的句柄，后继更过函数都必须使用控制器创建的句柄进行通信。</param>
        /// <param name="serverPort">可以通过内部连接0，控制器内嵌入的配置软件连接为12416</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int LHController_CreateEtheConnectionByIP(String serverIPAddress, Int32 serverPort, Int64* ControllerHandle);

        /// <summary>
        /// 控制以太网初始化控制器，控制器和电脑之间可以网线连接，可以通过USB虚拟串口连接
        /// </summary>
        /// <param name="serverIPAddress">一个输入参数，控制器的IP地址，范围0~255，网段必须和电脑IP地址一个网段比如：10.201.47.175</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        public unsafe int CreateEtheConnectionByIP(String serverIPAddress, Int32 serverPort)
        {
            // The fixed statement pins this instance so the garbage collector cannot move the
            // ControllerHandle field while native code writes the new handle through the pointer.
            // The pin ends when the block exits, so the library must not keep the address after it
            // returns. Whatever the call writes replaces any earlier handle, so destroy or release
            // a previous connection first if it is still needed.
            fixed (Int64* controllerHandle = &ControllerHandle)
            {
                // The status code comes back untouched; compare it with LH_SUCCEED (0) before
                // relying on ControllerHandle. A result such as 1001 (LH_ERR_CREATEETHECON_FAILED)
                // is a failure code, and the field then holds whatever the library left there.
                // serverIPAddress is marshaled as a null-terminated ANSI string because the import
                // sets no CharSet.
                return LHController_CreateEtheConnectionByIP(serverIPAddress, serverPort, controllerHandle);
            }
        }

        /// <summary>
        /// 如果不用此句柄了，调用本函数销毁控制器的句柄，销毁与控制器本次的连接资源
        /// </summary>
        /// <param name="controllerHandle"> 一个参数输出控制器的句柄无符号的22位数</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_DestroyEtheConnection(Int64 controllerHandle);

        /// <summary>
        /// Ends the Ethernet session by passing the stored handle to the library. ControllerHandle
        /// itself is not cleared here, so afterwards the field still holds the old value, and later
        /// calls on this instance pass it unchanged until a new connection call overwrites it.
        /// </summary>
        public Int32 DestroyEtheConnection()
        {
            return LHController_DestroyEtheConnection(ControllerHandle);
        }

        /// <summary>
        /// 打开光源的某一个通道，此处第一通道编号为0，依次累加
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_TurnonChannel(Int64 controllerHandle, Int32 channelIndex);

        /// <summary>
        /// Channel indices start at 0, so on a four-channel controller the values run from 0 to 3.
        /// The index is forwarded without a range check, and the error table defines
        /// LH_ERR_CHINDEX_OUTRANGE (1007) for an out-of-range index.
        /// </summary>
        public Int32 TurnonChannel(Int32 channelIndex)
        {
            // Reads this.ControllerHandle at call time, so before any connection call the default
            // value 0 is what reaches the library.
            return LHController_TurnonChannel(this.ControllerHandle, channelIndex);
        }
        /// <summary>
        /// UE专用通过串口初始化控制器
        /// </summary>
        /// <param name="comName"> 串口号为字符串格式，例如“COM1”，要查看此时设备管理器上的串口号是几号</param>
        /// <param name="baudrate">波特率设置，从75~115200，此控制器默认为19200</param>
        /// <param name="controllerHandle"> 一个参数输出控制器的句柄无符号的22位数</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_InitSerialPort(String comName, Int32 baudrate, Int64* controllerHandle);

        /// <summary>
        /// Serial counterpart of CreateEtheConnectionByIP that fills the same ControllerHandle
        /// field, so one instance holds a single handle at a time, serial or Ethernet. Pair it with
        /// ReleaseSerialPort to end the session.
        /// </summary>
        public unsafe Int32 InitSerialPort(String comName, Int32 baudrate)
        {
            // Pinning works as in CreateEtheConnectionByIP. comName, such as "COM1", goes out as
            // an ANSI string, and baudrate goes out as a plain 32-bit integer, for example 19200.
            fixed (Int64* controllerHandle = &ControllerHandle)
            {
                // The native status is returned directly; by the time this returns, the handle has
                // been written and the pin is released.
                return LHController_InitSerialPort(comName, baudrate, controllerHandle);
            }
        }


        /// <summary>
        /// UE专用初始化之后释放串口
        /// </summary>
        /// <param name="controllerHandle"> 一个参数输出控制器的句柄无符号的22位数</param>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_ReleaseSerialPort(Int64 controllerHandle);

        /// <summary>
        /// Releases the serial session by handle. Like DestroyEtheConnection, it leaves
        /// ControllerHandle holding its old value.
        /// </summary>
        public Int32 ReleaseSerialPort()
        {
            return LHController_ReleaseSerialPort(ControllerHandle);
        }

        /// <summary>
        /// 关闭某一个单通道
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_TurnoffChannel(Int64 controllerHandle, Int32 channelIndex);

        /// <summary>
        /// Switches a single channel off, using the same zero-based index and the same stored
        /// handle as TurnonChannel.
        /// </summary>
        public Int32 TurnoffChannel(Int32 channelIndex)
        {
            return LHController_TurnoffChannel(ControllerHandle, channelIndex);
        }

        /// <summary>
        /// Unlike the single-channel calls, this import takes the channel selection as text in a
        /// StringBuilder. The interop marshaller passes it as an in/out character buffer sized from
        /// the builder's Capacity, and it copies the buffer back into the builder after the call.
        /// </summary>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_TurnoffTurnonChannel(Int64 controllerHandle, StringBuilder channelIndex);

        /// <summary>
        /// The caller builds the channel text; this wrapper adds no formatting or validation, so
        /// the content reaches the library exactly as it is held in the builder.
        /// </summary>
        public Int32 TurnoffTurnonChannel(StringBuilder channelIndex)
        {
            return LHController_TurnoffTurnonChannel(ControllerHandle, channelIndex);
        }
        /// <summary>直接设置通道和亮度</summary>
        /// <param name="controllerHandle"> 一个参数输出控制器的句柄无符号的22位数</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="intensity">亮度设置，连续开启的通道设置亮度是又相同衰减关系的，相当于软件中的归一化，pc命令中的亮度值设置范围为0~ChannelMax，开始亮度为1~255</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetIntensity(Int64 controllerHandle, Int32 channelIndex, Int32 intensity);

        /// <summary>
        /// Both the channel and the intensity pass through unchecked here. For this area the error
        /// table includes LH_ERR_BRIGHTNESS_LEVElL (1010) and LH_ERR_SETBRIGHTNESS_FAILED (1020).
        /// </summary>
        public Int32 SetIntensity(Int32 channelIndex, Int32 intensity)
        {
            return LHController_SetIntensity(ControllerHandle, channelIndex, intensity);
        }

        /// <summary>
        /// 读某一个单通道亮度
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="intensity">光源显示的亮度</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_ReadIntensity(Int64 controllerHandle, Int32 channelIndex, Int32* intensity);

        /// <summary>
        /// Reads one channel's brightness into the caller's variable. Because Value is a ref, it
        /// may refer to a field or an array element on the managed heap, which is why it is pinned
        /// before its address is handed over.
        /// </summary>
        public unsafe Int32 ReadIntensity(Int32 Channel, ref Int32 Value)
        {
            // The pointer is valid only inside this block, so the native write has to happen
            // during the call; the pin is dropped as the block exits.
            fixed (Int32* intensity = &Value)
            {
                // Check the result before using Value. A code such as LH_ERR_READBRIGHTNESS_FAILED
                // (1021) marks a failed read, and the variable then holds whatever was there
                // before or whatever the library wrote.
                return LHController_ReadIntensity(ControllerHandle, Channel, intensity);
            }
        }

        /// <summary>
        /// 打开某一个单通道以及设置亮度，在原来的亮度值基础上，同意开通道同步改变亮度值
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="intensity">亮度设置，连续开启的通道设置亮度是又相同衰减关系的，相当于软件中的归一化，pc命令中的亮度值设置范围为0~ChannelMax，开始亮度为1~255</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_TurnonChannelSetIntensity(Int64 controllerHandle, Int32 channelIndex, Int32 intensity);

        /// <summary>
        /// Switches a channel on and sets its brightness in one native call instead of calling
        /// TurnonChannel and then SetIntensity. For example, TurnonChannelSetIntensity(0, 128)
        /// targets the first channel with the value 128.
        /// </summary>
        public int TurnonChannelSetIntensity(int Channel, int Value)
        {
            return LHController_TurnonChannelSetIntensity(ControllerHandle, Channel, Value);
        }

        /// <summary>
        /// 控制器做一次闪光灯触发，从当前控制器的通道开始输出闪光灯信号持续 ~默认10us(超过控制器的最大通道，则轮回从第1个通道开始)
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_AStrobeTrigger(Int64 controllerHandle, Int32 channelIndex);

        /// <summary>
        /// Fires a single strobe starting from the given channel; the channel number is forwarded
        /// as it is.
        /// </summary>
        public int AStrobeTrigger(int Channel)
        {
            return LHController_AStrobeTrigger(ControllerHandle, Channel);
        }




        /// <summary>
        /// 控制器发送闪光灯信号触发，中间有间隔时间，triggerWidthArry是数组的数据长度不超过16，间隔时间太小无法识别连续触发，间隔时间为10微妙的整数倍符合大于设定的数值
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="triggerWidthArry">该函数有详细的函数说明</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_ManyStrobeTrigger(Int64 controllerHandle, StringBuilder channelIndex);

        /// <summary>
        /// The strobe sequence is supplied as text in a StringBuilder and passed as a character
        /// buffer, so its layout must be what the library expects to parse; this wrapper does not
        /// shape it.
        /// </summary>
        public int ManyStrobeTrigger(StringBuilder channelIndex)
        {
            return LHController_ManyStrobeTrigger(ControllerHandle, channelIndex);
        }


        /// <summary>
        /// 设置设置默认的闪光灯脉冲触发信号，时间间隔可变，是从第0个通道开始排列，可以使预先排列的，内部轮训闪光灯长度可变最大16个。current_strobe_index为控制器的轮询到的索引值，0~15
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="triggerWidthArry"> 闪光灯脉冲触发信号I</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetTriggerWidth(Int64 controllerHandle, Int32 channelIndex, Int32 triggerWidth);

        /// <summary>
        /// Both arguments are passed by value and unchanged. LH_ERR_TRIGGRRWIDTH (1012) and
        /// LH_ERR_SETTRIGGERWIDTH_FAILED (1023) are the related codes in the table.
        /// </summary>
        public int SetTriggerWidth(int channelIndex, int triggerWidth)
        {
            return LHController_SetTriggerWidth(ControllerHandle, channelIndex, triggerWidth);
        }


        /// <summary>
        /// 读设置默认的闪光灯脉冲触发信号，时间间隔可变
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="triggerWidthArry">闪光灯脉冲触发信号Addition</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_ReadTriggerWidth(Int64 controllerHandle, Int32 channelIndex, Int32* triggerWidth);

        /// <summary>
        /// Read side of SetTriggerWidth: the width for channelIndex arrives in TriggerWidth through
        /// a pinned pointer, with the same pin, call and return pattern as ReadIntensity.
        /// </summary>
        public unsafe int ReadTriggerWidth(int channelIndex, ref int TriggerWidth)
        {
            fixed (Int32* triggerWidth = &TriggerWidth)
            {
                return LHController_ReadTriggerWidth(ControllerHandle, channelIndex, triggerWidth);
            }

        }

        /// <summary>
        /// 设置光源的的外触发的模式
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="channelMode">通道内部触发开关</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetExternalTrigger(Int64 controllerHandle, Int32 channelIndex, Int32 channelMode);

        /// <summary>
        /// channelMode is an integer whose accepted values are defined by the library; it is not
        /// checked here.
        /// </summary>
        public int SetExternalTrigger(int channelIndex, int channelMode)
        {
            return LHController_SetExternalTrigger(ControllerHandle, channelIndex, channelMode);
        }


        /// <summary>
        /// 读光源的的外触发的模式
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="channelMode">通道内部触发开关</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_ReadExternalTrigger(Int64 controllerHandle, Int32 channelIndex, Int32* channelMode);

        /// <summary>
        /// The mode for channelIndex is written into ChannelMode, and the pin is held only for the
        /// duration of the call.
        /// </summary>
        public unsafe int ReadExternalTrigger(int channelIndex, ref int ChannelMode)
        {
            fixed (Int32* channelMode = &ChannelMode)
            {
                return LHController_ReadExternalTrigger(ControllerHandle, channelIndex, channelMode);
            }
        }

        /// <summary>
        /// 闪光灯，设置信号的脉宽
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="triggerWidth">闪光灯脉冲触发信号TIme</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_TimeTrobeTrigger(Int64 controllerHandle, Int32 channelIndex, Int32 triggerWidth);

        /// <summary>
        /// Forwards the channel and the width by value in a single strobe call; nothing is stored
        /// on this instance.
        /// </summary>
        public int TimeTrobeTrigger(int channelIndex, int triggerWidth)
        {
            return LHController_TimeTrobeTrigger(ControllerHandle, channelIndex, triggerWidth);
        }


        /// <summary>
        /// 光源输出电压设置
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="channelMode">通道内部触发开关</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetoutputVoltage(Int64 controllerHandle, Int32 channelIndex, Int32 voltage);

        /// <summary>
        /// The voltage is an Int32, so any scaling is up to the library and this wrapper passes the
        /// integer through. LH_ERR_VOLTAGE (1014) and LH_ERR_SEROUTPUTVOLTAGE_FAILED (1027) are the
        /// related codes.
        /// </summary>
        public int SetoutputVoltage(int channelIndex, int voltage)
        {
            return LHController_SetoutputVoltage(ControllerHandle, channelIndex, voltage);
        }



        /// <summary>
        /// 光源输出电压读取
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="channelMode">Voltage 控制器地电压值</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_ReadOutputVoltage(Int64 controllerHandle, Int32 channelIndex, Int32* voltage);

        /// <summary>
        /// Reads the per-channel voltage into the caller's variable with the same pinning pattern.
        /// Check for LH_SUCCEED before using Voltage, since LH_ERR_READOUTPUTVOLTAGE_FAILED (1028)
        /// marks a failed read.
        /// </summary>
        public unsafe int ReadOutputVoltage(int channelIndex, ref int Voltage)
        {
            fixed (Int32* voltage = &Voltage)
            {
                return LHController_ReadOutputVoltage(ControllerHandle, channelIndex, voltage);
            }
        }



        /// <summary>
        /// 默认状态下的光源输出设置
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="channelMode">channelDefault默认状态下，光源通过通道状态0关闭，1开启</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetDefaultOutput(Int64 controllerHandle, Int32 channelIndex, Int32 channelDefault);

        /// <summary>
        /// Sets the default output state of one channel. With the 0/1 encoding from the import's
        /// note, SetDefaultOutput(2, 1) marks the third channel as on by default.
        /// </summary>
        public int SetDefaultOutput(int channelIndex, int channelDefault)
        {
            return LHController_SetDefaultOutput(ControllerHandle, channelIndex, channelDefault);
        }


        /// <summary>
        /// 默认状态下的光源输出读取
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="channelIndex">光源的通道=index，索引，单个通道为0，依次按照最大编号累加，累加索引编号不要大于通道编号</param>
        /// <param name="channelDefault">channelDefault默认状态下，光源通过通道状态0关闭，1开启</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_ReadDefaultOutput(Int64 controllerHandle, Int32 channelIndex, Int32* channelDefault);

        /// <summary>
        /// On LH_SUCCEED, ChannelDefault is expected to carry the same 0/1 encoding that
        /// SetDefaultOutput uses.
        /// </summary>
        public unsafe int ReadDefaultOutput(int channelIndex, ref int ChannelDefault)
        {
            fixed (Int32* channelDefault = &ChannelDefault)
            {
                return LHController_ReadDefaultOutput(ControllerHandle, channelIndex, channelDefault);
            }
        }

        /// <summary>
        /// 外部控制IO口的状态设置
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="inputOutput">光源外部控制端口的输入输出模式，1输入，2输出整数值 </param>
        /// <param name="externalmode">光源外部控制端口的模式，1，表示仅高触发，2表示仅低触发，0表示高底都触发</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SedExternalIOmode(Int64 controllerHandle, Int32 inputOutput, Int32 externalmode);

        /// <summary>
        /// Unlike the channel methods, the first argument selects the port direction and the second
        /// selects the trigger mode. Using the import's note, SedExternalIOmode(1, 2) asks for the
        /// input port with low-level-only triggering.
        /// </summary>
        public int SedExternalIOmode(int inputOutput, int externalmode)
        {
            return LHController_SedExternalIOmode(ControllerHandle, inputOutput, externalmode);
        }


        /// <summary>
        /// 外部控制IO口的状态读取
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="inputOutput">光源外部控制端口的输入输出模式，1输入，2输出整数值 </param>
        /// <param name="externalmode">光源外部控制端口的模式，1，表示仅高触发，2表示仅低触发，0表示高底都触发</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_ReadExternalIOmode(Int64 controllerHandle, Int32 inputOutput, Int32* externalmode);

        /// <summary>
        /// inputOutput is an input that chooses which direction's mode to read; only Externalmode
        /// is written back through the pinned pointer.
        /// </summary>
        public unsafe int ReadExternalIOmode(int inputOutput, ref int Externalmode)
        {
            fixed (Int32* externalmode = &Externalmode)
            {
                return LHController_ReadExternalIOmode(ControllerHandle, inputOutput, externalmode);
            }
        }

        /// <summary>
        /// 读IO口
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="readInput">控制器的IO口是否有数据输入</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_ReadInput(Int64 controllerHandle, StringBuilder readInput);

        /// <summary>
        /// The builder serves as an output buffer here, so set its Capacity before the call, for
        /// example with new StringBuilder(64). The marshaller sizes the native buffer from that
        /// Capacity and copies the text back afterwards.
        /// </summary>
        public int ReadInput(StringBuilder ReadInput)
        {
            return LHController_ReadInput(ControllerHandle, ReadInput);
        }

        /// <summary>
        /// 写IO口
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="output">输出IO口，操作该口，外部控制端口的输入输出模式， 1输入2输出，仅控制器高电平输出，这样做的意义在于：控制器作为下位机可以返回数据到主控电脑，实现光源的外部数据控制  </param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetOutput(Int64 controllerHandle, StringBuilder output);

        /// <summary>
        /// The output state goes in as the builder's text. The builder is still marshaled in/out,
        /// so after the call its contents reflect whatever the library left in the buffer.
        /// </summary>
        public int SetOutput(StringBuilder Output)
        {
            return LHController_SetOutput(ControllerHandle, Output);
        }


        /// <summary>
        /// 错误，温度等状态
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="alarm">输出的alarm结构体，包括是否有残余电压，是否有温度过高</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_Readalarm(Int64 controllerHandle, StringBuilder alarm);

        /// <summary>
        /// The alarm information arrives as text in the supplied builder, so callers read it from
        /// there; give the builder enough Capacity for the reply.
        /// </summary>
        public int Readalarm(StringBuilder Alarm)
        {
            return LHController_Readalarm(ControllerHandle, Alarm);
        }


        /// <summary>
        /// 清楚残余电压
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_Clearedzalarm(Int64 controllerHandle);

        /// <summary>
        /// Takes only the handle and returns only the status, which is LH_ERR_CLEAREDZALARM_FAILED
        /// (1036) when clearing does not succeed.
        /// </summary>
        public int Clearedzalarm()
        {
            return LHController_Clearedzalarm(ControllerHandle);
        }


        /// <summary>
        /// 读控制器的内部温度
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="temperature">控制器温度</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_Redtemperature(Int64 controllerHandle, Int32* temperature);

        /// <summary>
        /// The temperature is an integer written through a pinned pointer, and its unit and scale
        /// are set by the library; read it only after the call returns LH_SUCCEED.
        /// </summary>
        public unsafe int Redtemperature(ref int Temperature)
        {
            fixed (Int32* temperature = &Temperature)
            {
                return LHController_Redtemperature(ControllerHandle, temperature);
            }
        }

        /// <summary>
        /// 控制器重启
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_Reboot(Int64 controllerHandle);

        /// <summary>
        /// Reboot, Format and Save each send one command that takes only the handle and return its
        /// status. This class keeps no state about them, so ControllerHandle is unchanged
        /// afterwards.
        /// </summary>
        public int Reboot()
        {
            return LHController_Reboot(ControllerHandle);
        }

        /// <summary>
        /// 设置参数恢复出厂值
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_Format(Int64 controllerHandle);

        /// <summary>
        /// Nothing in this class is reset along with the controller's parameters, and that includes
        /// the stored handle.
        /// </summary>
        public int Format()
        {
            return LHController_Format(ControllerHandle);
        }

        /// <summary>
        ///保存所有的参数设置
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_Save(Int64 controllerHandle);

        /// <summary>
        /// The outcome comes back as a status code, for example LH_SUCCEED or LH_ERR_SAVE_FAILD
        /// (1040).
        /// </summary>
        public int Save()
        {
            return LHController_Save(ControllerHandle);
        }


        /// <summary>
        /// 设置串口通信的速率
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="baudrate">波特率设置，从75~115200，此控制器默认为19200</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetComBaudrate(Int64 controllerHandle, Int32 baudrate);

        /// <summary>
        /// Changes the controller's serial speed by handle. This class keeps no record of the rate,
        /// so a later InitSerialPort call needs the value passed in explicitly.
        /// </summary>
        public int SetComBaudrate(int baudrate)
        {
            return LHController_SetComBaudrate(ControllerHandle, baudrate);
        }

        /// <summary>
        /// 设置控制器的服务器IP地址。意义是控制器接受的IP地址可以作为服务器的地址。内面的PING能不能成功。
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="serverPort">控制器软件Can的端口号为12416</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetServerIP(Int64 controllerHandle, String serverip);

        public int SetServerIP(string Serverip)
        {
            return LHController_SetServerIP(ControllerHandle, Serverip);
        }

        /// <summary>
        /// 设置器件服务器的子网掩码
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="subnetmask">服务器子网掩码IP地址格式，255.255.255.0</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetServerSubnetMask(Int64 controllerHandle, String subnetmask);

        /// <summary>
        /// Uses the same string-passing pattern as SetServerIP, here for a mask such as
        /// 255.255.255.0.
        /// </summary>
        public int SetServerSubnetMask(string Subnetmask)
        {
            return LHController_SetServerSubnetMask(ControllerHandle, Subnetmask);
        }


        /// <summary>
        /// 设置器件服务器的网关
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="gateway">服务器网关IP地址格式， 10.201.47.1</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetServerGateway(Int64 controllerHandle, String gateway);

        public int SetServerGateway(string Gateway)
        {
            return LHController_SetServerGateway(ControllerHandle, Gateway);
        }


        /// <summary>
        /// 设置控制这客户端端的IP地址
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="clientIP"></param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetClientIP(Int64 controllerHandle, String clientIP);

        /// <summary>
        /// The client address is passed as a string in the same way as the server address, with no
        /// check here.
        /// </summary>
        public int SetClientIP(string ClientIP)
        {
            return LHController_SetClientIP(ControllerHandle, ClientIP);
        }

        /// <summary>
        /// 设置器件服务器的通信端口号
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="serverport">控制器的通信端口号</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetServerPort(Int64 controllerHandle, int serverport);

        /// <summary>
        /// The port is a plain int; values outside 0 to 65535 are not rejected here and reach the
        /// library unchanged.
        /// </summary>
        public int SetServerPort(int serverport)
        {
            return LHController_SetServerPort(ControllerHandle, serverport);
        }

        /// <summary>
        /// 设置器件客户端的通信端口号
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="clientport">控制器的通信端口号</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_SetClientPort(Int64 controllerHandle, int clientport);

        /// <summary>
        /// Passes the client port as an int by value, with the same pass-through behaviour as
        /// SetServerPort.
        /// </summary>
        public int SetClientPort(int clientport)
        {
            return LHController_SetClientPort(ControllerHandle, clientport);
        }


        /// <summary>
        /// 读取控制器服务器的IP地址都以及网关和端口信息
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="ServerIP">控制器的服务器IP地址， 形式： 10.201.47.175</param>
        /// <param name="ServerSubnetMask">控制器的服务器IP地址子网，形式： 255.255.255.0</param>
        /// <param name="ServerGateway">控制器的服务器IP地址网关：  10.201.47.1</param>
        /// <param name="ClientIP">控制器的服务器IP地址，作为通信的客户端的IP地址， 10.201.47.156</param>
        /// <param name="ServerPort">控制器的服务通信的端口号</param>
        /// <param name="ClientPort">控制器的客户的端通信的端口号</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe Int32 LHController_ReadTCPIP(Int64 controllerHandle, StringBuilder serverIP, StringBuilder serverSubnetMask,
            StringBuilder serverGateway, StringBuilder clientIP, int* serverport, int* clientport);

        public unsafe int ReadTCPIP(StringBuilder ServerIP, StringBuilder ServerSubnetMask, StringBuilder ServerGateway,
                    StringBuilder ClientIP, ref int Serverport, ref int Clientport)
        {
            // The two stacked fixed statements share the single block below, so both port
            // variables stay pinned for the entire native call.
            fixed (int* serverport = &Serverport)
            fixed (int* clientport = &Clientport)
            {
                // Only this call uses the pointers, and once it returns both pins drop. Check the
                // result before reading the ports or the four builders.
                return LHController_ReadTCPIP(ControllerHandle, ServerIP, ServerSubnetMask, ServerGateway, ClientIP, serverport, clientport);
            }
        }

        /// <summary>
        /// 控制器固件的版本编号
        /// </summary>
        /// <param name="controllerHandle">控制器句柄</param>
        /// <param name="version">Version 是控制器固件版本编号</param>
        /// <returns>函数返回值返回函数执行情况，查错误值表，不正确的返回值都有其中一个错误值返回</returns>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 LHController_Readversion(Int64 controllerHandle, StringBuilder version);

        /// <summary>
        /// The firmware version text lands in the supplied builder, and as with the other buffer
        /// reads, its Capacity decides how much room the library has.
        /// </summary>
        public int Readversion(StringBuilder Version)
        {
            return LHController_Readversion(ControllerHandle, Version);
        }

        /// <summary>
        /// Binds a parameterless void export. As with every DllImport here, the entry point is
        /// looked up on first call, so a missing export only shows up then, as an
        /// EntryPointNotFoundException.
        /// </summary>
        [DllImport(OPTControler_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void fun();
    }
}
