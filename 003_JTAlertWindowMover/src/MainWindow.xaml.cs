/*
 * The main window picks dark or light colors from the system theme before its XAML is loaded. Once
 * the native handle exists, it applies dark mode to the window frame. It switches frame colors as
 * the window gains or loses activation.
 */
using System.Windows;
using System.Windows.Interop;

namespace JTAlert.WindowMover;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    readonly bool isAllowDarkTheme;
    private nint hWnd;
    public MainWindow()
    {
        isAllowDarkTheme = GALNONIX.Common.Resources.ThemeHelper.ThemeRequired() == GALNONIX.Common.Resources.ThemeType.Dark;
        GALNONIX.Common.Resources.ThemeHelper.SetThemeColors(isAllowDarkTheme);

        InitializeComponent();
        DataContext = new MainWindowVM();
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);
        // The handle is first available here. The activation handlers below use this stored value.
        hWnd = new WindowInteropHelper(this).EnsureHandle();

        GALNONIX.Common.Resources.OS.Theme.UseImmersiveDarkMode(hWnd, isAllowDarkTheme);
    }

    private void This_Activated(object sender, EventArgs e) => GALNONIX.Common.Resources.OS.Theme.SetActiveColors(hWnd);

    private void This_Deactivated(object sender, EventArgs e) => GALNONIX.Common.Resources.OS.Theme.SetInactiveColors(hWnd);
}
