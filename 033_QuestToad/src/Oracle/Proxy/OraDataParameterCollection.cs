/*
 * Keeps a list of parameter wrappers in step with a provider's raw parameter collection, so each
 * wrapper sits at the same position as the raw parameter it wraps. The constructor wraps any raw
 * parameters that already exist through the supplied factory. After that, every change goes to
 * both lists: the wrapper into _list and its RawParameter into the raw collection. Reads by index,
 * by name and by enumeration return wrappers. Count, Contains and IndexOf by name, and the
 * synchronisation members consult the raw collection instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Quest.Toad.Oracle.Proxy
{
	// This wrapper is required as (as example) OracleCommand contains different 
	// implementations of the same parameters since OracleConnection and OracleProxyConnection 
	// does not support inheritance
	internal sealed class OraDataParameterCollection<TParameter> : IOraDataParameterCollection
		where TParameter : class, IDbDataParameter
	{
		/// <summary>
		/// Parallel to _collection; positional operations such as RemoveAt and the indexer rely on
		/// both staying aligned, and changes made straight on the raw collection are not seen here.
		/// </summary>
		private readonly List<IOraDataParameter> _list;
		private readonly IDataParameterCollection _collection;
		private readonly Func<TParameter, OraDataParameter<TParameter>> _createParameterFunc;

		public OraDataParameterCollection(IDataParameterCollection collection, 
			Func<TParameter, OraDataParameter<TParameter>> createParameterFunc)
		{
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}
			if (createParameterFunc == null)
			{
				throw new ArgumentNullException(nameof(createParameterFunc));
			}

			_collection = collection;
			_createParameterFunc = createParameterFunc;

			_list = new List<IOraDataParameter>(_collection.Count);
			foreach (var p in _collection)
			{
				// A raw item that is not a TParameter fails the cast inside CreateParameter.
				_list.Add(CreateParameter((IDataParameter)p));
			}
		}

		private OraDataParameter<TParameter> CreateParameter(IDataParameter parameter)
		{
			return _createParameterFunc((TParameter)parameter);
		}

		public void CopyTo(Array array, int index)
		{
			((ICollection)_list).CopyTo(array, index);
		}

		public int Count => _collection.Count;

		public object SyncRoot => _collection.SyncRoot;

		public bool IsSynchronized => _collection.IsSynchronized;

		public int Add(object value)
		{
			// Anything other than an OraDataParameter<TParameter> fails this cast; the index
			// returned is the raw collection's.
			var param = (OraDataParameter<TParameter>)value;
			_list.Add(param);
			return _collection.Add(param?.RawParameter);
		}

		public bool Contains(object value)
		{
			// Matches the wrapper instance, so a different wrapper around the same raw parameter
			// is not found.
			return _list.Contains(value as IOraDataParameter);
		}

		public void Clear()
		{
			_list.Clear();
			_collection.Clear();
		}

		public int IndexOf(object value)
		{
			var param = (OraDataParameter<TParameter>) value;
			return _collection.IndexOf(param?.RawParameter);
		}

		public void Insert(int index, object value)
		{
			var param = (OraDataParameter<TParameter>) value;
			_list.Insert(index, param); ;
			_collection.Insert(index, param?.RawParameter);
		}

		public void Remove(object value)
		{
			var param = (OraDataParameter<TParameter>)value;
			_list.Remove(param);
			_collection.Remove(param?.RawParameter);
		}

		public void RemoveAt(int index)
		{
			_list.RemoveAt(index);
			_collection.RemoveAt(index);
		}

		public object this[int index]
		{
			get => _list[index];
			set
			{
				var param = (OraDataParameter<TParameter>) value;
				_list[index] = param;
				_collection[index] = param?.RawParameter;
			}
		}

		public bool IsReadOnly => _collection.IsReadOnly;
		public bool IsFixedSize => _collection.IsFixedSize;

		public bool Contains(string parameterName)
		{
			return _collection.Contains(parameterName);
		}

		public int IndexOf(string parameterName)
		{
			return _collection.IndexOf(parameterName);
		}

		public void RemoveAt(string parameterName)
		{
			// Names are compared with ordinal ==, and an unknown name is ignored rather than
			// throwing.
			var param = (OraDataParameter<TParameter>)_list.FirstOrDefault(p => p.ParameterName == parameterName);
			if (param == null)
			{
				return;
			}

			_list.Remove(param);
			_collection.Remove(param.RawParameter);
		}

		public object this[string parameterName]
		{
			// Returns null when no wrapper has this name.
			get => _list.FirstOrDefault(p => p.ParameterName == parameterName);
			set
			{
				// Replacing removes the old wrapper and appends the new one, so its position
				// changes: with [A, B, C], assigning to this["A"] gives [B, C, new]. The new
				// value's own name is not checked against parameterName.
				var item = _list.FirstOrDefault(p => p.ParameterName == parameterName);
				if (item != null)
				{
					Remove(item);
				}
				Add(value);
			}
		}

		public IEnumerator<IOraDataParameter> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}
	}
}
