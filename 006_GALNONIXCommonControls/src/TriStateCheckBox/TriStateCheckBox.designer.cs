namespace GALNONIX.CommonControls.TriStateCheckBox
{
    partial class TriStateCheckBox
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.TlpControls = new System.Windows.Forms.TableLayoutPanel();
            this.Label = new GALNONIX.CommonControls.LabelWithHtmlColor.LabelWithHtmlColor();
            this.CheckBox = new System.Windows.Forms.CheckBox();
            this.TlpControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // TlpControls
            // 
            this.TlpControls.AutoSize = true;
            this.TlpControls.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TlpControls.ColumnCount = 2;
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpControls.Controls.Add(this.Label, 0, 0);
            this.TlpControls.Controls.Add(this.CheckBox, 0, 0);
            this.TlpControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpControls.Location = new System.Drawing.Point(0, 0);
            this.TlpControls.Margin = new System.Windows.Forms.Padding(0);
            this.TlpControls.Name = "TlpControls";
            this.TlpControls.RowCount = 1;
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.Size = new System.Drawing.Size(105, 43);
            this.TlpControls.TabIndex = 0;
            // 
            // Label
            // 
            this.Label.AutoSize = true;
            this.Label.BackColor = System.Drawing.SystemColors.Control;
            this.Label.BackColorHtml = "buttonface";
            this.Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label.ForeColorHtml = "buttontext";
            this.Label.Location = new System.Drawing.Point(32, 4);
            this.Label.Margin = new System.Windows.Forms.Padding(4);
            this.Label.Name = "Label";
            this.Label.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.Label.Size = new System.Drawing.Size(69, 35);
            this.Label.TabIndex = 27;
            this.Label.Text = "Text";
            this.Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Label.Click += new System.EventHandler(this.Label_Click);
            // 
            // CheckBox
            // 
            this.CheckBox.AutoSize = true;
            this.CheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckBox.Location = new System.Drawing.Point(3, 3);
            this.CheckBox.Name = "CheckBox";
            this.CheckBox.Size = new System.Drawing.Size(22, 37);
            this.CheckBox.TabIndex = 25;
            this.CheckBox.ThreeState = true;
            this.CheckBox.UseVisualStyleBackColor = true;
            this.CheckBox.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            this.CheckBox.CheckStateChanged += new System.EventHandler(this.CheckBox_CheckStateChanged);
            // 
            // TriStateCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.TlpControls);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TriStateCheckBox";
            this.Size = new System.Drawing.Size(105, 43);
            this.TlpControls.ResumeLayout(false);
            this.TlpControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TlpControls;
        private System.Windows.Forms.CheckBox CheckBox;
        private LabelWithHtmlColor.LabelWithHtmlColor Label;

        private System.Windows.Forms.CheckState checkState = System.Windows.Forms.CheckState.Unchecked;
        private string foreColorHtml = System.Drawing.ColorTranslator.ToHtml(System.Drawing.SystemColors.ControlText);
        private string backColorHtml = System.Drawing.ColorTranslator.ToHtml(System.Drawing.SystemColors.Control);
        private bool isChecked = false;
        private bool threeState = true;
    }
}
