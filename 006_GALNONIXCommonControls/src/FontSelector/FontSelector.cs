/*
 * Lets the user pick an installed font family and one of sixteen fixed point sizes from two
 * drop-down lists under a caption label. The FontName and FontSize setters write a value into
 * their list and keep it only when the list's Text reads back the same, then raise FontNameChanged
 * or FontSizeChanged. A committed user selection goes through the same setters. Changing the
 * control's Font rescales the caption and both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using GALNONIX.Common;

namespace GALNONIX.CommonControls.FontSelector
{
    public sealed partial class FontSelector : UserControl
    {
        readonly List<int> sizes = new List<int> {8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72};

        public FontSelector()
        {
            {
                InitializeComponent();

                var fonts = new List<string>();
                using (var collection = new InstalledFontCollection())
                    fonts.AddRange(collection.Families.Select(font => font.Name));

                CboName.DataSource = fonts;
                CboSize.DataSource = sizes;

                CboName.Width = CboName.DropDownWidth;
                CboSize.Width = CboSize.DropDownWidth;

                CboName.Text = FontName;
                var size = Convert.ToInt32(Math.Round(FontSize, 0));
                // Picks the list entry nearest the rounded size. On a tie the later one wins
                // because the test is strict, so 13 gives 14. In the constructor FontSize is still
                // 0, which gives 8.
                var sizeX = sizes.Aggregate((x, y) => Math.Abs(x - size) < Math.Abs(y - size) ? x : y);
                CboSize.Text = sizeX.ToString();
                // Both fields are written directly here, so no changed event is raised during
                // construction.
                fontName = CboName.Text;
                fontSize = sizeX;
            }
        }

        private const string Category = "_Props";
        private string fontName;
        private float fontSize;

        [Category(Category)] public event EventHandler FontNameChanged;
        [Category(Category)] public event EventHandler FontSizeChanged;
        [Category(Category), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public override string Text { get => LblText.Text; set => LblText.Text = value; }
        [Category(Category)]
        public string FontName
        {
            get => fontName;
            set
            {
                CboName.Text = value;
                // A name that the drop-down list doesn't hold isn't taken, so Text reads back
                // different and the setter returns with the old name kept and no event raised.
                if (CboName.Text != value) return;
                fontName = value;
                OnFontNameChanged();
            }
        }
        [Category(Category)]
        public float FontSize
        {
            get => fontSize;
            set
            {
                // Compares text, so 12f matches the item "12" while 10.5f matches no item and is
                // ignored.
                CboSize.Text = value.ToString();
                if (CboSize.Text != value.ToString()) return;
                fontSize = value;
                OnFontSizeChanged();
            }
        }
        [Category(Category)]
        public int MinSizeWidth { get; set; } = 2;
        private void LblText_Layout(object sender, LayoutEventArgs e)
        {
        }
        private void CboName_SelectionChangeCommitted(object sender, EventArgs e) => FontName = CboName.Text;
        /// <summary>
        /// Parses the chosen item, e.g. "14" to 14f, and sends it back through FontSize so the
        /// event fires.
        /// </summary>
        private void CboSize_SelectionChangeCommitted(object sender, EventArgs e) => FontSize = Convert.ToSingle(CboSize.Text);
        private void OnFontNameChanged()
        {
            FontNameChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnFontSizeChanged()
        {
            FontSizeChanged?.Invoke(this, EventArgs.Empty);
        }

        private void FontSelector_FontChanged(object sender, EventArgs e)
        {
            CboName.Width = CboName.DropDownWidth;
            CboSize.Width = CboSize.DropDownWidth;

            LblText.Font = Font;
            CboName.Font = FontLib.New(CboName.Font, Font.Size);
            CboSize.Font = FontLib.New(CboSize.Font, Font.Size);

            LblText.Refresh();
            CboName.Refresh();
            CboSize.Refresh();
        }
    }
}
