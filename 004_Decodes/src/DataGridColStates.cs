/*
 * Captures and builds width, display order and visibility settings for a grid's columns. Save
 * copies these from a live DataGridView, one state per column in Columns order; Default builds a
 * fixed set of 27 visible states sized from the font, and the other presets start from Default,
 * hide every state, then re-show a chosen subset. Widths come from measuring a repeated sample
 * character in the given font. Two private enums with the same member order supply the list
 * positions.
 */
namespace Decodes
{
    using GALNONIX.Common;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    [Serializable]
    [DataContract]
    public sealed class DataGridColState {
        #region Properties
        /// <summary>
        /// Defaults to true, so a state built with the parameterless constructor is visible, with
        /// zero width and display index zero.
        /// </summary>
        public bool   Visible      { get; set; } = true;
        public int    DisplayIndex { get; set; }
        public int    Width        { get; set; }
        #endregion


        #region Constructors ================================================
        public DataGridColState() {
        }

        /// <summary>
        /// Visible may be omitted and then defaults to true.
        /// </summary>
        public DataGridColState(int displayIndex,
                                int width,
                                bool visible = true) {
            DisplayIndex = displayIndex;
            Width        = width;
            Visible      = visible;
        }
        #endregion
    }

    [Serializable]
    [DataContract]
    public class DataGridColStates
    {
        #region Constructors ================================================
        /// <summary>
        /// Walks dgv.Columns by collection index, not by display order, so List[i] describes
        /// Columns[i] while DisplayIndex records where that column was shown; inserting at i into a
        /// list of length i appends. A grid with no columns yields an empty List.
        /// </summary>
        public static DataGridColStates Save(DataGridView dgv)
        {
            DataGridColStates ret = new ();

            for (int i = 0; i < dgv.Columns.Count; i++) {
                var column = dgv.Columns[i];
                ret.List.Insert(i, new DataGridColState(column.DisplayIndex, column.Width, column.Visible));
            }
            return ret;
        }

