/*
 * Holds a user's settings as a flat set of public, independently settable properties, with related
 * groups kept in separate nested types. No member contains logic, validation or links between
 * properties. Any rule tying values together, such as an enable flag and the file, address or port
 * it goes with, must be enforced by the code that reads or writes this object.
 */
namespace GALNONIX.Logbooks.Log4OM2.Config;

using System.Collections.Generic;

public class UserConfig
{
    /// <summary>
    /// The constructor assigns nothing. On a new instance every string, list and nested object is
    /// null, every number is 0 and every bool is false, so readers must handle null before
    /// iterating lists or reading nested members.
    /// </summary>
    public UserConfig()
    {
    }

    public WKConfiguration WKConfiguration { get; set; }

    /// <summary>
    /// This is a plain int with no range check, so a new instance reports 0 until it is assigned.
    /// </summary>
    public int ConfigurationVersion { get; set; }

    public string ConfigurationId { get; set; }

    public string FriendlyDescription { get; set; }

    public DbConfiguration DbConfiguration { get; set; }

    public CATConfiguration CATConfiguration { get; set; }

    public bool EnablePttKey { get; set; }

    public string PttKeyValue { get; set; }

    public string PttKeyChar { get; set; }

    public bool ContestMode { get; set; }

    public string StationCallsign { get; set; }

    public string StationLocator { get; set; }

    /// <summary>
    /// Like the other nested settings types, this stays null until assigned.
    /// </summary>
    public StationCountry StationCountry { get; set; }

    public StationCoordinates StationCoordinates { get; set; }

    public string Operator { get; set; }

    public string OwnerCallsign { get; set; }

    public int IaruRegion { get; set; }

    public string MyName { get; set; }

    public string MyStreet { get; set; }

    public string MyCity { get; set; }

    public string MyPostCode { get; set; }

    public string MyState { get; set; }

    public string MyCounty { get; set; }

    public string MyRig { get; set; }

    /// <summary>
    /// The element type is object, so nothing checks entries at compile time and readers must test
    /// each entry's type before using it. MyAntennaList, MyReferences, Alerts and AdifMonitorList
    /// are declared the same way.
    /// </summary>
    public List<object> MyRigList { get; set; }

    public string MyAntenna { get; set; }

    public List<object> MyAntennaList { get; set; }

    public string MySig { get; set; }

    public string MySigInfo { get; set; }

    /// <summary>
    /// This is a double with no bounds, so negative or zero values are accepted as they are.
    /// </summary>
    public double TxPower { get; set; }

    public MyAssociations MyAssociations { get; set; }

    public List<object> MyReferences { get; set; }

    /// <summary>
    /// The primary and secondary values are separate ints, and nothing stops them from holding the
    /// same value.
    /// </summary>
    public int PrimaryExternalSource { get; set; }

    public int SecondaryExternalSource { get; set; }

    public string QRZCOMUser { get; set; }

    public string QRZCOMPassword { get; set; }

    public string HAMQTHUser { get; set; }

    public string HAMQTHPassword { get; set; }

    public string QRZCQUser { get; set; }

    public string QRZCQPassword { get; set; }

    public string HAMCALLUser { get; set; }

    public string HAMCALLPassword { get; set; }

    public bool UseClublogDatabase { get; set; }

    public bool UseCTYDatabase { get; set; }

    public bool UseCTYDatabaseOnHistoricItu { get; set; }

    public bool UseCTYDatabaseOnHistoricCq { get; set; }

    public bool DownloadProfileImage { get; set; }

    public int PreferredLookupSource { get; set; }

    public ExternalSourcePriority ExternalSourcePriority { get; set; }

    public ExternalSourceHistoricPriority ExternalSourceHistoricPriority { get; set; }

    public string QRZCOMApiKey { get; set; }

    public bool QRZCOMAutoUpload { get; set; }

    public string HAMQTHUploadUser { get; set; }

    public string HAMQTHUploadPassword { get; set; }

    public string HAMQTHUploadCallsign { get; set; }

    public bool HAMQTHAutoUpload { get; set; }

    public string CLUBLOGUploadEmail { get; set; }

    public string CLUBLOGUploadPassword { get; set; }

    public string CLUBLOGUploadCallsign { get; set; }

    public bool CLUBLOGAutoUpload { get; set; }

    public string HRDLOGUploadUser { get; set; }

    public string HRDLOGUploadCode { get; set; }

    public bool HRDLOGAutoUpload { get; set; }

    public bool HRDLOGOnAir { get; set; }

    public string LOTWUser { get; set; }

    public string LOTWPassword { get; set; }

    public string LOTWExecutablePath { get; set; }

