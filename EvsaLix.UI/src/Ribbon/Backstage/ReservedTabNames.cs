/*
 * Tab names held back for built-in backstage tabs. As constants, the strings are copied into each
 * calling assembly when it compiles, so changing one needs those callers rebuilt.
 */
namespace EvsaLix.UI.Ribbon.Backstage;

public static class ReservedTabNames
{
	#region Constants
	public const string RECENT = "Recent";
	public const string RECENT_DATA_FILES = "RecentDataFiles";
	public const string RECENT_SETUP_FILES = "RecentSetupFiles";
	public const string OPTIONS = "Options";
	public const string ABOUT = "About";
	public const string DIAGNOSTICS = "Diagnostics";
	#endregion
}
