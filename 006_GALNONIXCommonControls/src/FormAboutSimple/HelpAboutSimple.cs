using System.Windows.Forms;

namespace GALNONIX.CommonControls.FormAboutSimple
{
    public partial class HelpAboutSimple : UserControl
    {
        public HelpAboutSimple()
        {
            InitializeComponent();
        }

        public string Value_ProductName
        {
            get => LblProductName.Text;
            set => LblProductName.Text = value;
        }

        public string Value_Version
        {
            get => LblVersion.Text;
            set => LblVersion.Text = value;
        }

        public string Value_Build
        {
            get => LblBuild.Text;
            set => LblBuild.Text = value;
        }

        public string Value_BuildDate
        {
            get => LblBuildDate.Text;
            set => LblBuildDate.Text = value;
        }

        public string Value_Copyright
        {
            get => LblCopyright.Text;
            set => LblCopyright.Text = value;
        }

        /// <summary>
        /// Its label fills the last row, which takes the height left over and is not auto-sized, so
        /// long text wraps inside it.
        /// </summary>
        public string Value_Description
        {
            get => LblDescription.Text;
            set => LblDescription.Text = value;
        }

        public string Value_Framework
        {
            get => LblFramework.Text;
            set => LblFramework.Text = value;
        }

        /// <summary>
        /// Its row sits between build date and target framework.
        /// </summary>
        public string Value_DbVersion
        {
            get => LblDbVersion.Text;
            set => LblDbVersion.Text = value;
        }

        /// <summary>
        /// Captions start as the designer text, e.g. "Product Name", and are right-aligned at the
        /// top of their cell.
        /// </summary>
        public string Label_ProductName
        {
            get => LabelProductName.Text;
            set => LabelProductName.Text = value;
        }

        public string Label_Version
        {
            get => LabelVersion.Text;
            set => LabelVersion.Text = value;
        }

        public string Label_Build
        {
            get => LabelBuild.Text;
            set => LabelBuild.Text = value;
        }

        public string Label_BuildDate
        {
            get => LabelBuildDate.Text;
            set => LabelBuildDate.Text = value;
        }

        public string Label_Copyright
        {
            get => LabelCopyright.Text;
            set => LabelCopyright.Text = value;
        }

        public string Label_Description
        {
            get => LabelDescription.Text;
            set => LabelDescription.Text = value;
        }

        public string Label_Framework
        {
            get => LabelFramework.Text;
            set => LabelFramework.Text = value;
        }

        public string Label_DbVersion
        {
            get => LabelDbVersion.Text;
            set => LabelDbVersion.Text = value;
        }
    }
}
