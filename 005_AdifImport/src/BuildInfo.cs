/*
 * Declares assembly-level build date and build time attributes. Each keeps one string in a
 * read-only property that ToString returns, and the parameterless constructors store an empty
 * string.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyBuildDateAttribute : Attribute
{
    public AssemblyBuildDateAttribute() : this(string.Empty) { }

    public AssemblyBuildDateAttribute(string buildDate)
    {
        BuildDate = buildDate;
    }

    public string BuildDate { get; }

    public override string ToString() => BuildDate;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyBuildTimeAttribute : Attribute
{
    public AssemblyBuildTimeAttribute() : this(string.Empty) { }

    /// <summary>
    /// The time is kept as the given text and is not parsed.
    /// </summary>
    public AssemblyBuildTimeAttribute(string buildTime)
    {
        BuildTime = buildTime;
    }

    public string BuildTime { get; }

    public override string ToString() => BuildTime;
}
