// Stand-in for the Microsoft.Xaml.Behaviors library: only the members that EvsaLix.UI.Client and
// EvsaLix.UI.Shell.DevExpress call. An attached object keeps its element in AssociatedObject
// between Attach and Detach; a trigger runs its actions in order when InvokeActions is called.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class AttachedObject<T> : Animatable where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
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

        protected override Freezable CreateInstanceCore() => (Freezable)System.Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : AttachedObject<T> where T : DependencyObject
    {
    }

    public interface ITriggerAction
    {
        void CallInvoke(object parameter);
    }

    public abstract class TriggerAction<T> : AttachedObject<T>, ITriggerAction where T : DependencyObject
    {
        protected abstract void Invoke(object parameter);

        void ITriggerAction.CallInvoke(object parameter) => Invoke(parameter);
    }

    public abstract class TriggerBase<T> : AttachedObject<T> where T : DependencyObject
    {
        public List<ITriggerAction> Actions { get; } = new List<ITriggerAction>();

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }
    }
}
