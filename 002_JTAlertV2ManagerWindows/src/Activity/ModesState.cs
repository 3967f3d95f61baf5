/*
 * Holds one on/off flag for each of six modes, all on by default, for data binding. Each setter
 * goes through the base class's SetProperty, so bound views follow changes. ToString joins the
 * modes that are on into one comma-separated text.
 */
using GALNONIX.Core;
using System.Linq;
using System.Text;

namespace JTAlertV2.Manager.Windows.Activity
{
    public class ModesState : BindableBase
    {
        private bool modeFT8 = true;
        public bool ModeFT8
        {
            get { return modeFT8; }
            set 
            {
                SetProperty(ref modeFT8, value);
            }
        }

        private bool modeFT4 = true;
        public bool ModeFT4
        {
            get { return modeFT4; }
            set
            {
                SetProperty(ref modeFT4, value);
            }
        }

        private bool modeJT9 = true;
        public bool ModeJT9
        {
            get { return modeJT9; }
            set
            {
                SetProperty(ref modeJT9, value);
            }
        }

        private bool modeJT65 = true;
        public bool ModeJT65
        {
            get { return modeJT65; }
            set
            {
                SetProperty(ref modeJT65, value);
            }
        }


        private bool modeQ65 = true;
        public bool ModeQ65
        {
            get { return modeQ65; }
            set
            {
                SetProperty(ref modeQ65, value);
            }
        }

        private bool modeFST4 = true;
        public bool ModeFST4
        {
            get { return modeFST4; }
            set
            {
                SetProperty(ref modeFST4, value);
            }
        }


        public override string ToString()
        {
            var s = new StringBuilder();

            // The output order is fixed here, with FST4 before Q65, whatever order the flags were
            // set in. For example, if only FT8 and Q65 are on, the result is "FT8,Q65".
            if (ModeFT8) s.Append("FT8,");
            if (ModeFT4) s.Append("FT4,");
            if (ModeJT9) s.Append("JT9,");
            if (ModeJT65) s.Append("JT65,");
            if (ModeFST4) s.Append("FST4,");
            if (ModeQ65) s.Append("Q65,");

            // [..^1] drops the trailing comma. If every flag is off, the builder is empty and the
            // result is an empty string.
            if (s.Length > 0)
                return s.ToString()[..^1];
            else
                return string.Empty;
        }
    }
}
