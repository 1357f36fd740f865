/*
 * Keeps one multicast delegate per event type. AddListener appends with Delegate.Combine,
 * RemoveListener takes off the last matching entry, and Raise calls the chain stored for exactly
 * typeof(T). So raising a derived event does not reach listeners of its base type, and
 * Raise<Event> with a derived instance reaches only Event listeners.
 */
using System;
using System.Collections.Generic;

namespace MelsaTec
{
    /// <summary>
    /// 所有事件的基类
    /// </summary>
    public class Event
    {
    }

    /// <summary>
    /// 事件分发器：按事件类型保存监听者，Raise时调用该类型的所有监听者。
    /// </summary>
    public class EventDispatcher
    {
        public static EventDispatcher Instance = new EventDispatcher();

        private Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

        public void AddListener<T>(Action<T> listener) where T : Event
        {
            Delegate old;
            listeners.TryGetValue(typeof(T), out old);
            listeners[typeof(T)] = Delegate.Combine(old, listener);
        }

        public void RemoveListener<T>(Action<T> listener) where T : Event
        {
            Delegate old;
            if (listeners.TryGetValue(typeof(T), out old))
            {
                // Removing the last listener stores null, which Raise skips through its
                // null-conditional call.
                listeners[typeof(T)] = Delegate.Remove(old, listener);
            }
        }

        public void Raise<T>(T e) where T : Event
        {
            Delegate listener;
            if (listeners.TryGetValue(typeof(T), out listener))
            {
                (listener as Action<T>)?.Invoke(e);
            }
        }
    }
}
