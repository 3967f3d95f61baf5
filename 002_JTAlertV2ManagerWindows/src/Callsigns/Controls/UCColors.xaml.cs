using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Controls
{
    /// <summary>
    /// Interaction logic for UCColors.xaml
    /// </summary>
    public partial class UCColors : UserControl
    {
        public UCColors()
        {
            // Builds the layout from UCColors.xaml; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
