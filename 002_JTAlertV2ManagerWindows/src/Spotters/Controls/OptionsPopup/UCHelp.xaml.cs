using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Spotters.Controls.OptionsPopup
{
    /// <summary>
    /// Interaction logic for UCHelp.xaml
    /// </summary>
    public partial class UCHelp : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the button runs the inherited OpenHelpCommand.
        /// </summary>
        public UCHelp()
        {
            InitializeComponent();
        }
    }
}
