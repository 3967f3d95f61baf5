/*
 * Wraps an NAudio WaveOutEvent so that playing a WAV or MP3 sound at a given volume factor blocks
 * the caller until it ends. Each Play call reinitialises the same output with a new reader, polls
 * every 10 ms until playback is no longer running, disposes the reader and then raises Finished.
 */
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;
using System.IO;
using System.Threading;

namespace JTAlertV2.Manager.Audio
{
    public sealed class WavOutEventBlocking : IDisposable
    {
        public event EventHandler? Finished;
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

        public void Play(int devId, float volume, Stream stream, bool isMp3 = false)
        {
            if (stream == null) return;
            // Set before Init, since WaveOutEvent opens the device there. A value of -1 selects
            // the default waveOut mapper.
            waveOut.DeviceNumber = devId;

            VolumeSampleProvider source;
            Mp3FileReader? mp3FileReader = null;
            WaveFileReader? wavFileReader = null;

            if (isMp3)
            {
                mp3FileReader = new Mp3FileReader(stream);
                source = new VolumeSampleProvider(mp3FileReader.ToSampleProvider()) { Volume = volume };
            }
            else
            {
                wavFileReader = new WaveFileReader(stream);
                source = new VolumeSampleProvider(wavFileReader.ToSampleProvider()) { Volume = volume };
            }

            waveOut.Init(source);
            waveOut.Play();
            while (waveOut.PlaybackState == PlaybackState.Playing) Thread.Sleep(10);

            mp3FileReader?.Dispose();
            wavFileReader?.Dispose();
            RaiseFinished(EventArgs.Empty);
        }

        public void Play(int devId, float volume, string file, bool isMp3 = false)
        {
            if (!File.Exists(file)) return;
            // The whole file is read into memory first, so the file is not held open while the
            // sound plays. A missing file returns without raising Finished.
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
            // The disposed flag makes repeated Dispose calls do nothing.
            if (disposed) return;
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
            if (e.Exception != null)
            {
                var err = "Error Playing Resource : " + e.Exception.Message;
            }
        }
    }
}
