/*
 * Plays a sound by opening a window that hosts a MediaElement, and the window closes itself when
 * playback ends or fails. Callers set the source and volume, then either show the window
 * modelessly or call ShowDialog, which blocks until the window closes. The list overload plays its
 * sounds one after another this way.
 */
using System.IO;
using System.Windows;
using JTAlertV2.Shared;
using Path = System.IO.Path;

namespace JTAlertV2.Manager.Windows.AudioPlay;

/// <summary>
///     This window is automatically opened during playback.
/// </summary>
public partial class AudioPlayWpf
{
    public AudioPlayWpf()
    {
        try
        {
            InitializeComponent();
            // Closing on failure ends ShowDialog, so a bad file does not leave the caller blocked.
            MediaElement.MediaFailed += (_, _) => Close();
        }
        catch
        {
            Close();
        }
    }

    /// <summary>
    /// Closing here returns control from ShowDialog to the caller.
    /// </summary>
    private void MediaElement_MediaEnded(object sender, RoutedEventArgs e)
    {
        Close();
    }

    public static void Play(Uri file, bool async = false)
    {
        AudioPlayWpf d = new();
        if (d.MediaElement is null)
            return;
        
        d.MediaElement.Source = file;
        if (async)
        {
            d.Show();
            return;
        }

        d.ShowDialog();
    }
    
    public static void Play(SoundToPlay sound, bool Async = false)
    {
        AudioPlayWpf d = new();
        if (d.MediaElement is null)
            return;
        
        // Volume is divided by 100 to fit MediaElement's 0 to 1 range, so 50 becomes 0.5.
        d.MediaElement.Volume = sound.Volume / 100f;
        d.MediaElement.Source = new Uri(sound.File);
        if (Async)
        {
            d.Show();
            return;
        }

        d.ShowDialog();
    }

    public static void Play(List<SoundToPlay> list)
    {
        foreach (var sp in list)
        {
            AudioPlayWpf d = new();
            // A missing MediaElement stops the rest of the list, not just this item.
            if (d.MediaElement is null)
                return;

            d.MediaElement.Volume = sp.Volume / 100f;
            d.MediaElement.Source = new Uri(sp.File);
            d.ShowDialog();
        }
    }
}
