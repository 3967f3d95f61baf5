namespace GALNONIX.Common.Mixed.Ham;

/// <summary>
/// Great-circle distance (km) and azimuth (degrees from true north) between the centres of two
/// 4 or 6 character Maidenhead locators, on a sphere of radius 6371 km.
/// </summary>
public static class MaidenheadLocator
{
    private const double EarthRadiusKm = 6371.0;

    public static double Distance(string fromLocator, string toLocator)
    {
        LatLon a = ToLatLon(fromLocator);
        LatLon b = ToLatLon(toLocator);
        double dLat = ToRadians(b.Lat - a.Lat);
        double dLon = ToRadians(b.Lon - a.Lon);
        double h = Math.Pow(Math.Sin(dLat / 2), 2) +
                   Math.Cos(ToRadians(a.Lat)) * Math.Cos(ToRadians(b.Lat)) * Math.Pow(Math.Sin(dLon / 2), 2);
        return 2 * EarthRadiusKm * Math.Asin(Math.Min(1, Math.Sqrt(h)));
    }

    public static double Azimuth(string fromLocator, string toLocator)
    {
        LatLon a = ToLatLon(fromLocator);
        LatLon b = ToLatLon(toLocator);
        double lat1 = ToRadians(a.Lat);
        double lat2 = ToRadians(b.Lat);
        double dLon = ToRadians(b.Lon - a.Lon);
        double y = Math.Sin(dLon) * Math.Cos(lat2);
        double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);
        return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360;
    }

    /// <summary>
    /// The long path leaves in the opposite direction of the short path.
    /// </summary>
    public static double AzimuthLongPath(double azimuth)
    {
        return (azimuth + 180) % 360;
    }

    /// <summary>
    /// The long path is the rest of the great circle.
    /// </summary>
    public static double DistanceLongPath(double distance)
    {
        return 2 * Math.PI * EarthRadiusKm - distance;
    }

    /// <summary>
    /// Centre of the square or subsquare, read as IsValidGrid reads the locator (cut to 6
    /// characters, 5 to 4); one it refuses throws an ArgumentException.
    /// </summary>
    private static LatLon ToLatLon(string locator)
    {
        if (!locator.IsValidGrid())
        {
            throw new ArgumentException($"Invalid locator '{locator}'", nameof(locator));
        }

        string l = locator.Trim().ToUpperInvariant();
        l = l.Substring(0, l.Length >= 6 ? 6 : 4);

        double lon = (l[0] - 'A') * 20 - 180 + (l[2] - '0') * 2;
        double lat = (l[1] - 'A') * 10 - 90 + (l[3] - '0');
        if (l.Length == 6)
        {
            lon += (l[4] - 'A') * 2.0 / 24 + 1.0 / 24;
            lat += (l[5] - 'A') / 24.0 + 0.5 / 24;
        }
        else
        {
            lon += 1;
            lat += 0.5;
        }

        return new LatLon { Lat = lat, Lon = lon };
    }

    private static double ToRadians(double degrees)
    {
        return degrees * Math.PI / 180;
    }
}
