namespace GALNONIX.Shared.Enums
{
    /// <summary>
    /// Clock Precision.  Disabled means no clock display at all.
    /// </summary>
    public enum ClockPrecisionType
    {
        /// <summary>
        /// Disabled is zero so a default value turns the clock display off.
        /// </summary>
        Disabled = 0,
        Minutes,
        Seconds,
        Milliseconds,
    };

    /// <summary>
    /// Distance in ether Kilometers or Miles
    /// </summary>
    public enum DistanceType
    {
        /// <summary>
        /// Kilometers is zero, making it the default distance unit.
        /// </summary>
        Kilometers = 0,
        Miles,
    }

    /// <summary>
    /// Unit for displaying frequency.  Usually we infer the best one from the value.
    /// </summary>
    public enum FrequencyType
    {
        /// <summary>
        /// Values run from smallest to largest unit, each step a factor of 1000.
        /// </summary>
        Hz,
        KHz,
        MHz,
        GHz,
    }

    /// <summary>
    /// Where did the data come from
    /// </summary>
    public enum CallDataSource
    {
        /// <summary>
        /// None is zero, so a default value means no source is known.
        /// </summary>
        None,
        Internal,       // known fixed value
        Inferred,       // inferred from recent callsign activity
        Official,       // FCC ULS or any country call sign table
        OnAir,          // Obtained from observing activity
        Xml,            // Online RadioCalliSign or QRZ Logbook
        Online,          // Online RadioCallSign or QRZ Logbook
        ClubLog,
        CtyDat,
        #pragma warning disable SA1602 // Enumeration items should be documented
        User,
        Fcc,
        Ve,
    };

    /// <summary>
    /// Calculated from GeoLoc Database to show how we got the location info.
    /// </summary>
    public enum GeoLocType
    {
        /// <summary>
        /// None is the default and means no location could be found.
        /// </summary>
        None,       // couldn't find anything
        User,       // logged in user
        Dxcc,
        Grid,
        Zip,
        Geocode,
        Other,      // related info is available, but not for this.
    }

    /// <summary>
    /// Short or Long Path bearings
    /// </summary>
    public enum BearingType
    {
        /// <summary>
        /// ShortPath is zero, so bearings default to the short path.
        /// </summary>
        ShortPath,
        LongPath,
    }
}
