/*
 * A plain Form whose only setup is the designer's size and title.
 */
namespace JTAlertV2.Manager.Support {
    using System.Windows.Forms;

    public partial class FormProgress : Form {
        public FormProgress() {
            InitializeComponent();
        }
    }
}
