/*
 * Holds one colour for each part of an alert tile: the background, the text fields with their back
 * and fore colours, the level bar, the five flags and the border. Each value is a plain
 * auto-property, so assigning one raises no change event. The colours are exposed only as Color,
 * with no HTML string twins.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace GALNONIX.CommonControls.AlertTile
{
    /// <summary>
    /// Serializable applies to runtime binary serialization; XmlSerializer doesn't need it.
    /// </summary>
    [Serializable]
    public class ColorState
    {
        public Color BackColor { get; set; }

        public Color CallsignBackColor { get; set; }

        public Color CallsignForeColor { get; set; }

        public Color CountryBackColor { get; set; }

        public Color CountryForeColor { get; set; }

        public Color StatusBackColor { get; set; }

        public Color StatusForeColor { get; set; }

        public Color ModeBackColor { get; set; }

        public Color ModeForeColor { get; set; }

        public Color StateBackColor { get; set; }

        public Color StateForeColor { get; set; }

        public Color SignalBackColor { get; set; }

        public Color SignalForeColor { get; set; }

        public Color B4BackColor { get; set; }

        public Color B4ForeColor { get; set; }

        public Color LevelBackColor { get; set; }
        public Color LevelForeColor { get; set; }

        public Color FlagLotwColor { get; set; }

        public Color FlagEqslColor { get; set; }

        public Color FlagCqColor { get; set; }

        public Color FlagB4Color { get; set; }

        public Color FlagTxtMsgColor { get; set; }

        public Color BorderColor { get; set; }
    }
}
