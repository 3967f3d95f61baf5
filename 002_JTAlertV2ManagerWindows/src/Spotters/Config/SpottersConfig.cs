/*
 * Groups the spotters window settings: window geometry, colours, field visibility and data
 * download. Each one starts with a default instance so that none begins as null.
 */
using GALNONIX.Common.Mixed.Interfaces;
using JTAlertV2.Manager.Windows.Helpers;

namespace JTAlertV2.Manager.Windows.Spotters.Config
{
    public class SpottersConfig : IConfig
    {
        private IWindowConfig window = new WindowConfig(0, 0, 300, 800, false);

        public IWindowConfig Window { get { return window; } set { window = value; } }
        public ColorState Color { get; set; } = new ColorState();
        public VisibleState IsVisible { get; set; } = new VisibleState();
        public DataDownload Data { get; set; } = new DataDownload();
    }
}
