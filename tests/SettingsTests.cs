/*
 * xUnit tests for strobes, per-channel settings, I/O lines, alarms and system commands. Every
 * class derives from OpenControllerTest, so each test starts on its own freshly opened Ethernet
 * connection. Most tests follow the same pattern: set a value, read it back through a ref int or a
 * caller-supplied StringBuilder, then check the error code returned for a rejected value. Text
 * results are compared against the builder's whole contents after each read.
 */
using System.Text;
using Xunit;
using static LHController_VDC_CS.LHController_VDC;

namespace LHController_VDC_Tests
{
    public class StrobeTests : OpenControllerTest
    {
        [Fact]
        public void StrobesFireOneTimedAndMany()
        {
            Assert.Equal(LH_SUCCEED, Controller.AStrobeTrigger(0));
            Assert.Equal(LH_SUCCEED, Controller.TimeTrobeTrigger(1, 20));
            // On channel 1 a width of 20 is accepted and 25 is rejected with LH_ERR_TRIGGRRWIDTH.
            Assert.Equal(LH_ERR_TRIGGRRWIDTH, Controller.TimeTrobeTrigger(1, 25));
            // Channels are given as comma-separated indices in any order. Sixteen entries are
            // accepted, seventeen or a non-number give LH_ERR_PARAMETER, and index 4 is out of
            // range.
            Assert.Equal(LH_SUCCEED, Controller.ManyStrobeTrigger(new StringBuilder("0,2,1")));
            Assert.Equal(LH_SUCCEED, Controller.ManyStrobeTrigger(new StringBuilder("0,1,2,3,0,1,2,3,0,1,2,3,0,1,2,3")));
            Assert.Equal(LH_ERR_PARAMETER, Controller.ManyStrobeTrigger(new StringBuilder("0,1,2,3,0,1,2,3,0,1,2,3,0,1,2,3,0")));
            Assert.Equal(LH_ERR_PARAMETER, Controller.ManyStrobeTrigger(new StringBuilder("0,a")));
            Assert.Equal(LH_ERR_CHINDEX_OUTRANGE, Controller.ManyStrobeTrigger(new StringBuilder("0,4")));
        }

        [Fact]
        public void TriggerWidthIsSetAndReadBack()
        {
            int width = 0;
            Assert.Equal(LH_SUCCEED, Controller.ReadTriggerWidth(1, ref width));
            // The test expects 10 before any set, so it relies on the width the controller starts
            // with.
            Assert.Equal(10, width);
            Assert.Equal(LH_SUCCEED, Controller.SetTriggerWidth(1, 50));
            Assert.Equal(LH_SUCCEED, Controller.ReadTriggerWidth(1, ref width));
            Assert.Equal(50, width);
            // Widths 10, 20 and 50 have been accepted across these tests, while 15, 25 and 0 are
            // all rejected with the same code.
            Assert.Equal(LH_ERR_TRIGGRRWIDTH, Controller.SetTriggerWidth(1, 15));
            Assert.Equal(LH_ERR_TRIGGRRWIDTH, Controller.SetTriggerWidth(1, 0));
            Assert.Equal(LH_ERR_CHINDEX_OUTRANGE, Controller.ReadTriggerWidth(4, ref width));
        }
    }

    public class ChannelSettingTests : OpenControllerTest
    {
        [Fact]
        public void ExternalTriggerIsSetAndReadBack()
        {
            int mode = -1;
            Assert.Equal(LH_SUCCEED, Controller.SetExternalTrigger(2, 1));
            Assert.Equal(LH_SUCCEED, Controller.ReadExternalTrigger(2, ref mode));
            Assert.Equal(1, mode);
            // Mode 1 is accepted and 2 gives LH_ERR_TRIGGRRMODE.
            Assert.Equal(LH_ERR_TRIGGRRMODE, Controller.SetExternalTrigger(2, 2));
        }

