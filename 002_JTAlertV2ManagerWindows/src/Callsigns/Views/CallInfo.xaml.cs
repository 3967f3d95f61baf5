using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Views;
/// <summary>
/// Interaction logic for CallInfo.xaml
/// </summary>
public partial class CallInfo : UserControl
{
    /// <summary>
    /// Builds the call info control from its markup.
    /// </summary>
    public CallInfo()
    {
        InitializeComponent();
    }
}
