using System.Windows;
using CommunityToolkit.Mvvm.Input;

namespace JTAlertV2.Manager.Windows.Callsigns.ControlsMainWindow;

/// <summary>
/// Derives from DependencyObject so SettingsVisible can be a dependency property. Like any
/// DependencyObject, it must be accessed on its creating thread.
/// </summary>
public class PanelHeaderVM : DependencyObject
{
    /// <summary>
    /// Flag for whether the Settings component is currently visible or not
    /// </summary>
    public static readonly DependencyProperty SettingsVisibleProperty = DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(PanelHeaderVM), new PropertyMetadata(false));

    public PanelHeaderVM()
    {
        ShowPanelSettingsCommand = new RelayCommand(OnShowPanelSettings);
    }

    private void OnShowPanelSettings()
    {
        // Each execution flips the flag, so one command both opens and closes the settings.
        SettingsVisible = !SettingsVisible;
    }

    /// <summary>
    /// Command that toggles the SettingsVisible property
    /// </summary>
    public RelayCommand ShowPanelSettingsCommand { get; }

    /// <summary>
    /// Exposes Settings Visibility Property
    /// </summary>
    public bool SettingsVisible
    {
        get => (bool)GetValue(SettingsVisibleProperty);
        set => SetValue(SettingsVisibleProperty, value);
    }
}
