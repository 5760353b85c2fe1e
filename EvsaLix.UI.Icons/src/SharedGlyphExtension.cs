using System;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace EvsaLix.UI
{
	/// <summary>
	/// Represents the shared glyph extension, which provides access to a shared glyph (embedded within this assembly).
	/// </summary>
	[MarkupExtensionReturnType(typeof(BitmapImage))]
	public class SharedGlyphExtension : MarkupExtension
	{
		#region Properties

		/// <summary>
		/// Gets or sets the path of the image to obtain e.g. FileStatus_Error.gif.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets an optional integer value which, if specified, will determine the size of the image.
		/// </summary>
		public int? Size { get; set; }

		#endregion

		/// <summary>
		/// Initializes a new instance of the SharedGlyphExtension class.
		/// </summary>
		public SharedGlyphExtension()
		{
		}

		/// <summary>
		/// Initializes a new instance of the SharedGlyphExtension class.
		/// </summary>
		/// <param name="name">The name of the shared glyph to use.</param>
		public SharedGlyphExtension(string name)
		{
			// The parameterless constructor leaves Name unset, and it is passed on unchecked.
			Name = name;
		}

		/// <summary>
		/// When overridden in a derived class, returns an object that is provided as the value of the target property for this markup extension.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// With Size set, Name is a file name, so Size 16 and "FileStatus_Error.gif" give
			// "Images/16/FileStatus_Error.gif". Without it, Name is a path under "Images/".
			if (Size.HasValue)
			{
				return GlyphHelper.GetSharedGlyph(Size.Value, Name);
			}
			else
			{
				return GlyphHelper.GetSharedGlyph(Name);
			}
		}
	}
}
