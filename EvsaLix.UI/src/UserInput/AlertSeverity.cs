/*
 * The three alert levels, from information through warning to error.
 */
namespace EvsaLix.UI.UserInput
{
	public enum AlertSeverity
	{
		Information,
		Warning,
		Error
	}
}
