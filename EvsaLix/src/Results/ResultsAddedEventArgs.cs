namespace EvsaLix.Results
{
    /// <summary>
    /// Event args carrying the results added to a listing.
    /// </summary>
    public class ResultsAddedEventArgs : AsyncEventArgs
    {
        public ResultsAddedEventArgs(IReadOnlyList<ResultDefinition> results)
        {
            Results = results;
        }

        /// <summary>
        /// Gets the added results.
        /// </summary>
        public IReadOnlyList<ResultDefinition> Results { get; }
    }
}
