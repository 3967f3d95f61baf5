/*
 * Settings for playing one sound file: volume, repeat count and output device. ToString leaves out
 * PlayAlways.
 */
namespace JTAlertV2.Manager.Windows.Models
{
    public class SoundToPlay
    {
        public string File { get; set; }
        public int Volume { get; set; } = 25;
        public int Repeat { get; set; } = 1;
        public bool PlayAlways { get; set; } = true;
        /// <summary>
        /// The default of -1 is stored as it is. Nothing in this class gives it a meaning.
        /// </summary>
        public int DeviceNo { get; set; } = -1;
        public override string ToString()
        {
            return $"{File}, {Volume}, {Repeat}, {DeviceNo}";
        }
    }
}
