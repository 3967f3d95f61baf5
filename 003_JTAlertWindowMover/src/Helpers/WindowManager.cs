namespace JTAlert.WindowMover.Helpers;

internal static class WindowManager
{
    /// <summary>
    /// Puts the window's top-left corner at (x, y) in screen pixels, keeping its size, Z order and
    /// activation.
    /// </summary>
    public static void MoveNoResizeWindow(nint hWnd, int x, int y)
        => NativeMethods.SetWindowPos(hWnd, 0, x, y, 0, 0, NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOZORDER | NativeMethods.SWP_NOACTIVATE);
}
