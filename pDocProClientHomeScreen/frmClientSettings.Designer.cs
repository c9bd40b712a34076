namespace pDocProClientHomeScreen
{
    partial class frmClientSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClientSettings));
            this.gbLicenseKey = new System.Windows.Forms.GroupBox();
           label2 = new System.Windows.Forms.Label();
            this.lblLicenseExpiryInfo = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.lblCurrentLicenseKey = new System.Windows.Forms.Label();
            this.lblNewLicenseKey = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.gbTerminate = new System.Windows.Forms.GroupBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.btnTerminate = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblClientName = new System.Windows.Forms.Label();
            this.lblTabName = new System.Windows.Forms.Label();
            this.lblIpAddressInfo = new System.Windows.Forms.Label();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.gbHomeScreenDisplayOptions = new System.Windows.Forms.GroupBox();
            this.btnHomeScreenOptions = new System.Windows.Forms.Button();
            this.chkDonotDisplayHomeScreen = new System.Windows.Forms.CheckBox();
            this.chkMinimizeHomeScreen = new System.Windows.Forms.CheckBox();
            this.lblPortNumber = new System.Windows.Forms.Label();
            this.txtPortNumber = new System.Windows.Forms.TextBox();
            this.gbLicenseKey.SuspendLayout();
            this.gbTerminate.SuspendLayout();
            this.gbHomeScreenDisplayOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbLicenseKey
            // 
            this.gbLicenseKey.Controls.Add(this.label2);
            this.gbLicenseKey.Controls.Add(this.lblLicenseExpiryInfo);
            this.gbLicenseKey.Controls.Add(this.lblInfo);
            this.gbLicenseKey.Controls.Add(this.lblLicenseKey);
            this.gbLicenseKey.Controls.Add(this.lblCurrentLicenseKey);
            this.gbLicenseKey.Controls.Add(this.lblNewLicenseKey);
            this.gbLicenseKey.Controls.Add(this.btnUpdate);
            this.gbLicenseKey.Controls.Add(this.txtLicenseKey);
            this.gbLicenseKey.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbLicenseKey.Location = new System.Drawing.Point(12, 336);
            this.gbLicenseKey.Name = "gbLicenseKey";
            this.gbLicenseKey.Size = new System.Drawing.Size(530, 162);
            this.gbLicenseKey.TabIndex = 7;
            this.gbLicenseKey.TabStop = false;
            this.gbLicenseKey.Text = "License Key";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(16, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Expiration date:";
            // 
            // lblLicenseExpiryInfo
            // 
            this.lblLicenseExpiryInfo.Location = new System.Drawing.Point(145, 59);
            this.lblLicenseExpiryInfo.Name = "lblLicenseExpiryInfo";
            this.lblLicenseExpiryInfo.Size = new System.Drawing.Size(337, 21);
            this.lblLicenseExpiryInfo.TabIndex = 5;
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(16, 128);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(410, 21);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = "*You must be connected to the Internet to update your license key.";
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.Location = new System.Drawing.Point(145, 30);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(337, 21);
            this.lblLicenseKey.TabIndex = 4;
            // 
            // lblCurrentLicenseKey
            // 
            this.lblCurrentLicenseKey.AutoSize = true;
            this.lblCurrentLicenseKey.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentLicenseKey.Location = new System.Drawing.Point(16, 32);
            this.lblCurrentLicenseKey.Name = "lblCurrentLicenseKey";
            this.lblCurrentLicenseKey.Size = new System.Drawing.Size(103, 13);
            this.lblCurrentLicenseKey.TabIndex = 3;
            this.lblCurrentLicenseKey.Text = "Current license key:";
            // 
            // lblNewLicenseKey
            // 
            this.lblNewLicenseKey.AutoSize = true;
            this.lblNewLicenseKey.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewLicenseKey.Location = new System.Drawing.Point(16, 92);
            this.lblNewLicenseKey.Name = "lblNewLicenseKey";
            this.lblNewLicenseKey.Size = new System.Drawing.Size(121, 13);
            this.lblNewLicenseKey.TabIndex = 3;
            this.lblNewLicenseKey.Text = "Enter new license key*:";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.Location = new System.Drawing.Point(440, 83);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(74, 28);
            this.btnUpdate.TabIndex = 6;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLicenseKey.Location = new System.Drawing.Point(145, 88);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(288, 21);
            this.txtLicenseKey.TabIndex = 5;
            this.txtLicenseKey.GotFocus += new System.EventHandler(this.txtAnyKey_GotFocus);
            // 
            // gbTerminate
            // 
            this.gbTerminate.Controls.Add(this.lblPassword);
            this.gbTerminate.Controls.Add(this.btnTerminate);
            this.gbTerminate.Controls.Add(this.txtPassword);
            this.gbTerminate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbTerminate.Location = new System.Drawing.Point(12, 124);
            this.gbTerminate.Name = "gbTerminate";
            this.gbTerminate.Size = new System.Drawing.Size(530, 64);
            this.gbTerminate.TabIndex = 8;
            this.gbTerminate.TabStop = false;
            this.gbTerminate.Text = "Terminate Client Home Screen (Revert Client Back to Normal Use)";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(17, 29);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(57, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password:";
            // 
            // btnTerminate
            // 
            this.btnTerminate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTerminate.Location = new System.Drawing.Point(440, 23);
            this.btnTerminate.Name = "btnTerminate";
            this.btnTerminate.Size = new System.Drawing.Size(74, 28);
            this.btnTerminate.TabIndex = 1;
            this.btnTerminate.Text = "&Terminate";
            this.btnTerminate.UseVisualStyleBackColor = true;
            this.btnTerminate.Click += new System.EventHandler(this.btnTerminate_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.Location = new System.Drawing.Point(90, 27);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(344, 21);
            this.txtPassword.TabIndex = 0;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.GotFocus += new System.EventHandler(this.txtAnyKey_GotFocus);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(15, 19);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(205, 23);
            this.lblVersion.TabIndex = 13;
            this.lblVersion.Text = "pDoc Pro Client Version ";
            // 
            // lblClientName
            // 
            this.lblClientName.AutoSize = true;
            this.lblClientName.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientName.Location = new System.Drawing.Point(16, 51);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new System.Drawing.Size(118, 23);
            this.lblClientName.TabIndex = 15;
            this.lblClientName.Text = "Client Name:";
            // 
            // lblTabName
            // 
            this.lblTabName.AutoSize = true;
            this.lblTabName.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTabName.Location = new System.Drawing.Point(150, 51);
            this.lblTabName.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblTabName.Name = "lblTabName";
            this.lblTabName.Size = new System.Drawing.Size(40, 23);
            this.lblTabName.TabIndex = 16;
            this.lblTabName.Text = "123";
            // 
            // lblIpAddressInfo
            // 
            this.lblIpAddressInfo.AutoSize = true;
            this.lblIpAddressInfo.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIpAddressInfo.Location = new System.Drawing.Point(133, 84);
            this.lblIpAddressInfo.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblIpAddressInfo.Name = "lblIpAddressInfo";
            this.lblIpAddressInfo.Size = new System.Drawing.Size(40, 23);
            this.lblIpAddressInfo.TabIndex = 18;
            this.lblIpAddressInfo.Text = "123";
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIpAddress.Location = new System.Drawing.Point(17, 84);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(106, 23);
            this.lblIpAddress.TabIndex = 17;
            this.lblIpAddress.Text = "IP Address:";
            // 
            // gbHomeScreenDisplayOptions
            // 
            this.gbHomeScreenDisplayOptions.Controls.Add(this.btnHomeScreenOptions);
            this.gbHomeScreenDisplayOptions.Controls.Add(this.chkDonotDisplayHomeScreen);
            this.gbHomeScreenDisplayOptions.Controls.Add(this.chkMinimizeHomeScreen);
            this.gbHomeScreenDisplayOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHomeScreenDisplayOptions.Location = new System.Drawing.Point(12, 200);
            this.gbHomeScreenDisplayOptions.Name = "gbHomeScreenDisplayOptions";
            this.gbHomeScreenDisplayOptions.Size = new System.Drawing.Size(530, 129);
            this.gbHomeScreenDisplayOptions.TabIndex = 19;
            this.gbHomeScreenDisplayOptions.TabStop = false;
            this.gbHomeScreenDisplayOptions.Text = "Home Screen Display Options";
            // 
            // btnHomeScreenOptions
            // 
            this.btnHomeScreenOptions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHomeScreenOptions.Location = new System.Drawing.Point(266, 91);
            this.btnHomeScreenOptions.Name = "btnHomeScreenOptions";
            this.btnHomeScreenOptions.Size = new System.Drawing.Size(74, 28);
            this.btnHomeScreenOptions.TabIndex = 4;
            this.btnHomeScreenOptions.Text = "&Apply";
            this.btnHomeScreenOptions.UseVisualStyleBackColor = true;
            this.btnHomeScreenOptions.Click += new System.EventHandler(this.btnHomeScreenOptions_Click);
            // 
            // chkDonotDisplayHomeScreen
            // 
            this.chkDonotDisplayHomeScreen.AutoSize = true;
            this.chkDonotDisplayHomeScreen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDonotDisplayHomeScreen.Location = new System.Drawing.Point(16, 60);
            this.chkDonotDisplayHomeScreen.Name = "chkDonotDisplayHomeScreen";
            this.chkDonotDisplayHomeScreen.Size = new System.Drawing.Size(344, 17);
            this.chkDonotDisplayHomeScreen.TabIndex = 3;
            this.chkDonotDisplayHomeScreen.Text = "Do not display the pDoc Pro Client home screen after each session";
            this.chkDonotDisplayHomeScreen.UseVisualStyleBackColor = true;
            // 
            // chkMinimizeHomeScreen
            // 
            this.chkMinimizeHomeScreen.AutoSize = true;
            this.chkMinimizeHomeScreen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMinimizeHomeScreen.Location = new System.Drawing.Point(16, 31);
            this.chkMinimizeHomeScreen.Name = "chkMinimizeHomeScreen";
            this.chkMinimizeHomeScreen.Size = new System.Drawing.Size(224, 17);
            this.chkMinimizeHomeScreen.TabIndex = 2;
            this.chkMinimizeHomeScreen.Text = "Minimize the pDoc Pro Client home screen";
            this.chkMinimizeHomeScreen.UseVisualStyleBackColor = true;
            // 
            // lblPortNumber
            // 
            this.lblPortNumber.AutoSize = true;
            this.lblPortNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPortNumber.Font = new System.Drawing.Font("Tahoma", 14.5F);
            this.lblPortNumber.Location = new System.Drawing.Point(342, 84);
            this.lblPortNumber.Name = "lblPortNumber";
            this.lblPortNumber.Size = new System.Drawing.Size(122, 24);
            this.lblPortNumber.TabIndex = 23;
            this.lblPortNumber.Text = "Port Number";
            // 
            // txtPortNumber
            // 
            this.txtPortNumber.Location = new System.Drawing.Point(467, 87);
            this.txtPortNumber.MaxLength = 5;
            this.txtPortNumber.Name = "txtPortNumber";
            this.txtPortNumber.Size = new System.Drawing.Size(56, 21);
            this.txtPortNumber.TabIndex = 22;
            this.txtPortNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPortNumber_KeyPress);
            // 
            // frmClientSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 510);
            this.Controls.Add(this.lblPortNumber);
            this.Controls.Add(this.txtPortNumber);
            this.Controls.Add(this.gbHomeScreenDisplayOptions);
            this.Controls.Add(this.lblIpAddressInfo);
            this.Controls.Add(this.lblIpAddress);
            this.Controls.Add(this.lblTabName);
            this.Controls.Add(this.lblClientName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.gbTerminate);
            this.Controls.Add(this.gbLicenseKey);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClientSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Client Settings";
            this.Load += new System.EventHandler(this.frmClientSettings_Load);
            this.gbLicenseKey.ResumeLayout(false);
            this.gbLicenseKey.PerformLayout();
            this.gbTerminate.ResumeLayout(false);
            this.gbTerminate.PerformLayout();
            this.gbHomeScreenDisplayOptions.ResumeLayout(false);
            this.gbHomeScreenDisplayOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox gbLicenseKey;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.GroupBox gbTerminate;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Button btnTerminate;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblClientName;
        private System.Windows.Forms.Label lblTabName;
        private System.Windows.Forms.Label lblIpAddressInfo;
        private System.Windows.Forms.Label lblIpAddress;
        private System.Windows.Forms.GroupBox gbHomeScreenDisplayOptions;
        private System.Windows.Forms.CheckBox chkDonotDisplayHomeScreen;
        private System.Windows.Forms.CheckBox chkMinimizeHomeScreen;
        private System.Windows.Forms.Button btnHomeScreenOptions;
        private System.Windows.Forms.Label lblNewLicenseKey;
        private System.Windows.Forms.Label lblCurrentLicenseKey;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblLicenseExpiryInfo;
        private System.Windows.Forms.Label lblPortNumber;
        private System.Windows.Forms.TextBox txtPortNumber;
    }
}
