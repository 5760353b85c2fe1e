using System;
using System.Threading.Tasks;
using EvsaLix.Profiling;

namespace EvsaLix.Configuration {
    public static class PersisterExtensions {
        /// <summary>
        ///     Persists the state of the frame.
        /// </summary>
        /// <param name="persister">The persister.</param>
        /// <param name="frameNumber">The frame number.</param>
        /// <param name="state">The state.</param>
        /// <returns>A <see cref="Task" /> representing the operation.</returns>
        public static Task PersistFrame(
            this IStatePersister persister,
            FrameNumber frameNumber,
            IPersistentStateDictionary state)
        {
            // Each frame is stored as one child node under FrameRoot, named by
            // frameNumber.ToString(). PersistFrame and GetFrame must build the same path.
            if (frameNumber == null)
            {
                throw new ArgumentNullException(nameof(frameNumber));
            }

            // An empty frame number is rejected for both writing and reading.
            if (frameNumber.IsEmpty)
            {
                throw new ArgumentException("The frame number cannot be empty", nameof(frameNumber));
            }

            return persister.PersistState(
                ReservedPersisterPaths.FrameRoot.Combine(frameNumber.ToString()),
                state);
        }

        /// <summary>
        ///     Reads the state of a frame.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="frameNumber">The frame number.</param>
        public static Task<IPersistentStateDictionary> GetFrame(
            IPersistedStateReader reader,
            FrameNumber frameNumber)
        {
            if (frameNumber == null)
            {
                throw new ArgumentNullException(nameof(frameNumber));
            }

            if (frameNumber.IsEmpty)
            {
                throw new ArgumentException("The frame number cannot be empty", nameof(frameNumber));
            }

            // Same path construction as PersistFrame, so a frame reads back from where it was
            // written.
            return reader.ReadState(ReservedPersisterPaths.FrameRoot.Combine(frameNumber.ToString()));
        }
    }
}
