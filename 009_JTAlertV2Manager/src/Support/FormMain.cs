namespace JTAlertV2.Manager.Support
{
    using System;
    using System.Windows.Forms;

    public partial class FormMain : Form
    {
        private readonly ContactArgs args;

        /// <summary>
        /// args is only kept here. The fields are filled in Load, so args must be non-null before
        /// the form is shown.
        /// </summary>
        public FormMain(ContactArgs args)
        {
            InitializeComponent();
            this.args = args;
        }

        /// <summary>
        /// Only callsign, name, email and the CC flag are shown. The file and folder lists are not
        /// put on the form.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            this.TxtCallsign.Text = this.args.Callsign;
            this.TxtName.Text = this.args.Name;
            this.TxtEmail.Text = this.args.Email;
            this.ChkCC.Checked = this.args.CC;
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void MnuFileAttach_Click(object sender, EventArgs e)
        {
        }

        private void MnuFileCapture_Click(object sender, EventArgs e)
        {
        }

        private void MnuFileClose_Click(object sender, EventArgs e)
        {
        }

        private void MnuHelp_Click(object sender, EventArgs e)
        {
        }
    }
}
