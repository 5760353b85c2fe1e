using System.Globalization;

namespace EvsaLix.Application;

/// <summary>
/// Data structure to hold application user guide info
/// </summary>
[Serializable]
public sealed class ApplicationUserGuideInfo : IEquatable<ApplicationUserGuideInfo>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ApplicationUserGuideInfo"/> class.
    /// </summary>
    /// <param name="englishUserGuidePath">The english user guide path.</param>
    /// <param name="japaneseUserGuidePath">The japanese user guide path.</param>
    /// <param name="chineseUserGuidePath">The chinese user guide path.</param>
    /// <param name="germanUserGuidePath">German user guide path.</param>
    public ApplicationUserGuideInfo(
        Uri englishUserGuidePath,
        Uri? japaneseUserGuidePath = null,
        Uri? chineseUserGuidePath = null,
        Uri? germanUserGuidePath = null)
    {
        EnglishUserGuidePath = englishUserGuidePath;
        JapaneseUserGuidePath = japaneseUserGuidePath;
        ChineseUserGuidePath = chineseUserGuidePath;
        GermanUserGuidePath = germanUserGuidePath;
    }

    /// <summary>
    /// Gets the english user guide path.
    /// </summary>
    /// <value>
    /// The english user guide path.
    /// </value>
    public Uri EnglishUserGuidePath { get; }

    /// <summary>
    /// Gets the german user guide path.
    /// </summary>
    /// <value>
    /// The german user guide path.
    /// </value>
    public Uri? GermanUserGuidePath { get; }

    /// <summary>
    /// Gets the japanese user guide path.
    /// </summary>
    /// <value>
    /// The japanese user guide path.
    /// </value>
    public Uri? JapaneseUserGuidePath { get; }

    /// <summary>
    /// Gets the chinese user guide path.
    /// </summary>
    /// <value>
    /// The chinese user guide path.
    /// </value>
    public Uri? ChineseUserGuidePath { get; }

    /// <summary>
    /// Gets the current culture user guide path.
    /// </summary>
    /// <value>
    /// The current culture user guide path.
    /// </value>
    public Uri CurrentCultureUserGuidePath
    {
        get
        {
            // Only the two-letter language is checked, so all Chinese variants map to "zh".
            // Regional cultures such as de-AT also match their language.
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "ja":
                    // A missing localized guide falls back to English, so the result is never null
                    // as long as the English path was given.
                    return JapaneseUserGuidePath ?? EnglishUserGuidePath;
                case "zh":
                    return ChineseUserGuidePath ?? EnglishUserGuidePath;
                case "de":
                    return GermanUserGuidePath ?? EnglishUserGuidePath;
                default:
                    return EnglishUserGuidePath;
            }
        }
    }

    public bool Equals(ApplicationUserGuideInfo? other)
    {
        // Equality compares the English, Japanese and Chinese paths. GetHashCode must use the same
        // set of fields to stay consistent with it.
        return other != null && EqualityComparer<Uri>.Default.Equals(EnglishUserGuidePath, other.EnglishUserGuidePath) && EqualityComparer<Uri?>.Default.Equals(JapaneseUserGuidePath, other.JapaneseUserGuidePath) && EqualityComparer<Uri?>.Default.Equals(ChineseUserGuidePath, other.ChineseUserGuidePath);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ApplicationUserGuideInfo);
    }

    public override int GetHashCode()
    {
        // This is the usual seed-and-multiply hash. The multiplication overflows and wraps in the
        // default unchecked context, so large intermediate values are expected. Null paths hash to
        // zero through the default comparer.
        var hashCode = -1501296795;
        hashCode = (hashCode * -1521134295) + EqualityComparer<Uri>.Default.GetHashCode(EnglishUserGuidePath);
        hashCode = (hashCode * -1521134295) + EqualityComparer<Uri?>.Default.GetHashCode(JapaneseUserGuidePath);
        hashCode = (hashCode * -1521134295) + EqualityComparer<Uri?>.Default.GetHashCode(ChineseUserGuidePath);
        return hashCode;
    }
}
