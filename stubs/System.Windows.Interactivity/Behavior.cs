// Stand-in for System.Windows.Interactivity's Behavior and Behavior<T>: Attach sets AssociatedObject and
// calls OnAttached, Detach calls OnDetaching and clears it.
using System;

namespace System.Windows.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
        private readonly Type _associatedType;
        private DependencyObject _associatedObject;

        internal Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        protected DependencyObject AssociatedObject
        {
            get { return _associatedObject; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            // Attaching twice to the same object throws here; the library's Behavior ignores the
            // repeat.
            if (_associatedObject != null)
                throw new InvalidOperationException("The behavior is already attached.");
            if (!_associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException("The behavior attaches only to " + _associatedType.Name + ".");
            _associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            if (_associatedObject == null)
                return;
            OnDetaching();
            _associatedObject = null;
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
        protected Behavior()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}
