namespace JTAlert.WindowMover.Helpers;

internal static class WindowIconHelper
{
    private const int ICON_BIG = 1;
    private const int ICON_SMALL2 = 2;
    private const int GCLP_HICON = -14;
    private const int GCLP_HICONSM = -34;

    /// <summary>
    /// The window's own icon handle (small first, then big), else its class icon; zero when it has
    /// none. The handle belongs to the window and must not be destroyed.
    /// </summary>
    public static nint GetWindowIcon(nint hWnd)
    {
        foreach (int type in new[] { ICON_SMALL2, ICON_BIG })
        {
            // A hung window is given 100 ms, so one stuck program does not freeze the list.
            if (NativeMethods.SendMessageTimeout(hWnd, NativeMethods.WM_GETICON, type, 0, NativeMethods.SMTO_ABORTIFHUNG, 100, out nint hIcon) != 0 && hIcon != 0)
                return hIcon;
        }

        foreach (int index in new[] { GCLP_HICONSM, GCLP_HICON })
        {
            nint hIcon = IntPtr.Size == 8 ? NativeMethods.GetClassLongPtr64(hWnd, index) : (nint)NativeMethods.GetClassLong32(hWnd, index);
            if (hIcon != 0) return hIcon;
        }

        return 0;
    }
}
