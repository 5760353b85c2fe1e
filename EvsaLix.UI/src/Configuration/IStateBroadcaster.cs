using EvsaLix.Configuration;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Configuration
{
	/// <summary>
	/// Thread-safe interface for broadcasting load and store events throughout the program.
	/// </summary>
	public interface IStateBroadcaster
	{
		/// <summary>
		/// Gets a stream representing requests for major state changes. This stream is synchronized on
		/// the main UI thread.
		/// </summary>
		IObservable<StateLoadRequest> LoadRequest { get; }

		/// <summary>
		/// Each Is flag pairs with a Change stream that reports it.
		/// </summary>
		IObservable<bool> StoringChange { get; }

		bool IsStoring { get; }

		IObservable<bool> LoadingChange { get; }

		bool IsLoading { get; }

		/// <summary>
		/// The requesting key names which part of the state is meant, much like the keys GetState
		/// accepts.
		/// </summary>
		void LoadState(IPersistentStateDictionary state, string requestingKey = null);

		/// <summary>
		/// Gets the total state stored since the last call to <see cref="StoreState(IPersistentStateDictionary, string)" />. The <paramref name="requestingKey" /> parameter indicates
		/// the type of state. Possible values are "All", "Setup", "Data", "Playback", or <see langword="null"/>.
		/// </summary>
		/// <returns>A nullable <see cref="IPersistentStateDictionary"/>. If null, data has not been stored.</returns>
		IPersistentStateDictionary GetState(string requestingKey = "All");

		IObservable<StateStoreNotification> LoadStateForKey(string key);

		/// <summary>
		/// The returned handle marks a load in progress until it is disposed; NewStoringContext
		/// does the same for storing.
		/// </summary>
		IDisposable NewLoadingContext();

		IDisposable NewStoringContext();

		/// <summary>
		/// Creates a load request for the state; LoadRequest delivers such requests on the UI
		/// thread.
		/// </summary>
		StateLoadRequest RequestLoad(IPersistentStateDictionary state);

		void StoreState(IPersistentStateDictionary state, string requestingKey = null);

		IObservable<StateStoreNotification> StoreStateForKey(string key);
	}
}
