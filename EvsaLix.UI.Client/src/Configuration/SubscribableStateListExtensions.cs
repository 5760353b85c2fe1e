using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration
{
    public static class SubscribableStateListExtensions
    {
        /// <summary>
        /// Subscribes the setting settingKey under path, as ISubscribableState.Subscribe does for a
        /// key of this state. Disposing the result ends the subscription and the path's state.
        /// </summary>
        public static IDisposable Subscribe<T>(this ISubscribableState state, SettingPath path, string settingKey,
            Func<T> valueGetter, Action<T> valueSetter, T defaultValue)
        {
            var pathState = state.Subscribe(path);
            return new CompositeDisposable(pathState.Subscribe(settingKey, valueGetter, valueSetter, defaultValue), pathState);
        }

        /// <summary>
        /// Gives each item of the list its own state under path/&lt;item key&gt; and lets
        /// subscribeItem attach the item's settings to it. Items added to or removed from an
        /// observable list later get or lose their state as they come and go. Disposing the
        /// result ends every item's subscriptions.
        /// </summary>
        public static IDisposable SubscribeList<T>(this ISubscribableState state, SettingPath path, IReadOnlyList<T> items,
            Func<T, string> keySelector, Action<T, ISubscribableState> subscribeItem)
        {
            var listState = state.Subscribe(path);
            var itemStates = new Dictionary<T, ISubscribableState>();

            void Add(T item)
            {
                if (item == null || itemStates.ContainsKey(item))
                {
                    return;
                }

                var itemState = listState.Subscribe(SettingPath.Create(keySelector(item)));
                itemStates.Add(item, itemState);
                subscribeItem(item, itemState);
            }

            void Remove(T item)
            {
                if (item != null && itemStates.TryGetValue(item, out var itemState))
                {
                    itemStates.Remove(item);
                    itemState.Dispose();
                }
            }

            items.ToList().ForEach(Add);

            var subscription = new CompositeDisposable();
            if (items is INotifyCollectionChanged observableItems)
            {
                NotifyCollectionChangedEventHandler handler = (_, e) =>
                {
                    if (e.Action == NotifyCollectionChangedAction.Reset)
                    {
                        itemStates.Keys.Except(items).ToList().ForEach(Remove);
                        items.ToList().ForEach(Add);
                        return;
                    }

                    e.OldItems?.OfType<T>().ToList().ForEach(Remove);
                    e.NewItems?.OfType<T>().ToList().ForEach(Add);
                };
                observableItems.CollectionChanged += handler;
                subscription.Add(Disposable.Create(() => observableItems.CollectionChanged -= handler));
            }

            subscription.Add(Disposable.Create(() => itemStates.Keys.ToList().ForEach(Remove)));
            subscription.Add(listState);
            return subscription;
        }
    }
}
