/*
 * Configuration contract holding one settable window configuration, reached through Window.
 */
namespace GALNONIX.Common.Mixed.Interfaces;

public interface IConfig {
    IWindowConfig Window {
        get;
        set;
    }
}
