/*
 * Holds the messaging window's settings as private fields that the CommunityToolkit source
 * generator turns into public properties raising PropertyChanged, so bindings see every edit at
 * once; each field's initializer is the default a new configuration starts with.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.Messaging;

public partial class MessagingConfig : ObservableObject, IConfig
{
    #region Properties

    [ObservableProperty] private string _sender = string.Empty;
    [ObservableProperty] private string _senderName = string.Empty;
    [ObservableProperty] private bool _isSendMyName = true;
    [ObservableProperty] private IWindowConfig _window = new WindowConfig(0, 0, 400, 400, false);
    [ObservableProperty] private ColorsState _color = new();
    [ObservableProperty] private bool _isGroupByContact = true;
    /// <summary>
    /// Off by default; the window's key handler sends on plain Enter only while this is set.
    /// </summary>
    [ObservableProperty] private bool _isSendOnEnter;
    [ObservableProperty] private bool _isTimeInUTC = true;
    [ObservableProperty] private bool _isShowTimeSeconds;
    [ObservableProperty] private bool _isClockEnabled = true;
    [ObservableProperty] private bool _isShowMilliseconds;
    [ObservableProperty] private bool _isFollowDXCall = true;

    #endregion
}
