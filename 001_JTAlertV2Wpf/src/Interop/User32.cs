using System;
using System.Runtime.InteropServices;

namespace JTAlertV2.Interop
{
    /// <summary>
    /// user32 calls for the managed windows.
    /// </summary>
    public static class User32
    {
        private const int GWL_HWNDPARENT = -8;

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Makes ownerHandle the native owner of the window: it stays above its owner and is
        /// minimized and closed with it.
        /// </summary>
        public static void SetOwnerWindow(IntPtr windowHandle, IntPtr ownerHandle)
        {
            if (IntPtr.Size == 8)
                SetWindowLongPtr64(windowHandle, GWL_HWNDPARENT, ownerHandle);
            else
                SetWindowLong32(windowHandle, GWL_HWNDPARENT, ownerHandle.ToInt32());
        }
    }
}
