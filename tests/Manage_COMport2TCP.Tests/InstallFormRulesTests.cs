/*
 * Checks InstallForm's static input rules: the dotted IPv4 address check, the port check that
 * accepts 1 to 65535, and the correction of one address part as it is typed.
 */
using System.Windows.Forms;

using Xunit;

namespace Manage_COMport2TCP.Tests
{
    public class InstallFormRulesTests
    {
        [Theory]
        [InlineData("192.0.2.255", true)]
        [InlineData("10.0.0", false)]
        [InlineData("10..0.1", false)]
        [InlineData("10.256.0.1", false)]
        [InlineData("10.-1.0.1", false)]
        [InlineData("10.a.0.1", false)]
        public void AddressCheck(string address, bool valid)
        {
            // From these cases, an address passes only with four non-empty numeric parts, each
            // from 0 to 255.
            Assert.Equal(valid, InstallForm.IPAddress_Chk(address));
        }

        [Theory]
        [InlineData("1", true)]
        [InlineData("65535", true)]
        [InlineData("0", false)]
        [InlineData("65536", false)]
        [InlineData("", false)]
        [InlineData("http", false)]
        public void PortCheck(string port, bool valid)
        {
            Assert.Equal(valid, InstallForm.PortNo_Chk(port));
        }

        /// <summary>
        /// Traced by the cases: 300 is capped at 255, 007 loses its leading zeros, and an empty
        /// part stays empty.
        /// </summary>
        [Theory]
        [InlineData("300", "255")]
        [InlineData("007", "7")]
        [InlineData("", "")]
        public void AddressPartIsCorrectedAsTyped(string typed, string shown)
        {
            TextBox box = new TextBox();
            box.Text = typed;
            InstallForm.IPAddress_PartChk(box);
            Assert.Equal(shown, box.Text);
        }
    }
}
