namespace M2.Interfaces.ResultEngine
{
    /// <summary>
    /// An M2 Run calls a playback configurator to configure any stuff that
    /// lives outside of it but needs to be configured for a run, e.g.
    /// AreaThreshold in the Frame Analyzer, and M2_MAX_DATA_LENGTH in the frame-buffer.
    /// </summary>
    public interface IFrameBufferPlaybackConfigurator
    {
        /// <summary>
        /// PreRun is called before a run, and PostRun after it.
        /// </summary>
        void PreRun();
        void PostRun ();
    }
}
