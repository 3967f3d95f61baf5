using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Spotters.Controls.OptionsPopup
{
    /// <summary>
    /// Interaction logic for UCData.xaml
    /// </summary>
    public partial class UCData : UserControl
    {
        /// <summary>
        /// Only loads the XAML; period and key bind through the DataContext.
        /// </summary>
        public UCData()
        {
            InitializeComponent();
        }
    }
}
