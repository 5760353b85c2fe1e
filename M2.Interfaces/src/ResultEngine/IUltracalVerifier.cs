/*
 * Ultracal verification contract: the verifier consumes and computes frames, reports one of the
 * listed stages through Status and a standard deviation, and is started by VerifyUltracal with a
 * shutter control and a canceler.
 */
using M2.Interfaces.TableControl;
using Fenreria.Interfaces;
using Fenreria.Interfaces.DataSource;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
	public enum UltracalVerificationStatus
	{
		Idle,
		WaitingForBlock,
		WaitingForUnblock,
		Validating,
		Ultracaling
	}

	public interface IUltracalVerifier : ISupportServerChange, IFrameComputer, IReceiveFrames, IServerChange, IUniqueKey
	{
		void VerifyUltracal(IShutterControl shutterControl, TaskCanceler cancellationToken, bool force = false);
		void SkipBeamBlock();
		UltracalVerificationStatus Status { get; }
		double StandardDeviation { get; }
	}
}
