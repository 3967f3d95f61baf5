using System;

namespace GALNONIX.Common.Mixed.Attribute;

/// <summary>
/// Short heading of a member, beside its longer [Description]; read by GetEnumHeader.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class HeaderAttribute : System.Attribute
{
    public HeaderAttribute(string header)
    {
        Header = header;
    }

    public string Header { get; }
}
