/*
 * Shows a plain-text summary of the last applied decode-history filter in a read-only rich text
 * box. Load unpacks a FormFilterStatusArgs, keeps the hub and the two database files, and
 * subscribes to EventDHFilterApplied; FormClosing unsubscribes with the same token. Each event
 * reaches OnEvent, which runs UpdateStatus through SynchronizeInvoke keyed on Rtb. UpdateStatus
 * clears the box and lists the active filter settings. It then opens a DecodesDB on the stored
 * files to turn the filter's hidden-id sets into readable names. Body text goes in through
 * RtbAddLine and its heading and body wrappers, which set selection formatting just before
 * appending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Easy.MessageHub;

using GALNONIX.Common;
using GALNONIX.Common.MessageHub;
using GALNONIX.CommonControls.ReadOnlyRichTextBox;
using GALNONIX.Core;

using NLog;

namespace Decodes
{
    /// <summary>
    /// Child form that is also a hub subscriber; the box stays empty until the first
    /// EventDHFilterApplied arrives after Load.
    /// </summary>
    public class FormFilterStatus : Form, IChildForm, ISubscriber<EventDHFilterApplied>
    {
        /// <summary>
        /// Logger named after this class; UpdateStatus uses it to record database failures before
        /// rethrowing them.
        /// </summary>
        private static readonly Logger Nlog = MyNLogger.LogManager(MethodBase.GetCurrentMethod().DeclaringType.FullName);
        #region Class Variables

        private IContainer components;

        private BackgroundWorker BwUpdateStatus;
        private GALNONIX.CommonControls.ReadOnlyRichTextBox.ReadOnlyRichTextBox Rtb;
        private Panel panel1;

        /// <summary>
        /// Both files are set in Load before the subscription is made, so every event finds them
        /// ready; a fresh DecodesDB is opened from them on each update.
        /// </summary>
        private FileInfo dbDataFile;
        private FileInfo dbLookupFile;
        /// <summary>
        /// Null until Load copies it from the args; FormClosing passes it to Unsubscribe together
        /// with the stored token.
        /// </summary>
        private IMessageHub hub = null;

        readonly HubHelper hubHelper = new HubHelper();

        /// <summary>
        /// Passed into Subscribe and replaced by its return value; FormClosing hands it back to
        /// Unsubscribe to end the subscription.
        /// </summary>
        private Guid tokenEventDHFilterApplied;

        #endregion Class Variables

        #region Constructors

        public FormFilterStatus()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set by the opener before the form loads; Load expects a FormFilterStatusArgs and closes
        /// the form for anything else, including null.
        /// </summary>
        public object Args { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Moving the caret to TextLength with a zero-length selection makes the appended text take
        /// SelectionColor. The colour is then reset to ForeColor so later text is not tinted, the
        /// back colour is applied after the append, and the box scrolls to the new end.
        /// </summary>
        public void AppendText(string text, Color color, Color backColor)
        {
            Rtb.SelectionStart = Rtb.TextLength;
            Rtb.SelectionLength = 0;
            Rtb.SelectionColor = color;
            Rtb.AppendText(text);
            Rtb.SelectionColor = Rtb.ForeColor;
            Rtb.SelectionBackColor = backColor;
            Rtb.ScrollToCaret();
        }

        public void MarkSingleLine(Color color)
        {
            // Finds the line holding the caret, by way of the first character index of the current
            // line.
            int index = Rtb.GetFirstCharIndexOfCurrentLine();
            int lineNumber = Rtb.GetLineFromCharIndex(index);
            string q = Rtb.Lines[lineNumber];
            // SelectionBackColor applies to whatever is selected at this moment, so only the
            // current selection changes colour.
            Rtb.SelectionBackColor = color;
        }

        public void OnEvent(EventDHFilterApplied e)
        {
            // Wraps the rebuild in SynchronizeInvoke.Invoke with Rtb as the target control,
            // because UpdateStatus reads and writes Rtb throughout.
            SynchronizeInvoke.Invoke(Rtb, () => UpdateStatus(e.DecodesHistoryFilter));
        }

        /// <summary>
        /// Places a zero-length selection at the end of the text and replaces it with an RTF
        /// fragment holding an embedded metafile picture followed by \line, so later text starts on
        /// a new line.
        /// </summary>
        private void AppendHorizontalBar(RichTextBox rtb)
        {
            rtb.Select(rtb.TextLength, 0);
            int start = rtb.TextLength;
            int end = rtb.TextLength;
            rtb.Select(start, end - start);
            // Picture group for the fragment below; by the RTF standard \picwgoal and \pichgoal
            // give its displayed size in twips, and the hex run is the picture data.
            string hLineData = @"{\pict" +
                               @"\wmetafile8" +
                               @"\picw12777" +
                               @"\pich117" +
                               @"\picwgoal7245" +
                               @"\pichgoal60" +
                               @" 0100090000035b00000004000800000000000400000003010800050000000b0200000000050000000c022100280e030000001e0008000000fa0200000300000000008000040000002d01000007000000fc020100000000000000040000002d010100080000002503020011001100170e110008000000fa0200000000000000000000040000002d01020007000000fc020000ffffff000000040000002d01030004000000f0010000040000002701ffff030000000000}";

            string text = string.Empty;
            // Doubled braces are literal RTF braces inside the interpolated string; text is empty,
            // so only the picture and the line break are inserted.
            rtb.SelectedRtf = $@"{{\rtf1\ansi\ansicpg1252\deff0\deflang1033\uc1 {text} {hLineData} \line}}";
            rtb.SelectionLength = 0;
        }
        private void BwUpdateStatus_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void BwUpdateStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Example: "Hidden Countries (3)" contains "Countries" and yields Green, while "Hidden
        /// States (2)" yields Color.Empty.
        /// </summary>
        private Color ColorForLine(string line)
        {
            if (line.Contains("Countries"))
            {
                return Color.Green;
            }

            return Color.Empty;
        }

        private void FormFilterStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            hubHelper.Unsubscribe(hub, tokenEventDHFilterApplied);
        }
        private void FormFilterStatus_Load(object sender, EventArgs e)
        {
            // Without the expected args there is no hub or database to use, so the form closes
            // before subscribing.
            if (!(Args is FormFilterStatusArgs args))
            {
                Close();
                return;
            }

            Text = args.FormTitle;
            hub = args.Hub;
            dbDataFile = args.DBDataFile;
            dbLookupFile = args.DBLookupFile;
            // Subscribing after the three assignments above means the hub and both files are in
            // place when the first event arrives.
            tokenEventDHFilterApplied = hubHelper.Subscribe<EventDHFilterApplied>(hub, tokenEventDHFilterApplied, OnEvent);

            Rtb.DoubleBuffered(true);
        }

        /// <summary>
        /// Headings are lowered by a -10 character offset and drawn in blue with an indent of 4,
        /// against an indent of 10 for body lines from RtbAddText.
        /// </summary>
        private void RtbAddHeading(string text)
        {
            Rtb.SelectionCharOffset = -10;
            RtbAddLine(text, Color.Blue, Color.Empty, 4);
        }

        /// <summary>
        /// Indent, colour and font are set on the end-of-text selection before AppendText so the
        /// new line takes them. The font is replaced only for a non-Regular style, and a newline is
        /// always added.
        /// </summary>
        private void RtbAddLine(string text, Color foreColor, Color backColor, int indent = 0, FontStyle fontStyle = FontStyle.Regular)
        {
            Rtb.SelectionIndent = indent;
            Rtb.SelectionColor = foreColor;
            if (fontStyle != FontStyle.Regular)
            {
                Rtb.SelectionFont = new Font(Rtb.Font, fontStyle);
            }
            Rtb.AppendText(text + "\n");
        }

        private void RtbAddText(string text)
        {
            RtbAddLine(text, Color.Black, Color.Empty, 10);
        }

        /// <summary>
        /// Resolves each callsign id through the database and writes the names on one line, three
        /// spaces apart. Ids that resolve to a blank name are dropped from the count. Example: ids
        /// {5, 9} where 9 is blank give the heading "Hidden Callsigns (1)" and one name. If every
        /// id is blank, nothing is written.
        /// </summary>
        private void ShowHiddenCalls(DecodesDB db, IReadOnlyCollection<int> hiddenCallsigns)
        {
            int hiddenCount = hiddenCallsigns.Count;
            if (hiddenCount <= 0)
            {
                return;
            }

            string s = string.Empty;

            foreach (int callsignId in hiddenCallsigns)
            {
                string callsign = db.CallsignValue(callsignId);
                if (string.IsNullOrWhiteSpace(callsign))
                {
                    hiddenCount--;
                }
                else
                {
                    // The first name starts the string; each later one is added after the
                    // separator.
                    s = string.IsNullOrWhiteSpace(s) ? $"{callsign}" : $"{s}   {callsign}";
                }
            }

            if (hiddenCount > 0)
            {
                RtbAddHeading($"Hidden Callsigns ({hiddenCount})");
                RtbAddText(s);
            }
        }

        /// <summary>
        /// Continent code and name come from static DecodesDB members, one body line each; blanks
        /// are not filtered, so the heading count equals the set size.
        /// </summary>
        private void ShowHiddenConts(DecodesDB db, IReadOnlyCollection<int> hiddenContinents)
        {
            int hiddenCount = hiddenContinents.Count;

            if (hiddenCount <= 0)
            {
                return;
            }

            RtbAddHeading($"Hidden Continents ({hiddenCount})");

            foreach (int contcode in hiddenContinents)
            {
                RtbAddText(DecodesDB.ContCode(contcode) + ", " + DecodesDB.ContName(contcode));
            }
        }

        /// <summary>
        /// One line per id: the database name, then the raw id in parentheses, for example "(#
        /// 291)" for id 291.
        /// </summary>
        private void ShowHiddenDxccs(DecodesDB db, IReadOnlyCollection<int> hiddenDxccs)
        {
            int hiddenCount = hiddenDxccs.Count;
            if (hiddenCount <= 0)
            {
                return;
            }

            RtbAddHeading($"Hidden Countries ({hiddenCount})");
            foreach (int dxcc in hiddenDxccs)
            {
                RtbAddText($"{db.DxccName(dxcc)} (# {dxcc})");
            }
        }

        /// <summary>
        /// Works like ShowHiddenCalls, but each name gets its own line. Names are gathered first so
        /// the heading count can exclude blank ones before anything is written.
        /// </summary>
        private void ShowHiddenSources(DecodesDB db, IReadOnlyCollection<int> hiddenSources)
        {
            int hiddenCount = hiddenSources.Count;
            if (hiddenCount <= 0)
            {
                return;
            }

            var hiddenSourceNames = new List<string>();

            foreach (int instId in hiddenSources)
            {
                string instName = db.InstName(instId);
                if (string.IsNullOrWhiteSpace(instName))
                {
                    hiddenCount--;
                }
                else
                {
                    hiddenSourceNames.Add(instName);
                }
            }

            // If every source resolved to a blank name, no heading or lines are written.
            if (hiddenCount <= 0 || hiddenSourceNames.Count <= 0)
            {
                return;
            }

            RtbAddHeading($"{"Hidden Sources"} ({hiddenCount})");
            foreach (string instName in hiddenSourceNames)
            {
                RtbAddText(instName);
            }
            hiddenSourceNames.Clear();
        }

        /// <summary>
        /// One line per state record number, written as code then name; blank results are not
        /// filtered.
        /// </summary>
        private void ShowHiddenStates(DecodesDB db, IReadOnlyCollection<int> hiddenStates)
        {
            int hiddenCount = hiddenStates.Count;
            if (hiddenCount <= 0)
            {
                return;
            }

            RtbAddHeading($"Hidden States ({hiddenCount})");
            foreach (int stateRecno in hiddenStates)
            {
                RtbAddText(db.StateCode(stateRecno) + ", " + db.StateName(stateRecno));
            }
        }

        /// <summary>
        /// Rebuilds the whole box on each call. CQ, Band, Mode and Source are listed whenever their
        /// Id is above 0. Among the column filters, only the one picked by FilterColumn is checked,
        /// each with its own emptiness test, and the flags follow. foundFilter stays true only
        /// while nothing has been listed, and then "None" is written.
        /// </summary>
        private void UpdateStatus(DecodesHistoryFilter dhFilter)
        {
            Rtb.Clear();

            Rtb.SelectionCharOffset = -4;

            RtbAddLine("Active Filters", Color.Blue, Color.Empty, 4);

            bool foundFilter = true;

            if (dhFilter.CQ.Id > 0)
            {
                RtbAddText("CQ Direction = " + dhFilter.CQ.Name);
                foundFilter = false;
            }

            if (dhFilter.Band.Id > 0)
            {
                RtbAddText("Band = " + dhFilter.Band.Name);
                foundFilter = false;
            }

            if (dhFilter.Mode.Id > 0)
            {
                RtbAddText("Mode = " + dhFilter.Mode.Name);
                foundFilter = false;
            }

            if (dhFilter.Source.Id > 0)
            {
                RtbAddText("Source = " + dhFilter.Source.Name);
                foundFilter = false;
            }

            // Example: with FilterColumn set to Grid and Grid "FN31", this group writes only "Grid
            // Square = FN31"; a leftover Callsign value is ignored because its column is not
            // selected.
            if (dhFilter.FilterColumn == FilterColumn.Callsign)
            {
                if (dhFilter.Callsign != string.Empty)
                {
                    // ReSharper disable once StringLiteralTypo
                    RtbAddText("Callsign = " + dhFilter.Callsign);
                    foundFilter = false;
                }
            }

            if (dhFilter.FilterColumn == FilterColumn.Dxcc)
            {
                // Any non-zero Dxcc Id counts here, unlike the greater-than-zero tests used for
                // CQ, Band, Mode and Source.
                if (dhFilter.Dxcc.Id != 0)
                {
                    RtbAddText($"Country = {dhFilter.Dxcc.Name} (# {dhFilter.Dxcc.Id})");
                    foundFilter = false;
                }
            }

            if (dhFilter.FilterColumn == FilterColumn.State)
            {
                if (dhFilter.State.Code != string.Empty)
                {
                    RtbAddText("State = " + dhFilter.State.Code + ", " + dhFilter.State.Name);
                    foundFilter = false;
                }
            }

            if (dhFilter.FilterColumn == FilterColumn.Continent)
            {
                if (dhFilter.Continent != string.Empty)
                {
                    RtbAddText("Continent = " + dhFilter.Continent + ", " + DecodesDB.ContName(dhFilter.Continent));
                    foundFilter = false;
                }
            }

            if (dhFilter.FilterColumn == FilterColumn.Grid)
            {
                if (dhFilter.Grid != string.Empty)
                {
                    RtbAddText("Grid Square = " + dhFilter.Grid);
                    foundFilter = false;
                }
            }

            if (dhFilter.FilterColumn == FilterColumn.CqZone)
            {
                if (dhFilter.CqZone > 0)
                {
                    RtbAddText($"CQ Zone = {dhFilter.CqZone}");
                    foundFilter = false;
                }
            }

            if (dhFilter.FilterColumn == FilterColumn.Prefix)
            {
                if (dhFilter.Prefix != string.Empty)
                {
                    RtbAddText("Prefix = " + dhFilter.Prefix);
                    foundFilter = false;
                }
            }

            if (dhFilter.FilterColumn == FilterColumn.Cnty)
            {
                if (dhFilter.Cnty.Id != 0)
                {
                    RtbAddText("US County = " + dhFilter.Cnty.Name);
                    foundFilter = false;
                }
            }

            if(dhFilter.ShowOnlyCQ)
            {
                RtbAddText("Show only CQs");
                foundFilter = false;
            }

            if (dhFilter.ShowOnlyAlerts)
            {
                RtbAddText("Show only Alerts");
                foundFilter = false;
            }

            if (dhFilter.HideB4)
            {
                RtbAddText("Hide worked B4");
                foundFilter = false;
            }

            if(dhFilter.HideNotLotw)
            {
                RtbAddText("Hide not Lotw");
                foundFilter = false;
            }

            if (dhFilter.HideNotEqsl)
            {
                RtbAddText("Hide not Eqsl");
                foundFilter = false;
            }

            if (dhFilter.HideIgnored)
            {
                RtbAddText("Hide Ignored");
                foundFilter = false;
            }

            if (foundFilter)
            {
                RtbAddText("None");
            }

            // One DecodesDB per update, disposed by the using block; sections appear in the order
            // callsigns, continents, countries, states, sources. Any exception is logged and
            // rethrown to whoever called UpdateStatus.
            try
            {
                using (var db = new DecodesDB(dbDataFile, dbLookupFile))
                {
                    ShowHiddenCalls(db, dhFilter.HiddenCallsigns);
                    ShowHiddenConts(db, dhFilter.HiddenContinents);
                    ShowHiddenDxccs(db, dhFilter.HiddenDxccs);
                    ShowHiddenStates(db, dhFilter.HiddenStates);
                    ShowHiddenSources(db, dhFilter.HiddenSources);
                    db.Close();
                }
            }
            catch (Exception ex)
            {
                Nlog.Error(ex);
                throw;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer's component container when disposing, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BwUpdateStatus = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Rtb = new GALNONIX.CommonControls.ReadOnlyRichTextBox.ReadOnlyRichTextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BwUpdateStatus
            // 
            this.BwUpdateStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwUpdateStatus_DoWork);
            this.BwUpdateStatus.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BwUpdateStatus_RunWorkerCompleted);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.Rtb);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(297, 269);
            this.panel1.TabIndex = 12;
            // 
            // Rtb
            // 
            this.Rtb.BackColor = System.Drawing.SystemColors.Window;
            this.Rtb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Rtb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Rtb.Location = new System.Drawing.Point(2, 2);
            this.Rtb.Name = "Rtb";
            this.Rtb.ReadOnly = true;
            this.Rtb.Size = new System.Drawing.Size(293, 265);
            this.Rtb.TabIndex = 11;
            this.Rtb.TabStop = false;
            this.Rtb.Text = "";
            // 
            // FormFilterStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(297, 269);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FormFilterStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormFilterStatus";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFilterStatus_FormClosing);
            this.Load += new System.EventHandler(this.FormFilterStatus_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
