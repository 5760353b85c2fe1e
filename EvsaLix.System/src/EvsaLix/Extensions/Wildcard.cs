using System.Text.RegularExpressions;

namespace EvsaLix.Extensions;

/// <summary>
/// A wildcard pattern, '*' matching any run of characters and '?' any one character, matched
/// against the whole text.
/// </summary>
public sealed class Wildcard
{
    private readonly string _pattern;
    private readonly Regex _regex;

    public Wildcard(string pattern, RegexOptions options = RegexOptions.None)
    {
        _pattern = pattern ?? throw new ArgumentNullException(nameof(pattern));
        _regex = new Regex(
            "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
            options);
    }

    public bool IsMatch(string input) => _regex.IsMatch(input);

    /// <summary>
    /// Gives back the wildcard pattern itself.
    /// </summary>
    public override string ToString() => _pattern;
}
