using System;
using System.Text;
using LHController_VDC_CS;
using Xunit;
using static LHController_VDC_CS.LHController_VDC;

namespace LHController_VDC_Tests
{
    /// <summary>Each test gets its own controller of the stand-in, opened over Ethernet and closed after.</summary>
    public abstract class OpenControllerTest : IDisposable
    {
        protected readonly LHController_VDC Controller = new LHController_VDC();

        /// <summary>
        /// If opening fails, the constructor's assertion throws, so the test fails before its body
        /// runs.
        /// </summary>
        protected OpenControllerTest() => Assert.Equal(LH_SUCCEED, Controller.CreateEtheConnectionByIP("127.0.0.1", 12416));

        /// <summary>
        /// The code returned by closing is not checked here.
        /// </summary>
        public void Dispose() => Controller.DestroyEtheConnection();
    }

    public class ConnectionTests
    {
        [Fact]
        public void EthernetConnectionOpensAndCloses()
        {
            var controller = new LHController_VDC();
            Assert.Equal(LH_SUCCEED, controller.CreateEtheConnectionByIP("127.0.0.1", 12416));
            Assert.True(controller.ControllerHandle > 0);
            Assert.Equal(LH_SUCCEED, controller.TurnonChannel(0));
            Assert.Equal(LH_SUCCEED, controller.DestroyEtheConnection());
            // Once closed, both channel calls and a second close report LH_ERR_INVALIDHANDLE
            // rather than success.
            Assert.Equal(LH_ERR_INVALIDHANDLE, controller.TurnonChannel(0));
            Assert.Equal(LH_ERR_INVALIDHANDLE, controller.DestroyEtheConnection());
            // 256 does not fit in one octet, so no connection is created.
            Assert.Equal(LH_ERR_CREATEETHECON_FAILED, controller.CreateEtheConnectionByIP("127.0.0.256", 12416));
        }

        [Fact]
        public void SerialPortOpensAndReleases()
        {
            var controller = new LHController_VDC();
            Assert.Equal(LH_SUCCEED, controller.InitSerialPort("COM3", 19200));
            Assert.Equal(LH_SUCCEED, controller.SetIntensity(0, 10));
            Assert.Equal(LH_SUCCEED, controller.ReleaseSerialPort());
            Assert.Equal(LH_ERR_INVALIDHANDLE, controller.SetIntensity(0, 10));
            // An out-of-range baud rate gets its own code, LH_ERR_BAUDRATE, distinct from a port
            // name that cannot be opened.
            Assert.Equal(LH_ERR_BAUDRATE, controller.InitSerialPort("COM3", 200000));
            Assert.Equal(LH_ERR_INITSERIAL_FAILED, controller.InitSerialPort("/dev/ttyS0", 19200));
        }
    }

    public class ChannelTests : OpenControllerTest
    {
        [Fact]
        public void ChannelsSwitchOneByOneAndByText()
        {
            Assert.Equal(LH_SUCCEED, Controller.TurnonChannel(3));
            Assert.Equal(LH_SUCCEED, Controller.TurnoffChannel(3));
            Assert.Equal(LH_ERR_CHINDEX_OUTRANGE, Controller.TurnonChannel(4));

            // The text has one character per channel. Exactly four are accepted; two give
            // LH_ERR_CHINDEX_LACK, five give LH_ERR_CHINDEX_OUTRANGE, and a letter such as 'x'
            // gives LH_ERR_PARAMETER.
            Assert.Equal(LH_SUCCEED, Controller.TurnoffTurnonChannel(new StringBuilder("1010")));
            Assert.Equal(LH_ERR_CHINDEX_LACK, Controller.TurnoffTurnonChannel(new StringBuilder("10")));
            Assert.Equal(LH_ERR_CHINDEX_OUTRANGE, Controller.TurnoffTurnonChannel(new StringBuilder("10101")));
            Assert.Equal(LH_ERR_PARAMETER, Controller.TurnoffTurnonChannel(new StringBuilder("1x10")));
        }

        [Fact]
        public void BrightnessIsSetAndReadBack()
        {
            int value = 0;
            Assert.Equal(LH_SUCCEED, Controller.SetIntensity(1, 200));
            Assert.Equal(LH_SUCCEED, Controller.ReadIntensity(1, ref value));
            Assert.Equal(200, value);

            Assert.Equal(LH_SUCCEED, Controller.TurnonChannelSetIntensity(2, 50));
            Assert.Equal(LH_SUCCEED, Controller.ReadIntensity(2, ref value));
            Assert.Equal(50, value);

            // Both 256 and -1 are rejected. The read that follows still returns 50, so a rejected
            // set leaves the stored brightness unchanged.
            Assert.Equal(LH_ERR_BRIGHTNESS_LEVElL, Controller.SetIntensity(0, 256));
            Assert.Equal(LH_ERR_BRIGHTNESS_LEVElL, Controller.TurnonChannelSetIntensity(2, -1));
            Assert.Equal(LH_SUCCEED, Controller.ReadIntensity(2, ref value));
            Assert.Equal(50, value);
        }
    }
}
