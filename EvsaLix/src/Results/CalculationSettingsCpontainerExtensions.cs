/*
 * Streams one calculation setting: its current value, then each later change made to that key.
 */
using EvsaLix.Extensions;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

namespace EvsaLix.Results
{
    public static class CalculationSettingsCpontainerExtensions
    {
        public static IObservable<T> ObserveSetting<T>( this ICalculationSettingsContainer container, CalculationSettingKey<T> key, T defaultValue = default( T ) )
        {
            // GetSettingValue is read once, when this method runs, not per subscription; a null
            // change becomes defaultValue, and OfType drops anything not a T, null included.
            return Observable
               .FromEventPattern<CalculationSettingChangeEventArgs>(
                   h => container.SettingChanged += h,
                   h => container.SettingChanged -= h )
               .Where( args => args.EventArgs.Key == key )
               .Select( args => args.EventArgs.Value ?? defaultValue )
               .OfType<T>()
               .StartWith( container.GetSettingValue( key ) );
        }
    }
}
