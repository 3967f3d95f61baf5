/*
 * Gathers the QSO partner settings: the window settings plus colour, section, band and log input
 * groups. Each group is created up front, so none of them starts null.
 */
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.QSOPartner.Config;

public class QSOPartnerConfig : IConfig
{
    private IWindowConfig window = new WindowConfig(0, 0, 400, 400, false);
    public IWindowConfig Window
    {
        get { return window; }
        set { window = value; }
    }
    public ColorsState Color { get; set; } = new();
    public VisibleState IsVisible { get; set; } = new();
    public BandVisibleState IsBandVisible { get; set; } = new();
    public LogInput LogInput { get; set; } = new();
}
