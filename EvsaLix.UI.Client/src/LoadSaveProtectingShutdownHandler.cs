/*
 * Shutdown handler that vetoes shutdown while persistence work is running. ShouldCancelShutdown
 * asks the persistence factory for the Setup, Data and Playback file proxies, then the state
 * broadcaster; if any reports loading, saving or storing it returns true, otherwise false.
 * HandleShutdown does no work and returns an already completed task. Both dependencies are
 * required at construction.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.UI.Configuration;

namespace EvsaLix.UI
{
    public class LoadSaveProtectingShutdownHandler : IShutdownHandler
    {
        private readonly IStateBroadcaster _stateBroadcaster;
        private readonly IPersistenceFactory _persistenceFactory;

        public LoadSaveProtectingShutdownHandler(IStateBroadcaster stateBroadcaster, IPersistenceFactory persistenceFactory)
        {
            // Null arguments throw here, so the veto checks never meet a null dependency.
            _stateBroadcaster = stateBroadcaster ?? throw new ArgumentNullException(nameof(stateBroadcaster));
            _persistenceFactory = persistenceFactory ?? throw new ArgumentNullException(nameof(persistenceFactory));
        }

        public Task HandleShutdown(ShutdownNotification notification)
        {
            // Just needed, if no other Task is in programm.
            return Task.Delay(0);
        }

        public Task<bool> ShouldCancelShutdown(ShutdownNotification request)
        {
            // Proxies are checked in order Setup, Data, Playback; the first busy one
            // vetoes, and a missing proxy counts as idle.
            if(IsFileProxyLoadingOrSaving(_persistenceFactory.GetFileProxy(PersistenceType.Setup)))
            {
                return Task.FromResult(true);
            }

            if (IsFileProxyLoadingOrSaving(_persistenceFactory.GetFileProxy(PersistenceType.Data)))
            {
                return Task.FromResult(true);
            }
            if(IsFileProxyLoadingOrSaving(_persistenceFactory.GetFileProxy(PersistenceType.Playback)))
            {
                return Task.FromResult(true);
            }


            // Checked last, only after all three file proxies report idle.
            if (_stateBroadcaster.IsLoading || _stateBroadcaster.IsStoring) // operation is in progress
            {
                return Task.FromResult(true);
            }

            return Task.FromResult(false); // no operation in program
        }

        /// <summary>
        /// With a null proxy the null-conditional gives a null bool?, and null == true is false, so
        /// both checks fall through to false.
        /// </summary>
        private static bool IsFileProxyLoadingOrSaving(IFileProxy proxy)
        {
            if(proxy?.IsLoading == true)
            {
                return true;
            }
            if(proxy?.IsSaving == true)
            {
                return true;
            }
            return false;
        }
    }
}
