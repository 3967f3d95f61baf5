namespace GALNONIX.CommonControls.LabeledControls
{
    partial class DateTimePickerEx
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.TlpControls = new System.Windows.Forms.TableLayoutPanel();
            this.LblTitle = new System.Windows.Forms.Label();
            this.DTPicker = new System.Windows.Forms.DateTimePicker();
            this.TlpControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // TlpControls
            // 
            this.TlpControls.AutoSize = true;
            this.TlpControls.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TlpControls.ColumnCount = 3;
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpControls.Controls.Add(this.LblTitle, 2, 1);
            this.TlpControls.Controls.Add(this.DTPicker, 1, 1);
            this.TlpControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpControls.Location = new System.Drawing.Point(0, 0);
            this.TlpControls.Name = "TlpControls";
            this.TlpControls.RowCount = 3;
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.Size = new System.Drawing.Size(222, 29);
            this.TlpControls.TabIndex = 2;
            // 
            // LblTitle
            // 
            this.LblTitle.AutoSize = true;
            this.LblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblTitle.Location = new System.Drawing.Point(173, 0);
            this.LblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.LblTitle.Name = "LblTitle";
            this.LblTitle.Size = new System.Drawing.Size(49, 29);
            this.LblTitle.TabIndex = 0;
            this.LblTitle.Text = "Title";
            this.LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DTPicker
            // 
            this.DTPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DTPicker.Location = new System.Drawing.Point(0, 0);
            this.DTPicker.Margin = new System.Windows.Forms.Padding(0);
            this.DTPicker.Name = "DTPicker";
            this.DTPicker.Size = new System.Drawing.Size(173, 29);
            this.DTPicker.TabIndex = 3;
            // 
            // DateTimePickerEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.TlpControls);
            this.Name = "DateTimePickerEx";
            this.Size = new System.Drawing.Size(222, 29);
            this.TlpControls.ResumeLayout(false);
            this.TlpControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TlpControls;
        private System.Windows.Forms.Label LblTitle;
        private System.Windows.Forms.DateTimePicker DTPicker;
    }
}
