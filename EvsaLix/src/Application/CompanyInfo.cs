namespace EvsaLix.Application;

/// <summary>
/// Class to hold the company information
/// </summary>
[Serializable]
public sealed class CompanyInfo : IEquatable<CompanyInfo>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyInfo"/> class.
    /// Properties are set via ctor. must be checked for 'null'. Callers of constructor must ensure validity of proper urls
    /// </summary>
    /// <param name="displayName">The display name.</param>
    /// <param name="url">The URL.</param>
    /// <param name="helpUrl">The help URL.</param>
    public CompanyInfo(string displayName, Uri url, Uri helpUrl)
    {
        // The constructor performs no validation. Null or malformed values are stored as given, so
        // callers must supply valid URIs and a name.
        HelpUrl = helpUrl;
        Url = url;
        DisplayName = displayName;
    }

    /// <summary>
    /// Gets a Uri of the company help url
    /// </summary>
    /// <value>
    /// The help URL.
    /// </value>
    public Uri HelpUrl { get; }

    /// <summary>
    /// Gets the company url of type Uri
    /// </summary>
    /// <value>
    /// The URL.
    /// </value>
    public Uri Url { get; }

    /// <summary>
    /// Gets the display name to show on the About dialog.
    /// </summary>
    /// <value>
    /// The display name.
    /// </value>
    public string DisplayName { get; }

    public bool Equals(CompanyInfo? other)
    {
        // All three fields take part in equality, and the string comparison is ordinal and
        // case-sensitive. Keep GetHashCode hashing the same fields in step with this method.
        return other != null && EqualityComparer<Uri>.Default.Equals(HelpUrl, other.HelpUrl) && EqualityComparer<Uri>.Default.Equals(Url, other.Url) && DisplayName == other.DisplayName;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as CompanyInfo);
    }

    public override int GetHashCode()
    {
        // The overflow of this multiply-add hash wraps in the default unchecked context. The
        // result depends on field order, so reordering the lines changes the stored hash values.
        var hashCode = 1121076503;
        hashCode = (hashCode * -1521134295) + EqualityComparer<Uri>.Default.GetHashCode(HelpUrl);
        hashCode = (hashCode * -1521134295) + EqualityComparer<Uri>.Default.GetHashCode(Url);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(DisplayName);
        return hashCode;
    }
}
