/*
 * Keeps values in a binary min-heap held in one list, each entry pairing a lookup key with a value
 * and its priority. The smallest priority under the priority type's default comparer sits at index
 * 0. Each mutating call notes the head first and afterwards raises FirstElementChanged if a
 * different object now heads the queue. Remove and FindByPriority scan the whole list.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.Common.Services
{
    /// <summary>
    /// Either element can be null: the old one when the queue was empty before, the new one when it
    /// is empty after.
    /// </summary>
    public sealed class KeyedPriorityQueueHeadChangedEventArgs<T> : EventArgs where T : class
    {
        public KeyedPriorityQueueHeadChangedEventArgs(T oldFirstElement, T newFirstElement)
        {
            OldFirstElement = oldFirstElement;
            NewFirstElement = newFirstElement;
        }

        public T OldFirstElement { get; private set; }
        public T NewFirstElement { get; private set; }
    }

    public sealed class KeyedPriorityQueue<K, V, P> where V : class
    {
        private readonly List<KeyValuePair<K, KeyValuePair<V, P>>> heap = new List<KeyValuePair<K, KeyValuePair<V, P>>>();
        private readonly IComparer<P> priorityComparer = Comparer<P>.Default;

        public event EventHandler<KeyedPriorityQueueHeadChangedEventArgs<V>> FirstElementChanged;

        public int Count { get { return heap.Count; } }

        public ICollection<V> Values
        {
            get
            {
                List<V> values = new List<V>();
                foreach (var item in heap)
                    values.Add(item.Value.Key);
                return values;
            }
        }

        /// <summary>
        /// Duplicate keys are accepted; with two equal keys, Remove takes whichever it meets first
        /// in the list.
        /// </summary>
        public void Enqueue(K key, V value, P priority)
        {
            V oldHead = Peek();
            heap.Add(new KeyValuePair<K, KeyValuePair<V, P>>(key, new KeyValuePair<V, P>(value, priority)));
            BubbleUp(heap.Count - 1);
            RaiseHeadChanged(oldHead);
        }

        /// <summary>
        /// Ties do not come out in insertion order. Enqueue A, B and C at priority 1 to get [A, B,
        /// C]. Once A is taken, C moves to the root and stays there, so C comes out before B.
        /// </summary>
        public V Dequeue()
        {
            if (heap.Count == 0)
                return null;
            V oldHead = heap[0].Value.Key;
            RemoveAt(0);
            RaiseHeadChanged(oldHead);
            return oldHead;
        }

        public V Peek()
        {
            return heap.Count > 0 ? heap[0].Value.Key : null;
        }

        public V Remove(K key)
        {
            EqualityComparer<K> keyComparer = EqualityComparer<K>.Default;
            for (int i = 0; i < heap.Count; i++)
            {
                if (keyComparer.Equals(heap[i].Key, key))
                {
                    V oldHead = Peek();
                    V removed = heap[i].Value.Key;
                    RemoveAt(i);
                    RaiseHeadChanged(oldHead);
                    return removed;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first accepted entry in list order, not the earliest enqueued. match is
        /// called only for entries whose priority compares equal.
        /// </summary>
        public V FindByPriority(P priority, Predicate<V> match)
        {
            foreach (var item in heap)
                if (priorityComparer.Compare(item.Value.Value, priority) == 0 && match(item.Value.Key))
                    return item.Value.Key;
            return null;
        }

        public void Clear()
        {
            V oldHead = Peek();
            heap.Clear();
            RaiseHeadChanged(oldHead);
        }

        /// <summary>
        /// Fills the gap with the last entry, then sifts both ways, because that entry may be
        /// smaller than its new parent or larger than its children. Example: removing index 3 from
        /// [1, 5, 2, 6, 7, 3] puts 3 there; its parent holds 5, so BubbleUp swaps them, giving [1,
        /// 3, 2, 5, 7]. If the last entry was removed, index equals the new count and nothing is
        /// sifted.
        /// </summary>
        private void RemoveAt(int index)
        {
            int last = heap.Count - 1;
            heap[index] = heap[last];
            heap.RemoveAt(last);
            if (index < heap.Count)
            {
                BubbleUp(index);
                TrickleDown(index);
            }
        }

        private bool Less(int a, int b)
        {
            return priorityComparer.Compare(heap[a].Value.Value, heap[b].Value.Value) < 0;
        }

        private void Swap(int a, int b)
        {
            var t = heap[a];
            heap[a] = heap[b];
            heap[b] = t;
        }

        private void BubbleUp(int index)
        {
            while (index > 0)
            {
                int parent = (index - 1) / 2;
                if (!Less(index, parent))
                    break;
                Swap(index, parent);
                index = parent;
            }
        }

        private void TrickleDown(int index)
        {
            while (true)
            {
                int left = 2 * index + 1, right = left + 1, smallest = index;
                if (left < heap.Count && Less(left, smallest))
                    smallest = left;
                if (right < heap.Count && Less(right, smallest))
                    smallest = right;
                if (smallest == index)
                    break;
                Swap(index, smallest);
                index = smallest;
            }
        }

        private void RaiseHeadChanged(V oldHead)
        {
            V newHead = Peek();
            // Compared by reference, so an equal but distinct head still raises the event; Clear
            // on an empty queue raises nothing.
            if (!ReferenceEquals(oldHead, newHead) && FirstElementChanged != null)
                FirstElementChanged(this, new KeyedPriorityQueueHeadChangedEventArgs<V>(oldHead, newHead));
        }
    }
}
