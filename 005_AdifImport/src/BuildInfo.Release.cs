/*
 * Declares five assembly-level attributes that each carry one string: build number, commit hash,
 * release type, download URL and support URL. They share one shape: the value is set once in the
 * constructor, exposed through a read-only property and returned by ToString. AttributeUsage
 * limits each one to the assembly target.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyBuildNumberAttribute : Attribute
{
    /// <summary>
    /// The parameterless constructor chains with an empty string, so an attribute applied without
    /// arguments reports an empty value and not null.
    /// </summary>
    public AssemblyBuildNumberAttribute() : this(string.Empty) { }

    public AssemblyBuildNumberAttribute(string buildNumber)
    {
        BuildNumber = buildNumber;
    }

    public string BuildNumber { get; }

    /// <summary>
    /// ToString returns the stored value, so the attribute formats directly as that string.
    /// </summary>
    public override string ToString() => BuildNumber;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblyCommitHashAttribute : Attribute
{
    public AssemblyCommitHashAttribute() : this(string.Empty) { }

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
    public AssemblyReleaseTypeAttribute() : this(string.Empty) { }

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
    public AssemblyDownloadUrlAttribute() : this(string.Empty) { }

    public AssemblyDownloadUrlAttribute(string downloadUrl)
    {
        DownloadUrl = downloadUrl;
    }

    /// <summary>
    /// Like the other properties, it has no setter; its value is fixed at construction.
    /// </summary>
    public string DownloadUrl { get; }

    public override string ToString() => DownloadUrl;
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
internal sealed class AssemblySupportUrlAttribute : Attribute
{
    public AssemblySupportUrlAttribute() : this(string.Empty) { }

    public AssemblySupportUrlAttribute(string supportUrl)
    {
        SupportUrl = supportUrl;
    }

    public string SupportUrl { get; }

    /// <summary>
    /// The support URL is returned as given, with no validation.
    /// </summary>
    public override string ToString() => SupportUrl;
}
