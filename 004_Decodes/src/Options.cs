using System;
using System.Drawing;

using GALNONIX.Common;

namespace Decodes
{
    /// <summary>
    /// Display choices of the settings; nothing in the program reads one yet.
    /// </summary>
    [Serializable]
    public class DisplayOptions
    {
    }

    /// <summary>
    /// Which rows the statistics views show; all of them by default.
    /// </summary>
    [Serializable]
    public class StatsVisibleOptions
    {
        public bool Period { get; set; } = true;
        public bool Callsign { get; set; } = true;
        public bool Dxcc { get; set; } = true;
        public bool State { get; set; } = true;
        public bool Province { get; set; } = true;
        public bool Continent { get; set; } = true;
        public bool CQZone { get; set; } = true;
        public bool ITUZone { get; set; } = true;
        public bool Cnty { get; set; } = true;
        public bool Gridsquare { get; set; } = true;
        public bool Prefix { get; set; } = true;
    }

    /// <summary>
    /// The main window's layout as saved in a .layout file: columns, window place and size, and
    /// whether the filter panel and the statistics window are shown.
    /// </summary>
    [Serializable]
    public class DecodesHistoryLayout
    {
        /// <summary>
        /// Null until a layout is saved or a preset chosen; the grid then keeps its own columns.
        /// </summary>
        public DataGridColStates DataGridColStates { get; set; }

        public string Description { get; set; } = string.Empty;

        public bool PanelFilterVisible { get; set; } = true;

        public bool StatisticsVisible { get; set; }

        public WindowLayout WindowLayout { get; set; } = new WindowLayout(Point.Empty, Size.Empty);
    }
}
