/*
 * A maximized, borderless home-screen form. On load it starts the companion socket application if
 * that process is absent, exits if another copy of itself is running, and then lays itself out
 * from registry values. The "Display-Type" value picks one of three layouts: an information
 * screen, an image slideshow driven by a timer, or a looping video. ReadRegistry runs again on
 * every resize unless the settings dialog has just minimized the form. Double-clicking the small
 * logo opens that settings dialog, which can terminate the app, restart the socket process or
 * minimize the form.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AxWMPLib;
using pDocProClientHomeScreen;
using pDocProClientHomeScreen.Properties;
using StartpDocProClient;
using log4net;
using System.Reflection;
using WifiSignalAPI;

using Application = System.Windows.Forms.Application;
using Image = System.Drawing.Image;
using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace pDocProClientHomeScreen
{
    public class HomeScreen : Form
    {
        #region Constants

        /// <summary>
        /// The message strings are returned by ReadRegistry and shown by HomeScreen_Load in a
        /// message box; the two folder-not-found messages have the same text, so they cannot be
        /// told apart by message alone.
        /// </summary>
        private const string ERROR_MSG_IMAGES_COUNT_ZERO = "Unable to complete the operation. There are no images to display.";
        private const string ERROR_MSG_IMAGES_FOLDER_NOT_EXIST = "Unable to complete the operation. Could not the find the specified path.";
        private const string ERROR_MSG_VIDEO_COUNT_ZERO = "Unable to complete the operation. There is no video to play.";
        private const string ERROR_MSG_VIDEO_FOLDER_NOT_EXIST = "Unable to complete the operation. Could not the find the specified path.";

        #endregion

        #region Fields

        // initialize logger
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The designer container owns the slideshow timer and is disposed in Dispose(bool).
        /// </summary>
        private IContainer components;
        private Panel pnlHomeScreen;
        private Panel pnlDefaultScreen;
        private PictureBox picBoxLogo;
        private Label lblIpAddress;
        private Label lblCopryRight;
        private Label lblClientName;
        private Label lblAppName;
        private System.Windows.Forms.Timer timerSlideShow;
        private AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private Label lblCopyright;
        private PictureBox picGemLogo;
        private PowerWifiSignalInfo powerWifiSignalInfo;

        /// <summary>
        /// Gates HomeScreen_FormClosing: every close is cancelled until the settings dialog reports
        /// termination and this is set to true.
        /// </summary>
        private bool buttonClicked;
        /// <summary>
        /// Index into _images of the picture now shown; NextImage advances it and wraps it to zero.
        /// </summary>
        private int _selected;
        /// <summary>
        /// Set just before the settings dialog minimizes the form, so that the Resize raised by
        /// that minimize skips the relayout; HomeScreen_Resize clears it again.
        /// </summary>
        private bool _isMinimized;
        /// <summary>
        /// Read only in HomeScreen_Load, where together with "Display-HomeScreen" = "0" it starts
        /// the form minimized.
        /// </summary>
        public bool _isMinimizedArg;
        public bool _enableTabletDisplay;

        /// <summary>
        /// Full paths of the slideshow images; filled only when the image folder holds more than
        /// one picture, and cleared by every EnableDisablePanels call.
        /// </summary>
        private List<string> _images = new List<string>();
        private string _imgPath = string.Empty;

        #endregion

        #region Constructor

        public HomeScreen()
        {
            InitializeComponent();
        }

        #endregion

        #region Destructor

        ~HomeScreen()
        {
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposing the container also disposes the timer it owns before the base form releases
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The media player fills the default panel, and the small logo and power/wifi control sit
        /// below the 514-pixel-high panels; ReadRegistry later moves all of these relative to the
        /// maximized form's real size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HomeScreen));
            this.pnlHomeScreen = new System.Windows.Forms.Panel();
            this.pnlDefaultScreen = new System.Windows.Forms.Panel();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.lblCopryRight = new System.Windows.Forms.Label();
            this.lblClientName = new System.Windows.Forms.Label();
            this.lblAppName = new System.Windows.Forms.Label();
            this.picBoxLogo = new System.Windows.Forms.PictureBox();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.timerSlideShow = new System.Windows.Forms.Timer(this.components);
            this.lblCopyright = new System.Windows.Forms.Label();
            this.picGemLogo = new System.Windows.Forms.PictureBox();
            this.powerWifiSignalInfo = new WifiSignalAPI.PowerWifiSignalInfo();
            this.pnlHomeScreen.SuspendLayout();
            this.pnlDefaultScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGemLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHomeScreen
            // 
            this.pnlHomeScreen.Controls.Add(this.pnlDefaultScreen);
            this.pnlHomeScreen.Location = new System.Drawing.Point(4, 4);
            this.pnlHomeScreen.Name = "pnlHomeScreen";
            this.pnlHomeScreen.Size = new System.Drawing.Size(841, 514);
            this.pnlHomeScreen.TabIndex = 1;
            // 
            // pnlDefaultScreen
            // 
            this.pnlDefaultScreen.Controls.Add(this.lblIpAddress);
            this.pnlDefaultScreen.Controls.Add(this.lblCopryRight);
            this.pnlDefaultScreen.Controls.Add(this.lblClientName);
            this.pnlDefaultScreen.Controls.Add(this.lblAppName);
            this.pnlDefaultScreen.Controls.Add(this.picBoxLogo);
            this.pnlDefaultScreen.Controls.Add(this.axWindowsMediaPlayer1);
            this.pnlDefaultScreen.Location = new System.Drawing.Point(0, 0);
            this.pnlDefaultScreen.Name = "pnlDefaultScreen";
            this.pnlDefaultScreen.Size = new System.Drawing.Size(841, 514);
            this.pnlDefaultScreen.TabIndex = 0;
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIpAddress.Location = new System.Drawing.Point(288, 400);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(162, 31);
            this.lblIpAddress.TabIndex = 12;
            this.lblIpAddress.Text = "IP Address: ";
            // 
            // lblCopryRight
            // 
            this.lblCopryRight.AutoSize = true;
            this.lblCopryRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopryRight.Location = new System.Drawing.Point(185, 443);
            this.lblCopryRight.Name = "lblCopryRight";
            this.lblCopryRight.Size = new System.Drawing.Size(480, 31);
            this.lblCopryRight.TabIndex = 11;
            this.lblCopryRight.Text = "Copyright © 2014 Contoso Labs Ltd.";
            // 
            // lblClientName
            // 
            this.lblClientName.AutoSize = true;
            this.lblClientName.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientName.Location = new System.Drawing.Point(313, 352);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new System.Drawing.Size(178, 31);
            this.lblClientName.TabIndex = 10;
            this.lblClientName.Text = "Client Name: ";
            // 
            // lblAppName
            // 
            this.lblAppName.AutoSize = true;
            this.lblAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAppName.Location = new System.Drawing.Point(302, 303);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(259, 39);
            this.lblAppName.TabIndex = 9;
            this.lblAppName.Text = "pDoc Pro Client";
            // 
            // picBoxLogo
            // 
            this.picBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("picBoxLogo.Image")));
            this.picBoxLogo.InitialImage = null;
            this.picBoxLogo.Location = new System.Drawing.Point(309, 103);
            this.picBoxLogo.Name = "picBoxLogo";
            this.picBoxLogo.Size = new System.Drawing.Size(316, 140);
            this.picBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxLogo.TabIndex = 2;
            this.picBoxLogo.TabStop = false;
            this.picBoxLogo.Visible = false;
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(0, 0);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(841, 511);
            this.axWindowsMediaPlayer1.TabIndex = 16;
            this.axWindowsMediaPlayer1.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.axWindowsMediaPlayer1_PlayStateChange);
            // 
            // timerSlideShow
            // 
            this.timerSlideShow.Interval = 1500;
            this.timerSlideShow.Tick += new System.EventHandler(this.timerSlideShow_Tick);
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.Location = new System.Drawing.Point(12, 534);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(469, 33);
            this.lblCopyright.TabIndex = 2;
            this.lblCopyright.Text = "Copyright © 2014 Contoso Labs Ltd";
            // 
            // picGemLogo
            // 
            this.picGemLogo.BackgroundImage = global::pDocProClientHomeScreen.Properties.Resources.GemLogo;
            this.picGemLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picGemLogo.Location = new System.Drawing.Point(788, 521);
            this.picGemLogo.Name = "picGemLogo";
            this.picGemLogo.Size = new System.Drawing.Size(60, 60);
            this.picGemLogo.TabIndex = 3;
            this.picGemLogo.TabStop = false;
            this.picGemLogo.DoubleClick += new System.EventHandler(this.picGemLogo_DoubleClick);
            // 
            // powerWifiSignalInfo
            // 
            this.powerWifiSignalInfo.Location = new System.Drawing.Point(695, 546);
            this.powerWifiSignalInfo.Name = "powerWifiSignalInfo";
            this.powerWifiSignalInfo.Size = new System.Drawing.Size(87, 38);
            this.powerWifiSignalInfo.TabIndex = 18;
            // 
            // HomeScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(249)))));
            this.ClientSize = new System.Drawing.Size(848, 576);
            this.Controls.Add(this.powerWifiSignalInfo);
            this.Controls.Add(this.picGemLogo);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.pnlHomeScreen);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HomeScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HomeScreen";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.HomeScreen_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HomeScreen_FormClosing);
            this.Resize += new System.EventHandler(this.HomeScreen_Resize);
            this.pnlHomeScreen.ResumeLayout(false);
            this.pnlDefaultScreen.ResumeLayout(false);
            this.pnlDefaultScreen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGemLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// The socket application is launched before the single-instance check, so a second copy of
        /// this program may still start it before exiting.
        /// </summary>
        private void HomeScreen_Load(object sender, EventArgs e)
        {
            if (log.IsDebugEnabled)
                log.Debug("HOMESCREEN :: In HomeScreen_Load");
            if (log.IsDebugEnabled)
                log.Debug("HOMESCREEN :: HomeScreen_Load :: Check for pDocProClientSocket is already running");

            _isMinimized = false;
            // Launches the socket application from the folder of the entry assembly only when no
            // process of that name exists and the executable is present; otherwise nothing is
            // started.
            Process[] socketProcesses = Process.GetProcessesByName("pDocProClientSocketApp");
            if (socketProcesses.Length == 0)
            {
                string socketAppPath = Assembly.GetEntryAssembly().Location;
                socketAppPath = Path.GetDirectoryName(socketAppPath);
                socketAppPath = Path.Combine(socketAppPath, "pDocProClientSocketApp.exe");
                if (File.Exists(socketAppPath))
                {
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: HomeScreen_Load :: Before starting pDocProClientSocket");
                    Process socketProcess = new Process();
                    socketProcess.StartInfo.FileName = socketAppPath;
                    socketProcess.StartInfo.UseShellExecute = true;
                    socketProcess.Start();
                }
            }

            // A count above one means another process with this executable's name is already
            // running, so this copy exits without touching the registry or the layout.
            string currentProcessName = Process.GetCurrentProcess().ProcessName;
            Process[] runningInstances = Process.GetProcessesByName(currentProcessName);
            if (runningInstances.Length > 1)
            {
                Application.Exit();
                Application.ExitThread();
                return;
            }

            // All three flags false hides the player, the logo picture and all four labels, so
            // nothing stale shows before the registry is read.
            EnableDisablePanels(false, false, false);
            _images.Clear();
            _imgPath = null;
            Thread.Sleep(200);
            _selected = 0;

            if (log.IsDebugEnabled)
                log.Debug("HOMESCREEN :: HomeScreen_Load :: Before reading registry");

            // A non-null result is an error text from ReadRegistry (a missing folder, no files, or
            // a caught exception message) and is shown to the user; null means the layout
            // succeeded.
            string errorMessage = ReadRegistry();
            if (!string.IsNullOrEmpty(errorMessage))
                MessageBox.Show(errorMessage, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            // The registry is read a second time here for the taskbar and startup-window settings,
            // which ReadRegistry does not handle.
            UpdateRegistry objUpdateRegistry = new UpdateRegistry();
            Dictionary<string, object> registryValues = objUpdateRegistry.GetRegistryValues();
            if (registryValues != null)
            {
                if (registryValues.ContainsKey("DedicatedClient"))
                {
                    string dedicatedClient = (string)registryValues["DedicatedClient"];
                    // "1" hides the form from the taskbar and any other value shows it; a missing
                    // key hides it, and when the value set is null the designer setting (hidden)
                    // stays.
                    if (dedicatedClient == "1")
                        ShowInTaskbar = false;
                    else
                        ShowInTaskbar = true;
                }
                else
                {
                    ShowInTaskbar = false;
                }
            }

            // The form starts minimized only when the minimized flag is set and
            // "Display-HomeScreen" is exactly "0". _isMinimized is still false at this point, so
            // the Resize raised here runs ReadRegistry again.
            if (_isMinimizedArg && registryValues != null && registryValues.ContainsKey("Display-HomeScreen")
                && (string)registryValues["Display-HomeScreen"] == "0")
            {
                WindowState = FormWindowState.Minimized;
            }

            if (log.IsDebugEnabled)
                log.Debug("HOMESCREEN :: Out HomeScreen_Load");
        }

        /// <summary>
        /// Each tick shows the next slideshow picture; the interval comes from the "TimeSpan"
        /// registry value set in ReadRegistry.
        /// </summary>
        private void timerSlideShow_Tick(object sender, EventArgs e)
        {
            NextImage();
        }

        /// <summary>
        /// Any resize not caused by the settings dialog re-reads the registry and lays the form out
        /// again for the new size; the error text that ReadRegistry returns is not shown on this
        /// path.
        /// </summary>
        private void HomeScreen_Resize(object sender, EventArgs e)
        {
            if (!_isMinimized)
            {
                ReadRegistry();
                return;
            }
            _isMinimized = false;
        }

        /// <summary>
        /// Only the terminate path of the settings dialog sets buttonClicked, so that path is the
        /// only one that lets the form close.
        /// </summary>
        private void HomeScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!buttonClicked)
                e.Cancel = true;
        }

        void picGemLogo_DoubleClick(object sender, EventArgs e)
        {
            if (log.IsDebugEnabled)
                log.Debug("HOMESCREEN :: picGemLogo_DoubleClick :: Before calling client settings window.");
            // ShowDialog blocks until the settings window closes, after which its flags are read
            // in turn: terminate, port change, then minimize.
            frmClientSettings objClientSettings = new frmClientSettings();
            objClientSettings.ShowDialog();
            if (objClientSettings.IsTerminated)
            {
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: picGemLogo_DoubleClick :: Before closing HomeScreen.");
                buttonClicked = true;
                Close();
            }
            #region Restart pdocpro app if port number is changed.

            // A changed port restarts the socket application: every process of that name is killed
            // and waited for, and then a new one is started if none remain and the executable
            // exists.
            if (objClientSettings.isPortNumberchanged)
            {
                try
                {
                    if (log.IsDebugEnabled)
                        log.Debug("PDFSigningClient :: pdocProClient:: Before getting pDocProClientSocketAppapplication path");
                    string strFileName = System.Reflection.Assembly.GetEntryAssembly().Location;
                    strFileName = Path.GetDirectoryName(strFileName);
                    strFileName = Path.Combine(strFileName, "pDocProClientSocketApp.exe");
                    if (log.IsDebugEnabled)
                        log.Debug("PDFSigningClient :: StartHomeScreen :: Before starting pDocProClientSocketApp application");

                    try
                    {
                        var procs = Process.GetProcessesByName("pDocProClientSocketApp");
                        foreach (var proc in procs)
                        {
                            proc.Kill();
                            // Waiting for each process to exit makes sure that the check below
                            // does not still find the old processes and skip the restart.
                            proc.WaitForExit();
                        }
                    }
                    catch (Exception argEx)
                    {
                        MessageBox.Show("Unable to stop the socket app: " + "EXCEPTION = " + argEx.Message);
                    }

                    // Only ArgumentException is reported from this block; any other exception
                    // reaches the outer catch, which only logs it.
                    Process[] objProcess;
                    try
                    {
                        objProcess = Process.GetProcessesByName("pDocProClientSocketApp");
                        if (objProcess.Length == 0)
                        {
                            if (File.Exists(strFileName))
                            {
                                if (log.IsDebugEnabled)
                                    log.Debug("HOMESCREEN :: HomeScreen_Load :: Before starting pDocProClientSocket");

                                var startInfo = new ProcessStartInfo() { FileName = strFileName };
                                System.Diagnostics.Process.Start(startInfo);
                            }
                        }
                    }
                    catch (ArgumentException argEx)
                    {
                        MessageBox.Show("Unable to Start the socket app: " + "EXCEPTION = " + argEx.Message);
                    }
                }
                catch (Exception ex)
                {
                    if (log.IsDebugEnabled)
                        log.Debug("Error while starting pDocProSocketApp StartSocketApp" + ex.Message);
                }

            }

            #endregion

            // The flag is raised before WindowState changes, because setting WindowState raises
            // Resize synchronously and HomeScreen_Resize must see true to skip the relayout.
            _isMinimized = false;
            if (objClientSettings.IsMinimized)
            {
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: picGemLogo_DoubleClick :: Before minimizing HomeScreen.");
                _isMinimized = true;
                WindowState = FormWindowState.Minimized;
            }
            // The dialog is disposed explicitly because ShowDialog does not dispose the form when
            // it closes.
            objClientSettings.Dispose();
        }

        /// <summary>
        /// Re-applies stretch-to-fit each time playback enters the playing state, so the video
        /// keeps filling the player after it starts or loops.
        /// </summary>
        private void axWindowsMediaPlayer1_PlayStateChange(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
        {
            if (e.newState == (int)WMPLib.WMPPlayState.wmppsPlaying)
                axWindowsMediaPlayer1.stretchToFit = true;
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Scales the picture to the form width minus 8 and the picture box's current height; for a
        /// form 848 wide, the result is 840 pixels wide.
        /// </summary>
        private void ShowImage(string path)
        {
            // The file is decoded once; the stream and the decoded image are released once the
            // resized copy is made, so the file is not left open or locked.
            using (FileStream imageStream = File.OpenRead(path))
            using (Image image = Image.FromStream(imageStream))
            {
                picBoxLogo.Left = 0;
                picBoxLogo.Top = 0;
                picBoxLogo.Image = resizeImage(image, new Size(Width - 8, picBoxLogo.Height));
            }
        }

        /// <summary>
        /// The index wraps after the last picture: with three images _selected goes 0, 1, 2, 0.
        /// With an empty list the index only moves forward and nothing is shown.
        /// </summary>
        private void NextImage()
        {
            if (_selected == _images.Count - 1)
            {
                _selected = 0;
                ShowImage(_images[_selected]);
                return;
            }
            _selected++;
            if (_selected <= _images.Count - 1)
                ShowImage(_images[_selected]);
        }

        /// <summary>
        /// The flags are checked in order and the first true one wins: first shows the information
        /// screen, second shows only the picture, third shows only the player, and none hides
        /// everything. The image list is cleared on every call, including when switching to the
        /// slideshow.
        /// </summary>
        private void EnableDisablePanels(bool firstScreen, bool secondScreen, bool thirdScreen)
        {
            _images.Clear();
            if (firstScreen)
            {
                axWindowsMediaPlayer1.Visible = false;
                picBoxLogo.Visible = true;
                lblAppName.Visible = true;
                lblCopryRight.Visible = true;
                lblIpAddress.Visible = true;
                lblClientName.Visible = true;
                return;
            }
            if (secondScreen)
            {
                picBoxLogo.Visible = true;
                axWindowsMediaPlayer1.Visible = false;
                lblAppName.Visible = false;
                lblCopryRight.Visible = false;
                lblIpAddress.Visible = false;
                lblClientName.Visible = false;
                return;
            }
            if (thirdScreen)
            {
                axWindowsMediaPlayer1.Visible = true;
                picBoxLogo.Visible = false;
                lblAppName.Visible = false;
                lblCopryRight.Visible = false;
                lblIpAddress.Visible = false;
                lblClientName.Visible = false;
                return;
            }
            axWindowsMediaPlayer1.Visible = false;
            picBoxLogo.Visible = false;
            lblAppName.Visible = false;
            lblCopryRight.Visible = false;
            lblIpAddress.Visible = false;
            lblClientName.Visible = false;
        }

        /// <summary>
        /// Returns null on success or an error text for the caller. Before any layout is chosen,
        /// both panels are sized to the form minus the 60-pixel logo and an 8-pixel margin; for a
        /// height of 576 that is 508. A missing or unknown "Display-Type" leaves the current
        /// visibility unchanged.
        /// </summary>
        private string ReadRegistry()
        {
            lblCopyright.Visible = false;
            pnlDefaultScreen.Width = Width;
            pnlDefaultScreen.Height = Height - picGemLogo.Height - 8;
            string displayType = string.Empty;
            pnlHomeScreen.Width = Width;
            pnlHomeScreen.Height = Height - picGemLogo.Height - 8;

            UpdateRegistry objUpdateRegistry = new UpdateRegistry();
            Dictionary<string, object> registryValues = objUpdateRegistry.GetRegistryValues();
            if (registryValues != null && registryValues.Count > 0 && registryValues.ContainsKey("Display-Type"))
                displayType = (string)registryValues["Display-Type"];

            // Information layout: each label and the logo are centred with (Width - control width)
            // / 2; a 259-wide label on an 848-wide form gets Left 294. The small logo goes 5
            // pixels from the bottom-right corner (Left 783), and the power/wifi control sits 10
            // pixels to its left (848 - 87 - 60 - 10 = 691).
            if (displayType == "0")
            {
                EnableDisablePanels(true, false, false);
                pnlDefaultScreen.Width = Width;
                pnlDefaultScreen.Height = Height - picGemLogo.Height - 8;
                lblClientName.Text = "Client Name: " + Environment.MachineName;
                string hostName = System.Net.Dns.GetHostName();
                // The first address that the host name resolves to is shown, whatever its address
                // family.
                string ipAddress = System.Net.Dns.Resolve(hostName).AddressList[0].ToString();
                lblIpAddress.Text = "IP Address: " + ipAddress;
                lblCopryRight.Text = objUpdateRegistry.GetCopyrightText();
                Bitmap logo = new Bitmap(Resources.TopazLogo);
                picBoxLogo.Image = logo;
                picBoxLogo.Left = (Width - picBoxLogo.Width) / 2;
                lblAppName.Left = (Width - lblAppName.Width) / 2;
                lblClientName.Left = (Width - lblClientName.Width) / 2;
                lblIpAddress.Left = (Width - lblIpAddress.Width) / 2;
                lblCopryRight.Left = (Width - lblCopryRight.Width) / 2;
                picGemLogo.Left = Width - picGemLogo.Width - 5;
                picGemLogo.Top = Height - picGemLogo.Height - 5;
                powerWifiSignalInfo.Top = Height - powerWifiSignalInfo.Height - 5;
                powerWifiSignalInfo.Left = Width - powerWifiSignalInfo.Width - picGemLogo.Width - 10;
            }
            else if (displayType == "1")
            {
                // Slideshow layout: any exception, including a missing or non-numeric "TimeSpan",
                // is caught and its message is returned as the error text.
                try
                {
                    // The old picture is released before the panels switch, so a previous
                    // information logo or slide does not stay visible while the folder is scanned.
                    picBoxLogo.Image = null;
                    EnableDisablePanels(false, true, false);
                    picBoxLogo.SizeMode = PictureBoxSizeMode.Normal;
                    pnlHomeScreen.Visible = true;
                    picGemLogo.Left = Width - picGemLogo.Width - 5;
                    picGemLogo.Top = Height - picGemLogo.Height - 2;
                    powerWifiSignalInfo.Top = Height - powerWifiSignalInfo.Height - 5;
                    powerWifiSignalInfo.Left = Width - powerWifiSignalInfo.Width - picGemLogo.Width - 10;
                    pnlDefaultScreen.Width = Width;
                    pnlDefaultScreen.Height = Height - picGemLogo.Height;
                    picBoxLogo.Width = pnlDefaultScreen.Width;
                    // The picture box is made 5 pixels shorter than the panel, and only when the
                    // panel has a positive height.
                    if (pnlDefaultScreen.Height > 0)
                        picBoxLogo.Height = pnlDefaultScreen.Height - 5;

                    if (registryValues != null && registryValues.ContainsKey("Image-Path"))
                    {
                        _imgPath = (string)registryValues["Image-Path"];
                        if (!Directory.Exists(_imgPath))
                            return ERROR_MSG_IMAGES_FOLDER_NOT_EXIST;

                        DirectoryInfo imageDirectory = new DirectoryInfo(_imgPath);
                        string[] imagePatterns = { "*.png", "*.jpeg", "*.jpg", "*.bmp", "*.GIF", "*.TIF", "*.TIFF" };
                        // A file matching two patterns (for example *.TIF and *.TIFF) is returned
                        // twice, as two FileInfo objects; it is kept once, by its full path.
                        FileInfo[] imageFiles = imagePatterns
                            .SelectMany(pattern => imageDirectory.GetFiles(pattern, SearchOption.AllDirectories))
                            .GroupBy(imageFile => imageFile.FullName).Select(sameFile => sameFile.First())
                            .ToArray();

                        if (imageFiles.Length == 0)
                            return ERROR_MSG_IMAGES_COUNT_ZERO;

                        // A single picture is shown once, with no timer; only two or more pictures
                        // go into _images and start the slideshow.
                        if (imageFiles.Length == 1)
                        {
                            // FullName is the file's own path, so files found in subfolders by
                            // AllDirectories open too.
                            using (Image image = Image.FromFile(imageFiles[0].FullName))
                                picBoxLogo.Image = resizeImage(image, new Size(Width - 8, picBoxLogo.Height));
                            picBoxLogo.Left = 0;
                            picBoxLogo.Top = 0;
                            picBoxLogo.SizeMode = PictureBoxSizeMode.AutoSize;
                        }
                        else
                        {
                            foreach (FileInfo imageFile in imageFiles)
                                _images.Add(imageFile.FullName);

                            using (Image image = Image.FromFile(_images[0]))
                                picBoxLogo.Image = resizeImage(image, new Size(Width - 8, picBoxLogo.Height));
                            picBoxLogo.Left = 0;
                            picBoxLogo.Top = 0;
                            picBoxLogo.SizeMode = PictureBoxSizeMode.AutoSize;
                            timerSlideShow.Enabled = true;
                            // The timer interval is in milliseconds, so a "TimeSpan" of "3000"
                            // changes the slide every three seconds; int.Parse throws on
                            // non-numeric text, which the catch turns into the returned message.
                            timerSlideShow.Interval = int.Parse((string)registryValues["TimeSpan"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
            else if (displayType == "2")
            {
                // Video layout: the player takes the form width minus 10 and the panel height set
                // at the top of this method.
                try
                {
                    EnableDisablePanels(false, false, true);
                    picGemLogo.Left = Width - picGemLogo.Width - 5;
                    picGemLogo.Top = Height - picGemLogo.Height - 2;
                    powerWifiSignalInfo.Top = Height - powerWifiSignalInfo.Height - 5;
                    powerWifiSignalInfo.Left = Width - powerWifiSignalInfo.Width - picGemLogo.Width - 10;
                    axWindowsMediaPlayer1.Width = Width - 10;
                    axWindowsMediaPlayer1.Height = pnlDefaultScreen.Height;

                    if (registryValues != null)
                    {
                        // "1" shows the full player controls and any other value hides them;
                        // without the key, the current mode is kept.
                        if (registryValues.ContainsKey("Display-Video-Bar"))
                        {
                            string displayVideoBar = (string)registryValues["Display-Video-Bar"];
                            if (displayVideoBar == "1")
                                axWindowsMediaPlayer1.uiMode = "full";
                            else
                                axWindowsMediaPlayer1.uiMode = "none";
                        }

                        // Only the first file found is played, looped, and stretched to the
                        // player's size; other files in the folder are not queued.
                        if (registryValues.ContainsKey("Video-Path"))
                        {
                            string videoPath = (string)registryValues["Video-Path"];
                            if (!Directory.Exists(videoPath))
                                return ERROR_MSG_VIDEO_FOLDER_NOT_EXIST;

                            DirectoryInfo videoDirectory = new DirectoryInfo(videoPath);
                            string[] videoPatterns = { "*.mp4", "*.mpeg", "*.mpg", "*.3gp", "*.asf", "*.m4v", "*.mkv", "*.mov", "*.wmv" };
                            FileInfo[] videoFiles = videoPatterns
                                .SelectMany(pattern => videoDirectory.GetFiles(pattern, SearchOption.AllDirectories))
                                .Distinct()
                                .ToArray();

                            if (videoFiles.Length == 0)
                                return ERROR_MSG_VIDEO_COUNT_ZERO;

                            axWindowsMediaPlayer1.URL = videoFiles[0].FullName;
                            axWindowsMediaPlayer1.settings.setMode("loop", true);
                            axWindowsMediaPlayer1.stretchToFit = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
            return null;
        }

        /// <summary>
        /// new Bitmap(image, size) scales to exactly the requested size without keeping the aspect
        /// ratio; the caller owns the returned bitmap, while the source image is released by the
        /// callers' using blocks.
        /// </summary>
        private Image resizeImage(Image imgToResize, Size size)
        {
            return new Bitmap(imgToResize, size);
        }

        #endregion
    }
}
