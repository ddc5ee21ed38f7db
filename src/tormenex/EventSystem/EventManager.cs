/*
 * A publish/subscribe hub, used as a singleton, with listeners keyed by event type. A listener is
 * either a typed handler or a parameterless one for a given type. Each is wrapped in a non-generic
 * delegate and appended to a multicast chain for that type. A map from the original handler to its
 * wrapper lets removal find it, and makes a repeated registration do nothing. Raise looks up only
 * the event's exact runtime type, so listeners of a base event class are not called for
 * subclasses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tormenex.Util;

namespace tormenex.EventSystem
{
    public class EventManager : Singleton<EventManager>
    {
        public abstract class NoxEvent { }

        private delegate void EventDelegate(NoxEvent e);

        public delegate void EventDelegate<T>(T e) where T : NoxEvent;

        public delegate void SimpleDelegate();

        private Dictionary<Type, EventDelegate> delegates = new Dictionary<Type, EventDelegate>();
        /// <summary>
        /// Keyed by the handler alone, so a handler already registered for one event type is
        /// skipped if it is added for another.
        /// </summary>
        private Dictionary<Delegate, EventDelegate> delegateLookup = new Dictionary<Delegate, EventDelegate>();
        
        public void AddListener<T>(EventDelegate<T> del) where T : NoxEvent
        {
            // Early-out if we've already registered this delegate
            if (this.delegateLookup.ContainsKey(del))
                return;

            // Create a new non-generic delegate which calls our generic one.
            // This is the delegate we actually invoke.
            EventDelegate internalDelegate = (e) => del((T)e);
            // RemoveListener needs this entry to find the wrapper again inside the chain.
            this.delegateLookup[del] = internalDelegate;

            EventDelegate tempDel;
            if (this.delegates.TryGetValue(typeof(T), out tempDel))
            {
                // Delegates are immutable, so the combined chain must be written back into the
                // dictionary.
                this.delegates[typeof(T)] = tempDel += internalDelegate;
            }
            else
            {
                this.delegates[typeof(T)] = internalDelegate;
            }
        }

        public void AddSimpleListener(Type type, SimpleDelegate del)
        {
            // A type that is not an event only logs an error; registration still goes ahead under
            // that key.
            if( type == null ||  !type.IsSubclassOf(typeof(NoxEvent)) )
            {
                Debug.LogError("SimpleEventListener needs NoxEvent type");
            }

            // Early-out if we've already registered this delegate
            if (this.delegateLookup.ContainsKey(del))
                return;

            // Create a new non-generic delegate which calls our generic one.
            // This is the delegate we actually invoke.
            EventDelegate internalDelegate = (e) => del();
            this.delegateLookup[del] = internalDelegate;

            EventDelegate tempDel;
            if (this.delegates.TryGetValue( type, out tempDel ) )
            {
                this.delegates[type] = tempDel += internalDelegate;
            }
            else
            {
                this.delegates[type] = internalDelegate;
            }
        }

        public void RemoveListener<T>(EventDelegate<T> del) where T : NoxEvent
        {
            EventDelegate internalDelegate;
            if (this.delegateLookup.TryGetValue(del, out internalDelegate))
            {
                EventDelegate tempDel;
                if (this.delegates.TryGetValue(typeof(T), out tempDel))
                {
                    // Removing the last wrapper leaves null, and the type's entry is then dropped,
                    // so Raise finds nothing for it.
                    tempDel -= internalDelegate;
                    if (tempDel == null)
                    {
                        this.delegates.Remove(typeof(T));
                    }
                    else
                    {
                        this.delegates[typeof(T)] = tempDel;
                    }
                }
                
                // The lookup entry is removed even when the type had no chain, so the handler can
                // be registered again later.
                this.delegateLookup.Remove(del);
            }
        }

        public void Raise(NoxEvent e)
        {
            EventDelegate del;
            // Raising an event type with no listeners does nothing.
            if (this.delegates.TryGetValue(e.GetType(), out del))
            {
                del(e);
            }
        }
    }


}//end namespace tormenex
