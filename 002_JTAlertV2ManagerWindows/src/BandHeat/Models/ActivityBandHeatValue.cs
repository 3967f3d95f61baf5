/*
 * Holds one spot count per band, from 2200m down to 2m, as bindable integer properties. Each
 * setter passes its new value to the base class's SetProperty. There is no clamping or validation,
 * so any integer given, including a negative one, is stored as is.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.BandHeat.Models;

/// <summary>
///     This class defines the count of spots in a band for an activity to band mapping.
/// </summary>
public class ActivityBandHeatValue : BindableBase
{
    /// <summary>
    /// Shared starting value, so every band count begins at zero until it is set.
    /// </summary>
    private const int Default = 0;

    /// <summary>
    /// The fields are declared in a different order from the properties, but each field has exactly
    /// one property.
    /// </summary>
    private int band2200m = Default;
    private int band2m = Default;
    private int band4m = Default;
    private int band5m = Default;
    private int band6m = Default;
    private int band8m = Default;
    private int band10m = Default;
    private int band12m = Default;
    private int band15m = Default;
    private int band17m = Default;
    private int band160m = Default;
    private int band20m = Default;
    private int band30m = Default;
    private int band40m = Default;
    private int band560m = Default;
    private int band60m = Default;
    private int band630m = Default;
    private int band80m = Default;

    /// <summary>
    /// The properties run from the longest wavelength, 2200m, to the shortest, 2m. 560m sits
    /// between 630m and 160m.
    /// </summary>
    public int Band2200m
    {
        get => band2200m;
        // Every setter follows this same pattern, so a count changes only through SetProperty and
        // never by writing the field directly.
        set => SetProperty(ref band2200m, value);
    }

    public int Band630m
    {
        get => band630m;
        set => SetProperty(ref band630m, value);
    }

    public int Band560m
    {
        get => band560m;
        set => SetProperty(ref band560m, value);
    }

    public int Band160m
    {
        get => band160m;
        set => SetProperty(ref band160m, value);
    }

    public int Band80m
    {
        get => band80m;
        set => SetProperty(ref band80m, value);
    }

    public int Band60m
    {
        get => band60m;
        set => SetProperty(ref band60m, value);
    }

    public int Band40m
    {
        get => band40m;
        set => SetProperty(ref band40m, value);
    }

    public int Band30m
    {
        get => band30m;
        set => SetProperty(ref band30m, value);
    }

    public int Band20m
    {
        get => band20m;
        set => SetProperty(ref band20m, value);
    }

    public int Band17m
    {
        get => band17m;
        set => SetProperty(ref band17m, value);
    }

    public int Band15m
    {
        get => band15m;
        set => SetProperty(ref band15m, value);
    }

    public int Band12m
    {
        get => band12m;
        set => SetProperty(ref band12m, value);
    }

    public int Band10m
    {
        get => band10m;
        set => SetProperty(ref band10m, value);
    }

    public int Band8m
    {
        get => band8m;
        set => SetProperty(ref band8m, value);
    }

    public int Band6m
    {
        get => band6m;
        set => SetProperty(ref band6m, value);
    }

    public int Band5m
    {
        get => band5m;
        set => SetProperty(ref band5m, value);
    }

    public int Band4m
    {
        get => band4m;
        set => SetProperty(ref band4m, value);
    }

    public int Band2m
    {
        get => band2m;
        // Band2m is the last and shortest band. Adding a band means adding both a field set to
        // Default and a property that calls SetProperty.
        set => SetProperty(ref band2m, value);
    }
}
