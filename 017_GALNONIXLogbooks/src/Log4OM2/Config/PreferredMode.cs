/*
 * Holds a preferred mode as a radio mode name, an integer emission type and a sub mode. It has the
 * same members as LastMode but is a separate type, so values must be copied across field by field.
 */
namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class PreferredMode
    {
        private string _radioModeName;
        private int _emissionType;
        private string _subMode;

        public PreferredMode()
        {
        }

        public string RadioModeName
        {
            get { return _radioModeName; }
            set { _radioModeName = value; }
        }

        public int EmissionType
        {
            get { return _emissionType; }
            set { _emissionType = value; }
        }

        public string SubMode
        {
            get { return _subMode; }
            set { _subMode = value; }
        }
    }
}
