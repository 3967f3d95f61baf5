/*
 * Records a window's class name, location, size, state and last update time, keeping location and
 * size as strings.
 */
using System;


namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class WinPosition
    {
        public string ClassName { get; set; }
        public string Location { get; set; }
        public string FormSize { get; set; }
        public int WinState { get; set; }
        public DateTime LastUpdate { get; set; }

        public WinPosition()
        {

        }



    }
}
