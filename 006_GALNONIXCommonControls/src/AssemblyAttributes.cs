/*
 * Defines three sealed attributes, each applied at most once per assembly, that carry a single
 * string set by a constructor and read back through a read-only property or ToString.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
public sealed class AssemblySupportUrl : Attribute
{
    private readonly string supportUrl;

    /// <summary>
    /// Chains to the string constructor, so SupportUrl yields an empty string rather than null when
    /// no value is given.
    /// </summary>
    public AssemblySupportUrl()
        : this(string.Empty)
    {
    }

    public AssemblySupportUrl(string supportUrl)
    {
        this.supportUrl = supportUrl;
    }

    public string SupportUrl
    {
        get { return this.supportUrl; }
    }

    /// <summary>
    /// Returns the stored value unchanged, so formatting the attribute produces just that string.
    /// </summary>
    public override string ToString()
    {
        return this.SupportUrl;
    }
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
public sealed class AssemblyCommitHash : Attribute
{
    private readonly string commitHash;

    /// <summary>
    /// Stores an empty string, like the other parameterless constructors.
    /// </summary>
    public AssemblyCommitHash()
        : this(string.Empty)
    {
    }

    public AssemblyCommitHash(string commitHash)
    {
        this.commitHash = commitHash;
    }

    public string CommitHash
    {
        get { return this.commitHash; }
    }

    public override string ToString()
    {
        return this.CommitHash;
    }
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
public sealed class AssemblyDownloadUrl : Attribute
{
    private readonly string downloadUrl;

    public AssemblyDownloadUrl()
        : this(string.Empty)
    {
    }

    public AssemblyDownloadUrl(string downloadUrl)
    {
        this.downloadUrl = downloadUrl;
    }

    public string DownloadUrl
    {
        get { return this.downloadUrl; }
    }

    public override string ToString()
    {
        return this.DownloadUrl;
    }
}
