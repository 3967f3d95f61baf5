// Stand-in for the Microsoft.Xaml.Behaviors.Wpf package, which is not served here: only Behavior<T>,
// as 015's ScrollToEndBehavior uses it.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A behavior attached to one element of type T: OnAttached on Attach, OnDetaching on Detach.
    /// </summary>
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject is not T target)
                throw new InvalidOperationException($"{GetType().Name} can only be attached to {typeof(T).Name}.");
            AssociatedObject = target;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
                return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }
    }
}
