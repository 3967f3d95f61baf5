/*
 * One sound request, with defaults of 25 percent volume, one repeat, PlayAlways on and device -1;
 * ToString leaves out PlayAlways.
 */
namespace JTAlertV2.Services.Audio;

public class XSoundToPlay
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
