/*
 * Plain holder for a mode: a radio mode name, an integer emission type and a sub mode. The setters
 * do no checking, so the strings stay null and the emission type stays 0 until set.
 */
namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class LastMode
    {
        private string _radioModeName;
        private int _emissionType;
        private string _subMode;

        public LastMode()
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
