/*
 * Wraps List, Dictionary and Stack in classes that raise events when items are added, removed,
 * updated or cleared. MirandaCollection also keeps selection and position state for each key.
 * Mutating members are declared with new or as extra overloads, so the events fire only when calls
 * go through the derived type. Their one-argument Remove methods first raise a cancellable
 * ItemRemove. MirandaCollection sends most of its events through one helper that honours
 * IgnoreEvents and fills ItemProperties. EVMirandaListEvent stores a sender and args and raises
 * them later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Utils
{
    /// <summary>
    /// Global event
    /// </summary>
    public class MirandaListEventsArgs : EventArgs
    {
        /// <summary>
        /// Holds the affected item. MirandaDictionary passes a KeyValuePair on add and the value on
        /// removal, and ListCleared passes null.
        /// </summary>
        public object EventObject;
        /// <summary>
        /// Set only by MirandaCollection, and only while the key is still present, so it is null in
        /// that class's ItemRemoved arguments.
        /// </summary>
        public MirandaItemProperties ItemProperties;
    }

    public class MirandaListRemoveEventsArgs : EventArgs
    {
        public object EventObject;
        /// <summary>
        /// A handler sets this to true to stop the removal, and the Remove methods then return
        /// before changing the data.
        /// </summary>
        public bool Cancel { get; set; }
        public MirandaItemProperties ItemProperties;
        public MirandaListRemoveEventsArgs()
        {
            Cancel = false;
        }
    }

    /// <summary>
    /// Per-key state stored as the value in MirandaCollection. position drives GetSortedByPosition
    /// and is overwritten when PositionAutoIncrement is on.
    /// </summary>
    public class MirandaItemProperties
    {
        public bool selected;
        public bool processed;
        public int position;
        public object Tag;
    }

    /// <summary>
    /// Miranda List
    /// </summary>
    public class MirandaList<T> : List<T>, IDisposable
    {
        /// <summary>
        /// Disposes each element that implements IDisposable, but leaves the elements in the list
        /// and raises no event.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in this.OfType<IDisposable>())
                item.Dispose();
        }

        /// <summary>
        /// Item added event
        /// </summary>
        public event MirandaListEvents ItemAdded;

        /// <summary>
        /// Item Remove event
        /// </summary>
        public event MirandaListRemoveEvents ItemRemove;

        /// <summary>
        /// Item removed event
        /// </summary>
        public event MirandaListEvents ItemRemoved;

        /// <summary>
        /// Item Update event
        /// </summary>
        public event MirandaListEvents ItemUpdate;

        /// <summary>
        /// Item clear event
        /// </summary>
        public event MirandaListEvents ListCleared;

        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="value"></param>
        public void Add(T value)
        {
            // The item is added before ItemAdded fires, so handlers already find it in the list.
            // These members hide List<T> methods rather than override them, so a call through a
            // List<T> or IList<T> reference reaches the base method and raises nothing.
            base.Add(value);
            if (ItemAdded != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = value;
                ItemAdded(this, e);
            }
        }

        /// <summary>
        /// Clear all
        /// </summary>
        public new void Clear()
        {
            // Clearing an empty list still raises ListCleared.
            base.Clear();
            if (ListCleared != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = null;
                ListCleared(this, e);
            }
        }

        /// <summary>
        /// Raises ItemAdded without touching the list, for example after Add(value, false).
        /// </summary>
        public void InvokeItemAdded(T value)
        {
            if (ItemAdded != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = value;
                ItemAdded(this, e);
            }
        }

        public void InvokeItemUpdate(T value)
        {
            if (ItemUpdate != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = value;
                ItemUpdate(this, e);
            }
        }

        public void InvokeItemRemoved(T value)
        {
            if (ItemRemoved != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = value;
                ItemRemoved(this, e);
            }
        }

        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fireEvent">notify added event or not</param>
        public void Add(T value, bool fireEvent)
        {
            // With fireEvent true, this goes through Add(T) and raises ItemAdded; otherwise the
            // item is added silently.
            if (fireEvent) Add(value);
            else
                base.Add(value);
        }

        /// <summary>
        /// Insert item into given position
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fireEvent"></param>
        public void Insert(int position, T value, bool fireEvent)
        {
            // position must be within 0 to Count, or List<T>.Insert throws before any event.
            if (fireEvent)
            {
                base.Insert(position, value);
                if (ItemAdded != null)
                {
                    MirandaListEventsArgs e = new MirandaListEventsArgs();
                    e.EventObject = value;
                    ItemAdded(this, e);
                }
            }
            else
                base.Insert(position, value);
        }

        /// <summary>
        /// Remove item
        /// </summary>
        /// <param name="value"></param>
        public new void Remove(T value)
        {
            // Handlers may set Cancel to keep the item; with no ItemRemove handlers, removal goes
            // ahead.
            if (ItemRemove != null)
            {
                MirandaListRemoveEventsArgs e = new MirandaListRemoveEventsArgs();
                e.EventObject = value;
                ItemRemove(this, e);
                if (e.Cancel) return;
            }

            // Only the first equal element is removed, and ItemRemoved is raised whether or not
            // one was found.
            base.Remove(value);
            if (ItemRemoved != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = value;
                ItemRemoved(this, e);
            }
        }

        /// <summary>
        /// Remove item
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fireEvent"></param>
        public void Remove(T value, bool fireEvent)
        {
            // With fireEvent false, ItemRemove is skipped as well, so no handler can cancel.
            if (fireEvent) Remove(value);
            else
                base.Remove(value);
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public new T this[int pos]
        {
            get { return base[pos]; }
            set
            {
                // ItemUpdate carries only the new value; the replaced element is not reported.
                base[pos] = value;
                if (ItemUpdate != null)
                {
                    MirandaListEventsArgs columnArgs = new MirandaListEventsArgs();
                    columnArgs.EventObject = value;
                    ItemUpdate(this, columnArgs);
                }
            }
        }
    }

    /// <summary>
    /// Miranda Dictionary
    /// </summary>
    public class MirandaDictionary<T, T1> : Dictionary<T, T1>, IDisposable
    {
        public void Dispose()
        {
            // Only keys are disposed; values that implement IDisposable are left alone.
            foreach (var item in this.Keys.OfType<IDisposable>())
                item.Dispose();
        }

        /// <summary>
        /// Item added event
        /// </summary>
        public event MirandaListEvents ItemAdded;

        /// <summary>
        /// Item Remove event
        /// </summary>
        public event MirandaListRemoveEvents ItemRemove;

        /// <summary>
        /// Item removed event
        /// </summary>
        public event MirandaListEvents ItemRemoved;

        /// <summary>
        /// Item Update event
        /// </summary>
        public event MirandaListEvents ItemUpdate;

        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="value"></param>
        public new void Add(T key, T1 value)
        {
            // A duplicate key throws ArgumentException here, before ItemAdded.
            base.Add(key, value);
            if (ItemAdded != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                KeyValuePair<T, T1> kv = new KeyValuePair<T, T1>(key, value);
                e.EventObject = kv;
                ItemAdded(this, e);
            }
        }

        /// <summary>
        /// Remove item
        /// </summary>
        /// <param name="value"></param>
        public new void Remove(T value)
        {
            // A missing key throws KeyNotFoundException before any event, and handlers receive the
            // value, not the key.
            T1 val = this[value];
            MirandaListRemoveEventsArgs removeEventsArg = new MirandaListRemoveEventsArgs();
            removeEventsArg.EventObject = val;
            if (ItemRemove != null) ItemRemove(this, removeEventsArg);
            if (removeEventsArg.Cancel) return;

            base.Remove(value);
            if (ItemRemoved != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = val;
                ItemRemoved(this, e);
            }
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public new T1 this[T pos]
        {
            get { return base[pos]; }
            set
            {
                // Assigning to a new key goes through Add and raises ItemAdded; an existing key
                // raises ItemUpdate instead.
                if (!this.ContainsKey(pos))
                    Add(pos, value);
                else
                {
                    base[pos] = value;
                    if (ItemUpdate != null)
                    {
                        MirandaListEventsArgs columnArgs = new MirandaListEventsArgs();
                        columnArgs.EventObject = value;
                        ItemUpdate(this, columnArgs);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keys are the items, and each maps to its MirandaItemProperties.
    /// </summary>
    public class MirandaCollection<T, T1> : Dictionary<T, MirandaItemProperties>, IDisposable
    {
        /// <summary>
        /// Suppresses only the events raised through InvokeMirandListEvent (ItemAdded, ItemRemoved
        /// and ItemSelectedChanged); ItemRemove and ItemUpdate still fire.
        /// </summary>
        public bool IgnoreEvents = false;

        public void Dispose()
        {
            foreach (var item in this.Keys.OfType<IDisposable>()) item.Dispose();
            // Dropping the handlers releases the subscribers, while the entries stay in the
            // dictionary.
            ItemAdded = null;
            ItemRemove = null;
            ItemRemoved = null;
            ItemUpdate = null;
            ItemSelectedChanged = null;
        }

        public event MirandaListEvents ItemAdded;

        public event MirandaListRemoveEvents ItemRemove;

        public event MirandaListEvents ItemRemoved;

        public event MirandaListEvents ItemUpdate;

        public event MirandaListEvents ItemSelectedChanged;

        /// <summary>
        /// The same flag is reachable through this public field and through PositionAutoIncrement.
        /// </summary>
        public bool m_PositionAutoIncrement = false;

        public bool PositionAutoIncrement
        {
            get { return m_PositionAutoIncrement; }
            set { m_PositionAutoIncrement = value; }
        }

        private void InvokeMirandListEvent(MirandaListEvents e, T value)
        {
            if (e == null) return;
            if (this.IgnoreEvents) return;

            MirandaListEventsArgs eventArgs = new MirandaListEventsArgs();
            eventArgs.EventObject = value;

            // The key is absent after a removal, which leaves ItemProperties null.
            if (this.ContainsKey(value))
                eventArgs.ItemProperties = this[value];

            // ItemRemoved handlers run in reverse order of subscription, so the last subscriber
            // sees the removal first. DynamicInvoke wraps any exception a handler throws in
            // TargetInvocationException.
            if (e == ItemRemoved)
            {
                Delegate[] removeEvents = e.GetInvocationList();
                for (int i = removeEvents.Length - 1; i >= 0; i--)
                    removeEvents[i].DynamicInvoke(this, eventArgs);
            }
            else
                e(this, eventArgs);
        }

        private void SetSelected(T value, bool selectedValue)
        {
            // Only a real change raises ItemSelectedChanged, and a missing key throws
            // KeyNotFoundException.
            if (this[value].selected != selectedValue)
            {
                this[value].selected = selectedValue;
                InvokeMirandListEvent(this.ItemSelectedChanged, value);
            }
        }

        /// <summary>
        /// Set selected item and unselect all other items
        /// </summary>
        /// <param name="value"></param>
        /// <param name="selectedValue"></param>
        public void SetSelected(T value, bool selectedValue, bool exclusive = false)
        {
            // Unknown keys are ignored silently. In the exclusive loop, changing the selected
            // field alters the properties object, not the dictionary, so enumeration stays valid.
            // The other items are deselected and reported first, then the target.
            if (this.ContainsKey(value))
            {
                // unselect all others
                if (selectedValue && exclusive)
                    foreach (var x in this)
                        if (x.Value != this[value] && x.Value.selected == true)
                            SetSelected(x.Key, false);

                SetSelected(value, selectedValue);
            }
        }

        /// <summary>
        /// Get selected items
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetSelected()
        {
            // Evaluated lazily; adding or removing keys during enumeration makes the dictionary
            // enumerator throw InvalidOperationException.
            foreach (var kv in this.Where(x => x.Value.selected == true))
                yield return kv.Key;
        }

        public IEnumerable<T> GetSortedByPosition()
        {
            // OrderBy is stable, so equal positions keep dictionary enumeration order.
            foreach (var kv in this.OrderBy(kv => kv.Value.position))
                yield return kv.Key;
        }

        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="value"></param>
        /// <param name="selected"></param>
        public void Add(T value, bool selected, bool exclusive)
        {
            // ItemAdded fires before selection. Selecting then raises ItemSelectedChanged,
            // preceded by the deselections when exclusive is set.
            Add(value, new MirandaItemProperties());
            SetSelected(value, selected, exclusive);
        }

        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="value"></param>
        /// <param name="selected"></param>
        public void Add(T value, MirandaItemProperties value1)
        {
            Add(value, value1, true);
        }

        public void Add(T value, MirandaItemProperties value1, bool fireEvent)
        {
            // Overwrites the caller's position with the highest existing position plus 1, so
            // positions 0 and 3 give 4. The first item keeps its own position.
            if (this.PositionAutoIncrement && this.Count > 0)
                value1.position = this.Values.Max(k=>k.position) + 1;

            // A duplicate key throws ArgumentException, and no event is raised.
            base.Add(value, value1);
            if (fireEvent)
                InvokeMirandListEvent(ItemAdded, value);
        }

        /// <summary>
        /// Remove item
        /// </summary>
        /// <param name="value"></param>
        public new void Remove(T value)
        {
            Remove(value, true);
        }

        public void Remove(T value, bool fireEvent)
        {
            // ItemRemove is raised regardless of fireEvent and IgnoreEvents, and a missing key
            // throws KeyNotFoundException here.
            MirandaListRemoveEventsArgs removeEventsArg = new MirandaListRemoveEventsArgs();
            removeEventsArg.EventObject = value;
            removeEventsArg.ItemProperties = this[value];

            if (ItemRemove != null) ItemRemove(this, removeEventsArg);
            if (removeEventsArg.Cancel) return;

            // After this the key is gone, so the ItemRemoved arguments carry null ItemProperties.
            base.Remove(value);
            if (fireEvent)
                InvokeMirandListEvent(ItemRemoved, value);
        }

        public new MirandaItemProperties this[T pos]
        {
            get { return base[pos]; }
            set
            {
                // The Dictionary setter also adds a missing key, and in that case ItemUpdate fires
                // rather than ItemAdded. Its EventObject is the properties object, not the key.
                base[pos] = value;
                if (ItemUpdate != null)
                {
                    MirandaListEventsArgs columnArgs = new MirandaListEventsArgs();
                    columnArgs.EventObject = value;
                    ItemUpdate(this, columnArgs);
                }
            }
        }
    }

    /// <summary>
    /// Miranda stack with events
    /// </summary>
    public class MirandaStack<T> : Stack<T>
    {
        /// <summary>
        /// Item added event
        /// </summary>
        public event MirandaListEvents ItemAdded;

        /// <summary>
        /// Item removed event
        /// </summary>
        public event MirandaListEvents ItemRemoved;

        /// <summary>
        /// Add new item
        /// </summary>
        /// <param name="value"></param>
        public new void Push(T value)
        {
            base.Push(value);
            if (ItemAdded != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = value;
                ItemAdded(this, e);
            }
        }

        /// <summary>
        /// Remove item
        /// </summary>
        /// <returns></returns>
        public new object Pop()
        {
            // Returned as object, so callers must cast back to T. An empty stack throws
            // InvalidOperationException before any event.
            object item = base.Pop();
            if (ItemRemoved != null)
            {
                MirandaListEventsArgs e = new MirandaListEventsArgs();
                e.EventObject = item;
                ItemRemoved(this, e);
            }
            return item;
        }
    }

    /// <summary>
    /// Notify event listener: Handy in database operations
    /// </summary>
    public class EVMirandaListEvent : IMirandaEvent
    {
        public event MirandaListEvents OnEvent;

        public MirandaListEventsArgs args;
        public object sender;

        /// <summary>
        /// Replays OnEvent with the stored sender and args; both must be set beforehand, or
        /// handlers receive null.
        /// </summary>
        public void Raise()
        {
            if (OnEvent != null)
                OnEvent(sender, args);
        }
    }
}
