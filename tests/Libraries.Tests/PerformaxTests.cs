using EvsaLix.Performax;
using Xunit;

namespace Libraries.Tests
{
    // Runs on the PerformaxCom stand-in, whose devices PERFORMAX_DEVICES lists.
    public class PerformaxTests
    {
        // The devices are listed by serial number, one is opened by its serial number, and a
        // written variable is read back from it.
        [Fact]
        public void ConnectsBySerialNumberAndReadsTheReply()
        {
            Environment.SetEnvironmentVariable("PERFORMAX_DEVICES", "5001,5002");
            Assert.Equal(new[] { "5001", "5002" }, PerformaxCommunication.ListDevices().Select(d => d.SerialNumber));

            using (var device = PerformaxCommunication.Connect(new PerformaxDeviceInfo("5002")))
            {
                Assert.Equal("OK", device.SendCommand("V10=7"));
                Assert.Equal("7", device.SendCommand("V10"));
            }
        }

        // An error reply flushes the device, so the next command gets its own answer.
        [Fact]
        public void AnErrorReplyFlushesTheDevice()
        {
            Environment.SetEnvironmentVariable("PERFORMAX_DEVICES", "5003");
            Environment.SetEnvironmentVariable("PERFORMAX_REJECT", "V10=1");
            try
            {
                using (var device = PerformaxCommunication.Connect(new PerformaxDeviceInfo("5003")))
                {
                    Assert.StartsWith("?", device.SendCommand("V10=1"));
                    Assert.Equal("OK", device.SendCommand("V10=1"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PERFORMAX_REJECT", null);
            }
        }
    }
}
