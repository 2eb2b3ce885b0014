// Stand-in for WMI's System.Management.ManagementObjectCollection: the rows a query returned.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        /// <summary>
        /// WMI's Count enumerates the query's results to count them; here it only reads the list.
        /// </summary>
        public int Count { get { return items.Count; } }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(items);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Dispose frees nothing here, while WMI's frees the underlying COM objects.
        /// </summary>
        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementObject> items;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementObject> items)
            {
                this.items = items;
            }

            public ManagementObject Current
            {
                get
                {
                    if (index < 0 || index >= items.Count)
                    {
                        throw new InvalidOperationException();
                    }
                    return items[index];
                }
            }

            object IEnumerator.Current { get { return Current; } }

            public bool MoveNext()
            {
                index++;
                return index < items.Count;
            }

            public void Reset()
            {
                index = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
