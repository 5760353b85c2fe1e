/*
 * Shortens a path for display with the Windows PathCompactPathEx call, using a buffer sized length
 * + 1 to receive the result.
 */
using System.Text;

namespace EvsaLix.UI.UserInput
{
    public static class PathDisplay
    {
        public static string ShortenPathForDisplay(string path, int length)
        {
            var sb = new StringBuilder(length + 1);
            NativeMethods.PathCompactPathEx(sb, path, length, 0);
            return sb.ToString();
        }
    }
}
