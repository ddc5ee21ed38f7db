// Stand-in for Advanced Inspector's UDictionary (AdvancedInspector): a dictionary whose contents
// live only in two serialized lists, keys and values, so copying its serialized fields copies it.
// Written from the project's callers and Advanced Inspector's documented behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdvancedInspector
{
    [Serializable]
    public class UDictionary<TKey, TValue>
    {
        [SerializeField]
        List<TKey> keys = new List<TKey>();
        [SerializeField]
        List<TValue> values = new List<TValue>();

        // A copy made without running the initializers may come with the lists missing.
        void EnsureLists()
        {
            if (keys == null)
            {
                keys = new List<TKey>();
            }
            if (values == null)
            {
                values = new List<TValue>();
            }
        }

        int IndexOf(TKey key)
        {
            EnsureLists();
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            EqualityComparer<TKey> comparer = EqualityComparer<TKey>.Default;
            for (int i = 0; i < keys.Count; i++)
            {
                if (comparer.Equals(keys[i], key))
                {
                    return i;
                }
            }
            return -1;
        }

        public TValue this[TKey key]
        {
            get
            {
                int index = IndexOf(key);
                if (index < 0)
                {
                    throw new KeyNotFoundException("The key '" + key + "' was not present in the dictionary.");
                }
                return values[index];
            }
            set
            {
                int index = IndexOf(key);
                if (index < 0)
                {
                    keys.Add(key);
                    values.Add(value);
                }
                else
                {
                    values[index] = value;
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            if (IndexOf(key) >= 0)
            {
                throw new ArgumentException("An item with the same key has already been added. Key: " + key);
            }
            keys.Add(key);
            values.Add(value);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            int index = IndexOf(key);
            value = index >= 0 ? values[index] : default(TValue);
            return index >= 0;
        }
    }
}
