using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace System.Collections.Generic
{
   public static class ListExtensions
   {

      /// <summary>
      /// An extension method that checks whether a list is null or contains no items.
      /// </summary>
      /// <typeparam name="T">The list type parameter.</typeparam>
      /// <param name="list">Any generic collection.</param>
      /// <returns>Returns true if the list is null or empty.</returns>
      public static bool IsNullOrEmpty<T>(this IList<T> list)
      {
         // The cast to object forces a reference comparison, so an overloaded == operator on the
         // list type is bypassed.
         return ((list == (object)null) || (list.Count == 0));
      }

      /// <summary>
      /// An extension method that checks whether a read-only list is null or contains no items.
      /// </summary>
      /// <typeparam name="T">The list type parameter.</typeparam>
      /// <param name="list">Any generic collection.</param>
      /// <returns>Returns true if the list is null or empty.</returns>
      public static bool IsNullOrEmpty<T>(this IReadOnlyList<T> list)
      {
         // Same null-or-empty test, for a read-only list.
         return ((list == (object)null) || (list.Count == 0));
      }

      /// <summary>
      /// An extension method that allows a developer to access the collection item count without explicitly having to state they are observing changes on a non-observableCollection.
      /// </summary>
      /// <typeparam name="T">Any type.</typeparam>
      /// <param name="list">Any generic collection.</param>
      /// <returns>Returns IObservable of int.</returns>
      public static IObservable<int> ObserveReadOnlyCount<T>(this IReadOnlyList<T> list)
      {
         // Emits Count after each change notification, with no initial value, the same as
         // ObserveCount.
         return Observable.Create<int>(observer =>
         {
            var notifyCollectionChanged = list as INotifyCollectionChanged;
            var change = new Subject<int>();
            IDisposable disposable = Disposable.Empty;
            if (notifyCollectionChanged != null)
            {
               notifyCollectionChanged.CollectionChanged += Handler;
               disposable = Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= Handler);
            }

            // The observer receives the Count of the captured list, not the count the subject
            // carried.
            return new CompositeDisposable(change
               .Do(_ => observer.OnNext(list.Count))
               .Subscribe(), disposable);

            void Handler(object o, NotifyCollectionChangedEventArgs args)
            {
               // The Count is taken from the sender only when it is an IList<T>; any other sender
               // is ignored.
               if (o is IList<T> list)
                  change.OnNext(list.Count);
            }
         });
      }

      /// <summary>
      /// An extension method that allows you to remove items from any collection that implements IList that satisfy the supplied predicate.
      /// </summary>
      /// <typeparam name="T">Any type.</typeparam>
      /// <param name="list">Any generic collection.</param>
      /// <param name="predicate">A method that allows you to match items by predicate.</param>
      public static void RemoveAll<T>(this IList<T> list, Func<T, bool> predicate)
      {
         if (list == null)
            throw new ArgumentNullException(nameof(list));
         if (predicate == null)
            throw new ArgumentNullException(nameof(predicate));

         // Matches are copied to a list first because removing items while enumerating would
         // invalidate the enumerator.
         var items = list.Where(predicate).ToList();
         // Remove deletes the first equal element. With duplicates, each matching copy is removed
         // once, so all of them are removed.
         foreach (var item in items)
            list.Remove(item);
      }
   }
}
