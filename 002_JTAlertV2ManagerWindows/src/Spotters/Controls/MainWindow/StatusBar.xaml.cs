using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Spotters.Controls.MainWindow
{
    /// <summary>
    /// Interaction logic for StatusBar.xaml
    /// </summary>
    public partial class StatusBar : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the icon converts SpottersInfo.DownloadStatus.
        /// </summary>
        public StatusBar()
        {
            InitializeComponent();
        }
    }
}
