/*
 * Launches the signing client after startup checks. It hides its console, reads the install folder
 * from the machine registry, and stops unless a supported signature pad and driver are found. It
 * then rejects machine names with characters invalid in file names and picks dedicated or normal
 * mode from settings held by UpdateRegistry, asking the user when that selection is flagged.
 * Dedicated mode installs the home screen as the user's shell and reboots; normal mode adds it to
 * the user's Run key and starts it. frmShowMessage is the dialog the device checks use to explain
 * what is missing, with its layout chosen by flags set before ShowDialog.
 */
namespace StartpDocProClient
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Drawing;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Runtime.InteropServices;
    using log4net;
    using pDoc.SigCapture;
    using System.Collections.Generic;
    /// <summary>
    /// The message helpers record their layout choice in static flags and copy them onto a fresh
    /// frmShowMessage before showing it.
    /// </summary>
    static class Program
    {
        #region Structure
        
        /// <summary>
        /// The SW_HIDE
        /// </summary>
        private const int SW_HIDE = 0;
        /// <summary>
        /// The SW_SHOW
        /// </summary>
        private const int SW_SHOW = 5;
        #endregion
        #region PInvoke for hide & show console
        /// <summary>
        /// Used in Main with SW_HIDE to hide the console window that GetConsoleWindow returns.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("Kernel32")]
        static extern IntPtr GetConsoleWindow();
        #endregion
        #region Enclosed types
        /// <summary>
        /// The log
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by NoDeviceFound and passed to frmShowMessage to select the two-line layout.
        /// </summary>
        private static bool _deviceNotFound = false;
        /// <summary>
        /// True for the three-line driver message and false for the four-line version message; only
        /// NoSigPlusFound copies it onto the form.
        /// </summary>
        private static bool _okBtnPosition;
        #endregion
        #region Methods

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Any exception in the steps below is shown in one message box, and Main then ends
            // with nothing further done.
            try
            {
                IntPtr hWnd;
                hWnd = GetConsoleWindow();
                ShowWindow(hWnd, SW_HIDE);// To hide the console window.

                // get client path from registry
                RegistryKey _pDocProClientKey = null;
                string _pDocProClientSetupPath = string.Empty;
                // The Wow6432Node path is tried first and the plain path only when that key is
                // absent. A key that exists but lacks "Setup Path" leaves the path null, which the
                // later IsNullOrEmpty test rejects.
                _pDocProClientKey = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\pDoc Pro Client", false);

                if (_pDocProClientKey != null)
                {
                    _pDocProClientSetupPath = (string)_pDocProClientKey.GetValue("Setup Path");
                }
                else
                {
                    _pDocProClientKey = Registry.LocalMachine.OpenSubKey("Software\\pDoc Pro Client", false);
                    if (_pDocProClientKey != null)
                    {
                        _pDocProClientSetupPath = (string)_pDocProClientKey.GetValue("Setup Path");
                    }
                }

                if (_pDocProClientKey != null)
                {
                    _pDocProClientKey.Close();
                }

                // The device check runs before the path is validated, so without a supported
                // device the program ends without any message about the install path. The check
                // shows its own dialog for most failures.
                bool _isDeviceConnected = CheckForDeviceConnection();
                if (!_isDeviceConnected)
                {
                    // Main never calls Application.Run, so the return is what ends the program
                    // here.
                    Application.Exit();
                    Application.ExitThread();
                    return;
                }

                if (!string.IsNullOrEmpty(_pDocProClientSetupPath))
                {
                    string _machineName = System.Environment.MachineName;
                    // These characters are not allowed in Windows file names. A machine name
                    // containing any of them opens frmSpecialCharacter, and the program ends only
                    // if that form reports "Exit"; otherwise the loop goes on to the next
                    // character, so the dialog can appear more than once.
                    string[] _specialCharactersList = { "/", @"\", ":", "*", "?", "\"", "<", ">", "|" };
                    foreach (string _specialCharacter in _specialCharactersList)
                    {
                        if (_machineName.Contains(_specialCharacter))
                        {
                            frmSpecialCharacter fc = new frmSpecialCharacter();
                            fc.ShowDialog();
                            if (fc.Exit == "Exit")
                            {
                                Application.Exit();
                                return;
                            }
                        }
                    }

                    bool _clientDedicatedMode = false;
                    UpdateRegistry _updateRegistry = new UpdateRegistry();

                    // A mode selection of "1" lets the user choose in frmMakepDocProClient; any
                    // result other than OK ends the program, and OK takes the form's Dedicated
                    // flag as the mode.
                    if (_updateRegistry.GetClientModeSelection() == "1")
                    {
                        frmMakepDocProClient _clientMode = new frmMakepDocProClient();

                        DialogResult _result = _clientMode.ShowDialog();
                        if (_result == DialogResult.OK)
                        {
                            if (_clientMode.Dedicated)
                            {
                                _clientDedicatedMode = true;
                            }
                            else
                            {
                                _clientDedicatedMode = false;
                            }
                        }
                        else
                        {
                            Application.Exit();
                            return;
                        }
                    }
                    else
                    {
                        // On this path a port is stored only once: FreeTcpPort picks one only when
                        // none is stored yet.
                        string _portNo = _updateRegistry.GetPortNumber();
                        if (string.IsNullOrEmpty(_portNo))
                        {
                            int _freePortNumber = FreeTcpPort();
                            _updateRegistry.SetPortNumber(_freePortNumber);
                        }

                        // The install-time choice decides the mode, and the same "1" or "0" is
                        // written to both the dedicated option and the password-required option.
                        if (_updateRegistry.GetInstallClientDedicatedMode() == "1")
                        {
                            _clientDedicatedMode = true;
                            _updateRegistry.SetDedicatedOption("1");
                            _updateRegistry.SetPasswordRequired("1");
                        }
                        else
                        {
                            _clientDedicatedMode = false;
                            _updateRegistry.SetDedicatedOption("0");
                            _updateRegistry.SetPasswordRequired("0");
                        }
                    }
                    
                    // If a process with this name is already running, the program ends before
                    // writing any shell or Run key value.
                    Process[] _processesByName = Process.GetProcessesByName("pDoc Signer");
                    if (_processesByName.Length > 0)
                    {
                        Application.Exit();
                        Application.ExitThread();
                        return;
                    }
                    // Dedicated mode: the home screen becomes the user's shell, and after a
                    // two-second pause the machine restarts with no further delay.
                    if (_clientDedicatedMode)
                    {
                        RegistryKey _policiesSystemKey;

                        _policiesSystemKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System");
                        _policiesSystemKey.SetValue("Shell", _pDocProClientSetupPath + "\\pDocProClientHomeScreen.exe", RegistryValueKind.String);
                        _policiesSystemKey.Close();
                        Thread.Sleep(2000);
                        Process.Start("shutdown.exe", "/r /t 0"); 
                    }
                    else
                    {
                        // Normal mode: the home screen is registered under the user's Run key so
                        // it starts at each logon, and it is launched now if no process of that
                        // name exists.
                        RegistryKey _runKey;
                        _runKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
                        _runKey.SetValue("pDocProClient", _pDocProClientSetupPath + "\\pDocProClientHomeScreen.exe", RegistryValueKind.String);
                        _runKey.Close();
                        //start the home screen if it is not already running
                        Process[] _homeScreenProcesses = Process.GetProcessesByName("pDocProClientHomeScreen");
                        if (_homeScreenProcesses.Length == 0)
                        {
                            //pick the entry assembly from getEntryAssembly() from Assembly class resides in System.Reflection Namespace
                            string _executablePath = Assembly.GetEntryAssembly().Location;
                            _executablePath = Path.GetDirectoryName(_executablePath);
                            _executablePath = Path.Combine(_executablePath, "pDocProClientHomeScreen.exe");
                            //check for the file existence in path and start it accordingly
                            if (File.Exists(_executablePath))
                            {
                                Process _exeprocess = new Process();
                                _exeprocess.StartInfo.FileName = _executablePath;
                                _exeprocess.StartInfo.UseShellExecute = true;
                                _exeprocess.StartInfo.Arguments = "True";
                                _exeprocess.Start();
                            }
                        }

                        //To get the current process name
                        string _processName = Process.GetCurrentProcess().ProcessName;
                        // The list includes this process, so a length above 1 means another copy
                        // is running; the check comes after the Run key write and home-screen
                        // launch, so a second copy still performs those first.
                        Process[] _processByName = Process.GetProcessesByName(_processName);

                        //to check whether more than one pDoc Client Pro processes are running, if yes, close
                        if (_processByName.Length > 1)
                        {
                            Application.Exit();
                            Application.ExitThread();
                            return;
                        }                       
                    }

                    
                }
                else
                {
                    // Reached when neither registry key gave a usable install path.
                    MessageBox.Show("Unable to convert the client to a dedicated pDoc Pro Client. " + "The problem is unable to get the pDoc Pro Client installation path.", "Make pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception _err)
            {
                MessageBox.Show("Unable to convert the client to a dedicated pDoc Pro Client. " + "The problem is " + _err.Message, "Make pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Binding to port 0 on loopback lets the operating system choose a free port, which is
        /// read back and then released. The number is only known to be free at that moment.
        /// </summary>
        static int FreeTcpPort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            return port;
        }

        /// <summary>
        /// Returns true only when a supported signature device with a suitable driver is found. The
        /// capture library fills the device list and reports the maker and driver version of a
        /// connected device. The maker test below and the walk through the list then decide the
        /// result, with the first deciding case returning at once.
        /// </summary>
        static bool CheckForDeviceConnection()
        {
            try
            {
                string _deviceMaker = string.Empty;
                string _driverVersion = string.Empty;
                pDoc.SigCapture.Capture _capture = new pDoc.SigCapture.Capture();

                List<string> _deviceList = new List<string>();
                _capture.GetDeviceList(ref _deviceList);
                _capture.IsDeviceConnected(_deviceList, ref _deviceMaker, ref _driverVersion);

                // A maker matching this early test ends the check with success before the list is
                // examined, so the list branch testing the same maker is reached only when a
                // different maker was reported.
                if (!string.IsNullOrEmpty(_deviceMaker))
                {
                    if (_deviceMaker == "ePadLink")
                    {
                        return true;
                    }
                }

                // For each of the two driver-based kinds, an empty driver version shows the driver
                // dialog first, and an empty maker then shows the device dialog. A maker belonging
                // to another kind moves on to the next entry. Entries with other names are
                // ignored, and reaching the end returns false with no dialog.
                foreach (var _device in _deviceList)
                {
                    if (_device == "GemViewDisplays")
                    {
                        if (string.IsNullOrEmpty(_driverVersion))
                        {
                            NoSigPlusFound();
                            return false;
                        }
                        if (string.IsNullOrEmpty(_deviceMaker))
                        {
                            NoDeviceFound();
                            return false;
                        }
                        if (_deviceMaker == "GemView")
                        {
                            Version _installedVersion = new Version(_driverVersion);
                            Version _minimumVersion = new Version("4.4.0.25");
                            if (_installedVersion.CompareTo(_minimumVersion) < 0)
                            {
                                SigPlusCurrentVersion();
                                return false;
                            }
                            return true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (_device == "TopazPads")
                    {
                        if (string.IsNullOrEmpty(_driverVersion))
                        {
                            NoSigPlusFound();
                            return false;
                        }
                        if (string.IsNullOrEmpty(_deviceMaker))
                        {
                            NoDeviceFound();
                            return false;
                        }
                        if (_deviceMaker == "Topaz")
                        {
                            return true;
                        }
                        else
                        {
                            continue;
                        }

                    }
                    else if (_device == "ePadLinkPads")
                    {
                        // For this kind, no driver version is required; an empty maker alone shows
                        // the device dialog.
                        if (string.IsNullOrEmpty(_deviceMaker))
                        {
                            NoDeviceFound();
                            return false;
                        }

                        if (_deviceMaker == "ePadLink")
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception _err)
            {
                // Failures are logged when debug is enabled and shown in a message box, and the
                // device is then treated as absent.
                if (log.IsDebugEnabled)
                {
                    log.Debug("pDocSetClientPro : CheckForDeviceConnection :: EXCEPTION = " + _err.Message);
                }
                MessageBox.Show("Unable to convert the client to a dedicated pDoc Pro Client. " + "The problem is " + _err.Message, "Make pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return false;
            }
        }
        /// <summary>
        /// Shows the two-line no-device dialog; the flag copied to the form makes its load handler
        /// hide the third and fourth labels. Errors here are only logged.
        /// </summary>
        private static void NoDeviceFound()
        {
            try
            {
                frmShowMessage _frmShowMessage = new frmShowMessage();
                _deviceNotFound = true;
                _frmShowMessage._firstMessage = "Unable to find a signature device connected to your PC.";
                _frmShowMessage._secondMessage = "Connect a signature device, then start this app again.";
                _frmShowMessage._deviceNotFound = _deviceNotFound;

                _frmShowMessage.StartPosition = FormStartPosition.CenterScreen;
                _frmShowMessage.ShowDialog();
            }
            catch (Exception _err)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("pDocSetClientPro : NoDeviceFound :: EXCEPTION = " + _err.Message);
                }
            }
        }
        /// <summary>
        /// Three-line driver message; _okBtnPosition set to true makes the form hide the fourth
        /// label and raise the OK button by 14 pixels.
        /// </summary>
        private static void NoSigPlusFound()
        {
            try
            {
                frmShowMessage _frmShowMessage = new frmShowMessage();
                _okBtnPosition = true;
                _frmShowMessage._firstMessage = "Unable to locate a signature driver on your PC.";
                _frmShowMessage._secondMessage = "Install the driver for your signature device,";
                _frmShowMessage._thirdMessage = "then start this app again.";
                _frmShowMessage._okBtnPosition = _okBtnPosition;
                _frmShowMessage.StartPosition = FormStartPosition.CenterScreen;
                _frmShowMessage.ShowDialog();

            }
            catch (Exception _err)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("pDocSetClientPro : NoSigPlusFound :: EXCEPTION = " + _err.Message);
                }
            }
        }
        /// <summary>
        /// Four-line message; the form's flags stay false, so its load handler shows all four
        /// labels at their designer positions.
        /// </summary>
        private static void SigPlusCurrentVersion()
        {
            try
            {
                frmShowMessage _frmShowMessage = new frmShowMessage();

                _okBtnPosition = false;
                _frmShowMessage._firstMessage = "The SigPlus driver on your PC is out of date.";
                _frmShowMessage._secondMessage = "Uninstall your current version of SigPlus.";
                _frmShowMessage._thirdMessage = "Then install the SigPlus driver on the GemView Software page,";
                _frmShowMessage._fourthMessage = "and start this app again.";
                _frmShowMessage.StartPosition = FormStartPosition.CenterScreen;
                _frmShowMessage.ShowDialog();
            }
            catch (Exception _err)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("pDocSetClientPro : SigPlusCurrentVersion :: EXCEPTION = " + _err.Message);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Fixed, topmost dialog whose four labels are filled from the public message fields. These
    /// fields and both flags must be set before ShowDialog, because the load handler reads them
    /// once.
    /// </summary>
    public class frmShowMessage : System.Windows.Forms.Form
    {

        #region Variable declarations
        public string _firstMessage;
        public string _secondMessage;
        public string _thirdMessage;

        public string _fourthMessage;

        /// <summary>
        /// Tested before _deviceNotFound in the load handler, so when both are true the three-line
        /// layout wins.
        /// </summary>
        public bool _okBtnPosition;
        public bool _deviceNotFound;
        #endregion

        #region Declarations

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblFirstMessage;
        private System.Windows.Forms.Label lblSecondMessage;
        private System.Windows.Forms.Label lblThirdMessage;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblFourthMessage;

        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="frmShowMessage"/> class.
        /// </summary>
        public frmShowMessage()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Controls Events

        /// <summary>
        /// Chooses one of three layouts: three lines with the button raised, two lines moved down
        /// with the button raised, or all four lines. At 96 DPI in the two-line case, the first
        /// label moves from y 10 to 30 and the second goes 10 pixels below it, at 30 + 25 + 10 =
        /// 65. The button moves from 130 to 116.
        /// </summary>
        private void frmShowMessage_Load(object sender, EventArgs e)
        {
            try
            {
                if (this._okBtnPosition)
                {
                    this.lblFirstMessage.Text = this._firstMessage;
                    this.lblSecondMessage.Text = this._secondMessage;
                    this.lblThirdMessage.Text = this._thirdMessage;
                    this.lblFourthMessage.Visible = false;
                    this.btnOk.Location = new Point(this.btnOk.Location.X, this.btnOk.Location.Y - 14);
                }
                else if (_deviceNotFound)
                {
                    this.lblFirstMessage.Text = this._firstMessage;
                    this.lblSecondMessage.Text = this._secondMessage;
                    this.lblThirdMessage.Visible = false;
                    this.lblFourthMessage.Visible = false;
                    this.lblFirstMessage.Location = new Point(this.lblFirstMessage.Location.X, this.lblFirstMessage.Location.Y + 20);
                    this.lblSecondMessage.Location = new Point(this.lblSecondMessage.Location.X, this.lblFirstMessage.Location.Y + this.lblFirstMessage.Height + 10);
                    this.btnOk.Location = new Point(this.btnOk.Location.X, this.btnOk.Location.Y - 14);
                }
                else
                {
                    this.lblFirstMessage.Text = this._firstMessage;
                    this.lblSecondMessage.Text = this._secondMessage;
                    this.lblThirdMessage.Text = this._thirdMessage;
                    this.lblFourthMessage.Text = this._fourthMessage;
                }
            }
            catch (Exception _err)
            {
                MessageBox.Show("frmShowMessage :: EXCEPTION :" + _err.Message);
            }
        }

        /// <summary>
        /// Closing ends ShowDialog in the caller; the form has no control box, so this button is
        /// the visible way to dismiss it.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFirstMessage = new System.Windows.Forms.Label();
            this.lblSecondMessage = new System.Windows.Forms.Label();
            this.lblThirdMessage = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblFourthMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFirstMessage
            // 
            this.lblFirstMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstMessage.Location = new System.Drawing.Point(24, 10);
            this.lblFirstMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFirstMessage.Name = "lblFirstMessage";
            this.lblFirstMessage.Size = new System.Drawing.Size(620, 25);
            this.lblFirstMessage.TabIndex = 0;
            this.lblFirstMessage.Text = "FirstMessage";
            this.lblFirstMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSecondMessage
            // 
            this.lblSecondMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSecondMessage.Location = new System.Drawing.Point(24, 38);
            this.lblSecondMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSecondMessage.Name = "lblSecondMessage";
            this.lblSecondMessage.Size = new System.Drawing.Size(620, 25);
            this.lblSecondMessage.TabIndex = 1;
            this.lblSecondMessage.Text = "Second Message";
            this.lblSecondMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblThirdMessage
            // 
            this.lblThirdMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThirdMessage.Location = new System.Drawing.Point(24, 66);
            this.lblThirdMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblThirdMessage.Name = "lblThirdMessage";
            this.lblThirdMessage.Size = new System.Drawing.Size(620, 25);
            this.lblThirdMessage.TabIndex = 2;
            this.lblThirdMessage.Text = "Third Message";
            this.lblThirdMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(285, 130);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(99, 33);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblFourthMessage
            // 
            this.lblFourthMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFourthMessage.Location = new System.Drawing.Point(24, 95);
            this.lblFourthMessage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFourthMessage.Name = "lblFourthMessage";
            this.lblFourthMessage.Size = new System.Drawing.Size(620, 25);
            this.lblFourthMessage.TabIndex = 4;
            this.lblFourthMessage.Text = "Fourth Message";
            this.lblFourthMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmShowMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(668, 175);
            this.ControlBox = false;
            this.Controls.Add(this.lblFourthMessage);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblThirdMessage);
            this.Controls.Add(this.lblSecondMessage);
            this.Controls.Add(this.lblFirstMessage);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmShowMessage";
            this.ShowInTaskbar = false;
            this.Text = "Start pDoc Pro Client";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmShowMessage_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
