namespace GALNONIX.CommonControls.FormAboutSimple
{
    partial class HelpAboutSimple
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
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            LblDbVersion = new System.Windows.Forms.Label();
            LblDescription = new System.Windows.Forms.Label();
            LabelDescription = new System.Windows.Forms.Label();
            LblBuildDate = new System.Windows.Forms.Label();
            LblBuild = new System.Windows.Forms.Label();
            LblVersion = new System.Windows.Forms.Label();
            LblProductName = new System.Windows.Forms.Label();
            LabelProductName = new System.Windows.Forms.Label();
            LabelVersion = new System.Windows.Forms.Label();
            LabelBuild = new System.Windows.Forms.Label();
            LabelBuildDate = new System.Windows.Forms.Label();
            LabelFramework = new System.Windows.Forms.Label();
            LabelCopyright = new System.Windows.Forms.Label();
            LblFramework = new System.Windows.Forms.Label();
            LblCopyright = new System.Windows.Forms.Label();
            LabelDbVersion = new System.Windows.Forms.Label();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            tableLayoutPanel1.Controls.Add(LblDbVersion, 1, 4);
            tableLayoutPanel1.Controls.Add(LblDescription, 1, 7);
            tableLayoutPanel1.Controls.Add(LabelDescription, 0, 7);
            tableLayoutPanel1.Controls.Add(LblBuildDate, 1, 3);
            tableLayoutPanel1.Controls.Add(LblBuild, 1, 2);
            tableLayoutPanel1.Controls.Add(LblVersion, 1, 1);
            tableLayoutPanel1.Controls.Add(LblProductName, 1, 0);
            tableLayoutPanel1.Controls.Add(LabelProductName, 0, 0);
            tableLayoutPanel1.Controls.Add(LabelVersion, 0, 1);
            tableLayoutPanel1.Controls.Add(LabelBuild, 0, 2);
            tableLayoutPanel1.Controls.Add(LabelBuildDate, 0, 3);
            tableLayoutPanel1.Controls.Add(LabelFramework, 0, 5);
            tableLayoutPanel1.Controls.Add(LabelCopyright, 0, 6);
            tableLayoutPanel1.Controls.Add(LblFramework, 1, 5);
            tableLayoutPanel1.Controls.Add(LblCopyright, 1, 6);
            tableLayoutPanel1.Controls.Add(LabelDbVersion, 0, 4);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(18, 37);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(6);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 8;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(542, 318);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // LblDbVersion
            // 
            LblDbVersion.AutoSize = true;
            LblDbVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            LblDbVersion.Location = new System.Drawing.Point(220, 136);
            LblDbVersion.Margin = new System.Windows.Forms.Padding(4);
            LblDbVersion.Name = "LblDbVersion";
            LblDbVersion.Size = new System.Drawing.Size(318, 25);
            LblDbVersion.TabIndex = 15;
            // 
            // LblDescription
            // 
            LblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            LblDescription.Location = new System.Drawing.Point(220, 235);
            LblDescription.Margin = new System.Windows.Forms.Padding(4);
            LblDescription.Name = "LblDescription";
            LblDescription.Size = new System.Drawing.Size(318, 79);
            LblDescription.TabIndex = 13;
            // 
            // LabelDescription
            // 
            LabelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelDescription.Location = new System.Drawing.Point(4, 235);
            LabelDescription.Margin = new System.Windows.Forms.Padding(4);
            LabelDescription.Name = "LabelDescription";
            LabelDescription.Size = new System.Drawing.Size(208, 79);
            LabelDescription.TabIndex = 12;
            LabelDescription.Text = "Description";
            LabelDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblBuildDate
            // 
            LblBuildDate.AutoSize = true;
            LblBuildDate.Dock = System.Windows.Forms.DockStyle.Fill;
            LblBuildDate.Location = new System.Drawing.Point(220, 103);
            LblBuildDate.Margin = new System.Windows.Forms.Padding(4);
            LblBuildDate.Name = "LblBuildDate";
            LblBuildDate.Size = new System.Drawing.Size(318, 25);
            LblBuildDate.TabIndex = 8;
            // 
            // LblBuild
            // 
            LblBuild.AutoSize = true;
            LblBuild.Dock = System.Windows.Forms.DockStyle.Fill;
            LblBuild.Location = new System.Drawing.Point(220, 70);
            LblBuild.Margin = new System.Windows.Forms.Padding(4);
            LblBuild.Name = "LblBuild";
            LblBuild.Size = new System.Drawing.Size(318, 25);
            LblBuild.TabIndex = 7;
            // 
            // LblVersion
            // 
            LblVersion.AutoSize = true;
            LblVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            LblVersion.Location = new System.Drawing.Point(220, 37);
            LblVersion.Margin = new System.Windows.Forms.Padding(4);
            LblVersion.Name = "LblVersion";
            LblVersion.Size = new System.Drawing.Size(318, 25);
            LblVersion.TabIndex = 6;
            // 
            // LblProductName
            // 
            LblProductName.AutoSize = true;
            LblProductName.Dock = System.Windows.Forms.DockStyle.Fill;
            LblProductName.Location = new System.Drawing.Point(220, 4);
            LblProductName.Margin = new System.Windows.Forms.Padding(4);
            LblProductName.Name = "LblProductName";
            LblProductName.Size = new System.Drawing.Size(318, 25);
            LblProductName.TabIndex = 5;
            // 
            // LabelProductName
            // 
            LabelProductName.AutoSize = true;
            LabelProductName.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelProductName.Location = new System.Drawing.Point(4, 4);
            LabelProductName.Margin = new System.Windows.Forms.Padding(4);
            LabelProductName.Name = "LabelProductName";
            LabelProductName.Size = new System.Drawing.Size(208, 25);
            LabelProductName.TabIndex = 0;
            LabelProductName.Text = "Product Name";
            LabelProductName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelVersion
            // 
            LabelVersion.AutoSize = true;
            LabelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelVersion.Location = new System.Drawing.Point(4, 37);
            LabelVersion.Margin = new System.Windows.Forms.Padding(4);
            LabelVersion.Name = "LabelVersion";
            LabelVersion.Size = new System.Drawing.Size(208, 25);
            LabelVersion.TabIndex = 1;
            LabelVersion.Text = "Version";
            LabelVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelBuild
            // 
            LabelBuild.AutoSize = true;
            LabelBuild.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelBuild.Location = new System.Drawing.Point(4, 70);
            LabelBuild.Margin = new System.Windows.Forms.Padding(4);
            LabelBuild.Name = "LabelBuild";
            LabelBuild.Size = new System.Drawing.Size(208, 25);
            LabelBuild.TabIndex = 2;
            LabelBuild.Text = "Build";
            LabelBuild.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelBuildDate
            // 
            LabelBuildDate.AutoSize = true;
            LabelBuildDate.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelBuildDate.Location = new System.Drawing.Point(4, 103);
            LabelBuildDate.Margin = new System.Windows.Forms.Padding(4);
            LabelBuildDate.Name = "LabelBuildDate";
            LabelBuildDate.Size = new System.Drawing.Size(208, 25);
            LabelBuildDate.TabIndex = 3;
            LabelBuildDate.Text = "Build Date";
            LabelBuildDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelFramework
            // 
            LabelFramework.AutoSize = true;
            LabelFramework.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelFramework.Location = new System.Drawing.Point(4, 169);
            LabelFramework.Margin = new System.Windows.Forms.Padding(4);
            LabelFramework.Name = "LabelFramework";
            LabelFramework.Size = new System.Drawing.Size(208, 25);
            LabelFramework.TabIndex = 11;
            LabelFramework.Text = "Target Framework";
            LabelFramework.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelCopyright
            // 
            LabelCopyright.AutoSize = true;
            LabelCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelCopyright.Location = new System.Drawing.Point(4, 202);
            LabelCopyright.Margin = new System.Windows.Forms.Padding(4);
            LabelCopyright.Name = "LabelCopyright";
            LabelCopyright.Size = new System.Drawing.Size(208, 25);
            LabelCopyright.TabIndex = 4;
            LabelCopyright.Text = "Copyright";
            LabelCopyright.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblFramework
            // 
            LblFramework.AutoSize = true;
            LblFramework.Dock = System.Windows.Forms.DockStyle.Fill;
            LblFramework.Location = new System.Drawing.Point(220, 169);
            LblFramework.Margin = new System.Windows.Forms.Padding(4);
            LblFramework.Name = "LblFramework";
            LblFramework.Size = new System.Drawing.Size(318, 25);
            LblFramework.TabIndex = 10;
            // 
            // LblCopyright
            // 
            LblCopyright.AutoSize = true;
            LblCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
            LblCopyright.Location = new System.Drawing.Point(220, 202);
            LblCopyright.Margin = new System.Windows.Forms.Padding(4);
            LblCopyright.Name = "LblCopyright";
            LblCopyright.Size = new System.Drawing.Size(318, 25);
            LblCopyright.TabIndex = 9;
            // 
            // LabelDbVersion
            // 
            LabelDbVersion.AutoSize = true;
            LabelDbVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            LabelDbVersion.Location = new System.Drawing.Point(4, 136);
            LabelDbVersion.Margin = new System.Windows.Forms.Padding(4);
            LabelDbVersion.Name = "LabelDbVersion";
            LabelDbVersion.Size = new System.Drawing.Size(208, 25);
            LabelDbVersion.TabIndex = 14;
            LabelDbVersion.Text = "Database Version";
            LabelDbVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // HelpAboutSimple
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Margin = new System.Windows.Forms.Padding(6);
            Name = "HelpAboutSimple";
            Padding = new System.Windows.Forms.Padding(18, 37, 18, 18);
            Size = new System.Drawing.Size(578, 373);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label LblCopyright;
        private System.Windows.Forms.Label LblBuildDate;
        private System.Windows.Forms.Label LblBuild;
        private System.Windows.Forms.Label LblVersion;
        private System.Windows.Forms.Label LblProductName;
        private System.Windows.Forms.Label LabelProductName;
        private System.Windows.Forms.Label LabelVersion;
        private System.Windows.Forms.Label LabelBuild;
        private System.Windows.Forms.Label LabelBuildDate;
        private System.Windows.Forms.Label LabelCopyright;
        private System.Windows.Forms.Label LblFramework;
        private System.Windows.Forms.Label LabelFramework;
        private System.Windows.Forms.Label LblDescription;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Label LblDbVersion;
        private System.Windows.Forms.Label LabelDbVersion;
    }
}
