/*
 * Runs the home screen's private Main in this process through RunUi. It waits until the home
 * screen is the only visible form, lets the test read it, and ends it with Terminate. Terminate
 * sets the private buttonClicked flag before Close, because a plain Close is refused, as
 * ClosingIsRefusedUntilTerminated checks. Each test rebuilds the registry with Installed, writes
 * any image or video folders under the work folder, and may set PEN_DISPLAY, which
 * PenDisplay.IsPenDisplayConnected reads. The pen display tests need the seven screens listed in
 * the class summary, because GetTDMonitorNumber picks the last one. Two tests start real
 * processes: the installed exe under mono, and a process with the test runner's own name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxWMPLib;
using Microsoft.Win32;
using pDocProClientHomeScreen;
using Xunit;
using static pDocProClient.Tests.TestEnvironment;

namespace pDocProClient.Tests
{
    /// <summary>
    /// The home screen as its Main starts it. The screens come from the README's test command:
    /// 0: 1024x768, 1: 1280x800, 2: 800x1280, 3: 1366x768, 4: 768x1366, 5: 1024x600, 6: 600x1024.
    /// </summary>
    public class HomeScreenTests
    {
        /// <summary>
        /// Written into the install key and compared word for word with lblCopryRight.
        /// </summary>
        internal const string Copyright = "Copyright © 2026 Test Labs";
        /// <summary>
        /// Found by name in the home screen's assembly, so that its private Main and
        /// checkDisplayMonitorResolution can be called by reflection.
        /// </summary>
        static readonly Type Program = typeof(HomeScreen).Assembly.GetType("pDocProClientHomeScreen.Program");

        /// <summary>
        /// An installed client whose user key holds the given home screen values.
        /// </summary>
        internal static string Installed(params string[] userValues)
        {
            string work = Reset("Setup Path=" + Root, "Version=2.5.0.0", "Copyright=" + Copyright, "Display-Type=0");
            // These defaults are written before userValues, so a later value replaces them;
            // Installed("TimeSpan=300") ends up with 300.
            SetValues(Registry.CurrentUser, UserKey, "TimeSpan=5000", "Display-HomeScreen=1");
            SetValues(Registry.CurrentUser, UserKey, userValues);
            // Environment variables last for the whole test process, so a pen display named by an
            // earlier test would otherwise still count as attached.
            Environment.SetEnvironmentVariable("PEN_DISPLAY", null);
            return work;
        }

        /// <summary>
        /// Runs Main; inspect sees the home screen once it shows alone, and ends it by Terminate.
        /// Gives the texts of the dialogs shown before it.
        /// </summary>
        internal static List<string> RunHomeScreen(Action<HomeScreen> inspect, params string[] args)
        {
            return RunHomeScreen(inspect, null, args);
        }

        /// <summary>
        /// The same, with the other dialogs handed to answer as RunUi does.
        /// </summary>
        internal static List<string> RunHomeScreen(Action<HomeScreen> inspect, Func<Form, bool> answer, params string[] args)
        {
            // args is wrapped as the single element of the array, because Main takes one string[]
            // parameter.
            List<string> seen = RunUi(() => CallPrivate(Program, "Main", null, new object[] { args }), form =>
            {
                // Other forms go to answer; when there is no answer, false is returned.
                if (!(form is HomeScreen))
                    return answer != null && answer(form);
                // Inspected once the messages that its Load shows over it are answered.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // The home screen waits while any other visible form on this thread is open;
                    // InvokeRequired is false only for forms on the current thread. This covers
                    // messages that its Load shows over it.
                    if (Application.OpenForms.Cast<Form>().Any(other => other != form && other.Visible && !other.InvokeRequired))
                        return;
                    // Disposing the timer first means inspect runs exactly once, even if it takes
                    // longer than a tick.
                    timer.Dispose();
                    inspect((HomeScreen)form);
                };
                timer.Start();
                return true;
            });
            // Texts starting with the home screen's own title are removed, leaving only the
            // dialogs shown before it.
            seen.RemoveAll(text => text.StartsWith("HomeScreen"));
            return seen;
        }

        internal static void Terminate(HomeScreen homeScreen)
        {
            // The flag is private, so it is set through reflection; without it the Close on the
            // next line is refused.
            homeScreen.GetType().GetField("buttonClicked", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(homeScreen, true);
            homeScreen.Close();
        }

        /// <summary>
        /// Samples the home screen every 100 ms for the given time, then ends it.
        /// </summary>
        static void Watch(HomeScreen homeScreen, int milliseconds, Action sample)
        {
            var timer = new Timer { Interval = 100 };
            var clock = Stopwatch.StartNew();
            // sample runs on every tick, the first one included, so 1500 ms gives about 15 samples
            // before Terminate.
            timer.Tick += (s, e) =>
            {
                sample();
                if (clock.ElapsedMilliseconds < milliseconds)
                    return;
                timer.Dispose();
                Terminate(homeScreen);
            };
            timer.Start();
        }

        /// <summary>
        /// Writes one 40x20 PNG per colour, image0.png, image1.png and so on, into an images folder
        /// under work. Passing a folder this method returned nests another images folder inside it.
        /// </summary>
        static string Images(string work, params Color[] colors)
        {
            string folder = Path.Combine(work, "images");
            Directory.CreateDirectory(folder);
            for (int i = 0; i < colors.Length; i++)
            {
                using (var bitmap = new Bitmap(40, 20))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(colors[i]);
                    bitmap.Save(Path.Combine(folder, "image" + i + ".png"), ImageFormat.Png);
                }
            }
            return folder;
        }

        [Fact]
        public void LogoScreenShowsTheNameAddressAndCopyright()
        {
            Installed("Display-Type=0");
            string[] texts = null;
            bool logoShown = false;

            List<string> seen = RunHomeScreen(homeScreen =>
            {
                texts = new[] { "lblAppName", "lblClientName", "lblIpAddress", "lblCopryRight" }.Select(name => Find<Label>(homeScreen, name).Text).ToArray();
                logoShown = Find<PictureBox>(homeScreen, "picBoxLogo").Visible;
                Terminate(homeScreen);
            });

            Assert.Empty(seen);
            Assert.True(logoShown);
            Assert.Equal("pDoc Pro Client", texts[0]);
            Assert.Equal("Client Name: " + Environment.MachineName, texts[1]);
            Assert.Equal("IP Address: " + System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName())[0], texts[2]);
            Assert.Equal(Copyright, texts[3]);
        }

        [Fact]
        public void TwoImagesTakeTurnsEveryTimeSpan()
        {
            // With a 300 ms TimeSpan over 1500 ms, at least three runs of colour (red, blue, red)
            // are expected.
            string work = Installed("Display-Type=1", "TimeSpan=300");
            // The second image lies in a subfolder, which the search takes in too.
            string images = Images(work, Color.Red);
            Images(images, Color.Blue);
            SetValues(Registry.CurrentUser, UserKey, "Image-Path=" + images);
            var shown = new List<string>();
            var locked = new List<string>();

            RunHomeScreen(homeScreen =>
            {
                PictureBox picture = Find<PictureBox>(homeScreen, "picBoxLogo");
                Watch(homeScreen, 1500, () =>
                {
                    // The middle pixel of a 40x20 image is (20, 10); red has R above B, and blue
                    // does not.
                    Color middle = ((Bitmap)picture.Image).GetPixel(picture.Image.Width / 2, picture.Image.Height / 2);
                    string color = middle.R > middle.B ? "red" : "blue";
                    if (shown.Count == 0 || shown[shown.Count - 1] != color)
                        shown.Add(color);
                    // A shown image is not left open, so another program can replace it.
                    foreach (string file in Directory.GetFiles(images, "*.png", SearchOption.AllDirectories))
                    {
                        try
                        {
                            File.Open(file, FileMode.Open, FileAccess.ReadWrite).Dispose();
                        }
                        catch (IOException)
                        {
                            // A failure is recorded instead of thrown, so every file is still
                            // checked on every tick.
                            locked.Add(file);
                        }
                    }
                });
            });

            Assert.True(shown.Count >= 3, "the images took turns: " + string.Join(", ", shown));
            Assert.Empty(locked);
        }

        [Fact]
        public void OneImageStaysStill()
        {
            string work = Installed("Display-Type=1");
            // The image lies in a subfolder of Image-Path.
            SetValues(Registry.CurrentUser, UserKey, "Image-Path=" + Path.GetDirectoryName(Images(Path.Combine(work, "images"), Color.Red)));
            bool slideShow = true;
            Image image = null;

            RunHomeScreen(homeScreen =>
            {
                // The slide show timer stays off when only one image is found.
                slideShow = ((Timer)Field(homeScreen, "timerSlideShow")).Enabled;
                image = Find<PictureBox>(homeScreen, "picBoxLogo").Image;
                Terminate(homeScreen);
            });

            Assert.False(slideShow);
            Assert.NotNull(image);
        }

        /// <summary>
        /// Display-Type 1 reads Image-Path and 2 reads Video-Path. "soon" fails int.Parse, whose
        /// FormatException message is the text expected here.
        /// </summary>
        [Theory]
        [InlineData("1", "missing", "Unable to complete the operation. Could not the find the specified path.")]
        [InlineData("1", "empty", "Unable to complete the operation. There are no images to display.")]
        [InlineData("1", "two images, TimeSpan=soon", "Input string was not in a correct format.")]
        [InlineData("2", "missing", "Unable to complete the operation. Could not the find the specified path.")]
        [InlineData("2", "empty", "Unable to complete the operation. There is no video to play.")]
        public void DisplayFolderProblemsShowTheirMessage(string displayType, string folder, string message)
        {
            string work = Installed("Display-Type=" + displayType);
            // For the TimeSpan row the folder really holds two images, so the bad TimeSpan is the
            // only problem.
            string path = folder.StartsWith("two images") ? Images(work, Color.Red, Color.Blue) : Path.Combine(work, folder);
            if (folder == "empty")
                Directory.CreateDirectory(path);
            // Both paths are set, so the same folder serves whichever display type the row picks.
            SetValues(Registry.CurrentUser, UserKey, "Image-Path=" + path, "Video-Path=" + path);
            if (folder.Contains("TimeSpan"))
                SetValues(Registry.CurrentUser, UserKey, "TimeSpan=soon");

            List<string> seen = RunHomeScreen(Terminate);

            Assert.Equal(new[] { message }, seen);
        }

        [Theory]
        [InlineData("1", "full")]
        [InlineData("0", "none")]
        public void VideoScreenPlaysTheFirstVideoWithTheChosenBar(string videoBar, string uiMode)
        {
            // Display-Video-Bar 1 should give uiMode "full", and 0 should give "none".
            string videos = Path.Combine(Installed("Display-Type=2", "Display-Video-Bar=" + videoBar), "videos");
            SetValues(Registry.CurrentUser, UserKey, "Video-Path=" + videos);
            Directory.CreateDirectory(videos);
            // An empty file is enough: AxWindowsMediaPlayer's URL setter only checks that the file
            // exists and shows its name as Text.
            File.WriteAllText(Path.Combine(videos, "clip.mp4"), "");
            AxWindowsMediaPlayer player = null;
            string shown = null;

            RunHomeScreen(homeScreen =>
            {
                player = Find<AxWindowsMediaPlayer>(homeScreen, "axWindowsMediaPlayer1");
                // Text is read only when the player is visible; otherwise shown stays null and the
                // first assertion fails.
                shown = player.Visible ? player.Text : null;
                Terminate(homeScreen);
            });

            Assert.Equal("clip.mp4", shown);
            Assert.Equal(Path.Combine(videos, "clip.mp4"), player.URL);
            Assert.Equal(uiMode, player.uiMode);
            Assert.True(player.stretchToFit);
        }
    
        [Fact]
        public void PenDisplayOfTheRightSizeIsFilledBorderless()
        {
            Installed();
            // "GemView 7" fits screens 5 and 6, and the pen display is screen 6 (600x1024), the
            // last one, so the window fills its working area.
            Environment.SetEnvironmentVariable("PEN_DISPLAY", "GemView 7 HD");
            Rectangle bounds = Rectangle.Empty;
            FormBorderStyle border = FormBorderStyle.Sizable;

            RunHomeScreen(homeScreen =>
            {
                bounds = homeScreen.Bounds;
                border = homeScreen.FormBorderStyle;
                Terminate(homeScreen);
            });

            Assert.Equal(FormBorderStyle.None, border);
            Assert.Equal(Screen.AllScreens.Last().WorkingArea, bounds);
        }

        [Fact]
        public void PenDisplayOfTheWrongSizeEndsWithoutAWindow()
        {
            Installed();
            // "GemView 10 HD" fits only screens 1 and 2, so the last screen, 600x1024, does not
            // fit it.
            Environment.SetEnvironmentVariable("PEN_DISPLAY", "GemView 10 HD");
            bool shown = false;

            RunHomeScreen(homeScreen =>
            {
                shown = true;
                Terminate(homeScreen);
            });

            Assert.False(shown);
        }

        [Theory]
        [InlineData("GemView 10 HD", 1, true)]
        [InlineData("GemView 10 HD", 2, true)]
        [InlineData("GemView 16", 3, true)]
        [InlineData("GemView 16", 4, true)]
        [InlineData("GemView 7", 5, true)]
        [InlineData("GemView 7", 6, true)]
        [InlineData("GemView 10 HD", 0, false)]
        [InlineData("GemView", 1, false)]
        public void PenDisplayResolutionMustFitTheSizeInItsName(string name, int screen, bool fits)
        {
            Assert.True(Screen.AllScreens.Length == 7, "the README's test command gives seven screens");

            // Rows: the 10 HD size fits 1280x800 in either orientation, 16 fits 1366x768, and 7
            // fits 1024x600. 10 HD does not fit 1024x768, and a bare "GemView" fits no screen.
            Assert.Equal(fits, (bool)CallPrivate(Program, "checkDisplayMonitorResolution", null, name, screen));
        }

        [Theory]
        [InlineData("1", false)]
        [InlineData("0", true)]
        [InlineData(null, false)]
        public void OnlyANonDedicatedClientHasATaskbarButton(string dedicatedClient, bool inTaskbar)
        {
            // Rows: "1" or no value hides the taskbar button, and "0" shows it.
            Installed(dedicatedClient == null ? new string[0] : new[] { "DedicatedClient=" + dedicatedClient });
            bool? shown = null;

            RunHomeScreen(homeScreen =>
            {
                shown = homeScreen.ShowInTaskbar;
                Terminate(homeScreen);
            });

            Assert.Equal(inTaskbar, shown);
        }

        [Fact]
        public void ClosingIsRefusedUntilTerminated()
        {
            Installed();
            bool stillOpen = false;

            RunHomeScreen(homeScreen =>
            {
                homeScreen.Close();
                // Read right after the refused Close, before Terminate lets the home screen go.
                stillOpen = homeScreen.Visible && !homeScreen.IsDisposed;
                Terminate(homeScreen);
            });

            Assert.True(stillOpen);
        }

        [Fact]
        public void StartsTheSocketServiceWhenItIsNotRunning()
        {
            string work = Installed();
            // The home screen as installed, with a socket service that records its start.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Program.Assembly.Location)))
                File.Copy(file, Path.Combine(work, Path.GetFileName(file)));
            // This runs after the copy, so the recording file is the one in place under that name.
            string socketService = RecordingScript(work, "pDocProClientSocketApp.exe");

            using (Process homeScreen = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(work, "pDocProClientHomeScreen.exe") + "\"") { UseShellExecute = false }))
            {
                try
                {
                    // WaitForFile gives the recorded text, and an empty string is expected.
                    Assert.Equal("", WaitForFile(socketService));
                }
                finally
                {
                    // The home screen is stopped in finally, so it does not outlive a failed
                    // assertion.
                    Stop(homeScreen);
                }
            }
        }

        [Fact]
        public void ASecondHomeScreenEnds()
        {
            string work = Installed();
            bool shown = false;

            // A process with the runner's own name is already running, so shown stays false only
            // if Main ends without ever showing the home screen.
            using (Process first = StartNamedProcess(work, Process.GetCurrentProcess().ProcessName))
            {
                try
                {
                    RunHomeScreen(homeScreen =>
                    {
                        shown = true;
                        Terminate(homeScreen);
                    });
                }
                finally
                {
                    Stop(first);
                }
            }

            Assert.False(shown);
        }
    }
}
