/*
 * Keeps reusable objects in a bounded blocking queue: Create seeds it, Get borrows one with a
 * one-minute wait, and Return hands it back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Solrerex.ObjectPool
{
    public class ConnectionObjectPool<T> where T : class
    {
        private BlockingCollection<T> mObjectPool;
        private TimeSpan mWaitTryTakeTime = new TimeSpan(0, 1, 0);

        public ConnectionObjectPool(int poolSize)
        {
            mObjectPool = new BlockingCollection<T>(poolSize + 1);
        }

        public T Get()
        {
            T item;

            // If nothing arrives within the minute, item stays null and null is returned.
            mObjectPool.TryTake(out item, mWaitTryTakeTime);
            return item;
        }

        public void Return(T item1)
        {
            // TryAdd does not block, so when the pool is full the returned item is dropped.
            mObjectPool.TryAdd(item1);
        }

        public void Create(T item1)
        {
            if (item1 != null)
            {
                // Unlike Return, Add blocks until there is room.
                mObjectPool.Add(item1);
            }
        }
    }
}
