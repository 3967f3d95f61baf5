/*
 * Per-list options: a description, the text for needed items, an enabled switch and five
 * confirmation switches.
 */
namespace GALNONIX.Logbooks
{
    public class WantedListSettings
    {
        private string description = string.Empty;
        private string neededDescription = string.Empty;
        /// <summary>
        /// Defaults: the list starts enabled, card, LoTW, eQSL and LoTW mode-match confirmations
        /// are on, and ConfirmNoQsl is off.
        /// </summary>
        private bool enabled = true;
        private bool confirmNoQsl;
        private bool confirmByCard = true;
        private bool confirmByLotw = true;
        private bool confirmByEqsl = true;
        private bool confirmByLotwModeMatch = true;

        /// <summary>
        /// Both descriptions start empty; WantedList's two-argument constructor fills them, e.g.
        /// "New DXCCs" and "needed dxccs: ".
        /// </summary>
        public string Description { get => description; set => description = value; }
        public string NeededDescription { get => neededDescription; set => neededDescription = value; }
        public bool Enabled { get => enabled; set => enabled = value; }
        public bool ConfirmNoQsl { get => confirmNoQsl; set => confirmNoQsl = value; }
        public bool ConfirmByCard { get => confirmByCard; set => confirmByCard = value; }
        public bool ConfirmByLotw { get => confirmByLotw; set => confirmByLotw = value; }
        public bool ConfirmByEqsl { get => confirmByEqsl; set => confirmByEqsl = value; }
        public bool ConfirmByLotwModeMatch { get => confirmByLotwModeMatch; set => confirmByLotwModeMatch = value; }
    }
}
