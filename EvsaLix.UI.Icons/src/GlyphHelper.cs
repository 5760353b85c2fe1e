using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using EvsaLix.UI.Icons;
using EvsaLix.UI.Views;

namespace EvsaLix.UI
{
	/// <summary>
	/// Provides access to glyphs (iconography) - either embedded within an assembly, or within a shared directory.
	/// </summary>
	public static class GlyphHelper
	{
		#region Image Methods

		/// <summary>
		/// Gets a local glyph embedded within the calling assembly, returning the bitmap image, or null if not found.
		/// </summary>
		/// <param name="path">The path specification.</param>
		/// <returns>The bitmap image, or null if not found.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BitmapImage GetLocalGlyph(string path)
		{
			// NoInlining keeps this method as its own stack frame, so GetCallingAssembly reports
			// the assembly of the code that called it rather than that code's caller.
			Assembly assembly = Assembly.GetCallingAssembly();

			return GetGlyph(assembly, path);
		}

		/// <summary>
		/// Gets a local glyph embedded within the calling assembly, returning the bitmap image, or null if not found.
		/// </summary>
		/// <param name="size">The precise size to be found e.g. 16, 24, 32. Each glyph may have different sizes available (in different capacities).</param>
		/// <param name="name">The file name of the glyph, combined with the parent paths.</param>
		/// <returns>The bitmap image, or null if not found.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BitmapImage GetLocalGlyph(int size, string name)
		{
			// Size is formatted as given, with no range check, so 16 and "Save.png" give
			// "Images/16/Save.png".
			string path = string.Format("Images/{0}/{1}", size, name);

			Assembly assembly = Assembly.GetCallingAssembly();

			return GetGlyph(assembly, path);
		}

		/// <summary>
		/// Gets a globally shared glyph embedded within this assembly, using relative path, returning the bitmap image, or null if not found.
		/// </summary>
		/// <param name="path">The path specification.</param>
		/// <returns>The bitmap image, or null if not found.</returns>
		public static BitmapImage GetSharedGlyph(string path)
		{
			// This always resolves against this library, whichever assembly is calling.
			Assembly assembly = Assembly.GetExecutingAssembly();

			// The "Images/" prefix makes a path such as "16/Save.png" resolve to the same resource
			// as the sized overload with 16 and "Save.png".
			return GetGlyph(assembly, "Images/" + path);
		}

		/// <summary>
		/// Gets a globally shared glyph embedded within this assembly, using relative path, returning the bitmap image, or null if not found.
		/// </summary>
		/// <param name="size">The precise size to be found e.g. 16, 24, 32. Each glyph may have different sizes available (in different capacities).</param>
		/// <param name="name">The file name of the glyph, combined with the parent paths.</param>
		/// <returns>The bitmap image, or null if not found.</returns>
		public static BitmapImage GetSharedGlyph(int size, string name)
		{
			string path = string.Format("Images/{0}/{1}", size, name);

			Assembly assembly = Assembly.GetExecutingAssembly();

			return GetGlyph(assembly, path);
		}

		/// <summary>
		/// Gets a globally shared vector glyph via a XAML Style found in the application resources, returning the control.
		/// </summary>
		/// <param name="key">The style key used for the vector glyph.</param>
		/// <returns>The shared vector glyph.</returns>
		public static MultiTemplateControl GetVector(object key)
		{
			MultiTemplateControl control = new MultiTemplateControl();

			// With no running application, or a key that is missing or not a Style, an unstyled
			// control is returned rather than null.
			if (System.Windows.Application.Current?.TryFindResource(key) is System.Windows.Style style)
			{
				control.Style = style;
			}

			return control;
		}

		/// <summary>
		/// Gets a shared glyph within the specified assembly, using relative path, returning the bitmap image, or null if not found.
		/// </summary>
		/// <param name="assembly">The parent assembly of the path.</param>
		/// <param name="path">The path specification.</param>
		/// <returns>The bitmap image, or null if not found.</returns>
		private static BitmapImage? GetGlyph(Assembly? assembly, string path)
		{
			if (!System.UriParser.IsKnownScheme("pack"))
			{
				// The pack:// scheme is not registered yet, so no resource can be resolved.
				return null;
			}

			Uri uri = assembly.GetResourceUri(path);

			// Any failure to load the image, not only a missing resource, is reported as null to
			// keep the "null if not found" contract.
			try
			{
				return new BitmapImage(uri);
			}
			catch
			{
				return null;
			}
		}

		#endregion
	}
}
