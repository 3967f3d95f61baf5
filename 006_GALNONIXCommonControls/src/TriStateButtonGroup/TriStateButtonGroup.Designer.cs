namespace GALNONIX.CommonControls.TriStateButtonGroup
{
    partial class TriStateButtonGroup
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
            this.TLPControls = new System.Windows.Forms.TableLayoutPanel();
            this.LblTitle = new System.Windows.Forms.Label();
            this.LblUnchecked = new System.Windows.Forms.Label();
            this.LblIndeterminate = new System.Windows.Forms.Label();
            this.LblChecked = new System.Windows.Forms.Label();
            this.TLPControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // TLPControls
            // 
            this.TLPControls.AutoSize = true;
            this.TLPControls.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TLPControls.ColumnCount = 4;
            this.TLPControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPControls.Controls.Add(this.LblTitle, 3, 0);
            this.TLPControls.Controls.Add(this.LblUnchecked, 2, 0);
            this.TLPControls.Controls.Add(this.LblIndeterminate, 1, 0);
            this.TLPControls.Controls.Add(this.LblChecked, 0, 0);
            this.TLPControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TLPControls.Location = new System.Drawing.Point(0, 0);
            this.TLPControls.Margin = new System.Windows.Forms.Padding(0);
            this.TLPControls.Name = "TLPControls";
            this.TLPControls.RowCount = 1;
            this.TLPControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TLPControls.Size = new System.Drawing.Size(245, 33);
            this.TLPControls.TabIndex = 1;
            // 
            // LblTitle
            // 
            this.LblTitle.AutoSize = true;
            this.LblTitle.Location = new System.Drawing.Point(188, 2);
            this.LblTitle.Margin = new System.Windows.Forms.Padding(2);
            this.LblTitle.Name = "LblTitle";
            this.LblTitle.Padding = new System.Windows.Forms.Padding(2);
            this.LblTitle.Size = new System.Drawing.Size(55, 29);
            this.LblTitle.TabIndex = 3;
            this.LblTitle.Text = "Text";
            this.LblTitle.Click += new System.EventHandler(this.LblText_Click);
            this.LblTitle.MouseEnter += new System.EventHandler(this.Lbl_MouseEnter);
            this.LblTitle.MouseLeave += new System.EventHandler(this.Lbl_MouseLeave);
            // 
            // LblUnchecked
            // 
            this.LblUnchecked.AutoSize = true;
            this.LblUnchecked.Location = new System.Drawing.Point(128, 2);
            this.LblUnchecked.Margin = new System.Windows.Forms.Padding(2);
            this.LblUnchecked.Name = "LblUnchecked";
            this.LblUnchecked.Padding = new System.Windows.Forms.Padding(2);
            this.LblUnchecked.Size = new System.Drawing.Size(56, 29);
            this.LblUnchecked.TabIndex = 4;
            this.LblUnchecked.Text = "OFF";
            this.LblUnchecked.Click += new System.EventHandler(this.LblUnchecked_Click);
            this.LblUnchecked.Paint += new System.Windows.Forms.PaintEventHandler(this.Lbl_Paint);
            this.LblUnchecked.MouseEnter += new System.EventHandler(this.Lbl_MouseEnter);
            this.LblUnchecked.MouseLeave += new System.EventHandler(this.Lbl_MouseLeave);
            // 
            // LblIndeterminate
            // 
            this.LblIndeterminate.AutoSize = true;
            this.LblIndeterminate.Location = new System.Drawing.Point(52, 2);
            this.LblIndeterminate.Margin = new System.Windows.Forms.Padding(2);
            this.LblIndeterminate.Name = "LblIndeterminate";
            this.LblIndeterminate.Padding = new System.Windows.Forms.Padding(2);
            this.LblIndeterminate.Size = new System.Drawing.Size(72, 29);
            this.LblIndeterminate.TabIndex = 5;
            this.LblIndeterminate.Text = "Pause";
            this.LblIndeterminate.Click += new System.EventHandler(this.LblIndeterminate_Click);
            this.LblIndeterminate.Paint += new System.Windows.Forms.PaintEventHandler(this.Lbl_Paint);
            this.LblIndeterminate.MouseEnter += new System.EventHandler(this.Lbl_MouseEnter);
            this.LblIndeterminate.MouseLeave += new System.EventHandler(this.Lbl_MouseLeave);
            // 
            // LblChecked
            // 
            this.LblChecked.AutoSize = true;
            this.LblChecked.Location = new System.Drawing.Point(2, 2);
            this.LblChecked.Margin = new System.Windows.Forms.Padding(2);
            this.LblChecked.Name = "LblChecked";
            this.LblChecked.Padding = new System.Windows.Forms.Padding(2);
            this.LblChecked.Size = new System.Drawing.Size(46, 29);
            this.LblChecked.TabIndex = 6;
            this.LblChecked.Text = "ON";
            this.LblChecked.Click += new System.EventHandler(this.LblChecked_Click);
            this.LblChecked.Paint += new System.Windows.Forms.PaintEventHandler(this.Lbl_Paint);
            this.LblChecked.MouseEnter += new System.EventHandler(this.Lbl_MouseEnter);
            this.LblChecked.MouseLeave += new System.EventHandler(this.Lbl_MouseLeave);
            // 
            // TriStateButtonGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.TLPControls);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TriStateButtonGroup";
            this.Size = new System.Drawing.Size(245, 33);
            this.TLPControls.ResumeLayout(false);
            this.TLPControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TLPControls;
        private System.Windows.Forms.Label LblTitle;
        private System.Windows.Forms.Label LblUnchecked;
        private System.Windows.Forms.Label LblIndeterminate;
        private System.Windows.Forms.Label LblChecked;
    }
}
