/*
 * Exposes a run's frames as a read-only list and a current frame, takes frames through
 * DispatchFrame, and reports a frame's position.
 */
namespace M2.Interfaces.ResultEngine {
	using System.Collections.Generic;
	using Fenreria.TreePattern.Interfaces;

	public interface IRunBuffer : ISupportServerChange {
		/// <summary>
		/// Gets the Frames parameter
		/// </summary>
		IReadOnlyList<IM2Frame> Frames { get; }
		
		IM2Frame CurrentFrame { get; }
		
		void DispatchFrame(IM2Frame frame);
		
		int GetFramePosition(IM2Frame frame);
	}
}
