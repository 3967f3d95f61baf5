namespace JTAlertV2.Manager.Wsjtx;

/// <summary>
/// Message numbers of the WSJT-X UDP protocol (the third header field of a packet); only the one
/// the router reads is listed.
/// </summary>
public enum WsjtxMessageTypes : uint
{
    Close = 6,
}
