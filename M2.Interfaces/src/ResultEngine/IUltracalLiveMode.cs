/*
 * Live-mode Ultracal contract: a two-state status enum, a control interface that exposes whether
 * Ultracal is allowed and running and toggles it, and a one-way change interface for both flags.
 */
using System.Runtime.Remoting.Messaging;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces;
using Fenreria.Interfaces.DataSource;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
	public enum UltracalLiveModeStatus
	{
		IDLE,
		IN_PROCESS,
	}

	public interface IUltracalLiveMode : ISupportServerChange
	{
		bool UltracalAllowed { get; }
		bool Ultracaling { get; }
		
		void ToggleLiveModeUltracal();
	}

	public interface IUltracalLiveModeChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void UltracalAllowedChange(object sender);
		[OneWay]
		void LiveUltracalInProcessChange(object sender);
	}
}
