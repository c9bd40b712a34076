/*
 * Tests for the MakepDocProClient program, which run its private Main on a UI thread and answer
 * its frmDefaultUser dialog. Each test starts from an empty Mono registry and seeds the install
 * and Winlogon keys. It puts a recording shutdown.exe on PATH, then checks the Winlogon values,
 * the per-user Shell policy value, the dialogs shown and the arguments shutdown received.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MakepDocProClient;
using Microsoft.Win32;
using Xunit;
using static pDocProClient.Tests.TestEnvironment;

namespace pDocProClient.Tests
{
    public class MakepDocProClientTests
    {
        const string WinlogonKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";
        /// <summary>
        /// A 64-bit process (IntPtr.Size 8) gets its Setup Path under this Wow6432Node key instead
        /// of InstallKey.
        /// </summary>
        const string Installed64BitKey = @"Software\Wow6432Node\pDoc Pro Client";

        /// <summary>
        /// Starts the program, ticks auto-logon, types the password, clicks OK, then closes it.
        /// </summary>
        static List<string> AutoLogon(string password)
        {
            // Main is private, so CallPrivate invokes it by reflection; any other form makes the
            // callback return false, so RunUi records and closes it.
            return RunUi(() => CallPrivate(typeof(frmDefaultUser).Assembly.GetType("MakepDocProClient.Program"), "Main"), form =>
            {
                if (!(form is frmDefaultUser))
                    return false;
                Find<CheckBox>(form, "chkDefaultUser").Checked = true;
                Find<TextBox>(form, "txtDefaultPwd").Text = password;
                // With thenClose the form is closed right after the queued click, so the program
                // can go on past this dialog.
                return Click(form, "btnOK", thenClose: true);
            });
        }

        [Theory]
        [InlineData("secret", "1")]
        [InlineData("", "0")]
        public void AutoLogonIsWrittenThenTheHomeScreenBecomesTheShellAndThePcRestarts(string password, string autoAdminLogon)
        {
            string work = Reset();
            // Both rows tick auto-logon. "secret" expects that password and AutoAdminLogon "1"; an
            // empty password expects no DefaultPassword value and "0".
            SetValues(Registry.LocalMachine, System.IntPtr.Size == 8 ? Installed64BitKey : InstallKey, "Setup Path=" + work);
            SetValues(Registry.LocalMachine, WinlogonKey);
            // The script writes its arguments to shutdown.exe.args, which WaitForFile reads back
            // as "/r /t 0".
            string shutdown = RecordingScript(work, "shutdown.exe");

            List<string> seen = AutoLogon(password);

            Assert.Equal(System.Environment.UserName, Value(Registry.LocalMachine, WinlogonKey, "DefaultUserName"));
            Assert.Equal(password == "" ? null : password, Value(Registry.LocalMachine, WinlogonKey, "DefaultPassword"));
            Assert.Equal(autoAdminLogon, Value(Registry.LocalMachine, WinlogonKey, "AutoAdminLogon"));
            Assert.Equal(work + "\\pDocProClientHomeScreen.exe", Value(Registry.CurrentUser, PolicyKey, "Shell"));
            Assert.Contains("Client will be converted to a dedicated pDoc Pro Client.", seen);
            Assert.Equal("/r /t 0", WaitForFile(shutdown));
        }

        [Fact]
        public void NoSetupPathShowsItsMessage()
        {
            // Reset without values writes no install key, so no Setup Path can be read.
            Reset();

            List<string> seen = AutoLogon("secret");

            Assert.Contains(seen, text => text.EndsWith("The problem is unable to get the pDoc Pro Client installation path."));
            // The failure leaves the per-user Shell value unset.
            Assert.Null(Value(Registry.CurrentUser, PolicyKey, "Shell"));
        }
    }
}
