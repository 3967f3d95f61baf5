namespace GALNONIX.CommonControls.UpDownControls
{
    partial class UpDownPadding
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._labelTitle = new System.Windows.Forms.Label();
            this._labelBottom = new System.Windows.Forms.Label();
            this._updLeft = new System.Windows.Forms.NumericUpDown();
            this._labelRight = new System.Windows.Forms.Label();
            this._labelTop = new System.Windows.Forms.Label();
            this._updBottom = new System.Windows.Forms.NumericUpDown();
            this._labelLeft = new System.Windows.Forms.Label();
            this._updTop = new System.Windows.Forms.NumericUpDown();
            this._updRight = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._updLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._updBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._updTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._updRight)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._labelTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._labelBottom, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this._updLeft, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._labelRight, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._labelTop, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._updBottom, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._labelLeft, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._updTop, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._updRight, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(194, 199);
            this.tableLayoutPanel1.TabIndex = 112;
            // 
            // _labelTitle
            // 
            this._labelTitle.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._labelTitle, 2);
            this._labelTitle.Location = new System.Drawing.Point(0, 0);
            this._labelTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this._labelTitle.Name = "_labelTitle";
            this._labelTitle.Size = new System.Drawing.Size(84, 25);
            this._labelTitle.TabIndex = 110;
            this._labelTitle.Text = "Padding";
            // 
            // _labelBottom
            // 
            this._labelBottom.AutoSize = true;
            this._labelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelBottom.Location = new System.Drawing.Point(85, 150);
            this._labelBottom.Margin = new System.Windows.Forms.Padding(0);
            this._labelBottom.Name = "_labelBottom";
            this._labelBottom.Size = new System.Drawing.Size(109, 41);
            this._labelBottom.TabIndex = 109;
            this._labelBottom.Text = "Bottom";
            this._labelBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _updLeft
            // 
            this._updLeft.AutoSize = true;
            this._updLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this._updLeft.Location = new System.Drawing.Point(6, 33);
            this._updLeft.Margin = new System.Windows.Forms.Padding(6);
            this._updLeft.Name = "_updLeft";
            this._updLeft.Size = new System.Drawing.Size(73, 29);
            this._updLeft.TabIndex = 102;
            this._updLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._updLeft.ValueChanged += new System.EventHandler(this.UpdLeft_ValueChanged);
            // 
            // _labelRight
            // 
            this._labelRight.AutoSize = true;
            this._labelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelRight.Location = new System.Drawing.Point(85, 109);
            this._labelRight.Margin = new System.Windows.Forms.Padding(0);
            this._labelRight.Name = "_labelRight";
            this._labelRight.Size = new System.Drawing.Size(109, 41);
            this._labelRight.TabIndex = 105;
            this._labelRight.Text = "Right";
            this._labelRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelTop
            // 
            this._labelTop.AutoSize = true;
            this._labelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelTop.Location = new System.Drawing.Point(85, 68);
            this._labelTop.Margin = new System.Windows.Forms.Padding(0);
            this._labelTop.Name = "_labelTop";
            this._labelTop.Size = new System.Drawing.Size(109, 41);
            this._labelTop.TabIndex = 107;
            this._labelTop.Text = "Top";
            this._labelTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _updBottom
            // 
            this._updBottom.AutoSize = true;
            this._updBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this._updBottom.Location = new System.Drawing.Point(6, 156);
            this._updBottom.Margin = new System.Windows.Forms.Padding(6);
            this._updBottom.Name = "_updBottom";
            this._updBottom.Size = new System.Drawing.Size(73, 29);
            this._updBottom.TabIndex = 108;
            this._updBottom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._updBottom.ValueChanged += new System.EventHandler(this.UpdBottom_ValueChanged);
            // 
            // _labelLeft
            // 
            this._labelLeft.AutoSize = true;
            this._labelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelLeft.Location = new System.Drawing.Point(85, 27);
            this._labelLeft.Margin = new System.Windows.Forms.Padding(0);
            this._labelLeft.Name = "_labelLeft";
            this._labelLeft.Size = new System.Drawing.Size(109, 41);
            this._labelLeft.TabIndex = 103;
            this._labelLeft.Text = "Left";
            this._labelLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _updTop
            // 
            this._updTop.AutoSize = true;
            this._updTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this._updTop.Location = new System.Drawing.Point(6, 74);
            this._updTop.Margin = new System.Windows.Forms.Padding(6);
            this._updTop.Name = "_updTop";
            this._updTop.Size = new System.Drawing.Size(73, 29);
            this._updTop.TabIndex = 106;
            this._updTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._updTop.ValueChanged += new System.EventHandler(this.UpdTop_ValueChanged);
            // 
            // _updRight
            // 
            this._updRight.AutoSize = true;
            this._updRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this._updRight.Location = new System.Drawing.Point(6, 115);
            this._updRight.Margin = new System.Windows.Forms.Padding(6);
            this._updRight.Name = "_updRight";
            this._updRight.Size = new System.Drawing.Size(73, 29);
            this._updRight.TabIndex = 104;
            this._updRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._updRight.ValueChanged += new System.EventHandler(this.UpdRight_ValueChanged);
            // 
            // UpDownPadding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UpDownPadding";
            this.Size = new System.Drawing.Size(194, 199);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._updLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._updBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._updTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._updRight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _labelTitle;
        private System.Windows.Forms.Label _labelBottom;
        private System.Windows.Forms.NumericUpDown _updLeft;
        private System.Windows.Forms.Label _labelRight;
        private System.Windows.Forms.Label _labelTop;
        private System.Windows.Forms.NumericUpDown _updBottom;
        private System.Windows.Forms.Label _labelLeft;
        private System.Windows.Forms.NumericUpDown _updTop;
        private System.Windows.Forms.NumericUpDown _updRight;
    }
}
