using System;

namespace GALNONIX.Common
{
    /// <summary>
    /// The saved place and size of one child window, found again by its Id.
    /// </summary>
    [Serializable]
    public class ChildWindow
    {
        public string Id { get; set; } = string.Empty;

        public WindowLayout WindowLayout { get; set; }

        /// <summary>
        /// Two entries are the same window when their Ids match, so List.IndexOf finds a window's
        /// saved entry from a new one carrying only the Id.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ChildWindow other && string.Equals(Id, other.Id, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }
    }
}
