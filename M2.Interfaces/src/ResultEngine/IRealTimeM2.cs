/*
 * Real-time switch with read-only enabled and available flags, toggled through Enable and Disable.
 */
namespace M2.Interfaces.ResultEngine {
	using Fenreria.TreePattern.Interfaces;

	public interface IRealTimeM2 : ISupportServerChange {
		bool IsEnabled { get; }
		
		bool IsAvailable { get; }
		
		void Disable();
		
		void Enable();
	}
}
