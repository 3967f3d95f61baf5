/*
 * Declares seven assembly-level attributes, each carrying one string of build metadata: build
 * date, build time, build number, commit hash, release type, download URL and support URL. Every
 * class follows the same pattern: a parameterless constructor chains to the string constructor
 * with string.Empty, a get-only property keeps the value, and ToString returns it unchanged.
 * AttributeUsage limits each to assembly targets and leaves AllowMultiple at its default of false,
 * so an assembly carries at most one of each. Values can be read back at run time with
 * Assembly.GetCustomAttribute.
 */
using System;
using System.Reflection;

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyBuildDateAttribute : Attribute
{
    /// <summary>
    /// Chains to the string constructor so an attribute applied without arguments reports an empty
    /// string rather than null.
    /// </summary>
    public AssemblyBuildDateAttribute() : this(string.Empty)
    {
    }

    public AssemblyBuildDateAttribute(string buildDate)
    {
        // Stored as given with no parsing or format check; an explicit null stays null, and
        // ToString then returns null.
        BuildDate = buildDate;
    }

    public string BuildDate { get; }

    public override string ToString() => BuildDate;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyBuildTimeAttribute : Attribute
{
    public AssemblyBuildTimeAttribute() : this(string.Empty)
    {
    }

    public AssemblyBuildTimeAttribute(string buildTime)
    {
        BuildTime = buildTime;
    }

    public string BuildTime { get; }

    public override string ToString() => BuildTime;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyBuildNumberAttribute : Attribute
{
    public AssemblyBuildNumberAttribute() : this(string.Empty)
    {
    }

    public AssemblyBuildNumberAttribute(string buildNumber)
    {
        BuildNumber = buildNumber;
    }

    public string BuildNumber { get; }

    public override string ToString() => BuildNumber;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyCommitHashAttribute : Attribute
{
    public AssemblyCommitHashAttribute() : this(string.Empty)
    {
    }

    /// <summary>
    /// The hash is kept as plain text; no length or character check is made.
    /// </summary>
    public AssemblyCommitHashAttribute(string commitHash)
    {
        CommitHash = commitHash;
    }

    public string CommitHash { get; }

    public override string ToString() => CommitHash;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyReleaseTypeAttribute : Attribute
{
    public AssemblyReleaseTypeAttribute() : this(string.Empty)
    {
    }

    public AssemblyReleaseTypeAttribute(string releaseType)
    {
        ReleaseType = releaseType;
    }

    public string ReleaseType { get; }

    public override string ToString() => ReleaseType;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyDownloadUrlAttribute : Attribute
{
    /// <summary>
    /// Same pattern as the attributes above: no argument yields an empty string, and the text is
    /// never validated as a URL.
    /// </summary>
    public AssemblyDownloadUrlAttribute() : this(string.Empty)
    {
    }

    public AssemblyDownloadUrlAttribute(string downloadUrl)
    {
        DownloadUrl = downloadUrl;
    }

    public string DownloadUrl { get; }

    public override string ToString() => DownloadUrl;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblySupportUrlAttribute : Attribute
{
    public AssemblySupportUrlAttribute() : this(string.Empty)
    {
    }

    public AssemblySupportUrlAttribute(string supportUrl)
    {
        SupportUrl = supportUrl;
    }

    public string SupportUrl { get; }

    public override string ToString() => SupportUrl;
}
