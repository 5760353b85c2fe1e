using System;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace EvsaLix.UI
{
	/// <summary>
	/// Represents a markup extension which can be used to get a glyph embedded within the calling assembly.
	/// </summary>
	[MarkupExtensionReturnType(typeof(BitmapImage))]
	public class LocalGlyphExtension : MarkupExtension
	{
		/// <summary>
		/// Gets or sets the path to the local glyph file.
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// Initializes a new instance of the LocalGlyphExtension class.
		/// </summary>
		/// <param name="path">The path to the local glyph file.</param>
		public LocalGlyphExtension(string path)
		{
			// The path is stored as given and resolved only when ProvideValue runs.
			Path = path;
		}

		/// <summary>
		/// When overridden in a derived class, returns an object that is provided as the value of the target property for this markup extension.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// The result is null when no glyph is found, and the target property then receives
			// null.
			return GlyphHelper.GetLocalGlyph(Path);
		}
	}
}
