/*
 * Lets the user choose dedicated mode and whether closing the client needs a password, using
 * UpdateRegistry for storage. On load, each check box takes the user's saved choice, or falls back
 * to the install-time mode when no choice is saved. On OK, a free loopback TCP port is picked and
 * stored if none is recorded yet, both choices are written as "1" or "0", and Dedicated is set.
 * Each handler creates its own UpdateRegistry, and that object's finalizer is what closes its
 * keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using log4net;

namespace StartpDocProClient
{
    /// <summary>
    /// Dialog that loads the dedicated and password choices from the registry and writes them back
    /// when OK is clicked.
    /// </summary>
    public class frmMakepDocProClient : Form
    {
        /// <summary>
        /// Set only in the OK handler, so it stays false until the dialog is confirmed.
        /// </summary>
        public bool Dedicated { get { return isDedicated; } }
        /// <summary>
        /// Backing field for Dedicated, written only in btnOK_Click.
        /// </summary>
        private bool isDedicated;

        private IContainer components = null;
        private CheckBox chkDedicatedClient;
        private Button btnOK;
        private GroupBox gbMakepDocProClient;
        private CheckBox chkRequiredPassword;

        public frmMakepDocProClient()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container when one was created, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMakepDocProClient));
            this.chkDedicatedClient = new CheckBox();
            this.btnOK = new Button();
            this.gbMakepDocProClient = new GroupBox();
            this.chkRequiredPassword = new CheckBox();
            this.gbMakepDocProClient.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkDedicatedClient
            // 
            this.chkDedicatedClient.AutoSize = true;
            this.chkDedicatedClient.FlatAppearance.BorderColor = Color.Black;
            this.chkDedicatedClient.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chkDedicatedClient.Location = new Point(16, 23);
            this.chkDedicatedClient.Name = "chkDedicatedClient";
            this.chkDedicatedClient.Size = new Size(272, 17);
            this.chkDedicatedClient.TabIndex = 0;
            this.chkDedicatedClient.Text = "Make this client a dedicated pDoc Pro Client";
            this.chkDedicatedClient.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new Point(119, 86);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // gbMakepDocProClient
            // 
            this.gbMakepDocProClient.Controls.Add(this.chkRequiredPassword);
            this.gbMakepDocProClient.Controls.Add(this.btnOK);
            this.gbMakepDocProClient.Controls.Add(this.chkDedicatedClient);
            this.gbMakepDocProClient.Location = new Point(6, -3);
            this.gbMakepDocProClient.Name = "gbMakepDocProClient";
            this.gbMakepDocProClient.Size = new Size(313, 127);
            this.gbMakepDocProClient.TabIndex = 2;
            this.gbMakepDocProClient.TabStop = false;
            // 
            // chkRequiredPassword
            // 
            this.chkRequiredPassword.AutoSize = true;
            this.chkRequiredPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chkRequiredPassword.Location = new Point(16, 52);
            this.chkRequiredPassword.Name = "chkRequiredPassword";
            this.chkRequiredPassword.Size = new Size(290, 17);
            this.chkRequiredPassword.TabIndex = 2;
            this.chkRequiredPassword.Text = "Require password to terminate pDoc Pro Client";
            this.chkRequiredPassword.UseVisualStyleBackColor = true;
            // 
            // frmMakepDocProClient
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(327, 129);
            this.Controls.Add(this.gbMakepDocProClient);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMakepDocProClient";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Start pDoc Pro Client";
            this.TopMost = true;
            this.Load += new EventHandler(this.frmMakepDocProClient_Load);
            this.gbMakepDocProClient.ResumeLayout(false);
            this.gbMakepDocProClient.PerformLayout();
            this.ResumeLayout(false);
        }

        void frmMakepDocProClient_Load(object sender, EventArgs e)
        {
            // On first run the constructor creates the user key with its defaults, which include
            // neither DedicatedClient nor PasswordRequired. Both getters then return null, so the
            // install-mode fallback below is taken.
            UpdateRegistry updateRegistry = new UpdateRegistry();
            
             string strDedicatedOption = updateRegistry.GetDedicatedOption();
            // Null means the user never saved a choice, so the install-time mode decides. An empty
            // string comes back when the user key could not be opened.
            if (strDedicatedOption == null)
            {
                string clientMode = updateRegistry.GetInstallClientDedicatedMode();

                if (!String.IsNullOrEmpty(clientMode))
                {
                    // Only "1" checks the box and any other non-empty value clears it. A missing
                    // install mode leaves it checked.
                    if (clientMode == "1")
                    {
                        chkDedicatedClient.Checked = true;
                    }
                    else
                    {
                        chkDedicatedClient.Checked = false;
                    }
                }
                else
                {
                    chkDedicatedClient.Checked = true;
                }
            }
            else if (!String.IsNullOrEmpty(strDedicatedOption))
            {
                // A saved "1" checks the box, and any other non-empty value such as "0" clears it.
                // These match the strings that btnOK_Click writes.
                if (strDedicatedOption == "1")
                {
                    chkDedicatedClient.Checked = true;
                }
                else
                {
                    chkDedicatedClient.Checked = false;
                }
            }
            else
            {
                // Reached only for an empty string, meaning the user key could not be opened.
                chkDedicatedClient.Checked = true;
            }


            string strPasswordOption = updateRegistry.GetPasswordRequired();
            // With no saved choice, the password is required unless the install mode is exactly
            // "0". A saved value other than "0" also requires it.
            if (strPasswordOption == null)
            {
                string clientMode = updateRegistry.GetInstallClientDedicatedMode();

                // Example: with no saved choices and install mode "0", both boxes start unchecked.
                // With an install mode of "1", or none at all, both start checked.
                if (clientMode == "0")
                {
                    chkRequiredPassword.Checked = false;
                }
                else
                {
                    chkRequiredPassword.Checked = true;
                }
            }
            else if (strPasswordOption == "0")
            {
                chkRequiredPassword.Checked = false;
            }
            else
            {
                chkRequiredPassword.Checked = true;
            }

             // This only drops the reference, and the keys stay open until the finalizer runs.
             updateRegistry = null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UpdateRegistry updateRegistry = new UpdateRegistry();
            // The port lives in the machine-wide key. When that key is not open, the getter
            // returns empty and the setter writes nothing, so a port is chosen on each OK without
            // being stored.
            string strFreePort = updateRegistry.GetPortNumber();
            // A port is assigned only once, and an existing value is kept.
            if (String.IsNullOrEmpty(strFreePort))
            {
                int iFreePort = FreeTcpPort();
                updateRegistry.SetPortNumber(iFreePort);
            }

            // isDedicated mirrors the box so that the caller can read Dedicated once the dialog
            // closes with OK.
            if (chkDedicatedClient.Checked)
            {
                isDedicated = true;
                updateRegistry.SetDedicatedOption("1");
            }
            else
            {
                isDedicated = false;
                updateRegistry.SetDedicatedOption("0");
            }

            if (chkRequiredPassword.Checked)
            {
                updateRegistry.SetPasswordRequired("1");
            }
            else
            {
                updateRegistry.SetPasswordRequired("0");
            }

            updateRegistry = null;
        }

        //Asks the system for a free TCP port on the local host.
        private int FreeTcpPort()
        {
            // Port 0 lets the system choose an unused port on the loopback address.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // After Start, the endpoint holds the port the system assigned, for example 50123
            // instead of the 0 that was requested.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping releases the port, so it is unused at this moment but not reserved when
            // stored.
            listener.Stop();
            return port;
        }
    }
}
