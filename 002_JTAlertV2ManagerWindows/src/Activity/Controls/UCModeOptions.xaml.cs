using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Activity.Controls;

public partial class UCModeOptions : UserControl
{
    public UCModeOptions()
    {
        // Loads the XAML; until then the CboContFilter field is null.
        InitializeComponent();
    }

    // A new continent is sent through the same debounced filter command as the mode check boxes.
    private void CboContFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        => (DataContext as ActivityWindowVM)?.FilterChangeCommand.Execute(null);
}
