/*
 * Shows an About dialog whose only content is a HelpAboutSimple control, filled from an About
 * object passed in through Args. The Load handler reads Args and closes the form when it is not an
 * About. Otherwise it hands the object to the write-only About property, which copies the title
 * and each value and label pair into the control. Args must be set before the form loads, because
 * only the Load handler reads it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALNONIX.Common;

namespace GALNONIX.CommonControls.FormAboutSimple {
    public class FormAboutSimple : Form, IChildForm {
        public HelpAboutSimple helpAboutSimple1;
        private IContainer components = null;

        public FormAboutSimple() {
            InitializeComponent();
        }

        private void FormAboutSimple_Load(object sender, EventArgs e) {
            // The "as" cast gives null both when Args is null and when it holds another type, so
            // both cases close the form.
            var about = Args as About;
            if (about == null) {
                Close();
                return;
            }

            About = about;
        }

        public object Args { get; set; }

        /// <summary>
        /// Write-only, and it reads value.Title at once, so assigning null throws
        /// NullReferenceException before any field is copied.
        /// </summary>
        public About About {
            set {
                // The title goes to the window caption. Every other field goes to the inner
                // control, values first and then labels.
                Text = value.Title;
                helpAboutSimple1.Value_ProductName = value.ValueProductName;
                helpAboutSimple1.Value_Version = value.ValueProductVersion;
                helpAboutSimple1.Value_Build = value.ValueBuildNumber;
                helpAboutSimple1.Value_BuildDate = value.ValueBuildDate;
                helpAboutSimple1.Value_Copyright = value.ValueCopyright;
                helpAboutSimple1.Value_Description = value.ValueDescription;
                helpAboutSimple1.Value_Framework = value.ValueFramework;
                helpAboutSimple1.Value_DbVersion = value.ValueDbVersion;

                helpAboutSimple1.Label_ProductName = value.LabelProductName;
                helpAboutSimple1.Label_Version = value.LabelProductVersion;
                helpAboutSimple1.Label_Build = value.LabelBuildNumber;
                helpAboutSimple1.Label_BuildDate = value.LabelBuildDate;
                helpAboutSimple1.Label_Copyright = value.LabelCopyright;
                helpAboutSimple1.Label_Description = value.LabelDescription;
                helpAboutSimple1.Label_Framework = value.LabelFramework;
                helpAboutSimple1.Label_DbVersion = value.LabelDbVersion;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            helpAboutSimple1 = new HelpAboutSimple();
            SuspendLayout();
            // 
            // helpAboutSimple1
            // 
            helpAboutSimple1.Value_Build = "";
            helpAboutSimple1.Value_BuildDate = "";
            helpAboutSimple1.Value_Copyright = "";
            helpAboutSimple1.Value_DbVersion = "";
            helpAboutSimple1.Value_Description = "";
            helpAboutSimple1.Dock = DockStyle.Fill;
            helpAboutSimple1.Value_Framework = "";
            helpAboutSimple1.Location = new Point(0, 0);
            helpAboutSimple1.Margin = new Padding(11);
            helpAboutSimple1.Name = "helpAboutSimple1";
            helpAboutSimple1.Padding = new Padding(18);
            helpAboutSimple1.Size = new Size(569, 340);
            helpAboutSimple1.TabIndex = 0;
            helpAboutSimple1.Value_Version = "";
            // 
            // FormAboutSimple
            // 
            AutoScaleDimensions = new SizeF(11F, 24F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(569, 340);
            Controls.Add(helpAboutSimple1);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Margin = new Padding(6);
            Name = "FormAboutSimple";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            Load += FormAboutSimple_Load;
            ResumeLayout(false);
        }
    }
}
