/*
 * Lazily drains a ConcurrentQueue, removing and yielding items until TryDequeue fails; even the
 * null check waits for enumeration.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace System.Collections.Concurrent
{
   public static class ConcurrentQueueExtensions
   {
      public static IEnumerable<T> DequeueExisting<T>(this ConcurrentQueue<T> queue)
      {
         if (queue == null)
            throw new ArgumentNullException(nameof(queue));

         while (queue.TryDequeue(out var item))
            yield return item;
      }
   }
}
