namespace M2.Interfaces.ResultEngine {
	using Fenreria.Interfaces;
	using Fenreria.TreePattern.Interfaces;

	/// <summary>
	/// Can acquire frames and send them to the FrameProcessor.
	/// </summary>
	public interface IM2FrameCapture : ISupportServerChange {

		bool CaptureCandidateFrame(TaskCanceler cancellationToken);
		
		/// <summary>
		/// The flag chooses whether stopping also closes the shutter.
		/// </summary>
		void Stop(bool closeShutter);
		
		/// <summary>
		/// The flag chooses whether running also opens the shutter.
		/// </summary>
		void Run(bool openShutter); 

		M2FrameCaptureStatuses Status { get; } 

		IFrame FrameCandidate { get; }
	}
}
