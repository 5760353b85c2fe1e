using EvsaLix.Extensions;
using System.Globalization;
using Drawing=System.Drawing;

namespace EvsaLix.UI
{
    /// <summary>
    /// This class is intended to return the proper font for the current Culture
    /// The font will be used for WidthAndHeight in Polar and Rectangular Overlay grapics classes
    /// Currently Japanese and Chinese are supported. Some Chinese characters appear mis-alinged 
    /// in the Segoe UI font that we normally use.
    /// For Japanese we use Meiryo for Japanese fonts.
    /// We will use other fonts if other languages are required.
    /// </summary>
    public static class FontLocalizer
    {
        /// <summary>
        /// Font family names must match installed fonts. If a family is missing, System.Drawing
        /// substitutes a default font.
        /// </summary>
        private const string JAPANESE_FONT_FAMILY = "Meiryo";
        private const string CHINESE_FONT_FAMILY = "Microsoft YaHei";
        private const string JAPANSE_CULTURE_PREFIX = "ja";
        private const string CHINESE_CULTURE_PREFIX = "zh";

        /// <summary>
        /// Method to return the proper font for the current cutlure
        /// </summary>
        /// <param name="font">Original font. This value will be returned if the current culture is not recognized</param>
        /// <returns>Proper font for current culture. Returns original font if the current culture is not recognized</returns>
        public static Drawing.Font GetLocalizedFont(Drawing.Font font)
        {
            // Matches every Japanese culture, for example ja-JP. Any other culture keeps the
            // caller's font.
            if (CultureInfo.CurrentUICulture.Name.CaseInsensitiveStartsWith(JAPANSE_CULTURE_PREFIX))
            {
                // Size, style and unit are copied, so only the family changes. The caller owns the
                // new Font and must dispose it.
                return new Drawing.Font(JAPANESE_FONT_FAMILY, font.Size, font.Style, font.Unit);
            }
            // Covers every Chinese variant (zh-CN, zh-TW, zh-Hans and others) with the same
            // family.
            if (CultureInfo.CurrentUICulture.Name.CaseInsensitiveStartsWith(CHINESE_CULTURE_PREFIX))
            {
                return new Drawing.Font(CHINESE_FONT_FAMILY, font.Size, font.Style, font.Unit);
            }
            return font;
        }
    }
}
