namespace M2.Interfaces.BeamAnalyzer
{
    /// <summary>
    /// State of an M2 frame. NOT_SET is 0, the default.
    /// </summary>
    public enum M2FrameState
    {
        NOT_SET,
    }
}
