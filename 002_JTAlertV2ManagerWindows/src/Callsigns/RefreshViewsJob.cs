/*
 * Quartz job that, on each firing, broadcasts a RefreshViewsMessage to registered recipients and
 * writes a UTC-timestamped line to the console.
 */
using CommunityToolkit.Mvvm.Messaging;


using JTAlertV2.Manager.Windows.MvvmMessages;

using Quartz;

using System;
using System.Threading.Tasks;

namespace JTAlertV2.Manager.Windows.Callsigns;
public class RefreshViewsJob : IJob
{
    public async Task Execute(IJobExecutionContext context)
    {
        // Recipients' handlers run synchronously on the Quartz worker thread that calls Send.
        WeakReferenceMessenger.Default.Send(new RefreshViewsMessage(true));
        await Console.Out.WriteLineAsync($"[{DateTime.UtcNow:HH:mm:ss.fff}] RefreshViewsJob : ");
    }
}
