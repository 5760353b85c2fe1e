/*
 * Builds a DevExpress Material theme whose colors follow the application's own active theme, and
 * applies it. The static constructor runs once, before the first ActivateTheme call, to register
 * bar item link strategies and set global DevExpress options. ActivateTheme runs UpdateTheme at
 * once and again on every ThemeLoader.ThemeChanged. UpdateTheme copies the active theme's primary
 * and accent colors into a palette, wraps it in a LightPalette or DarkPalette, and creates a theme
 * from it on top of the Material base. The last applied theme is kept in ActiveTheme, so an
 * unchanged theme is not applied twice.
 */
using EvsaLix.UI.Shell.BarItems;
using EvsaLix.UI.Themes;

using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

using System.Linq;
using System.Windows;
using System.Windows.Media;

using Theme = DevExpress.Xpf.Core.Theme;

namespace EvsaLix.UI.Shell
{
	internal static class DevExpressThemeLoader
	{
		/// <summary>
		/// Assembly name passed both to the Theme constructor and to its AssemblyName property.
		/// </summary>
		private const string THEME_ASSEMBLY_NAME = "DevExpress.Xpf.Themes.Material.v20.2";
		private const string THEME_NAME = "Material";

		/// <summary>
		/// Base theme that every palette theme in UpdateTheme is created on top of; built once and
		/// shared by all calls.
		/// </summary>
		private static readonly Theme MaterialBaseTheme = new Theme(THEME_NAME, THEME_ASSEMBLY_NAME, "Standard Themes")
		{
			AssemblyName = THEME_ASSEMBLY_NAME,
		};

		/// <summary>
		/// Last theme applied by UpdateTheme; it is null until the first call, so the name check
		/// cannot stop that first call.
		/// </summary>
		private static Theme? ActiveTheme = default;

		/// <summary>
		/// Runs once, before ActivateTheme first executes, so these global settings are in place
		/// before any theme is created here.
		/// </summary>
		static DevExpressThemeLoader()
		{
			// For each of seven bar item link types, registers a factory that builds the Strategy2
			// type paired with it from the argument the creator passes in.
			BarItemLinkControlStrategyCreator.Default.RegisterObject<BarStaticItemLink, BarStaticItemLinkControl, BarStaticItemLinkControlStrategy2>(x => new BarStaticItemLinkControlStrategy2(x));
			BarItemLinkControlStrategyCreator.Default.RegisterObject<BarSubItemLink, BarSubItemLinkControl, BarSubItemLinkControlStrategy2>(x => new BarSubItemLinkControlStrategy2(x));
			BarItemLinkControlStrategyCreator.Default.RegisterObject<BarSplitButtonItemLink, BarSplitButtonItemLinkControl, BarSplitButtonItemLinkControlStrategy2>(x => new BarSplitButtonItemLinkControlStrategy2(x));
			BarItemLinkControlStrategyCreator.Default.RegisterObject<BarCheckItemLink, BarCheckItemLinkControl, BarCheckItemLinkControlStrategy2>(x => new BarCheckItemLinkControlStrategy2(x));
			BarItemLinkControlStrategyCreator.Default.RegisterObject<BarButtonItemLink, BarButtonItemLinkControl, BarButtonItemLinkControlStrategy2>(x => new BarButtonItemLinkControlStrategy2(x));
			BarItemLinkControlStrategyCreator.Default.RegisterObject<BarEditItemLink, BarEditItemLinkControl, BarEditItemLinkControlStrategy2>(x => new BarEditItemLinkControlStrategy2(x));
			BarItemLinkControlStrategyCreator.Default.RegisterObject<BarSplitCheckItemLink, BarSplitCheckItemLinkControl, BarSplitCheckItemLinkControlStrategy2>(x => new BarSplitCheckItemLinkControlStrategy2(x));

			// Global DevExpress switch, set before this class creates any theme.
			CompatibilitySettings.UseLightweightBarItems = true;

			// Help context filter: for a BarItemLinkControl, the context is taken from the item
			// behind its link; any other object gets null from this filter.
			ContextualHelp.AddHelpContextFilter(d => d is BarItemLinkControl b ? ContextualHelp.GetHelpContext(b.Link.Item) : null);

			// This call dramatically reduces the time it takes to activate a theme. We don't know why.
			// Since we don't currently support multiple themes, we'll cache it for now.
			Theme.CachePaletteThemes = true;
		}

