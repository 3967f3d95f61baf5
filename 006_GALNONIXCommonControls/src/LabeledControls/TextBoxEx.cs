/*
 * Wraps a TextBox and a title Label in a 3 by 3 TableLayoutPanel and exposes the box's text,
 * casing, length and TextChanged event as its own. Typed characters are filtered one by one
 * against RegexValidPattern. RegexInValidPattern removes its matches from the whole text after
 * every change. AdjustLayout moves the title to any side of the box by changing its cell. When
 * UseSystemPasswordChar is on, clicking the title toggles masking of the input.
 */
using GALNONIX.Common.Strings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GALNONIX.Common;

namespace GALNONIX.CommonControls.LabeledControls {
    [DefaultEvent("TextChanged")]
    [DefaultBindingProperty("Text")]
    public class TextBoxEx : UserControl {
        const string Category = "_Props";
        readonly char systemPasswordChar;

        TableLayoutPanel TlpControls;
        Label LblTitle;
        TextBox TbxInput;
        IContainer components = null;

        public TextBoxEx() {
            InitializeComponent();
            // With the default empty pattern this regex is never consulted, because KeyPress
            // returns early for blank patterns.
            regex = new Regex(regexValidPattern);
            // A temporary TextBox is used only to read the character the platform shows when
            // system password masking is on.
            var tbx = new TextBox { UseSystemPasswordChar = true };
            systemPasswordChar = tbx.PasswordChar;
        }

        [Category(Category)]
        [Browsable(true)]
        public new event EventHandler TextChanged {
            add => TbxInput.TextChanged += value;
            remove => TbxInput.TextChanged -= value;
        }

