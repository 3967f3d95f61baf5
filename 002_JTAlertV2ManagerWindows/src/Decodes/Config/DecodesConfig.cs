/*
 * Decodes window settings: a WindowConfig built from fixed numbers plus a ColorState; unlike
 * DBQueryConfig, Window here is a plain property.
 */
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.Decodes.Config;

public class DecodesConfig : IConfig
{
    private IWindowConfig window = new WindowConfig(0, 0, 800, 800, false);
    public IWindowConfig Window { get => window; set => window = value; }
    public ColorState Color { get; set; } = new();
}
