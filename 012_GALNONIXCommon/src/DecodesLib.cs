/*
 * Turns combined alert status bits into one dominant alert or a numeric rating, and paints rating
 * bars, QSL stripes, corner flags and an online marker into DataGridView cells during cell
 * painting. Status values arrive as OR-ed AlertType bits: TriggeredAlert picks one bit by a fixed
 * priority, while AlertRating counts the matching bits, optionally only those whose alert setting
 * is enabled. The painting methods draw only through the Graphics and CellBounds of the passed
 * event args and never set Handled, so the caller decides whether default cell painting also runs.
 * Plain classes hold database statistics as distinct-value lists and per-period counts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GALNONIX.Common
{
    public static class DecodesLib
    {
        /// <summary>
        /// Add extra fields for selection and["cqname"),["modesegment","source" and ["isonline"].
        /// </summary>
        public static string SqliteFields { get; } = "[instance],[cqname],[modesegment],[source],[isonline]";

        /// <summary>
        /// Each named member other than None is a single bit, so several alerts can be OR-ed into
        /// one status value and tested with a mask; None (0) means no bit is set.
        /// </summary>
        [Flags]
        public enum AlertType
        {
            None = 0,
            B4 = 0x01,
            Lotw = 0x02,
            Eqsl = 0x04,
            OwnCall = 0x08,
            WantedCall = 0x10,
            IgnoreCall = 0x20,
            CQ = 0x40,
            Dxcc = 0x100,
            Continent = 0x200,
            State = 0x0800,
            Prefix = 0x1000,
            Grid = 0x2000,
            CQZone = 0x4000,
            Cnty = 0x8000,
            MarathonZone = 0x10000,
            MarathonDxcc = 0x20000,
            Province = 0x40000,
            ITUZone = 0x80000,
            IsOnline = 0x100000,
            DirectedCQ = 0x200000,
        };

        /// <summary>
        /// Values run consecutively from 0 to 11, one per statistics row.
        /// </summary>
        public enum StatsViewRow
        {
            Records = 0x0000,
            Period = 0x0001,
            Countries = 0x0002,
            States = 0x0003,
            Province = 0x0004,
            Continents = 0x0005,
            Cqzones = 0x0006,
            Ituzones = 0x0007,
            Cntys = 0x0008,
            Gridsquares = 0x0009,
            Prefixes = 0x000a,
            Callsigns = 0x000b,
        }

        public enum StatsView
        {
            Total = 0,
            Filtered = 1,
            Today = 2,
            Yesterday = 3
        }

        /// <summary>
        /// Left and Right are the only positions PaintQslStripe draws. The corner positions are
        /// used by the flag painters.
        /// </summary>
        public enum QslIndicatorPosition
        {
            Left,
            Right,
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
        };

        public enum QslIndicatorType
        {
            Flag,
            Stripe
        };

        /// <summary>
        /// Returns exactly one flag: the first set bit in the fixed order of the checks below, so a
        /// status holding several alerts reports only the highest-ranked one. Example: Dxcc|Grid
        /// (0x2100) returns Dxcc, because the Dxcc check comes before the Grid check.
        /// </summary>
        public static AlertType TriggeredAlert(AlertType status)
        {
            // ITUZone is tested first, so ITUZone|B4 returns ITUZone even though B4 is also set.
            if ((status & AlertType.ITUZone) == AlertType.ITUZone)
            {
                return AlertType.ITUZone;
            }
            else if ((status & AlertType.B4) == AlertType.B4)
            {
                return AlertType.B4;
            }
            else if ((status & AlertType.Dxcc) == AlertType.Dxcc)
            {
                return AlertType.Dxcc;
            }
            else if ((status & AlertType.Continent) == AlertType.Continent)
            {
                return AlertType.Continent;
            }
            else if ((status & AlertType.Cnty) == AlertType.Cnty)
            {
                return AlertType.Cnty;
            }
            else if ((status & AlertType.State) == AlertType.State)
            {
                return AlertType.State;
            }
            else if ((status & AlertType.Grid) == AlertType.Grid)
            {
                return AlertType.Grid;
            }
            else if ((status & AlertType.Prefix) == AlertType.Prefix)
            {
                return AlertType.Prefix;
            }
            else if ((status & AlertType.MarathonDxcc) == AlertType.MarathonDxcc)
            {
                return AlertType.MarathonDxcc;
            }
            else if ((status & AlertType.MarathonZone) == AlertType.MarathonZone)
            {
                return AlertType.MarathonZone;
            }
            else if ((status & AlertType.CQZone) == AlertType.CQZone)
            {
                return AlertType.CQZone;
            }
            else if ((status & AlertType.CQ) == AlertType.CQ)
            {
                return AlertType.CQ;
            }
            else if ((status & AlertType.DirectedCQ) == AlertType.DirectedCQ)
            {
                return AlertType.DirectedCQ;
            }
            else
            {
                // Reached when none of the checked bits is set. A status holding only Lotw, Eqsl,
                // OwnCall, WantedCall, IgnoreCall, Province or IsOnline also lands here, since
                // those bits are never tested above.
                return AlertType.None;
            }
        }

        /// <summary>
        /// Counts how many of 13 alert bits are set in status, giving a result from 0 to 13. B4,
        /// CQ, Lotw, Eqsl, OwnCall, IgnoreCall and IsOnline never add to the rating. Example:
        /// status 0x2100 (Dxcc+Grid) rates 2; with showEnabledAlerts true and AlertWantedGrid false
        /// it rates 1.
        /// </summary>
        public static int AlertRating(int status, JTAlertOldV2Lib.AlertsEnabled alertsEnabled, bool showEnabledAlerts)
        {
            int rating = 0;
            // The int is cast straight to the flags enum. Bits outside the tested masks are
            // carried along but never counted.
            AlertType valueAsEnum = (AlertType)status;

            // When true, a set bit counts only if the matching alertsEnabled setting is also on.
            // When false, every tested bit counts regardless of the settings.
            if (showEnabledAlerts)
            {
                if ((valueAsEnum & AlertType.Dxcc) == AlertType.Dxcc && alertsEnabled.AlertWantedDxcc)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.CQZone) == AlertType.CQZone && alertsEnabled.AlertWantedCQZone)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.ITUZone) == AlertType.ITUZone && alertsEnabled.AlertWantedITUZone)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Grid) == AlertType.Grid && alertsEnabled.AlertWantedGrid)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.State) == AlertType.State && alertsEnabled.AlertWantedState)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Province) == AlertType.Province && alertsEnabled.AlertWantedProvince)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Continent) == AlertType.Continent && alertsEnabled.AlertWantedCont)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Cnty) == AlertType.Cnty && alertsEnabled.AlertWantedCnty)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Prefix) == AlertType.Prefix && alertsEnabled.AlertWantedPrefix)
                {
                    ++rating;
                }

                // MarathonDxcc and MarathonZone share the single AlertWantedMarathon setting, so
                // turning it off removes up to 2 from the rating at once.
                if ((valueAsEnum & AlertType.MarathonDxcc) == AlertType.MarathonDxcc && alertsEnabled.AlertWantedMarathon)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.MarathonZone) == AlertType.MarathonZone && alertsEnabled.AlertWantedMarathon)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.WantedCall) == AlertType.WantedCall && alertsEnabled.AlertWantedCall)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.DirectedCQ) == AlertType.DirectedCQ && alertsEnabled.AlertDirectedCQ)
                {
                    ++rating;
                }
            }
            else
            {
                // Same 13 bits in the same order as the branch above, but without the settings
                // check.
                if ((valueAsEnum & AlertType.Dxcc) == AlertType.Dxcc)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.CQZone) == AlertType.CQZone)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.ITUZone) == AlertType.ITUZone)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Grid) == AlertType.Grid)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.State) == AlertType.State)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Province) == AlertType.Province)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Continent) == AlertType.Continent)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Cnty) == AlertType.Cnty)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.Prefix) == AlertType.Prefix)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.MarathonDxcc) == AlertType.MarathonDxcc)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.MarathonZone) == AlertType.MarathonZone)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.WantedCall) == AlertType.WantedCall)
                {
                    ++rating;
                }

                if ((valueAsEnum & AlertType.DirectedCQ) == AlertType.DirectedCQ)
                {
                    ++rating;
                }
            }

            return rating;
        }

        /// <summary>
        /// Draws value vertical bars from the left of the cell. Each bar is 3 px wide on a 5 px
        /// pitch, leaving a 2 px gap, and is inset 4 px from the left, top and bottom edges. A
        /// value of 0 or less draws nothing. Example: value 3 in a cell at X=100 puts bars at
        /// X=104, 109 and 114.
        /// </summary>
        public static void PaintRating(int value, DataGridViewCellPaintingEventArgs e, Brush brush)
        {
            for (int i = 0; i < value; ++i)
            {
                // The bar height is the cell height minus 8, covering the 4 px top and bottom
                // insets.
                e.Graphics.FillRectangle(brush, e.CellBounds.X + 4 + (i * 5), e.CellBounds.Y + 4, 3, e.CellBounds.Height - 8);
            }
        }

        /// <summary>
        /// Groups the distinct-value lists with one DbStatsCounts per period: Total, Filter, Today
        /// and Yesterday.
        /// </summary>
        public class DBStatsEx
        {
            /// <summary>
            /// Every list and count object here starts non-null and empty, so callers can add to it
            /// or read it without a null check.
            /// </summary>
            public List<string> InstanceList { get; set; } = new List<string>();

            public List<string> BandNameList { get; set; } = new List<string>();

            public List<string> ModeNameList { get; set; } = new List<string>();

            public List<string> DxccIdList { get; set; } = new List<string>();

            public List<string> DxccNameList { get; set; } = new List<string>();

            public List<string> StateCodeList { get; set; } = new List<string>();

            public List<string> CallsignList { get; set; } = new List<string>();

            public List<string> GridList { get; set; } = new List<string>();

            public List<string> PrefixList { get; set; } = new List<string>();

            public List<string> ContinentList { get; set; } = new List<string>();

            public List<string> CqZoneList { get; set; } = new List<string>();

            public DbStatsCounts Total { get; set; } = new DbStatsCounts();

            public DbStatsCounts Filter { get; set; } = new DbStatsCounts();

            public DbStatsCounts Today { get; set; } = new DbStatsCounts();

            public DbStatsCounts Yesterday { get; set; } = new DbStatsCounts();
        }

        /// <summary>
        /// Per-period statistics: the record total plus counts of distinct values per category.
        /// Every field starts at 0, and Period starts as an empty string.
        /// </summary>
        public class DbStatsCounts
        {
            public string Period { get; set; } = string.Empty;

            /// <summary>
            /// Int64 gives the record count a wider range than the int distinct-value counts.
            /// </summary>
            public Int64 Records { get; set; } = 0;

            public int Callsigns { get; set; } = 0;

            public int Prefixes { get; set; } = 0;

            public int Gridsquares { get; set; } = 0;

            public int Continents { get; set; } = 0;

            public int States { get; set; } = 0;

            public int Provinces { get; set; } = 0;

            public int Cqzones { get; set; } = 0;

            public int Ituzones { get; set; } = 0;

            public int Countries { get; set; } = 0;

            public int Cntys { get; set; } = 0;

            public int CQNames { get; set; } = 0;

            public int SourceNames { get; set; } = 0;

            public int Bands { get; set; } = 0;

            public int Modes { get; set; } = 0;

            public int Instances { get; set; } = 0;
        }

        /// <summary>
        /// Unlike DBStatsEx, these list properties have no initializers and stay null until a
        /// caller assigns them.
        /// </summary>
        public class DbStatsLists
        {
            public List<string> Instance { get; set; }
            public List<string> Band { get; set; }
            public List<string> Mode { get; set; }
            public List<string> DxccId { get; set; }
            public List<string> DxccName { get; set; }
            public List<string> StateCode { get; set; }
            public List<string> Callsign { get; set; }
            public List<string> Grid { get; set; }
            public List<string> Prefix { get; set; }
            public List<string> CQZone { get; set; }
            public List<string> ITUZone { get; set; }
            public List<string> Cnty { get; set; }
            public List<string> Continent { get; set; }
        }

        /// <summary>
        /// Fills a 2 px wide vertical stripe, inset 3 px from the chosen side edge and 4 px from
        /// the top and bottom. Only Left and Right draw; any other position returns without
        /// painting.
        /// </summary>
        public static void PaintQslStripe(QslIndicatorPosition position, Color fg, DataGridViewCellPaintingEventArgs e)
        {
            Rectangle rect;
            // The stripe height is the cell height minus 8, so it matches the rating bars'
            // vertical insets.
            int height = e.CellBounds.Height - 8;

            switch (position)
            {
                case QslIndicatorPosition.Left:
                    rect = new Rectangle(e.CellBounds.X + 3,
                        e.CellBounds.Y + 4,
                        2,
                        height);
                    break;

                case QslIndicatorPosition.Right:
                    // The X position is the right edge minus the 3 px inset minus the 2 px stripe
                    // width. Example: X=0 with Width=50 puts the stripe at X=45–46.
                    rect = new Rectangle(e.CellBounds.X + e.CellBounds.Width - 3 - 2,
                        e.CellBounds.Y + 4,
                        2,
                        height);
                    break;

                // Corner positions fall here and return before a brush is created, so nothing is
                // drawn.
                default:
                    return;
            }

            // The brush is created per call and disposed by the using block once the fill is done.
            using (SolidBrush brush = new SolidBrush(fg))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Fills a right-angled triangle in the chosen corner, with both legs size px long. The
        /// right and bottom edges use Width-1 and Height-1 so the triangle stays on the cell's last
        /// pixel row and column.
        /// </summary>
        public static void PaintQslFlag(QslIndicatorPosition position, Color fg, int size, DataGridViewCellPaintingEventArgs e)
        {
            GraphicsPath path = new GraphicsPath();
            int width = size;
            int height = size;

            switch (position)
            {
                // default shares the TopLeft case, so Left, Right and any unlisted value draw a
                // top-left flag.
                default:
                case QslIndicatorPosition.TopLeft:
                    path.AddPolygon(new Point[] { new Point(e.CellBounds.X,
                                                            e.CellBounds.Y),
                                                  new Point(e.CellBounds.X + width,
                                                            e.CellBounds.Y),
                                                  new Point(e.CellBounds.X,
                                                            e.CellBounds.Y + height) });
                    break;

                case QslIndicatorPosition.TopRight:
                    // Example: a cell at (0,0) of width 50 with size 8 gives the points (41,0),
                    // (49,0) and (49,8).
                    path.AddPolygon(new Point[] { new Point(e.CellBounds.X + e.CellBounds.Width - width - 1,
                                                            e.CellBounds.Y),
                                                  new Point(e.CellBounds.X + e.CellBounds.Width - 1,
                                                            e.CellBounds.Y),
                                                  new Point(e.CellBounds.X + e.CellBounds.Width - 1,
                                                            e.CellBounds.Y + height) });
                    break;

                // The vertical edge rises height px from the bottom-left corner, and the
                // hypotenuse runs to the point width px to its right.
                case QslIndicatorPosition.BottomLeft:
                    path.AddPolygon(new Point[] { new Point(e.CellBounds.X,
                                                            e.CellBounds.Y + e.CellBounds.Height - height - 1),
                                                  new Point(e.CellBounds.X + width,
                                                            e.CellBounds.Y + e.CellBounds.Height - 1),
                                                  new Point(e.CellBounds.X,
                                                            e.CellBounds.Y + e.CellBounds.Height - 1) });
                    break;

                case QslIndicatorPosition.BottomRight:
                    path.AddPolygon(new Point[] { new Point(e.CellBounds.X + e.CellBounds.Width - 1,
                                                            e.CellBounds.Y + e.CellBounds.Height - height - 1),
                                                  new Point(e.CellBounds.X + e.CellBounds.Width - 1,
                                                            e.CellBounds.Y + e.CellBounds.Height - 1),
                                                  new Point(e.CellBounds.X + e.CellBounds.Width - width - 1,
                                                            e.CellBounds.Y + e.CellBounds.Height - 1) });
                    break;
            }

            using (SolidBrush brush = new SolidBrush(fg))
            {
                e.Graphics.FillPath(brush, path);
            }
        }

        /// <summary>
        /// Fills a small square with sides of size minus 2 px in the top-right corner. Any other
        /// position leaves the path empty, so the fill paints nothing.
        /// </summary>
        public static void PaintOnlineFlag(QslIndicatorPosition position, Color fg, int size, DataGridViewCellPaintingEventArgs e)
        {
            GraphicsPath path = new GraphicsPath();
            // Each side is 2 px shorter than the QSL flag size, which keeps the square inside a
            // flag of the same size.
            int width = size - 2;
            int height = size - 2;

            switch (position)
            {
                case QslIndicatorPosition.TopRight:
                    // The square is inset 2 px from the right edge and 1 px from the top. Example:
                    // X=0, Width=50, size 8 gives the rectangle (42,1,6,6).
                    path.AddRectangle(new Rectangle(e.CellBounds.X + e.CellBounds.Width - width - 1 - 1,
                        e.CellBounds.Y + 1, width, height));
                    break;
            }

            // For positions other than TopRight the path has no figures, so this fill draws
            // nothing.
            using (SolidBrush brush = new SolidBrush(fg))
            {
                e.Graphics.FillPath(brush, path);
            }
        }
    }
}
