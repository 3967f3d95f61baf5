using System.Runtime.CompilerServices;

// The tests run the internal import helpers (AdifReader, SqliteWriter, Helper, SqliteExporter).
[assembly: InternalsVisibleTo("JTAlertV2.AdifImport.Tests")]
