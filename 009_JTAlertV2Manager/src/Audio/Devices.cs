/*
 * Lists the active playback endpoints through the Core Audio API, notes the default multimedia
 * output, and maps each endpoint to a legacy waveOut device number by matching names. The
 * constructor builds this map once, and the other lookups reuse the endpoint collection taken
 * then.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Text;
using NAudio.CoreAudioApi;

namespace JTAlertV2.Manager.Audio
{
    internal class Devices
    {
        public Devices()
        {
            var devices1 = new MMDeviceEnumerator();
            Collection = devices1.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);
            Default = devices1.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);

            //Sort into Wave Out devices
            WaveDevices = new SortedDictionary<int, MMDevice>();
            foreach (var device in Collection)
            {
                // Endpoints with no matching waveOut name all get -1, and when two endpoints share
                // an index only the first one enumerated is kept, so -1 appears at most once.
                var index = WaveOutDeviceId(device);
                try
                {
                    if (!WaveDevices.ContainsKey(index)) WaveDevices.Add(index, device);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        public MMDeviceCollection Collection { get; }
        public MMDevice Default { get; }
        public SortedDictionary<int, MMDevice> WaveDevices { get; }

        public MMDevice? MMDeviceFromFriendlyName(string friendlyName)
        {
            foreach (var mmDevice in Collection)
            {
                if (mmDevice.FriendlyName == friendlyName) return mmDevice;
            }
            return null;
        }

        /// <summary>
        /// Returns the first waveOut number whose product name starts the endpoint's friendly name.
        /// A prefix test is used because the waveOut name sits in a fixed 32-character field and
        /// can be a cut-down copy.
        /// </summary>
        public int WaveOutDeviceId(MMDevice mmDevice)
        {
            for (var wdi = 0; wdi < WaveOut.DeviceCount; wdi++)
            {
                var cap = WaveOut.GetCapabilities(wdi);
                if (mmDevice.FriendlyName.StartsWith(cap.ProductName)) return wdi;
            }
            return -1;
        }

        public MMDevice WaveOutMMDevice(int deviceId)
        {
            foreach (var mmDevice in Collection)
            {
                var d = WaveOutDeviceId(mmDevice);
                if (d == deviceId) return mmDevice;
            }
            return Default;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var waveDevice in WaveDevices)
                sb.AppendLine($"<id>{waveDevice.Key}</id><name>{waveDevice.Value.FriendlyName}</name>");
            return sb.ToString();
        }
    }
}
