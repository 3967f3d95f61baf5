using System.ComponentModel;

namespace GALNONIX.CommonControls.FontSelector
{
    partial class FontSelector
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
            this.CboName = new System.Windows.Forms.ComboBox();
            this.LblText = new System.Windows.Forms.Label();
            this.CboSize = new System.Windows.Forms.ComboBox();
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
            this.TlpControls.Controls.Add(this.CboName, 0, 1);
            this.TlpControls.Controls.Add(this.LblText, 0, 0);
            this.TlpControls.Controls.Add(this.CboSize, 1, 1);
            this.TlpControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpControls.Location = new System.Drawing.Point(0, 0);
            this.TlpControls.Name = "TlpControls";
            this.TlpControls.RowCount = 2;
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpControls.Size = new System.Drawing.Size(413, 68);
            this.TlpControls.TabIndex = 0;
            // 
            // CboName
            // 
            this.CboName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboName.Font = new System.Drawing.Font("Segoe UI", 9.857143F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CboName.FormattingEnabled = true;
            this.CboName.Location = new System.Drawing.Point(0, 29);
            this.CboName.Margin = new System.Windows.Forms.Padding(0);
            this.CboName.Name = "CboName";
            this.CboName.Size = new System.Drawing.Size(328, 39);
            this.CboName.TabIndex = 93;
            this.CboName.SelectionChangeCommitted += new System.EventHandler(this.CboName_SelectionChangeCommitted);
            // 
            // LblText
            // 
            this.LblText.AutoSize = true;
            this.TlpControls.SetColumnSpan(this.LblText, 2);
            this.LblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblText.Location = new System.Drawing.Point(0, 0);
            this.LblText.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.LblText.Name = "LblText";
            this.LblText.Size = new System.Drawing.Size(413, 25);
            this.LblText.TabIndex = 2;
            this.LblText.Text = "Text";
            this.LblText.UseMnemonic = false;
            this.LblText.Layout += new System.Windows.Forms.LayoutEventHandler(this.LblText_Layout);
            // 
            // CboSize
            // 
            this.CboSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboSize.Font = new System.Drawing.Font("Segoe UI", 9.857143F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CboSize.FormattingEnabled = true;
            this.CboSize.Location = new System.Drawing.Point(338, 29);
            this.CboSize.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.CboSize.Name = "CboSize";
            this.CboSize.Size = new System.Drawing.Size(75, 39);
            this.CboSize.TabIndex = 94;
            this.CboSize.SelectionChangeCommitted += new System.EventHandler(this.CboSize_SelectionChangeCommitted);
            // 
            // FontSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.TlpControls);
            this.Name = "FontSelector";
            this.Size = new System.Drawing.Size(413, 68);
            this.FontChanged += new System.EventHandler(this.FontSelector_FontChanged);
            this.TlpControls.ResumeLayout(false);
            this.TlpControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel TlpControls;
        private System.Windows.Forms.Label LblText;
        private System.Windows.Forms.ComboBox CboName;
        private System.Windows.Forms.ComboBox CboSize;
    }
}
