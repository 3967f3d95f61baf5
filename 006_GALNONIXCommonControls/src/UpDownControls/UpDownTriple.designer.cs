namespace GALNONIX.CommonControls.UpDownControls
{
    partial class UpDownTriple
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._labelTitle = new System.Windows.Forms.Label();
            this._upd1 = new System.Windows.Forms.NumericUpDown();
            this._label3 = new System.Windows.Forms.Label();
            this._label2 = new System.Windows.Forms.Label();
            this._label1 = new System.Windows.Forms.Label();
            this._upd2 = new System.Windows.Forms.NumericUpDown();
            this._upd3 = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._upd1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._upd2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._upd3)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._labelTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._upd1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._label3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._label2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._label1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._upd2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._upd3, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(178, 157);
            this.tableLayoutPanel1.TabIndex = 112;
            // 
            // _labelTitle
            // 
            this._labelTitle.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._labelTitle, 2);
            this._labelTitle.Location = new System.Drawing.Point(0, 0);
            this._labelTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this._labelTitle.Name = "_labelTitle";
            this._labelTitle.Size = new System.Drawing.Size(49, 25);
            this._labelTitle.TabIndex = 110;
            this._labelTitle.Text = "Title";
            // 
            // _upd1
            // 
            this._upd1.AutoSize = true;
            this._upd1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._upd1.Location = new System.Drawing.Point(6, 33);
            this._upd1.Margin = new System.Windows.Forms.Padding(6);
            this._upd1.Name = "_upd1";
            this._upd1.Size = new System.Drawing.Size(73, 29);
            this._upd1.TabIndex = 102;
            this._upd1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._upd1.ValueChanged += new System.EventHandler(this.Upd1_ValueChanged);
            // 
            // _label3
            // 
            this._label3.AutoSize = true;
            this._label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._label3.Location = new System.Drawing.Point(85, 109);
            this._label3.Margin = new System.Windows.Forms.Padding(0);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(93, 41);
            this._label3.TabIndex = 105;
            this._label3.Text = "#3";
            this._label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _label2
            // 
            this._label2.AutoSize = true;
            this._label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._label2.Location = new System.Drawing.Point(85, 68);
            this._label2.Margin = new System.Windows.Forms.Padding(0);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(93, 41);
            this._label2.TabIndex = 107;
            this._label2.Text = "#2";
            this._label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _label1
            // 
            this._label1.AutoSize = true;
            this._label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._label1.Location = new System.Drawing.Point(85, 27);
            this._label1.Margin = new System.Windows.Forms.Padding(0);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(93, 41);
            this._label1.TabIndex = 103;
            this._label1.Text = "#1";
            this._label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _upd2
            // 
            this._upd2.AutoSize = true;
            this._upd2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._upd2.Location = new System.Drawing.Point(6, 74);
            this._upd2.Margin = new System.Windows.Forms.Padding(6);
            this._upd2.Name = "_upd2";
            this._upd2.Size = new System.Drawing.Size(73, 29);
            this._upd2.TabIndex = 106;
            this._upd2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._upd2.ValueChanged += new System.EventHandler(this.Upd2_ValueChanged);
            // 
            // _upd3
            // 
            this._upd3.AutoSize = true;
            this._upd3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._upd3.Location = new System.Drawing.Point(6, 115);
            this._upd3.Margin = new System.Windows.Forms.Padding(6);
            this._upd3.Name = "_upd3";
            this._upd3.Size = new System.Drawing.Size(73, 29);
            this._upd3.TabIndex = 104;
            this._upd3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._upd3.ValueChanged += new System.EventHandler(this.Upd3_ValueChanged);
            // 
            // UpDownTriple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UpDownTriple";
            this.Size = new System.Drawing.Size(178, 157);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._upd1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._upd2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._upd3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _labelTitle;
        private System.Windows.Forms.NumericUpDown _upd1;
        private System.Windows.Forms.Label _label3;
        private System.Windows.Forms.Label _label2;
        private System.Windows.Forms.Label _label1;
        private System.Windows.Forms.NumericUpDown _upd2;
        private System.Windows.Forms.NumericUpDown _upd3;
    }
}
