using System;
using System.Drawing;

namespace GALNONIX.Common
{
    /// <summary>
    /// A saved window position and size.
    /// </summary>
    [Serializable]
    public class WindowLayout
    {
        public WindowLayout(Point location, Size size)
        {
            Location = location;
            Size = size;
        }

        public Point Location { get; set; }

        public Size Size { get; set; }
    }
}
