using System.Windows;
using System.Windows.Controls.Primitives;

namespace GALNONIX.Common.Mixed;

public static class Common
{
    /// <summary>
    /// Bitness of the running process: "x64" or "x86".
    /// </summary>
    public static string ArchitectureType()
    {
        return Environment.Is64BitProcess ? "x64" : "x86";
    }

    /// <summary>
    /// CustomPopupPlacementCallback for the options popups: beside the window's right edge, top
    /// aligned, or beside its left edge where the right side has no room; the popup's offsets are
    /// added to both.
    /// </summary>
    public static CustomPopupPlacement[] OptionsPopupPlacement(Size popupSize, Size targetSize, Point offset)
    {
        return new[]
        {
            new CustomPopupPlacement(new Point(targetSize.Width + offset.X, offset.Y), PopupPrimaryAxis.Horizontal),
            new CustomPopupPlacement(new Point(-popupSize.Width - offset.X, offset.Y), PopupPrimaryAxis.Horizontal)
        };
    }
}
