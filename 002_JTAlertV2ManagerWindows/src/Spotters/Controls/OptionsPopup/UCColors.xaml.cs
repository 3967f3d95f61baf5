using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Spotters.Controls.OptionsPopup
{
    /// <summary>
    /// Interaction logic for UCColors.xaml
    /// </summary>
    public partial class UCColors : UserControl
    {
        /// <summary>
        /// Only loads the XAML; pickers bind two-way to Config.Color.
        /// </summary>
        public UCColors()
        {
            InitializeComponent();
        }
    }
}
