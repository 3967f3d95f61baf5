using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Interop;
using static GALNONIX.Common.Resources.OS.Theme;

namespace GALNONIX.Common.Resources.OS
{
    /// <summary>
    /// Provides theme-related functionality and settings significant for this application.
    /// </summary>
    public static class Theme
    {
        /// <summary>
        /// Enables immersive dark mode for the app's title bar.
        /// </summary>
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE_BEFORE_20H1 = 19;

        /// <summary>
        /// Enables immersive dark mode for the app's title bar.
        /// </summary>
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;

        /// <summary>
        /// The Windows version from kernel32's file version, since net48's Environment.OSVersion
        /// stops at 6.2 in a program without a compatibility manifest.
        /// </summary>
        private static bool IsWindowsVersionAtLeast(int major, int minor, int build) =>
            Environment.OSVersion.Platform == PlatformID.Win32NT && new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(Environment.SystemDirectory, "kernel32.dll")).ProductVersion.Split(' ')[0]) >= new Version(major, minor, build);

        /// <summary>
        /// Indicates that an explicit value was not set.
        /// </summary>
        public const uint DWMWA_COLOR_DEFAULT = 0xffffffffu;

        /// <summary>
        /// This plain-int overload keeps the default PreserveSig, so the HRESULT comes back as the
        /// return value and 0 means success.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        private static extern int DwmSetWindowAttribute(nint hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// These overloads return the HRESULT, and SetColor passes it to Marshal.ThrowExceptionForHR,
        /// so SetColor callers still see failures as exceptions.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute", CharSet = CharSet.Unicode)]
        private static extern int DwmSetWindowAttribute(nint hwnd, DWMWINDOWATTRIBUTE dwAttribute, ref int pvAttribute, int cbAttribute);

        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute", CharSet = CharSet.Unicode)]
        private static extern int DwmSetWindowAttribute(nint hwnd, DWMWINDOWATTRIBUTE dwAttribute, ref uint pvAttribute, int cbAttribute);

        /// <summary>
        /// Returns false without calling DWM below build 17763. Builds 17763 to 18984 use attribute
        /// 19 and later builds use 20, so build 19041 gets 20. Returns true only when the call
        /// returns 0.
        /// </summary>
        public static bool UseImmersiveDarkMode(nint hWnd, bool enabled)
        {
            if (IsWindowsVersionAtLeast(10, 0, 17763))
            {
                int attribute = DWMWA_USE_IMMERSIVE_DARK_MODE_BEFORE_20H1;
                if (IsWindowsVersionAtLeast(10, 0, 18985))
                {
                    attribute = DWMWA_USE_IMMERSIVE_DARK_MODE;
                }

                // DWM reads a 4-byte BOOL: 1 gives a dark title bar and 0 a light one.
                int useImmersiveDarkMode = enabled ? 1 : 0;
                return DwmSetWindowAttribute(hWnd, attribute, ref useImmersiveDarkMode, sizeof(int)) == 0;
            }

            return false;
        }

        /// <summary>
        /// uses registry to determine if the user's theme is light or dark
        /// </summary>
        /// <remarks>https://stackoverflow.com/questions/51334674/how-to-detect-windows-10-light-dark-mode-in-win32-application/51336913</remarks>
        /// <returns></returns>
        public static bool IsLightTheme()
        {
            // A missing key leaves value null, so the theme counts as dark. A present key without
            // the value falls back to 1, which counts as light.
            using (RegistryKey? key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Themes\\Personalize"))
            {
                object? value = key?.GetValue("AppsUseLightTheme", 1);
                // Only a DWORD (boxed int) counts. Any positive number means light, and 0 or
                // another value type means dark.
                return value is int i && i > 0;
            }
        }

        /// <summary>
        /// equivalent to !IsLightTheme() ... just for readability
        /// </summary>
        /// <returns></returns>
        public static bool IsDarkTheme()
        {
            return !Theme.IsLightTheme();
        }

        static void TestBorderColor(IntPtr hWnd)
        {
            // Change Caption (a result of inactive/active)
            SetColor(hWnd, DWMWINDOWATTRIBUTE.DWMWA_CAPTION_COLOR, ColorTranslator.ToWin32(Color.DarkCyan));
        }

        /// <summary>
        /// DwmSetWindowAttribute..DWMWA_CAPTION_COLOR works only in Windows 11
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="color"></param>
        public static void SetColor(IntPtr hWnd, DWMWINDOWATTRIBUTE dwAttribute, int color)
        {
            // Marshal.SizeOf of an int is 4, the COLORREF size DWM expects. The value is passed
            // unchanged.
            int nativeColorValue = color;
            Marshal.ThrowExceptionForHR(DwmSetWindowAttribute(hWnd, dwAttribute, ref nativeColorValue, Marshal.SizeOf(nativeColorValue)));
        }

        /// <summary>
        /// some methods need a magic value of 4294967295u to reset only caption color (and not the complete theme)
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="dwAttribute"></param>
        /// <param name="color"></param>
        public static void SetColor(IntPtr hWnd, DWMWINDOWATTRIBUTE dwAttribute, uint color)
        {
            // The uint overload lets DWMWA_COLOR_DEFAULT (0xFFFFFFFF) through, which is above
            // int.MaxValue (0x7FFFFFFF).
            uint nativeColorValue = color;
            Marshal.ThrowExceptionForHR(DwmSetWindowAttribute(hWnd, dwAttribute, ref nativeColorValue, Marshal.SizeOf(nativeColorValue)));
        }

        /// <summary>
        /// DwmSetWindowAttribute..DWMWA_CAPTION_COLOR works only in Windows 11
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="color"></param>
        public static void SetColor(IntPtr hWnd, DWMWINDOWATTRIBUTE dwAttribute, System.Windows.Media.Color mediaColor)
        {
            // ToWin32 puts red in the low byte and drops alpha: R 0x12, G 0x34, B 0x56 gives
            // 0x00563412, so translucent colours arrive opaque.
            int nativeColorValue = ColorTranslator.ToWin32(ToDrawingColor(mediaColor));
            Marshal.ThrowExceptionForHR(DwmSetWindowAttribute(hWnd, dwAttribute, ref nativeColorValue, Marshal.SizeOf(nativeColorValue)));
        }

        /// <summary>
        /// converts a WPF color into a System.Drawing color
        /// </summary>
        /// <param name="mediaColor"></param>
        /// <returns></returns>
        private static System.Drawing.Color ToDrawingColor(System.Windows.Media.Color mediaColor)
        {
            return Color.FromArgb(mediaColor.A, mediaColor.R, mediaColor.G, mediaColor.B);
        }

        /// <summary>
        /// reset custom color to default (windows system managed)
        /// </summary>
        /// <param name="hWnd"></param>
        public static void SetDefaultColors(IntPtr hWnd)
        {
            // Caption and text colours are set only from build 22000. Older builds return without
            // any DWM call.
            if (!IsWindowsVersionAtLeast(10, 0, 22000)) // Win11
            {
                return;
            }
            // Resets only the caption and text colours. The dark-mode and border attributes stay
            // as set.
            Theme.SetColor(hWnd, DWMWINDOWATTRIBUTE.DWMWA_CAPTION_COLOR, DWMWA_COLOR_DEFAULT);
            Theme.SetColor(hWnd, DWMWINDOWATTRIBUTE.DWMWA_TEXT_COLOR, DWMWA_COLOR_DEFAULT);
        }

        public static void SetActiveColors(IntPtr hWnd)
        {
            if (!IsWindowsVersionAtLeast(10, 0, 22000)) // Win11
            {
                return;
            }
            Theme.SetColor(hWnd, DWMWINDOWATTRIBUTE.DWMWA_CAPTION_COLOR, ThemeHelper.WindowActiveCaptionBackground);
            Theme.SetColor(hWnd, DWMWINDOWATTRIBUTE.DWMWA_TEXT_COLOR, ThemeHelper.WindowActiveCaptionForeground);
        }

        public static void SetInactiveColors(IntPtr hWnd)
        {
            if (!IsWindowsVersionAtLeast(10, 0, 22000)) // Win11
            {
                return;
            }

            Theme.SetColor(hWnd, DWMWINDOWATTRIBUTE.DWMWA_CAPTION_COLOR, ThemeHelper.WindowInactiveCaptionBackground);
            Theme.SetColor(hWnd, DWMWINDOWATTRIBUTE.DWMWA_TEXT_COLOR, ThemeHelper.WindowInactiveCaptionForeground);
        }

        [Flags]
        public enum DWMWINDOWATTRIBUTE : uint
        {
            /// <summary>
            /// Members count up from 1, so DWMWA_USE_HOSTBACKDROPBRUSH is 16. These numbers go to
            /// DWM unchanged.
            /// </summary>
            DWMWA_NCRENDERING_ENABLED = 1,
            DWMWA_NCRENDERING_POLICY,
            DWMWA_TRANSITIONS_FORCEDISABLED,
            DWMWA_ALLOW_NCPAINT,
            DWMWA_CAPTION_BUTTON_BOUNDS,
            DWMWA_NONCLIENT_RTL_LAYOUT,
            DWMWA_FORCE_ICONIC_REPRESENTATION,
            DWMWA_FLIP3D_POLICY,
            DWMWA_EXTENDED_FRAME_BOUNDS,
            DWMWA_HAS_ICONIC_BITMAP,
            DWMWA_DISALLOW_PEEK,
            DWMWA_EXCLUDED_FROM_PEEK,
            DWMWA_CLOAK,
            DWMWA_CLOAKED,
            DWMWA_FREEZE_REPRESENTATION,
            DWMWA_USE_HOSTBACKDROPBRUSH,
            /// <summary>
            /// These match the private constants above, so keep both in step.
            /// </summary>
            DWMWA_USE_IMMERSIVE_DARK_MODE_BEFORE_20H1 = 19,
            DWMWA_USE_IMMERSIVE_DARK_MODE = 20,
            /// <summary>
            /// Members after this count up from 33: border is 34, caption 35 and text 36. Inserting
            /// a member here shifts the IDs sent to DWM.
            /// </summary>
            DWMWA_WINDOW_CORNER_PREFERENCE = 33,
            DWMWA_BORDER_COLOR,
            DWMWA_CAPTION_COLOR, // Win11
            DWMWA_TEXT_COLOR,
            DWMWA_VISIBLE_FRAME_BORDER_THICKNESS,
            DWMWA_LAST
        }
    }
}
