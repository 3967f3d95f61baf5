/*
 * Immutable screen description whose value equality lets a selection survive a list rebuild.
 */
using System.Windows;

namespace JTAlert.WindowMover.Models;

public record ScreenInfo(string DeviceName, Rect Bounds, bool IsPrimary, string MonitorName, string AdapterName)
{
    /// <summary>
    /// A 1920 by 1080 screen shows "(1920 x 1080)", followed by "Primary" only for the primary
    /// screen.
    /// </summary>
    public override string ToString()
        => $"{DeviceName} {MonitorName} ({Bounds.Width} x {Bounds.Height}) {(IsPrimary ? "Primary" : string.Empty)}";
}
