/*
 * Plays a WAV or MP3 sound synchronously through one reusable WaveOutEvent with two buffers and
 * 100 ms latency. Play decodes the stream, scales it with a VolumeSampleProvider, and polls the
 * playback state every 10 ms until it leaves Playing, so the call lasts as long as the sound. It
 * then disposes the reader and raises Finished. The file overload reads the whole file into memory
 * first and returns silently when the file is missing.
 */
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace JTAlertV2.Services.Audio;

public sealed class WavOutEventBlocking : IDisposable
{
    private readonly WaveOutEvent waveOut;
    private bool disposed;

    public WavOutEventBlocking()
    {
        waveOut = new WaveOutEvent
        {
            NumberOfBuffers = 2,
            DesiredLatency = 100
        };
        waveOut.PlaybackStopped += OnPlaybackStopped;
    }

    public event EventHandler? Finished;

    public void Play(int devId, float volume, Stream? stream, bool isMp3 = false)
    {
        // A null stream returns at once without raising Finished.
        if (stream is null)
        {
            return;
        }

        // The device is chosen per call; -1 selects the default WaveOut mapper.
        waveOut.DeviceNumber = devId;

        VolumeSampleProvider? vsp;
        Mp3FileReader? mp3Reader = null;
        WaveFileReader? wavReader = null;

        if (isMp3)
        {
            mp3Reader = new Mp3FileReader(stream);
            vsp = new VolumeSampleProvider(mp3Reader.ToSampleProvider())
            {
                Volume = volume
            };
        }
        else
        {
            wavReader = new WaveFileReader(stream);
            vsp = new VolumeSampleProvider(wavReader.ToSampleProvider())
            {
                Volume = volume
            };
        }

        // Stops any earlier playback before the output is re-initialised with the new source.
        waveOut.Stop();
        waveOut.Init(vsp);
        waveOut.Play();
        while (waveOut.PlaybackState == PlaybackState.Playing)
        {
            Thread.Sleep(10);
        }
        mp3Reader?.Dispose();
        wavReader?.Dispose();
        RaiseFinished(EventArgs.Empty);
    }

    public void Play(int devId, float volume, string file, bool isMp3 = false)
    {
        if (!File.Exists(file))
        {
            return;
        }

        // Reading into memory means the file is not held open while it plays.
        using var ms = new MemoryStream(File.ReadAllBytes(file));
        Play(devId, volume, ms, isMp3);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // Repeat calls do nothing after the first.
        if (disposed)
        {
            return;
        }
        if (disposing)
        {
            waveOut.PlaybackStopped -= OnPlaybackStopped;
            waveOut?.Dispose();
        }
        GC.Collect();
        disposed = true;
    }

    private void RaiseFinished(EventArgs e)
    {
        Finished?.Invoke(this, e);
    }

    private void OnPlaybackStopped(object? sender, StoppedEventArgs e)
    {
        if (e.Exception is not null)
        {
            var err = $"Error Playing Resource : {e.Exception.Message}";
        }
    }
}
