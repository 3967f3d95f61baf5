/*
 * Shows the current font as "name, size, style" text in a label beside a "..." button. The button
 * opens a font dialog seeded with the stored font. On OK it stores the choice, rewrites the label
 * and raises OnFontChange with the new font. On load the stored font starts as the control's own
 * Font. Setting NewFont rewrites the label without raising the event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALNONIX.Common;

namespace GALNONIX.CommonControls.FontSelect
{
    [DefaultEvent("OnFontChange")]
    public partial class FontSelect : UserControl
    {
        public FontSelect()
        {
            InitializeComponent();
        }

        private const string Category = "_Properties";
        public delegate void FontChange(Font font);
        [Category(Category)]
        public event FontChange OnFontChange;

        private Font newFont;
        [Category(Category), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Font NewFont
        {
            get => newFont;
            // Updates only the field and the label; OnFontChange fires just from the button path.
            set
            {
                newFont = value;
                UpdateSummary(newFont);
            }
        }

        private void FontError()
        {
            MessageBox.Show("Only TrueType fonts are supported. This is not a TrueType font.", "Font Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void UpdateSummary(Font font)
        {
            lblSummary.Text = FontSummay(font);
        }

        private string FontSummay(Font font)
        {
            // Gives e.g. "Arial, 12, Bold" for a 12 pt bold Arial font.
            return $"{font.Name}, {font.Size}, {font.Style}";
        }

        private void BtnSelectFont_Click(object sender, EventArgs e)
        {
            try
            {
                var fontDialog1 = new FontDialog() { Font = newFont };
                if (fontDialog1.ShowDialog() != DialogResult.OK) return;
                var font = fontDialog1.Font;
                newFont = font;
                UpdateSummary(font);
                OnFontChange?.Invoke(font);
            }
            catch (Exception)
            {
                // Catches every exception in the try, including ones thrown by OnFontChange
                // handlers, and reports each as the TrueType message.
                FontError();
            }
        }

        private void LblSummary_Paint(object sender, PaintEventArgs e)
        {
            Gui.DrawBorder(lblSummary, SystemColors.ControlText, false, false, false, true, e);
        }

        private void LblSummary_Resize(object sender, EventArgs e)
        {
            Invalidate();
            Update();
        }

        private void FontSelect_Load(object sender, EventArgs e)
        {
            // Runs at load, so any NewFont value assigned before then is replaced by the control's
            // Font.
            newFont = Font;
            UpdateSummary(Font);
            lblSummary.Refresh();
        }
    }
}
