/*
 * Bindable set of nine color strings, each starting at and resettable to the matching
 * ColorDefaults value. Every setter goes through BindableBase.SetProperty. DecodesConfig holds an
 * instance as its Color setting, and the decodes view model's default-colors command calls
 * SetDefaults on it.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.Decodes.Config;

public class ColorState : BindableBase
{
    /// <summary>
    /// The fields start from ColorDefaults, so a new instance already matches the defaults without
    /// calling SetDefaults.
    /// </summary>
    private string windowForeground = ColorDefaults.WindowForeground;
    private string windowBackground = ColorDefaults.WindowBackground;
    private string gridForeground = ColorDefaults.GridForeground;
    private string gridBackground = ColorDefaults.GridBackground;
    private string gridHeaderForeground = ColorDefaults.GridHeaderForeground;
    private string gridHeaderBackground = ColorDefaults.GridHeaderBackground;
    private string gridLines = ColorDefaults.GridLines;
    private string gridRow1 = ColorDefaults.GridRow1;
    private string gridRow2 = ColorDefaults.GridRow2;

    public ColorState()
    {
    }

    /// <summary>
    /// Values are kept as plain strings in the same text form ColorDefaults produces, and nothing
    /// parses or validates them on assignment.
    /// </summary>
    public string WindowForeground
    {
        get => windowForeground;
        set => SetProperty(ref windowForeground, value);
    }

    public string WindowBackground
    {
        get => windowBackground;
        set => SetProperty(ref windowBackground, value);
    }

    public string GridForeground
    {
        get => gridForeground;
        set => SetProperty(ref gridForeground, value);
    }

    public string GridBackground
    {
        get => gridBackground;
        set => SetProperty(ref gridBackground, value);
    }

    public string GridHeaderForeground
    {
        get => gridHeaderForeground;
        set => SetProperty(ref gridHeaderForeground, value);
    }

    public string GridHeaderBackground
    {
        get => gridHeaderBackground;
        set => SetProperty(ref gridHeaderBackground, value);
    }

    public string GridLines
    {
        get => gridLines;
        set => SetProperty(ref gridLines, value);
    }

    public string GridRow1
    {
        get => gridRow1;
        set => SetProperty(ref gridRow1, value);
    }

    public string GridRow2
    {
        get => gridRow2;
        set => SetProperty(ref gridRow2, value);
    }

    /// <summary>
    /// Assigns through the properties rather than the fields, so each of the nine resets passes
    /// through SetProperty in the same way an ordinary property assignment does.
    /// </summary>
    public void SetDefaults()
    {
        WindowForeground = ColorDefaults.WindowForeground;
        WindowBackground = ColorDefaults.WindowBackground;
        GridForeground = ColorDefaults.GridForeground;
        GridBackground = ColorDefaults.GridBackground;
        GridHeaderForeground = ColorDefaults.GridHeaderForeground;
        GridHeaderBackground = ColorDefaults.GridHeaderBackground;
        GridLines = ColorDefaults.GridLines;
        GridRow1 = ColorDefaults.GridRow1;
        GridRow2 = ColorDefaults.GridRow2;
    }
}
