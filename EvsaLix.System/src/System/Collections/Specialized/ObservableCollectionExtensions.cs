/*
 * Turns the INotifyCollectionChanged events of a list into Rx observables of its count, added,
 * replaced, removed and reset items. It also runs add and remove callbacks over a list's items for
 * as long as a returned disposable lives. Each observable hooks one handler per subscription and
 * returns a CompositeDisposable that unhooks it. A list without INotifyCollectionChanged gives an
 * observable that never emits. ForEveryItem and ForEveryReadOnlyItem call onAdd on the existing
 * items at once and keep a snapshot to answer Reset.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace System.Collections.Specialized
{
   public static class ObservableCollectionExtensions
   {
      /// <summary>
      /// Emits only after a change event, never on subscribe, so there is no initial value. Events
      /// whose sender is not an IList&lt;T&gt; are dropped. The Do step ignores the pushed value
      /// and reads Count from the captured list: adding one item to three emits 4.
      /// </summary>
      public static IObservable<int> ObserveCount<T>(this IList<T> list)
      {
         return Observable.Create<int>(observer =>
         {
            INotifyCollectionChanged notifyCollectionChanged = list as INotifyCollectionChanged;

            // The Subject is created per subscription; disposing the result ends its inner
            // subscription and removes the handler.
            var change = new Subject<int>();
            IDisposable disposable = Disposable.Empty;
            if (notifyCollectionChanged != null)
            {
               NotifyCollectionChangedEventHandler handler = (o, args) =>
               {
                  if (o is IList<T> list)
                     change.OnNext(list.Count);
               };
               notifyCollectionChanged.CollectionChanged += handler;
               disposable = Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= handler);
            }

            return new CompositeDisposable(change.Do(_ => observer.OnNext(list.Count))
                                                 .Subscribe(), disposable);
         });
      }

      /// <summary>
      /// Emits each T in the NewItems of Add events, in order, and drops entries of other types
      /// through OfType. Replace and Reset events are ignored here.
      /// </summary>
      public static IObservable<T> ObserveAdded<T>(this IList<T> list)
      {
         return Observable.Create<T>(observer =>
         {
            var compositeDisposable = new CompositeDisposable();

            var notifyCollectionChanged = list as INotifyCollectionChanged;
            if (notifyCollectionChanged != null)
            {
               NotifyCollectionChangedEventHandler handler = (o, args) =>
               {
                  if (args.Action is not NotifyCollectionChangedAction.Add)
                     return;

                  foreach (var added in args.NewItems.OfType<T>())
                     observer.OnNext(added);
               };

               notifyCollectionChanged.CollectionChanged += handler;
               compositeDisposable.Add(Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= handler));
            }

            return compositeDisposable;
         });
      }

      /// <summary>
      /// Pairs OldItems with NewItems by position through Zip, so if OfType leaves the two
      /// sequences at different lengths, the surplus items are not emitted. Replacing one index
      /// gives one (old, new) tuple.
      /// </summary>
      public static IObservable<(T oldItem, T newItem)> ObserveReplaced<T>(this IList<T> list)
      {
         return Observable.Create<(T oldItem, T newItem)>(observer =>
         {
            var compositeDisposable = new CompositeDisposable();

            var notifyCollectionChanged = list as INotifyCollectionChanged;
            if (notifyCollectionChanged != null)
            {
               NotifyCollectionChangedEventHandler handler = (o, args) =>
               {
                  if (args.Action is not NotifyCollectionChangedAction.Replace)
                     return;

                  var oldItems = args.OldItems.OfType<T>();
                  var newItems = args.NewItems.OfType<T>();

                  foreach (var tuple in oldItems.Zip(newItems, (oldItem, newItem) => (oldItem, newItem)))
                     observer.OnNext(tuple);
               };

               notifyCollectionChanged.CollectionChanged += handler;
               compositeDisposable.Add(Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= handler));
            }

            return compositeDisposable;
         });
      }

      /// <summary>
      /// Reacts only to Remove events; a Reset carries no OldItems, so it emits nothing here.
      /// </summary>
      public static IObservable<T> ObserveRemoved<T>(this IList<T> list)
      {
         return Observable.Create<T>(observer =>
         {
            var compositeDisposable = new CompositeDisposable();

            var notifyCollectionChanged = list as INotifyCollectionChanged;
            if (notifyCollectionChanged != null)
            {
               NotifyCollectionChangedEventHandler handler = (o, args) =>
               {
                  if (args.Action is not NotifyCollectionChangedAction.Remove)
                     return;

                  foreach (var removed in args.OldItems.OfType<T>())
                     observer.OnNext(removed);
               };

               notifyCollectionChanged.CollectionChanged += handler;
               compositeDisposable.Add(Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= handler));
            }

            return compositeDisposable;
         });
      }

      /// <summary>
      /// Carries no item data, so the list itself must be read to learn what remains after a Reset.
      /// </summary>
      public static IObservable<Unit> ObserveReset<T>(this IList<T> list)
      {
         return Observable.Create<Unit>(observer =>
         {
            var compositeDisposable = new CompositeDisposable();

            var notifyCollectionChanged = list as INotifyCollectionChanged;
            if (notifyCollectionChanged != null)
            {
               NotifyCollectionChangedEventHandler handler = (o, args) =>
               {
                  if (args.Action is not NotifyCollectionChangedAction.Reset)
                     return;

                  observer.OnNext(Unit.Default);
               };

               notifyCollectionChanged.CollectionChanged += handler;
               compositeDisposable.Add(Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= handler));
            }

            return compositeDisposable;
         });
      }

      /// <summary>
      /// Null callbacks become no-ops. Disposing the result unhooks the handler first, then calls
      /// onRemove on each item the list holds at that moment. Without change notification, only the
      /// initial onAdd pass and the dispose pass happen.
      /// </summary>
      public static IDisposable ForEveryReadOnlyItem<T>(this IReadOnlyList<T> list, Action<T> onAdd, Action<T> onRemove)
      {
         if (onAdd is null)
            onAdd = obj => { };
         if (onRemove is null)
            onRemove = obj => { };

         // The initial pass and the snapshot run before the handler is hooked, so changes made
         // during them reach no callback.
         list.ForEach(onAdd);
         var tracked = list.ToList();

         var compositeDisposable = new CompositeDisposable();

         if (list is INotifyCollectionChanged notifyCollectionChanged)
         {
            NotifyCollectionChangedEventHandler handler = (o, args) =>
            {
               switch (args.Action)
               {
                  case NotifyCollectionChangedAction.Add:
                     // The foreach casts each entry to T, so an entry of another type throws
                     // InvalidCastException, unlike the OfType filtering in the observers.
                     foreach (T newItem in args.NewItems)
                        onAdd(newItem);
                     break;

                  case NotifyCollectionChangedAction.Remove:
                     foreach (T oldItem in args.OldItems)
                        onRemove(oldItem);
                     break;

                  case NotifyCollectionChangedAction.Replace:
                     foreach (T oldItem in args.OldItems)
                        onRemove(oldItem);
                     foreach (T newItem in args.NewItems)
                        onAdd(newItem);
                     break;

                  // Reset args carry no removed items, so onRemove runs over the items held before
                  // the Reset, and onAdd runs over the list's current contents.
                  case NotifyCollectionChangedAction.Reset:
                     // If the sender is not an IList<T>, the Reset reaches no callback, but the
                     // snapshot below is still refreshed.
                     if (o is IList<T> resetList)
                     {
                        tracked.ForEach(onRemove);
                        resetList.ForEach(onAdd);
                     }
                     break;
               }
               // Refreshed after every event, not only after Reset, so a later Reset removes
               // exactly what the list held just before it. After C is added to [A, B], Clear
               // calls onRemove for A, B and C. Move events reach no callback but still refresh
               // the snapshot.
               tracked = list.ToList();
            };

            notifyCollectionChanged.CollectionChanged += handler;
            compositeDisposable.Add(Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= handler));
         }

         compositeDisposable.Add(Disposable.Create(() => list.ForEach(onRemove)));
         return compositeDisposable;
      }

      /// <summary>
      /// Behaves like ForEveryReadOnlyItem, including the snapshot for Reset and the
      /// unhook-then-onRemove order on dispose.
      /// </summary>
      public static IDisposable ForEveryItem<TItem>(this IList<TItem> list, Action<TItem> onAdd, Action<TItem> onRemove)
      {
         if (onAdd is null)
            onAdd = obj => { };
         if (onRemove is null)
            onRemove = obj => { };

         list.ForEach(onAdd);
         var tracked = list.ToList();

         var compositeDisposable = new CompositeDisposable();

         if (list is INotifyCollectionChanged notifyCollectionChanged)
         {
            NotifyCollectionChangedEventHandler handler = (o, args) =>
            {
               switch (args.Action)
               {
                  case NotifyCollectionChangedAction.Add:
                     foreach (TItem newItem in args.NewItems)
                        onAdd(newItem);
                     break;

                  case NotifyCollectionChangedAction.Remove:
                     foreach (TItem oldItem in args.OldItems)
                        onRemove(oldItem);
                     break;

                  case NotifyCollectionChangedAction.Replace:
                     foreach (TItem oldItem in args.OldItems)
                        onRemove(oldItem);
                     foreach (TItem newItem in args.NewItems)
                        onAdd(newItem);
                     break;

                  case NotifyCollectionChangedAction.Reset:
                     if (o is IList<TItem> resetList)
                     {
                        tracked.ForEach(onRemove);
                        resetList.ForEach(onAdd);
                     }
                     break;
               }
               tracked = list.ToList();
            };

            notifyCollectionChanged.CollectionChanged += handler;
            compositeDisposable.Add(Disposable.Create(() => notifyCollectionChanged.CollectionChanged -= handler));
         }

         compositeDisposable.Add(Disposable.Create(() => list.ForEach(onRemove)));
         return compositeDisposable;
      }
   }
}
