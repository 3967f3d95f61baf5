/*
 * A range control whose RangeBase Value is changed through three routed commands rather than
 * through code in its template. The constructor binds the reset, decrease and increase commands
 * from ZoomLevelControlCommands to handlers on this instance, so gestures or buttons inside the
 * control that raise those commands reach it. Decrease and increase step Value by SmallChange, and
 * reset sets it to DefaultValue. Decrease and increase enable themselves only while Value is
 * strictly inside Minimum or Maximum, and RangeBase coerces every new Value into that range.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace GALNONIX.UIControls.Wpf;

/// <summary>
/// ZoomLevelControl.
/// </summary>
[TemplatePart (Name = PART_ButtonDecrease, Type = typeof (Button))]
[TemplatePart (Name = PART_ButtonIncrease, Type = typeof (Button))]
[TemplatePart (Name = PART_ButtonReset, Type = typeof (Button))]
public class ZoomLevelControl
    : RangeBase
{
    /// <summary>
    /// DefaultValueProperty.
    /// </summary>
    public static readonly DependencyProperty DefaultValueProperty =
        DependencyProperty.Register (
            nameof (DefaultValue),
            typeof (double),
            typeof (ZoomLevelControl),
            new PropertyMetadata (1.000001D));

    /// <summary>
    /// Names the template's buttons are expected to carry, matching the TemplatePart attributes on
    /// the class.
    /// </summary>
    private const string PART_ButtonDecrease = "PART_ButtonDecrease";
    private const string PART_ButtonIncrease = "PART_ButtonIncrease";
    private const string PART_ButtonReset = "PART_ButtonReset";

    /// <summary>
    /// Initializes the <see cref="ZoomLevelControl"/> class.
    /// </summary>
    static ZoomLevelControl ()
    {
        // Makes the control look up a style keyed by its own type instead of the one RangeBase
        // would use.
        DefaultStyleKeyProperty.OverrideMetadata (
            typeof (ZoomLevelControl),
            new FrameworkPropertyMetadata (typeof (ZoomLevelControl)));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ZoomLevelControl"/> class.
    /// </summary>
    public ZoomLevelControl ()
    {
        // Each binding pairs an Executed handler with a CanExecute handler, and bindings on the
        // control itself only handle commands routed from this control or its descendants.
        this.CommandBindings.Add (new CommandBinding (ZoomLevelControlCommands.ZoomResetCommand, this.ZoomResetCommand_Executed, this.ZoomResetCommand_CanExecute));
        this.CommandBindings.Add (new CommandBinding (ZoomLevelControlCommands.ZoomDecreaseCommand, this.ZoomDecreaseCommand_Executed, this.ZoomDecreaseCommand_CanExecute));
        this.CommandBindings.Add (new CommandBinding (ZoomLevelControlCommands.ZoomIncreaseCommand, this.ZoomIncreaseCommand_Executed, this.ZoomIncreaseCommand_CanExecute));
    }

    /// <summary>
    /// Gets or sets the DefaultValue.
    /// </summary>
    /// <value>The DefaultValue.</value>
    public double DefaultValue
    {
        get => (double) this.GetValue (ZoomLevelControl.DefaultValueProperty);
        set => this.SetValue (ZoomLevelControl.DefaultValueProperty, value);
    }

    private void ZoomResetCommand_Executed (object sender, ExecutedRoutedEventArgs e)
    {
        // The assignment goes through RangeBase coercion, so a DefaultValue outside Minimum to
        // Maximum lands on the nearest bound.
        this.Value = this.DefaultValue;
    }

    private void ZoomDecreaseCommand_Executed (object sender, ExecutedRoutedEventArgs e)
    {
        // Example: Value 1.0, SmallChange 0.1 and Minimum 0.95 give 0.9, which coercion raises to
        // 0.95.
        this.Value -= this.SmallChange;
    }

    private void ZoomIncreaseCommand_Executed (object sender, ExecutedRoutedEventArgs e)
    {
        this.Value += this.SmallChange;
    }

    private void ZoomResetCommand_CanExecute (object sender, CanExecuteRoutedEventArgs e)
    {
        // Reset stays available even when Value already equals DefaultValue.
        e.CanExecute = true;
    }

    private void ZoomDecreaseCommand_CanExecute (object sender, CanExecuteRoutedEventArgs e)
    {
        // CanExecute starts out false, so leaving it unset disables the command once Value reaches
        // Minimum.
        if (this.Value > this.Minimum)
        {
            e.CanExecute = true;
        }
    }

    private void ZoomIncreaseCommand_CanExecute (object sender, CanExecuteRoutedEventArgs e)
    {
        // Mirrors the decrease check: once Value is at Maximum the increase command stays
        // disabled.
        if (this.Value < this.Maximum)
        {
            e.CanExecute = true;
        }
    }

    /// <inheritdoc/>
    public override void OnApplyTemplate ()
    {
        base.OnApplyTemplate ();
    }
}
