using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GALNONIX.Core.Interop {
    /// <summary>
    /// Window messages to the JTAlertV2 main program (a host outside this repo): find its window,
    /// register it as the target, register the API message, then send requests as that message
    /// with the request code in wParam and this process's id in lParam. The request codes are
    /// this file's own. Windows only (user32).
    /// </summary>
    public static class Util {
        private const int RequestHello = 1;
        private const int RequestRefresh = 2;
        private const int RequestPalette = 3;
        private const uint SMTO_ABORTIFHUNG = 0x0002;
        private const uint SendTimeoutMs = 5000;

        private static IntPtr target = IntPtr.Zero;
        private static uint apiMessage;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern uint NativeRegisterWindowMessage(string lpString);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SendMessageTimeout(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, uint flags, uint timeout, out IntPtr result);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The main window of a process of that name whose title starts with the given text; null
        /// when there is none.
        /// </summary>
        public static IWin32Window FindWindow(string processName, string title) {
            var process = Process.GetProcessesByName(processName)
                .FirstOrDefault(p => p.MainWindowHandle != IntPtr.Zero && p.MainWindowTitle.StartsWith(title, StringComparison.Ordinal));
            return process == null ? null : new Window(process.MainWindowHandle);
        }

        /// <summary>
        /// Makes the window the target of the later requests; false (last error set) when the
        /// handle is no window.
        /// </summary>
        public static bool RegisterWindow(IntPtr handle) {
            if (!IsWindow(handle)) return false;
            target = handle;
            return true;
        }

        /// <summary>
        /// Registers the named message system-wide; the requests are sent as this message.
        /// </summary>
        public static uint RegisterWindowMessage(string name) {
            apiMessage = NativeRegisterWindowMessage(name);
            return apiMessage;
        }

        public static bool SendJTAlertHello(IntPtr handle) {
            return Send(handle, RequestHello);
        }

        /// <summary>
        /// A null handle sends to the registered window.
        /// </summary>
        public static Task<bool> SendAPIMessageRefreshRequest(IntPtr? handle) {
            return Task.Run(() => Send(handle ?? target, RequestRefresh));
        }

        /// <summary>
        /// Posted to the registered window, without waiting for it.
        /// </summary>
        public static bool SendAPIMessagePaletteRequest() {
            return PostMessage(target, apiMessage, (IntPtr)RequestPalette, (IntPtr)Process.GetCurrentProcess().Id);
        }

        /// <summary>
        /// True when the window took the message within the timeout.
        /// </summary>
        private static bool Send(IntPtr handle, int request) {
            return SendMessageTimeout(handle, apiMessage, (IntPtr)request, (IntPtr)Process.GetCurrentProcess().Id, SMTO_ABORTIFHUNG, SendTimeoutMs, out IntPtr result) != IntPtr.Zero;
        }

        private sealed class Window : IWin32Window {
            public Window(IntPtr handle) {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