		/// <summary>
		/// Applies the current theme at once, then keeps the DevExpress theme in step with later
		/// changes. Each call adds one more ThemeChanged handler, so two calls run UpdateTheme
		/// twice per change.
		/// </summary>
		public static void ActivateTheme()
		{
			UpdateTheme();

			ThemeLoader.ThemeChanged += (sender, args) => UpdateTheme();
		}

		/// <summary>
		/// Rebuilds the DevExpress theme from ThemeLoader.ActiveTheme and makes it the application
		/// theme, unless its name matches the one already applied.
		/// </summary>
		private static void UpdateTheme()
		{
			var baseTheme = ThemeLoader.ActiveTheme;
			// The key joins the two hue names with no separator. If the hues print as Blue and
			// Amber, the key is BlueAmber, and a light paper style later names the wrapping
			// palette LightBlueAmber.
			var keyName = baseTheme.Identifier.PrimaryHue.ToString() + baseTheme.Identifier.AccentHue.ToString();
			var palette = new ThemePalette(keyName);
			// Eight entries: color and foreground for the light, mid and dark primary shades, plus
			// the accent. All other keys come from MaterialPalette.
			palette.SetColor("PrimaryHueLight", baseTheme.ColorSet.PrimaryLight.Color);
			palette.SetColor("PrimaryHueLightForeground", baseTheme.ColorSet.PrimaryLight.Foreground);
			palette.SetColor("PrimaryHueMid", baseTheme.ColorSet.PrimaryMid.Color);
			palette.SetColor("PrimaryHueMidForeground", baseTheme.ColorSet.PrimaryMid.Foreground);
			palette.SetColor("PrimaryHueDark", baseTheme.ColorSet.PrimaryDark.Color);
			palette.SetColor("PrimaryHueDarkForeground", baseTheme.ColorSet.PrimaryDark.Foreground);
			palette.SetColor("Accent", baseTheme.ColorSet.Accent.Color);
			palette.SetColor("AccentForeground", baseTheme.ColorSet.Accent.Foreground);

			// Any paper style other than Light picks the dark palette. The cast gives both
			// branches the common MaterialPalette type that the conditional operator needs.
			var framework =
				baseTheme.Identifier.PaperStyle != PaperStyle.Light
				  ? new DarkPalette(palette)
				  : (MaterialPalette)new LightPalette(palette);

			var activeTheme = Theme.CreateTheme(framework, MaterialBaseTheme);

			// The name check ignores case. On a match, ActiveTheme and the application theme name
			// stay as they are, so a ThemeChanged event that leads to the same name does nothing
			// more.
			if (ActiveTheme?.Name.CaseInsensitiveEquals(activeTheme.Name) == true)
				return;

			ActiveTheme = activeTheme;

			// Registration is skipped when a theme with exactly this name (compared
			// case-sensitively here) is already registered, as when switching back to an earlier
			// color pair.
			if (Theme.Themes.FirstOrDefault(t => t.Name == ActiveTheme.Name) is null)
				Theme.RegisterTheme(ActiveTheme);

			// Switches the application to the new theme by its name.
			ApplicationThemeHelper.ApplicationThemeName = ActiveTheme.Name;
		}

