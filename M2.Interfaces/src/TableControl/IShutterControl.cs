using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public enum ShutterStatus
	{
		Ready,
		Closing,
		Opening,
		Error,
		Failed,
		Closed,
		Uninitialized,
		Unknown,
		// ShutterControl counts a hardware step's Ok as Ready. Kept last: members after it would be
		// numbered on from Ready and share the values of Closing, Opening, ...
		Ok = Ready
	}

	/// <summary>
	/// Both shutter calls take a TaskCanceler so that a wait can be cancelled. IsShutterClosed
	/// reports the resulting state.
	/// </summary>
	public interface IShutterControl : ISupportServerChange, ICallbackCopyable
	{
		bool IsShutterClosed { get; }
		ShutterStatus Status { get; }
		void CloseShutter(TaskCanceler taskCanceler);
		void OpenShutter(TaskCanceler taskCanceler);
	}
}