        [Fact]
        public void OutputVoltageIsSetAndReadBack()
        {
            int voltage = 0;
            Assert.Equal(LH_SUCCEED, Controller.ReadOutputVoltage(0, ref voltage));
            // The test expects 24 before any set; 12 is then accepted and read back, while 49
            // gives LH_ERR_VOLTAGE.
            Assert.Equal(24, voltage);
            Assert.Equal(LH_SUCCEED, Controller.SetoutputVoltage(0, 12));
            Assert.Equal(LH_SUCCEED, Controller.ReadOutputVoltage(0, ref voltage));
            Assert.Equal(12, voltage);
            Assert.Equal(LH_ERR_VOLTAGE, Controller.SetoutputVoltage(0, 49));
        }

        [Fact]
        public void DefaultOutputIsSetAndReadBack()
        {
            int output = -1;
            Assert.Equal(LH_SUCCEED, Controller.SetDefaultOutput(3, 1));
            Assert.Equal(LH_SUCCEED, Controller.ReadDefaultOutput(3, ref output));
            Assert.Equal(1, output);
            // Values are checked before the channel index: 2 on a valid channel gives
            // LH_ERR_DEFAULT, and channel 4 with a valid value gives LH_ERR_CHINDEX_OUTRANGE.
            Assert.Equal(LH_ERR_DEFAULT, Controller.SetDefaultOutput(3, 2));
            Assert.Equal(LH_ERR_CHINDEX_OUTRANGE, Controller.SetDefaultOutput(4, 1));
        }
    }

    public class IoTests : OpenControllerTest
    {
        [Fact]
        public void ExternalIOModeIsSetAndReadBack()
        {
            int mode = -1;
            // The setting is kept per index. After 2 is set to 1, index 1 still reads 0. Index 3,
            // or the value 3, gives LH_ERR_PARAMETER.
            Assert.Equal(LH_SUCCEED, Controller.SedExternalIOmode(2, 1));
            Assert.Equal(LH_SUCCEED, Controller.ReadExternalIOmode(2, ref mode));
            Assert.Equal(1, mode);
            Assert.Equal(LH_SUCCEED, Controller.ReadExternalIOmode(1, ref mode));
            Assert.Equal(0, mode);
            Assert.Equal(LH_ERR_PARAMETER, Controller.SedExternalIOmode(3, 0));
            Assert.Equal(LH_ERR_PARAMETER, Controller.SedExternalIOmode(1, 3));
        }

        [Fact]
        public void InputLineReadsBackTheOutputLine()
        {
            // ReadInput writes into a builder the caller creates, here with capacity 16. The
            // expected text matches what SetOutput last wrote, and "high" is rejected.
            var input = new StringBuilder(16);
            Assert.Equal(LH_SUCCEED, Controller.SetOutput(new StringBuilder("1")));
            Assert.Equal(LH_SUCCEED, Controller.ReadInput(input));
            Assert.Equal("1", input.ToString());
            Assert.Equal(LH_SUCCEED, Controller.SetOutput(new StringBuilder("0")));
            Assert.Equal(LH_SUCCEED, Controller.ReadInput(input));
            Assert.Equal("0", input.ToString());
            Assert.Equal(LH_ERR_PARAMETER, Controller.SetOutput(new StringBuilder("high")));
        }

        [Fact]
        public void ResidualVoltageAlarmRisesAndClears()
        {
            var alarm = new StringBuilder(16);
            Assert.Equal(LH_SUCCEED, Controller.TurnoffChannel(0));
            // The alarm text has two comma-separated fields. Switching off a channel that is
            // already off leaves "0,0".
            Assert.Equal(LH_SUCCEED, Controller.Readalarm(alarm));
            Assert.Equal("0,0", alarm.ToString());
            // The return codes of these two calls are not checked. Turning channel 0 on and then
            // off sets the first field to 1, and it stays set until Clearedzalarm.
            Controller.TurnonChannel(0);
            Controller.TurnoffChannel(0);
            Assert.Equal(LH_SUCCEED, Controller.Readalarm(alarm));
            Assert.Equal("1,0", alarm.ToString());
            Assert.Equal(LH_SUCCEED, Controller.Clearedzalarm());
            Controller.Readalarm(alarm);
            Assert.Equal("0,0", alarm.ToString());

            int temperature = 0;
            Assert.Equal(LH_SUCCEED, Controller.Redtemperature(ref temperature));
            // Expects 25.
            Assert.Equal(25, temperature);
        }
    }

