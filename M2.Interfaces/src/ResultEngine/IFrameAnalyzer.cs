/*
 * Frame analyzer that receives and computes frames and is started and stopped by explicit calls;
 * it reports a FrameStatus and a percent saturation, and it is persistent and supports change
 * notifications.
 */
using EvsaLix.Configuration;
using Fenreria.Interfaces.DataSource;
using Fenreria.TreePattern.Interfaces;


namespace M2.Interfaces.ResultEngine
{
	public interface IFrameAnalyzer : IFrameComputer, IReceiveFrames, IServerChange, IUniqueKey, ISupportServerChange, IPersistent
	{
        void Start();
        void Stop();
        FrameStatus Status { get; }
        bool IgnoreBoundaries { get; set; }
        double PercentSaturation { get; }
    }
}
