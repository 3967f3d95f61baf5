/*
 * Plays a WAV or MP3 held in a stream on a WASAPI output device found by friendly name, scaling
 * samples by a fixed volume. The constructors load the audio and resolve the device. Play blocks
 * the calling thread until output ends, then raises Finished. Dispose releases the stream,
 * readers, device and output.
 */
using System;
using System.IO;
using System.Threading;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace JTAlertV2.Manager.Audio;

class WasapiOutBlocking : IDisposable
{
    private readonly MMDevice       device;
    private readonly float          volume;
    private readonly Stream         stream;

    public event EventHandler       Finished;
    private WasapiOut               wasapiOut;
    private Mp3FileReader           mp3Reader;
    private WaveFileReader          wavReader;
    private bool                    disposed;

    public WasapiOutBlocking(string deviceName, float volume, FileSystemInfo fileInfo): this(deviceName, volume, fileInfo.FullName) { }

    public WasapiOutBlocking(string deviceName, float volume, string file) : this(deviceName, volume, (Stream)null)
    {
        // The chained constructor was given null, so the whole file is read into memory here.
        stream = new MemoryStream(File.ReadAllBytes(file));
    }

    public WasapiOutBlocking(string deviceName, float volume, Stream stream)
    {
        this.volume = volume;

        // A null stream leaves the field unset, so Play produces no sound.
        if (stream != null)
            this.stream = stream;

        Devices devices = new();
        device = devices.MMDeviceFromFriendlyName(deviceName);
    }

    public void Play(bool isMp3 = false)
    {
        // With no matching device or no audio, Play returns at once and Finished is not raised.
        if (device == null || stream == null)
            return;

        wasapiOut = new WasapiOut(device, AudioClientShareMode.Shared, true, 10);
        VolumeSampleProvider sampleProvider;

        if (isMp3)
        {
            mp3Reader = new Mp3FileReader(stream);
            // Each sample is multiplied by volume, so 0.5 halves the amplitude and 1 leaves it
            // unchanged.
            sampleProvider = new VolumeSampleProvider(mp3Reader.ToSampleProvider()) {Volume = volume};
        }
        else
        {
            wavReader = new WaveFileReader(stream);
            sampleProvider = new VolumeSampleProvider(wavReader.ToSampleProvider()) {Volume = volume};
        }

        wasapiOut.Init(sampleProvider);
        wasapiOut.Play();
        
        // Polls every 10 ms, so the caller blocks until the output leaves the Playing state.
        while (wasapiOut.PlaybackState == PlaybackState.Playing)
            Thread.Sleep(10);

        // Finished runs on the thread that called Play, before Play returns.
        RaiseFinished(EventArgs.Empty);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposed)
            return;

        if (disposing)
        {
            stream?.Dispose();
            mp3Reader?.Dispose();
            wavReader?.Dispose();
            device?.Dispose();
            wasapiOut?.Dispose();
        }

        GC.Collect();
        disposed = true;
    }

    private void RaiseFinished(EventArgs e)
    {
            Finished?.Invoke(this, e);
    }

    private void OnPlaybackStopped(object sender, StoppedEventArgs e)
    {
        Dispose();
    }
}
