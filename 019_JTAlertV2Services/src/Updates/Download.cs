/*
 * Declares an empty Download type that has only a parameterless constructor.
 */
using NLog;

namespace JTAlertV2.Services.Updates;

public class Download
{
	public Download()
	{ }
}
