/*
 * Named Sequence instances for translation and display, built from 1000 and 2000.
 */
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	public static class ResultValueHandlingSequences
	{
		public static readonly Sequence Translation = new Sequence(1000);

		public static readonly Sequence Display = new Sequence(2000);
	}
}
