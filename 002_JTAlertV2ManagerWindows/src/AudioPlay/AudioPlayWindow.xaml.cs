using System.Collections.Concurrent;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Shared;

namespace JTAlertV2.Manager.Windows.AudioPlay;

/// <summary>
///     A window that handles playing a sound on a thread, deconflicting multiple requests, and playing synchronously.
/// </summary>
public partial class AudioPlayWindow : Window
{
    /// <summary>
    /// A concurrent queue, because messages may enqueue from whichever thread sends them while the
    /// play loop dequeues.
    /// </summary>
    private readonly ConcurrentQueue<SoundToPlay> queue = new();

    /// <summary>
    ///     Create an action that handles MVVM Messages to play a sound.
    /// </summary>
    /// <param name="messenger"></param>
    public AudioPlayWindow(IMessenger messenger)
    {
        InitializeComponent();
        messenger.Register<PlaySoundMessage>(
            this, (r, m) =>
            {
                OnPlaySound(m);
            });
        
        messenger.Register<PlaySoundsMessage>(
            this, (r, m) =>
            {
                OnPlaySoundList(m);
            });
        
        // The play loop is started here and keeps running; the constructor does not wait on it.
        Start();
    }
    
    /// <summary>
    ///     Start the task to continuously play queued sounds synchronously from within the
    ///     Main UI Thread.
    /// </summary>
    private async Task Start()
    {
        while (true)
        {
            // Polls every 20 ms, so an idle loop picks up a new sound within about 20 ms.
            await Task.Delay(20);

            if (queue.IsEmpty)
                continue;
            // IsEmpty is only a quick check; TryDequeue decides whether a sound is actually taken.
            if (queue.TryDequeue(out var sp))
            {
                Status($">Play : {sp}");
                
                // Invoke blocks this loop until Play returns, and Play shows a modal window that
                // closes when the media ends, so queued sounds play one after another without
                // overlapping.
                try
                {
                    Dispatcher.Invoke(() =>
                    {
                        AudioPlayWpf.Play(sp);
                    });
                }
                catch (Exception ex)
                {
                    Status($"! Error : {sp} {ex.Message}");
                }

                Status($"- End : {sp}{Environment.NewLine}");
            }
        }
        // Don't put any code here since the above loop never ends.
    }

    /// <summary>
    ///     Play a sound
    /// </summary>
    /// <param name="message"></param>
    private void OnPlaySound(PlaySoundMessage message)
    {
        Status($"+ Add : {message.Value}");
        queue.Enqueue(message.Value);
    }

    /// <summary>
    ///     Play multiple sounds
    /// </summary>
    /// <param name="message"></param>
    private void OnPlaySoundList(PlaySoundsMessage message)
    {
        // A list is queued in its own order, but sounds from other messages may land between its
        // items.
        foreach (var sp in message.Value)
        {
            Status($"+ Add : {sp}");
            queue.Enqueue(sp);
        }
    }

    /// <summary>
    ///     A window to communicate the play results. Have to use the UI Thread for this.
    /// </summary>
    /// <param name="message"></param>
    private void Status(string message)
    {
        
        // BeginInvoke queues the update on the UI thread without waiting, so status lines never
        // hold up playback.
        txtDebug.Dispatcher.BeginInvoke(() =>
        {
            // Past 50 lines the box is cleared, so the debug text cannot grow without bound.
            if (txtDebug.LineCount > 50)
            {
                txtDebug.Text = string.Empty;
            }
            
            txtDebug.Text += message + Environment.NewLine;
        });
        
    }
}
