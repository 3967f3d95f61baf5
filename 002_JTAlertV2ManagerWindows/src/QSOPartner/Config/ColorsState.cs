/*
 * Keeps the fourteen editable colour strings for the QSO partner views, and each one starts from
 * the matching ColorDefaults value. Every property stores its value through the inherited
 * SetProperty. SetDefaults writes all fourteen values back through those same properties, not
 * through the fields, so a reset takes the same setter path as a single edit. The values are plain
 * strings and nothing here checks them, so whatever text is assigned is kept as is.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.QSOPartner.Config;

public class ColorsState : BindableBase
{
    /// <summary>
    /// The field initialisers read ColorDefaults, whose values were fixed when that class was first
    /// used. A new ColorsState therefore gets the system colours captured then, not the current
    /// ones.
    /// </summary>
    private string windowForeground = ColorDefaults.WindowForeground;
    public string WindowForeground
    {
        get { return windowForeground; }
        set { SetProperty(ref windowForeground, value); }
    }

    private string windowBackground = ColorDefaults.WindowBackground;
    public string WindowBackground
    {
        get { return windowBackground; }
        set { SetProperty(ref windowBackground, value); }
    }

    private string gridForeground = ColorDefaults.GridForeground;
    public string GridForeground
    {
        get { return gridForeground; }
        set { SetProperty(ref gridForeground, value); }
    }

    private string gridBackground = ColorDefaults.GridBackground;
    public string GridBackground
    {
        get { return gridBackground; }
        set { SetProperty(ref gridBackground, value); }
    }

    private string gridHeaderForeground = ColorDefaults.GridHeaderForeground;
    public string GridHeaderForeground
    {
        get { return gridHeaderForeground; }
        set { SetProperty(ref gridHeaderForeground, value); }
    }

    private string gridHeaderBackground = ColorDefaults.GridHeaderBackground;
    public string GridHeaderBackground
    {
        get { return gridHeaderBackground; }
        set { SetProperty(ref gridHeaderBackground, value); }
    }

    private string gridLines = ColorDefaults.GridLines;
    public string GridLines
    {
        get { return gridLines; }
        set { SetProperty(ref gridLines, value); }
    }

    /// <summary>
    /// BandModeHighlight is the only colour here without a foreground/background partner.
    /// </summary>
    private string bandModeHighlight = ColorDefaults.BandModeHighlight;
    public string BandModeHighlight
    {
        get { return bandModeHighlight; }
        set { SetProperty(ref bandModeHighlight, value); }
    }

    private string bandWorkedForeground = ColorDefaults.BandWorkedForeground;
    public string BandWorkedForeground
    {
        get { return bandWorkedForeground; }
        set { SetProperty(ref bandWorkedForeground, value); }
    }

    private string bandWorkedBackground = ColorDefaults.BandWorkedBackground;
    public string BandWorkedBackground
    {
        get { return bandWorkedBackground; }
        set { SetProperty(ref bandWorkedBackground, value); }
    }

    private string bandConfirmedForeground = ColorDefaults.BandConfirmedForeground;
    public string BandConfirmedForeground
    {
        get { return bandConfirmedForeground; }
        set { SetProperty(ref bandConfirmedForeground, value); }
    }

    private string bandConfirmedBackground = ColorDefaults.BandConfirmedBackground;
    public string BandConfirmedBackground
    {
        get { return bandConfirmedBackground; }
        set { SetProperty(ref bandConfirmedBackground, value); }
    }

    private string bandVerifiedForeground = ColorDefaults.BandVerifiedForeground;
    public string BandVerifiedForeground
    {
        get { return bandVerifiedForeground; }
        set { SetProperty(ref bandVerifiedForeground, value); }
    }

    private string bandVerifiedBackground = ColorDefaults.BandVerifiedBackground;
    public string BandVerifiedBackground
    {
        get { return bandVerifiedBackground; }
        set { SetProperty(ref bandVerifiedBackground, value); }
    }
    /// <summary>
    /// Restores all fourteen colours to their ColorDefaults values, so the result is the same as a
    /// freshly constructed instance.
    /// </summary>
    public void SetDefaults()
    {
        // Assigning through the properties rather than the fields sends each restored colour
        // through SetProperty, the same as any other change.
        WindowForeground = ColorDefaults.WindowForeground;
        WindowBackground = ColorDefaults.WindowBackground;
        GridForeground = ColorDefaults.GridForeground;
        GridBackground = ColorDefaults.GridBackground;
        GridHeaderForeground = ColorDefaults.GridHeaderForeground;
        GridHeaderBackground = ColorDefaults.GridHeaderBackground;
        GridLines = ColorDefaults.GridLines;
        BandModeHighlight = ColorDefaults.BandModeHighlight;
        BandWorkedForeground = ColorDefaults.BandWorkedForeground;
        BandWorkedBackground = ColorDefaults.BandWorkedBackground;
        BandConfirmedForeground = ColorDefaults.BandConfirmedForeground;
        BandConfirmedBackground = ColorDefaults.BandConfirmedBackground;
        BandVerifiedForeground = ColorDefaults.BandVerifiedForeground;
        BandVerifiedBackground = ColorDefaults.BandVerifiedBackground;
    }
}
