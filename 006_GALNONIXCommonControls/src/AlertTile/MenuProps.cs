/*
 * Holds one Visible switch that defaults to hidden; its setter stores only on change and raises no
 * event.
 */
using System;
using System.Drawing.Design;

namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    public class MenuProps
    {
        private bool visible = false;
        
        public MenuProps() { }

        public bool Visible
        {
            get { return visible; }
            set { if (visible == value) { return; } visible = value; }
        }
    }
}
