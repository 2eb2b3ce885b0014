/*
 * Keeps an ordered list of proxy parameters typed as `TParameter`. Every non-generic `IList` or
 * `IDataParameterCollection` entry point first runs its argument through `_convert`, then works on
 * the plain `List<TParameter>`. Name lookups scan the list by ParameterName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db.ConnectionProxy
{
    public class ProxyConnectionParameterCollection<TParameter> : IDataParameterCollection, IList, ICollection, IEnumerable<TParameter>
        where TParameter: ProxyConnectionParameter
    {
        /// <summary>
        /// Turns an incoming `IDbDataParameter` into `TParameter`. When no delegate is given to the
        /// constructor, a plain cast is used.
        /// </summary>
        private readonly Func<IDbDataParameter, TParameter> _convert;

        private readonly List<TParameter> _list;

        private static  TParameter Convert(IDbDataParameter p)
        {
            // The default conversion throws `InvalidCastException` for any parameter that is not a
            // `TParameter`, and passes null through as null.
            return (TParameter) p;
        }

        public ProxyConnectionParameterCollection(Func<IDbDataParameter, TParameter> convert = null)
        {
            _convert = convert ?? Convert;
            _list = new List<TParameter>();
        }

        public Boolean Contains(String parameterName)
        {
            return IndexOf(parameterName) >= 0;
        }

        public Int32 IndexOf(String parameterName)
        {
            // Returns the first match using case-sensitive ordinal `==`, or -1 if none. Each
            // element checked reads ParameterName, which is an `Invoke` call per element.
            return _list.FindIndex(p => p.ParameterName == parameterName);
        }

        public void RemoveAt(String parameterName)
        {
            // An unknown name gives -1, which `List.RemoveAt` rejects with
            // `ArgumentOutOfRangeException`.
            RemoveAt(IndexOf(parameterName));
        }

        int IList.Add(object value)
        {
            return Add((IDbDataParameter)value);
        }

        public int Add(IDbDataParameter parameter)
        {
            TParameter converted = _convert(parameter);
            return Add(converted);
        }

        public int Add(TParameter parameter)
        {
            _list.Add(parameter);
            // New items go at the end, so the returned index is the last position. For example,
            // adding to a list of 2 returns 2.
            return _list.Count-1;
        }

        bool IList.Contains(object value)
        {
            TParameter converted = _convert((IDbDataParameter)value);
            // Compares with the default equality of `TParameter`, after conversion.
            return _list.Contains(converted);
        }

        public void Clear()
        {
            _list.Clear();
        }
        
        int IList.IndexOf(object value)
        {
            // The `as` cast turns a non-parameter argument into null. The default conversion
            // passes that null through, and `IndexOf` then reports -1 unless a null entry exists.
            TParameter converted = _convert(value as IDbDataParameter);
            return _list.IndexOf(converted);
        }

        void IList.Insert(int index, object value)
        {
            TParameter converted = _convert((IDbDataParameter)value);
            _list.Insert(index, converted);
        }

        void IList.Remove(object value)
        {
            TParameter converted = _convert(value as IDbDataParameter);
            _list.Remove(converted);
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        object IList.this[int index] 
        {
            get => this[index]; 
            set => this[index] = _convert((IDbDataParameter)value);
        }

        public TParameter this[int index]
        {
            get { return _list[index]; }
            set { _list[index] = value; }
        }

        public bool IsReadOnly
        {
            get { return ((IList)_list).IsReadOnly; }
        }

        public bool IsFixedSize => ((IList) _list).IsFixedSize;

        object IDataParameterCollection.this[string parameterName] 
        {
            get => this[parameterName]; 
            set => this[parameterName] = _convert((IDbDataParameter)value);
        }

        public TParameter this[string parameterName]
        {
            // An unknown name gives index -1, so both get and set throw
            // `ArgumentOutOfRangeException`.
            get { return _list[IndexOf(parameterName)]; }
            set { _list[IndexOf(parameterName)] = value; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<TParameter> GetEnumerator()
        {
            return ((IEnumerable<TParameter>)_list).GetEnumerator();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)_list).CopyTo(array, index);
        }

        public int Count => _list.Count;

        object ICollection.SyncRoot => ((ICollection)_list).SyncRoot;

        bool ICollection.IsSynchronized => ((ICollection)_list).IsSynchronized;
    }
}
