/*
 * Shows a fixed message saying the computer name holds a character the client cannot use, and
 * leaves the user's answer in the public Exit field. Exit becomes "Exit" after the Exit button and
 * stays empty after Continue. ControlBox is off, so the title bar has no close button and the two
 * buttons are the intended way out. Closing the dialog any other way also leaves Exit empty, which
 * reads the same as Continue.
 */
namespace StartpDocProClient
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using log4net;

    /// <summary>
    /// Tells the user that the computer name holds a character the client cannot use, and lets
    /// the user end the program or go on.
    /// </summary>
    public class frmSpecialCharacter : System.Windows.Forms.Form
    {
        #region Variable declarations

        /// <summary>
        /// The log
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// "Exit" when the user chose to end the program.
        /// </summary>
        public string Exit = string.Empty;

        #endregion

        #region Declarations

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picInformation;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnContinue;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="frmSpecialCharacter"/> class.
        /// </summary>
        public frmSpecialCharacter()
        {
            // Builds the four controls and hooks both Click handlers; until it has run, neither
            // button can set Exit or close the form.
            this.InitializeComponent();
        }

        #endregion

        #region Controls Events

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("pDocSetClientPro : frmSpecialCharacter :: Exit chosen");
            }

            // Exit is set before Close, so the answer is already in place when ShowDialog returns
            // to whoever opened the dialog.
            this.Exit = "Exit";
            this.Close();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("pDocSetClientPro : frmSpecialCharacter :: Continue chosen");
            }

            // Exit keeps its initial empty string, and that empty value is what marks Continue.
            this.Close();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // class has anything to release.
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
            this.picInformation = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picInformation)).BeginInit();
            this.SuspendLayout();
            // 
            // picInformation
            // 
            this.picInformation.Image = global::StartpDocProClient.Properties.Resources.Information;
            this.picInformation.Location = new System.Drawing.Point(20, 20);
            this.picInformation.Name = "picInformation";
            this.picInformation.Size = new System.Drawing.Size(48, 48);
            this.picInformation.TabIndex = 0;
            this.picInformation.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(84, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(460, 75);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "The computer name contains one of the characters / \\ : * ? \" < > |, which pDoc Pro Client cannot use. Rename the computer, or continue.";
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(180, 110);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(99, 33);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.Location = new System.Drawing.Point(290, 110);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(99, 33);
            this.btnContinue.TabIndex = 3;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // frmSpecialCharacter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(568, 160);
            this.ControlBox = false;
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.picInformation);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmSpecialCharacter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Start pDoc Pro Client";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.picInformation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
