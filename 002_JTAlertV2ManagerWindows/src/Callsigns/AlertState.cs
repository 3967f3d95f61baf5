namespace JTAlertV2.Manager.Windows.Callsigns;

/// <summary>
/// Represents different activations of an alert
/// </summary>
public record AlertState
{
	/// <summary>
	/// Call present in CALLSIGN column in Wanted File, field 1   
	/// </summary>
	public bool IsWantedCall1 { get; set; }

	/// <summary>
	/// Call present in CALLSIGN column in Wanted File, field 2
	/// </summary>
	public bool IsWantedCall2 { get; set; }

	/// <summary>
	/// Call present in CALLSIGN column in Wanted File, field 3
	/// </summary>
	public bool IsWantedCall3 { get; set; }

	/// <summary> 
	/// Continent present in any of S, S, M, M unmarked call computer settings   
	/// </summary>
	public bool IsContinent { get; set; }

	/// <summary> 
	/// ITUZ present in Wanted Callsigns ITUZ column, or DXCC line in Country column or any of L, L, M, M unmarked call computer settings   
	/// </summary>
	public bool IsITUZone { get; set; }

	/// <summary> 
	/// CQ Zone present in Wanted Callsigns CQZ column, or DXCC line in Country column or any of L, L, M, M unmarked call computer settings   
	/// </summary>
	public bool IsCQZone { get; set; }

	/// <summary> 
	/// Call present in DXCC column of Wanted File between <> plus, where DXCC line in Country column is also between <>   
	/// </summary>
	public bool IsDxcc { get; set; }

	/// <summary> 
	/// ADIF call present in Country column of Wanted File   
	/// </summary>
	public bool IsVEProv { get; set; }

	/// <summary> 
	/// ADIF call present in Country column of Wanted File   
	/// </summary>
	public bool IsUSState { get; set; }

	/// <summary> 
	/// CALL+' '+ADIF call present in Country column of Wanted File   
	/// </summary>
	public bool IsUSCounty { get; set; }

	/// <summary> 
	/// Grid Square present in Grids column of Wanted File   
	/// </summary>
	public bool IsGrid { get; set; }

	/// <summary> 
	/// Prefix present in Prefixes column of Wanted File   
	/// </summary>
	public bool IsPrefix { get; set; }

	/// <summary> 
	/// DXCC marathon country is present in marathon country master file   
	/// </summary>
	public bool IsMthonDxcc { get; set; }

	/// <summary> 
	/// Marathon zone is present in marathon zone master file   
	/// </summary>
	public bool IsMthonZone { get; set; }

	/// <summary>
	/// AlertState is a record, so two instances are equal only when every flag matches. A flag
	/// added here also takes part in that comparison and in copies made with 'with'. Every flag
	/// starts false until something sets it.
	/// </summary>
	public bool IsOwnCall { get; set; }

	/// <summary>
	/// IsCQ sits beside IsOwnCall and IsDirectedCQ. All three are plain settable flags and default
	/// to false on a new instance.
	/// </summary>
	public bool IsCQ { get; set; }

	public bool IsDirectedCQ { get; set; }

	/// <summary> 
	/// DXCC present in 'Country' to Current16bit file (used for distance or larger area)   
	/// </summary>
	public bool IsAlertDxcc { get; set; }

	/// <summary> 
	/// State present in Current16bit file   
	/// </summary>
	public bool IsAlertState { get; set; }

	/// <summary> 
	/// Province present in Current16 bit file   
	/// </summary>
	public bool IsAlertProv { get; set; }

	/// <summary> 
	/// Continent present in Current16bit file   
	/// </summary>
	public bool IsAlertCont { get; set; }

	/// <summary> 
	/// CQ zone present in Current16bit file   
	/// </summary>
	public bool IsAlertCQZ { get; set; }

	/// <summary> 
	/// ITU zone present in Current16bit file   
	/// </summary>
	public bool IsAlertITUZ { get; set; }

	/// <summary> 
	/// Grid present in Current16bit file   
	/// </summary>
	public bool IsAlertGrid { get; set; }

	/// <summary> 
	/// Prefix present in Current16bit file   
	/// </summary>
	public bool IsAlertPrefix { get; set; }

	/// <summary> 
	/// Marathon Country Alert   
	/// </summary>
	public bool IsAlertMarathonCountry { get; set; }

	/// <summary> 
	/// Marathon Zone Alert   
	/// </summary>
	public bool IsAlertMarathonZone { get; set; }

	/// <summary> 
	/// Call from callsign line is present in Wanted File, field 1   
	/// </summary>
	public bool IsAlertWantedCall1 { get; set; }

	/// <summary> 
	/// Call from callsign line is present in Wanted File, field 2   
	/// </summary>
	public bool IsAlertWantedCall2 { get; set; }

	/// <summary> 
	/// Call from callsign line is present in Wanted File, field 3   
	/// </summary>
	public bool IsAlertWantedCall3 { get; set; }

	/// <summary> 
	/// All Time New One - DXCC   
	/// </summary>
	public bool IsAtnoDxcc { get; set; }

	/// <summary> 
	/// All Time New One - State   
	/// </summary>
	public bool IsAtnoState { get; set; }

	/// <summary> 
	/// All Time New One - Province   
	/// </summary>
	public bool IsAtnoProv { get; set; }
	/// <summary> 
	/// Callsign is ignored   
	/// </summary>
	public bool IsIgnored { get; set; }
}