		/// <summary>
		/// Adds fixed Light* and Dark* variants of every shell and form color, plus ValidationError
		/// and Shadow, on top of the hue palette passed in. This base constructor runs first, so
		/// the subclasses can read these entries from Colors and copy one set to the unprefixed
		/// keys.
		/// </summary>
		internal abstract class MaterialPalette : ThemePalette
		{
			protected MaterialPalette(string name, ThemePaletteBase colorPalette) : base(name, colorPalette)
			{
				// The strings are ARGB hex parsed by WPF's ColorConverter. ConvertFromString
				// returns object, so the cast unboxes it to Color.
				this.SetColor("DarkDivider", (Color)ColorConverter.ConvertFromString("#1FFFFFFF"));
				this.SetColor("DarkBody", (Color)ColorConverter.ConvertFromString("#DDFFFFFF"));
				this.SetColor("DarkCheckDisabled", (Color)ColorConverter.ConvertFromString("#FF647076"));
				this.SetColor("DarkCheckOff", (Color)ColorConverter.ConvertFromString("#89FFFFFF"));
				this.SetColor("DarkHoverBackground", (Color)ColorConverter.ConvertFromString("#90757575"));
				this.SetColor("DarkHoverBorder", (Color)ColorConverter.ConvertFromString("#90757575"));
				this.SetColor("DarkIcon", (Color)ColorConverter.ConvertFromString("#8AFFFFFF"));
				this.SetColor("DarkPaper", (Color)ColorConverter.ConvertFromString("#FF303030"));
				this.SetColor("DarkSelectionBackground", (Color)ColorConverter.ConvertFromString("#DD757575"));
				this.SetColor("DarkSelectionBorder", (Color)ColorConverter.ConvertFromString("#DD757575"));
				this.SetColor("DarkTextAreaBorder", (Color)ColorConverter.ConvertFromString("#BCFFFFFF"));
				this.SetColor("DarkTextAreaInactiveBorder", (Color)ColorConverter.ConvertFromString("#1AFFFFFF"));
				this.SetColor("DarkTextBoxBorder", (Color)ColorConverter.ConvertFromString("#89FFFFFF"));
				this.SetColor("DarkTextFieldBackground", (Color)ColorConverter.ConvertFromString("#1AFFFFFF"));
				this.SetColor("DarkTextFieldDisabledBackground", (Color)ColorConverter.ConvertFromString("#0DFFFFFF"));
				this.SetColor("DarkTextFieldHoverBackground", (Color)ColorConverter.ConvertFromString("#1FFFFFFF"));
				this.SetColor("DarkToolBackground", (Color)ColorConverter.ConvertFromString("#FF616161"));
				this.SetColor("DarkToolBarBackground", (Color)ColorConverter.ConvertFromString("#FF212121"));
				this.SetColor("DarkToolForeground", (Color)ColorConverter.ConvertFromString("#FFE0E0E0"));
				this.SetColor("DarkToolTipBackground", (Color)ColorConverter.ConvertFromString("#FFEEEEEE"));
				this.SetColor("LightBody", (Color)ColorConverter.ConvertFromString("#DD000000"));
				this.SetColor("LightCheckDisabled", (Color)ColorConverter.ConvertFromString("#FFBDBDBD"));
				this.SetColor("LightCheckOff", (Color)ColorConverter.ConvertFromString("#89000000"));
				this.SetColor("LightDivider", (Color)ColorConverter.ConvertFromString("#1F000000"));
				this.SetColor("LightHoverBackground", (Color)ColorConverter.ConvertFromString("#90DEDEDE"));
				this.SetColor("LightHoverBorder", (Color)ColorConverter.ConvertFromString("#90DEDEDE"));
				this.SetColor("LightIcon", (Color)ColorConverter.ConvertFromString("#8A000000"));
				this.SetColor("LightPaper", (Color)ColorConverter.ConvertFromString("#FFFAFAFA"));
				this.SetColor("LightSelectionBackground", (Color)ColorConverter.ConvertFromString("#FFDEDEDE"));
				this.SetColor("LightSelectionBorder", (Color)ColorConverter.ConvertFromString("#FFDEDEDE"));
				this.SetColor("LightTextAreaBorder", (Color)ColorConverter.ConvertFromString("#BC000000"));
				this.SetColor("LightTextAreaInactiveBorder", (Color)ColorConverter.ConvertFromString("#0F000000"));
				this.SetColor("LightTextBoxBorder", (Color)ColorConverter.ConvertFromString("#89000000"));
				this.SetColor("LightTextFieldBackground", (Color)ColorConverter.ConvertFromString("#0F000000"));
				this.SetColor("LightTextFieldDisabledBackground", (Color)ColorConverter.ConvertFromString("#08000000"));
				this.SetColor("LightTextFieldHoverBackground", (Color)ColorConverter.ConvertFromString("#14000000"));
				this.SetColor("LightToolBackground", (Color)ColorConverter.ConvertFromString("#FFE0E0E0"));
				this.SetColor("LightToolBarBackground", (Color)ColorConverter.ConvertFromString("#FFF5F5F5"));
				this.SetColor("LightToolForeground", (Color)ColorConverter.ConvertFromString("#FF616161"));
				this.SetColor("LightToolTipBackground", (Color)ColorConverter.ConvertFromString("#FF757575"));
				this.SetColor("ValidationError", (Color)ColorConverter.ConvertFromString("#FFF44336"));
				this.SetColor("Shadow", (Color)ColorConverter.ConvertFromString("#AA000000"));
			}
		}

