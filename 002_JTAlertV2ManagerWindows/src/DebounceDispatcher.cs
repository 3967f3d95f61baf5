using System;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Windows;

/// <summary>
/// Runs an action once calls stop coming: each Debounce restarts the wait, so only the last call
/// within the interval (milliseconds) runs, on the given or the calling thread's dispatcher.
/// </summary>
public class DebounceDispatcher
{
    private DispatcherTimer timer;

    public void Debounce(int interval, Action<object> action, object param = null,
        DispatcherPriority priority = DispatcherPriority.ApplicationIdle, Dispatcher disp = null)
    {
        timer?.Stop();
        timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority, (s, e) =>
        {
            ((DispatcherTimer)s).Stop();
            action(param);
        }, disp ?? Dispatcher.CurrentDispatcher);
        timer.Start();
    }
}
