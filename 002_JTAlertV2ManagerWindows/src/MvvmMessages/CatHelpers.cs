using System;
using System.Linq;
using JTAlertV2.Manager.Windows.About;

namespace JTAlertV2.Manager.Windows.MvvmMessages;

/// <summary>
/// Picks the value of the active radio: the first slot marked Active. With no active radio, band
/// and mode read "-" and counts "0/0".
/// </summary>
public static class CatHelpers
{
    public static string GetActiveBand(params ClientStatusItem[] radios) => Active(radios, r => r.Band, "-");

    public static string GetActiveMode(params ClientStatusItem[] radios) => Active(radios, r => r.Mode, "-");

    public static string GetActiveDecodeCount(params ClientStatusItem[] radios) => Active(radios, r => r.DecodeCount, "0/0");

    public static string GetActiveAlertCount(params ClientStatusItem[] radios) => Active(radios, r => r.AlertCount, "0/0");

    public static string GetActiveWantedDXCCEntityAlertCount(params ClientStatusItem[] radios) => Active(radios, r => r.WantedDxccAlertCount, "0/0");

    public static string GetActiveWantedGridAlertCount(params ClientStatusItem[] radios) => Active(radios, r => r.WantedGridAlertCount, "0/0");

    public static string GetActiveWantedCallsignAlertCount(params ClientStatusItem[] radios) => Active(radios, r => r.WantedCallAlertCount, "0/0");

    private static string Active(ClientStatusItem[] radios, Func<ClientStatusItem, string> value, string none)
    {
        ClientStatusItem active = radios.FirstOrDefault(r => r != null && r.Active);
        return active == null ? none : value(active);
    }
}
