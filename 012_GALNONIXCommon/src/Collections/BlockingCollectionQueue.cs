using System;
using System.Collections.Concurrent;
using System.Threading;

namespace GALNONIX.Common.Collections
{
    /// <summary>
    /// A queue with its own background consumer thread: Produce adds an item, the thread hands
    /// each item to the consumer in order, one at a time. Dispose queues default(T) (null), the
    /// consumer's stop signal, lets the thread finish the items before it and waits for it.
    /// </summary>
    public sealed class BlockingCollectionQueue<T> : IDisposable
    {
        private readonly BlockingCollection<T> queue = new BlockingCollection<T>();
        private readonly Action<T> consumer;
        private readonly Thread thread;
        private bool disposed;

        public BlockingCollectionQueue(Action<T> consumer)
        {
            this.consumer = consumer;
            thread = new Thread(Consume) { IsBackground = true, Name = nameof(BlockingCollectionQueue<T>) };
            thread.Start();
        }

        /// <summary>
        /// Items waiting, not counting the one being consumed.
        /// </summary>
        public int Count => queue.Count;

        public void Produce(T item)
        {
            queue.Add(item);
        }

        private void Consume()
        {
            foreach (T item in queue.GetConsumingEnumerable())
            {
                consumer(item);
                if (item == null)
                {
                    return;
                }
            }
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            queue.Add(default(T));
            queue.CompleteAdding();
            if (Thread.CurrentThread != thread)
            {
                thread.Join();
                queue.Dispose();
            }
        }
    }
}
