// Stand-in for the Microsoft.Xaml.Behaviors.Wpf package, which is not served here: only Behavior<T>
// and the Interaction.Behaviors attached collection that attaches it, as this repo uses them.
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A behavior attached to one element of type T: OnAttached when it is added to the element's
    /// Interaction.Behaviors, OnDetaching when it is removed.
    /// </summary>
    public abstract class Behavior<T> : DependencyObject, IAttachedObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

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

    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }

    /// <summary>The behaviors of one element; adding attaches, removing detaches.</summary>
    public sealed class BehaviorCollection : Collection<IAttachedObject>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner) => this.owner = owner;

        protected override void InsertItem(int index, IAttachedObject item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }
    }

    public static class Interaction
    {
        // Registered under another name than "Behaviors", so that XAML reaches the collection
        // through GetBehaviors (which creates it) rather than reading the unset property.
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorCollection", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
