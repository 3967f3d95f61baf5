/*
 * Holds a visibility flag for each menu item and derives from those flags the visibility of four
 * separators, one per item group (misc, Dxlab, wanted, ignored). Each flag's setter stores its
 * value through SetProperty, which notifies only on a real change, and then always recomputes all
 * four separators with SetSeparatorVisibilities. A separator is Visible when at least one item in
 * its group is visible and Collapsed otherwise. Each separator raises its own change notification,
 * so bindings follow any flag change.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class MenusState : ObservableObject
{
    /// <summary>
    /// The reply, tooltip, QSO history, QRZ browse, text message and clipboard copy items start
    /// true and together form the misc group. Every item declared after them starts false.
    /// </summary>
    private bool _isReplyMenuVisible = true;
    public bool IsReplyMenuVisible
    {
        get => _isReplyMenuVisible;
        set
        {
            // The separator refresh runs even when SetProperty finds the value unchanged. It then
            // recomputes the same results, and the generated separator properties raise no
            // notification for an unchanged value.
            SetProperty(ref _isReplyMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isTooltipOpenMenuVisible = true;
    public bool IsTooltipOpenMenuVisible
    {
        get => _isTooltipOpenMenuVisible;
        set
        {
            SetProperty(ref _isTooltipOpenMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isQsoHistoryMenuVisible = true;
    public bool IsQsoHistoryMenuVisible
    {
        get => _isQsoHistoryMenuVisible;
        set
        {
            SetProperty(ref _isQsoHistoryMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isQrzBrowseMenuVisible = true;
    public bool IsQrzBrowseMenuVisible
    {
        get => _isQrzBrowseMenuVisible;
        set
        {
            SetProperty(ref _isQrzBrowseMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isTextMessageMenuVisible = true;
    public bool IsTextMessageMenuVisible
    {
        get => _isTextMessageMenuVisible;
        set
        {
            SetProperty(ref _isTextMessageMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isClipCopyCallMenuVisible = true;
    public bool IsClipCopyCallMenuVisible
    {
        get => _isClipCopyCallMenuVisible;
        set
        {
            SetProperty(ref _isClipCopyCallMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    /// <summary>
    /// This flag and the three after it form the Dxlab group that drives DxlabSepVisibility.
    /// </summary>
    private bool _isMultiLookupMenuVisible;
    public bool IsMultiLookupMenuVisible
    {
        get => _isMultiLookupMenuVisible;
        set
        {
            SetProperty(ref _isMultiLookupMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isDXKeeperMenuVisible;
    public bool IsDXKeeperMenuVisible
    {
        get => _isDXKeeperMenuVisible;
        set
        {
            SetProperty(ref _isDXKeeperMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isDXViewMenuVisible;
    public bool IsDXViewMenuVisible
    {
        get => _isDXViewMenuVisible;
        set
        {
            SetProperty(ref _isDXViewMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isPathfinderMenuVisible;
    public bool IsPathfinderMenuVisible
    {
        get => _isPathfinderMenuVisible;
        set
        {
            SetProperty(ref _isPathfinderMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }
    /// <summary>
    /// The three add-wanted flags and the delete-wanted flag together drive WantedSepVisibility.
    /// </summary>
    private bool _isAddWantedMenu1Visible;
    public bool IsAddWantedMenu1Visible
    {
        get => _isAddWantedMenu1Visible;
        set
        {
            SetProperty(ref _isAddWantedMenu1Visible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isAddWantedMenu2Visible;
    public bool IsAddWantedMenu2Visible
    {
        get => _isAddWantedMenu2Visible;
        set
        {
            SetProperty(ref _isAddWantedMenu2Visible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isAddWantedMenu3Visible;
    public bool IsAddWantedMenu3Visible
    {
        get => _isAddWantedMenu3Visible;
        set
        {
            SetProperty(ref _isAddWantedMenu3Visible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isDelWantedMenuVisible;
    public bool IsDelWantedMenuVisible
    {
        get => _isDelWantedMenuVisible;
        set
        {
            SetProperty(ref _isDelWantedMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    /// <summary>
    /// The add and delete flags for ignored and temporarily ignored items together drive
    /// IgnoredSepVisibility.
    /// </summary>
    private bool _isAddIgnoredMenuVisible;
    public bool IsAddIgnoredMenuVisible
    {
        get => _isAddIgnoredMenuVisible;
        set
        {
            SetProperty(ref _isAddIgnoredMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isDelIgnoredMenuVisible;
    public bool IsDelIgnoredMenuVisible
    {
        get => _isDelIgnoredMenuVisible;
        set
        {
            SetProperty(ref _isDelIgnoredMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private bool _isAddTempIgnoredMenuVisible;
    public bool IsAddTempIgnoredMenuVisible
    {
        get => _isAddTempIgnoredMenuVisible;
        set
        {
            SetProperty(ref _isAddTempIgnoredMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }
    private bool _isDelTempIgnoredMenuVisible;
    public bool IsDelTempIgnoredMenuVisible
    {
        get => _isDelTempIgnoredMenuVisible;
        set
        {
            SetProperty(ref _isDelTempIgnoredMenuVisible, value);
            SetSeparatorVisibilities();
        }
    }

    private void SetSeparatorVisibilities()
    {
        // Example: with all four Dxlab flags at their false default, setting IsDXViewMenuVisible
        // to true makes the OR true and the separator Visible. Setting it back to false collapses
        // the separator again.
        DxlabSepVisibility = IsMultiLookupMenuVisible || IsDXKeeperMenuVisible || IsDXViewMenuVisible || IsPathfinderMenuVisible
            ? Visibility.Visible
            : Visibility.Collapsed;

        // Reading the backing field gives the same value as the property, because the setter
        // writes the field before calling this method.
        WantedSepVisibility = IsAddWantedMenu1Visible || IsAddWantedMenu2Visible || IsAddWantedMenu3Visible || _isDelWantedMenuVisible
            ? Visibility.Visible
            : Visibility.Collapsed;

        IgnoredSepVisibility = IsAddIgnoredMenuVisible || IsAddTempIgnoredMenuVisible || IsDelIgnoredMenuVisible || _isDelTempIgnoredMenuVisible
            ? Visibility.Visible
            : Visibility.Collapsed;

        // With the defaults, this separator stays Visible as long as any one of its six initially
        // true flags remains on.
        MiscSepVisibility = IsReplyMenuVisible || IsTooltipOpenMenuVisible || IsQsoHistoryMenuVisible || IsQrzBrowseMenuVisible || IsClipCopyCallMenuVisible || IsTextMessageMenuVisible
            ? Visibility.Visible
            : Visibility.Collapsed;
    }

    /// <summary>
    /// The separator properties start as default(Visibility), which is Visible. They keep that
    /// value until the first flag setter runs, even for groups whose flags are all false.
    /// </summary>
    [ObservableProperty]
    private Visibility _miscSepVisibility;

    [ObservableProperty]
    private Visibility _wantedSepVisibility;

    [ObservableProperty]
    private Visibility _ignoredSepVisibility;

    [ObservableProperty]
    private Visibility _dxlabSepVisibility;
}
