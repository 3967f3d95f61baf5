/*
 * Holds the QSO history window's settings as one Window value, which starts as a new WindowConfig
 * and changes through SetProperty.
 */
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.QSOHistory;

public class QSOHistoryConfig : BindableBase, IConfig
{
    private IWindowConfig window = new WindowConfig(0, 0, 400, 400, false);
    public IWindowConfig Window
    {
        get { return window; }
        set { SetProperty(ref window, value); }
    }
}
