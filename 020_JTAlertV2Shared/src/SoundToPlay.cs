/*
 * Describes one sound to play; defaults are volume 25, one repeat, always play, device -1.
 */
namespace JTAlertV2.Shared;

public class SoundToPlay
{
    public string File { get; set; }
    public int Volume { get; set; } = 25;
    public int Repeat { get; set; } = 1;
    public bool PlayAlways { get; set; } = true;
    public int DeviceNo { get; set; } = -1;

    public override string ToString()
    {
        return $"{File}, {Volume}, {Repeat}, {DeviceNo}";
    }
}
