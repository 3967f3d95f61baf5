/*
 * Code-behind for the options popup, which only loads its XAML-defined content in the constructor.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Spotters.Controls.OptionsPopup
{
    /// <summary>
    /// Interaction logic for OptionsPopup.xaml
    /// </summary>
    public partial class OptionsPopup : UserControl
    {
        public OptionsPopup()
        {
            InitializeComponent();
        }
    }
}
