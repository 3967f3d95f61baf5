namespace GALNONIX.CommonControls.StatusBarEx
{
    partial class StatusBarEx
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
            this.components = new System.ComponentModel.Container();
            this.TimerClock = new System.Windows.Forms.Timer(this.components);
            this.LabelEx1 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.LabelEx2 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.TLPanel = new System.Windows.Forms.TableLayoutPanel();
            this.LabelEx3 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.LabelEx4 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.LabelEx5 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.LabelEx6 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.LabelEx7 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.LabelEx8 = new GALNONIX.CommonControls.LabelEx.LabelEx();
            this.TLPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TimerClock
            // 
            this.TimerClock.Tick += new System.EventHandler(this.TimerClock_Tick);
            // 
            // LabelEx1
            // 
            this.LabelEx1.AutoSize = true;
            this.LabelEx1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx1.Location = new System.Drawing.Point(3, 3);
            this.LabelEx1.Name = "LabelEx1";
            this.LabelEx1.Size = new System.Drawing.Size(118, 25);
            this.LabelEx1.TabIndex = 9;
            this.LabelEx1.Text = "00:00:00:00";
            this.LabelEx1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelEx1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx1.ToolTipIsBalloon = false;
            this.LabelEx1.ToolTipText = null;
            this.LabelEx1.ToolTipTitle = "";
            this.LabelEx1.TextChanged += LabelEx_TextChanged;
            // 
            // LabelEx2
            // 
            this.LabelEx2.AutoSize = true;
            this.LabelEx2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx2.Location = new System.Drawing.Point(127, 3);
            this.LabelEx2.Name = "LabelEx2";
            this.LabelEx2.Size = new System.Drawing.Size(79, 25);
            this.LabelEx2.TabIndex = 8;
            this.LabelEx2.Text = "Status2";
            this.LabelEx2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelEx2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx2.ToolTipIsBalloon = false;
            this.LabelEx2.ToolTipText = "Text";
            this.LabelEx2.ToolTipTitle = "Title";
            this.LabelEx2.TextChanged += LabelEx_TextChanged;
            // 
            // TLPanel
            // 
            this.TLPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.TLPanel.AutoSize = true;
            this.TLPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TLPanel.ColumnCount = 8;
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TLPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TLPanel.Controls.Add(this.LabelEx2, 1, 0);
            this.TLPanel.Controls.Add(this.LabelEx1, 0, 0);
            this.TLPanel.Controls.Add(this.LabelEx3, 2, 0);
            this.TLPanel.Controls.Add(this.LabelEx4, 3, 0);
            this.TLPanel.Controls.Add(this.LabelEx5, 4, 0);
            this.TLPanel.Controls.Add(this.LabelEx6, 5, 0);
            this.TLPanel.Controls.Add(this.LabelEx7, 6, 0);
            this.TLPanel.Controls.Add(this.LabelEx8, 7, 0);
            this.TLPanel.Location = new System.Drawing.Point(0, 0);
            this.TLPanel.Name = "TLPanel";
            this.TLPanel.RowCount = 1;
            this.TLPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TLPanel.Size = new System.Drawing.Size(824, 31);
            this.TLPanel.TabIndex = 0;
            // 
            // LabelEx3
            // 
            this.LabelEx3.AutoSize = true;
            this.LabelEx3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx3.Location = new System.Drawing.Point(212, 3);
            this.LabelEx3.Name = "LabelEx3";
            this.LabelEx3.Size = new System.Drawing.Size(79, 25);
            this.LabelEx3.TabIndex = 10;
            this.LabelEx3.Text = "Status3";
            this.LabelEx3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LabelEx3.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx3.ToolTipIsBalloon = false;
            this.LabelEx3.ToolTipText = null;
            this.LabelEx3.ToolTipTitle = "";
            this.LabelEx3.TextChanged += LabelEx_TextChanged;
            // 
            // LabelEx4
            // 
            this.LabelEx4.AutoSize = true;
            this.LabelEx4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx4.Location = new System.Drawing.Point(297, 3);
            this.LabelEx4.Name = "LabelEx4";
            this.LabelEx4.Size = new System.Drawing.Size(79, 25);
            this.LabelEx4.TabIndex = 11;
            this.LabelEx4.Text = "Status4";
            this.LabelEx4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LabelEx4.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx4.ToolTipIsBalloon = false;
            this.LabelEx4.ToolTipText = null;
            this.LabelEx4.ToolTipTitle = "";
            this.LabelEx4.TextChanged += LabelEx_TextChanged;
            // 
            // LabelEx5
            // 
            this.LabelEx5.AutoSize = true;
            this.LabelEx5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx5.Location = new System.Drawing.Point(382, 3);
            this.LabelEx5.Name = "LabelEx5";
            this.LabelEx5.Size = new System.Drawing.Size(79, 25);
            this.LabelEx5.TabIndex = 12;
            this.LabelEx5.Text = "Status5";
            this.LabelEx5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LabelEx5.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx5.ToolTipIsBalloon = false;
            this.LabelEx5.ToolTipText = null;
            this.LabelEx5.ToolTipTitle = "";
            this.LabelEx5.TextChanged += LabelEx_TextChanged;
            // 
            // LabelEx6
            // 
            this.LabelEx6.AutoSize = true;
            this.LabelEx6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx6.Location = new System.Drawing.Point(467, 3);
            this.LabelEx6.Name = "LabelEx6";
            this.LabelEx6.Size = new System.Drawing.Size(79, 25);
            this.LabelEx6.TabIndex = 13;
            this.LabelEx6.Text = "Status6";
            this.LabelEx6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LabelEx6.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx6.ToolTipIsBalloon = false;
            this.LabelEx6.ToolTipText = null;
            this.LabelEx6.ToolTipTitle = "";
            this.LabelEx6.TextChanged += LabelEx_TextChanged;
            // 
            // LabelEx7
            // 
            this.LabelEx7.AutoSize = true;
            this.LabelEx7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx7.Location = new System.Drawing.Point(552, 3);
            this.LabelEx7.Name = "LabelEx7";
            this.LabelEx7.Size = new System.Drawing.Size(79, 25);
            this.LabelEx7.TabIndex = 14;
            this.LabelEx7.Text = "Status7";
            this.LabelEx7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LabelEx7.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx7.ToolTipIsBalloon = false;
            this.LabelEx7.ToolTipText = null;
            this.LabelEx7.ToolTipTitle = "";
            this.LabelEx7.TextChanged += LabelEx_TextChanged;
            // 
            // LabelEx8
            // 
            this.LabelEx8.AutoSize = true;
            this.LabelEx8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LabelEx8.Location = new System.Drawing.Point(637, 3);
            this.LabelEx8.Name = "LabelEx8";
            this.LabelEx8.Size = new System.Drawing.Size(79, 25);
            this.LabelEx8.TabIndex = 15;
            this.LabelEx8.Text = "Status8";
            this.LabelEx8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LabelEx8.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            this.LabelEx8.ToolTipIsBalloon = false;
            this.LabelEx8.ToolTipText = null;
            this.LabelEx8.ToolTipTitle = "";
            this.LabelEx8.TextChanged += LabelEx_TextChanged;
            // 
            // StatusBarEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TLPanel);
            this.DoubleBuffered = true;
            this.Name = "StatusBarEx";
            this.Size = new System.Drawing.Size(824, 31);
            this.Load += new System.EventHandler(this.StatusBarEx_Load);
            this.SizeChanged += new System.EventHandler(this.StatusBarEx_SizeChanged);
            this.Resize += new System.EventHandler(this.StatusBarEx_Resize);
            this.TLPanel.ResumeLayout(false);
            this.TLPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TLPanel;
        private System.Windows.Forms.Timer TimerClock;
        private LabelEx.LabelEx LabelEx1;
        private LabelEx.LabelEx LabelEx2;
        private LabelEx.LabelEx LabelEx3;
        private LabelEx.LabelEx LabelEx4;
        private LabelEx.LabelEx LabelEx5;
        private LabelEx.LabelEx LabelEx6;
        private LabelEx.LabelEx LabelEx7;
        private LabelEx.LabelEx LabelEx8;
    }
}
