/*
 * Top-level configuration object that gathers program-wide settings: update and usage flags,
 * version strings, window positions, user configurations, the last mode and band, logging and
 * row-limit defaults, a folder path and team credentials. Every member is a plain get/set pair
 * over a private field with no validation. The empty constructor sets nothing, so reference
 * members start null, numeric members start at 0 and boolean members start false.
 */
using System.Collections.Generic;

namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class RootObject
    {
        private string _runningConfigurationId;
        private bool _checkForUpdates;
        private bool _reportUsageData;
        /// <summary>
        /// Stored as a raw int with no range check, so the setter accepts any value, including
        /// negatives. The same holds for DistanceMetric and DefaultLogLevel.
        /// </summary>
        private int _internetStatus;
        private string _programVersion;
        /// <summary>
        /// Null until assigned, since the constructor creates no list. Code that iterates
        /// WinPositions or UserConfigs must check for null first.
        /// </summary>
        private List<WinPosition> _winPositions;
        private List<UserConfig> _userConfigs;
        private int _distanceMetric;
        private int _configurationVersion;
        /// <summary>
        /// Holds a reference to the LastMode object. The getter hands out that same instance, so
        /// changes made through it show up here.
        /// </summary>
        private LastMode _lastMode;
        private string _lastBand;
        private int _defaultLogLevel;
        private string _attachmentFolder;
        private string _teamUser;
        /// <summary>
        /// Kept as the plain string passed to the setter and returned unchanged by the getter.
        /// </summary>
        private string _teamPassword;
        /// <summary>
        /// Defaults to 0 when never set, and nothing in this class treats 0 specially.
        /// </summary>
        private int _defaultRowLimit;

        public RootObject()
        {
        }

        public string RunningConfigurationId
        {
            get { return _runningConfigurationId; }
            set { _runningConfigurationId = value; }
        }

        public bool CheckForUpdates
        {
            get { return _checkForUpdates; }
            set { _checkForUpdates = value; }
        }

        public bool ReportUsageData
        {
            get { return _reportUsageData; }
            set { _reportUsageData = value; }
        }

        public int InternetStatus
        {
            get { return _internetStatus; }
            set { _internetStatus = value; }
        }

        public string ProgramVersion
        {
            get { return _programVersion; }
            set { _programVersion = value; }
        }

        public List<WinPosition> WinPositions
        {
            get { return _winPositions; }
            set { _winPositions = value; }
        }

        public List<UserConfig> UserConfigs
        {
            get { return _userConfigs; }
            set { _userConfigs = value; }
        }

        public int DistanceMetric
        {
            get { return _distanceMetric; }
            set { _distanceMetric = value; }
        }

        public int ConfigurationVersion
        {
            get { return _configurationVersion; }
            set { _configurationVersion = value; }
        }

        public LastMode LastMode
        {
            get { return _lastMode; }
            set { _lastMode = value; }
        }

        public string LastBand
        {
            get { return _lastBand; }
            set { _lastBand = value; }
        }

        public int DefaultLogLevel
        {
            get { return _defaultLogLevel; }
            set { _defaultLogLevel = value; }
        }

        public string AttachmentFolder
        {
            get { return _attachmentFolder; }
            set { _attachmentFolder = value; }
        }

        public string TeamUser
        {
            get { return _teamUser; }
            set { _teamUser = value; }
        }

        public string TeamPassword
        {
            get { return _teamPassword; }
            set { _teamPassword = value; }
        }

        public int DefaultRowLimit
        {
            get { return _defaultRowLimit; }
            set { _defaultRowLimit = value; }
        }
    }
}
