/*
 * Holds the settings a messaging service runs with (identity, log and output directories, polling
 * interval, host endpoint, timeout, output file names and flags) and writes each one to a logger
 * at debug level.
 */
using System;
using System.IO;
using CommandLine;
using NLog;
using JTAlertV2.Manager.Service;
namespace JTAlertV2.Manager.Service
{
	public class MessagingServiceArgs
	{
		public string Callsign { get; set; }

		public string Application { get; set; }

		public string Version { get; set; }

		public string LogDir { get; set; }

		public string OutDir { get; set; }

		/// <summary>
		/// Interval, HostIP, HostPort and Timeout start with these defaults, so they keep them
		/// unless a caller assigns new values.
		/// </summary>
		public int Interval { get; set; } = 15;

		public string HostIP { get; set; } = "203.0.113.10";

		public int HostPort { get; set; } = 59603;

		public int Timeout { get; set; } = 5;

		public string FileNameChat { get; set; }

		public string FileNameCallOnline { get; set; }

		public string FileNameCallsOnline { get; set; }

		public string UserAgent { get; set; }

		public bool AutoStart { get; set; }
		public bool Debug { get; set; }


		/// <summary>
		/// Writes one Debug message per setting through NLog message templates, so nothing appears
		/// unless the given logger has Debug level enabled.
		/// </summary>
		public void DumpArgs(Logger log)
		{
		
			log.Debug("Callsign   : {Callsign}", this.Callsign);
			log.Debug("App        : {Application}", this.Application);
			log.Debug("Version    : {Version}", this.Version);
			log.Debug("LogDir     : {LogDir}", this.LogDir);
			log.Debug("OutDir     : {OutDir}", this.OutDir);
			log.Debug("Interval   : {Interval}", this.Interval);
			log.Debug("HostIP     : {HostIP}", this.HostIP);
			log.Debug("HostPort   : {HostPort}", this.HostPort);
			log.Debug("Timeout    : {Timeout}", this.Timeout);
			log.Debug("Agent      : {Timeout}", this.UserAgent);
			log.Debug("AutoStart  : {AutoStart}", this.AutoStart);
			log.Debug("File Chat  : {FileName}", this.FileNameChat);
			log.Debug("File Call  : {FileName}", this.FileNameCallOnline);
			log.Debug("File Calls : {FileName}", this.FileNameCallsOnline);
			log.Debug("Debug      : {Debug}", this.Debug);
		}
	}
}
