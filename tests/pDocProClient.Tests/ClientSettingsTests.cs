/*
 * Tests the Client Settings dialog in two ways. Two facts copy the built home screen into a work
 * folder, run it under mono and drive it with xdotool keystrokes and clicks, then check processes,
 * listening ports and registry values. The other tests show frmClientSettings in this process
 * through RunUi and call its private handlers by reflection, then compare the message texts
 * exactly and read public fields such as IsTerminated. Each test rebuilds its registry values
 * through HomeScreenTests.Installed and SetValues, so no test depends on another having run first.
 * The licence cases reach KSMainClass: its CheckProduct returns 45 for any of L, I, O, 1 or 0, and
 * its InstallAndRegister always returns 23.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using pDocProClientHomeScreen;
using Xunit;
using static pDocProClient.Tests.TestEnvironment;

namespace pDocProClient.Tests
{
    /// <summary>
    /// Client Settings, opened from the home screen's gem logo. The whole jobs run the installed
    /// home screen as a user does, with xdotool at its keyboard and mouse.
    /// </summary>
    public class ClientSettingsTests
    {
        /// <summary>
        /// The plain text the tests type or put into txtPassword; the registry only ever holds its
        /// hash, SecretHash.
        /// </summary>
        const string Secret = "secret";
        /// <summary>Base64 of the SHA-256 of "secret" in UTF-8, as the Password value holds it.</summary>
        const string SecretHash = "K7rIL0yjg+FK4fKpouKWlk8m3f9xPm91vo/av/Xudys=";

        /// <summary>
        /// A free port, as the launcher finds one.
        /// </summary>
        static int FreePort()
        {
            // Calls the launcher's private FreeTcpPort through reflection, looking the type up by
            // name in the assembly that holds frmMakepDocProClient.
            return (int)CallPrivate(typeof(StartpDocProClient.frmMakepDocProClient).Assembly.GetType("StartpDocProClient.Program"), "FreeTcpPort");
        }

        /// <summary>
        /// A TCP connect to loopback succeeds only while something accepts on the port; a refused
        /// connection throws SocketException and gives false. The client is disposed straight away,
        /// because only the connect matters.
        /// </summary>
        static bool Listening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks up to 150 times with 200 ms between checks, about 30 seconds, then evaluates once
        /// more. The result is therefore the last observed state, and a condition with side effects
        /// runs again at the end.
        /// </summary>
        static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 150 && !condition(); i++)
                Thread.Sleep(200);
            return condition();
        }

        /// <summary>
        /// Standard output is read to its end before WaitForExit, so xdotool can never block on a
        /// full pipe while this process waits for it to exit.
        /// </summary>
        static string Xdotool(string arguments)
        {
            var start = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process xdotool = Process.Start(start))
            {
                string output = xdotool.StandardOutput.ReadToEnd().Trim();
                xdotool.WaitForExit();
                return output;
            }
        }

        static string Window(string title)
        {
            string window = null;
            // The ^ and $ anchor the whole title, so "HomeScreen" does not also match longer
            // titles. Only the first window id of the output is kept, and empty output means no
            // match yet. The lambda assigns window, so Eventually's last evaluation leaves it set.
            Assert.True(Eventually(() => (window = Xdotool("search --name \"^" + title + "$\"").Split('\n')[0]) != ""), "no window " + title);
            return window;
        }

        /// <summary>
        /// Starts the home screen installed in the work folder, double-clicks its gem logo and
        /// gives the Client Settings window, focused.
        /// </summary>
        static Process OpenClientSettings(string work)
        {
            // File.Copy does not overwrite, so the work folder must not already hold files with
            // these names.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(HomeScreen).Assembly.Location)))
                File.Copy(file, Path.Combine(work, Path.GetFileName(file)));
            // UseShellExecute is off so mono starts directly, and the quotes keep a path with
            // spaces in it as a single argument.
            Process homeScreen = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(work, "pDocProClientHomeScreen.exe") + "\"") { UseShellExecute = false });
            string window = Window("HomeScreen");
            Thread.Sleep(1000);
            // getwindowgeometry --shell prints KEY=VALUE lines such as WIDTH=1024. Each line is
            // split at '=', and every value parses as an integer.
            Dictionary<string, int> geometry = Xdotool("getwindowgeometry --shell " + window).Split('\n').Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
            // Aims 35 px in from the window's bottom-right corner, where the gem logo sits; a
            // 1024x768 window gets clicked at (989, 733). --repeat 2 with a 100 ms delay on button
            // 1 makes the double click.
            Xdotool("mousemove --window " + window + " " + (geometry["WIDTH"] - 35) + " " + (geometry["HEIGHT"] - 35) + " click --repeat 2 --delay 100 1");
            // --sync waits until focus has actually moved, so the keys typed next reach the
            // settings dialog and not the home screen.
            Xdotool("windowfocus --sync " + Window("Client Settings"));
            return homeScreen;
        }

        /// <summary>
        /// Kills every process named pDocProClientSocketApp, whoever started it, so none of them
        /// keeps a port once the test is over.
        /// </summary>
        static void KillAll(Process homeScreen)
        {
            Stop(homeScreen);
            foreach (Process socketService in Process.GetProcessesByName("pDocProClientSocketApp"))
                socketService.Kill();
        }

        [Fact]
        public void TerminatingWithThePasswordRevertsThePcAndClosesTheHomeScreen()
        {
            // Requires a password whose stored hash matches Secret; the Shell policy below names
            // the exe in this work folder.
            string work = HomeScreenTests.Installed("PasswordRequired=1", "Password=" + SecretHash);
            SetValues(Registry.LocalMachine, InstallKey, "Setup Path=" + work, "Port Number=" + FreePort());
            SetValues(Registry.CurrentUser, PolicyKey, "Shell=" + work + "\\pDocProClientHomeScreen.exe");

            Process homeScreen = OpenClientSettings(work);
            try
            {
                Xdotool("type " + Secret);
                // Alt+T works the control whose text marks T as its access key; Alt+A at 609 works
                // the same way.
                Xdotool("key alt+t");
                Assert.True(homeScreen.WaitForExit(30000), "the home screen did not close");
            }
            finally
            {
                KillAll(homeScreen);
            }

            // Other processes changed the registry, so this process's cached view is dropped
            // before Value reads from it.
            DropRegistryCache();
            // StartWindowsClient's Main deletes this Shell value under the current user's System
            // policies key, so a null here means the revert step ran.
            Assert.Null(Value(Registry.CurrentUser, PolicyKey, "Shell"));
        }

        [Fact]
        public void ApplyingANewPortSavesItAndRestartsTheSocketService()
        {
            int oldPort = FreePort(), newPort = FreePort();
            string work = HomeScreenTests.Installed();
            SetValues(Registry.LocalMachine, InstallKey, "Setup Path=" + work, "Port Number=" + oldPort);

            Process homeScreen = OpenClientSettings(work);
            try
            {
                // The service must first be up on the registered port, and there must be exactly
                // one of it.
                Assert.True(Eventually(() => Listening(oldPort)), "the socket service does not listen on the registered port");
                Assert.Single(Process.GetProcessesByName("pDocProClientSocketApp"));
                // Shift+Tab moves focus back to the port box. End and then five BackSpaces clear
                // it, since every valid port, 65535 included, has at most five digits.
                Xdotool("key shift+Tab End BackSpace BackSpace BackSpace BackSpace BackSpace");
                Xdotool("type " + newPort);
                Xdotool("key alt+a");

                // A single process that listens only on newPort shows the old service was
                // replaced, not joined by a second one.
                Assert.True(Eventually(() => Listening(newPort)), "the socket service does not listen on the new port");
                Assert.False(Listening(oldPort));
                Assert.Single(Process.GetProcessesByName("pDocProClientSocketApp"));
            }
            finally
            {
                KillAll(homeScreen);
            }

            DropRegistryCache();
            Assert.Equal(newPort.ToString(), Value(Registry.LocalMachine, InstallKey, "Port Number"));
        }
    
        /// <summary>
        /// Shows Client Settings; act gets it once it shows, and the dialog is closed afterwards
        /// if act leaves it open. Gives the texts of the messages it showed.
        /// </summary>
        static List<string> RunClientSettings(Action<frmClientSettings> act, out frmClientSettings settings)
        {
            // A one-element array lets the lambda store the dialog it creates, because an out
            // parameter cannot be captured in a lambda.
            var dialog = new frmClientSettings[1];
            // Any other form returns false. For the settings dialog, true is returned once act has
            // been queued.
            List<string> seen = RunUi(() => (dialog[0] = new frmClientSettings()).ShowDialog(), form =>
            {
                if (!(form is frmClientSettings))
                    return false;
                // BeginInvoke queues act on the dialog's own thread to run after the current
                // message, by which time ShowDialog has the dialog up. The Close that follows ends
                // ShowDialog.
                form.BeginInvoke(new Action(() =>
                {
                    act((frmClientSettings)form);
                    form.Close();
                }));
                return true;
            });
            settings = dialog[0];
            // Texts starting with the dialog's caption are removed, so only the message boxes
            // remain.
            seen.RemoveAll(text => text.StartsWith("Client Settings"));
            return seen;
        }

        static void Invoke(Form form, string handler)
        {
            // The handler gets a null sender and EventArgs.Empty, which is all its own Click would
            // pass that matters here.
            CallPrivate(form.GetType(), handler, form, null, EventArgs.Empty);
        }

        /// <summary>
        /// The user key's DedicatedClient wins when it is present, and otherwise
        /// InstallDedicatedMode decides. So "1"/"0" and unset/"1" both give dedicated, while
        /// "0"/"1" does not.
        /// </summary>
        [Theory]
        [InlineData("1", "0", true)]
        [InlineData(null, "1", true)]
        [InlineData("0", "1", false)]
        public void SettingsShowTheClientAndTheOptionsForItsMode(string dedicatedClient, string installDedicatedMode, bool dedicated)
        {
            // Display-HomeScreen=0 should show as "do not display" ticked, and
            // Minimize-HomeScreen=1 as "minimize" ticked.
            HomeScreenTests.Installed("Display-HomeScreen=0", "Minimize-HomeScreen=1");
            SetValues(Registry.LocalMachine, InstallKey, "Port Number=50100", "InstallDedicatedMode=" + installDedicatedMode);
            if (dedicatedClient != null)
                SetValues(Registry.CurrentUser, UserKey, "DedicatedClient=" + dedicatedClient);
            string[] texts = null;
            bool[] states = null;

            // As the home screen opens it: a double-click on the gem logo.
            HomeScreenTests.RunHomeScreen(homeScreen => homeScreen.BeginInvoke(new Action(() =>
            {
                Invoke(homeScreen, "picGemLogo_DoubleClick");
                HomeScreenTests.Terminate(homeScreen);
            })), form =>
            {
                // Controls.Find with true searches nested containers, which reaches controls
                // inside group boxes; the first match is used.
                texts = new[] { "lblTabName", "lblIpAddressInfo", "lblVersion", "txtPortNumber" }.Select(name => form.Controls.Find(name, true)[0].Text).ToArray();
                // A check box reports Checked; any other control reports whether it is both
                // visible and enabled.
                states = new[] { "gbHomeScreenDisplayOptions", "txtPortNumber", "chkDonotDisplayHomeScreen", "chkMinimizeHomeScreen" }.Select(name => form.Controls.Find(name, true)[0])
                    .Select(control => control is CheckBox ? ((CheckBox)control).Checked : control.Visible && control.Enabled).ToArray();
                return false;
            });

            Assert.Equal(new[] { Environment.MachineName, Dns.GetHostAddresses(Dns.GetHostName())[0].ToString(), "pDoc Pro Client Version 2.5.0.0", "50100" }, texts);
            Assert.Equal(new[] { !dedicated, !dedicated }, states.Take(2));
            if (!dedicated)
                Assert.Equal(new[] { true, true }, states.Skip(2));
        }

        /// <summary>
        /// Rows in order: no password required; empty entry; wrong entry; empty stored hash; and an
        /// entry padded with spaces that is still expected to pass.
        /// </summary>
        [Theory]
        [InlineData("0", SecretHash, "", null, true)]
        [InlineData("1", SecretHash, "", "Failed to terminate the Home screen. Password field should not be null or empty.", false)]
        [InlineData("1", SecretHash, "wrong", "Failed to terminate the Home Screen. Enter correct password", false)]
        [InlineData("1", "", Secret, "Failed to terminate the Home Screen. Enter correct password", false)]
        [InlineData("1", SecretHash, " " + Secret + " ", null, true)]
        public void TerminateNeedsTheRightPasswordWhenOneIsRequired(string passwordRequired, string password, string entered, string message, bool terminated)
        {
            HomeScreenTests.Installed("PasswordRequired=" + passwordRequired, "Password=" + password);
            frmClientSettings settings;

            List<string> seen = RunClientSettings(form =>
            {
                Find<TextBox>(form, "txtPassword").Text = entered;
                Invoke(form, "btnTerminate_Click");
            }, out settings);

            // Either exactly this one message is shown or none at all.
            Assert.Equal(message == null ? new string[0] : new[] { message }, seen);
            Assert.Equal(terminated, settings.IsTerminated);
        }

        [Theory]
        [InlineData(false, null, true)]
        [InlineData(true, null, true)]
        [InlineData(true, "/elsewhere\\explorer.exe", true)]
        [InlineData(true, "{Setup Path}\\pDocProClientHomeScreen.exe", false)]
        public void TerminatedUnlessTheShellPolicyStillNamesThisHomeScreen(bool policyKey, string shell, bool terminated)
        {
            string work = HomeScreenTests.Installed("PasswordRequired=0");
            // With shell null the key gets no values; the {Setup Path} placeholder becomes Root,
            // the same Setup Path that Installed writes.
            if (policyKey)
                SetValues(Registry.CurrentUser, PolicyKey, shell == null ? new string[0] : new[] { "Shell=" + shell.Replace("{Setup Path}", Root) });
            frmClientSettings settings;

            RunClientSettings(form => Invoke(form, "btnTerminate_Click"), out settings);

            Assert.Equal(terminated, settings.IsTerminated);
        }
    
        /// <summary>
        /// The accepted range is 1058 to 65535, so 1057 and 65536 are both refused. Every refused
        /// or unchanged entry leaves 50100 in the registry, and only 50123 is saved and flagged as
        /// changed.
        /// </summary>
        [Theory]
        [InlineData("", "Port number cannot be blank.", false, "50100")]
        [InlineData("1057", "Port number range from 1058 to 65535.", false, "50100")]
        [InlineData("65536", "Port number range from 1058 to 65535.", false, "50100")]
        [InlineData("50100", null, false, "50100")]
        [InlineData("50123", null, true, "50123")]
        public void ApplyChecksThePortAndSavesOnlyAChangedOne(string port, string message, bool changed, string saved)
        {
            HomeScreenTests.Installed();
            SetValues(Registry.LocalMachine, InstallKey, "Port Number=50100");
            frmClientSettings settings;

            List<string> seen = RunClientSettings(form =>
            {
                Find<TextBox>(form, "txtPortNumber").Text = port;
                Invoke(form, "btnHomeScreenOptions_Click");
            }, out settings);

            Assert.Equal(message == null ? new string[0] : new[] { message }, seen);
            Assert.Equal(changed, settings.isPortNumberchanged);
            Assert.Equal(saved, Value(Registry.LocalMachine, InstallKey, "Port Number"));
        }

        [Fact]
        public void ApplySavesTheDisplayOptionsAndMinimizesTheHomeScreen()
        {
            // Both options start in the opposite state to what the user picks below.
            HomeScreenTests.Installed("Minimize-HomeScreen=0", "Display-HomeScreen=1");
            SetValues(Registry.LocalMachine, InstallKey, "Port Number=50100");
            bool minimized = false;

            HomeScreenTests.RunHomeScreen(homeScreen => homeScreen.BeginInvoke(new Action(() =>
            {
                Invoke(homeScreen, "picGemLogo_DoubleClick");
                // Read after the double-click handler returns, which is after the dialog closed
                // and Apply had its effect.
                minimized = (bool)Field(homeScreen, "_isMinimized");
                HomeScreenTests.Terminate(homeScreen);
            })), form =>
            {
                Find<CheckBox>(form, "chkMinimizeHomeScreen").Checked = true;
                Find<CheckBox>(form, "chkDonotDisplayHomeScreen").Checked = true;
                Invoke(form, "btnHomeScreenOptions_Click");
                return true;
            });

            Assert.Equal("1", Value(Registry.CurrentUser, UserKey, "Minimize-HomeScreen"));
            // Ticking "do not display" stores Display-HomeScreen as "0", the inverse of the box.
            Assert.Equal("0", Value(Registry.CurrentUser, UserKey, "Display-HomeScreen"));
            Assert.True(minimized);
        }

        /// <summary>
        /// Rows: empty; two groups where the others have five; a key holding 1 and 0, which
        /// CheckProduct flags; and a lowercase key that CheckProduct lets through, so
        /// InstallAndRegister's 23 produces the verify message.
        /// </summary>
        [Theory]
        [InlineData("", "Failed to update the application. License key should not be null or empty.")]
        [InlineData("ABCDE-FGHJK", "You have entered an invalid license key.")]
        [InlineData("ABCDE-FGHJK-MNPQR-STUVW-XYZ10", "The License Key cannot contain the characters L,I,O,1,0.")]
        [InlineData("abcde-fghjk-mnpqr-stuvw-xyz23", "A problem was encountered while trying to verify and authorize your License Key.")]
        public void LicenceKeyIsCheckedAndTheLicenceServerRefusesIt(string key, string message)
        {
            HomeScreenTests.Installed();
            frmClientSettings settings;

            List<string> seen = RunClientSettings(form =>
            {
                Find<TextBox>(form, "txtLicenseKey").Text = key;
                Invoke(form, "btnUpdate_Click");
            }, out settings);

            // StartsWith lets a message carry more text after the expected part, while Single
            // still requires exactly one message.
            Assert.StartsWith(message, Assert.Single(seen));
            // None of the refused keys may be saved under License Key.
            Assert.Null(Value(Registry.CurrentUser, InstallKey, "License Key"));
        }
    }
}
