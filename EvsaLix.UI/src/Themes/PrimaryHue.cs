namespace EvsaLix.UI.Themes;

/// <summary>
/// Contains an enumeration of Material Design primary color hues.
/// </summary>
public enum PrimaryHue
{
	/// <summary>
	/// Default.
	/// </summary>
	Default = 0,
	/// <summary>
	/// Yellow.
	/// </summary>
	Yellow = 1,
	/// <summary>
	/// Amber.
	/// </summary>
	Amber = 2,
	/// <summary>
	/// Deep orange.
	/// </summary>
	Deeporange = 3,
	/// <summary>
	/// Light blue.
	/// </summary>
	LightBlue = 4,
	/// <summary>
	/// Teal.
	/// </summary>
	Teal = 5,
	/// <summary>
	/// Cyan.
	/// </summary>
	Cyan = 6,
	/// <summary>
	/// Pink.
	/// </summary>
	Pink = 7,
	/// <summary>
	/// Green.
	/// </summary>
	Green = 8,
	/// <summary>
	/// Deep purple.
	/// </summary>
	DeepPurple = 9,
	/// <summary>
	/// Indigo.
	/// </summary>
	Indigo = 10,
	/// <summary>
	/// Light green.
	/// </summary>
	LightGreen = 11,
	/// <summary>
	/// Blue.
	/// </summary>
	Blue = 12,
	/// <summary>
	/// Lime.
	/// </summary>
	Lime = 13,
	/// <summary>
	/// Red.
	/// </summary>
	Red = 14,
	/// <summary>
	/// Orange.
	/// </summary>
	Orange = 15,
	/// <summary>
	/// Purple.
	/// </summary>
	Purple = 16,
	/// <summary>
	/// Blue grey.
	/// </summary>
	BlueGrey = 17,
	/// <summary>
	/// Gray.
	/// </summary>
	Grey = 18,
	/// <summary>
	/// Brown.
	/// </summary>
	Brown = 19
}
