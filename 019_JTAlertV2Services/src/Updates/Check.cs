/*
 * Runs a repeating update check for a host program. The host first sends an Init command with
 * base64 JSON settings, which builds the timer and HTTP client; later TimerStart and TimerStop
 * commands switch the timer on and off. On each tick the code puts callsign, version, process
 * bitness, OS and app details into JSON. It AES-encrypts that JSON, base64-encodes it into a
 * single query value and sends a GET. A non-blank response is written to OutDir/FileNameOld. The
 * timerStopped flag is shared between the command methods and the timer thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Diagnostics;
using GALNONIX.Common.Mixed.Net;
using GALNONIX.Common.Mixed.Sys;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Core;
using Microsoft.Win32;
using NLog;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace JTAlertV2.Services.Updates;

/// <summary>
/// Perform checks for new program versions.
/// </summary>
public class Check : IService, IDisposable
{
	NLog.Logger log;
	HttpClient httpClient;
	Timer timer;
	/// <summary>
	/// Null until Init deserializes settings; Command uses this to reject every command except
	/// Init.
	/// </summary>
	CheckArgs args;
	bool isDebugging;

	/// <summary>
	/// Thread safe lock mechanism.
	/// </summary>
	readonly object LockObj = new();

	/// <summary>
	/// Starts true and is read on the timer thread; TimerStart and TimerStop set it before they
	/// call Change.
	/// </summary>
	bool timerStopped = true;

	public Check(string logDir)
	{
		log = NLogManager.Init(typeof(Check).FullName, logDir);
		// This is a static ServicePointManager setting, so it applies to the whole process and not
		// only to this instance.
		ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
	}

	public void Close()
	{
		LogDebug("Close");
		// The stop flag is set before the timer is disposed, so a callback that is already queued
		// returns without downloading; logs are flushed last so the Close line is written too.
		TimerStop();
		timer?.Dispose();
		httpClient?.Dispose();
		FlushLogs();
	}

	/// <summary>
	/// Accept commands from host program.
	/// </summary>
	public void Command(CmdType type, string value)
	{
		if (args == null && type != CmdType.Init)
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

			case CmdType.TimerStop:
				TimerStop();
				break;

			case CmdType.TimerStart:
				TimerStart();
				break;

			case CmdType.Dump:
				DumpArgs();
				break;

			default:
				// Any CmdType not handled above throws, so each new enum value needs its own case
				// here.
				throw new ArgumentOutOfRangeException(nameof(type), type, null);
		}
	}

	/// <summary>
	/// Display instantiation arguments in logs.
	/// </summary>
	void DumpArgs()
	{
		args?.DumpArgs(log);
	}

	/// <summary>
	/// Convert serialized class, set up timer, start timer.
	/// </summary>
	void Init(string data)
	{
		// Input that is not base64 is logged and ignored, and any earlier args, timer and client
		// stay as they were.
		if (!data.IsBase64())
		{
			log.Error("Not Base64 {Data}", data);
			return;
		}

		var res = data.Base64Decode();

		args = Json.JsonDeserialize<CheckArgs>(res);
		isDebugging = args.Debug;

		log.Info("Init {json}", res);
		LogDebug("Init {json}", res);

		DumpArgs();

		// Due time Infinite means nothing fires yet. Interval is in seconds, so the default 3600
		// becomes a period of 3,600,000 ms.
		timer = new Timer(TimerElapsed, null, Timeout.Infinite, args.Interval * 1000);
		TimerStop();
		if (args.AutoStart)
		{
			// The first check runs 15 s after Init, and the following checks run every Interval
			// seconds.
			TimerStart(15000);
		}

		// Init can run again, so any earlier client is disposed before a new one is built with the
		// new timeout.
		httpClient?.Dispose();
		httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(args.Timeout) };
	}

	/// <summary>
	/// Fires when the interval has elapsed.
	/// Stops timer while running & re-starts timer when completed.
	/// </summary>
	void TimerElapsed(object state)
	{
		if (timerStopped) { return; }
		var lockTaken = false;
		try
		{
			// TryEnter does not wait: a tick that finds the lock taken logs a warning and skips
			// this round.
			Monitor.TryEnter(LockObj, ref lockTaken);
			if (!lockTaken)
			{
				log.Warn("Timer Tick unable to acquire lock");
				return;
			}

			// Pauses the timer so the period cannot fire again while this tick runs.
			timer?.Change(Timeout.Infinite, Timeout.Infinite);

			Download();
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(LockObj);
				// Re-arms with a full Interval counted from the end of this tick, unless a stop
				// arrived in the meantime.
				if (!timerStopped) { TimerStart(args.Interval * 1000); }
			}
		}
	}

	/// <summary>
	/// Download new data and save to file.
	/// </summary>
	private async void Download()
	{
		try
		{
			log.Info("Download Start");
			var releaseId = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", string.Empty).ToString();
			var os = $"{OS.OSDescription()} : {releaseId} : {OS.OSArchitecture()}";

			// Gives the bitness of the running process, not of the OS: a pointer size of 4 gives
			// "x86" and 8 gives "x64".
			var t = IntPtr.Size switch { 4 => "x86", 8 => "x64", _ => "?" };
			var info = new Info { Call = args.Callsign, Ver = args.Version, Type = t, OS = os, App = args.Application, Log = args.Logger };
			var json = Json.JsonSerialize(info);
			const string key = "<ENCRYPTION_KEY>";
			// SHA-256 always gives 32 bytes, which is exactly the AES-256 key length that
			// EncryptString copies.
			var encryptionKey = SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(key));
			var iv = new byte[16];
			string encryptedCallsign;
			string query;
			// The value encrypted here is the whole Info JSON, not only the callsign.
			encryptedCallsign = EncryptString(json, encryptionKey, iv);
			query = $"?key={encryptedCallsign}";
			var sw = Stopwatch.StartNew();
			var data = await HTTPLib.HttpGetAsync(httpClient, args.Url, query, args.UserAgent, log);
			// A blank or whitespace response leaves the file from the previous run untouched.
			if (string.IsNullOrWhiteSpace(data))
			{
				log.Error("Download Fail. {Url}{Query}", args.Url, query);
				return;
			}

			var filePath = Path.Combine(args.OutDir, args.FileNameOld);
			// Each successful download overwrites the whole file.
			File.WriteAllText(filePath, data);
			log.Info("Download OK {Elapsed} ms, {Bytes} bytes : {File}", sw.ElapsedMilliseconds, data.Length, filePath);
			log.Info("Download data : {DownloadData}", data);
		}
		catch (Exception ex)
		{
			// HTTP, registry and file errors all stop here and are logged, so none of them reaches
			// the timer thread.
			log.Error(ex, "Download Error");
		}
	}

	/// <summary>
	/// A delay of 0 (the TimerStart command) runs a check at once; Init passes 15000.
	/// </summary>
	void TimerStart(int delayMs = 0)
	{
		timerStopped = false;
		LogDebug($"Timer Start : {delayMs}");
		timer?.Change(delayMs, args.Interval * 1000);
	}

	void TimerStop()
	{
		timerStopped = true;
		LogDebug("Timer Stop");
		timer?.Change(Timeout.Infinite, Timeout.Infinite);
	}

	public void FlushLogs()
	{
		log.Factory.Flush();
	}

	public string GetStatus()
	{
		// Example: with debugging on and a running timer at Interval 3600, this returns
		// "Initialized * : YES (started : 3600)"; before Init it returns "Initialized : NO".
		var debugging = isDebugging ? "* " : string.Empty;
		var timer = "stopped";
		if (!timerStopped)
		{
			timer = $"started : {args.Interval}";
		}
		var text = $"Initialized {debugging}: {(args == null ? "NO" : $"YES ({timer})")}";
		LogDebug(text);
		return text;
	}

	/// <summary>
	/// Debug output appears only while isDebugging is set, either from args.Debug at Init or
	/// through Debugging.
	/// </summary>
	void LogDebug(string text, params object[] objects)
	{
		if (isDebugging)
		{
			log.Debug(text, objects);
		}
	}

	public void Debugging(in bool state)
	{
		isDebugging = state;
		log.Info($"Debugging : {isDebugging}");
	}

	#region AES 256

	/// <summary>
	/// The text is converted as ASCII, so non-ASCII characters become '?'. CBC output is padded to
	/// whole 16-byte blocks: a 20-character JSON gives 32 bytes, which encode as 44 base64
	/// characters. Array.Copy throws if the key is shorter than 32 bytes.
	/// </summary>
	static string EncryptString(string plainText, byte[] key, byte[] iv)
	{
		var aesAlg = Aes.Create();
		aesAlg.Mode = CipherMode.CBC;
		var newKeyArray = new byte[32];
		Array.Copy(key, 0, newKeyArray, 0, 32);
		aesAlg.Key = newKeyArray;
		aesAlg.IV = iv;
		var msEncrypt = new MemoryStream();
		var encryptor = aesAlg.CreateEncryptor();
		var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
		var stringBytes = Encoding.ASCII.GetBytes(plainText);
		csEncrypt.Write(stringBytes, 0, stringBytes.Length);
		csEncrypt.FlushFinalBlock();
		var encryptedBytes = msEncrypt.ToArray();
		msEncrypt.Close();
		csEncrypt.Close();
		return Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
	}

	/// <summary>
	/// Reverses EncryptString with the same key and IV. A wrong key or cut-off input makes
	/// FlushFinalBlock throw, and the finally block still closes both streams.
	/// </summary>
	static string DecryptString(string cipherText, byte[] key, byte[] iv)
	{
		var aesAlg = Aes.Create();
		aesAlg.Mode = CipherMode.CBC;
		var newKeyArray = new byte[32];
		Array.Copy(key, 0, newKeyArray, 0, 32);
		aesAlg.Key = newKeyArray;
		aesAlg.IV = iv;
		var msDecrypt = new MemoryStream();
		var decryptor = aesAlg.CreateDecryptor();
		var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
		var plainText = string.Empty;
		try
		{
			var bytes = Convert.FromBase64String(cipherText);
			csDecrypt.Write(bytes, 0, bytes.Length);
			csDecrypt.FlushFinalBlock();
			var decryptedBytes = msDecrypt.ToArray();
			plainText = Encoding.ASCII.GetString(decryptedBytes, 0, decryptedBytes.Length);
		}
		finally
		{
			msDecrypt.Close();
			csDecrypt.Close();
		}

		return plainText;
	}

	#endregion AES 256

	/// <summary>
	/// Unlike Close, this does not set the stop flag and does not flush logs.
	/// </summary>
	public void Dispose()
	{
		httpClient?.Dispose();
		timer?.Dispose();
	}

	/// <summary>
	/// These do nothing; the timer is driven only through Command.
	/// </summary>
	public void Start() { }
	public void Stop() { }

	void IService.Debugging(in bool state)
	{
		Debugging(in state);
	}

	/// <summary>
	/// This is the object serialized to JSON and encrypted as the request's key value.
	/// </summary>
	internal class Info
	{
		public string Call { get; set; }
		public string Ver { get; set; }
		public string OS { get; set; }
		public string App { get; set; }
		public string Log { get; set; }
		public string Type { get; set; }
	}
}
