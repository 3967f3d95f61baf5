/*
 * Holds one window-settings object, starting as a WindowConfig built from fixed numbers, whose
 * setter goes through SetProperty.
 */
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.DBQuery;

public class DBQueryConfig : BindableBase, IConfig
{
    private IWindowConfig window = new WindowConfig(0, 0, 400, 400, false);
    public IWindowConfig Window { get => window; set => SetProperty(ref window, value); }
}
