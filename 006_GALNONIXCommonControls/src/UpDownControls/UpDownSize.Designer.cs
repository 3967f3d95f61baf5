namespace GALNONIX.CommonControls.UpDownControls
{
	partial class UpDownSize
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._labelTitle = new System.Windows.Forms.Label();
			this._updWidth = new System.Windows.Forms.NumericUpDown();
			this._labelHeight = new System.Windows.Forms.Label();
			this._labelWidth = new System.Windows.Forms.Label();
			this._updHeight = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._updWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._updHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._labelTitle, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._updWidth, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._labelHeight, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this._labelWidth, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this._updHeight, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(177, 113);
			this.tableLayoutPanel1.TabIndex = 113;
			// 
			// _labelTitle
			// 
			this._labelTitle.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this._labelTitle, 2);
			this._labelTitle.Location = new System.Drawing.Point(0, 0);
			this._labelTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this._labelTitle.Name = "_labelTitle";
			this._labelTitle.Size = new System.Drawing.Size(51, 25);
			this._labelTitle.TabIndex = 110;
			this._labelTitle.Text = "Size";
			// 
			// _updWidth
			// 
			this._updWidth.AutoSize = true;
			this._updWidth.Dock = System.Windows.Forms.DockStyle.Fill;
			this._updWidth.Location = new System.Drawing.Point(6, 33);
			this._updWidth.Margin = new System.Windows.Forms.Padding(6);
			this._updWidth.Name = "_updWidth";
			this._updWidth.Size = new System.Drawing.Size(73, 29);
			this._updWidth.TabIndex = 102;
			this._updWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._updWidth.ValueChanged += new System.EventHandler(this.UpdWidth_ValueChanged);
			// 
			// _labelHeight
			// 
			this._labelHeight.AutoSize = true;
			this._labelHeight.Dock = System.Windows.Forms.DockStyle.Fill;
			this._labelHeight.Location = new System.Drawing.Point(85, 68);
			this._labelHeight.Margin = new System.Windows.Forms.Padding(0);
			this._labelHeight.Name = "_labelHeight";
			this._labelHeight.Size = new System.Drawing.Size(92, 41);
			this._labelHeight.TabIndex = 107;
			this._labelHeight.Text = "Height";
			this._labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelWidth
			// 
			this._labelWidth.AutoSize = true;
			this._labelWidth.Dock = System.Windows.Forms.DockStyle.Fill;
			this._labelWidth.Location = new System.Drawing.Point(85, 27);
			this._labelWidth.Margin = new System.Windows.Forms.Padding(0);
			this._labelWidth.Name = "_labelWidth";
			this._labelWidth.Size = new System.Drawing.Size(92, 41);
			this._labelWidth.TabIndex = 103;
			this._labelWidth.Text = "Width";
			this._labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _updHeight
			// 
			this._updHeight.AutoSize = true;
			this._updHeight.Dock = System.Windows.Forms.DockStyle.Fill;
			this._updHeight.Location = new System.Drawing.Point(6, 74);
			this._updHeight.Margin = new System.Windows.Forms.Padding(6);
			this._updHeight.Name = "_updHeight";
			this._updHeight.Size = new System.Drawing.Size(73, 29);
			this._updHeight.TabIndex = 106;
			this._updHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._updHeight.ValueChanged += new System.EventHandler(this.UpdHeight_ValueChanged);
			// 
			// UpDownSize
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "UpDownSize";
			this.Size = new System.Drawing.Size(177, 113);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._updWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._updHeight)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label _labelTitle;
		private System.Windows.Forms.NumericUpDown _updWidth;
		private System.Windows.Forms.Label _labelHeight;
		private System.Windows.Forms.Label _labelWidth;
		private System.Windows.Forms.NumericUpDown _updHeight;
	}
}
