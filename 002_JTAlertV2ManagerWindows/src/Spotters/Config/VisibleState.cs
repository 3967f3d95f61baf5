/*
 * Holds show and hide flags for the spotters display fields, each raising change notification
 * through SetProperty so bound views update.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.Spotters.Config
{
    public class VisibleState : BindableBase
    {
        private bool sig = true;
        private bool time = true;
        private bool age = true;
        private bool state = true;
        private bool country = true;
        /// <summary>
        /// Band and Mode default to false, so they start hidden while the other five start shown.
        /// </summary>
        private bool band;
        private bool mode;
        public bool Sig { get => sig; set => SetProperty(ref sig, value); }
        public bool Time { get => time; set => SetProperty(ref time, value); }
        public bool Age { get => age; set => SetProperty(ref age, value); }
        public bool State { get => state; set => SetProperty(ref state, value); }
        public bool Country { get => country; set => SetProperty(ref country, value); }
        public bool Band { get => band; set => SetProperty(ref band, value); }
        public bool Mode { get => mode; set => SetProperty(ref mode, value); }
    }
}
