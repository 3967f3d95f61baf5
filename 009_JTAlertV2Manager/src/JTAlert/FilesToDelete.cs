/*
 * One clean-up rule for Maintenance. A MaxLines above zero trims matching files to that many
 * lines; otherwise files older than Age are deleted. ExcludeMask removes names from the Mask
 * matches.
 */
using System;

namespace JTAlertV2.Manager.JTAlert
{
    public class FilesToDelete
    {
        public string? Directory { get; set; }
        public string? Mask { get; set; }
        public string? ExcludeMask { get; set; } = string.Empty;
        public int MaxLines { get; set; } = -1;
        public TimeSpan Age { get; set; }
        public bool Recycle { get; set; } = true;
        public bool IncludeSubDirs { get; set; } = true;

        public override string ToString()
        {
            return $"{Directory}, {Mask}, {ExcludeMask}, {MaxLines}, {Age}, {Recycle}, {IncludeSubDirs}";
        }
    }
}
