using System.Collections.ObjectModel;
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// The calls shown in one panel. Code that changes Collection off the UI thread locks LockObject,
/// the same object the window hands to EnableCollectionSynchronization.
/// </summary>
public class ViewCollection
{
    public ObservableCollection<CallVM> Collection { get; } = new();

    public object LockObject { get; } = new();
}
