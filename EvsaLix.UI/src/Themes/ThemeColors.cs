using System.Windows.Media;

namespace EvsaLix.UI.Themes;

/// <summary>
/// Fixed colours used where no theme resource applies: dark text for light surfaces, light text for
/// coloured or dark surfaces, and the light-mode background.
/// </summary>
public static class ThemeColors
{
	public static Color DarkForegroundColor { get; } = Color.FromArgb(0xDD, 0x00, 0x00, 0x00);

	public static Color LightForegroundColor { get; } = Colors.White;

	public static Color LightBackgroundColor { get; } = Color.FromRgb(0xFA, 0xFA, 0xFA);
}
