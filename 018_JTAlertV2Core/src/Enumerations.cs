/*
 * Defines the two codes a CmdArgs command carries: CmdTarget names which component or window
 * should act, and CmdType names what it should do. Every member has an explicit integer, so
 * declaration order and numeric order differ. Reordering members does not change their values.
 */
using System;
using System.Linq;

namespace JTAlertV2.Core
{
    public enum CmdTarget
    {
        /// <summary>
        /// None = 0 is the default value of both enums, so a default CmdArgs has target None and
        /// type None.
        /// </summary>
        None = 0,
        Manager = 1,
        /// <summary>
        /// Controller is 101, outside the 1–99 range of the other targets; declaring it before
        /// BandData does not change BandData's value of 2.
        /// </summary>
        Controller = 101,

        BandData = 2,
        HamSpots = 3, 
        TextMessages = 4, 
        ClubLog = 5, 
        DxLab = 6, 
        Environment = 7, 
        EqslLog = 8, 
        HamQthLog = 9, 
        HamQthXml = 10, 
        HrdLog = 11, 
        QrzLog = 12, 
        QrzXml = 13, 
        Updates = 14, 
        Maintenance = 15, 
        PlayAudio = 16, 
        UserAlert = 17, 
        Support = 18,

        /// <summary>
        /// Window targets use 20 and 22–29, with 21 unassigned.
        /// </summary>
        CallsignsWindow = 20,
        ActivityWindow = 22,
        DecodesWindow = 23,
        MessagingWindow = 24,
        DXCallWindow = 25,
        AlertStatusWindow = 26,
        EventsWindow = 27,
        BandHeatWindow = 28,
        AboutWindow = 29,

        /// <summary>
        /// UdpRouter stands apart at 99, the highest target below Controller.
        /// </summary>
        UdpRouter = 99,

    }


    public enum CmdType
    {
        None = 0,
        Init = 1,
        Close = 2,
        Stop = 3,
        Start = 4,
        Refresh = 5,
        Lookup = 6,
        Upload = 7,
        Download = 8,
        Dump = 9,
        InfoMsg = 10,
        SetTimerInterval = 11,
        Check = 12,
        Store = 13,
        Play = 14,
        Ping = 15,
        Execute = 16,
        TimerStart = 17,
        TimerStop = 18,
        FlushLog = 19,
        Clear = 20,
        Test = 21,

        /// <summary>
        /// The four decode-cleared kinds take 22–25, directly after the general commands.
        /// </summary>
        WsjtxDecodesCleared = 22,
        NewPeriodDecodesCleared = 23,
        BandChangeDecodesCleared = 24,
        ModeChangeDecodesCleared = 25,

        /// <summary>
        /// Window commands take 31–38, status updates 40–47, and debug and config commands 98–100,
        /// leaving gaps between the groups.
        /// </summary>
        WindowOpen = 31,
        WindowShow = 32,
        WindowClose = 33,
        WindowHide = 34,
        WindowMinimize = 35,
        WindowRestore = 36,
        WindowForward = 37,
        WindowsToPrimaryDisplay = 38,

        Status = 40,
        StatusBand = 41,
        StatusMode = 42,
        StatusLogged = 43,
        StatusDXCall = 44,
        StatusFilter = 45,
        StatusMessageCall = 46,
        StatusIgnored = 47,

        DebugStart = 98,
        DebugStop = 99,
        ConfigChanged = 100,
    }
}
