// Stand-in for Prism 4: events with strongly referenced subscribers, delivered on the chosen thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public abstract class EventBase
    {
        /// <summary>The context UIThread subscribers run on; null means the publisher's thread.</summary>
        public SynchronizationContext SynchronizationContext { get; set; }
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<KeyValuePair<Action<TPayload>, ThreadOption>> _subscribers = new List<KeyValuePair<Action<TPayload>, ThreadOption>>();

        /// <summary>
        /// Prism 4's Subscribe returns a SubscriptionToken, and Unsubscribe can remove a handler.
        /// This stub returns nothing and has no way to remove a subscriber.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            lock (_subscribers)
            {
                _subscribers.Add(new KeyValuePair<Action<TPayload>, ThreadOption>(action, threadOption));
            }
        }

        public void Publish(TPayload payload)
        {
            KeyValuePair<Action<TPayload>, ThreadOption>[] subscribers;
            lock (_subscribers)
            {
                subscribers = _subscribers.ToArray();
            }

            var context = SynchronizationContext;
            foreach (var subscriber in subscribers)
            {
                var action = subscriber.Key;
                if (subscriber.Value == ThreadOption.BackgroundThread)
                {
                    ThreadPool.QueueUserWorkItem(state => action(payload));
                }
                else if (subscriber.Value == ThreadOption.UIThread && context != null)
                {
                    context.Post(state => action(payload), null);
                }
                else
                {
                    action(payload);
                }
            }
        }
    }
}
