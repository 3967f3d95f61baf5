namespace GALNONIX.CommonControls.FontSelect
{
    partial class FontSelect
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSelectFont = new System.Windows.Forms.Button();
            this.lblSummary = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSelectFont
            // 
            this.btnSelectFont.Location = new System.Drawing.Point(0, 0);
            this.btnSelectFont.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectFont.Name = "btnSelectFont";
            this.btnSelectFont.Size = new System.Drawing.Size(20, 20);
            this.btnSelectFont.TabIndex = 0;
            this.btnSelectFont.Text = "...";
            this.btnSelectFont.UseVisualStyleBackColor = true;
            this.btnSelectFont.Click += new System.EventHandler(this.BtnSelectFont_Click);
            // 
            // lblSummary
            // 
            this.lblSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblSummary.Location = new System.Drawing.Point(20, 0);
            this.lblSummary.Margin = new System.Windows.Forms.Padding(0);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(279, 20);
            this.lblSummary.TabIndex = 1;
            this.lblSummary.Text = "Summary";
            this.lblSummary.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblSummary.Resize += new System.EventHandler(this.LblSummary_Resize);
            this.lblSummary.Paint += new System.Windows.Forms.PaintEventHandler(this.LblSummary_Paint);
            // 
            // FontSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.btnSelectFont);
            this.Name = "FontSelect";
            this.Size = new System.Drawing.Size(311, 29);
            this.Load += new System.EventHandler(this.FontSelect_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSelectFont;
        private System.Windows.Forms.Label lblSummary;
    }
}
