/*
 * An empty user control that only sets font-based scaling and a 469 by 369 default size; it has no
 * child controls or behaviour.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.HelpAbout {
    public class HelpAboutFull : UserControl {
        private IContainer components = null;

        public HelpAboutFull() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "HelpAboutFull";
            Size = new Size(469, 369);
            ResumeLayout(false);
        }
    }
}
