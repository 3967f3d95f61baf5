using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.AdifImport
{
    /// <summary>
    /// Kept between runs in the program's config file.
    /// </summary>
    public partial class Config : ObservableObject
    {
        [ObservableProperty] private bool _isResultsVisible;
    }
}
