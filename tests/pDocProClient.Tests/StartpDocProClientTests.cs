/*
 * Tests for the StartpDocProClient launcher, which call its private Program methods by reflection
 * on a UI thread and answer or close each form it shows. Installed writes Setup Path and
 * Display-Type into the install key and sets SIGNATURE_DEVICE and SIGPLUS_VERSION. The device
 * check's outcome follows these two variables. Results are read back from the registry: the saved
 * modes, the port, the per-user Run value and the Shell policy value. Recording scripts on PATH
 * capture what shutdown and the home screen are started with.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using StartpDocProClient;
using Xunit;
using static pDocProClient.Tests.TestEnvironment;

namespace pDocProClient.Tests
{
    public class StartpDocProClientTests
    {
        /// <summary>
        /// A pDocProClient value under this per-user Run key is the tests' sign that Main got past
        /// its checks and registered the home screen.
        /// </summary>
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// Program is not public, so it is looked up by name in the assembly that holds
        /// frmMakepDocProClient.
        /// </summary>
        static readonly Type Program = typeof(frmMakepDocProClient).Assembly.GetType("StartpDocProClient.Program");

        /// <summary>
        /// unshare and sethostname come from libc and give the test's UI thread a computer name of
        /// its own.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        static extern int unshare(int flags);
        [DllImport("libc", SetLastError = true)]
        static extern int sethostname(string name, IntPtr length);

        /// <summary>
        /// An installed client in a fresh work folder with a Topaz pad and SigPlus 4.5 attached.
        /// </summary>
        static string Installed(params string[] values)
        {
            string work = Reset();
            // CreateSubKey opens the same key again, so the values passed in are added to Setup
            // Path and Display-Type=0, and a repeated name overwrites.
            SetValues(Registry.LocalMachine, InstallKey, "Setup Path=" + work, "Display-Type=0");
            SetValues(Registry.LocalMachine, InstallKey, values);
            Environment.SetEnvironmentVariable("SIGNATURE_DEVICE", "Topaz");
            Environment.SetEnvironmentVariable("SIGPLUS_VERSION", "4.5.0.0");
            return work;
        }

        static List<string> RunMain(Func<Form, bool> answer = null)
        {
            // A null answer closes every form Main shows, so each dialog is recorded and
            // dismissed.
            return RunUi(() => CallPrivate(Program, "Main"), answer);
        }

        [Fact]
        public void NoDeviceAttachedShowsItsMessageAndEnds()
        {
            Installed();
            // The variable is cleared after Installed set it, so only the device is missing.
            Environment.SetEnvironmentVariable("SIGNATURE_DEVICE", null);

            List<string> seen = RunMain();

            Assert.Contains(seen, text => text.Contains("Unable to find a signature device connected to your PC."));
            // No Port Number and no Run value show that Main stopped before assigning a port or
            // registering.
            Assert.Null(Value(Registry.LocalMachine, InstallKey, "Port Number"));
            Assert.Null(Value(Registry.CurrentUser, RunKey, "pDocProClient"));
        }

        [Theory]
        [InlineData(null, null, false, "Unable to locate a signature driver on your PC.")]
        [InlineData(null, "4.5.0.0", false, "Unable to find a signature device connected to your PC.")]
        [InlineData("GemView", "4.4.0.24", false, "The SigPlus driver on your PC is out of date.")]
        [InlineData("GemView", "4.4.0.25", true, null)]
        [InlineData("GemView", "4.10.0.0", true, null)]
        [InlineData("Topaz", "4.5.0.0", true, null)]
        [InlineData("ePadLink", null, true, null)]
        public void DeviceCheckGoesOnOnlyWithASupportedDeviceAndDriver(string device, string sigPlus, bool goesOn, string message)
        {
            Reset();
            Environment.SetEnvironmentVariable("SIGNATURE_DEVICE", device);
            Environment.SetEnvironmentVariable("SIGPLUS_VERSION", sigPlus);
            bool result = false;

            // The bool is captured inside the UI thread and read only after RunUi has joined it.
            List<string> seen = RunUi(() => result = (bool)CallPrivate(Program, "CheckForDeviceConnection"));

            Assert.Equal(goesOn, result);
            if (message == null)
                Assert.Empty(seen);
            else
                Assert.Contains(message, Assert.Single(seen));
        }

        [Theory]
        [InlineData("btnExit", false)]
        [InlineData("btnContinue", true)]
        public void ComputerNameWithASpecialCharacterEndsOnExitAndGoesOnOnContinue(string button, bool goesOn)
        {
            Installed();

            List<string> seen = RunUi(() =>
            {
                // A UTS namespace of this thread's own gives it another computer name (needs root).
                Assert.Equal(0, unshare(0x04000000));
                // The length 10 is the character count of "signing:pc", and its colon is the
                // special character.
                Assert.Equal(0, sethostname("signing:pc", (IntPtr)10));
                CallPrivate(Program, "Main");
            }, form => form is frmSpecialCharacter && Click(form, button));

            Assert.Contains(seen, text => text.Contains("The computer name contains one of the characters"));
            // Continue lets Main register the Run value; Exit ends it before that.
            Assert.Equal(goesOn, Value(Registry.CurrentUser, RunKey, "pDocProClient") != null);
        }

        [Fact]
        public void ModeDialogSavesTheChosenModesAndAFreePort()
        {
            // InstallModeSelection=1 makes Main show the mode dialog, and InstallDedicatedMode=0
            // loads it with dedicated unchecked.
            Installed("InstallModeSelection=1", "InstallDedicatedMode=0");

            RunMain(form =>
            {
                if (!(form is frmMakepDocProClient))
                    return false;
                Find<CheckBox>(form, "chkRequiredPassword").Checked = true;
                return Click(form, "btnOK");
            });

            Assert.Equal("0", Value(Registry.CurrentUser, UserKey, "DedicatedClient"));
            Assert.Equal("1", Value(Registry.CurrentUser, UserKey, "PasswordRequired"));
            // The port is stored as a string that must parse to a number between 1 and 65535.
            Assert.InRange(int.Parse((string)Value(Registry.LocalMachine, InstallKey, "Port Number")), 1, 65535);
            Assert.NotNull(Value(Registry.CurrentUser, RunKey, "pDocProClient"));
        }

        [Fact]
        public void ModeDialogClosedWithoutOkEndsTheProgram()
        {
            Installed("InstallModeSelection=1");

            // With no answer the mode dialog is closed without OK, so nothing is saved.
            RunMain();

            Assert.Null(Value(Registry.CurrentUser, UserKey, "DedicatedClient"));
            Assert.Null(Value(Registry.LocalMachine, InstallKey, "Port Number"));
            Assert.Null(Value(Registry.CurrentUser, RunKey, "pDocProClient"));
        }

        /// <summary>
        /// Saved per-user choices win over the install mode: saved "0","0" stay unchecked even with
        /// mode "1". With nothing saved, both boxes follow the mode, and a missing mode checks
        /// both.
        /// </summary>
        [Theory]
        [InlineData(null, null, null, true, true)]
        [InlineData(null, null, "1", true, true)]
        [InlineData(null, null, "0", false, false)]
        [InlineData("0", "0", "1", false, false)]
        [InlineData("1", "1", "0", true, true)]
        public void ModeDialogLoadsSavedChoicesElseTheInstallMode(string savedDedicated, string savedPassword, string installMode, bool dedicated, bool password)
        {
            Installed(installMode == null ? new string[0] : new[] { "InstallDedicatedMode=" + installMode });
            if (savedDedicated != null)
                SetValues(Registry.CurrentUser, UserKey, "DedicatedClient=" + savedDedicated, "PasswordRequired=" + savedPassword);
            bool? dedicatedChecked = null, passwordChecked = null;

            // The form is shown directly. The callback reads both boxes and returns false, so
            // RunUi closes the form.
            RunUi(() => new frmMakepDocProClient().ShowDialog(), form =>
            {
                dedicatedChecked = Find<CheckBox>(form, "chkDedicatedClient").Checked;
                passwordChecked = Find<CheckBox>(form, "chkRequiredPassword").Checked;
                return false;
            });

            Assert.Equal(dedicated, dedicatedChecked);
            Assert.Equal(password, passwordChecked);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ModeDialogLoadsForANewUserWhenTheInstallKeyHasNoDisplayTypeOrIsMissing(bool installKey)
        {
            // True writes an install key with InstallDedicatedMode=0 but no Display-Type. False
            // writes no install key, and then dedicated comes up checked.
            Reset(installKey ? new[] { "InstallDedicatedMode=0" } : new string[0]);
            bool? dedicatedChecked = null;

            RunUi(() => new frmMakepDocProClient().ShowDialog(), form =>
            {
                dedicatedChecked = Find<CheckBox>(form, "chkDedicatedClient").Checked;
                return false;
            });

            Assert.Equal(!installKey, dedicatedChecked);
            // A new user gets a default TimeSpan of 5000, and no Display-Type is copied into the
            // user key.
            Assert.Equal("5000", Value(Registry.CurrentUser, UserKey, "TimeSpan"));
            Assert.Null(Value(Registry.CurrentUser, UserKey, "Display-Type"));
        }

        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void APortIsAssignedOnlyOnce(string installModeSelection)
        {
            // An existing Port Number of 50123 must survive whether or not the mode dialog is
            // shown.
            Installed("InstallModeSelection=" + installModeSelection, "InstallDedicatedMode=0", "Port Number=50123");

            RunMain(form => form is frmMakepDocProClient && Click(form, "btnOK"));

            Assert.Equal("50123", Value(Registry.LocalMachine, InstallKey, "Port Number"));
        }

        [Fact]
        public void DedicatedInstallMakesTheHomeScreenTheShellAndRestarts()
        {
            // Dedicated mode with no mode selection saves both flags as "1", makes the home screen
            // the Shell and restarts, and writes no Run value.
            string work = Installed("InstallDedicatedMode=1");
            string shutdown = RecordingScript(work, "shutdown.exe");

            RunMain();

            Assert.Equal("1", Value(Registry.CurrentUser, UserKey, "DedicatedClient"));
            Assert.Equal("1", Value(Registry.CurrentUser, UserKey, "PasswordRequired"));
            Assert.NotNull(Value(Registry.LocalMachine, InstallKey, "Port Number"));
            Assert.Equal(work + "\\pDocProClientHomeScreen.exe", Value(Registry.CurrentUser, PolicyKey, "Shell"));
            Assert.Equal("/r /t 0", WaitForFile(shutdown));
            Assert.Null(Value(Registry.CurrentUser, RunKey, "pDocProClient"));
        }

        [Fact]
        public void NonDedicatedInstallRegistersAndStartsTheHomeScreen()
        {
            string work = Installed("InstallDedicatedMode=0");
            // The launcher as installed: its files in Setup Path, and a home screen that records its start.
            string folder = Path.GetDirectoryName(Program.Assembly.Location);
            // The built launcher and its libraries are copied into Setup Path, so it runs as an
            // installed copy.
            foreach (string file in new[] { "StartpDocProClient.exe", "StartpDocProClient.exe.config", "log4net.dll", "pDoc.SigCapture.dll", "libwin32console.so" })
                File.Copy(Path.Combine(folder, file), Path.Combine(work, file));
            string homeScreen = RecordingScript(work, "pDocProClientHomeScreen.exe");

            // A separate mono process runs the launcher, so that it can start the home screen
            // script; it must end within 60 seconds.
            using (Process launcher = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(work, "StartpDocProClient.exe") + "\"") { UseShellExecute = false }))
                Assert.True(launcher.WaitForExit(60000));
            // The launcher wrote the registry from another process, so the cached keys are dropped
            // to read its files again.
            DropRegistryCache();

            Assert.Equal(work + "\\pDocProClientHomeScreen.exe", Value(Registry.CurrentUser, RunKey, "pDocProClient"));
            Assert.Equal("0", Value(Registry.CurrentUser, UserKey, "DedicatedClient"));
            Assert.Equal("0", Value(Registry.CurrentUser, UserKey, "PasswordRequired"));
            Assert.NotNull(Value(Registry.LocalMachine, InstallKey, "Port Number"));
            // The home screen script records its single argument, "True".
            Assert.Equal("True", WaitForFile(homeScreen));
        }

        [Fact]
        public void ARunningSignerEndsTheLauncherBeforeItChangesAnything()
        {
            string work = Installed();
            // A copy of sleep runs under the name "pDoc Signer", so Main finds it already running.
            using (Process running = StartNamedProcess(work, "pDoc Signer"))
            {
                try
                {
                    RunMain();
                }
                finally
                {
                    // The named process is stopped in finally, so it cannot outlive a failing test
                    // and affect later ones.
                    Stop(running);
                }
            }

            Assert.Null(Value(Registry.CurrentUser, RunKey, "pDocProClient"));
            Assert.Null(Value(Registry.CurrentUser, PolicyKey, "Shell"));
        }

        [Fact]
        public void NoSetupPathShowsItsMessage()
        {
            Installed();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallKey, true))
                key.DeleteValue("Setup Path");

            List<string> seen = RunMain();

            // A missing Setup Path shows exactly one dialog, with the full conversion-failure
            // text.
            Assert.Equal("Unable to convert the client to a dedicated pDoc Pro Client. The problem is unable to get the pDoc Pro Client installation path.", Assert.Single(seen));
            Assert.Null(Value(Registry.CurrentUser, RunKey, "pDocProClient"));
        }
    }
}
