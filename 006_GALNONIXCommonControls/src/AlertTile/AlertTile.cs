/*
 * A custom-painted WinForms tile that shows one decoded station entry: callsign, country, state,
 * signal, mode and a status line as text, a segmented level bar, a border and five small shaped
 * flags. Each visual part has a props object whose change event is routed to a Changed handler,
 * which either just invalidates the part's stored rectangle or first recomputes that rectangle,
 * and for flags the shape path, through a Resize method. The Paint handler then draws every part
 * from those stored rectangles in a fixed back-to-front order, and draws nothing while BeginUpdate
 * is in effect. Data changes fan out through DataChanged to the matching Refresh methods and, for
 * most fields, rebuild the status line as well. A timer swaps fore and back colors while flashing,
 * and the colors saved when flashing starts are put back when it stops.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using GALNONIX.Common;

namespace GALNONIX.CommonControls.AlertTile
{
    /// <summary>
    /// Owns one props object per visual part plus the Data values; the Changed, Resize and Paint
    /// methods all read and write those objects, so they are the state shared between change
    /// handling and painting.
    /// </summary>
    public class AlertTile : UserControl
    {
        #region Constants

        /// <summary>
        /// Property-grid category given to every public property and event through [Category], so
        /// the tile's own settings appear together in one group.
        /// </summary>
        private const string Category = "_Properties";

        /// <summary>
        /// Used both by TextRenderer.MeasureText in the Resize methods and by TextRenderer.DrawText
        /// in PaintText, so a measured rectangle matches the drawn text: one line, no '&amp;'
        /// mnemonic handling, no extra GDI padding, and an ellipsis when the text is cut at the
        /// right edge.
        /// </summary>
        private const TextFormatFlags TextFlags = TextFormatFlags.EndEllipsis |
                                                  TextFormatFlags.NoPrefix |
                                                  TextFormatFlags.SingleLine |
                                                  TextFormatFlags.NoPadding;

        #endregion

        #region Delegates

        /// <summary>
        /// Event signatures carry only the tile itself as sender; no mouse position or event
        /// arguments are forwarded to subscribers.
        /// </summary>
        public delegate void TileClick(object sender);

        public delegate void TileDoubleClick(object sender);

        public delegate void TileEnter(object sender);

        public delegate void TileLeave(object sender);

        #endregion

        #region Fields

        /// <summary>
        /// Snapshot of every part's colors, filled by FlashChanged when flashing starts and written
        /// back when it stops; TmrFlash_Tick reads only its callsign fore and back pair while
        /// flashing.
        /// </summary>
        private readonly ColorState colorState = new ColorState();

        /// <summary>
        /// Backing value for the AutoSize override; it is never passed to the base Control, so
        /// WinForms' own auto-size layout is not involved.
        /// </summary>
        private bool autoSize;

        /// <summary>
        /// Flash phase flipped at the end of each timer tick; it starts false, so the first tick
        /// shows the callsign colors swapped.
        /// </summary>
        private bool blinkState;

        /// <summary>
        /// Holds the width and height last passed to ChangeSize.
        /// </summary>
        private Size lastClientSize = new Size(0, 0);

        /// <summary>
        /// When true, painting takes colors from TextCallsign instead of each part's own settings,
        /// so the whole tile follows the callsign's fore and back colors.
        /// </summary>
        private bool matchColors = true;

        /// <summary>
        /// Set between BeginUpdate and EndUpdate; while true AlertTile_Paint returns at once and
        /// nothing is drawn.
        /// </summary>
        private bool updating;

        /// <summary>
        /// The WinForms tooltip attached to this control; ToolTipChanged copies the settings from
        /// the ToolTip props object into it.
        /// </summary>
        private ToolTip toolTip;

        /// <summary>
        /// Flash timer created in InitializeComponent with a 750 ms interval; its Enabled state
        /// follows Flash.Enabled through FlashChanged.
        /// </summary>
        private Timer tmrFlash;

        #endregion

        #region Properties

        /// <summary>
        /// The constructor attaches ChangedBorder to the object created here, so change its members
        /// rather than assigning a new BorderProps, or later changes will not reach the handler;
        /// the same holds for every props property below. Content serialization makes the designer
        /// write the members of the existing object instead of creating a new one.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BorderProps Border { get; set; } = new BorderProps();

        /// <summary>
        /// Holds the displayed values such as callsign, country, signal, mode, the IsCq, IsB4,
        /// IsLotw and IsEqsl flags, the alert switches and the level; its change event drives
        /// DataChanged, which refreshes only the parts tied to the changed field.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataProps Data { get; set; } = new DataProps();

        /// <summary>
        /// Each flag props object supplies position, size, padding, shape type and color, and
        /// stores the ClientRectangle and GPath computed by its Resize method; the flag is drawn
        /// only when its Visible is set and the matching Data flag is true.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlagProps FlagB4 { get; set; } = new FlagProps();

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlagProps FlagCq { get; set; } = new FlagProps();

        // Flags LOTW, EQSL
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlagProps FlagEqsl { get; set; } = new FlagProps();

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlagProps FlagLotw { get; set; } = new FlagProps();

        // Flag Msg
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlagProps FlagTxtMsg { get; set; } = new FlagProps();

        /// <summary>
        /// Flash settings; only a change of Flash.Enabled starts or stops the timer in
        /// FlashChanged, and Flash.Interval is copied to the timer at that moment.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlashProps Flash { get; set; } = new FlashProps();
        /// <summary>
        /// Order this tile received in tilepanel
        /// </summary>
        [Category(Category)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index { get; set; } = -1;

        /// <summary>
        /// Level bar settings; the number of segments comes from Data.Level, while this object
        /// gives orientation, style, segment sizes, gap, padding, position and the ClientRectangle
        /// computed by ResizeLevel.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LevelProps Level { get; set; } = new LevelProps();

        /// <summary>
        /// Backing fields for the Margin and Padding properties below, hidden from the debugger's
        /// variable view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Padding margin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Padding padding;

        /// <summary>
        /// Each text props object carries font, colors, padding and position, plus the
        /// BackRectangle (padded block) and TextRectangle (measured text area) that its Resize
        /// method computes and its Paint method uses.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextProps TextB4 { get; set; } = new TextProps();

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextProps TextCallsign { get; set; } = new TextProps();

        // Country
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextProps TextCountry { get; set; } = new TextProps();

        // Mode
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextProps TextMode { get; set; } = new TextProps();

        // Signal
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextProps TextSignal { get; set; } = new TextProps();

        // State
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextProps TextState { get; set; } = new TextProps();

        /// <summary>
        /// Status line settings; its Show switches choose which pieces SetStatusText joins into
        /// TextStatus.Text, which is then measured and painted like the other text parts.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StatusProps TextStatus { get; set; } = new StatusProps();

        /// <summary>
        /// Tile settings: Size fixes the control's runtime size through SetBoundsCore and
        /// ChangeSize, and Color or the two gradient colors fill the background in PaintTile.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TileProps Tile { get; set; } = new TileProps();

        /// <summary>
        /// Settings copied into the toolTip field by ToolTipChanged; SetTooltipData fills its Title
        /// and Text from Data.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolTipProps ToolTip { get; set; } = new ToolTipProps();

        /// <summary>
        /// Raised from the control's MouseClick; the three events below likewise follow
        /// DoubleClick, MouseEnter and MouseLeave, all wired in InitializeComponent.
        /// </summary>
        [Category(Category)]
        public event TileClick OnTileClick;

        [Category(Category)]
        public event TileDoubleClick OnTileDoubleClick;

        [Category(Category)]
        public event TileEnter OnTileEnter;

        [Category(Category)]
        public event TileLeave OnTileLeave;

        #endregion

        #region Constructor and Dispose

        /// <summary>
        /// Property initializers have already built every props object before this body runs, so
        /// the subscriptions below attach to those instances.
        /// </summary>
        public AlertTile()
        {
            // Creates the tooltip, flash timer and context menu and hooks Paint and the mouse
            // events; it must run before anything touches tmrFlash or toolTip.
            InitializeComponent();

            // Subscribe to child class change events
            Tile.TilePropChanged += TileChanged;
            // Each text part has its own handler so a change repaints and re-measures only that
            // part's rectangle.
            TextCallsign.TextPropChanged += ChangedTextCallsign;
            TextCountry.TextPropChanged += ChangedTextCountry;
            TextState.TextPropChanged += ChangedTextState;
            TextSignal.TextPropChanged += ChangedTextSignal;
            TextMode.TextPropChanged += ChangedTextMode;
            TextB4.TextPropChanged += ChangedTextB4;
            // The status part raises its own StatusPropChanged; its handler also rebuilds the
            // status string before measuring.
            TextStatus.StatusPropChanged += ChangedTextStatus;
            Level.LevelPropChanged += ChangedLevel;
            // Data changes are routed by field in DataChanged rather than repainting the whole
            // tile.
            Data.DataPropChanged += DataChanged;
            ToolTip.ToolTipPropChanged += ToolTipChanged;
            Border.BorderPropsChanged += ChangedBorder;
            // The five flag parts each map to a handler that invalidates or re-places only that
            // flag.
            FlagLotw.FlagPropsChanged += ChangedFlagLotw;
            FlagEqsl.FlagPropsChanged += ChangedFlagEqsl;
            FlagCq.FlagPropsChanged += ChangedFlagCq;
            FlagB4.FlagPropsChanged += ChangedFlagB4;
            FlagTxtMsg.FlagPropsChanged += ChangedFlagTxtMsg;
            // Flash changes start or stop the timer and save or restore the colors.
            Flash.FlashPropsChanged += FlashChanged;

            // UserControl has a transparency relationship issue that fills the control
            // background with the parent background color.  This actually performs the border
            // paint twice.  Due to possible transparency colors, we can't do much about this
            // and must live with it.  If you want to avoid it, control the background color
            // of the form/container that holds the control instead.
            //
            // If only trasparency didn't mean ARGB color values where A = 0.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // We support redrawing.
            SetStyle(ControlStyles.ResizeRedraw, true);
            // UserPaint with AllPaintingInWmPaint lets the control draw both background and
            // content in the single Paint pass, so the background is not erased separately before
            // AlertTile_Paint runs.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // We double-buffer for a flicker/jitter free resize / redraw
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #endregion

        #region Event Declarations

        #endregion

        #region Event Subscriptions

        #endregion

        #region Event Handlers

        #endregion

        #region Public Methods

        #endregion

        #region Get/Set

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get => autoSize;
            set
            {
                // An unchanged value returns early so the status line is not re-measured
                // needlessly.
                if (autoSize == value)
                    return;
                autoSize = value;
                // Only the status part is re-measured; the flag does not resize the control
                // itself.
                ResizeTextStatus();
            }
        }

        /// <summary>
        /// Area left for content once OffsetFromBorder is removed on each side; a 149 x 43 client
        /// area with an offset of 6 on every side gives 137 x 31. With the border disabled it
        /// equals the client rectangle's size.
        /// </summary>
        public Size ContentMaxSize
        {
            get
            {
                Padding offset = OffsetFromBorder();

                return new Size(ClientRectangle.Width - offset.Left - offset.Right,
                    ClientRectangle.Height - offset.Top - offset.Bottom);
            }
        }

        /// <summary>
        /// Hides Control.Margin; the value lives only in the margin field and is not passed to the
        /// base class, so it takes no part in WinForms layout.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Padding Margin
        {
            get => margin;
            set => margin = value;
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool MatchColors
        {
            get => matchColors;
            // The setter only stores the flag; the new colors appear on the next paint.
            set
            {
                if (matchColors == value)
                    return;

                matchColors = value;
            }
        }

        /// <summary>
        /// Also kept only in the padding field; base Control.Padding is hidden by new and left
        /// unchanged.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new Padding Padding
        {
            get => padding;
            set => padding = value;
        }

        /// <summary>
        /// Hides Control.Tag with a separate auto-property; Clear resets it to an empty string.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new object Tag { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Pair with EndUpdate around a batch of property changes: layout is suspended and painting
        /// is skipped until EndUpdate. The flag is a plain bool, not a counter, so nested
        /// BeginUpdate calls are all ended by the first EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            Debug.WriteLine(">>> BeginUpdate");
            SuspendLayout();
            updating = true;
        }

        /// <summary>
        ///     Clears all text fields. Sets colors default except for tile.
        /// </summary>
        public void Clear()
        {
            // Only callsign and country are emptied and their colors reset to the system control
            // colors; state, signal, mode, level and the CQ, B4 and TxtMsg flags keep their
            // current values.
            Data.Callsign = string.Empty;
            TextCallsign.ForeColor = SystemColors.ControlText;
            TextCallsign.BackColor = SystemColors.Control;

            Data.Country = string.Empty;
            TextCountry.ForeColor = SystemColors.ControlText;
            TextCountry.BackColor = SystemColors.Control;

            // Only the Lotw and Eqsl flags are hidden here.
            FlagLotw.Visible = false;
            FlagEqsl.Visible = false;
            FlagLotw.Color = SystemColors.ControlText;
            FlagEqsl.Color = SystemColors.ControlText;

            ToolTip.Text = string.Empty;
            ToolTip.Icon = ToolTipIcon.None;

            // Tag becomes an empty string, not null.
            Tag = string.Empty;

            // The timer is switched off directly and Flash.Enabled is not touched; Refresh then
            // invalidates and repaints at once.
            tmrFlash.Enabled = false;
            Refresh();
        }

        /// <summary>
        /// Resumes layout and clears the flag so later paints draw again; it does not call
        /// Invalidate itself, so changes made during the update show on the next invalidation such
        /// as RefreshAll.
        /// </summary>
        public void EndUpdate()
        {
            Debug.WriteLine("<<< EndUpdate");

            ResumeLayout();
            updating = false;
        }

        /// <summary>
        /// Distance from each control edge to the content area: border margin, pen width and border
        /// padding summed per side. Example: margin 2, width 1 and padding 3 give 6 on that side; a
        /// disabled border gives 0 on every side. Flags and the level bar are placed with this
        /// value.
        /// </summary>
        public Padding OffsetFromBorder()
        {
            Padding offset;
            if (Border.Enabled)
                offset = new Padding(Border.Margin.Left + Border.Width + Border.Padding.Left,
                    Border.Margin.Top + Border.Width + Border.Padding.Top,
                    Border.Margin.Right + Border.Width + Border.Padding.Right,
                    Border.Margin.Bottom + Border.Width + Border.Padding.Bottom);
            else
                offset = new Padding(0);
            return offset;
        }

        /// <summary>
        /// Same sum without Border.Padding, that is the edge just inside the border line; margin 2
        /// and width 1 give 3.
        /// </summary>
        public Padding OffsetFromBorderLessPadding()
        {
            Padding offset = new Padding(0);
            if (Border.Enabled)
                offset = new Padding(Border.Margin.Left + Border.Width,
                    Border.Margin.Top + Border.Width,
                    Border.Margin.Right + Border.Width,
                    Border.Margin.Bottom + Border.Width);
            return offset;
        }

        /// <summary>
        /// Invalidates the whole control without recomputing any part's rectangle, so content is
        /// redrawn inside the rectangles already stored.
        /// </summary>
        public void RefreshAll()
        {
            Invalidate();
        }

        public void RefreshB4()
        {
            // TextChange.Text is not a color or visibility change, so ChangedTextB4 re-measures
            // and re-places TextB4 as well as invalidating it.
            ChangedTextB4(TextChange.Text);
        }

        public void RefreshFlagB4()
        {
            // FlagChange.Visible makes the handler only invalidate the flag's current rectangle;
            // its position and path are not recomputed. The other RefreshFlag methods behave the
            // same way.
            ChangedFlagB4(FlagChange.Visible);
        }

        public void RefreshFlagCQ()
        {
            ChangedFlagCq(FlagChange.Visible);
        }

        public void RefreshFlagEqsl()
        {
            ChangedFlagEqsl(FlagChange.Visible);
        }

        public void RefreshFlagLotw()
        {
            ChangedFlagLotw(FlagChange.Visible);
        }

        public void RefreshFlagTxtMsg()
        {
            ChangedFlagTxtMsg(FlagChange.Visible);
        }

        public void RefreshLevel()
        {
            // LevelChange.Value takes the resize branch of ChangedLevel, so the bar's rectangle is
            // recomputed for the new segment count.
            ChangedLevel(LevelChange.Value);
        }

        public void RefreshTextCallsign()
        {
            // Re-measuring the callsign moves its TextRectangle, so flags anchored to the callsign
            // head or tail are re-placed next; in the other order they would be placed against the
            // old text.
            ChangedTextCallsign(TextChange.Text);
            AdjustTextCallsignFlags();
        }

        public void RefreshTextCountry()
        {
            // Same ordering for flags anchored to the country text.
            ChangedTextCountry(TextChange.Text);
            AdjustTextCountryFlags();
        }

        public void RefreshTextMode()
        {
            ChangedTextMode(TextChange.Text);
        }

        public void RefreshTextSignal()
        {
            ChangedTextSignal(TextChange.Text);
        }

        public void RefreshTextState()
        {
            ChangedTextState(TextChange.Text);
        }

        public void RefreshTextStatus()
        {
            // StatusChange.Text takes the branch that rebuilds the status string before
            // re-measuring it.
            ChangedTextStatus(StatusChange.Text);
        }

        /// <summary>
        ///     Sets the level to the number of active alerts
        /// </summary>
        public void SetAlertLevel()
        {
            // Counts the alert switches that are set; eleven are checked, so the level ranges from
            // 0 to 11. Example: Callsign and Dxcc set with all others clear gives 2.
            int score = 0;

            if (Data.Alert.Callsign)
                score++;

            if (Data.Alert.Continent)
                score++;

            if (Data.Alert.CqZone)
                score++;

            if (Data.Alert.Dxcc)
                score++;

            if (Data.Alert.Grid)
                score++;

            if (Data.Alert.Keyword)
                score++;

            if (Data.Alert.Marathon)
                score++;

            if (Data.Alert.OwnCall)
                score++;

            if (Data.Alert.Prefix)
                score++;

            if (Data.Alert.State)
                score++;

            if (Data.Alert.County)
                score++;

            // Written to Data.Level, the same value PaintLevel uses as the segment count and
            // ResizeLevel uses to size the bar.
            Data.Level = score;
        }

        /// <summary>
        ///     Populate tooltip
        /// </summary>
        public void SetTooltipData()
        {
            // Title first, then text; both are built only from Data and the ToolTip Show switches,
            // so Data must be filled before this call.
            SetTooltipTitle();
            SetTooltipText();
        }

        /// <summary>
        ///     The overridden ToString method is used so the GridView print extension can identify decodes and print them
        ///     correctly.
        ///     Moving to a different decode display panel should not require changing the printing code.
        /// </summary>
        /// <returns>A string that sort of represents an object's identity.</returns>
        public override string ToString()
        {
            // Index is shown one-based, so a tile with Index 4 prints Decode #5 and one never
            // given an index (-1) prints Decode #0; the Lotw and Eqsl flags are formatted through
            // the YesNo extension.
            return string.Format("Decode #{0} : {1} : {2} : Lotw = {3} : Eqsl = {4}", Index + 1, Data.Callsign, Data.Country,
                Data.IsLotw.YesNo(), Data.IsEqsl.YesNo());
        }

        #endregion

        #region  Static Painting Routines

        /// <summary>
        /// PenAlignment.Inset keeps the whole pen width inside the given rectangle, so a wider pen
        /// grows inward instead of past the edges.
        /// </summary>
        internal static void DrawBorder(Color color, int width, int x, int y, int w, int h, PaintEventArgs e)
        {
            Pen p = new Pen(color, width) {Alignment = PenAlignment.Inset};
            e.Graphics.DrawRectangle(p, x, y, w, h);
            p.Dispose();
        }

        /// <summary>
        /// Draws segCount filled rectangles in one color. Ramp style changes each segment's
        /// thickness by one pixel so the bar tapers toward one end, with the position choosing the
        /// corner it grows from; Flat style draws equal segments.
        /// </summary>
        internal static void PaintLevelBar(
            int segCount, Color foreColor, Color backColor,
            Rectangle containerRect, Padding padding,
            ContentPosition position, LevelOrientation orientation, LevelStyle style,
            int segWidth, int segHeight, int segGap, bool paintBackground, PaintEventArgs e)
        {
            // A count of zero or less draws nothing, not even the background fill.
            if (segCount <= 0)
                return;

            #region Painting Background Fill

            // The fill covers the whole container, padding included; callers pass false when the
            // tile uses a gradient so the gradient shows through.
            if (paintBackground)
            {
                using (SolidBrush bgBrush = new SolidBrush(backColor))
                {
                    e.Graphics.FillRectangle(bgBrush, containerRect);
                }
            }

            #endregion

            #region Painting Level Tiles

            // Set on the shared Graphics, so it stays in effect for the parts painted after the
            // level bar in the same pass.
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            SolidBrush fgBrush = new SolidBrush(foreColor);

            // Segments start at the container's top-left corner moved in by the padding; the
            // bottom and right ramp cases recompute x or y from the opposite edge.
            int x = containerRect.Location.X + padding.Left;
            int y = containerRect.Location.Y + padding.Top;

            if (style == LevelStyle.Ramp)
            {
                if (orientation == LevelOrientation.Horizontal)
                {
                    // Horizontal segments run left to right, each segWidth wide and segGap apart;
                    // only their heights form the ramp, and segHeight is not used.
                    int dimX = segWidth;

                    switch (position)
                    {
                        case ContentPosition.TopLeft:
                            // Heights fall by one pixel per segment from 2 + segCount with tops
                            // aligned; 3 segments get heights 5, 4 and 3.
                            int dimY = 2 + segCount;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                x = x + dimX + segGap;
                                dimY = dimY - 1;
                            }
                            break;
                        case ContentPosition.TopRight:
                            // Heights rise from 2 by one per segment with tops aligned; 3 segments
                            // get heights 2, 3 and 4.
                            dimY = 2;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                x = x + dimX + segGap;
                                dimY = dimY + 1;
                            }
                            break;
                        case ContentPosition.BottomLeft:
                            dimY = 2 + segCount;
                            // The first, tallest segment ends at the container bottom less
                            // padding; each next one is one pixel shorter and one lower, so all
                            // bottoms stay on that line. With 3 segments and that bottom at 40, y
                            // runs 35, 36, 37 with heights 5, 4, 3.
                            y = containerRect.Location.Y + containerRect.Size.Height - padding.Bottom - dimY;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                x = x + dimX + segGap;
                                dimY = dimY - 1;
                                y = y + 1;
                            }
                            break;
                        case ContentPosition.BottomRight:
                            dimY = 2;
                            // Starts with height 2 ending at the padded bottom; each next segment
                            // grows by one and moves up one, keeping bottoms aligned. With the
                            // bottom at 40, y runs 38, 37, 36 with heights 2, 3, 4.
                            y = containerRect.Location.Y + containerRect.Size.Height - padding.Bottom - dimY;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                x = x + dimX + segGap;
                                dimY = dimY + 1;
                                y = y - 1;
                            }
                            break;
                    }
                }
                else if (orientation == LevelOrientation.Vertical)
                {
                    // Vertical segments run top to bottom, each segWidth tall; the ramp is in
                    // their widths, which start from 1 + segCount. Middle and center positions
                    // match no case in either orientation, so a ramp bar draws no segments there.
                    int dimY = segWidth;

                    switch (position)
                    {
                        case ContentPosition.TopLeft:
                            // Widths fall by one per segment with left edges aligned; 3 segments
                            // get widths 4, 3 and 2.
                            int dimX = 1 + segCount;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                y = y + dimY + segGap;
                                dimX = dimX - 1;
                            }
                            break;
                        case ContentPosition.TopRight:
                            dimX = 1 + segCount;
                            // The first segment's right edge sits at the container's right side
                            // less padding; each next one is one narrower and one pixel further
                            // right, so right edges stay aligned.
                            x = containerRect.Location.X + containerRect.Size.Width - padding.Right - dimX;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                y = y + dimY + segGap;
                                dimX = dimX - 1;
                                x = x + 1;
                            }
                            break;
                        case ContentPosition.BottomLeft:
                            // Widths grow from 2 by one per segment with left edges aligned.
                            dimX = 2;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                y = y + dimY + segGap;
                                dimX = dimX + 1;
                            }
                            break;
                        case ContentPosition.BottomRight:
                            dimX = 2;
                            // Widths grow from 2 while x moves left by one, keeping right edges
                            // aligned at the padded right side.
                            x = containerRect.Location.X + containerRect.Size.Width - padding.Right - dimX;
                            for (int i = 0; i < segCount; i++)
                            {
                                e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                                y = y + dimY + segGap;
                                dimX = dimX + 1;
                                x = x - 1;
                            }
                            break;
                    }
                }
            }
            else if (style == LevelStyle.Flat)
            {
                if (orientation == LevelOrientation.Horizontal)
                {
                    // Flat horizontal segments are all segWidth by segHeight, laid out from the
                    // padded top-left start whatever the position.
                    int dimX = segWidth;
                    int dimY = segHeight;

                    for (int i = 0; i < segCount; i++)
                    {
                        e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                        x = x + dimX + segGap;
                    }
                }
                else if (orientation == LevelOrientation.Vertical)
                {
                    // Vertical flat segments swap the roles: segWidth becomes the length along the
                    // run and segHeight the thickness.
                    int dimY = segWidth;
                    int dimX = segHeight;

                    for (int i = 0; i < segCount; i++)
                    {
                        e.Graphics.FillRectangle(fgBrush, x, y, dimX, dimY);
                        y = y + dimY + segGap;
                    }
                }
            }

            fgBrush.Dispose();

            #endregion
        }

        /// <summary>
        ///     Renders a string inside a free form rectangle according to text padding settings and given
        ///     Colors for text and background. Fills the <em>background</em> before drawing the text.
        /// </summary>
        /// <param name="text">
        ///     Text to paint with font and colors given.
        /// </param>
        /// <param name="font">
        ///     Font used to paint text. Must be dispose by caller.
        /// </param>
        /// <param name="foreColor">
        ///     Color to paint the text with.
        /// </param>
        /// <param name="backColor">
        ///     Color to paint the background fill with.
        /// </param>
        /// <param name="containerRect">
        ///     Rectangle that describes the bounds where the text gets rendered.
        /// </param>
        /// <param name="textPadding">
        ///     Margins to adjust the text within the containerRectangle given.
        /// </param>
        /// <param name="e">
        ///     PaintEventArgs given
        /// </param>
        internal static void PaintText(string text, Font font, Color foreColor, Color backColor,
            Rectangle containerRect, Padding textPadding, PaintEventArgs e)
        {
            // The text area is the container shrunk by textPadding on each side; a 60 x 20
            // container with padding 2 all round gives a 56 x 16 area starting 2 pixels in.
            Rectangle r = new Rectangle(
                new Point(
                    containerRect.Location.X + textPadding.Left,
                    containerRect.Location.Y + textPadding.Top),
                new Size(containerRect.Size.Width - textPadding.Left - textPadding.Right,
                    containerRect.Height - textPadding.Top - textPadding.Bottom));

            SolidBrush fontBrush = new SolidBrush(foreColor);
            Pen fontPen = new Pen(foreColor);

            // Antialiased GDI+ text; the hint stays set on the Graphics for later drawing in this
            // paint pass.
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            // The typographic format drops the extra spacing GDI+ adds by default; text stays on
            // one line, is trimmed with an ellipsis, shows no '&' hotkey and is aligned to the
            // top-left of the area.
            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic)
            {
                Trimming = StringTrimming.EllipsisCharacter,
                LineAlignment = StringAlignment.Near,
                Alignment = StringAlignment.Near,
                FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap |
                              StringFormatFlags.LineLimit | StringFormatFlags.NoClip,
                HotkeyPrefix = HotkeyPrefix.None
            };

            // Only the inner padded area is filled, not the full container, so the padding margin
            // keeps whatever was painted beneath it.
            SolidBrush bkGround = new SolidBrush(backColor);
            e.Graphics.FillRectangle(bkGround, r);
            bkGround.Dispose();

            e.Graphics.DrawString(text, font, fontBrush, r, stringFormat);
            stringFormat.Dispose();
            fontPen.Dispose();
            fontBrush.Dispose();
        }

        /// <summary>
        ///     Renders a string inside a free form rectangle according to text padding settings and given
        ///     Colors for text and background. Optionally fills the <em>background</em> before drawing the text.
        /// </summary>
        /// <param name="g">
        ///     GraphicsObject
        /// </param>
        /// <param name="txt">
        ///     Text to paint with font and colors given.
        /// </param>
        /// <param name="font">
        ///     Font used to paint text. Must be dispose by caller.
        /// </param>
        /// <param name="fgColor">
        ///     Color to paint the text with.
        /// </param>
        /// <param name="bgColor">
        ///     Color to paint the optional background fill with.
        /// </param>
        /// <param name="fgRect">
        ///     Rectangle that describes the anvas where the text gets rendered.
        /// </param>
        /// <param name="bgRect">
        ///     Rectangle that describes the containr where the text gets rendered.
        /// </param>
        /// <param name="paintBackground">
        ///     Paint background color over entire area.
        /// </param>
        /// <param name="flags">
        ///     Standard text flags including Elipse, NoPrefix, NoPadding, SingleLine
        /// </param>
        internal static void PaintText(Graphics g, string txt, Font font, Color fgColor, Color bgColor,
            Rectangle fgRect, Rectangle bgRect, bool paintBackground, TextFormatFlags flags)
        {
            // The background covers bgRect, the whole padded block, while the text goes into
            // fgRect inside it; with a gradient tile callers pass false and the gradient stays
            // visible behind the text.
            if (paintBackground)
            {
                using (SolidBrush bgBrush = new SolidBrush(bgColor))
                {
                    g.FillRectangle(bgBrush, bgRect);
                }
            }

            // GDI TextRenderer with the given flags; the Resize methods measure with the same
            // renderer and flags, so the text fits the rectangle it was measured for.
            TextRenderer.DrawText(g, txt, font, fgRect, fgColor, flags);
        }

        /// <summary>
        /// Draws in the same steps as the PaintEventArgs overload of PaintText: GDI+ DrawString
        /// into the padded area after filling that area with backColor.
        /// </summary>
        internal static void PaintTextNew(string text, Font font, Color foreColor, Color backColor,
            Rectangle containerRect, Padding textPadding, PaintEventArgs e)
        {
            Rectangle r = new Rectangle(
                new Point(
                    containerRect.Location.X + textPadding.Left,
                    containerRect.Location.Y + textPadding.Top),
                new Size(containerRect.Size.Width - textPadding.Left - textPadding.Right,
                    containerRect.Height - textPadding.Top - textPadding.Bottom));

            SolidBrush fontBrush = new SolidBrush(foreColor);
            Pen fontPen = new Pen(foreColor);

            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic)
            {
                Trimming = StringTrimming.EllipsisCharacter,
                LineAlignment = StringAlignment.Near,
                Alignment = StringAlignment.Near,
                FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap |
                              StringFormatFlags.LineLimit | StringFormatFlags.NoClip,
                HotkeyPrefix = HotkeyPrefix.None
            };

            SolidBrush bkGround = new SolidBrush(backColor);
            e.Graphics.FillRectangle(bkGround, r);
            bkGround.Dispose();

            e.Graphics.DrawString(text, font, fontBrush, r, stringFormat);
            stringFormat.Dispose();
            fontPen.Dispose();
            fontBrush.Dispose();
        }

        /// <summary>
        ///     CONSIDERED Part of <see cref="GALNONIX.Common.MiscLibrary" />
        /// </summary>
        /// <param name="sizeContainer">
        ///     Size Container
        /// </param>
        /// <param name="sizeContent">
        ///     Size Content
        /// </param>
        /// <param name="paddingContent">
        ///     Padding Content
        /// </param>
        /// <param name="xPad">
        ///     X padding
        /// </param>
        /// <param name="yPad">
        ///     Y padding
        /// </param>
        /// <param name="contentPosition">
        ///     Content position
        /// </param>
        /// <returns>
        ///     Rectangle constructed..
        /// </returns>
        internal static Rectangle RectangleFromContentPosition(Size sizeContainer, Size sizeContent,
            Padding paddingContent, int xPad, int yPad, ContentPosition contentPosition)
        {
            // Padding is added to the content size first, so the returned rectangle is the padded
            // block and its position refers to that outer size.
            sizeContent.Width = sizeContent.Width + paddingContent.Left + paddingContent.Right;
            sizeContent.Height = sizeContent.Height + paddingContent.Top + paddingContent.Bottom;

            // xPad and yPad are the distances from the container edges for edge-aligned positions;
            // centered positions ignore them. Example: container 149 x 43 and content 50 x 14 with
            // padding 2 on each side becomes 54 x 18, and MiddleCenter places it at (47, 12).
            int x = xPad;
            int y = yPad;

            switch (contentPosition)
            {
                case ContentPosition.TopLeft:
                    x = xPad;
                    y = yPad;
                    break;
                case ContentPosition.TopCenter:
                    x = (sizeContainer.Width - sizeContent.Width) / 2;
                    y = yPad;
                    break;
                case ContentPosition.TopRight:
                    x = sizeContainer.Width - xPad - sizeContent.Width;
                    y = yPad;
                    break;
                case ContentPosition.MiddleLeft:
                    x = xPad;
                    y = (sizeContainer.Height - sizeContent.Height) / 2;
                    break;
                case ContentPosition.MiddleCenter:
                    x = (sizeContainer.Width - sizeContent.Width) / 2;
                    y = (sizeContainer.Height - sizeContent.Height) / 2;
                    break;
                case ContentPosition.MiddleRight:
                    y = (sizeContainer.Height - sizeContent.Height) / 2;
                    x = sizeContainer.Width - xPad - sizeContent.Width;
                    break;
                case ContentPosition.BottomLeft:
                    x = xPad;
                    y = sizeContainer.Height - yPad - sizeContent.Height;
                    break;
                case ContentPosition.BottomCenter:
                    x = (sizeContainer.Width - sizeContent.Width) / 2;
                    y = sizeContainer.Height - yPad - sizeContent.Height;
                    break;
                case ContentPosition.BottomRight:
                    x = sizeContainer.Width - xPad - sizeContent.Width;
                    y = sizeContainer.Height - yPad - sizeContent.Height;
                    break;
                // UserDefined keeps the starting xPad, yPad position.
                case ContentPosition.UserDefined:
                    break;
            }

            Point p = new Point(x, y);

            Rectangle r = new Rectangle(p, sizeContent);
            return r;
        }

        /// <summary>
        /// Same placement rules as RectangleFromContentPositionNew; see that method for the
        /// arithmetic.
        /// </summary>
        internal static Rectangle RectangleFromContentPositionEx(Size sizeContainer, Size sizeContent,
            Padding paddingContent, Padding borderOffset, ContentPosition contentPosition)
        {
            sizeContent.Width = sizeContent.Width + paddingContent.Left + paddingContent.Right;
            sizeContent.Height = sizeContent.Height + paddingContent.Top + paddingContent.Bottom;

            int x = borderOffset.Left;
            int y = borderOffset.Left;

            switch (contentPosition)
            {
                case ContentPosition.TopLeft:
                    x = borderOffset.Left;
                    y = borderOffset.Top;
                    break;
                case ContentPosition.TopCenter:
                    x = (sizeContainer.Width - borderOffset.Left - borderOffset.Right - sizeContent.Width) / 2 +
                        borderOffset.Left;
                    y = borderOffset.Top;
                    break;
                case ContentPosition.TopRight:
                    x = sizeContainer.Width - borderOffset.Right - sizeContent.Width;
                    y = borderOffset.Top;
                    break;
                case ContentPosition.MiddleLeft:
                    x = borderOffset.Left;
                    y = (sizeContainer.Height - borderOffset.Top - borderOffset.Bottom - sizeContent.Height) / 2 +
                        borderOffset.Top;
                    break;
                case ContentPosition.MiddleCenter:
                    x = (sizeContainer.Width - borderOffset.Left - borderOffset.Right - sizeContent.Width) / 2 +
                        borderOffset.Left;
                    y = (sizeContainer.Height - borderOffset.Top - borderOffset.Bottom - sizeContent.Height) / 2 +
                        borderOffset.Top;
                    break;
                case ContentPosition.MiddleRight:
                    x = sizeContainer.Width - borderOffset.Right - sizeContent.Width;
                    y = (sizeContainer.Height - borderOffset.Top - borderOffset.Bottom - sizeContent.Height) / 2 +
                        borderOffset.Top;
                    break;
                case ContentPosition.BottomLeft:
                    x = borderOffset.Left;
                    y = sizeContainer.Height - borderOffset.Bottom - sizeContent.Height;
                    break;
                case ContentPosition.BottomCenter:
                    x = (sizeContainer.Width - borderOffset.Left - borderOffset.Right - sizeContent.Width) / 2 +
                        borderOffset.Left;
                    y = sizeContainer.Height - borderOffset.Bottom - sizeContent.Height;
                    break;
                case ContentPosition.BottomRight:
                    x = sizeContainer.Width - borderOffset.Right - sizeContent.Width;
                    y = sizeContainer.Height - borderOffset.Bottom - sizeContent.Height;
                    break;
                case ContentPosition.UserDefined:
                    break;
            }

            Point p = new Point(x, y);

            Rectangle r = new Rectangle(p, sizeContent);
            return r;
        }

        /// <summary>
        /// Places padded content inside the area left by borderOffset: edge positions sit against
        /// the offset on that side, centered positions center within the inner area and add the
        /// leading offset back. Example: container 149 x 43, offset 6 all round, padded content 54
        /// x 18: MiddleCenter gives x = (149 - 12 - 54) / 2 + 6 = 47 and y = (43 - 12 - 18) / 2 + 6
        /// = 12; TopRight gives x = 89, y = 6.
        /// </summary>
        internal static Rectangle RectangleFromContentPositionNew(Size sizeContainer, Size sizeContent,
            Padding paddingContent, Padding borderOffset, ContentPosition contentPosition)
        {
            sizeContent.Width = sizeContent.Width + paddingContent.Left + paddingContent.Right;
            sizeContent.Height = sizeContent.Height + paddingContent.Top + paddingContent.Bottom;

            // These starting values are what UserDefined returns.
            int x = borderOffset.Left;
            int y = borderOffset.Left;

            switch (contentPosition)
            {
                case ContentPosition.TopLeft:
                    x = borderOffset.Left;
                    y = borderOffset.Top;
                    break;
                case ContentPosition.TopCenter:
                    x = (sizeContainer.Width - borderOffset.Left - borderOffset.Right - sizeContent.Width) / 2 +
                        borderOffset.Left;
                    y = borderOffset.Top;
                    break;
                case ContentPosition.TopRight:
                    x = sizeContainer.Width - borderOffset.Right - sizeContent.Width;
                    y = borderOffset.Top;
                    break;
                case ContentPosition.MiddleLeft:
                    x = borderOffset.Left;
                    y = (sizeContainer.Height - borderOffset.Top - borderOffset.Bottom - sizeContent.Height) / 2 +
                        borderOffset.Top;
                    break;
                case ContentPosition.MiddleCenter:
                    // Integer division rounds centered positions down; in the example above the 83
                    // spare pixels split as 41 before and 42 after.
                    x = (sizeContainer.Width - borderOffset.Left - borderOffset.Right - sizeContent.Width) / 2 +
                        borderOffset.Left;
                    y = (sizeContainer.Height - borderOffset.Top - borderOffset.Bottom - sizeContent.Height) / 2 +
                        borderOffset.Top;
                    break;
                case ContentPosition.MiddleRight:
                    x = sizeContainer.Width - borderOffset.Right - sizeContent.Width;
                    y = (sizeContainer.Height - borderOffset.Top - borderOffset.Bottom - sizeContent.Height) / 2 +
                        borderOffset.Top;
                    break;
                case ContentPosition.BottomLeft:
                    x = borderOffset.Left;
                    y = sizeContainer.Height - borderOffset.Bottom - sizeContent.Height;
                    break;
                case ContentPosition.BottomCenter:
                    x = (sizeContainer.Width - borderOffset.Left - borderOffset.Right - sizeContent.Width) / 2 +
                        borderOffset.Left;
                    y = sizeContainer.Height - borderOffset.Bottom - sizeContent.Height;
                    break;
                case ContentPosition.BottomRight:
                    x = sizeContainer.Width - borderOffset.Right - sizeContent.Width;
                    y = sizeContainer.Height - borderOffset.Bottom - sizeContent.Height;
                    break;
                case ContentPosition.UserDefined:
                    break;
            }

            Point p = new Point(x, y);

            Rectangle r = new Rectangle(p, sizeContent);
            return r;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Outside design mode the requested width and height are replaced by Tile.Size, so
        /// docking, anchoring or a parent's layout cannot resize the tile; only Tile.Size does. In
        /// the designer the requested size is kept so the tile can be sized by hand.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!DesignMode)
            {
                Debug.WriteLine($"{ClientSize} - {Tile.Size}");
                base.SetBoundsCore(x, y, Tile.Size.Width, Tile.Size.Height, specified);
            }
            else
            {
                base.SetBoundsCore(x, y, width, height, specified);
            }
        }

        #endregion

        #region Eventos

        #region Mouse events

        private void DDoubleClick(object sender, EventArgs e)
        {
            // Only the tile is passed on; with no subscribers the null-conditional call does
            // nothing.
            OnTileDoubleClick?.Invoke(this);
        }

        private void MMouseClick(object sender, EventArgs e)
        {
            OnTileClick?.Invoke(this);
        }

        private void MMouseEnter(object sender, EventArgs e)
        {
            OnTileEnter?.Invoke(this);
        }

        private void MMouseLeave(object sender, EventArgs e)
        {
            OnTileLeave?.Invoke(this);
        }

        #endregion

        #endregion

        #region  Misc Paints

        /// <summary>
        /// Re-measures and re-places every part. Text parts come first because flags anchored to
        /// the callsign or country read that text's TextRectangle, which must already be current.
        /// The prop string is only written to debug output.
        /// </summary>
        private void ResizeAll(string prop = "")
        {
            Debug.WriteLine("--- ResizeAll : " + prop);

            ResizeTextCallsign(prop);
            ResizeTextCountry(prop);
            ResizeTextState(prop);
            ResizeTextSignal(prop);
            ResizeTextMode(prop);
            ResizeTextB4(prop);
            ResizeTextStatus(prop);
            ResizeLevel(prop);
            ResizeFlagLotw(prop);
            ResizeFlagEqsl(prop);
            ResizeFlagCq(prop);
            ResizeFlagB4(prop);
            ResizeFlagTxtMsg(prop);
        }

        /// <summary>
        /// Re-places only the flags whose position is tied to the callsign text; called after the
        /// callsign's rectangle has been recomputed.
        /// </summary>
        private void AdjustTextCallsignFlags()
        {
            // FlagChange.Position is neither ALL nor Visible, so the handler takes its resize
            // branch and rebuilds the flag's rectangle and path.
            if ((FlagCq.Position == FlagPosition.CallsignHead) ||
                (FlagCq.Position == FlagPosition.CallsignTail))
                ChangedFlagCq(FlagChange.Position);
            if ((FlagB4.Position == FlagPosition.CallsignHead) ||
                (FlagB4.Position == FlagPosition.CallsignTail))
                ChangedFlagB4(FlagChange.Position);
            if ((FlagLotw.Position == FlagPosition.CallsignHead) ||
                (FlagLotw.Position == FlagPosition.CallsignTail))
                ChangedFlagLotw(FlagChange.Position);
            if ((FlagEqsl.Position == FlagPosition.CallsignHead) ||
                (FlagEqsl.Position == FlagPosition.CallsignTail))
                ChangedFlagEqsl(FlagChange.Position);
            if ((FlagTxtMsg.Position == FlagPosition.CallsignHead) ||
                (FlagTxtMsg.Position == FlagPosition.CallsignTail))
                ChangedFlagTxtMsg(FlagChange.Position);
        }

        /// <summary>
        /// Country counterpart of AdjustTextCallsignFlags, called after the country rectangle has
        /// been recomputed.
        /// </summary>
        private void AdjustTextCountryFlags()
        {
            if ((FlagCq.Position == FlagPosition.CountryHead) ||
                (FlagCq.Position == FlagPosition.CountryTail))
                ChangedFlagCq(FlagChange.Position);
            if ((FlagB4.Position == FlagPosition.CountryHead) ||
                (FlagB4.Position == FlagPosition.CountryTail))
                ChangedFlagB4(FlagChange.Position);
            if ((FlagLotw.Position == FlagPosition.CountryHead) ||
                (FlagLotw.Position == FlagPosition.CountryTail))
                ChangedFlagLotw(FlagChange.Position);
            if ((FlagEqsl.Position == FlagPosition.CountryHead) ||
                (FlagEqsl.Position == FlagPosition.CountryTail))
                ChangedFlagEqsl(FlagChange.Position);
            if ((FlagTxtMsg.Position == FlagPosition.CountryHead) ||
                (FlagTxtMsg.Position == FlagPosition.CountryTail))
                ChangedFlagTxtMsg(FlagChange.Position);
        }

        #endregion

        #region Undocumented / Design Time

        /// <summary>
        /// Entry point for all drawing, wired to Paint in InitializeComponent; every part draws
        /// from rectangles stored earlier by the Resize methods, and nothing is measured here.
        /// </summary>
        private void AlertTile_Paint(object sender, PaintEventArgs e)
        {
            if (updating)
                return;

            Debug.WriteLine("\n=== AlertTile_Paint");

            // order of painting is important and reflects something on Z level
            PaintTile(e);
            // Later calls draw over earlier ones: background first, then the text parts with the
            // callsign last among them, then the level bar, the border, and the flags on top of
            // everything.
            PaintTextCountry(e);
            PaintTextStatus(e);
            PaintTextState(e);
            PaintTextSignal(e);
            PaintTextMode(e);
            PaintTextB4(e);
            PaintTextCallsign(e);
            PaintLevel(e);
            PaintBorder(e);
            PaintFlagCq(e);
            PaintFlagB4(e);
            PaintFlagTxtMsg(e);
            PaintFlagLotw(e);
            PaintFlagEqsl(e);
        }

        private void AlertTile_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the radius, relative to an outer radius of 1, of the inner corners of a star
        /// drawn by joining every skip-th of num_points points on a unit circle; MakeStarPoints
        /// scales its inner points by this value.
        /// </summary>
        private double CalculateConcaveRadius(int num_points, int skip)
        {
            // Assume we are to pick vertices to draw a star where we
            // treat the points as if they were numbered 0 - (num_points - 1).
            // Let point A correspond to i = 0.
            // Let point B correspond to i = skip.
            // Let point C correspond to i = num_points.
            // Let point D correspond to i = num_points - skip.
            // Then the segments AB and CD intersect.
            const double tooSmall =
                0.33000001311302185; // Drawing.Drawing2D.GraphicsPath.AddLines behaves oddly with very small number here

            // Inputs with fewer than 5 points get the fixed fallback value instead of a computed
            // radius.
            if (num_points < 5)
            {
                // Segments AB and CD intersect only when skip >= num_points/2
                // so for this result to make any sense num_points must be at least 5.
                return tooSmall;
            }

            // Get the points.
            double dtheta = 2 * Math.PI / num_points;
            // Angles start at -pi/2, the top of the circle in screen coordinates where y grows
            // downward.
            double start_theta = -Math.PI / 2;
            // p0 is point 0 and p1 the point skip steps on; p2 is point 1 and p3 the point skip
            // steps back from it. The chords p0-p1 and p2-p3 cross at the inner corner lying
            // halfway between points 0 and 1.
            double theta0 = start_theta + dtheta * skip;
            double theta1 = start_theta + dtheta;
            double theta2 = theta1 - dtheta * skip;

            PointF p0 = new PointF((float) Math.Cos(start_theta), (float) Math.Sin(start_theta));
            PointF p1 = new PointF((float) Math.Cos(theta0), (float) Math.Sin(theta0));
            PointF p2 = new PointF((float) Math.Cos(theta1), (float) Math.Sin(theta1));
            PointF p3 = new PointF((float) Math.Cos(theta2), (float) Math.Sin(theta2));

            PointF intersection, p_A, p_B;

            // Only the intersection point is needed; the other outputs are discarded.
            FindIntersection(p0, p1, p2, p3, out _, out _,
                out intersection, out p_A, out p_B);

            // Distance of that corner from the circle's center at the origin: about 0.38 for 5
            // points with skip 2 and about 0.58 for 6 points with skip 2.
            double result = Math.Sqrt(intersection.X * intersection.X +
                                      intersection.Y * intersection.Y);
            return result;
        }

        /// <summary>
        /// Border changes alter OffsetFromBorder, on which every part's position depends, so the
        /// whole client area is invalidated and every part re-placed.
        /// </summary>
        private void ChangedBorder(BorderChange prop)
        {
            // While the control is disabled every Changed handler ignores notifications and leaves
            // stored rectangles as they were.
            if (!Enabled)
                return;
            Invalidate(ClientRectangle);
            ResizeAll(prop.ToString());
        }

        private void ChangedFlagB4(FlagChange prop)
        {
            if (!Enabled)
                return;
            // ALL and Visible only repaint the flag's current rectangle; any other flag change
            // also recomputes its rectangle and path. Invalidating the old rectangle first and
            // letting the Resize method invalidate the new one repaints both the area the flag
            // leaves and the area it moves to.
            if (prop == FlagChange.ALL || prop == FlagChange.Visible)
                Invalidate(FlagB4.ClientRectangle);
            else
            {
                Invalidate(FlagB4.ClientRectangle);
                ResizeFlagB4(prop.ToString());
            }
        }

        private void ChangedFlagCq(FlagChange prop)
        {
            if (!Enabled)
                return;
            if (prop == FlagChange.ALL || prop == FlagChange.Visible)
                Invalidate(FlagCq.ClientRectangle);
            else
            {
                Invalidate(FlagCq.ClientRectangle);
                ResizeFlagCq(prop.ToString());
            }
        }

        private void ChangedFlagEqsl(FlagChange prop)
        {
            if (!Enabled)
                return;
            if (prop == FlagChange.ALL || prop == FlagChange.Visible)
                Invalidate(FlagEqsl.ClientRectangle);
            else
            {
                Invalidate(FlagEqsl.ClientRectangle);
                ResizeFlagEqsl(prop.ToString());
            }
        }

        private void ChangedFlagLotw(FlagChange prop)
        {
            if (!Enabled)
                return;
            if (prop == FlagChange.ALL || prop == FlagChange.Visible)
                Invalidate(FlagLotw.ClientRectangle);
            else
            {
                Invalidate(FlagLotw.ClientRectangle);
                ResizeFlagLotw(prop.ToString());
            }
        }

        private void ChangedFlagTxtMsg(FlagChange prop)
        {
            if (!Enabled)
                return;
            if (prop == FlagChange.ALL || prop == FlagChange.Visible)
                Invalidate(FlagTxtMsg.ClientRectangle);
            else
            {
                Invalidate(FlagTxtMsg.ClientRectangle);
                ResizeFlagTxtMsg(prop.ToString());
            }
        }

        private void ChangedLevel(LevelChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == LevelChange.ForeColor ||
                prop == LevelChange.BackColor ||
                prop == LevelChange.Visible)
                Invalidate(Level.ClientRectangle);
            else
            {
                // The old area is invalidated before ResizeLevel computes and invalidates the new
                // one, so a shorter bar leaves no stale segments behind.
                Invalidate(Level.ClientRectangle);
                ResizeLevel(prop.ToString());
            }
        }

        private void ChangedTextB4(TextChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == TextChange.ForeColor ||
                prop == TextChange.BackColor ||
                prop == TextChange.Visible)
                Invalidate(TextB4.BackRectangle);
            else
            {
                // The text is re-measured even though the B4 text itself is fixed, so font and
                // padding changes take effect.
                Invalidate(TextB4.BackRectangle);
                ResizeTextB4(prop.ToString());
            }
        }

        private void ChangedTextCallsign(TextChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == TextChange.ForeColor ||
                prop == TextChange.BackColor ||
                prop == TextChange.Visible)
                Invalidate(TextCallsign.BackRectangle);
            else
            {
                // Re-measures the callsign only; flags anchored to the callsign are re-placed
                // through RefreshTextCallsign, not here.
                Invalidate(TextCallsign.BackRectangle);
                ResizeTextCallsign(prop.ToString());
            }
        }

        private void ChangedTextCountry(TextChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == TextChange.ForeColor ||
                prop == TextChange.BackColor ||
                prop == TextChange.Visible)
                Invalidate(TextCountry.BackRectangle);
            else
            {
                // Re-measures the country only; anchored flags follow through RefreshTextCountry.
                Invalidate(TextCountry.BackRectangle);
                ResizeTextCountry(prop.ToString());
            }
        }

        private void ChangedTextMode(TextChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == TextChange.ForeColor ||
                prop == TextChange.BackColor ||
                prop == TextChange.Visible)
                Invalidate(TextMode.BackRectangle);
            else
            {
                Invalidate(TextMode.BackRectangle);
                ResizeTextMode(prop.ToString());
            }
        }

        private void ChangedTextSignal(TextChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == TextChange.ForeColor ||
                prop == TextChange.BackColor ||
                prop == TextChange.Visible)
                Invalidate(TextSignal.BackRectangle);
            else
            {
                Invalidate(TextSignal.BackRectangle);
                ResizeTextSignal(prop.ToString());
            }
        }

        private void ChangedTextState(TextChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == TextChange.ForeColor ||
                prop == TextChange.BackColor ||
                prop == TextChange.Visible)
                Invalidate(TextState.BackRectangle);
            else
            {
                Invalidate(TextState.BackRectangle);
                ResizeTextState(prop.ToString());
            }
        }

        private void ChangedTextStatus(StatusChange prop)
        {
            if (!Enabled)
                return;

            // Simple color updates do no require rescaling. They were the most common update needed.
            if (prop == StatusChange.ForeColor ||
                prop == StatusChange.BackColor ||
                prop == StatusChange.Visible)
                Invalidate(TextStatus.BackRectangle);
            else
            {
                // The status string is rebuilt before measuring so ResizeTextStatus sizes the
                // rectangle for the new text.
                SetStatusText();
                Invalidate(TextStatus.BackRectangle);
                ResizeTextStatus(prop.ToString());
            }
        }

        /// <summary>
        /// All three overloads end in ChangeSize(int, int).
        /// </summary>
        private void ChangeSize()
        {
            ChangeSize(ClientSize.Width, ClientSize.Height);
        }

        private void ChangeSize(Size size)
        {
            ChangeSize(size.Width, size.Height);
        }

        /// <summary>
        /// Records the size, applies it as the client size, re-places every part and invalidates
        /// the whole control. At runtime SetBoundsCore replaces the requested size with Tile.Size.
        /// </summary>
        private void ChangeSize(int width, int height)
        {
            if (lastClientSize.Width != width)
                lastClientSize.Width = width;

            if (lastClientSize.Height != height)
                lastClientSize.Height = height;

            SetClientSizeCore(width, height);
            ResizeAll("ChangeSize");
            Invalidate(); // do it fully so we keep colors
        }

        /// <summary>
        /// Refreshes the part that shows the changed field, then, for fields that feed the status
        /// line, rebuilds and re-measures the status text too.
        /// </summary>
        private void DataChanged(DataChange prop)
        {
            if (!Enabled)
                return;
            switch (prop)
            {
                case DataChange.Callsign:
                    RefreshTextCallsign();
                    break;
                case DataChange.Country:
                    RefreshTextCountry();
                    break;
                case DataChange.Mode:
                    RefreshTextMode();
                    break;
                case DataChange.Signal:
                    RefreshTextSignal();
                    break;
                case DataChange.StateCode:
                    RefreshTextState();
                    break;
                case DataChange.IsLotw:
                    RefreshFlagLotw();
                    break;
                case DataChange.IsEqsl:
                    RefreshFlagEqsl();
                    break;
                case DataChange.IsCq:
                    RefreshFlagCQ();
                    break;
                // IsB4 drives both the B4 flag and the B4 text part.
                case DataChange.IsB4:
                    RefreshFlagB4();
                    RefreshB4();
                    break;
                case DataChange.TxtMsgOn:
                    RefreshFlagTxtMsg();
                    break;
                case DataChange.Level:
                    RefreshLevel();
                    break;
                // No tile part is refreshed for Continent or County; they appear only in the
                // tooltip text.
                case DataChange.Continent:
                    break;
                case DataChange.County:
                    break;
            }

            // Only these changes go on to refresh the status line; Callsign, Country, Level,
            // TxtMsgOn and any other field return here. ALL matches no case in the first switch
            // but still reaches the status refresh.
            switch (prop)
            {
                case DataChange.Signal:
                case DataChange.Mode:
                case DataChange.IsCq:
                case DataChange.IsB4:
                case DataChange.StateCode:
                case DataChange.IsLotw:
                case DataChange.IsEqsl:
                case DataChange.ALL:
                    break;
                default:
                    return;
            }

            RefreshTextStatus();
        }

        // Find the point of intersection between
        // the lines p1 --> p2 and p3 --> p4.
        private void FindIntersection(PointF p1, PointF p2, PointF p3, PointF p4,
            out bool lines_intersect, out bool segments_intersect,
            out PointF intersection,
            out PointF close_p1, out PointF close_p2)
        {
            // Get the segments' parameters.
            float dx12 = p2.X - p1.X;
            // Direction vectors of both lines; t1 and t2 below are positions along them, with 0 at
            // the first point and 1 at the second.
            float dy12 = p2.Y - p1.Y;
            float dx34 = p4.X - p3.X;
            float dy34 = p4.Y - p3.Y;

            // Solve for t1 and t2
            float denominator = dy12 * dx34 - dx12 * dy34;

            // Solves p1 + t1 * (p2 - p1) = p3 + t2 * (p4 - p3) by Cramer's rule; a zero
            // denominator with a non-zero numerator gives infinity in float arithmetic, which is
            // the parallel case handled below.
            float t1 =
                ((p1.X - p3.X) * dy34 + (p3.Y - p1.Y) * dx34)
                / denominator;
            if (float.IsInfinity(t1))
            {
                // The lines are parallel (or close enough to it).
                lines_intersect = false;
                segments_intersect = false;
                intersection = new PointF(float.NaN, float.NaN);
                close_p1 = new PointF(float.NaN, float.NaN);
                close_p2 = new PointF(float.NaN, float.NaN);
                return;
            }
            else
            {
                lines_intersect = true;
            }

            // t2 uses the negated denominator because it is solved from the other line's side of
            // the same equation.
            float t2 =
                ((p3.X - p1.X) * dy12 + (p1.Y - p3.Y) * dx12)
                / -denominator;

            // Find the point of intersection.
            intersection = new PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);

            // The segments intersect if t1 and t2 are between 0 and 1.
            segments_intersect =
                ((t1 >= 0) && (t1 <= 1) &&
                 (t2 >= 0) && (t2 <= 1));

            // Find the closest points on the segments.
            if (t1 < 0)
            {
                t1 = 0;
            }
            else if (t1 > 1)
            {
                t1 = 1;
            }

            if (t2 < 0)
            {
                t2 = 0;
            }
            else if (t2 > 1)
            {
                t2 = 1;
            }

            // Clamped parameters give the segment points nearest the line intersection; t1 = 1.5
            // is clamped to 1, so close_p1 becomes p2.
            close_p1 = new PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);
            close_p2 = new PointF(p3.X + dx34 * t2, p3.Y + dy34 * t2);
        }

        /// <summary>
        /// Adds the shape for flagType to a path the caller owns and passes in; FlagPathNew builds
        /// the same shapes into a path it returns.
        /// </summary>
        private void FlagPath(ref GraphicsPath gPath, Rectangle rect, FlagType flagType)
        {
            int x = rect.X;
            int y = rect.Y;
            int w = rect.Width;
            int h = rect.Height;

            switch (flagType)
            {
                case FlagType.FlagTopLeft:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.FlagTopRight:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y),
                        new Point(x + w, y + h)
                    });
                    break;
                case FlagType.FlagBotLeft:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.FlagBotRight:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x + w, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.TriangleUp:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x + w / 2, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.TriangleDown:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y),
                        new Point(x + w / 2, y + h)
                    });
                    break;
                case FlagType.TriangleLeft:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x + w, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h / 2)
                    });
                    break;
                case FlagType.TriangleRight:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y + h / 2),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.Circle:
                    gPath.AddEllipse(new Rectangle(x, y, w, h));
                    break;
                case FlagType.Star5Point:
                    gPath.AddPolygon(MakeStarPoints(-Math.PI / 2, 5, 2, rect));
                    break;
                case FlagType.Star6Point:
                    gPath.AddPolygon(MakeStarPoints(-Math.PI / 2, 6, 2, rect));
                    break;
                case FlagType.Rectangle:
                    gPath.AddRectangle(new Rectangle(x, y, w, h));
                    break;
                case FlagType.Diamond:
                    gPath.AddPolygon(new[]
                    {
                        new PointF(x + w / 2, y),
                        new PointF(x + w, y + h / 2),
                        new PointF(x + w / 2, y + h),
                        new PointF(x, y + h / 2)
                    });
                    break;
            }
        }

        /// <summary>
        /// Builds the outline of the flag shape inside rect. FlagTopLeft to FlagBotRight are right
        /// triangles cut along a diagonal with the right angle at the named corner; the Triangle
        /// shapes point toward the named side; stars come from MakeStarPoints starting at the top.
        /// A type with no case leaves the path empty, so nothing is filled.
        /// </summary>
        private GraphicsPath FlagPathNew(Rectangle rect, FlagType flagType)
        {
            // The caller owns the returned path; the ResizeFlag methods store it in the flag's
            // GPath for painting.
            GraphicsPath gPath = new GraphicsPath();

            int x = rect.X;
            int y = rect.Y;
            int w = rect.Width;
            int h = rect.Height;

            switch (flagType)
            {
                case FlagType.FlagTopLeft:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.FlagTopRight:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y),
                        new Point(x + w, y + h)
                    });
                    break;
                case FlagType.FlagBotLeft:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.FlagBotRight:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x + w, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.TriangleUp:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x + w / 2, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.TriangleDown:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y),
                        new Point(x + w / 2, y + h)
                    });
                    break;
                case FlagType.TriangleLeft:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x + w, y),
                        new Point(x + w, y + h),
                        new Point(x, y + h / 2)
                    });
                    break;
                case FlagType.TriangleRight:
                    gPath.AddPolygon(new[]
                    {
                        new Point(x, y),
                        new Point(x + w, y + h / 2),
                        new Point(x, y + h)
                    });
                    break;
                case FlagType.Circle:
                    gPath.AddEllipse(new Rectangle(x, y, w, h));
                    break;
                case FlagType.Star5Point:
                    gPath.AddPolygon(MakeStarPoints(-Math.PI / 2, 5, 2, rect));
                    break;
                case FlagType.Star6Point:
                    gPath.AddPolygon(MakeStarPoints(-Math.PI / 2, 6, 2, rect));
                    break;
                case FlagType.Rectangle:
                    gPath.AddRectangle(new Rectangle(x, y, w, h));
                    break;
                case FlagType.Diamond:
                    // w / 2 and h / 2 are integer divisions done before conversion to PointF, so a
                    // 9-pixel-wide diamond has its top point 4 pixels in.
                    gPath.AddPolygon(new[]
                    {
                        new PointF(x + w / 2, y),
                        new PointF(x + w, y + h / 2),
                        new PointF(x + w / 2, y + h),
                        new PointF(x, y + h / 2)
                    });
                    break;
            }

            return gPath;
        }

        /// <summary>
        /// Returns the flag's rectangle within the tile. Corner and side positions sit inside
        /// offset plus the flag padding; callsign and country positions sit just before or after
        /// that text's TextRectangle, one pixel beyond the padding, and are centered on it
        /// vertically.
        /// </summary>
        private Rectangle FlagRectangle(Size tile, Padding offset, Padding flagPad, FlagPosition flagPos,
            Size flagSize)
        {
            // These starting values are used as they are for any position with no case below.
            int flagX = offset.Left;
            int flagY = offset.Top;
            int w = flagSize.Width;
            int h = flagSize.Height;

            switch (flagPos)
            {
                case FlagPosition.TopLeft:
                    flagX = offset.Left + flagPad.Left;
                    flagY = offset.Top + flagPad.Top;
                    break;
                case FlagPosition.TopRight:
                    // Example: tile width 149, flag width 8, right offset 6 and right padding 1
                    // give x = 134.
                    flagX = tile.Width - w - offset.Right - flagPad.Right;
                    flagY = offset.Top + flagPad.Top;
                    break;
                case FlagPosition.BottomLeft:
                    flagX = offset.Left + flagPad.Left;
                    flagY = tile.Height - h - offset.Bottom - flagPad.Bottom;
                    break;
                case FlagPosition.BottomRight:
                    flagX = tile.Width - w - offset.Right - flagPad.Right;
                    flagY = tile.Height - h - offset.Bottom - flagPad.Bottom;
                    break;
                case FlagPosition.SideLeft:
                    flagX = offset.Left + flagPad.Left;
                    // Side positions center on the full tile height, ignoring the offsets and
                    // vertical padding.
                    flagY = (tile.Height - h) / 2;
                    break;
                case FlagPosition.SideRight:
                    flagX = tile.Width - w - offset.Right - flagPad.Right;
                    flagY = (tile.Height - h) / 2;
                    break;
                case FlagPosition.CallsignHead:
                    // Depends on TextCallsign.TextRectangle being current, which is why ResizeAll
                    // and RefreshTextCallsign place text before flags. A text rectangle starting
                    // at x 40 with an 8-pixel flag and right padding 1 puts the flag at x = 30.
                    flagX = TextCallsign.TextRectangle.Left - w - flagPad.Right - 1;
                    flagY = TextCallsign.TextRectangle.Top + TextCallsign.TextRectangle.Height / 2 - h / 2;
                    break;
                case FlagPosition.CallsignTail:
                    flagX = TextCallsign.TextRectangle.Left + TextCallsign.TextRectangle.Width + flagPad.Left + 1;
                    flagY = TextCallsign.TextRectangle.Top + TextCallsign.TextRectangle.Height / 2 - h / 2;
                    break;
                case FlagPosition.CountryHead:
                    flagX = TextCountry.TextRectangle.Left - w - flagPad.Right - 1;
                    flagY = TextCountry.TextRectangle.Top + TextCountry.TextRectangle.Height / 2 - h / 2;
                    break;
                case FlagPosition.CountryTail:
                    flagX = TextCountry.TextRectangle.Left + TextCountry.TextRectangle.Width + flagPad.Left + 1;
                    flagY = TextCountry.TextRectangle.Top + TextCountry.TextRectangle.Height / 2 - h / 2;
                    break;
            }

            Rectangle r = new Rectangle(flagX, flagY, w, h);
            return r;
        }

        /// <summary>
        /// Acts only when Flash.Enabled differs from the timer's state; any other flash change
        /// returns early, so a new Interval is applied only at the next start or stop.
        /// </summary>
        private void FlashChanged(FlashChange prop)
        {
            if (!Enabled)
                return;

            // If the tile property changed doesn't change currently
            // flashing mode then nothing to do.
            if (Flash.Enabled == tmrFlash.Enabled)
                return;

            // Enabling the timer before saving the colors works because a WinForms Timer ticks
            // through the UI message loop, so no tick runs until this handler returns.
            tmrFlash.Enabled = Flash.Enabled;
            tmrFlash.Interval = Flash.Interval;

            if (Flash.Enabled)
            {
                // The current colors are saved before any tick overwrites them; the restore branch
                // below depends on this snapshot.
                colorState.BackColor = Tile.Color;
                colorState.CallsignBackColor = TextCallsign.BackColor;
                colorState.CallsignForeColor = TextCallsign.ForeColor;
                colorState.CountryBackColor = TextCountry.BackColor;
                colorState.CountryForeColor = TextCountry.ForeColor;
                colorState.StatusBackColor = TextStatus.BackColor;
                colorState.StatusForeColor = TextStatus.ForeColor;
                colorState.ModeBackColor = TextMode.BackColor;
                colorState.ModeForeColor = TextMode.ForeColor;
                colorState.StateBackColor = TextState.BackColor;
                colorState.StateForeColor = TextState.ForeColor;
                colorState.SignalBackColor = TextSignal.BackColor;
                colorState.SignalForeColor = TextSignal.ForeColor;
                colorState.B4BackColor = TextB4.BackColor;
                colorState.B4ForeColor = TextB4.ForeColor;
                colorState.LevelBackColor = Level.BackColor;
                colorState.LevelForeColor = Level.ForeColor;
                colorState.BorderColor = Border.Color;
                colorState.FlagLotwColor = FlagLotw.Color;
                colorState.FlagEqslColor = FlagEqsl.Color;
                colorState.FlagCqColor = FlagCq.Color;
                colorState.FlagB4Color = FlagB4.Color;
                colorState.FlagTxtMsgColor = FlagTxtMsg.Color;
            }
            else
            {
                // Writes the saved colors back, undoing what the ticks changed.
                Tile.Color = colorState.BackColor;
                TextCallsign.BackColor = colorState.CallsignBackColor;
                TextCallsign.ForeColor = colorState.CallsignForeColor;
                TextCountry.BackColor = colorState.CountryBackColor;
                TextCountry.ForeColor = colorState.CountryForeColor;
                TextStatus.BackColor = colorState.StatusBackColor;
                TextStatus.ForeColor = colorState.StatusForeColor;
                TextMode.BackColor = colorState.ModeBackColor;
                TextMode.ForeColor = colorState.ModeForeColor;
                TextState.BackColor = colorState.StateBackColor;
                TextState.ForeColor = colorState.StateForeColor;
                TextSignal.BackColor = colorState.SignalBackColor;
                TextSignal.ForeColor = colorState.SignalForeColor;
                TextB4.BackColor = colorState.B4BackColor;
                TextB4.ForeColor = colorState.B4ForeColor;
                Level.BackColor = colorState.LevelBackColor;
                Level.ForeColor = colorState.LevelForeColor;
                Border.Color = colorState.BorderColor;
                FlagLotw.Color = colorState.FlagLotwColor;
                FlagEqsl.Color = colorState.FlagEqslColor;
                FlagCq.Color = colorState.FlagCqColor;
                FlagB4.Color = colorState.FlagB4Color;
                FlagTxtMsg.Color = colorState.FlagTxtMsgColor;
            }
        }

        /// <summary>
        /// Returns polygon points for a star in rect, scaled separately on x and y so the star
        /// stretches to the rectangle. With skip 1 it is a regular polygon of num_points corners;
        /// otherwise 2 * num_points points alternate between outer corners and inner corners at
        /// CalculateConcaveRadius times the radius.
        /// </summary>
        private PointF[] MakeStarPoints(double start_theta, int num_points, int skip, Rectangle rect)
        {
            // Get the outer circle's points.
            float xradius = rect.Width / 2f;
            float yradius = rect.Height / 2f;
            float xc = rect.X + xradius;
            float yc = rect.Y + yradius;

            if (skip == 1)
            {
                PointF[] result = new PointF[num_points];
                double theta = start_theta;
                double dtheta = 2 * Math.PI / num_points;
                for (int i = 0; i < num_points; i++)
                {
                    result[i] = new PointF(
                        (float) (xc + xradius * Math.Cos(theta)),
                        (float) (yc + yradius * Math.Sin(theta)));
                    theta += dtheta;
                }

                return result;
            }
            else
            {
                double concaveRadius = CalculateConcaveRadius(num_points, skip);

                PointF[] result = new PointF[2 * num_points];
                double theta = start_theta;
                // Half-step angle so inner corners fall midway between outer ones; for 5 points
                // the outer corners are 72 degrees apart and each inner corner lies 36 degrees
                // after its outer one.
                double dtheta = Math.PI / num_points;
                for (int i = 0; i < num_points; i++)
                {
                    result[2 * i] = new PointF(
                        (float) (xc + xradius * Math.Cos(theta)),
                        (float) (yc + yradius * Math.Sin(theta)));
                    theta += dtheta;

                    result[2 * i + 1] = new PointF(
                        (float) (xc + xradius * Math.Cos(theta) * concaveRadius),
                        (float) (yc + yradius * Math.Sin(theta) * concaveRadius));
                    theta += dtheta;
                }

                return result;
            }
        }

        /// <summary>
        /// Draws the border line inside Border.Margin; with MatchColors the line takes the callsign
        /// fore color.
        /// </summary>
        private void PaintBorder(PaintEventArgs e)
        {
            if (!Border.Enabled || !Border.Visible)
                return;

            Debug.WriteLine("Paint Border");

            int x = Border.Margin.Left;
            int y = Border.Margin.Top;
            int w = ClientSize.Width - Border.Margin.Left - Border.Margin.Right;
            int h = ClientSize.Height - Border.Margin.Top - Border.Margin.Bottom;

            // For pens wider than 1 the size is shortened by one pixel when the total margin on
            // that axis does not pass MiscLibrary.IsEven; a client width of 147 with margins 1 and
            // 2 gives w = 144, a difference of 3, so w becomes 143.
            if (Border.Width > 1)
            {
                w = w - (MiscLibrary.IsEven(ClientSize.Width - w) ? 0 : 1);
                h = h - (MiscLibrary.IsEven(ClientSize.Height - h) ? 0 : 1);
            }
            else
            {
                // A 1-pixel line starts one pixel further in and is one pixel smaller on each
                // axis.
                x++;
                y++;
                w--;
                h--;
            }

            Color c = MatchColors ? TextCallsign.ForeColor : Border.Color;

            DrawBorder(c, Border.Width, x, y, w, h, e);
        }

        /// <summary>
        /// Flags paint only when both their props Visible and the matching Data flag are set; the
        /// shape comes from GPath, built earlier by the Resize method, and the other PaintFlag
        /// methods follow the same pattern.
        /// </summary>
        private void PaintFlagB4(PaintEventArgs e)
        {
            if (!FlagB4.Visible || !Data.IsB4)
                return;
            Debug.WriteLine("PaintFlag: B4");
            Color fg = MatchColors ? TextCallsign.ForeColor : FlagB4.Color;
            PaintFlagNew(fg, FlagB4.GPath, e);
        }

        private void PaintFlagCq(PaintEventArgs e)
        {
            if (!FlagCq.Visible || !Data.IsCq)
                return;
            Debug.WriteLine("PaintFlag: CQ");
            Color fg = MatchColors ? TextCallsign.ForeColor : FlagCq.Color;
            PaintFlagNew(fg, FlagCq.GPath, e);
        }

        private void PaintFlagEqsl(PaintEventArgs e)
        {
            if (!FlagEqsl.Visible || !Data.IsEqsl)
                return;
            Debug.WriteLine("PaintFlag: Eqsl");
            Color fg = MatchColors ? TextCallsign.ForeColor : FlagEqsl.Color;
            PaintFlagNew(fg, FlagEqsl.GPath, e);
        }

        private void PaintFlagLotw(PaintEventArgs e)
        {
            if (!FlagLotw.Visible || !Data.IsLotw)
                return;
            Debug.WriteLine("PaintFlag: Lotw");
            Color fg = MatchColors ? TextCallsign.ForeColor : FlagLotw.Color;
            PaintFlagNew(fg, FlagLotw.GPath, e);
        }

        /// <summary>
        /// Antialiased fill of a precomputed path; the smoothing mode stays on the Graphics for the
        /// flags painted after this one.
        /// </summary>
        private void PaintFlagNew(Color fg, GraphicsPath gPath, PaintEventArgs e)
        {
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            SolidBrush b = new SolidBrush(fg);

            e.Graphics.FillPath(b, gPath);
            b.Dispose();
        }

        private void PaintFlagTxtMsg(PaintEventArgs e)
        {
            if (!FlagTxtMsg.Visible || !Data.TxtMsgOn)
                return;
            Debug.WriteLine("PaintFlag: TxtMsg");
            Color fg = MatchColors ? TextCallsign.ForeColor : FlagTxtMsg.Color;
            PaintFlagNew(fg, FlagTxtMsg.GPath, e);
        }

        /// <summary>
        /// The segment count is Data.Level; the bar's background is filled only when the tile is
        /// not a gradient.
        /// </summary>
        private void PaintLevel(PaintEventArgs e)
        {
            if (!Level.Visible)
                return;
            Debug.WriteLine("Paint Level");
            Color fg = MatchColors ? TextCallsign.ForeColor : Level.ForeColor;
            Color bg = MatchColors ? TextCallsign.BackColor : Level.BackColor;
            PaintLevelBar(Data.Level, fg, bg, Level.ClientRectangle, Level.Padding, Level.Position,
                Level.Orientation, Level.Style, Level.SegWidth, Level.SegHeight, Level.SegGap, !Tile.GradientBackground, e);
        }

        /// <summary>
        /// Always draws the literal text B4; whether it shows depends only on TextB4.Visible.
        /// </summary>
        private void PaintTextB4(PaintEventArgs e)
        {
            if (!TextB4.Visible)
                return;
            Debug.WriteLine("PaintText: B4");
            Color fg = MatchColors ? TextCallsign.ForeColor : TextB4.ForeColor;
            Color bg = MatchColors ? TextCallsign.BackColor : TextB4.BackColor;
            PaintText(e.Graphics, "B4", TextB4.Font, fg, bg,
                TextB4.TextRectangle, TextB4.BackRectangle, !Tile.GradientBackground, TextFlags);
        }

        /// <summary>
        /// Always uses the callsign's own colors, since these are the colors MatchColors copies to
        /// every other part.
        /// </summary>
        private void PaintTextCallsign(PaintEventArgs e)
        {
            if (!TextCallsign.Visible)
                return;

            string text = Data.Callsign;

            Debug.WriteLine("PaintText: Callsign : " + text);

            PaintText(e.Graphics, text, TextCallsign.Font, TextCallsign.ForeColor, TextCallsign.BackColor,
                TextCallsign.TextRectangle, TextCallsign.BackRectangle, !Tile.GradientBackground, TextFlags);
        }

        /// <summary>
        /// Country, state, signal and status below follow the same pattern: skip when hidden, pick
        /// colors through MatchColors, then paint text and background block.
        /// </summary>
        private void PaintTextCountry(PaintEventArgs e)
        {
            if (!TextCountry.Visible)
                return;
            string text = Data.Country;
            Debug.WriteLine("PaintText: Country : " + text);
            Color fg = MatchColors ? TextCallsign.ForeColor : TextCountry.ForeColor;
            Color bg = MatchColors ? TextCallsign.BackColor : TextCountry.BackColor;
            PaintText(e.Graphics, text, TextCountry.Font, fg, bg,
                TextCountry.TextRectangle, TextCountry.BackRectangle, !Tile.GradientBackground, TextFlags);
        }

        private void PaintTextMode(PaintEventArgs e)
        {
            // Unlike the other text parts, an empty or whitespace mode draws nothing, not even the
            // background block.
            if (!TextMode.Visible || string.IsNullOrWhiteSpace(Data.Mode))
                return;
            string text = Data.Mode;
            Debug.WriteLine("PaintText: Mode : " + text);
            Color fg = MatchColors ? TextCallsign.ForeColor : TextMode.ForeColor;
            Color bg = MatchColors ? TextCallsign.BackColor : TextMode.BackColor;
            PaintText(e.Graphics, text, TextMode.Font, fg, bg,
                TextMode.TextRectangle, TextMode.BackRectangle, !Tile.GradientBackground, TextFlags);
        }

        private void PaintTextSignal(PaintEventArgs e)
        {
            if (!TextSignal.Visible)
                return;
            string text = Data.Signal;

            Debug.WriteLine("PaintText: Signal : " + text);
            Color fg = MatchColors ? TextCallsign.ForeColor : TextSignal.ForeColor;
            Color bg = MatchColors ? TextCallsign.BackColor : TextSignal.BackColor;
            PaintText(e.Graphics, text, TextSignal.Font, fg, bg,
                TextSignal.TextRectangle, TextSignal.BackRectangle, !Tile.GradientBackground, TextFlags);
        }

        private void PaintTextState(PaintEventArgs e)
        {
            if (!TextState.Visible)
                return;
            string text = Data.StateCode;
            Debug.WriteLine("PaintText: State : " + text);
            Color fg = MatchColors ? TextCallsign.ForeColor : TextState.ForeColor;
            Color bg = MatchColors ? TextCallsign.BackColor : TextState.BackColor;
            PaintText(e.Graphics, text, TextState.Font, fg, bg,
                TextState.TextRectangle, TextState.BackRectangle, !Tile.GradientBackground, TextFlags);
        }

        private void PaintTextStatus(PaintEventArgs e)
        {
            if (!TextStatus.Visible)
                return;
            // The status text is the string built by SetStatusText, not a Data field.
            string text = TextStatus.Text;
            Debug.WriteLine("PaintText: Status : " + text);
            Color fg = MatchColors ? TextCallsign.ForeColor : TextStatus.ForeColor;
            Color bg = MatchColors ? TextCallsign.BackColor : TextStatus.BackColor;
            PaintText(e.Graphics, text, TextStatus.Font, fg, bg,
                TextStatus.TextRectangle, TextStatus.BackRectangle, !Tile.GradientBackground, TextFlags);
        }

        /// <summary>
        /// A gradient fills the whole client area from GradientColor1 at the top to GradientColor2
        /// at the bottom and ignores MatchColors; otherwise the fill is Tile.Color or, with
        /// MatchColors, the callsign back color.
        /// </summary>
        private void PaintTile(PaintEventArgs e)
        {
            Debug.WriteLine("PaintTile");
            Color bg = MatchColors ? TextCallsign.BackColor : Tile.Color;
            if (Tile.GradientBackground)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle,
                    Tile.GradientColor1, Tile.GradientColor2, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(bg))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
        }

        /// <summary>
        /// Recomputes the flag's rectangle from the current client size and border offset, rebuilds
        /// its path and invalidates the new area; the other ResizeFlag methods do the same for
        /// their flags.
        /// </summary>
        private void ResizeFlagB4(string prop = "")
        {
            Debug.WriteLine("ResizeFlag: B4 : " + prop);

            // Flag rectangles use OffsetFromBorder, while the text Resize methods use
            // Border.Offsets.
            FlagB4.ClientRectangle = FlagRectangle(ClientSize, OffsetFromBorder(), FlagB4.Padding,
                FlagB4.Position, FlagB4.Size);
            FlagB4.GPath = FlagPathNew(FlagB4.ClientRectangle, FlagB4.Type);
            Invalidate(FlagB4.ClientRectangle);
        }

        private void ResizeFlagCq(string prop = "")
        {
            Debug.WriteLine("ResizeFlag: CQ : " + prop);

            FlagCq.ClientRectangle = FlagRectangle(ClientSize, OffsetFromBorder(), FlagCq.Padding,
                FlagCq.Position, FlagCq.Size);
            FlagCq.GPath = FlagPathNew(FlagCq.ClientRectangle, FlagCq.Type);
            Invalidate(FlagCq.ClientRectangle);
        }

        private void ResizeFlagEqsl(string prop = "")
        {
            Debug.WriteLine("ResizeFlag: Eqsl : " + prop);

            FlagEqsl.ClientRectangle = FlagRectangle(ClientSize, OffsetFromBorder(), FlagEqsl.Padding,
                FlagEqsl.Position, FlagEqsl.Size);
            FlagEqsl.GPath = FlagPathNew(FlagEqsl.ClientRectangle, FlagEqsl.Type);
            Invalidate(FlagEqsl.ClientRectangle);
        }

        private void ResizeFlagLotw(string prop = "")
        {
            Debug.WriteLine("ResizeFlag: Lotw : " + prop);

            FlagLotw.ClientRectangle = FlagRectangle(ClientSize, OffsetFromBorder(), FlagLotw.Padding,
                FlagLotw.Position, FlagLotw.Size);
            FlagLotw.GPath = FlagPathNew(FlagLotw.ClientRectangle, FlagLotw.Type);

            Invalidate(FlagLotw.ClientRectangle);
        }

        private void ResizeFlagTxtMsg(string prop = "")
        {
            Debug.WriteLine("ResizeFlag: TxtMsg : " + prop);

            FlagTxtMsg.ClientRectangle = FlagRectangle(ClientSize, OffsetFromBorder(), FlagTxtMsg.Padding,
                FlagTxtMsg.Position, FlagTxtMsg.Size);
            FlagTxtMsg.GPath = FlagPathNew(FlagTxtMsg.ClientRectangle, FlagTxtMsg.Type);
            Invalidate(FlagTxtMsg.ClientRectangle);
        }

        /// <summary>
        /// Sizes the bar from the segment count, places it within the border offset by
        /// Level.Position and invalidates the new area.
        /// </summary>
        private void ResizeLevel(string prop = "")
        {
            Debug.WriteLine("ResizeLevel : " + prop);

            Padding offset = OffsetFromBorder();

            int x = 0;
            int y = 0;

            // Before padding, the run length is segments plus gaps between them, so 3 segments of
            // width 4 with gap 1 give 14; across the run it is SegHeight for Flat or segCount + 2
            // for Ramp. A level of 0 gives a run length of minus SegGap, but PaintLevelBar draws
            // nothing for that count.
            int segCount = Data.Level;

            if (Level.Orientation == LevelOrientation.Horizontal)
            {
                x = segCount * Level.SegWidth + (segCount - 1) * Level.SegGap;
                if (Level.Style == LevelStyle.Flat)
                    y = Level.SegHeight;
                else
                    y = segCount + 2;
            }
            else
            {
                y = segCount * Level.SegWidth + (segCount - 1) * Level.SegGap;
                if (Level.Style == LevelStyle.Flat)
                    x = Level.SegHeight;
                else
                    x = segCount + 2;
            }

            Size lSize = new Size(x, y);

            // The padded size is placed within the border offset according to Level.Position.
            Level.ClientRectangle = RectangleFromContentPositionNew(ClientSize, lSize, Level.Padding,
                offset, Level.Position);

            Invalidate(Level.ClientRectangle);
        }

        private void ResizeTextB4(string prop = "")
        {
            Debug.WriteLine("ResizeText: B4 : " + prop);

            // Available space is the client area less border offsets and the part's padding; it
            // only serves as the measuring constraint.
            int width = ClientSize.Width - Border.Offsets.Left -
                        Border.Offsets.Right - TextB4.Padding.Left - TextB4.Padding.Right;
            int height = ClientSize.Height - Border.Offsets.Top -
                         Border.Offsets.Bottom - TextB4.Padding.Top - TextB4.Padding.Bottom;

            Size size = new Size(width, height);

            // Reading Handle creates the window handle if it does not exist yet; the Graphics is
            // used only for measuring.
            Graphics g = Graphics.FromHwnd(Handle);

            // may return size bigger than size constrant
            size = TextRenderer.MeasureText(g, "B4", TextB4.Font, size, TextFlags);
            g.Dispose();

            TextB4.BackRectangle = RectangleFromContentPositionNew(
                ClientSize, size, TextB4.Padding, Border.Offsets, TextB4.Position);
            // TextRectangle is BackRectangle shrunk by the padding, that is the measured text size
            // inside the padded block; PaintText fills BackRectangle and draws text in
            // TextRectangle.
            TextB4.TextRectangle = new Rectangle(
                TextB4.BackRectangle.Left + TextB4.Padding.Left,
                TextB4.BackRectangle.Top + TextB4.Padding.Top,
                TextB4.BackRectangle.Size.Width - TextB4.Padding.Left - TextB4.Padding.Right,
                TextB4.BackRectangle.Size.Height - TextB4.Padding.Top - TextB4.Padding.Bottom);

            Invalidate(TextB4.BackRectangle);
        }

        private void ResizeTextCallsign(string prop = "")
        {
            Debug.WriteLine("ResizeText: Callsign : " + prop);

            // Measures the current callsign, so the rectangle hugs the text and must be recomputed
            // whenever the callsign changes.
            string text = Data.Callsign;

            int width = ClientSize.Width - Border.Offsets.Left -
                        Border.Offsets.Right - TextCallsign.Padding.Left - TextCallsign.Padding.Right;
            int height = ClientSize.Height - Border.Offsets.Top -
                         Border.Offsets.Bottom - TextCallsign.Padding.Top - TextCallsign.Padding.Bottom;

            Size size = new Size(width, height);

            Graphics g = Graphics.FromHwnd(Handle);

            // may return size bigger than size constrant
            size = TextRenderer.MeasureText(g, text, TextCallsign.Font, size,
                TextFlags);
            g.Dispose();

            TextCallsign.BackRectangle = RectangleFromContentPositionNew(
                ClientSize, size, TextCallsign.Padding, Border.Offsets, TextCallsign.Position);
            TextCallsign.TextRectangle = new Rectangle(
                TextCallsign.BackRectangle.Left + TextCallsign.Padding.Left,
                TextCallsign.BackRectangle.Top + TextCallsign.Padding.Top,
                TextCallsign.BackRectangle.Size.Width - TextCallsign.Padding.Left - TextCallsign.Padding.Right,
                TextCallsign.BackRectangle.Size.Height - TextCallsign.Padding.Top - TextCallsign.Padding.Bottom);

            Invalidate(TextCallsign.BackRectangle);
        }

        private void ResizeTextCountry(string prop = "")
        {
            Debug.WriteLine("ResizeText: Country : " + prop);

            // Measures the current country text; flags anchored to the country read the result
            // through TextCountry.TextRectangle.
            string text = Data.Country;
            int width = ClientSize.Width - Border.Offsets.Left -
                        Border.Offsets.Right - TextCountry.Padding.Left - TextCountry.Padding.Right;
            int height = ClientSize.Height - Border.Offsets.Top -
                         Border.Offsets.Bottom - TextCountry.Padding.Top - TextCountry.Padding.Bottom;

            Size size = new Size(width, height);

            Graphics g = Graphics.FromHwnd(Handle);

            // may return size bigger than size constrant
            size = TextRenderer.MeasureText(g, text, TextCountry.Font, size,
                TextFlags);
            g.Dispose();

            TextCountry.BackRectangle = RectangleFromContentPositionNew(
                ClientSize, size, TextCountry.Padding, Border.Offsets, TextCountry.Position);
            TextCountry.TextRectangle = new Rectangle(
                TextCountry.BackRectangle.Left + TextCountry.Padding.Left,
                TextCountry.BackRectangle.Top + TextCountry.Padding.Top,
                TextCountry.BackRectangle.Size.Width - TextCountry.Padding.Left - TextCountry.Padding.Right,
                TextCountry.BackRectangle.Size.Height - TextCountry.Padding.Top - TextCountry.Padding.Bottom);

            Invalidate(TextCountry.BackRectangle);
        }

        private void ResizeTextMode(string prop = "")
        {
            Debug.WriteLine("ResizeText: Mode : " + prop);

            int width = ClientSize.Width - Border.Offsets.Left -
                        Border.Offsets.Right - TextMode.Padding.Left - TextMode.Padding.Right;
            int height = ClientSize.Height - Border.Offsets.Top -
                         Border.Offsets.Bottom - TextMode.Padding.Top - TextMode.Padding.Bottom;

            Size size = new Size(width, height);

            Graphics g = Graphics.FromHwnd(Handle);

            // may return size bigger than size constrant
            size = TextRenderer.MeasureText(g, Data.Mode, TextMode.Font, size, TextFlags);
            g.Dispose();

            TextMode.BackRectangle = RectangleFromContentPositionNew(
                ClientSize, size, TextMode.Padding, Border.Offsets, TextMode.Position);
            TextMode.TextRectangle = new Rectangle(
                TextMode.BackRectangle.Left + TextMode.Padding.Left,
                TextMode.BackRectangle.Top + TextMode.Padding.Top,
                TextMode.BackRectangle.Size.Width - TextMode.Padding.Left - TextMode.Padding.Right,
                TextMode.BackRectangle.Size.Height - TextMode.Padding.Top - TextMode.Padding.Bottom);

            Invalidate(TextMode.BackRectangle);
        }

        private void ResizeTextSignal(string prop = "")
        {
            Debug.WriteLine("ResizeText: Signal : " + prop);

            int width = ClientSize.Width - Border.Offsets.Left -
                        Border.Offsets.Right - TextSignal.Padding.Left - TextSignal.Padding.Right;
            int height = ClientSize.Height - Border.Offsets.Top -
                         Border.Offsets.Bottom - TextSignal.Padding.Top - TextSignal.Padding.Bottom;

            Size size = new Size(width, height);

            Graphics g = Graphics.FromHwnd(Handle);

            // may return size bigger than size constrant
            size = TextRenderer.MeasureText(g, Data.Signal, TextSignal.Font, size, TextFlags);
            g.Dispose();

            TextSignal.BackRectangle = RectangleFromContentPositionNew(
                ClientSize, size, TextSignal.Padding, Border.Offsets, TextSignal.Position);
            TextSignal.TextRectangle = new Rectangle(
                TextSignal.BackRectangle.Left + TextSignal.Padding.Left,
                TextSignal.BackRectangle.Top + TextSignal.Padding.Top,
                TextSignal.BackRectangle.Size.Width - TextSignal.Padding.Left - TextSignal.Padding.Right,
                TextSignal.BackRectangle.Size.Height - TextSignal.Padding.Top - TextSignal.Padding.Bottom);

            Invalidate(TextSignal.BackRectangle);
        }

        private void ResizeTextState(string prop = "")
        {
            Debug.WriteLine("ResizeText: State : " + prop);

            int width = ClientSize.Width - Border.Offsets.Left -
                        Border.Offsets.Right - TextState.Padding.Left - TextState.Padding.Right;
            int height = ClientSize.Height - Border.Offsets.Top -
                         Border.Offsets.Bottom - TextState.Padding.Top - TextState.Padding.Bottom;

            Size size = new Size(width, height);

            Graphics g = Graphics.FromHwnd(Handle);

            // may return size bigger than size constrant
            size = TextRenderer.MeasureText(g, Data.StateCode, TextState.Font, size, TextFlags);
            g.Dispose();

            TextState.BackRectangle = RectangleFromContentPositionNew(
                ClientSize, size, TextState.Padding, Border.Offsets, TextState.Position);
            TextState.TextRectangle = new Rectangle(
                TextState.BackRectangle.Left + TextState.Padding.Left,
                TextState.BackRectangle.Top + TextState.Padding.Top,
                TextState.BackRectangle.Size.Width - TextState.Padding.Left - TextState.Padding.Right,
                TextState.BackRectangle.Size.Height - TextState.Padding.Top - TextState.Padding.Bottom);

            Invalidate(TextState.BackRectangle);
        }

        private void ResizeTextStatus(string prop = "")
        {
            Debug.WriteLine("ResizeText: Status : " + prop);

            int width = ClientSize.Width - Border.Offsets.Left -
                        Border.Offsets.Right - TextStatus.Padding.Left - TextStatus.Padding.Right;
            int height = ClientSize.Height - Border.Offsets.Top -
                         Border.Offsets.Bottom - TextStatus.Padding.Top - TextStatus.Padding.Bottom;

            Size size = new Size(width, height);

            Graphics g = Graphics.FromHwnd(Handle);

            // may return size bigger than size constrant
            size = TextRenderer.MeasureText(g, TextStatus.Text, TextStatus.Font, size, TextFlags);

            g.Dispose();

            TextStatus.BackRectangle = RectangleFromContentPositionNew(
                ClientSize, size, TextStatus.Padding, Border.Offsets, TextStatus.Position);
            TextStatus.TextRectangle = new Rectangle(
                TextStatus.BackRectangle.Left + TextStatus.Padding.Left,
                TextStatus.BackRectangle.Top + TextStatus.Padding.Top,
                TextStatus.BackRectangle.Size.Width - TextStatus.Padding.Left - TextStatus.Padding.Right,
                TextStatus.BackRectangle.Size.Height - TextStatus.Padding.Top - TextStatus.Padding.Bottom);

            Invalidate(TextStatus.BackRectangle);
        }

        /// <summary>
        /// Joins the enabled status pieces with spaces, then shortens the Lotw, Eqsl and TxtMsg
        /// letters. Example: signal -12, CQ, state TX, mode FT8, Lotw and Eqsl set give "-12 CQ TX
        /// FT8 L E", which becomes "-12 CQ TX FT8 LE"; with TxtMsg too, the end "LE T" becomes
        /// "LET".
        /// </summary>
        private void SetStatusText()
        {
            StringBuilder bufResults = new StringBuilder();

            if (TextStatus.ShowSignal)
            {
                string sStrength = Data.Signal;
                // An empty signal adds nothing; every later piece starts with a space, so the
                // final Trim removes the leading space when the signal is absent.
                if (sStrength != string.Empty)
                    bufResults.Append(sStrength);
            }

            if (TextStatus.ShowCq && Data.IsCq)
                bufResults.Append(" CQ");

            if (TextStatus.ShowB4 && Data.IsB4)
                bufResults.Append(" B4");

            if (TextStatus.ShowState)
            {
                string sState = Data.StateCode;
                if (sState != string.Empty)
                    bufResults.Append(" ").Append(sState);
            }

            if (TextStatus.ShowMode)
            {
                string sMode = Data.Mode;
                if (sMode != string.Empty)
                    bufResults.Append(" ").Append(sMode);
            }

            if (TextStatus.ShowLotw && Data.IsLotw)
                bufResults.Append(" L");

            if (TextStatus.ShowEqsl && Data.IsEqsl)
                bufResults.Append(" E");

            // Runs before T is appended, so it only joins L and E; the two replacements after T
            // join it to whichever letter precedes it.
            bufResults.Replace("L E", "LE");

            if (TextStatus.ShowTxtMsg && Data.TxtMsgOn)
                bufResults.Append(" T");

            bufResults.Replace("E T", "ET");
            bufResults.Replace("L T", "LT");

            // The result goes to TextStatus.Text, which ResizeTextStatus measures and
            // PaintTextStatus draws.
            TextStatus.Text = bufResults.ToString().Trim();
        }

        /// <summary>
        /// Builds the tooltip body in a fixed section order: B4, location, short path, long path,
        /// QSL and alerts, each only when its Show switch is set.
        /// </summary>
        private void SetTooltipText()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(
                "                                                                            "); // Force ToolTip to really make it wide. Ugh.

            if (ToolTip.ShowB4)
                SetTooltipText_B4(sb);
            if (ToolTip.ShowLocation)
                SetTooltipText_Location(sb);
            if (ToolTip.ShowDistanceSP)
                SetTooltipText_DistanceSP(sb);
            if (ToolTip.ShowDistanceLP)
                SetTooltipText_DistanceLP(sb);
            if (ToolTip.ShowQsl)
                SetTooltipText_QSL(sb);
            if (ToolTip.ShowAlerts)
                SetTooltipText_Alerts(sb);

            ToolTip.Text = sb.ToString();
        }

        /// <summary>
        /// One bullet line per set alert, with the related value in parentheses when it is not
        /// empty, or for CQ zone when above 0. Example: Dxcc set with country "Japan" gives " *
        /// Wanted Country (Japan)".
        /// </summary>
        private void SetTooltipText_Alerts(StringBuilder sb)
        {
            if (Data.IsCq)
                sb.AppendLine(" * CQ");

            if (Data.Alert.OwnCall)
                sb.AppendLine(" * Own Callsign");

            if (Data.Alert.Callsign)
                sb.AppendLine(" * Wanted Callsign");

            if (Data.Alert.Keyword)
            {
                sb.Append(" * Wanted Keyword");
                if (Data.Keyword != string.Empty)
                    sb.AppendLine(" (" + Data.Keyword + ")");
                else
                    sb.AppendLine();
            }

            if (Data.Alert.Continent)
            {
                sb.Append(" * Wanted Continent");
                if (Data.Continent != string.Empty)
                    sb.AppendLine(" (" + Data.Continent + ")");
                else
                    sb.AppendLine();
            }

            if (Data.Alert.Dxcc)
            {
                sb.Append(" * Wanted Country");
                if (Data.Country != string.Empty)
                    sb.AppendLine(" (" + Data.Country + ")");
                else
                    sb.AppendLine();
            }

            if (Data.Alert.County)
            {
                sb.Append(" * Wanted US County");
                if (Data.County != string.Empty)
                    sb.AppendLine(" (" + Data.County + ")");
                else
                    sb.AppendLine();
            }

            // State shows the code and, when present, the name, as in " * Wanted State (TX -
            // Texas)"; without a code only the label is written.
            if (Data.Alert.State)
            {
                sb.Append(" * Wanted State");
                string stateCode = Data.StateCode;
                string stateName = Data.StateName;
                if (stateCode != string.Empty)
                {
                    sb.Append(" (" + stateCode);
                    if (stateName != string.Empty)
                        sb.AppendLine(" - " + stateName + ")");
                    else
                        sb.AppendLine(")");
                }
                else
                    sb.AppendLine();
            }

            if (Data.Alert.CqZone)
            {
                sb.Append(" * Wanted CQZone");
                if (Data.CqZone > 0)
                    sb.AppendLine(" (" + Data.CqZone + ")");
                else
                    sb.AppendLine();
            }

            if (Data.Alert.Grid)
            {
                sb.Append(" * Wanted Grid");
                if (Data.Grid != string.Empty)
                    sb.AppendLine(" (" + Data.Grid + ")");
                else
                    sb.AppendLine();
            }

            if (Data.Alert.Prefix)
            {
                sb.Append(" * Wanted Prefix");
                if (Data.Prefix != string.Empty)
                    sb.AppendLine(" (" + Data.Prefix + ")");
                else
                    sb.AppendLine();
            }

            if (Data.Alert.Marathon)
            {
                sb.Append(" * Wanted Marathon");
                if (Data.Marathon != string.Empty)
                    sb.AppendLine(" (" + Data.Marathon + ")");
                else
                    sb.AppendLine();
            }
        }

        /// <summary>
        /// Written only when Data.IsB4 is set; a missing date becomes "Unknown Date", and a blank
        /// line closes the section.
        /// </summary>
        private void SetTooltipText_B4(StringBuilder sb)
        {
            string date = Data.B4Date;
            if (Data.IsB4)
            {
                sb.Append("Worked Before : ");
                if (date != string.Empty)
                    sb.AppendLine(date);
                else
                    sb.AppendLine("Unknown Date");
                sb.AppendLine();
            }
        }

        /// <summary>
        /// Each line appears only when its value is not empty; a blank line follows when either one
        /// was written.
        /// </summary>
        private void SetTooltipText_DistanceLP(StringBuilder sb)
        {
            // Long Path Distance
            string lpDistance = Data.DistanceLP;
            if (lpDistance != string.Empty) sb.Append("(LP) Distance : ").AppendLine(lpDistance);
            // Long Path Bearing
            string lpBearing = Data.BearingLP;
            if (lpBearing != string.Empty) sb.Append("(LP) Bearing : ").AppendLine(lpBearing);
            if (lpDistance != string.Empty || lpBearing != string.Empty) sb.AppendLine();
        }

        private void SetTooltipText_DistanceSP(StringBuilder sb)
        {
            // Short Path Distance
            string spDistance = Data.DistanceSP;
            if (spDistance != string.Empty)
                sb.Append("(SP) Distance : ").AppendLine(spDistance);
            // Short Path Bearing
            string spBearing = Data.BearingSP;
            if (spBearing != string.Empty)
                sb.Append("(SP) Bearing : ").AppendLine(spBearing);

            // The short-path block ends with a blank line only when no long-path block follows, so
            // both paths print as one block.
            if ((!ToolTip.ShowDistanceLP) &&
                (spDistance != string.Empty || spBearing != string.Empty))
                sb.AppendLine();
        }

        /// <summary>
        /// Zones appear only when above 0; the section always ends with a blank line, even when
        /// nothing was written.
        /// </summary>
        private void SetTooltipText_Location(StringBuilder sb)
        {
            // Country
            string cty = Data.Country;
            if (cty != string.Empty)
                sb.Append("Country : ").AppendLine(cty);

            // US State
            string ste = Data.StateCode;
            string sta = Data.StateName;
            if (ste != string.Empty)
            {
                sb.Append("US State : ").Append(ste);

                if (sta != string.Empty)
                    sb.AppendLine(" - " + sta);
                else
                    sb.AppendLine();
            }

            // US County
            string cnty = Data.County;
            if (cnty != string.Empty)
                sb.Append("US County : ").AppendLine(cnty);

            // Continent
            string con = Data.Continent;
            if (con != string.Empty)
                sb.Append("Continent : ").AppendLine(con);

            // CQ Zone
            int cqz = Data.CqZone;
            if (cqz > 0)
                sb.Append("CQ Zone : ").AppendLine(cqz.ToString());

            // ITU Zone
            int ituz = Data.ItuZone;
            if (ituz > 0)
                sb.Append("ITU Zone : ").AppendLine(ituz.ToString());

            sb.AppendLine();
        }

        /// <summary>
        /// The Lotw line adds the received date in parentheses when it is known; the section always
        /// ends with a blank line.
        /// </summary>
        private void SetTooltipText_QSL(StringBuilder sb)
        {
            string lotwQslRecvd = Data.LotwDate;
            if (Data.IsLotw)
            {
                sb.Append("LoTW : Yes");
                if (lotwQslRecvd != string.Empty)
                    sb.Append(" (").Append(lotwQslRecvd).AppendLine(")");
                else
                    sb.AppendLine();
            }

            if (Data.IsEqsl)
                sb.AppendLine("eQSL(AG) : Yes");

            sb.AppendLine();
        }

        /// <summary>
        /// The title is the callsign plus signal and mode in brackets: signal "-5" and mode "FT8"
        /// add " [-5dB FT8]", an empty signal adds " [FT8]", and an empty callsign leaves the title
        /// empty.
        /// </summary>
        private void SetTooltipTitle()
        {
            StringBuilder sb = new StringBuilder();

            string callsign = Data.Callsign;
            if (callsign != string.Empty)
            {
                sb.Append(callsign);
                string sig = Data.Signal;
                string mode = Data.Mode;
                if (sig != string.Empty)
                {
                    sb.Append(" [").Append(sig).Append("dB");
                    sb.Append(" ").Append(mode);
                    sb.Append("]");
                }
                else
                {
                    sb.Append(" [").Append(mode).Append("]");
                }
            }

            ToolTip.Title = sb.ToString();
        }

        /// <summary>
        /// Size changes resize the control through ChangeSize and re-place every part; any other
        /// tile change only repaints the whole control.
        /// </summary>
        private void TileChanged(TileChange prop)
        {
            if (!Enabled)
                return;
            Debug.WriteLine("TileChanged: " + prop);

            if (prop == TileChange.Size)
            {
                Debug.WriteLine($"TileChange.Size {Tile.Size}");
                ChangeSize(Tile.Size);
            }
            else
                Invalidate();
        }

        /// <summary>
        /// Each tick picks the saved callsign colors as they are or swapped and applies the pair to
        /// every part, fore colors to text, level, border and flags and back colors to backgrounds,
        /// then flips the phase. The other parts' own saved colors are not used while flashing.
        /// </summary>
        private void TmrFlash_Tick(object sender, EventArgs e)
        {
            Color clrBack;
            Color clrFore;

            if (blinkState)
            {
                // blinkState true shows the saved callsign colors as they were; false shows them
                // swapped.
                clrBack = colorState.CallsignBackColor;
                clrFore = colorState.CallsignForeColor;
            }
            else
            {
                clrBack = colorState.CallsignForeColor;
                clrFore = colorState.CallsignBackColor;
            }

            Debug.WriteLine($"tmrFlash_Tick : {blinkState}");
            Tile.Color = clrBack;
            TextCallsign.ForeColor = clrFore;
            TextCallsign.BackColor = clrBack;
            TextCountry.ForeColor = clrFore;
            TextCountry.BackColor = clrBack;
            TextStatus.BackColor = clrBack;
            TextStatus.ForeColor = clrFore;
            TextMode.BackColor = clrBack;
            TextMode.ForeColor = clrFore;
            TextState.BackColor = clrBack;
            TextState.ForeColor = clrFore;
            TextSignal.BackColor = clrBack;
            TextSignal.ForeColor = clrFore;
            TextB4.BackColor = clrBack;
            TextB4.ForeColor = clrFore;
            Level.BackColor = clrBack;
            Level.ForeColor = clrFore;
            Border.Color = clrFore;
            FlagLotw.Color = clrFore;
            FlagEqsl.Color = clrFore;
            FlagB4.Color = clrFore;
            FlagCq.Color = clrFore;
            FlagTxtMsg.Color = clrFore;

            blinkState = !blinkState;
        }

        /// <summary>
        /// The WinForms tooltip's settings are copied only when there is non-blank text; the shown
        /// text is then set from ToolTip.Text, or emptied when ToolTip.Enabled is false.
        /// </summary>
        private void ToolTipChanged(ToolTipChange prop)
        {
            if (!Enabled)
                return;

            if (!string.IsNullOrWhiteSpace(ToolTip.Text))
            {
                toolTip.ToolTipIcon = ToolTip.Icon;
                if (ToolTip.Icon == ToolTipIcon.None)
                    toolTip.ToolTipTitle = ToolTip.Title + " ";
                toolTip.AutoPopDelay = ToolTip.AutoPopDelay;
                toolTip.InitialDelay = ToolTip.InitialDelay;
                toolTip.ReshowDelay = ToolTip.ReshowDelay;
                toolTip.IsBalloon = ToolTip.IsBalloon;
                toolTip.ShowAlways = ToolTip.ShowAlways;
                toolTip.UseAnimation = ToolTip.UseAnimation;
                toolTip.UseFading = ToolTip.UseFading;
                toolTip.ToolTipTitle = ToolTip.Title;
            }

            // Setting an empty string keeps the control registered with the tooltip but shows
            // nothing on hover.
            if (ToolTip.Enabled)
                toolTip.SetToolTip(this, ToolTip.Text);
            else
                toolTip.SetToolTip(this, string.Empty);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Container that owns the tooltip, flash timer and context menu, so disposing it disposes
        /// all three.
        /// </summary>
        private IContainer components = null;
        private ContextMenuStrip contextMenuStrip;

        /// <summary>
        /// Disposing the components container also stops and frees the flash timer, so no tick can
        /// fire on a disposed tile.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            toolTip = new ToolTip(components);
            tmrFlash = new Timer(components);
            contextMenuStrip = new ContextMenuStrip(components);
            SuspendLayout();
            // 
            // tmrFlash
            // 
            tmrFlash.Interval = 750;
            tmrFlash.Tick += TmrFlash_Tick;
            // 
            // contextMenuStrip
            // 
            contextMenuStrip.ImageScalingSize = new Size(32, 32);
            contextMenuStrip.Name = "contextMenuStrip";
            // 
            // AlertTile
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Yellow;
            BorderStyle = BorderStyle.FixedSingle;
            Name = "AlertTile";
            Size = new Size(149, 43);
            Paint += AlertTile_Paint;
            DoubleClick += DDoubleClick;
            MouseClick += MMouseClick;
            MouseEnter += MMouseEnter;
            MouseLeave += MMouseLeave;
            Resize += AlertTile_Resize;
            ResumeLayout(false);
        }

        #endregion
    }
}
