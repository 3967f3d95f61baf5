/*
 * Defines seven assembly-level attributes, each holding one build or release string such as a
 * date, a commit hash or a URL, and returning it from ToString.
 */
using System;
using System.Reflection;

/// <summary>
/// Applies only to an assembly and only once, since AllowMultiple keeps its default of false. It is
/// read back through reflection, for example Assembly.GetCustomAttribute.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
sealed class AssemblyBuildDateAttribute : Attribute
{
    public AssemblyBuildDateAttribute(string buildDate) => BuildDate = buildDate;
    /// <summary>
    /// The parameterless form stores an empty string, so BuildDate is never null when built this
    /// way.
    /// </summary>
    public AssemblyBuildDateAttribute() : this(String.Empty) { }

    public string BuildDate { get; }

    /// <summary>
    /// Returns the stored text unchanged, so formatting the attribute gives the value itself.
    /// </summary>
    public override string ToString() => BuildDate;
}

/// <summary>
/// Same shape and rules as AssemblyBuildDateAttribute, for the build time.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
sealed class AssemblyBuildTimeAttribute : Attribute
{
    public AssemblyBuildTimeAttribute(string buildTime) => BuildTime = buildTime;
    public AssemblyBuildTimeAttribute() : this(String.Empty) { }

    public string BuildTime { get; }

    public override string ToString() => BuildTime;
}

/// <summary>
/// Same shape and rules, for the build number, kept as text.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
sealed class AssemblyBuildNumberAttribute : Attribute
{
    public AssemblyBuildNumberAttribute(string buildNumber) => BuildNumber = buildNumber;
    public AssemblyBuildNumberAttribute() : this(String.Empty) { }

    public string BuildNumber { get; }

    public override string ToString() => BuildNumber;
}

/// <summary>
/// Same shape and rules, for the commit hash.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
sealed class AssemblyCommitHashAttribute : Attribute
{
    public AssemblyCommitHashAttribute(string commitHash) => CommitHash = commitHash;
    public AssemblyCommitHashAttribute() : this(String.Empty) { }

    public string CommitHash { get; }

    public override string ToString() => CommitHash;
}

/// <summary>
/// Same shape and rules, for the release type.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
sealed class AssemblyReleaseTypeAttribute : Attribute
{
    public AssemblyReleaseTypeAttribute(string releaseType) => ReleaseType = releaseType;
    public AssemblyReleaseTypeAttribute() : this(String.Empty) { }

    public string ReleaseType { get; }

    public override string ToString() => ReleaseType;
}

/// <summary>
/// Same shape and rules, for the download address.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
sealed class AssemblyDownloadUrlAttribute : Attribute
{
    public AssemblyDownloadUrlAttribute(string downloadUrl) => DownloadUrl = downloadUrl;
    public AssemblyDownloadUrlAttribute() : this(String.Empty) { }

    public string DownloadUrl { get; }

    public override string ToString() => DownloadUrl;
}

/// <summary>
/// Same shape and rules, for the support address.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
sealed class AssemblySupportUrlAttribute : Attribute
{
    public AssemblySupportUrlAttribute(string supportUrl) => SupportUrl = supportUrl;
    public AssemblySupportUrlAttribute() : this(String.Empty) { }

    public string SupportUrl { get; }

    public override string ToString() => SupportUrl;
}
