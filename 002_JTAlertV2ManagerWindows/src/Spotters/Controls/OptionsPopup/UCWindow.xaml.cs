using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Spotters.Controls.OptionsPopup
{
    /// <summary>
    /// Interaction logic for UCWindow.xaml
    /// </summary>
    public partial class UCWindow : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the button runs the inherited LayoutSaveCommand.
        /// </summary>
        public UCWindow()
        {
            InitializeComponent();
        }
    }
}
