namespace GALNONIX.CommonControls.TrackBarEx
{
    partial class TrackBarEx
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
            this.TlpControls = new System.Windows.Forms.TableLayoutPanel();
            this.LblText = new System.Windows.Forms.Label();
            this.LblPercentage = new System.Windows.Forms.Label();
            this.TrackBar1 = new System.Windows.Forms.TrackBar();
            this.TlpControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // TlpControls
            // 
            this.TlpControls.AutoSize = true;
            this.TlpControls.ColumnCount = 3;
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpControls.Controls.Add(this.LblText, 0, 0);
            this.TlpControls.Controls.Add(this.LblPercentage, 2, 0);
            this.TlpControls.Controls.Add(this.TrackBar1, 1, 0);
            this.TlpControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpControls.Location = new System.Drawing.Point(0, 0);
            this.TlpControls.Name = "TlpControls";
            this.TlpControls.RowCount = 1;
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpControls.Size = new System.Drawing.Size(399, 86);
            this.TlpControls.TabIndex = 0;
            // 
            // LblText
            // 
            this.LblText.AutoSize = true;
            this.LblText.Location = new System.Drawing.Point(0, 6);
            this.LblText.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.LblText.Name = "LblText";
            this.LblText.Size = new System.Drawing.Size(51, 25);
            this.LblText.TabIndex = 0;
            this.LblText.Text = "Text";
            // 
            // LblPercentage
            // 
            this.LblPercentage.AutoSize = true;
            this.LblPercentage.Location = new System.Drawing.Point(365, 6);
            this.LblPercentage.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.LblPercentage.Name = "LblPercentage";
            this.LblPercentage.Size = new System.Drawing.Size(34, 25);
            this.LblPercentage.TabIndex = 1;
            this.LblPercentage.Text = "50";
            // 
            // TrackBar1
            // 
            this.TrackBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrackBar1.Location = new System.Drawing.Point(54, 3);
            this.TrackBar1.Maximum = 100;
            this.TrackBar1.Name = "TrackBar1";
            this.TrackBar1.Size = new System.Drawing.Size(308, 80);
            this.TrackBar1.TabIndex = 2;
            this.TrackBar1.TickFrequency = 5;
            this.TrackBar1.Value = 50;
            this.TrackBar1.ValueChanged += new System.EventHandler(this.TrackBar1_ValueChanged);
            // 
            // TrackBarEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.TlpControls);
            this.Name = "TrackBarEx";
            this.Size = new System.Drawing.Size(399, 86);
            this.TlpControls.ResumeLayout(false);
            this.TlpControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TlpControls;
        private System.Windows.Forms.Label LblText;
        private System.Windows.Forms.Label LblPercentage;
        private System.Windows.Forms.TrackBar TrackBar1;
    }
}
