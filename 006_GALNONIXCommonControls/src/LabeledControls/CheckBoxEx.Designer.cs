namespace GALNONIX.CommonControls.LabeledControls
{
    partial class CheckBoxEx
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
            this.ChkBox = new System.Windows.Forms.CheckBox();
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
            this.TlpControls.Controls.Add(this.ChkBox, 1, 1);
            this.TlpControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpControls.Location = new System.Drawing.Point(0, 0);
            this.TlpControls.Name = "TlpControls";
            this.TlpControls.RowCount = 3;
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.Size = new System.Drawing.Size(71, 25);
            this.TlpControls.TabIndex = 0;
            // 
            // LblTitle
            // 
            this.LblTitle.AutoSize = true;
            this.LblTitle.Location = new System.Drawing.Point(22, 0);
            this.LblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.LblTitle.Name = "LblTitle";
            this.LblTitle.Size = new System.Drawing.Size(49, 25);
            this.LblTitle.TabIndex = 1;
            this.LblTitle.Text = "Title";
            // 
            // ChkBox
            // 
            this.ChkBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ChkBox.AutoSize = true;
            this.ChkBox.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ChkBox.Location = new System.Drawing.Point(0, 2);
            this.ChkBox.Margin = new System.Windows.Forms.Padding(0);
            this.ChkBox.Name = "ChkBox";
            this.ChkBox.Size = new System.Drawing.Size(22, 21);
            this.ChkBox.TabIndex = 2;
            this.ChkBox.UseVisualStyleBackColor = true;
            // 
            // CheckBoxEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.TlpControls);
            this.Name = "CheckBoxEx";
            this.Size = new System.Drawing.Size(71, 25);
            this.TlpControls.ResumeLayout(false);
            this.TlpControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TlpControls;
        private System.Windows.Forms.Label LblTitle;
        private System.Windows.Forms.CheckBox ChkBox;
    }
}
