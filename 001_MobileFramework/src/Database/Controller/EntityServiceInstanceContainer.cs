/*
 * Stores named values in a lock-guarded dictionary, keyed by default on the caller's member name.
 * A property getter and setter can therefore share one slot without passing a key. Get fills an
 * empty or null slot with a default and returns it, and Clear empties every slot.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MobileFramework.Database.Controller
{
    public class EntityServiceInstanceContainer
    {
        readonly Dictionary<string, object> stock;

        public EntityServiceInstanceContainer()
        {
            stock = new Dictionary<string, object>(); ;
        }

        /// <summary>
        /// Any existing entry under the name is removed first so Dictionary.Add does not throw on a
        /// duplicate; holding the lock makes the replacement a single step for other callers.
        /// </summary>
        public void Set<T>(T value, [CallerMemberName] string propertyName = "")
        {
            lock (stock)
            {
                if (stock.ContainsKey(propertyName))
                {
                    stock.Remove(propertyName);
                }

                stock.Add(propertyName, value);
            }
        }

        /// <summary>
        /// A missing or null entry stores default(T) under that name and returns it. Reads take the
        /// same lock as Set.
        /// </summary>
        public T Get<T>([CallerMemberName] string propertyName = "")
        {
            object result;
            lock (stock) stock.TryGetValue(propertyName, out result);

            if (result == null)
            {
                result = default(T);
                Set(result, propertyName);
            }

            return (T)result;
        }
        /// <summary>
        /// Works like Get&lt;T&gt;() but stores and returns the supplied fallback when the slot is
        /// missing or holds null.
        /// </summary>
        public T Get<T>(T defaultValue, [CallerMemberName] string propertyName = "")
        {
            object result;
            lock (stock) stock.TryGetValue(propertyName, out result);

            if (result == null)
            {
                result = defaultValue;
                Set(result, propertyName);
            }

            return (T)result;
        }

        public void Clear()
        {
            lock (stock) stock.Clear();
        }
    }
}
