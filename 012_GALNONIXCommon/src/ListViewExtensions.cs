/*
 * Reports whether a ListView's child scroll bars are visible and how much space they take, and
 * sizes columns so both cell content and header text fit. Each bar is found as the first
 * VScrollBar or HScrollBar in the control's Controls collection.
 */
namespace GALNONIX.Common
{
    using System.Linq;
    using System.Windows.Forms;

    public static class ListViewExtensions
    {
        public static int VisibleVerticalScrollWidth(this ListView lvw)
        {
            var vbar = lvw.Controls.OfType<VScrollBar>().FirstOrDefault();
            if (vbar != null && vbar.Visible)
            {
                // This is the system scroll bar width, not the bar's own Width, and 0 is returned
                // when no visible bar is found.
                return SystemInformation.VerticalScrollBarWidth;
            }
            return 0;
        }

        public static int VisibleHorizontalScrollHeight(this ListView lvw)
        {
            var hbar = lvw.Controls.OfType<HScrollBar>().FirstOrDefault();
            if (hbar != null && hbar.Visible)
            {
                return SystemInformation.HorizontalScrollBarHeight;
            }
            return 0;
        }

        public static bool IsVerticalScrollBarVisible(this ListView lvw)
        {
            var vbar = lvw.Controls.OfType<VScrollBar>().FirstOrDefault();
            return vbar != null && vbar.Visible;
        }

        public static bool IsHorizontalScrollBarVisible(this ListView lvw)
        {
            var hbar = lvw.Controls.OfType<HScrollBar>().FirstOrDefault();
            return hbar != null && hbar.Visible;
        }

        public static void AutoResizeColumns(this ListView lvw)
        {
            lvw.BeginUpdate();
            // This calls the built-in overload that takes a style, so it does not recurse; columns
            // first fit their content, and the loop below only ever widens them.
            lvw.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            ListView.ColumnHeaderCollection columns = lvw.Columns;

            for (int i = 0; i < columns.Count; i++)
            {
                // 检查列头的文本宽度
                int textWidth = TextRenderer.MeasureText(columns[i].Text, lvw.Font).Width + 10;
                // 如果列头宽度大于列宽，则调整列宽
                if (textWidth > columns[i].Width)
                {
                    columns[i].Width = textWidth;
                }
            }
            lvw.EndUpdate();
        }
    }
}
