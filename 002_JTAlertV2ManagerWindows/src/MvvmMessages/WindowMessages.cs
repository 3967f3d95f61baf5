using CommunityToolkit.Mvvm.Messaging.Messages;
using JTAlertV2.Manager.Windows.Models;

namespace JTAlertV2.Manager.Windows.MvvmMessages;

/// <summary>
/// Value is the token naming the window ("Activity {615B...}"); the MessageToken it is sent under
/// is the operation.
/// </summary>
public class WidowOperationMessage : ValueChangedMessage<string>
{
    public WidowOperationMessage(string senderToken) : base(senderToken)
    {
    }
}

/// <summary>
/// Value is "True" while the callsign filter is on.
/// </summary>
public class FilterChangedMessage : ValueChangedMessage<string>
{
    public FilterChangedMessage(string value) : base(value)
    {
    }
}

/// <summary>
/// Median DT of the last Samples decodes seen within Age seconds.
/// </summary>
public class MedianDTChangedMessage
{
    public MedianDTChangedMessage(double median, int samples, int age)
    {
        Median = median;
        Samples = samples;
        Age = age;
    }

    public double Median { get; }
    public int Samples { get; }
    public int Age { get; }
}

/// <summary>
/// Layout is the layout to apply for Load; Name is the layout's name, or "" when none is chosen.
/// </summary>
public class LayoutOperationMessage
{
    public LayoutOperationMessage(LayoutOperationType operation, object layout, string name)
    {
        Operation = operation;
        Layout = layout;
        Name = name;
    }

    public LayoutOperationType Operation { get; }
    public object Layout { get; }
    public string Name { get; }
}