		/// <summary>
		/// Points each generic key, such as Paper, at the Light* value set by MaterialPalette. The
		/// palette name is "Light" plus the hue palette's name.
		/// </summary>
		internal class LightPalette : MaterialPalette
		{
			public LightPalette(ThemePaletteBase colorPalette) : base("Light" + colorPalette.Name, colorPalette)
			{
				// Keys read here must match the ones set in MaterialPalette exactly, or the lookup
				// in Colors misses.
				this.SetColor("Paper", this.Colors["LightPaper"]);
				this.SetColor("Divider", this.Colors["LightDivider"]);
				this.SetColor("Body", this.Colors["LightBody"]);
				this.SetColor("HoverBackground", this.Colors["LightHoverBackground"]);
				this.SetColor("HoverBorder", this.Colors["LightHoverBorder"]);
				this.SetColor("Icon", this.Colors["LightIcon"]);
				this.SetColor("SelectionBackground", this.Colors["LightSelectionBackground"]);
				this.SetColor("SelectionBorder", this.Colors["LightSelectionBorder"]);

				// Form Controls
				this.SetColor("CheckDisabled", this.Colors["LightCheckDisabled"]);
				this.SetColor("CheckOff", this.Colors["LightCheckOff"]);
				this.SetColor("TextAreaBorder", this.Colors["LightTextAreaBorder"]);
				this.SetColor("TextAreaInactiveBorder", this.Colors["LightTextAreaInactiveBorder"]);
				this.SetColor("TextBoxBorder", this.Colors["LightTextBoxBorder"]);
				this.SetColor("TextFieldBackground", this.Colors["LightTextFieldBackground"]);
				this.SetColor("TextFieldDisabledBackground", this.Colors["LightTextFieldDisabledBackground"]);
				this.SetColor("TextFieldHoverBackground", this.Colors["LightTextFieldHoverBackground"]);

				// Application Shell
				this.SetColor("ToolBackground", this.Colors["LightToolBackground"]);
				this.SetColor("ToolBarBackground", this.Colors["LightToolBarBackground"]);
				this.SetColor("ToolForeground", this.Colors["LightToolForeground"]);
				this.SetColor("ToolTipBackground", this.Colors["LightToolTipBackground"]);
			}
		}

		/// <summary>
		/// Same mapping as LightPalette but from the Dark* values, named "Dark" plus the hue
		/// palette's name. It is chosen for every paper style except Light.
		/// </summary>
		internal class DarkPalette : MaterialPalette
		{
			public DarkPalette(ThemePaletteBase colorPalette) : base("Dark" + colorPalette.Name, colorPalette)
			{
				// Both subclasses set the same twenty generic keys, so a key added to one also
				// needs adding to the other.
				this.SetColor("Paper", this.Colors["DarkPaper"]);
				this.SetColor("Divider", this.Colors["DarkDivider"]);
				this.SetColor("Body", this.Colors["DarkBody"]);
				this.SetColor("HoverBackground", this.Colors["DarkHoverBackground"]);
				this.SetColor("HoverBorder", this.Colors["DarkHoverBorder"]);
				this.SetColor("Icon", this.Colors["DarkIcon"]);
				this.SetColor("SelectionBackground", this.Colors["DarkSelectionBackground"]);
				this.SetColor("SelectionBorder", this.Colors["DarkSelectionBorder"]);

				// Form Controls
				this.SetColor("CheckDisabled", this.Colors["DarkCheckDisabled"]);
				this.SetColor("CheckOff", this.Colors["DarkCheckOff"]);
				this.SetColor("TextAreaBorder", this.Colors["DarkTextAreaBorder"]);
				this.SetColor("TextAreaInactiveBorder", this.Colors["DarkTextAreaInactiveBorder"]);
				this.SetColor("TextBoxBorder", this.Colors["DarkTextBoxBorder"]);
				this.SetColor("TextFieldBackground", this.Colors["DarkTextFieldBackground"]);
				this.SetColor("TextFieldDisabledBackground", this.Colors["DarkTextFieldDisabledBackground"]);
				this.SetColor("TextFieldHoverBackground", this.Colors["DarkTextFieldHoverBackground"]);

				// Application Shell
				this.SetColor("ToolBackground", this.Colors["DarkToolBackground"]);
				this.SetColor("ToolBarBackground", this.Colors["DarkToolBarBackground"]);
				this.SetColor("ToolForeground", this.Colors["DarkToolForeground"]);
				this.SetColor("ToolTipBackground", this.Colors["DarkToolTipBackground"]);
			}
		}
	}


}
