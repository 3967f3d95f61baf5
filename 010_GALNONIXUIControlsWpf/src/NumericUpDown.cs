/*
 * Declares a bare templated control whose static constructor points its default style key at its
 * own type, so a theme style for it supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALNONIX.UIControls.Wpf;

/// <summary>
/// NumericUpDown.
/// </summary>
public class NumericUpDown
    : Control
{
    static NumericUpDown ()
    {
        DefaultStyleKeyProperty.OverrideMetadata (
            typeof (NumericUpDown),
            new FrameworkPropertyMetadata (typeof (NumericUpDown)));
    }
}
