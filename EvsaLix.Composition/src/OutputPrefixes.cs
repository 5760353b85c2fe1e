namespace EvsaLix.Composition
{
    /// <summary>
    /// Prefixes of the lines a process writes for the process that started it.
    /// </summary>
    public static class OutputPrefixes
    {
        public const string DebugAttach = "[debug-attach]";
    }
}
