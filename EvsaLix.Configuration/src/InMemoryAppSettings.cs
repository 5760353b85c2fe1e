/*
 * Holds persisted settings only in memory: PersistContainer keeps a top-level copy, nested
 * dictionaries still shared, and GetPersistedContainer returns it, or null before any persist.
 */
namespace EvsaLix.Configuration
{
    using System.Collections.Generic;

    /// <inheritdoc />
    public class InMemoryAppSettings : AppSettings
    {
        private Dictionary<string, object> _lastContainer;

        /// <inheritdoc />
        protected override Dictionary<string, object> GetPersistedContainer()
        {
            return _lastContainer;
        }

        /// <inheritdoc />
        protected override void PersistContainer(Dictionary<string, object> container)
        {
            _lastContainer = new Dictionary<string, object>(container);
        }
    }
}
