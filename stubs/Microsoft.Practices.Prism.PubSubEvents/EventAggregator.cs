// Stand-in for Prism 5's event aggregator (Microsoft.Practices.Prism.PubSubEvents): GetEvent hands out one
// event object per event type, Publish calls every live subscriber on the publisher's thread. As in Prism,
// Subscribe(action) holds the subscriber weakly: a subscriber that nothing else keeps alive stops receiving.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.Prism.PubSubEvents
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEventType), out existing))
                    _events[typeof(TEventType)] = existing = new TEventType();
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
    }

    public class SubscriptionToken
    {
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            Subscription subscription = new Subscription(action);
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        public virtual void Publish(TPayload payload)
        {
            List<Action<TPayload>> actions;
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.GetAction() == null);
                actions = _subscriptions.Select(s => s.GetAction()).Where(a => a != null).ToList();
            }
            foreach (Action<TPayload> action in actions)
                action(payload);
        }

        private sealed class Subscription
        {
            public readonly SubscriptionToken Token = new SubscriptionToken();
            private readonly Action<TPayload> _static;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;

            public Subscription(Action<TPayload> action)
            {
                if (action.Target == null)
                    _static = action;
                else
                {
                    _target = new WeakReference(action.Target);
                    _method = action.Method;
                }
            }

            public Action<TPayload> GetAction()
            {
                if (_static != null)
                    return _static;
                object target = _target.Target;
                return target == null ? null : (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, _method);
            }
        }

        /// <summary>Removes the subscription of that handler (same target and method).</summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s =>
                {
                    Action<TPayload> action = s.GetAction();
                    return action != null && action.Target == subscriber.Target && action.Method == subscriber.Method;
                });
        }
    }
}
