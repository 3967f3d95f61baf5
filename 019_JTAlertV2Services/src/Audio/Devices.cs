/*
 * Lists the active audio output endpoints and the default multimedia output, then maps each
 * endpoint to a WaveOut device index by matching names. WaveDevices holds that map sorted by
 * index, and ToString renders it as one id and name line per entry.
 */
using System.Text;

using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;
using NAudio.Wave;

namespace JTAlertV2.Services.Audio;

internal class Devices
{
    public Devices()
    {
        using var enumerator = new MMDeviceEnumerator();
        Collection = enumerator.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);
        Default = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);

        WaveDevices = new SortedDictionary<int, MMDevice>();
        foreach (var mmDevice in Collection)
        {
            // Devices with no matching WaveOut product name get key -1, so only the first such
            // device is kept; later duplicates are silently dropped.
            var deviceId = WaveOutDeviceId(mmDevice);
            try
            {
                if (!WaveDevices.ContainsKey(deviceId)) WaveDevices.Add(deviceId, mmDevice);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    public MMDeviceCollection Collection { get; }
    public MMDevice Default { get; }
    public SortedDictionary<int, MMDevice> WaveDevices { get; }

    /// <summary>
    /// Exact, case-sensitive comparison; returns null when no active endpoint matches.
    /// </summary>
    public MMDevice? MMDeviceFromFriendlyName(string friendlyName)
    {
        foreach (var device in Collection)
        {
            if (device.FriendlyName == friendlyName)
            {
                return device;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first WaveOut index whose product name is a prefix of the endpoint's friendly
    /// name, or -1 if none matches; each call queries every WaveOut device.
    /// </summary>
    public int WaveOutDeviceId(MMDevice mmDevice)
    {
        for (var i = 0; i < WaveOut.DeviceCount; i++)
        {
            var waveOutCapabilities = WaveOut.GetCapabilities(i);
            if (mmDevice.FriendlyName.StartsWith(waveOutCapabilities.ProductName))
            {
                return i;
            }
        }
        return -1;
    }

    public MMDevice WaveOutMMDevice(int deviceId)
    {
        foreach (var mmDevice in Collection)
        {
            // The reverse of WaveOutDeviceId; an id that no endpoint maps to returns the default
            // output.
            if (WaveOutDeviceId(mmDevice) == deviceId)
            {
                return mmDevice;
            }
        }
        return Default;
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        foreach (var kvp in WaveDevices)
        {
            // Produces one line per entry in ascending id order, e.g.
            // "<id>0</id><name>Speakers</name>".
            sb.AppendLine($"<id>{kvp.Key}</id><name>{kvp.Value.FriendlyName}</name>");
        }
        return sb.ToString();
    }
}
