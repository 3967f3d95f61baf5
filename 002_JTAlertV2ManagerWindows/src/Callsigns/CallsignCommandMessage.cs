/*
 * Pairs a callsign string with a CallsignCommandType, both fixed at construction.
 */
namespace JTAlertV2.Manager.Windows.Callsigns;

public class CallsignCommandMessage(string callsign, CallsignCommandType commandType)
{
	public string Callsign { get; } = callsign;

	public CallsignCommandType CommandType { get; } = commandType;
}
