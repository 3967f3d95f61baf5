using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Spotters.Controls.OptionsPopup
{
    /// <summary>
    /// Interaction logic for UCDisplay.xaml
    /// </summary>
    public partial class UCDisplay : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the toggle and checkbox bind through the DataContext.
        /// </summary>
        public UCDisplay()
        {
            InitializeComponent();
        }
    }
}
