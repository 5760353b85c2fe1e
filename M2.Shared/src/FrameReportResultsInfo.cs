/*
 * Pairs a frame ID with the list of report results for that frame; both are fixed after
 * construction by private setters.
 */
using System.Collections.Generic;
using Fenreria.Shared;

namespace M2.Shared
{
	public class FrameReportResultsInfo
	{
		public int FrameID { get; private set; }
		public IList<ReportResultsInfo> FrameResults { get; private set; }

		public FrameReportResultsInfo(int frameID, IList<ReportResultsInfo> frameResults)
		{
			FrameID = frameID;
			FrameResults = frameResults;
		}

	}
}
