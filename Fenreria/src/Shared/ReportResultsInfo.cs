namespace Fenreria.Shared
{
    /// <summary>
    /// The report results of one frame.
    /// </summary>
    public class ReportResultsInfo
    {
    }
}
