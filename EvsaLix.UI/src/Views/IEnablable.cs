/*
 * Pairs a settable enabled flag with an IObservable<bool> of enable changes.
 */
using System;

namespace EvsaLix.UI.Views
{
    public interface IEnablable
    {
        bool IsEnabled { get; set; }

        IObservable<bool> EnableChange { get; }
    }
}
