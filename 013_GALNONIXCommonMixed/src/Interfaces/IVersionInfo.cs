/*
 * Read-only version details: product name, version, build and build type, each of which may be
 * null.
 */
namespace GALNONIX.Common.Mixed.Interfaces;

public interface IVersionInfo {
#pragma warning disable CS8766
    string? ProductName {
        get;
    }

    string? ProductVersion {
        get;
    }

    string? Build {
        get;
    }

    string? BuildType {
        get;
    }
#pragma warning restore CS8766    
}
