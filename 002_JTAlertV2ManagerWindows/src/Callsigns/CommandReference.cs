/*
 * Wraps another ICommand in a Freezable so a command can sit in resources and be supplied by
 * binding; Execute, CanExecute and CanExecuteChanged are all forwarded to whatever Command
 * currently holds.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace JTAlertV2.Manager.Windows.Callsigns;
public class CommandReference : Freezable, ICommand
{
    public CommandReference()
    {
    }
    public ICommand Command
    {
        get { return (ICommand)GetValue(CommandProperty); }
        set { SetValue(CommandProperty, value); }
    }
    /// <summary>
    /// With no inner command set, CanExecute returns false and Execute does nothing.
    /// </summary>
    public bool CanExecute(object parameter) => Command != null && Command.CanExecute(parameter);
    public void Execute(object parameter) => Command?.Execute(parameter);
    public event EventHandler CanExecuteChanged;

    private void OnInnerCanExecuteChanged(object sender, EventArgs e) => CanExecuteChanged?.Invoke(this, e);

    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandReference), new PropertyMetadata(OnCommandChanged));
    /// <summary>
    /// Runs on every change of Command, detaching from the old command's CanExecuteChanged before
    /// attaching to the new one, so events from a replaced command are no longer relayed.
    /// </summary>
    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var commandReference = d as CommandReference;
        var oldCommand = e.OldValue as ICommand;
        var newCommand = e.NewValue as ICommand;

        if (oldCommand != null) oldCommand.CanExecuteChanged -= commandReference.OnInnerCanExecuteChanged;
        if (newCommand != null) newCommand.CanExecuteChanged += commandReference.OnInnerCanExecuteChanged;
    }
    /// <summary>
    /// Freezable needs this factory for cloning; the clone starts empty and the framework copies
    /// its dependency property values, including Command.
    /// </summary>
    protected override Freezable CreateInstanceCore()
    {
        return new CommandReference();
    }
}
