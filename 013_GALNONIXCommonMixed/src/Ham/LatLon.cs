namespace GALNONIX.Common.Mixed.Ham;

/// <summary>
/// Lattitude / Longitude describes a geographical location.
/// </summary>
public struct LatLon : IComparable {
	public double Lat; //Lattitude in decimal degrees

	public double Lon; //Longitude in decimal degrees

	public string Latitude;

	public string Longitude;

	public override string ToString() {
		// Formatting "#.###" drops a leading zero, so 0.5 prints as ".5N".
		return Lat.ToString("#.###") + (Lat >= 0 ? "N" : "S") + " " + Lon.ToString("#.###") +
			   (Lon >= 0 ? "E" : "W");
	}

	public int CompareTo(object? to) {
		if (to is LatLon location) {
			if (Lat == location.Lat && Lon == location.Lon) {
				return 0;
			}
		}

		return -1;
	}
}
