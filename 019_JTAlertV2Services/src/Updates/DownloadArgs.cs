/*
 * Declares an empty DownloadArgs type that has only a parameterless constructor.
 */
using NLog;

namespace JTAlertV2.Services.Updates;

public class DownloadArgs
{
	public DownloadArgs()
	{ }
}
