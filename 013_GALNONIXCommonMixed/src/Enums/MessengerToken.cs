/*
 * Tokens naming message kinds: help, progress, sound and settings requests, WSJT-X client, packet
 * and decode events, and callsign, band, mode, filter and DX-call changes.
 */
namespace GALNONIX.Common.Mixed.Enums;

public enum MessengerToken {
    ShowHelp,
    ShowProgress,
    PlaySound,
    OpenSettings,
    OpenSettingsPage,
    WsjtxOnHeartBeat,
    WsjtxOnRemoveClient,
    WsjtxOnAddNewClient,
    WsjtxOnNewPacket,
    WsjtxOnClientClose,
    WsjtxOnNewDecode,
    WsjtxOnDecodesClear,
    WsjtxOnStatusChange,
    WsjtxOnQsoLogged,
    WsjtxOnNewMessage,
    NewCallsignData,
    CallsignToLookup,
    BandChange,
    ModeChange,
    FilterChange,
    DXCallChange
}
