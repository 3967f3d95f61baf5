/*
 * Carries one login or lookup outcome, stamped with its UTC creation time, and writes it to a
 * serialized file through Bson and to a plain text file. The text layout is five AppendLine calls
 * in a fixed order: time, callsign, key, error, then the XML, which may itself span many lines.
 */
using System.Text;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Serialization;

namespace JTAlertV2.Services.Callbooks;

internal class XmlResult
{
    public XmlResult()
    {
        // The stamp is taken at construction, so it records when the result was created rather
        // than when it was written.
        UtcDateTime = DateTimeLib.UtcNowDateTime("yyyy-MM-dd HH:mm:ss");
    }
    public string Callsign { get; set; } = string.Empty;
    public string Key { get; set; } = string.Empty;
    public string Error { get; set; } = string.Empty;
    public string Xml { get; set; } = string.Empty;

    public string UtcDateTime { get; set; }
    public void WriteToFile(FileInfo file)
    {
        Bson.WriteToFile(file, this, true);
    }

    public static XmlResult ReadFromFile(FileInfo file)
    {
        return Bson.ReadFromFile<XmlResult>(file, true, false);
    }
    public void WriteToTextFile(FileInfo file, Encoding encoding)
    {

        try
        {
            var builder = new StringBuilder();
            builder.AppendLine(UtcDateTime);
            builder.AppendLine(Callsign);
            builder.AppendLine(Key);
            builder.AppendLine(Error);
            builder.AppendLine(Xml);
            File.WriteAllText(file.FullName, builder.ToString(), encoding);
        }
        catch(Exception)
        {
            throw;
        }
    }
}
