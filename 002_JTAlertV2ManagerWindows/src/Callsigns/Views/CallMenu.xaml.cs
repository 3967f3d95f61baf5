using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Views;
/// <summary>
/// Interaction logic for CallMenu.xaml
/// </summary>
public partial class CallMenu : UserControl
{
    /// <summary>
    /// Builds the call menu control from its markup.
    /// </summary>
    public CallMenu()
    {
        InitializeComponent();
    }
}
