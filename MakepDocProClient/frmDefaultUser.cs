/*
 * Offers to turn on automatic Windows logon for the signed-in account, then makes the client's
 * home-screen program the user's shell and restarts the machine. The load handler captures the
 * current account name and starts with both inputs disabled; the check box enables them. Pressing
 * OK writes the Winlogon values only when the box is checked. It then always goes on to
 * SystemRestart, which reads the install folder from the machine registry, writes the shell policy
 * value and starts an immediate reboot. The _registryKey field is reused by both steps and is set
 * to null between them.
 */
namespace MakepDocProClient
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;
    using Microsoft.Win32;

    /// <summary>
    /// This form provides default user option.
    /// </summary>
    public class frmDefaultUser : Form
    {
        #region Declarations

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpDefaultUser;
        private System.Windows.Forms.TextBox txtDefaultUserName;
        private System.Windows.Forms.Label lblDefaultUserName;
        private System.Windows.Forms.TextBox txtDefaultPwd;
        private System.Windows.Forms.Label lblDefaultPwd;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox chkDefaultUser;

        /// <summary>
        /// Shared handle used first for the Winlogon key and then for the install-path key; each
        /// step opens it anew before reading or writing.
        /// </summary>
        private  RegistryKey _registryKey;

        /// <summary>
        /// Account name captured on load from Environment.UserName; this value, not whatever the
        /// text box holds, is what gets written as DefaultUserName.
        /// </summary>
        private string _defaultUserName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="frmDefaultUser"/> class.
        /// </summary>
        public frmDefaultUser()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Controls Events

        /// <summary>
        /// Any exception from the registry writes is shown in a message box and skips
        /// SystemRestart; without one, the restart step runs whether or not the box was checked.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.chkDefaultUser.Checked)
                {
                    // Opened writable under HKEY_LOCAL_MACHINE; a missing key gives null and
                    // nothing is written, while a lack of rights throws and is reported by the
                    // catch below.
                    this._registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", true);

                    if (this._registryKey != null)
                    {
                        this.txtDefaultUserName.Text = this._defaultUserName;
                        this._registryKey.SetValue("DefaultUserName", this._defaultUserName);

                        // Auto-logon is switched on only with a non-blank password: a password of
                        // three spaces counts as blank, so AutoAdminLogon becomes "0" and no
                        // DefaultPassword is written.
                        if (!string.IsNullOrWhiteSpace(this.txtDefaultPwd.Text))
                        {
                            this._registryKey.SetValue("DefaultPassword", this.txtDefaultPwd.Text);
                            this._registryKey.SetValue("AutoAdminLogon", "1");
                        }
                        else
                        {
                            this._registryKey.SetValue("AutoAdminLogon", "0");
                        }

                        this._registryKey.Close();
                    }
                }

                // Cleared so the restart step begins with no key assigned; it opens its own.
                this._registryKey = null;

                this.SystemRestart();
            }
            catch (Exception _err)
            {
                MessageBox.Show("Unable to convert the client to a dedicated pDoc Pro Client. " + "The problem is " + _err.Message, "Make pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Keeps both inputs in step with the check box; the name box is also read-only from the
        /// designer, so only the password can be typed into.
        /// </summary>
        private void chkDefaultUser_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkDefaultUser.Checked)
            {
                this.txtDefaultPwd.Enabled = true;
                this.txtDefaultUserName.Enabled = true;
            }
            else
            {
                this.txtDefaultUserName.Enabled = false;
                this.txtDefaultPwd.Enabled = false;
            }
        }

        /// <summary>
        /// Both inputs begin disabled to match the unchecked box.
        /// </summary>
        private void frmDefaultUser_Load(object sender, EventArgs e)
        {
            this._defaultUserName = Environment.UserName;
            this.txtDefaultUserName.Text = this._defaultUserName;
            this.txtDefaultUserName.Enabled = false;
            this.txtDefaultPwd.Enabled = false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Points the current user's shell at the home-screen program in the install folder and
        /// restarts at once. If the install path cannot be read, it shows an error and changes
        /// neither the shell nor the machine state.
        /// </summary>
        private void SystemRestart()
        {
            try
            {
                string _pDocProClientSetupPath = string.Empty;

                //if Host OS is 64 bit then take the client path from below registry key for construction of new Custom Shell Key.
                if (IntPtr.Size == 8)
                {
                    // IntPtr.Size is 8 only in a 64-bit process, which reads the 32-bit registry
                    // view through the Wow6432Node path.
                    this._registryKey = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\pDoc Pro Client", false);
                }
                else
                {
                    this._registryKey = Registry.LocalMachine.OpenSubKey("Software\\pDoc Pro Client", false);
                }

                if (this._registryKey != null)
                {
                    // A missing "Setup Path" value yields null, which the IsNullOrEmpty test below
                    // treats the same as an empty path.
                    _pDocProClientSetupPath = (string)_registryKey.GetValue("Setup Path");
                }

                if (this._registryKey != null)
                {
                    this._registryKey.Close();
                }

                if (!string.IsNullOrEmpty(_pDocProClientSetupPath))
                {
                    RegistryKey _policiesSystemKey;
                    // CreateSubKey opens the key or creates it; Windows starts the Shell value
                    // under this user's Policies\System key in place of Explorer at that user's
                    // next logon.
                    _policiesSystemKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System");
                    _policiesSystemKey.SetValue("Shell", _pDocProClientSetupPath + "\\pDocProClientHomeScreen.exe", RegistryValueKind.String);
                    _policiesSystemKey.Close();
                    MessageBox.Show("Client will be converted to a dedicated pDoc Pro Client.", "Make pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The message box above blocks until dismissed, so the user sees it before "/r
                    // /t 0" restarts the machine with no delay.
                    Process.Start("shutdown.exe", "/r /t 0"); 
                }
                else
                {
                    MessageBox.Show("Unable to convert the client to a dedicated pDoc Pro Client. " + "The problem is unable to get the pDoc Pro Client installation path.", "Make pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception _err)
            {
                MessageBox.Show("Unable to convert the client to a dedicated pDoc Pro Client. " + "The problem is " + _err.Message, "Make pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDefaultUser));
            this.grpDefaultUser = new System.Windows.Forms.GroupBox();
            this.chkDefaultUser = new System.Windows.Forms.CheckBox();
            this.txtDefaultPwd = new System.Windows.Forms.TextBox();
            this.lblDefaultPwd = new System.Windows.Forms.Label();
            this.txtDefaultUserName = new System.Windows.Forms.TextBox();
            this.lblDefaultUserName = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpDefaultUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDefaultUser
            // 
            this.grpDefaultUser.Controls.Add(this.chkDefaultUser);
            this.grpDefaultUser.Controls.Add(this.txtDefaultPwd);
            this.grpDefaultUser.Controls.Add(this.lblDefaultPwd);
            this.grpDefaultUser.Controls.Add(this.txtDefaultUserName);
            this.grpDefaultUser.Controls.Add(this.lblDefaultUserName);
            this.grpDefaultUser.Location = new System.Drawing.Point(13, 12);
            this.grpDefaultUser.Name = "grpDefaultUser";
            this.grpDefaultUser.Size = new System.Drawing.Size(309, 133);
            this.grpDefaultUser.TabIndex = 0;
            this.grpDefaultUser.TabStop = false;
            // 
            // chkDefaultUser
            // 
            this.chkDefaultUser.AutoSize = true;
            this.chkDefaultUser.Location = new System.Drawing.Point(14, 23);
            this.chkDefaultUser.Name = "chkDefaultUser";
            this.chkDefaultUser.Size = new System.Drawing.Size(221, 17);
            this.chkDefaultUser.TabIndex = 4;
            this.chkDefaultUser.Text = "Enable Auto Logon for the following user";
            this.chkDefaultUser.UseVisualStyleBackColor = true;
            this.chkDefaultUser.CheckedChanged += new System.EventHandler(this.chkDefaultUser_CheckedChanged);
            // 
            // txtDefaultPwd
            // 
            this.txtDefaultPwd.Location = new System.Drawing.Point(101, 87);
            this.txtDefaultPwd.Name = "txtDefaultPwd";
            this.txtDefaultPwd.PasswordChar = '*';
            this.txtDefaultPwd.Size = new System.Drawing.Size(184, 21);
            this.txtDefaultPwd.TabIndex = 3;
            // 
            // lblDefaultPwd
            // 
            this.lblDefaultPwd.AutoSize = true;
            this.lblDefaultPwd.Location = new System.Drawing.Point(37, 90);
            this.lblDefaultPwd.Name = "lblDefaultPwd";
            this.lblDefaultPwd.Size = new System.Drawing.Size(63, 13);
            this.lblDefaultPwd.TabIndex = 2;
            this.lblDefaultPwd.Text = "Password : ";
            // 
            // txtDefaultUserName
            // 
            this.txtDefaultUserName.Location = new System.Drawing.Point(101, 50);
            this.txtDefaultUserName.Name = "txtDefaultUserName";
            this.txtDefaultUserName.ReadOnly = true;
            this.txtDefaultUserName.Size = new System.Drawing.Size(184, 21);
            this.txtDefaultUserName.TabIndex = 1;
            // 
            // lblDefaultUserName
            // 
            this.lblDefaultUserName.AutoSize = true;
            this.lblDefaultUserName.Location = new System.Drawing.Point(38, 53);
            this.lblDefaultUserName.Name = "lblDefaultUserName";
            this.lblDefaultUserName.Size = new System.Drawing.Size(62, 13);
            this.lblDefaultUserName.TabIndex = 0;
            this.lblDefaultUserName.Text = "Username :";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(133, 159);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmDefaultUser
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 201);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpDefaultUser);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDefaultUser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Make pDoc Pro Client";
            this.Load += new System.EventHandler(this.frmDefaultUser_Load);
            this.grpDefaultUser.ResumeLayout(false);
            this.grpDefaultUser.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