    public string LOTWTemporaryPath { get; set; }

    public string LOTWMyCall { get; set; }

    public string LOTWStationId { get; set; }

    public string LOTWTQSLPassword { get; set; }

    public bool LOTWAutoUpload { get; set; }

    /// <summary>
    /// This is typed as object, so it may hold a value of any type or null, and readers must check
    /// its type before converting it. EQSLLastUpdate works the same way.
    /// </summary>
    public object LOTWLastUpdate { get; set; }

    public int LOTWUploadStatus { get; set; }

    public string EQSLUploadUser { get; set; }

    public string EQSLUploadPassword { get; set; }

    public string EQSLQTHNickName { get; set; }

    public bool EQSLAutoUpload { get; set; }

    public bool EQSLUpdateLocator { get; set; }

    public object EQSLLastUpdate { get; set; }

    /// <summary>
    /// A null list and an empty list are different states here, and callers may need to treat both
    /// as having no entries.
    /// </summary>
    public List<DefaultConfirmation> DefaultConfirmations { get; set; }

    public string QslDefaultMessage { get; set; }

    public List<int> ConfirmationView { get; set; }

    public ClusterConfig ClusterConfig { get; set; }

    public List<object> Alerts { get; set; }

    public bool ClusterAlertPlaySound { get; set; }

    public int ClusterAlertSound { get; set; }

    public int MapSelection { get; set; }

    public string MapImage { get; set; }

    public string BackupFolder { get; set; }

    /// <summary>
    /// The rotation count is not range-checked, so zero or negative values are stored as given.
    /// </summary>
    public int BackupRotation { get; set; }

    public string BackupFolderAlternate { get; set; }

    public bool BackupAlternateEnabled { get; set; }

    public int BackupRotationAlternate { get; set; }

    /// <summary>
    /// These alternate flags are independent of the folder and count they pair with. Setting them
    /// to true while BackupFolderAlternate is null is accepted here.
    /// </summary>
    public bool BackupRotationAlternateEnabled { get; set; }

    public bool BackupSqliteFile { get; set; }

    public List<string> PreferredBands { get; set; }

    public List<PreferredMode> PreferredModes { get; set; }

    public int StatisticGridLength { get; set; }

    public bool SetStartTimeOnCallsignLeave { get; set; }

    public bool DelayedUpload { get; set; }

    public bool OverwriteGridSquare { get; set; }

    public int VoacapSNR { get; set; }

    public bool EnableVoacapCalculations { get; set; }

    public List<Connection> Connections { get; set; }

    public bool RemoteControlEnabled { get; set; }

    /// <summary>
    /// Nothing here limits the value to the 0–65535 range that network ports use.
    /// </summary>
    public int RemoteControlPort { get; set; }

    public bool AdifMonitorEnabled { get; set; }

    public List<object> AdifMonitorList { get; set; }

    public bool AdifOutputEnabled { get; set; }

    public string AdifOutputFile { get; set; }

    public bool AdifWebSendEnabled { get; set; }

    /// <summary>
    /// The URL is kept as an unparsed string, and AdifWebSendEnabled does not require it to be set.
    /// </summary>
    public string AdifWebSendUrl { get; set; }

    public AdifWebSendParameters AdifWebSendParameters { get; set; }

    public string AdifWebSendExpectedAnswer { get; set; }

    public bool AdifWebSendUsePost { get; set; }

    public bool AdifWebSendTransmitEncoded { get; set; }

    /// <summary>
    /// This is an int rather than an enum, so the meaning of each number is decided entirely by the
    /// code that reads it.
    /// </summary>
    public int RotatorType { get; set; }

    public bool RotatorSendAzimuth { get; set; }

    public bool RotatorSendElevation { get; set; }

    public bool PstRotatorSendCallsign { get; set; }

    public bool PstRotatorSendFrequency { get; set; }

    public int PstRotatorSteppIRRadio { get; set; }

    public bool FlDigiEnabled { get; set; }

    /// <summary>
    /// The address is an unparsed string, and the property names for address and port differ in
    /// casing. Code must use them exactly as declared.
    /// </summary>
    public string FLDigiAddress { get; set; }

    public int FlDigiPort { get; set; }

    /// <summary>
    /// Each device selection is a separate int, and nothing prevents two of them from holding the
    /// same value.
    /// </summary>
    public int ReceiveDevice { get; set; }

    public int TransmitDevice { get; set; }

    public int RecordDevice { get; set; }

    public int PlayDevice { get; set; }

    /// <summary>
    /// This stays null until assigned, like the other nested types.
    /// </summary>
    public AudioFiles AudioFiles { get; set; }
}
