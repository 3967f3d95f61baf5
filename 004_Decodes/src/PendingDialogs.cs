using System.Windows.Forms;

using GALNONIX.Common;

namespace Decodes
{
    // Bare forms for the seven dialogs that FormMain.FormsManagement.cs opens and that are not
    // written yet (issue 8): each opens as an empty window. Each class goes
    // from here when its real form is written.

    public class FormSettingsDialog : Form, IChildForm
    {
        public object Args { get; set; }
    }

    public class FormMaintenanceDialog : Form, IChildForm
    {
        public object Args { get; set; }
    }

    public class FormBackupDialog : Form, IChildForm
    {
        public object Args { get; set; }
    }

    public class FormCallsignData : Form, IChildForm
    {
        public object Args { get; set; }
    }

    public class FormColumnsDialog : Form, IChildForm
    {
        public object Args { get; set; }
    }

    public class FormUdpClient : Form, IChildForm
    {
        public object Args { get; set; }
    }

    public class FormManageFiles : Form, IChildForm
    {
        public object Args { get; set; }
    }
}
