/*
 * Settable window state: position and size as doubles, a zoom scale and a title, plus flags for
 * top-most, taskbar, status bar, auto restore, IsFollowJTAlert and position or size locking.
 */
namespace GALNONIX.Common.Mixed.Interfaces;

public interface IWindowConfig {
    bool IsTopMost {
        get;
        set;
    }

    bool IsShowInTaskbar {
        get;
        set;
    }

    double Left {
        get;
        set;
    }

    double Top {
        get;
        set;
    }

    double Width {
        get;
        set;
    }

    double Height {
        get;
        set;
    }

    bool IsAutoRestore {
        get;
        set;
    }

    bool IsFollowJTAlert {
        get;
        set;
    }

    bool IsShowStatusBar {
        get;
        set;
    }

    bool IsPositionLocked {
        get;
        set;
    }

    bool IsSizeLocked {
        get;
        set;
    }

    double ZoomScale {
        get;
        set;
    }

    string Title {
        get;
        set;
    }
    

    /// <summary>
    /// Both icons are typed as object, so this interface depends on no particular UI icon type.
    /// </summary>
    object? Icon {
        get;
        set;
    }

    object? TrayIcon {
        get;
        set;
    }
}
