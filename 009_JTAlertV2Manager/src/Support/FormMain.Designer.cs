namespace JTAlertV2.Manager.Support
{
    partial class FormMain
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
            this.TxtCallsign = new GALNONIX.CommonControls.LabeledControls.TextBoxEx();
            this.TxtName = new GALNONIX.CommonControls.LabeledControls.TextBoxEx();
            this.TxtEmail = new GALNONIX.CommonControls.LabeledControls.TextBoxEx();
            this.ChkCC = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.BtnSend = new System.Windows.Forms.Button();
            this.Mnu = new System.Windows.Forms.MenuStrip();
            this.MnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuFileAttach = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuFileCapture = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MnuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Mnu.SuspendLayout();
            this.SuspendLayout();
            // 
            // TxtCallsign
            // 
            this.TxtCallsign.AutoSize = true;
            this.TxtCallsign.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TxtCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtCallsign.CharacterWidth = 8;
            this.TxtCallsign.Location = new System.Drawing.Point(45, 67);
            this.TxtCallsign.MaxLength = 32767;
            this.TxtCallsign.Name = "TxtCallsign";
            this.TxtCallsign.RegexInValidPattern = "";
            this.TxtCallsign.RegexValidPattern = "";
            this.TxtCallsign.Size = new System.Drawing.Size(186, 29);
            this.TxtCallsign.TabIndex = 1;
            this.TxtCallsign.Title = "Callsign";
            this.TxtCallsign.TitleAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TxtCallsign.TitlePad = 4;
            this.TxtCallsign.UseSystemPasswordChar = false;
            // 
            // TxtName
            // 
            this.TxtName.AutoSize = true;
            this.TxtName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TxtName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.TxtName.CharacterWidth = 8;
            this.TxtName.Location = new System.Drawing.Point(63, 119);
            this.TxtName.MaxLength = 32767;
            this.TxtName.Name = "TxtName";
            this.TxtName.RegexInValidPattern = "";
            this.TxtName.RegexValidPattern = "";
            this.TxtName.Size = new System.Drawing.Size(168, 29);
            this.TxtName.TabIndex = 2;
            this.TxtName.Title = "Name";
            this.TxtName.TitleAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TxtName.TitlePad = 4;
            this.TxtName.UseSystemPasswordChar = false;
            // 
            // TxtEmail
            // 
            this.TxtEmail.AutoSize = true;
            this.TxtEmail.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TxtEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.TxtEmail.CharacterWidth = 24;
            this.TxtEmail.Location = new System.Drawing.Point(284, 67);
            this.TxtEmail.MaxLength = 32767;
            this.TxtEmail.Name = "TxtEmail";
            this.TxtEmail.RegexInValidPattern = "";
            this.TxtEmail.RegexValidPattern = "";
            this.TxtEmail.Size = new System.Drawing.Size(416, 29);
            this.TxtEmail.TabIndex = 0;
            this.TxtEmail.Title = "Email";
            this.TxtEmail.TitleAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TxtEmail.TitlePad = 4;
            this.TxtEmail.UseSystemPasswordChar = false;
            // 
            // ChkCC
            // 
            this.ChkCC.AutoSize = true;
            this.ChkCC.Location = new System.Drawing.Point(341, 119);
            this.ChkCC.Name = "ChkCC";
            this.ChkCC.Size = new System.Drawing.Size(339, 29);
            this.ChkCC.TabIndex = 3;
            this.ChkCC.Text = "Receive copy of sent support email";
            this.ChkCC.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(63, 235);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(637, 229);
            this.textBox1.TabIndex = 4;
            // 
            // BtnSend
            // 
            this.BtnSend.Location = new System.Drawing.Point(469, 483);
            this.BtnSend.Name = "BtnSend";
            this.BtnSend.Size = new System.Drawing.Size(231, 35);
            this.BtnSend.TabIndex = 6;
            this.BtnSend.Text = "Send Request";
            this.BtnSend.UseVisualStyleBackColor = true;
            this.BtnSend.Click += new System.EventHandler(this.BtnSend_Click);
            // 
            // Mnu
            // 
            this.Mnu.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.Mnu.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.Mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuHelp,
            this.MnuFile});
            this.Mnu.Location = new System.Drawing.Point(0, 0);
            this.Mnu.Name = "Mnu";
            this.Mnu.Size = new System.Drawing.Size(800, 38);
            this.Mnu.TabIndex = 9;
            this.Mnu.Text = "menuStrip1";
            // 
            // MnuHelp
            // 
            this.MnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.MnuHelp.Name = "MnuHelp";
            this.MnuHelp.Size = new System.Drawing.Size(74, 34);
            this.MnuHelp.Text = "Help";
            this.MnuHelp.Click += new System.EventHandler(this.MnuHelp_Click);
            // 
            // MnuFile
            // 
            this.MnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuFileAttach,
            this.MnuFileCapture,
            this.toolStripMenuItem1,
            this.MnuFileClose});
            this.MnuFile.Name = "MnuFile";
            this.MnuFile.Size = new System.Drawing.Size(62, 34);
            this.MnuFile.Text = "File";
            // 
            // MnuFileAttach
            // 
            this.MnuFileAttach.Name = "MnuFileAttach";
            this.MnuFileAttach.Size = new System.Drawing.Size(316, 40);
            this.MnuFileAttach.Text = "Attach file";
            this.MnuFileAttach.Click += new System.EventHandler(this.MnuFileAttach_Click);
            // 
            // MnuFileCapture
            // 
            this.MnuFileCapture.Name = "MnuFileCapture";
            this.MnuFileCapture.Size = new System.Drawing.Size(316, 40);
            this.MnuFileCapture.Text = "Take screen-capture";
            this.MnuFileCapture.Click += new System.EventHandler(this.MnuFileCapture_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(313, 6);
            // 
            // MnuFileClose
            // 
            this.MnuFileClose.Name = "MnuFileClose";
            this.MnuFileClose.Size = new System.Drawing.Size(316, 40);
            this.MnuFileClose.Text = "Close";
            this.MnuFileClose.Click += new System.EventHandler(this.MnuFileClose_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(63, 573);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(637, 11);
            this.progressBar1.TabIndex = 10;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 640);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.BtnSend);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.ChkCC);
            this.Controls.Add(this.TxtEmail);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.TxtCallsign);
            this.Controls.Add(this.Mnu);
            this.MainMenuStrip = this.Mnu;
            this.Name = "FormMain";
            this.Text = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Mnu.ResumeLayout(false);
            this.Mnu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GALNONIX.CommonControls.LabeledControls.TextBoxEx TxtCallsign;
        private GALNONIX.CommonControls.LabeledControls.TextBoxEx TxtName;
        private GALNONIX.CommonControls.LabeledControls.TextBoxEx TxtEmail;
        private System.Windows.Forms.CheckBox ChkCC;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button BtnSend;
        private System.Windows.Forms.MenuStrip Mnu;
        private System.Windows.Forms.ToolStripMenuItem MnuHelp;
        private System.Windows.Forms.ToolStripMenuItem MnuFile;
        private System.Windows.Forms.ToolStripMenuItem MnuFileAttach;
        private System.Windows.Forms.ToolStripMenuItem MnuFileCapture;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem MnuFileClose;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