    public class SystemTests : OpenControllerTest
    {
        [Fact]
        public void RebootBringsBackSavedSettingsAndFormatTheFactoryOnes()
        {
            int value = 0;
            var alarm = new StringBuilder(16);
            Controller.SetIntensity(0, 100);
            Controller.SetDefaultOutput(0, 1);
            // Save stores brightness 100 and default output 1. The later 200 is not saved, so
            // Reboot brings back 100.
            Assert.Equal(LH_SUCCEED, Controller.Save());
            Controller.SetIntensity(0, 200);
            Assert.Equal(LH_SUCCEED, Controller.Reboot());
            Controller.ReadIntensity(0, ref value);
            Assert.Equal(100, value);

            // Reboot switched channel 0 on, to its default output, so switching it off leaves residual voltage.
            Controller.TurnoffChannel(0);
            Controller.Readalarm(alarm);
            Assert.Equal("1,0", alarm.ToString());

            // Format resets brightness to 0. Rebooting afterwards still reads 0, so Format also
            // replaces what Save stored.
            Assert.Equal(LH_SUCCEED, Controller.Format());
            Controller.ReadIntensity(0, ref value);
            Assert.Equal(0, value);
            Controller.Reboot();
            Controller.ReadIntensity(0, ref value);
            Assert.Equal(0, value);
        }

        [Fact]
        public void NetworkSettingsAreReadBackByReadTCPIP()
        {
            // Each address and port is set separately and then returned together by one ReadTCPIP
            // call. The baud rate set here is not read back by this test.
            Assert.Equal(LH_SUCCEED, Controller.SetServerIP("192.168.2.50"));
            Assert.Equal(LH_SUCCEED, Controller.SetServerSubnetMask("255.255.0.0"));
            Assert.Equal(LH_SUCCEED, Controller.SetServerGateway("192.168.2.1"));
            Assert.Equal(LH_SUCCEED, Controller.SetClientIP("192.168.2.60"));
            Assert.Equal(LH_SUCCEED, Controller.SetServerPort(5000));
            Assert.Equal(LH_SUCCEED, Controller.SetClientPort(5001));
            Assert.Equal(LH_SUCCEED, Controller.SetComBaudrate(9600));

            StringBuilder server = new StringBuilder(16), mask = new StringBuilder(16), gateway = new StringBuilder(16), client = new StringBuilder(16);
            int serverPort = 0, clientPort = 0;
            Assert.Equal(LH_SUCCEED, Controller.ReadTCPIP(server, mask, gateway, client, ref serverPort, ref clientPort));
            Assert.Equal(("192.168.2.50", "255.255.0.0", "192.168.2.1", "192.168.2.60", 5000, 5001),
                (server.ToString(), mask.ToString(), gateway.ToString(), client.ToString(), serverPort, clientPort));

            // Rejected inputs are three octets, an octet of 256, a word, and five octets. Ports 0
            // and 65536 and a baud rate of 50 are rejected too, each with its own code.
            Assert.Equal(LH_ERR_SETSERVERIP_FAILD, Controller.SetServerIP("192.168.2"));
            Assert.Equal(LH_ERR_SETSERVERSUBNETMASK_FAILD, Controller.SetServerSubnetMask("255.255.255.256"));
            Assert.Equal(LH_ERR_SETSERVERGATEWAY_FAILD, Controller.SetServerGateway("gateway"));
            Assert.Equal(LH_ERR_SETCLIENTIP_FAILD, Controller.SetClientIP("1.2.3.4.5"));
            Assert.Equal(LH_ERR_SETSERVERPORT_FAILD, Controller.SetServerPort(0));
            Assert.Equal(LH_ERR_SETCLIENTPORT_FAILD, Controller.SetClientPort(65536));
            Assert.Equal(LH_ERR_BAUDRATE, Controller.SetComBaudrate(50));
        }

        [Fact]
        public void VersionIsRead()
        {
            var version = new StringBuilder(16);
            Assert.Equal(LH_SUCCEED, Controller.Readversion(version));
            // Only checks that some text came back.
            Assert.NotEqual("", version.ToString());
        }
    }
}
