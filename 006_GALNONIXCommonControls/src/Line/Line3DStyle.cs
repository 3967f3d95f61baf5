/*
 * Enumerates flat, inset and outset line looks and four directions a line can run.
 */
using System.Windows.Forms;

namespace GALNONIX.CommonControls.Line
{
    public enum Line3DStyle
    {
        Flat,
        Inset,
        Outset
    }

    public enum LineOrientation
    {
        Horizontal,
        Vertical,
        DiagonalUp,
        DiagonalDown
    }
}
