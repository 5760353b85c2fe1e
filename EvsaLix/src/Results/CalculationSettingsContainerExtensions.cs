/*
 * Turns a setting of a container into an observable stream of typed values.
 */
using System;
using System.Reactive.Linq;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	public static class CalculationSettingsContainerExtensions
	{
		/// <summary>
		/// The current value is read right away, when ObserveSetting is called, not at
		/// subscription, and is emitted first. Each subscription then attaches its own
		/// SettingChanged handler and detaches it on dispose. Changes for other keys are filtered
		/// out, a null value becomes defaultValue, and values not of type T are dropped by OfType.
		/// </summary>
		[NotNull]
		public static IObservable<T> ObserveSetting<T>([NotNull] this ICalculationSettingsContainer container, [NotNull] CalculationSettingKey<T> key, T defaultValue = default(T))
		{
			return (from args in Observable.FromEventPattern(delegate(EventHandler<CalculationSettingChangeEventArgs> h)
				{
					container.SettingChanged += h;
				}, delegate(EventHandler<CalculationSettingChangeEventArgs> h)
				{
					container.SettingChanged -= h;
				})
				where args.EventArgs.Key == key
				select args.EventArgs.Value ?? defaultValue).OfType<T>().StartWith(container.GetSettingValue(key));
		}
	}
}
