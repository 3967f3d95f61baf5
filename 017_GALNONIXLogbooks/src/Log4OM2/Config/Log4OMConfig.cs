/*
 * Defines plain property classes that Newtonsoft.Json fills from a configuration document: radio
 * control, cluster display, network connections, database access, prefix lists and digital-mode
 * defaults. The classes hold no logic and do not call one another. Nesting happens only through
 * property types, as when CATConfiguration holds a DefaultDigitalMode and the two offset objects.
 * Deserialization sets each public property whose JSON name matches. Members missing from the
 * input keep their defaults: zero for int, false for bool, and null for strings, lists, nested
 * objects and nullable dates.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GALNONIX.Logbooks.Log4OM2.Config
{

	public class AdifWebSendParameters
	{
	}

	public class AudioFiles
	{
	}

	/// <summary>
	/// Engine, rig and radio selections are plain ints, so any number in the input is accepted
	/// without a range check. Hamlib serial settings such as stop bits and PTT mode stay as
	/// strings.
	/// </summary>
	public class CATConfiguration
	{
		public int CatEngine { get; set; }
		public bool CatAutostart { get; set; }
		/// <summary>
		/// Nested objects are null when the input omits them, so callers must check them before
		/// reading through them.
		/// </summary>
		public CatOffsetValues CatOffsetValues { get; set; }
		public CatOffsetEnabled CatOffsetEnabled { get; set; }
		public int CatDelay { get; set; }
		public bool CatInvertSSBSideCW { get; set; }
		public bool CatInvertSSBSidePHONE { get; set; }
		public bool CatInvertSSBSideDIGITAL { get; set; }
		public bool CatDIGITALEnabled { get; set; }
		public int SelectedRig { get; set; }
		public DefaultDigitalMode DefaultDigitalMode { get; set; }
		public bool DisconnectAtFirstMessage { get; set; }
		public bool HamlibAttachExisting { get; set; }
		public string HamlibParameters { get; set; }
		public int HamlibTcpPort { get; set; }
		public string HamlibAddress { get; set; }
		public int HamlibDelay { get; set; }
		public int HamlibRadio { get; set; }
		public int HamlibPTTRadio { get; set; }
		public string HamlibCOMPort { get; set; }
		public string HamlibDataCarrier { get; set; }
		public bool HamlibRTS { get; set; }
		public bool HamlibDTR { get; set; }
		public int HamlibBaudRate { get; set; }
		public string HamlibStopBits { get; set; }
		public string HamlibPTTMode { get; set; }
		public string HamlibCIV { get; set; }
	}

	public class CatOffsetEnabled
	{
	}

	public class CatOffsetValues
	{
	}

	public class ClusterConfig
	{
		public string StationCallsign { get; set; }
		public bool ClusterAutoStart { get; set; }
		public int ClusterServerPort { get; set; }
		public bool ClusterServerAutoStart { get; set; }
		public int ClusterLevel { get; set; }
		/// <summary>
		/// Declared as List&lt;object&gt;, so Newtonsoft.Json keeps each JSON object entry as a
		/// JObject rather than a typed class, and callers must read entries through that token API.
		/// </summary>
		public List<object> Clusters { get; set; }
		public bool ClusterGroup { get; set; }
		public int ClusterMaxAge { get; set; }
		public int ClusterMaxCount { get; set; }
		public int ClusterRulerMinAge { get; set; }
		public int ClusterRulerMaxCount { get; set; }
		public int SuperClusterMaxAge { get; set; }
		/// <summary>
		/// Each Fore string has a Back partner with the same prefix; this class stores both as text
		/// and neither parses nor validates them.
		/// </summary>
		public string CountryNotWorkedFore { get; set; }
		public string CountryNotWorkedBack { get; set; }
		public string CountryNotWorkedBmFore { get; set; }
		public string CountryNotWorkedBmBack { get; set; }
		public string CountryWorkedFore { get; set; }
		public string CountryWorkedBack { get; set; }
		public string StationNotWorkedFore { get; set; }
		public string StationNotWorkedBack { get; set; }
		public string StationWorkedFore { get; set; }
		public string StationWorkedBack { get; set; }
		public string StationWorkedSbFore { get; set; }
		public string StationWorkedSbBack { get; set; }
		public string StationWorkedSmFore { get; set; }
		public string StationWorkedSmBack { get; set; }
		public string StationWorkedSbmFore { get; set; }
		public string StationWorkedSbmBack { get; set; }
		public string StationWorkedStFore { get; set; }
		public string StationWorkedStBack { get; set; }
		public string StationWorkedSbtFore { get; set; }
		public string StationWorkedSbtBack { get; set; }
		public string HighlightFore { get; set; }
		public string HighlightBack { get; set; }
	}

	public class Connection
	{
		public bool Enabled { get; set; }
		public string Name { get; set; }
		public int NetworkConnectionType { get; set; }
		public int NetworkInboundMessageType { get; set; }
		public int NetworkOutboundMessageType { get; set; }
		public string DefaultAnswer { get; set; }
		public string SourceAddress { get; set; }
		/// <summary>
		/// Ports are plain ints with no range check, so a value outside 0 to 65535 passes through
		/// deserialization unchanged.
		/// </summary>
		public int SourcePort { get; set; }
		public string TargetAddress { get; set; }
		public int TargetPort { get; set; }
		public bool Broadcast { get; set; }
	}

	public class CountryPrefixList
	{
		public string PrefixList { get; set; }
		/// <summary>
		/// Nullable, so a JSON null or a missing date stays null instead of becoming
		/// DateTime.MinValue.
		/// </summary>
		public DateTime? StartDate { get; set; }
		public DateTime? EndDate { get; set; }
	}

	public class DbConfiguration
	{
		public int DatabaseType { get; set; }
		public string Path { get; set; }
		public string Address { get; set; }
		public int Port { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
		public string DatabaseName { get; set; }
		/// <summary>
		/// Holds raw JSON text as a single string; nothing here parses it into objects.
		/// </summary>
		public string JsonInformation { get; set; }
		public bool SecureConnection { get; set; }
	}

	public class DefaultConfirmation
	{
		public string CT { get; set; }
		public string S { get; set; }
		public string R { get; set; }
		public string SV { get; set; }
		public string RV { get; set; }
	}

	public class DefaultDigitalMode
	{
		public string RadioModeName { get; set; }
		public int EmissionType { get; set; }
		public string SubMode { get; set; }
	}

	public class ExternalSourceHistoricPriority
	{
		/// <summary>
		/// Stored under the numeric keys "1" to "3", as in ExternalSourcePriority; the attributes
		/// map them, whatever the member names.
		/// </summary>
		[JsonProperty("1")]
		public int __invalid_name__1 { get; set; }
		/// <summary>
		/// Without these attributes, serialization would write the member names as keys instead of
		/// the numeric ones.
		/// </summary>
		[JsonProperty("2")]
		public int __invalid_name__2 { get; set; }
		[JsonProperty("3")]
		public int __invalid_name__3 { get; set; }
	}
}
