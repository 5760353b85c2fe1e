/*
 * Pairs a settable expanded flag with an IObservable<bool> and property change notification.
 */
using System;
using System.ComponentModel;

namespace EvsaLix.UI.Views
{
    public interface IExpandable : INotifyPropertyChanged
    {
        bool IsExpanded { get; set; }

        IObservable<bool> ExpandedChange { get; }
    }
}
