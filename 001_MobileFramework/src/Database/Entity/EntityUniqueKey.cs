/*
 * Hands out long keys for each entity type, taken from DateTime.Now.Ticks, and remembers the last
 * key issued for each type in a dictionary. NewUniqueKey reads, waits and stores under one lock,
 * so concurrent callers take turns. LastUniqueKey<TEntity> returns the stored key, or null before
 * the first key for that type has been issued.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MobileFramework.Database.Entity
{
    public class EntityUniqueKey
    {
        private readonly Dictionary<Type, long> LastValue = new Dictionary<Type, long>();

        private readonly object locker = new object();

        private static readonly EntityUniqueKey _instance = new EntityUniqueKey();
        public static EntityUniqueKey Instance => _instance;

        public long? LastUniqueKey<TEntity>() where TEntity : class
        {
            Type classType = typeof(TEntity);
            return LastUniqueKey(classType);
        }

        private long? LastUniqueKey(Type classType)
        {
            if (LastValue.ContainsKey(classType))
                return LastValue[classType];
            return null;
        }

        private void LastUniqueKey(Type classType, long lastUniqueKey)
        {
            if (LastValue.ContainsKey(classType))
                LastValue[classType] = lastUniqueKey;
            else
                LastValue.Add(classType, lastUniqueKey);
        }

        public long NewUniqueKey<TEntity>() where TEntity : class
        {
            lock (locker)
            {
                Type classType = typeof(TEntity);
                var last = LastUniqueKey(classType);
                if (last == null)
                {
                    // The first key for a type is simply the current tick count, in 100-nanosecond
                    // units.
                    last = DateTime.Now.Ticks;
                }
                else
                {
                    var lx = last;
                    // If the clock still shows the stored tick value, wait 100 ms so that the new
                    // key is read later than the stored one.
                    if (lx == DateTime.Now.Ticks)
                    {
                        Thread.Sleep(100);
                        last = DateTime.Now.Ticks;
                    }
                    else
                        last = DateTime.Now.Ticks;
                }
                LastUniqueKey(classType, last.Value);
                return last.Value;
            }
        }
    }
}
