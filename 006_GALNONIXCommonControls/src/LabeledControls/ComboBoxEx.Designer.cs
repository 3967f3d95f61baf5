namespace GALNONIX.CommonControls.LabeledControls
{
    partial class ComboBoxEx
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
            this.ComboBox = new System.Windows.Forms.ComboBox();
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
            this.TlpControls.Controls.Add(this.ComboBox, 1, 1);
            this.TlpControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpControls.Location = new System.Drawing.Point(0, 0);
            this.TlpControls.Name = "TlpControls";
            this.TlpControls.RowCount = 3;
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.Size = new System.Drawing.Size(170, 32);
            this.TlpControls.TabIndex = 1;
            // 
            // LblTitle
            // 
            this.LblTitle.AutoSize = true;
            this.LblTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LblTitle.Location = new System.Drawing.Point(121, 3);
            this.LblTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.LblTitle.Name = "LblTitle";
            this.LblTitle.Size = new System.Drawing.Size(49, 25);
            this.LblTitle.TabIndex = 1;
            this.LblTitle.Text = "Title";
            // 
            // ComboBox
            // 
            this.ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox.Location = new System.Drawing.Point(0, 0);
            this.ComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.ComboBox.Name = "ComboBox";
            this.ComboBox.Size = new System.Drawing.Size(121, 32);
            this.ComboBox.TabIndex = 2;
            this.ComboBox.SelectionChangeCommitted += new System.EventHandler(this.ComboBox_SelectionChangeCommitted);
            // 
            // ComboBoxEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.TlpControls);
            this.Name = "ComboBoxEx";
            this.Size = new System.Drawing.Size(170, 32);
            this.TlpControls.ResumeLayout(false);
            this.TlpControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TlpControls;
        private System.Windows.Forms.Label LblTitle;
        private System.Windows.Forms.ComboBox ComboBox;
    }
}
