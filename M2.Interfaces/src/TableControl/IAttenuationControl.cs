/*
 * Attenuation control: settable attenuation, home, increase, decrease and stop commands, a status
 * enum, and change support for remote callers.
 */
using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public enum AttenuationControlStatus
	{
		Stopping,
		Increasing,
		Decreasing,
		Postition,
		Ready,
		Error
	}

	public interface IAttenuationControl : ISupportServerChange, ICallbackCopyable
	{
		double Attenuation { get; set; }
		void GoToHome();
		bool Increase();
		bool Decrease();
		bool Stop();
		AttenuationControlStatus Status { get; }
	}
}
