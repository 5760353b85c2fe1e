/*
 * Runs attenuation through a supplied attenuation control, cancellable by a TaskCanceler, and
 * exposes a status and a separate call to accept analysis.
 */
namespace M2.Interfaces.ResultEngine {
	using Fenreria.Interfaces;
	using Fenreria.TreePattern.Interfaces;
	using M2.Interfaces.TableControl;

	public interface IManageAttenuation : ISupportServerChange {
		AttenuationManagerStatus Status { get; }
		
		void Attenuate(IAttenuationControl attenuationControl, TaskCanceler cancellationToken);
		
		void AcceptAnalysis();
	}
}