        /// <summary>
        /// Builds the full preset: 27 states, all visible, where each state's display index equals
        /// its list position, from InstanceName at 0 to Exchange at 26. Widths are measured with
        /// the given font, so a larger font gives wider columns.
        /// </summary>
        public static DataGridColStates Default(Font font) {
            DataGridColStates ret = new ();

            // The list index comes from the enum and the display index is a literal; here the two
            // match for every entry, 0 through 26.
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.InstanceName, new DataGridColState(0                                                                                  , GetWidth( 4,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.CQType      , new DataGridColState(1                                                                                  , GetWidth( 2,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Callsign    , new DataGridColState(2                                                                                  , GetWidth(12,     font), true));
            // Date passes digits true, so its width is measured on 9 'H' characters instead of
            // 'M'; the same flag marks Time, CQZ and the DB to Bearing block.
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Date        , new DataGridColState(3                                                                                  , GetWidth( 9,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Time        , new DataGridColState(4                                                                                  , GetWidth( 7,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.ModeVal     , new DataGridColState(5                                                                                  , GetWidth( 6,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.BandVal     , new DataGridColState(6                                                                                  , GetWidth( 4,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Dxcc        , new DataGridColState(7                                                                                  , GetWidth( 3,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Cont        , new DataGridColState(8                                                                                  , GetWidth( 2,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.State       , new DataGridColState(9                                                                                  , GetWidth( 2,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Grid        , new DataGridColState(10                                                                                 , GetWidth( 4,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Prefix      , new DataGridColState(11                                                                                 , GetWidth( 3,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.CQZ         , new DataGridColState(12                                                                                 , GetWidth( 2,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Mthon       , new DataGridColState(13                                                                                 , GetWidth( 2,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.WantedCall  , new DataGridColState(14                                                                                 , GetWidth( 1,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Lotw        , new DataGridColState(15                                                                                 , GetWidth( 1,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Eqsl        , new DataGridColState(16                                                                                 , GetWidth( 1,     font), true));
            // Rating uses a fixed 40 rather than a measured width, so its column does not grow
            // with the font.
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Rating      , new DataGridColState(17                                                                                 , 40                , true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.DxccName    , new DataGridColState(18                                                                                 , GetWidth(20,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.StateName   , new DataGridColState(19                                                                                 , GetWidth(14,     font), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.DBVal       , new DataGridColState(20                                                                                 , GetWidth( 3,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.DTVal       , new DataGridColState(21                                                                                 , GetWidth( 4,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.DF          , new DataGridColState(22                                                                                 , GetWidth( 4,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.QRG         , new DataGridColState(23                                                                                 , GetWidth( 6,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.DistanceVal , new DataGridColState(24                                                                                 , GetWidth( 5,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.BearingVal  , new DataGridColState(25                                                                                 , GetWidth( 3,     font, true), true));
            ret.List.Insert((int)DataGridColDefaultDisplayIndex.Exchange    , new DataGridColState(26                                                                                 , GetWidth(20,     font), true));

            return ret;
        }

        /// <summary>
        /// Starts from Default, so widths and display order are kept, then hides all 27 states and
        /// shows only CQ type, callsign, time, rating and DB.
        /// </summary>
        public static DataGridColStates DefaultMin(Font font) {
            DataGridColStates ret = Default(font);

            // The bounds span the first and last enum members, so the loop covers every entry
            // Default inserts; a member added after Exchange would stay visible unless the bound
            // moves with it.
            for (int i = (int)DataGridColDefaultDisplayIndex.InstanceName; i <= (int)DataGridColDefaultDisplayIndex.Exchange; i++) {
                ret.List[i].Visible = false;
            }

            // DataGridColIndex has the same member order as DataGridColDefaultDisplayIndex, so its
            // values address the same list entries Default filled; reordering one enum without the
            // other would switch on the wrong columns.
            ret.List[(int)DataGridColIndex.CQType ].Visible = true;
            ret.List[(int)DataGridColIndex.Callsign ].Visible = true;
            ret.List[(int)DataGridColIndex.Time ].Visible = true;
            ret.List[(int)DataGridColIndex.Rating ].Visible = true;
            ret.List[(int)DataGridColIndex.DBVal ].Visible = true;

            return ret;
        }

        /// <summary>
        /// Same as DefaultMin with DF and Exchange also shown, seven columns in all.
        /// </summary>
        public static DataGridColStates DefaultMinExch(Font font) {
            DataGridColStates ret = Default(font);

            for (int i = (int)DataGridColDefaultDisplayIndex.InstanceName; i <= (int)DataGridColDefaultDisplayIndex.Exchange; i++) {
                ret.List[i].Visible = false;
            }

            ret.List[(int)DataGridColIndex.CQType   ].Visible = true;
            ret.List[(int)DataGridColIndex.Callsign ].Visible = true;
            ret.List[(int)DataGridColIndex.Time     ].Visible = true;
            ret.List[(int)DataGridColIndex.Rating   ].Visible = true;
            ret.List[(int)DataGridColIndex.DBVal    ].Visible = true;
            ret.List[(int)DataGridColIndex.DF       ].Visible = true;
            ret.List[(int)DataGridColIndex.Exchange ].Visible = true;

            return ret;
        }

        /// <summary>
        /// Shows CQ type, callsign, time and DB plus every entry from Dxcc through Eqsl, fourteen
        /// columns in all; unlike DefaultMin, Rating stays hidden.
        /// </summary>
        public static DataGridColStates DefaultTriggered(Font font) {
            DataGridColStates ret = Default(font);

            for (int i = (int)DataGridColDefaultDisplayIndex.InstanceName; i <= (int)DataGridColDefaultDisplayIndex.Exchange; i++) {
                ret.List[i].Visible = false;
            }

            ret.List[(int)DataGridColIndex.CQType ].Visible = true;
            ret.List[(int)DataGridColIndex.Callsign ].Visible = true;
            ret.List[(int)DataGridColIndex.Time ].Visible = true;
            ret.List[(int)DataGridColIndex.DBVal ].Visible = true;

            ret.List[(int)DataGridColIndex.Dxcc ].Visible = true;
            ret.List[(int)DataGridColIndex.Cont ].Visible = true;
            ret.List[(int)DataGridColIndex.State ].Visible = true;
            ret.List[(int)DataGridColIndex.Grid ].Visible = true;
            ret.List[(int)DataGridColIndex.Prefix ].Visible = true;
            ret.List[(int)DataGridColIndex.CQZ ].Visible = true;
            ret.List[(int)DataGridColIndex.Mthon  ].Visible = true;
            ret.List[(int)DataGridColIndex.WantedCall ].Visible = true;
            ret.List[(int)DataGridColIndex.Lotw ].Visible = true;
            ret.List[(int)DataGridColIndex.Eqsl ].Visible = true;

            return ret;
        }

        /// <summary>
        /// Same fourteen columns as DefaultTriggered plus Exchange, fifteen in all.
        /// </summary>
        public static DataGridColStates DefaultTriggeredExch(Font font) {
            DataGridColStates ret = Default(font);

            for (int i = (int)DataGridColDefaultDisplayIndex.InstanceName; i <= (int)DataGridColDefaultDisplayIndex.Exchange; i++) {
                ret.List[i].Visible = false;
            }

            ret.List[(int)DataGridColIndex.CQType ].Visible = true;
            ret.List[(int)DataGridColIndex.Callsign ].Visible = true;
            ret.List[(int)DataGridColIndex.Time ].Visible = true;
            ret.List[(int)DataGridColIndex.DBVal ].Visible = true;

            ret.List[(int)DataGridColIndex.Dxcc ].Visible = true;
            ret.List[(int)DataGridColIndex.Cont ].Visible = true;
            ret.List[(int)DataGridColIndex.State ].Visible = true;
            ret.List[(int)DataGridColIndex.Grid ].Visible = true;
            ret.List[(int)DataGridColIndex.Prefix ].Visible = true;
            ret.List[(int)DataGridColIndex.CQZ ].Visible = true;
            ret.List[(int)DataGridColIndex.Mthon  ].Visible = true;
            ret.List[(int)DataGridColIndex.WantedCall ].Visible = true;
            ret.List[(int)DataGridColIndex.Lotw ].Visible = true;
            ret.List[(int)DataGridColIndex.Eqsl ].Visible = true;
            ret.List[(int)DataGridColIndex.Exchange ].Visible = true;

            return ret;
        }

        /// <summary>
        /// Leaves only the callsign column visible; every other state keeps its width and display
        /// index but is hidden.
        /// </summary>
        public static DataGridColStates DefaultCallOnly(Font font) {
            DataGridColStates ret = Default(font);

            for(int i = (int)DataGridColDefaultDisplayIndex.InstanceName; i <= (int)DataGridColDefaultDisplayIndex.Exchange; i++) {
                ret.List[i].Visible = false;
            }

            ret.List[(int)DataGridColIndex.Callsign].Visible = true;

            return ret;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Column states indexed by column position; Save and Default fill it in ascending order,
        /// so each Insert lands at the end.
        /// </summary>
        public List<DataGridColState> List    { get; set; } = new List<DataGridColState>();
        #endregion

        #region Helpers ================================================

        /// <summary>
        /// Measures a string of charCount copies of 'H' when digits is true and 'M' otherwise; for
        /// example charCount 3 with digits false measures "MMM" and with digits true measures
        /// "HHH".
        /// </summary>
        private static int GetWidth(int charCount, Font font, bool digits = false) {
            return GetWidth(new string(digits ? 'H' : 'M', charCount), font);
        }

        /// <summary>
        /// Returns the width that Gui.MinTextSize reports for the text and font with left and right
        /// padding, plus 10.
        /// </summary>
        private static int GetWidth(string text, Font font) {
            return Gui.MinTextSize(text, font, TextFormatFlags.LeftAndRightPadding).Width + 10;
        }
        #endregion

        /// <summary>
        /// Supplies list positions for Default and the loop bounds in the presets; its 27 members
        /// run from 0 to 26 in declaration order.
        /// </summary>
        enum DataGridColDefaultDisplayIndex {
            InstanceName,
            CQType      ,
            Callsign    ,
            Date        ,
            Time        ,
            ModeVal     ,
            BandVal     ,
            Dxcc        ,
            Cont        ,
            State       ,
            Grid        ,
            Prefix      ,
            CQZ         ,
            Mthon       ,
            WantedCall  ,
            Lotw        ,
            Eqsl        ,
            Rating     ,
            DxccName    ,
            StateName   ,
            DBVal       ,
            DTVal       ,
            DF          ,
            QRG         ,
            DistanceVal ,
            BearingVal  ,
            Exchange    ,
        }

        /// <summary>
        /// Used by the presets to pick which entries to show; it mirrors the order of the enum
        /// above, so both give the same position for the same name.
        /// </summary>
        enum DataGridColIndex {
            InstanceName,
            CQType      ,
            Callsign    ,
            Date        ,
            Time        ,
            ModeVal     ,
            BandVal     ,
            Dxcc        ,
            Cont        ,
            State       ,
            Grid        ,
            Prefix      ,
            CQZ         ,
            Mthon       ,
            WantedCall  ,
            Lotw        ,
            Eqsl        ,
            Rating     ,
            DxccName    ,
            StateName   ,
            DBVal       ,
            DTVal       ,
            DF          ,
            QRG         ,
            DistanceVal ,
            BearingVal  ,
            Exchange    ,
        }
    }
}
