namespace EvsaLix.Application;

/// <summary>
/// Application Version Information
/// </summary>
[Serializable]
public sealed class ApplicationVersionInfo : IEquatable<ApplicationVersionInfo>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ApplicationVersionInfo"/> class.
    /// </summary>
    /// <param name="version">The version.</param>
    /// <param name="informationalVersion">The informational version.</param>
    /// <param name="fileVersion">The file version.</param>
    public ApplicationVersionInfo(Version version, string informationalVersion, Version fileVersion)
    {
        Version = version;
        InformationalVersion = informationalVersion;
        FileVersion = fileVersion;
    }

    /// <summary>
    /// Gets the application version.
    /// </summary>
    /// <value>
    /// The version.
    /// </value>
    public Version Version { get; }

    /// <summary>
    /// Gets the informational version. Used for display purposes.
    /// </summary>
    /// <value>
    /// The informational version.
    /// </value>
    public string InformationalVersion { get; }

    /// <summary>
    /// Gets the file version.
    /// </summary>
    /// <value>
    /// The file version.
    /// </value>
    public Version FileVersion { get; }

    public bool Equals(ApplicationVersionInfo? other)
    {
        // Equality uses Version and InformationalVersion only, so two instances that differ only
        // in FileVersion compare equal. GetHashCode below hashes exactly the same two fields and
        // must change along with this method.
        return other != null && EqualityComparer<Version?>.Default.Equals(Version, other.Version) && InformationalVersion == other.InformationalVersion;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ApplicationVersionInfo);
    }

    public override int GetHashCode()
    {
        var hashCode = -802945717;
        // Version is hashed with the default comparer. A null Version contributes zero instead of
        // throwing.
        hashCode = (hashCode * -1521134295) + EqualityComparer<Version>.Default.GetHashCode(Version);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(InformationalVersion);
        return hashCode;
    }
}
