/*
 * Holds eighteen per-band on/off flags, one for each band from 2200m down to 2m, and every flag
 * starts true. Each property keeps a private field, and its setter hands that field by reference
 * to the inherited SetProperty. Code that changes a flag should go through the property, because
 * writing the field directly would bypass SetProperty. Unlike ColorsState and LogFieldIsVisible,
 * the class has no reset method, so callers read and write the flags one at a time.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.QSOPartner.Config;
public class BandVisibleState : BindableBase
{
    /// <summary>
    /// The fields run from the longest wavelength to the shortest. This order only aids reading,
    /// because each flag is independent of the others.
    /// </summary>
    private bool band2200m = true;
    public bool Band2200m
    {
        get { return band2200m; }
        set { SetProperty(ref band2200m, value); }
    }

    private bool band630m = true;
    public bool Band630m
    {
        get { return band630m; }
        set { SetProperty(ref band630m, value); }
    }

    private bool band560m = true;
    public bool Band560m
    {
        get { return band560m; }
        set { SetProperty(ref band560m, value); }
    }

    private bool band160m = true;
    public bool Band160m
    {
        get { return band160m; }
        set { SetProperty(ref band160m, value); }
    }

    private bool band80m = true;
    public bool Band80m
    {
        get { return band80m; }
        set { SetProperty(ref band80m, value); }
    }

    private bool band60m = true;
    public bool Band60m
    {
        get { return band60m; }
        set { SetProperty(ref band60m, value); }
    }

    private bool band40m = true;
    public bool Band40m
    {
        get { return band40m; }
        set { SetProperty(ref band40m, value); }
    }

    private bool band30m = true;
    public bool Band30m
    {
        get { return band30m; }
        set { SetProperty(ref band30m, value); }
    }

    private bool band20m = true;
    public bool Band20m
    {
        get { return band20m; }
        set { SetProperty(ref band20m, value); }
    }

    private bool band17m = true;
    public bool Band17m
    {
        get { return band17m; }
        set { SetProperty(ref band17m, value); }
    }

    private bool band15m = true;
    public bool Band15m
    {
        get { return band15m; }
        set { SetProperty(ref band15m, value); }
    }

    private bool band12m = true;
    public bool Band12m
    {
        get { return band12m; }
        set { SetProperty(ref band12m, value); }
    }

    private bool band10m = true;
    public bool Band10m
    {
        get { return band10m; }
        set { SetProperty(ref band10m, value); }
    }

    /// <summary>
    /// The 8m, 5m and 4m flags share the same true default as the others, so a newly created state
    /// enables every band, these included.
    /// </summary>
    private bool band8m = true;
    public bool Band8m
    {
        get { return band8m; }
        set { SetProperty(ref band8m, value); }
    }

    private bool band6m = true;
    public bool Band6m
    {
        get { return band6m; }
        set { SetProperty(ref band6m, value); }
    }

    private bool band5m = true;
    public bool Band5m
    {
        get { return band5m; }
        set { SetProperty(ref band5m, value); }
    }

    private bool band4m = true;
    public bool Band4m
    {
        get { return band4m; }
        set { SetProperty(ref band4m, value); }
    }

    private bool band2m = true;
    public bool Band2m
    {
        get { return band2m; }
        set { SetProperty(ref band2m, value); }
    }
}