        [Category(Category)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text {
            get { return TbxInput.Text; }
            set { TbxInput.Text = value; }
        }

        string title;
        [Category(Category)]
        public string Title {
            get { return title; }
            set {
                LblTitle.Text = value;
                title = value;
            }
        }

        [Category(Category)]
        public CharacterCasing CharacterCasing {
            get { return TbxInput.CharacterCasing; }
            set { TbxInput.CharacterCasing = value; }
        }

        int characterWidth = 8;
        [Category(Category)]
        public int CharacterWidth {
            get { return characterWidth; }
            set {
                // A new instance already holds 8 without resizing, so setting 8 first does
                // nothing.
                if (characterWidth == value) return;

                // The width comes from measuring `value` copies of 'H' in the control's font, plus
                // 2 px. For example, 10 gives the measured width of "HHHHHHHHHH" + 2.
                this.TbxInput.ClientSize = new Size(Gui.MinTextSize(StringLib.Repeat('H', value), Font).Width + 2, this.TbxInput.ClientSize.Height);
                characterWidth = value;
            }
        }

        [Category(Category)]
        public int MaxLength {
            get { return TbxInput.MaxLength; }
            set { TbxInput.MaxLength = value; }
        }

        string regexValidPattern = String.Empty;
        [Category(Category)]
        public string RegexValidPattern {
            get { return regexValidPattern; }
            set {
                if (regexValidPattern == value) return;

                // If the pattern is invalid or null, the Regex constructor throws before either
                // field changes, so the previous pattern stays in force.
                regex = new Regex(value);
                regexValidPattern = value;
            }
        }

        string regexInValidPattern = String.Empty;
        [Category(Category)]
        public string RegexInValidPattern {
            get { return regexInValidPattern; }
            // Applied in TbxInput_TextChanged. The empty default matches only empty strings, so it
            // removes nothing.
            set { regexInValidPattern = value; }
        }

        int titlePad = 4;
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int TitlePad {
            get { return titlePad; }
            set {
                // Negative padding is clamped to 0 and the layout is reapplied at once.
                if (value < 0) value = 0;
                titlePad = value;
                AdjustLayout(TitleAlign);
            }
        }

        ContentAlignment titleAlign = ContentAlignment.MiddleRight;
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TitleAlign {
            get { return titleAlign; }
            // The stored value is the normalized result. TopLeft and BottomLeft are stored as
            // MiddleLeft, and TopRight and BottomRight as MiddleRight. MiddleCenter matches no
            // case, so it leaves the current alignment unchanged.
            set { titleAlign = AdjustLayout(value); }
        }

        bool useSystemPasswordChar = false;
        [Category(Category)]
        public bool UseSystemPasswordChar {
            get { return useSystemPasswordChar; }
            set {
                TbxInput.UseSystemPasswordChar = value;
                useSystemPasswordChar = value;
            }
        }
        public char SystemPasswordChar => systemPasswordChar;

        /// <summary>
        /// Ctrl combinations arrive as control characters. The modifiers must be exactly Control,
        /// so Ctrl+Shift+V, for example, does not count.
        /// </summary>
        static bool IsStandardShortcut(char eKeyChar, Keys modifierKeys) {
            return eKeyChar == 0x03 && modifierKeys == Keys.Control   // Ctrl+C
            || eKeyChar == 0x16 && modifierKeys == Keys.Control   // Ctrl+V
            || eKeyChar == 0x18 && modifierKeys == Keys.Control   // Ctrl+X
            || eKeyChar == 0x1A && modifierKeys == Keys.Control   // Ctrl+Z
            || eKeyChar == 0x01 && modifierKeys == Keys.Control;  // Ctr+A
        }

        /// <summary>
        /// The box sits in cell (1,1), given as column and row. The title moves to the cell above,
        /// below, left or right of it. titlePad goes on the title's side that faces the box.
        /// </summary>
        ContentAlignment AdjustLayout(ContentAlignment value) {
            switch (value) {
                case ContentAlignment.TopCenter:
                    TlpControls.SetCellPosition(LblTitle, new TableLayoutPanelCellPosition(1, 0));
                    LblTitle.Padding = new Padding(0, 0, 0, titlePad);
                    return ContentAlignment.TopCenter;
                case ContentAlignment.BottomCenter:
                    TlpControls.SetCellPosition(LblTitle, new TableLayoutPanelCellPosition(1, 2));
                    LblTitle.Padding = new Padding(0, titlePad, 0, 0);
                    return ContentAlignment.BottomCenter;
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    TlpControls.SetCellPosition(LblTitle, new TableLayoutPanelCellPosition(0, 1));
                    LblTitle.Padding = new Padding(0, 0, titlePad, 0);
                    return ContentAlignment.MiddleLeft;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    TlpControls.SetCellPosition(LblTitle, new TableLayoutPanelCellPosition(2, 1));
                    LblTitle.Padding = new Padding(titlePad, 0, 0, 0);
                    return ContentAlignment.MiddleRight;
            }
            return titleAlign;
        }

        Regex regex;
        private void TbxInput_KeyPress(object sender, KeyPressEventArgs e) {
            if (String.IsNullOrWhiteSpace(regexValidPattern)) {
                e.Handled = false;
                return;
            }

            // Each typed character is tested alone. With "[0-9]", '5' passes and 'a' is blocked.
            // Backspace and the listed shortcuts always pass, so pasted text is not checked here;
            // only RegexInValidPattern applies to it.
            if (!regex.IsMatch(e.KeyChar.ToString()) && e.KeyChar != '\b'
                && !IsStandardShortcut(e.KeyChar, ModifierKeys)) {
                e.Handled = true;
                return;
            }

            e.Handled = false;
        }

        private void LblTitle_Click(object sender, EventArgs e) {
            if (!UseSystemPasswordChar) {
                return;
            }

            // Only the inner box's masking flips. The UseSystemPasswordChar property stays true,
            // so the next click flips it back.
            TbxInput.UseSystemPasswordChar = !TbxInput.UseSystemPasswordChar;
        }

        private void TbxInput_TextChanged(object sender, EventArgs e) {
            // Text writes back into the same inner box, so the cleaned text raises TextChanged and
            // re-enters this handler. Once every match has been removed, a further pass changes
            // nothing.
            Text = Regex.Replace(Text, regexInValidPattern, String.Empty);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            TlpControls = new TableLayoutPanel();
            TbxInput = new TextBox();
            LblTitle = new Label();
            TlpControls.SuspendLayout();
            SuspendLayout();
            TlpControls.AutoSize = true;
            TlpControls.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            TlpControls.ColumnCount = 3;
            TlpControls.ColumnStyles.Add(new ColumnStyle());
            TlpControls.ColumnStyles.Add(new ColumnStyle());
            TlpControls.ColumnStyles.Add(new ColumnStyle());
            TlpControls.Controls.Add(TbxInput, 1, 1);
            TlpControls.Controls.Add(LblTitle, 2, 1);
            TlpControls.Dock = DockStyle.Fill;
            TlpControls.Location = new Point(0, 0);
            TlpControls.Name = "TlpControls";
            TlpControls.RowCount = 3;
            TlpControls.RowStyles.Add(new RowStyle());
            TlpControls.RowStyles.Add(new RowStyle());
            TlpControls.RowStyles.Add(new RowStyle());
            TlpControls.Size = new Size(149, 29);
            TlpControls.TabIndex = 1;
            // 
            // TbxInput
            // 
            TbxInput.BorderStyle = BorderStyle.FixedSingle;
            TbxInput.Location = new Point(0, 0);
            TbxInput.Margin = new Padding(0);
            TbxInput.Name = "TbxInput";
            TbxInput.Size = new Size(100, 29);
            TbxInput.TabIndex = 2;
            TbxInput.TextChanged += TbxInput_TextChanged;
            TbxInput.KeyPress += TbxInput_KeyPress;
            // 
            // LblTitle
            // 
            LblTitle.AutoSize = true;
            LblTitle.Dock = DockStyle.Left;
            LblTitle.Location = new Point(100, 0);
            LblTitle.Margin = new Padding(0);
            LblTitle.Name = "LblTitle";
            LblTitle.Size = new Size(49, 29);
            LblTitle.TabIndex = 0;
            LblTitle.Text = "Title";
            LblTitle.TextAlign = ContentAlignment.MiddleLeft;
            LblTitle.Click += LblTitle_Click;
            // 
            // TextBoxEx
            // 
            AutoScaleDimensions = new SizeF(11F, 24F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(TlpControls);
            Name = "TextBoxEx";
            Size = new Size(149, 29);
            TlpControls.ResumeLayout(false);
            TlpControls.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
