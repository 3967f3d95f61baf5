/*
 * Holds the foreground and background colours of five callsign badges as strings, one pair per
 * badge. Each value starts from its matching entry in ColorBadgesDefaults and changes only through
 * its property, whose setter hands the backing field by reference to the inherited SetProperty.
 */
using GALNONIX.Common.Mixed.Serialization;

namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    public class ColorsState : ColorsStateBase
    {
        /// <summary>
        /// Field initialisers run on every construction, so a new instance holds these defaults
        /// until a setter replaces one.
        /// </summary>
        private string badgeCQForeground = ColorBadgesDefaults.BadgeCQForeground;
        private string badgeCQBackground = ColorBadgesDefaults.BadgeCQBackground;
        // The one DX badge here takes the colours of the first of the two DX badges.
        private string badgeDXForeground = ColorBadgesDefaults.BadgeDX1Foreground;
        private string badgeDXBackground = ColorBadgesDefaults.BadgeDX1Background;
        private string badge73Foreground = ColorBadgesDefaults.Badge73Foreground;
        private string badge73Background = ColorBadgesDefaults.Badge73Background;
        private string badgePOTAForeground = ColorBadgesDefaults.BadgePOTAForeground;
        private string badgePOTABackground = ColorBadgesDefaults.BadgePOTABackground;
        private string badgeSOTAForeground = ColorBadgesDefaults.BadgeSOTAForeground;
        private string badgeSOTABackground = ColorBadgesDefaults.BadgeSOTABackground;

        public string BadgeCQForeground
        {
            get => badgeCQForeground;
            // Passing the field by ref lets SetProperty write the stored value itself; assigning
            // badgeCQForeground directly would skip SetProperty entirely.
            set => SetProperty(ref badgeCQForeground, value);
        }

        public string BadgeCQBackground
        {
            get => badgeCQBackground;
            set => SetProperty(ref badgeCQBackground, value);
        }

        /// <summary>
        /// The DX pair only starts from the DX1 default: setting BadgeDXForeground replaces this
        /// field and leaves ColorBadgesDefaults untouched.
        /// </summary>
        public string BadgeDXForeground
        {
            get => badgeDXForeground;
            set => SetProperty(ref badgeDXForeground, value);
        }

        public string BadgeDXBackground
        {
            get => badgeDXBackground;
            set => SetProperty(ref badgeDXBackground, value);
        }

        public string Badge73Foreground
        {
            get => badge73Foreground;
            set => SetProperty(ref badge73Foreground, value);
        }

        public string Badge73Background
        {
            get => badge73Background;
            set => SetProperty(ref badge73Background, value);
        }

        public string BadgePOTAForeground
        {
            get => badgePOTAForeground;
            set => SetProperty(ref badgePOTAForeground, value);
        }

        public string BadgePOTABackground
        {
            get => badgePOTABackground;
            set => SetProperty(ref badgePOTABackground, value);
        }

        public string BadgeSOTAForeground
        {
            get => badgeSOTAForeground;
            set => SetProperty(ref badgeSOTAForeground, value);
        }

        /// <summary>
        /// No property checks its string, so any value, null included, reaches SetProperty
        /// unchanged.
        /// </summary>
        public string BadgeSOTABackground
        {
            get => badgeSOTABackground;
            set => SetProperty(ref badgeSOTABackground, value);
        }
    }
}
