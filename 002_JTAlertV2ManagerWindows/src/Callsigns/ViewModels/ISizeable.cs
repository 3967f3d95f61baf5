/*
 * Exposes settable font sizes as doubles and icon sizes as ints, so one contract covers text and
 * icon scaling.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.ViewModels
{
    public interface ISizeable
    {
        double CallsignFontSize { get; set; }
        double SubCallsignFontSize { get; set; }
        double BadgeFontSize { get; set; }
        double CountryFontSize { get; set; }
        double StatusFontSize { get; set; }

        int IconSize { get; set; }
        int StatusIconSize { get; set; }
    }
}
