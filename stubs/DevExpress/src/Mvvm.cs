// Stands in for DevExpress (DevExpress.Mvvm, .Mvvm.UI, .Mvvm.UI.Interactivity): compile-level
// replacement, called members only.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DevExpress.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs from the stored one.
        /// </summary>
        protected bool SetValue<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    public class DXSplashScreenViewModel : BindableBase
    {
        private string _copyright;
        private bool _isIndeterminate = true;
        private Uri _logo;
        private double _progress;
        private string _status;
        private string _title;

        public string Copyright { get => _copyright; set => SetValue(ref _copyright, value); }

        public bool IsIndeterminate { get => _isIndeterminate; set => SetValue(ref _isIndeterminate, value); }

        public Uri Logo { get => _logo; set => SetValue(ref _logo, value); }

        public double Progress { get => _progress; set => SetValue(ref _progress, value); }

        public string Status { get => _status; set => SetValue(ref _status, value); }

        public string Title { get => _title; set => SetValue(ref _title, value); }
    }

    public interface INavigationService
    {
        bool CanGoBack { get; }

        object Current { get; }

        void ClearNavigationHistory();

        void GoBack();

        void Navigate(string viewType, object viewModel, object param, object parentViewModel, bool saveToJournal);
    }
}

namespace DevExpress.Mvvm.UI
{
    public interface IViewLocator
    {
        object ResolveView(string name);

        Type ResolveViewType(string name);

        string GetViewTypeName(Type type);
    }
}

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject obj)
        {
            AssociatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        public new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>
    /// Attaches a behavior to the owner when it is added and detaches it when it is removed.
    /// </summary>
    public sealed class BehaviorCollection : ObservableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.Attach(_owner);
        }

        /// <summary>
        /// Clear and indexer replacement bypass these two overrides, so in this stub they neither
        /// attach nor detach a behavior. DevExpress detaches removed behaviors in those cases too.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }
    }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached("Behaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (!(obj.GetValue(BehaviorsProperty) is BehaviorCollection behaviors))
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }
    }
}
