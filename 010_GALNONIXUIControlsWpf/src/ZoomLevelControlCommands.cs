/*
 * Holds the three routed commands that ZoomLevelControl binds, each created once with
 * ZoomLevelControl as its owner type and Ctrl-based key gestures attached. Static get-only
 * properties let templates and buttons refer to the same instances that the control's command
 * bindings match against.
 */
using System.Windows.Input;

namespace GALNONIX.UIControls.Wpf;

/// <summary>
/// ZoomLevelControlCommands.
/// </summary>
public static class ZoomLevelControlCommands
{
    /// <summary>
    /// Ctrl+0 on both the main key row and the numeric keypad raises reset.
    /// </summary>
    private static readonly RoutedCommand zoomResetCommand = new RoutedCommand (nameof (ZoomResetCommand), typeof (ZoomLevelControl), new InputGestureCollection { new KeyGesture (Key.D0, ModifierKeys.Control), new KeyGesture (Key.NumPad0, ModifierKeys.Control) });
    /// <summary>
    /// Ctrl with the minus key or the keypad subtract key raises decrease.
    /// </summary>
    private static readonly RoutedCommand zoomDecreaseCommand = new RoutedCommand (nameof (ZoomDecreaseCommand), typeof (ZoomLevelControl), new InputGestureCollection { new KeyGesture (Key.OemMinus, ModifierKeys.Control), new KeyGesture (Key.Subtract, ModifierKeys.Control) });
    /// <summary>
    /// Increase needs Ctrl+Shift with OemPlus but only Ctrl with the keypad Add key.
    /// </summary>
    private static readonly RoutedCommand zoomIncreaseCommand = new RoutedCommand (nameof (ZoomIncreaseCommand), typeof (ZoomLevelControl), new InputGestureCollection { new KeyGesture (Key.OemPlus, ModifierKeys.Control | ModifierKeys.Shift), new KeyGesture (Key.Add, ModifierKeys.Control) });

    /// <summary>
    /// Gets the ZoomResetCommand.
    /// </summary>
    /// <Value>The ZoomResetCommand.</Value>
    public static RoutedCommand ZoomResetCommand
    {
        // Returns the same instance on every read, which command binding matching relies on.
        get => zoomResetCommand;
    }

    /// <summary>
    /// Gets the ZoomDecreaseCommand.
    /// </summary>
    /// <Value>The ZoomDecreaseCommand.</Value>
    public static RoutedCommand ZoomDecreaseCommand
    {
        get => zoomDecreaseCommand;
    }

    /// <summary>
    /// Gets the ZoomIncreaseCommand.
    /// </summary>
    /// <Value>The ZoomIncreaseCommand.</Value>
    public static RoutedCommand ZoomIncreaseCommand
    {
        get => zoomIncreaseCommand;
    }

}
