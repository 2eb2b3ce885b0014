// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The items of a combo box editor (the WinForms combo's own list when one is attached).</summary>
    public partial class ComboBoxItemCollection : IList
    {
        private readonly ArrayList _own = new ArrayList();
        internal System.Windows.Forms.ComboBox.ObjectCollection Target { get; set; }
        private IList List { get { return (IList)Target ?? _own; } }

        public int Add(object item) { return List.Add(item); }
        public void AddRange(object[] items) { foreach (var i in items) List.Add(i); }
        public void AddRange(ICollection items) { foreach (var i in items) List.Add(i); }
        public void Clear() { List.Clear(); }
        public bool Contains(object item) { return List.Contains(item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        public void Insert(int index, object item) { List.Insert(index, item); }
        public void Remove(object item) { List.Remove(item); }
        public void RemoveAt(int index) { List.RemoveAt(index); }
        public object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public int Count { get { return List.Count; } }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public void CopyTo(Array array, int index) { List.CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }
}
