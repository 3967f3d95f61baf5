/*
 * Looks up display details by a screen's device name using the WindowsDisplayAPI library. The
 * friendly monitor name takes two steps: device name to device path through Display.GetDisplays,
 * then device path to a display target's FriendlyName. The adapter name comes from the matching
 * display's adapter. Every lookup returns null when nothing matches.
 */
using WindowsDisplayAPI;

namespace JTAlert.WindowMover.Helpers;

internal class MonitorHelper
{
    public static string FriendlyName(string screenDeviceName)
        => GetFriendlyName(GetDevicePath(screenDeviceName));

    public static string AdapterName(string screenDeviceName)
        => GetAdapterName(screenDeviceName);

    private static string GetFriendlyName(string devicePath)
    {
        // A screen with no matching display has no device path, so no target search is done.
        if (devicePath is null) return null;

        foreach (var target in WindowsDisplayAPI.DisplayConfig.PathDisplayTarget.GetDisplayTargets())
        {
            if (target.DevicePath == devicePath)
            {
                return target.FriendlyName;
            }
        }
        return null;
    }

    private static string GetDevicePath(string screenDeviceName)
    {
        foreach (var display in Display.GetDisplays())
        {
            if (display.DisplayName == screenDeviceName)
            {
                return display.DevicePath;
            }
        }
        return null;
    }

    private static string GetAdapterName(string screenDeviceName)
    {
        foreach (Display display in Display.GetDisplays())
        {
            if (display.DisplayName == screenDeviceName)
            {
                return display.Adapter.DeviceName;
            }
        }
        return null;
    }
}
