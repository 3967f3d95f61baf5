/*
 * Turns icons into frozen WPF ImageSource objects for use in bindings. A managed Icon goes through
 * a temporary GDI bitmap. A raw icon handle is converted directly. A null icon or a zero handle
 * gives null.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JTAlert.WindowMover.Helpers;

internal static class IconUtilities
{
    public static ImageSource? ToImageSource(this Icon icon)
    {
        if (icon is null) return null;

        // GetHbitmap allocates a GDI object that the caller must free. That is why DeleteObject is
        // called below once the pixels are copied.
        var hBitmap = icon.ToBitmap().GetHbitmap();

        var img = global::System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
              hBitmap,
              IntPtr.Zero,
              Int32Rect.Empty,
              BitmapSizeOptions.FromEmptyOptions());
        // Freezing makes the bitmap read-only, so it can be shared across threads and bound
        // without change tracking.
        img.Freeze();

        if (!NativeMethods.DeleteObject(hBitmap)) throw new global::System.ComponentModel.Win32Exception();

        return img;
    }

    /// <summary>
    /// The icon handle is not destroyed here. It stays owned by whoever supplied it.
    /// </summary>
    public static ImageSource? ToImageSource(this nint hIcon)
    {
        if (hIcon == IntPtr.Zero) return null;

        var img = global::System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
            hIcon,
            Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());
        img.Freeze();

        return img;
    }
}
