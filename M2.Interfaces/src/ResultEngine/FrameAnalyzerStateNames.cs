/*
 * Names the single frame analyzer state, which goes with IFrameAnalyzer.IgnoreBoundaries.
 */
namespace M2.Interfaces.ResultEngine
{
	public enum FrameAnalyzerStateNames
	{
        IGNORE_BOUNDRIES
	}
}
