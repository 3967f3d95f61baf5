/*
 * Keeps layout settings as observable properties and ties three CallsBandsState objects together,
 * so that a flag switched on in one is switched off in the other two. The constructor subscribes a
 * handler to each band object's PropertyChanged. Each handler reads the changed property by name
 * and, if it is true, writes false to the same-named property of the two siblings. Dispose removes
 * the three subscriptions.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Callsigns.Helpers;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class LayoutState : ObservableObject, IDisposable
{
    [ObservableProperty]
    private bool _IsAutoSave = true;

    public CallsBandsState Bands1 { get; set; } = new();

    public CallsBandsState Bands2 { get; set; } = new();

    public CallsBandsState Bands3 { get; set; } = new();

    [ObservableProperty]
    private string? _Dir;

    [ObservableProperty]
    private string? _File;

    [ObservableProperty]
    private string? _Name;

    /// <summary>
    /// Runs after IsByBandChange changes. False clears Name, and true derives Name from the current
    /// File through LayoutHelper. Name is not refreshed here when File changes later.
    /// </summary>
    partial void OnIsByBandChangeChanged(bool oldValue, bool newValue)
    {
        if (!newValue)
            Name = null;
        else
            Name = LayoutHelper.NameOfLayoutFile(File);
    }

    [ObservableProperty]
    private bool _IsByBandChange;

    [ObservableProperty]
    private bool _IsNoWindowChange;

    public LayoutState()
    {
        // Each band object needs its own handler because each one clears a different pair of
        // siblings.
        Bands1.PropertyChanged += Bands1OnPropertyChanged;
        Bands2.PropertyChanged += Bands2OnPropertyChanged;
        Bands3.PropertyChanged += Bands3OnPropertyChanged;
    }

    private void Bands1OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A null property name, which signals that every property changed, is ignored.
        if (e.PropertyName is not {} propertyName) return;

        // The cast requires each notifying property of CallsBandsState to be a bool. Writing false
        // to a sibling fires that sibling's handler, but it then reads false, so the cascade stops
        // after one level. For example, Bands1.X turning true sets Bands2.X and Bands3.X to false,
        // and Bands1.X turning false changes nothing.
        if (ReflectionHelper.GetPropertyValue(Bands1, propertyName) is {} value && (bool)value)
        {
            ReflectionHelper.SetPropertyValue(Bands2, propertyName, false);
            ReflectionHelper.SetPropertyValue(Bands3, propertyName, false);
        }
    }

    private void Bands2OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is not {} propertyName) return;

        if (ReflectionHelper.GetPropertyValue(Bands2, propertyName) is {} value && (bool)value)
        {
            ReflectionHelper.SetPropertyValue(Bands1, propertyName, false);
            ReflectionHelper.SetPropertyValue(Bands3, propertyName, false);
        }
    }

    private void Bands3OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is not {} propertyName) return;

        if (ReflectionHelper.GetPropertyValue(Bands3, propertyName) is {} value && (bool)value)
        {
            ReflectionHelper.SetPropertyValue(Bands1, propertyName, false);
            ReflectionHelper.SetPropertyValue(Bands2, propertyName, false);
        }
    }

    [ObservableProperty]
    private string? _Style0;

    [ObservableProperty]
    private string? _Style1;

    [ObservableProperty]
    private string? _Style2;

    [ObservableProperty]
    private string? _Style3;

    /// <summary>
    /// Detaches the constructor's handlers so the band objects no longer call back into this
    /// instance.
    /// </summary>
    public void Dispose()
    {
        Bands1.PropertyChanged -= Bands1OnPropertyChanged;
        Bands2.PropertyChanged -= Bands2OnPropertyChanged;
        Bands3.PropertyChanged -= Bands3OnPropertyChanged;
    }
}
