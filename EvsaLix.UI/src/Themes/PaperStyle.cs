namespace EvsaLix.UI.Themes;

/// <summary>
/// Contains an enumeration of paper styles.
/// </summary>
public enum PaperStyle
{
	/// <summary>
	/// Light mode.
	/// </summary>
	Light,
	/// <summary>
	/// Dark mode.
	/// </summary>
	Dark,
}
