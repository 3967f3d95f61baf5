/*
 * Reports, ignoring case, whether trimmed text of at least four characters forms a locator: two
 * letters A–R, two digits, optionally two letters A–X.
 */
using System.Text.RegularExpressions;
using GALNONIX.Common.Strings;

namespace GALNONIX.Common.Mixed.Ham;

public static class Grid {
	public static bool IsValidGrid(this string grid) {
		if (string.IsNullOrWhiteSpace(grid)) {
			return false;
		}

		grid = grid.Trim();

		int ll = grid.Length;

		if (ll < 4) {
			return false;
		}

		if (ll > 6) {
			grid = grid.Left(6);
		}

		if (ll is > 4 and < 6) {
			grid = grid.Left(4);
		}

		// RR73 fits the four-character form.
		if (grid.RegexMatch("RR73|RR73TU", RegexOptions.IgnoreCase)) {
			return false;
		}

		return grid.RegexMatch(@"^[A-R]{2}\d{2}$|^[A-R]{2}\d{2}[A-X]{2}$", RegexOptions.IgnoreCase);
	}
}
