/*
 * String helpers for WSJT-X and JTDX that take a rig name from command-line text, build and split
 * the UDP id "WSJT-X - rig" or "JTDX - rig", and read a callsign, grid or CQ modifier from decoded
 * message text using the regexes below.
 */
using System.Text.RegularExpressions;
using GALNONIX.Common.Mixed.Strings;

namespace GALNONIX.Common.Mixed.Ham;

public static class Wsjtx {
	/// <summary>
	/// Group 1 is CQ, CQ with a modifier, or a call; group 2 is the callsign; group 3 is the last
	/// token, so "CQ DX K1ABC FN42" gives K1ABC and FN42.
	/// </summary>
	private const string DecodeRegex = "^(CQ\\s+[A-Z]{1,4}|CQ\\s+[0-9]{1,3}|CQ|\\<?[A-Z0-9\\/\\.]+\\>?)\\s+" // CQ, CQ DX, CQ TEST, CQ3, CQ025, CQ850, <call/P> call/N
 + "\\<?([A-Z0-9\\/]+)\\>?\\s*" // callsign, optionally in <>
 + "(\\S*)$"; // JN88or grid or RR73 or 073

	private const string CQRegex = "^(CQ\\s+[A-Z]{1,4}|CQ\\s+[0-9]{1,3}|CQ|\\<?[A-Z0-9\\/]+\\>?)\\s+" // CQ, CQ DX, CQ TEST, CQ3, CQ025, CQ850, <call/P> call/N
 + "\\<?[A-Z0-9\\/]+\\>?\\s+" // callsign
 + "([A-R]{2}[0-9]{2}[A-X]{2}|[A-R]{2}[0-9]{2}).*$"; // JN88or6

	private const string CQTypeRegex = "^CQ\\s+([A-Z]{1,4}|[0-9]{1,3})\\s.*$";

	public static string RigNameFromCommandLineArgs(this string args) {
		if (string.IsNullOrWhiteSpace(args)) {
			return string.Empty;
		}

		// The pattern is unanchored, so the flag may sit anywhere and everything after it to the
		// end is taken: --rig-name="IC 7300" gives IC 7300, and text without a flag gives empty.
		return new Regex("(--rig-name|--rig|-rig|-r)(=|\\s+)(.*)$").Match(args.Trim()).Groups[3].Value.Trim().Replace("\"", string.Empty);
	}

	public static string UdpIdFromRigName(this string? rigName, bool isJtdx = false) {
		if (string.IsNullOrWhiteSpace(rigName)) {
			return isJtdx ? "JTDX" : "WSJT-X";
		}

		return isJtdx ? "JTDX" + " - " + rigName.Trim() : "WSJT-X" + " - " + rigName.Trim();
	}

	public static string RigName(this string udpId) {
		if (string.IsNullOrWhiteSpace(udpId)) {
			return string.Empty;
		}

		udpId = udpId.ReplaceCaseInsensitive("WSJT-X", "WSJT-X")
			.ReplaceCaseInsensitive("JTDX", "JTDX").Trim();

		return new Regex("^(WSJT\\-X|JTDX)\\s+\\-\\s+(.*)$").Match(udpId).Groups[2].Value;
	}

	public static string CallsignFromMessage(string? message) {
		if (string.IsNullOrWhiteSpace(message)) {
			return string.Empty;
		}

		Regex regex = new(DecodeRegex, RegexOptions.IgnoreCase);

		return regex.Match(message.Trim()).Groups[2].Value;
	}

	public static string GridFromMessage(string? message) {
		if (string.IsNullOrWhiteSpace(message)) {
			return string.Empty;
		}

		Regex regex = new(CQRegex, RegexOptions.IgnoreCase);

		string ret = regex.Match(message.Trim()).Groups[2].Value;
		// RR73 matches the four-character grid alternative, so it is dropped here.
		if (ret.StartsWith("RR73")) {
			return string.Empty;
		}

		return ret;
	}

	public static string CQTypeFromMessage(string? message) {
		// The prefix is checked on untrimmed text. "CQ K1ABC FN42" fails the type regex, because K
		// is followed by 1 rather than a space, so it returns CQ; "CQ DX K1ABC" returns DX.
		if (string.IsNullOrWhiteSpace(message) || !message.StartsWith("CQ ")) {
			return string.Empty;
		}

		Regex regex = new(CQTypeRegex, RegexOptions.IgnoreCase);

		string ret = regex.Match(message.Trim()).Groups[1].Value;

		if (!string.IsNullOrWhiteSpace(ret)) {
			return ret;
		}

		return "CQ";
	}
}
