/*
 * Forwards commands to four desktop programs through DDE after an Init has supplied the settings.
 * Command checks that Init has succeeded; then Execute decodes a Base64 JSON message and routes it
 * by target and command type to a handler. Each handler builds a DDE command string and executes
 * it with the configured timeout. The lookup and rotate handlers open a short-lived client per
 * call and log failures rather than rethrow them. Spot posting instead keeps one client open
 * across calls and drops it after any failure, so the next spot reconnects. Close flushes the logs
 * and disposes the clients.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using DdeNet.Client;
using GALNONIX.Common.Mixed.Application;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Core;
using Newtonsoft.Json;
using NLog;
using CmdType = JTAlertV2.Core.CmdType;

namespace JTAlertV2.Services.DxLab;

public class DxLabService
{
    /// <summary>
    /// Static but assigned by each constructor, so all instances log through the logger of the most
    /// recently constructed one.
    /// </summary>
    private static Logger log = null!;
    private DdeClient? ddeClientDXK;
    private DdeClient? ddeClientDXV;
    private DdeClient? ddeClientPF;
    /// <summary>
    /// Cached across spot posts by SCPostSpot, and reset to null after a failure so the next post
    /// reconnects.
    /// </summary>
    private DdeClient? ddeClientSC;
    /// <summary>
    /// Null until a Base64 Init succeeds; Command rejects every other type while it is null.
    /// </summary>
    private DxLabServiceArgs? args;
    private bool isDebugging;

    /// <summary>Initializes a new instance of the <see cref="DxLabService" /> class.</summary>
    /// <param name="logDir"></param>
    public DxLabService(string logDir)
    {
        log = NLogManager.Init(typeof(DxLabService).FullName!, logDir);
    }

    public void Close()
    {
        // Logs are flushed before the clients are disposed; null client fields are skipped.
        LogDebug("Close");

        FlushLogs();

        ddeClientDXK?.Dispose();
        ddeClientDXV?.Dispose();
        ddeClientPF?.Dispose();
        ddeClientSC?.Dispose();
    }

    public void Command(CmdType type, string value)
    {
        if (args is null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }

        LogDebug("Command {CmdType} {Value}", type, value);

        switch (type)
        {
            case CmdType.Init:
                Init(value);
                break;
            case CmdType.Dump:
                DumpArgs();
                break;
            case CmdType.Execute:
                Execute(value);
                break;
            default:
                // Types this service does not handle, such as Lookup sent directly, throw to the
                // caller.
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    private void DumpArgs()
    {
        args?.DumpArgs(log);
    }

    /// <summary>
    /// Data that is not Base64 is logged and dropped. A decoded message with an unknown target
    /// throws ArgumentOutOfRangeException out of Command, as do command types that a target's
    /// Execute handler does not support.
    /// </summary>
    private void Execute(string data)
    {
        if (!StringLib.IsBase64(data))
        {
            log.Error("Execute, Not Base64 {Data}", data);
            return;
        }

        var message = Json.JsonDeserialize<DxlabCommandMessage>(
            StringLib.Base64Decode(data), StringEscapeHandling.EscapeHtml);

        switch (message.Target)
        {
            case DxlabTarget.DXK:
                ExecuteDXK(message.Type, message.Data);
                break;
            case DxlabTarget.SC:
                ExecuteSC(message.Type, message.Data);
                break;
            case DxlabTarget.PF:
                ExecutePF(message.Type, message.Data);
                break;
            case DxlabTarget.DXV:
                ExecuteDXV(message.Type, message.Data);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Accepts only Lookup; other command types throw.
    /// </summary>
    public void ExecuteDXK(DxlabCommandType cmdType, string cmdData)
    {
        switch (cmdType)
        {
            case DxlabCommandType.Lookup:
                DXKLookup(cmdData);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(cmdType), cmdType, null);
        }
    }

    private void DXKLookup(string callsign)
    {
        try
        {
            // Opens a new connection for each lookup; the using declaration releases it even when
            // Execute throws.
            using var client = new DdeClient("DXKeeper", "DDEServer");
            client.Connect();

            // A blank callsign sends the plain check command; otherwise a filter is built, e.g.
            // ABC gives 001filterlog<filterexpression:10>call="ABC"<filtercaption:13>QSOs with
            // ABC.
            var ddeData = string.IsNullOrWhiteSpace(callsign)
                ? "001check"
                : "001filterlog" +
                  DdeEncodeField("filterexpression", $"call=\"{callsign}\"") +
                  DdeEncodeField("filtercaption", $"QSOs with {callsign}");

            LogDebug("DXKeeper lookup {Callsign} : {DdeData}", callsign, ddeData);
            // The timeout is configured in seconds and passed in milliseconds, e.g. the default 5
            // becomes 5000.
            client.Execute(ddeData, args!.Timeout * 1000);

            client.Disconnect();
        }
        catch (Exception error)
        {
            // Failures are logged and swallowed, so one failed lookup does not stop later
            // commands.
            log.Error(error, "DXKeeper lookup");
        }
    }

    /// <summary>
    /// Only PostSpot is routed; every other command type throws.
    /// </summary>
    public void ExecuteSC(DxlabCommandType cmdType, string cmdData)
    {
        switch (cmdType)
        {
            case DxlabCommandType.PostSpot:
                SCPostSpot(cmdData);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(cmdType), cmdType, null);
        }
    }

    private void SCPostSpot(string spot)
    {
        try
        {
            // Connects once and reuses the connection for later spots.
            if (ddeClientSC is null)
            {
                LogDebug("SpotCollector DDEServer Connect");
                ddeClientSC = new DdeClient("SpotCollector", "DDEServer");
                ddeClientSC.Connect();
            }

            // A client that is not connected is disposed and cleared, so the next spot builds a
            // fresh one instead of keeping a dead connection.
            if (ddeClientSC.IsConnected)
            {
                // The spot text is appended as given, with no length-encoded fields.
                var ddeData = "004conveyspot" + spot;
                LogDebug("SpotCollector spot : {DdeData}", ddeData);
                ddeClientSC.Execute(ddeData, args!.Timeout * 1000);
            }
            else
            {
                log.Error("SpotCollector DDEServer not connected");
                ddeClientSC?.Dispose();
                ddeClientSC = null;
            }
        }
        catch (Exception error)
        {
            log.Error(error, "SpotCollector PostSpot");
            // A failure in either connect or execute also drops the cached client, so the next
            // spot reconnects.
            ddeClientSC?.Dispose();
            ddeClientSC = null;
        }
    }

    public void ExecutePF(DxlabCommandType cmdType, string cmdData)
    {
        switch (cmdType)
        {
            case DxlabCommandType.Lookup:
                PFLookup(cmdData);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(cmdType), cmdType, null);
        }
    }

    private void PFLookup(string callsign)
    {
        try
        {
            using var client = new DdeClient("Pathfinder", "DDEServer");
            client.Connect();

            // The callsign uses explicit-length encoding, e.g. ABCDE gives
            // 002getqslinfo<CALLSIGN:5>ABCDE.
            var ddeData = "002getqslinfo" + DdeEncodeField("CALLSIGN", callsign);
            LogDebug("Pathfinder lookup {Callsign} : {DdeData}", callsign, ddeData);
            client.Execute(ddeData, args!.Timeout * 1000);

            client.Disconnect();
        }
        catch (Exception error)
        {
            // The error is logged and not rethrown; the using declaration still closes the
            // connection.
            log.Error(error, "Pathfinder lookup");
        }
    }

    /// <summary>
    /// RotateSP and RotateLP share one handler and differ only in the isSP flag.
    /// </summary>
    public void ExecuteDXV(DxlabCommandType cmdType, string cmdData)
    {
        switch (cmdType)
        {
            case DxlabCommandType.Lookup:
                DXVLookup(cmdData);
                break;
            case DxlabCommandType.RotateSP:
                DXVRotate(cmdData, true);
                break;
            case DxlabCommandType.RotateLP:
                DXVRotate(cmdData, false);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(cmdType), cmdType, null);
        }
    }

    private void DXVLookup(string callsign)
    {
        try
        {
            using var client = new DdeClient("DXView", "DDEServer");
            client.Connect();

            // The callsign is appended raw, unlike the length-encoded fields of the other two
            // lookups.
            var ddeData = "003lookup" + callsign;
            LogDebug("DXView lookup {Callsign} : {DdeData}", callsign, ddeData);
            client.Execute(ddeData, args!.Timeout * 1000);

            client.Disconnect();
        }
        catch (Exception error)
        {
            log.Error(error, "DXView lookup");
        }
    }

    /// <summary>
    /// Sends two commands on one connection: first the bearing, then the short-path or long-path
    /// rotate. isSP set to true selects the short path.
    /// </summary>
    private void DXVRotate(string bearing, bool isSP)
    {
        try
        {
            using var client = new DdeClient("DXView", "DDEServer");
            client.Connect();

            var ddeData = "003selectbearing" + bearing;
            LogDebug("DXView bearing {Bearing} : {DdeData}", bearing, ddeData);
            client.Execute(ddeData, args!.Timeout * 1000);

            ddeData = isSP ? "003rotatesp" : "003rotatelp";
            var path = isSP ? "short" : "long";
            LogDebug("DXView rotate {Path} path : {DdeData}", path, ddeData);
            client.Execute(ddeData, args!.Timeout * 1000);

            client.Disconnect();
        }
        catch (Exception error)
        {
            log.Error(error, "DXView rotate");
        }
    }

    /// <summary>
    /// Non-Base64 input is ignored and leaves earlier args in place; the JSON is logged in full,
    /// since DxLabServiceArgs holds only a timeout and a debug flag.
    /// </summary>
    private void Init(string data)
    {
        if (!StringLib.IsBase64(data))
        {
            log.Error("Not Base64 {Data}", data);
            return;
        }

        var json = StringLib.Base64Decode(data);
        args = Json.JsonDeserialize<DxLabServiceArgs>(json, StringEscapeHandling.EscapeHtml);
        // The Debug flag takes effect before the logging below.
        isDebugging = args.Debug;

        log.Info("Init {json}", json);
        LogDebug("Init {json}", json);
        DumpArgs();
    }

    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    /// <summary>
    /// With debugging on and args set, the result is "Initialized * : YES"; with neither, it is
    /// "Initialized : NO".
    /// </summary>
    public string GetStatus()
    {
        var debugging = isDebugging ? "* " : string.Empty;
        var message = $"Initialized {debugging}: " + (args == null ? "NO" : "YES");

        LogDebug(message);
        return message;
    }

    /// <summary>Log messages that depend on whether debugging is enabled</summary>
    /// <param name="text"></param>
    /// <param name="objects"></param>
    private void LogDebug(string text, params object[] objects)
    {
        //Using extra if only to clean up the code
        if (isDebugging) log.Debug(text, objects);
    }

    /// <summary>Enable disable debugging</summary>
    /// <param name="state">Boolean true or false</param>
    [ExcludeFromCodeCoverage]
    public void Debugging(in bool state)
    {
        // Overrides the Debug flag from Init until the next Init.
        isDebugging = state;
        log.Info($"Debugging : {isDebugging}");
    }

    /// <summary>
    /// Builds a field in the explicit-length form described below, counting the length in .NET
    /// string characters, e.g. field x with value hello gives &lt;x:5&gt;hello.
    /// </summary>
    private string DdeEncodeField(string field, string value)
    {
        //  FIELD LENGTH EXPLICIT
        //        Any of the fields in either the request or response may include, immediately after the field name, a
        //        colon followed by the number of characters in the field contents. The contents of
        //        the field will be parsed using, to bound it, that number of characters starting immediately after
        //        the > symbol which follows the :symbol.

        return $$"""<{{field}}:{{value.Length}}>{{value}}""";
    }
}
