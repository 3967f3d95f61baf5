/*
 * Runs an external program once for each queued alert and passes the alert's details to it as
 * environment variables. Commands arrive through Command. Init decodes Base64 text into a UserArgs
 * settings object, Store decodes Base64 text into a list of AlertToPlay and queues the items, and
 * Play drains the queue by starting one background task per alert. Each task sets the variables on
 * the current process under a shared lock, starts the child so it inherits them, logs the child's
 * standard output, and waits up to the configured number of seconds. Every command except Init is
 * refused until Init has set the arguments.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Core;
using Newtonsoft.Json;
using NLog;

namespace JTAlertV2.Manager.Alert;

internal class User
{
    /// <summary>
    /// Static, so every instance shares it, and each constructor call replaces it; all methods log
    /// through whichever logger was set last.
    /// </summary>
    private static Logger               log = null!;
    /// <summary>
    /// Null until Init succeeds; Command uses this null check to refuse the other commands.
    /// </summary>
    private        UserArgs?            args;
    /// <summary>
    /// Filled by Store and emptied by PlayAll. Close disposes it, after which adding to it or
    /// taking from it throws ObjectDisposedException.
    /// </summary>
    private readonly BlockingCollection<AlertToPlay> alertList = [];
    /// <summary>
    /// Gates LogDebug; Init sets it from args.Debug and Debugging overrides it.
    /// </summary>
    private        bool isDebugging;
    /// <summary>
    /// Static because environment variables belong to the whole process, so alert tasks from every
    /// instance must take turns on the same lock.
    /// </summary>
    private static readonly object envLock = new();

    public User(string logDir) => log = NLogManager.Init(typeof(User).FullName!, logDir);

    public void Close()
    {
      // Logs before the queue is disposed, then flushes so pending log entries are written out.
      LogDebug(nameof(Close));
      alertList.Dispose();
      FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
      // Init is the only command accepted before arguments exist; any other command is logged as
      // an error and dropped without throwing.
      if (args is null && type != CmdType.Init)
      {
        log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);

        return;
      }

      LogDebug("Command {CmdType} {Value}", type, value);

      switch (type)
      {
        case CmdType.Init :
          Init(value);

          break;
        case CmdType.Play :
          PlayAll();

          break;
        case CmdType.Dump :
          DumpArgs();

          break;
        case CmdType.Store :
          Store(value);

          break;
        // An unknown CmdType throws, unlike the uninitialised case above, which only logs.
        default : throw new ArgumentOutOfRangeException(nameof(type), type, null);
      }
    }

    private void DumpArgs()
    {
      args?.DumpArgs(log);
    }

    /// <summary>
    /// Queues every alert from the decoded payload; items build up across calls until Play drains
    /// them.
    /// </summary>
    private void Store(string data)
    {
      // Input that is not Base64 is logged and ignored, and the queue stays unchanged.
      if (!data.IsBase64())
      {
        log.Error("Not FileName {Data}", data);

        return;
      }

      var fileName = data.Base64Decode();
      LogDebug(fileName);

      // The decoded text is handed to JsonDeserialize to produce the alert list.
      var alertsToPlay = fileName.JsonDeserialize<List<AlertToPlay>>(StringEscapeHandling.EscapeNonAscii);

      foreach (var alert in alertsToPlay)
      {
        alertList.Add(alert);
      }
    }

    private void PlayAll()
    {
      // Each pass takes one alert and starts it on the thread pool without waiting, so several
      // alert programs can run at the same time; the loop ends once the queue is empty.
      while (alertList.Count > 0)
      {
        alertList.TryTake(out var ap);

        _ = Task.Run(() => { AlertPlay(ap!); }).ConfigureAwait(false);
      }
    }

    /// <summary>
    /// Logs the arguments and each queued alert; enumerating a BlockingCollection leaves its items
    /// in place.
    /// </summary>
    private void Debug()
    {
      args?.DumpArgs(log);

      if (alertList is null)
      {
        return;
      }

      foreach (var alert in alertList)
      {
        log.Info("Alert to play : {AlertToPlay}", alert);
      }
    }

    /// <summary>
    /// Init can be sent more than once; each call replaces args and resets isDebugging from the new
    /// settings.
    /// </summary>
    private void Init(string data)
    {
      if (!data.IsBase64())
      {
        log.Error("Not FileName {Data}", data);

        return;
      }

      var fileName = data.Base64Decode();

      args = fileName.JsonDeserialize<UserArgs>(StringEscapeHandling.EscapeNonAscii);
      // Set before the log lines below so that LogDebug in this same call already follows the new
      // setting.
      isDebugging = args.Debug;

      log.Info("Init {json}", fileName);
      LogDebug("Init {json}", fileName);

      DumpArgs();

      File.Exists(args!.Executable);
    }

    private void AlertPlay(AlertToPlay ap)
    {
      // Checked for every alert, so an executable removed after Init is reported per alert instead
      // of failing inside Process.Start.
      if (!File.Exists(args!.Executable))
      {
        log.Error("Executable file not found! : {Executable}", args.Executable);

        return;
      }

      log.Info("Play : {Alert}", ap);

      var directory = Path.GetDirectoryName(args.Executable);
      using var process = new Process();
      try
      {
        var sw = Stopwatch.StartNew();

        process.StartInfo.FileName               =  args.Executable;
        process.StartInfo.Arguments              =  args.Parameters;
        process.StartInfo.CreateNoWindow         =  true;
        // The child runs from the executable's own folder. GetDirectoryName returns null for a
        // root path, and the throw in that case is caught and logged below.
        process.StartInfo.WorkingDirectory       =  directory ?? throw new InvalidOperationException();
        process.StartInfo.UseShellExecute        =  false;
        // Output redirection requires UseShellExecute to be false; each non-empty line the child
        // writes is logged at Info level.
        process.StartInfo.RedirectStandardOutput =  true;
        process.OutputDataReceived               += (sender, e) => {
                                                      if (!string.IsNullOrEmpty(e.Data))
                                                      {
                                                        log.Info(e.Data);
                                                      }
                                                    };
        // The variables are set on this process and the child inherits them at Start; the lock
        // keeps alerts running at once from overwriting each other's values in between.
        lock (envLock)
        {
          SetEnvVars(ap);
          process.Start();
        }
        // Reading starts after Start and outside the lock, so the lock is held only while the
        // variables are set and the child is launched.
        process.BeginOutputReadLine();

        // Timeout is in seconds, so the default of 10 waits 10000 ms. If the child is still
        // running after that, reading ExitTime throws InvalidOperationException, which the catch
        // logs.
        process.WaitForExit(args.Timeout * 1000);

        log.Info("Exit time    : {ExitTime}", process.ExitTime.UtcDateAndTime());
        log.Info("Exit code    : {ExitCode}", process.ExitCode);
        log.Info("Elapsed time : {Elapsed} ms", sw.Elapsed.TotalMilliseconds);
      }
      catch (Exception ex)
      {
        log.Error(ex, "Error executing {FileName}", args.Executable);
      }
      finally
      {
        process.Close();
      }
    }

    /// <summary>
    /// Must run while envLock is held; it writes process-wide variables that Process.Start copies
    /// into the child.
    /// </summary>
    private static void SetEnvVars(AlertToPlay ap)
    {
      Environment.SetEnvironmentVariable("JTAlert_AlertNo", ap.AlertNo, EnvironmentVariableTarget.Process);

      // For alert number 1 the trigger variable is the callsign and the wanted-list variable
      // carries AlertTrig. For any other number the trigger is AlertTrig and the wanted-list
      // variable is set empty, which removes it, so a value from an earlier alert does not reach
      // this child.
      if (ap.AlertNo == "1")
      {
        Environment.SetEnvironmentVariable("JTAlert_AlertTrigger",      ap.Call,      EnvironmentVariableTarget.Process);
        Environment.SetEnvironmentVariable("JTAlert_WantedCallListNo", ap.AlertTrig, EnvironmentVariableTarget.Process);
      }
      else
      {
        Environment.SetEnvironmentVariable("JTAlert_AlertTrigger",      ap.AlertTrig,      EnvironmentVariableTarget.Process);
        Environment.SetEnvironmentVariable("JTAlert_WantedCallListNo", string.Empty, EnvironmentVariableTarget.Process);
      }

      Environment.SetEnvironmentVariable("JTAlert_AlertType",      ap.AlertType,      EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Decode",         ap.Decode,         EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Call",           ap.Call,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Date",           ap.Date,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Time",           ap.Time,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Band",           ap.Band,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Mode",           ap.Mode,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_QRG",            ap.QRG,            EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_DF",             ap.DF,             EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_DB",             ap.DB,             EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_DXCC",           ap.Dxcc,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Country",        ap.Country,        EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_MthonCountry",   ap.MthonCountry,   EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_CQZone",         ap.CQZone,         EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_ITUZone",        ap.ITUZone,        EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Continent",      ap.Continent,      EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_State",          ap.State,          EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Province",       ap.Province,       EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Grid",           ap.Grid,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Prefix",         ap.Prefix,         EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Bearing",        ap.Bearing,        EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Distance",       ap.Distance,       EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Eqsl",           ap.Eqsl,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_Lotw",           ap.Lotw,           EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_LotwDate",       ap.LotwDate,       EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_IsAtnoDxcc",     ap.IsAtnoDxcc,     EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_IsAtnoState",    ap.IsAtnoState,    EnvironmentVariableTarget.Process);
      Environment.SetEnvironmentVariable("JTAlert_IsAtnoProvince", ap.IsAtnoProv,     EnvironmentVariableTarget.Process);

      var isFfmaGrid = IsFFMAGrid(ap.Grid);
      Environment.SetEnvironmentVariable("JTAlert_IsFFMAGrid", isFfmaGrid, EnvironmentVariableTarget.Process);
    }

    /// <summary>
    /// The FFMA grid squares, comma-joined; also the Callsigns window's FFMA panel.
    /// </summary>
    internal const string FfmaGrids = "CM79,CM86,CM87,CM88,CM89,CM93,CM94,CM95,CM96,CM97,CM98,CM99,CN70,CN71,CN72,CN73,CN74,CN75,CN76,CN77,CN78,CN80,CN81,CN82,CN83,CN84,CN85,CN86,CN87,CN88,CN90,CN91,CN92,CN93,CN94,CN95,CN96,CN97,CN98,DL79,DL88,DL89,DL98,DL99,DM02,DM03,DM04,DM05,DM06,DM07,DM08,DM09,DM12,DM13,DM14,DM15,DM16,DM17,DM18,DM19,DM22,DM23,DM24,DM25,DM26,DM27,DM28,DM29,DM31,DM32,DM33,DM34,DM35,DM36,DM37,DM38,DM39,DM41,DM42,DM43,DM44,DM45,DM46,DM47,DM48,DM49,DM51,DM52,DM53,DM54,DM55,DM56,DM57,DM58,DM59,DM61,DM62,DM63,DM64,DM65,DM66,DM67,DM68,DM69,DM70,DM71,DM72,DM73,DM74,DM75,DM76,DM77,DM78,DM79,DM80,DM81,DM82,DM83,DM84,DM85,DM86,DM87,DM88,DM89,DM90,DM91,DM92,DM93,DM94,DM95,DM96,DM97,DM98,DM99,DN00,DN01,DN02,DN03,DN04,DN05,DN06,DN07,DN08,DN10,DN11,DN12,DN13,DN14,DN15,DN16,DN17,DN18,DN20,DN21,DN22,DN23,DN24,DN25,DN26,DN27,DN28,DN30,DN31,DN32,DN33,DN34,DN35,DN36,DN37,DN38,DN40,DN41,DN42,DN43,DN44,DN45,DN46,DN47,DN48,DN50,DN51,DN52,DN53,DN54,DN55,DN56,DN57,DN58,DN60,DN61,DN62,DN63,DN64,DN65,DN66,DN67,DN68,DN70,DN71,DN72,DN73,DN74,DN75,DN76,DN77,DN78,DN80,DN81,DN82,DN83,DN84,DN85,DN86,DN87,DN88,DN90,DN91,DN92,DN93,DN94,DN95,DN96,DN97,DN98,EL06,EL07,EL08,EL09,EL15,EL16,EL17,EL18,EL19,EL28,EL29,EL39,EL49,EL58,EL59,EL79,EL84,EL86,EL87,EL88,EL89,EL94,EL95,EL96,EL97,EL98,EL99,EM00,EM01,EM02,EM03,EM04,EM05,EM06,EM07,EM08,EM09,EM10,EM11,EM12,EM13,EM14,EM15,EM16,EM17,EM18,EM19,EM20,EM21,EM22,EM23,EM24,EM25,EM26,EM27,EM28,EM29,EM30,EM31,EM32,EM33,EM34,EM35,EM36,EM37,EM38,EM39,EM40,EM41,EM42,EM43,EM44,EM45,EM46,EM47,EM48,EM49,EM50,EM51,EM52,EM53,EM54,EM55,EM56,EM57,EM58,EM59,EM60,EM61,EM62,EM63,EM64,EM65,EM66,EM67,EM68,EM69,EM70,EM71,EM72,EM73,EM74,EM75,EM76,EM77,EM78,EM79,EM80,EM81,EM82,EM83,EM84,EM85,EM86,EM87,EM88,EM89,EM90,EM91,EM92,EM93,EM94,EM95,EM96,EM97,EM98,EM99,EN00,EN01,EN02,EN03,EN04,EN05,EN06,EN07,EN08,EN10,EN11,EN12,EN13,EN14,EN15,EN16,EN17,EN18,EN20,EN21,EN22,EN23,EN24,EN25,EN26,EN27,EN28,EN29,EN30,EN31,EN32,EN33,EN34,EN35,EN36,EN37,EN38,EN40,EN41,EN42,EN43,EN44,EN45,EN46,EN47,EN48,EN50,EN51,EN52,EN53,EN54,EN55,EN56,EN57,EN58,EN60,EN61,EN62,EN63,EN64,EN65,EN66,EN67,EN70,EN71,EN72,EN73,EN74,EN75,EN76,EN80,EN81,EN82,EN83,EN84,EN85,EN86,EN90,EN91,EN92,FM02,FM03,FM04,FM05,FM06,FM07,FM08,FM09,FM13,FM14,FM15,FM16,FM17,FM18,FM19,FM25,FM26,FM27,FM28,FM29,FN00,FN01,FN02,FN03,FN10,FN11,FN12,FN13,FN14,FN20,FN21,FN22,FN23,FN24,FN25,FN30,FN31,FN32,FN33,FN34,FN35,FN41,FN42,FN43,FN44,FN45,FN46,FN51,FN53,FN54,FN55,FN56,FN57,FN64,FN65,FN66,FN67";

    /// <summary>
    /// Returns the text Yes or No rather than a bool because the result is written into an
    /// environment variable. A null or blank grid gives No; otherwise the method runs a
    /// case-sensitive Contains test on the comma-joined list, so "CM79" gives Yes.
    /// </summary>
    private static string IsFFMAGrid(string grid)
    {
      if (string.IsNullOrWhiteSpace(grid))
      {
        return "No";
      }

      var gridList = FfmaGrids;
      if (!gridList.Contains(grid))
      {
        return "No";
      }

      return "Yes";
    }

    /// <summary>
    /// Flushes every target of the factory that owns the shared logger.
    /// </summary>
    public void FlushLogs() => log.Factory.Flush();

    public string GetStatus()
    {
      // For example, with debugging on and args set the result is "Initialized * : YES"; before
      // Init and with debugging off it is "Initialized : NO".
      var asterisk = isDebugging ? "* " : string.Empty;
      var msg      = "Initialized " + asterisk + ": " + (args is null ? "NO" : "YES");
      LogDebug(msg);

      return msg;
    }

    /// <summary>
    /// Debug entries are written only while isDebugging is true; the arguments are passed on as
    /// NLog template values.
    /// </summary>
    private void LogDebug(string text, params object[] objects)
    {
      if (!isDebugging)
      {
        return;
      }

      log.Debug(text, objects);
    }

    /// <summary>
    /// Overrides the Debug setting taken from Init until the next Init call.
    /// </summary>
    public void Debugging(in bool state)
    {
      isDebugging = state;
      log.Info($"Debugging : {isDebugging}");
    }
}

/// <summary>
/// Settings produced by Init. AlertPlay reads Executable, Parameters and Timeout, Init reads Debug,
/// and the other properties are only logged by DumpArgs.
/// </summary>
public class UserArgs
{
  public           string LogDir     { get; set; } = null!;
  public           string FileName   { get; set; } = null!;
  public           string Executable { get; set; } = null!;
  public           string Parameters { get; set; } = string.Empty;
  /// <summary>
  /// Seconds; AlertPlay multiplies it by 1000 for WaitForExit.
  /// </summary>
  public           int    Timeout    { get; set; } = 10;
  public           bool   ShowWindow { get; set; }
  public           bool   Debug      { get; set; }

  /// <summary>
  /// Writes at Debug level directly through the given logger, so whether these lines appear depends
  /// on the logger's configuration, not on isDebugging.
  /// </summary>
  public void DumpArgs(Logger log)
  {
    log.Debug("LogDir     : {LogDir}",     LogDir);
    log.Debug("FileName   : {FileName}",   FileName);
    log.Debug("Executable : {Executable}", Executable);
    log.Debug("Parameters : {Parameters}", Parameters);
    log.Debug("Timeout    : {Timeout}",    Timeout);
    log.Debug("ShowWindow : {ShowWindow}", ShowWindow);
    log.Debug("Debug      : {Debug}",      Debug);
  }
}
