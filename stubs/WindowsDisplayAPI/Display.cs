// Stand-in for the WindowsDisplayAPI package, which is not served here: only Display.GetDisplays
// with DisplayName, DevicePath and Adapter.DeviceName, as 003 (WindowMover) uses them. The displays
// come from EnumDisplayDevices: each active monitor of each adapter output attached to the desktop.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WindowsDisplayAPI
{
    /// <summary>
    /// A monitor on one output of a display adapter.
    /// </summary>
    public class Display
    {
        private const int DISPLAY_DEVICE_ACTIVE = 0x1;
        private const int DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x1;
        private const uint EDD_GET_DEVICE_INTERFACE_NAME = 0x1;

        /// <summary>
        /// The GDI name of the output, e.g. \\.\DISPLAY1 (the name a screen carries).
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// The monitor's device interface path, as display targets report it.
        /// </summary>
        public string DevicePath { get; private set; }

        public DisplayAdapter Adapter { get; private set; }

        public static IEnumerable<Display> GetDisplays()
        {
            var displays = new List<Display>();
            var output = NewDevice();
            for (uint i = 0; EnumDisplayDevices(null, i, ref output, 0); i++, output = NewDevice())
            {
                if ((output.StateFlags & DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) == 0) continue;

                var monitor = NewDevice();
                for (uint j = 0; EnumDisplayDevices(output.DeviceName, j, ref monitor, EDD_GET_DEVICE_INTERFACE_NAME); j++, monitor = NewDevice())
                {
                    if ((monitor.StateFlags & DISPLAY_DEVICE_ACTIVE) == 0) continue;
                    displays.Add(new Display
                    {
                        DisplayName = output.DeviceName,
                        DevicePath = monitor.DeviceID,
                        Adapter = new DisplayAdapter(output.DeviceString)
                    });
                }
            }
            return displays;
        }

        private static DISPLAY_DEVICE NewDevice()
            => new DISPLAY_DEVICE { cb = Marshal.SizeOf(typeof(DISPLAY_DEVICE)) };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DISPLAY_DEVICE
        {
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);
    }

    /// <summary>
    /// The display adapter a display is on.
    /// </summary>
    public class DisplayAdapter
    {
        internal DisplayAdapter(string deviceName) => DeviceName = deviceName;

        /// <summary>
        /// The adapter's name as Windows describes it, e.g. the graphics card's model.
        /// </summary>
        public string DeviceName { get; }
    }
}
