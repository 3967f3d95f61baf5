/*
 * Holds the outcome of one session or lookup request: key, error text, raw XML, and a UTC time
 * stamped when the object is created. It is saved either as BSON or as a text file with one value
 * per line.
 */
using System;
using System.IO;
using System.Text;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Serialization;

namespace JTAlertV2.Manager;

internal class XmlResult
{
    public string Callsign { get; set; } = string.Empty;
    public string Key { get; set; }      = string.Empty;
    public string Error { get; set; }    = string.Empty;
    public string Xml { get; set; }      = string.Empty;

    public XmlResult()
    {
        // Stamped once at construction, so it records when the result was created, not when it was
        // written.
        UtcDateTime = DateTimeLib.UtcNowDateTime();
    }

    public string UtcDateTime { get; set; }

    public void WriteToFile(FileInfo file)
    {
        Bson.WriteToFile(file, this);
    }

    public static XmlResult ReadFromFile(FileInfo file)
    {
        return Bson.ReadFromFile<XmlResult>(file, true, false);
    }
    
    /// <summary>
    /// Writes time, callsign, key, error and XML, each followed by a line break. The XML can span
    /// many lines, so a reader can rely on fixed lines only for the first four values.
    /// </summary>
    public void WriteToTextFile(FileInfo file, Encoding encoding)
    {
        try
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(UtcDateTime);
            sb.AppendLine(Callsign);
            sb.AppendLine(Key);
            sb.AppendLine(Error);
            sb.AppendLine(Xml);
            
            File.WriteAllText(file.FullName, sb.ToString(), encoding);
        }
        catch (Exception)
        {
            throw;
        }
    }

}
