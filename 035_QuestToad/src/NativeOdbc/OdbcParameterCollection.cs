/*
 * Keeps parameters in insertion order inside an OrderedDictionary under generated keys of the form
 * ParametersN, so ParameterName is matched only by scanning the values. Lookups and binding cast
 * each stored value to OdbcParameter, so every value added must be one. Bind hands them to the
 * driver numbered from 1 in this order, and UnBind frees their buffers afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;
using System.Collections.Specialized;

namespace Quest.Toad.NativeOdbc
{
	public sealed class OdbcParameterCollection : DbParameterCollection
	{
		readonly OrderedDictionary _parameters = new OrderedDictionary();

		public OdbcParameterCollection()
		{
		}

		/// <summary>
		/// The first free key wins: with Parameters0 and Parameters2 stored, the loop tries 0, then
		/// 1, and uses Parameters1; the entry is appended, so the scan returns Count - 1.
		/// </summary>
		public override int Add(object value)
		{
			int start = 0;
			string item;
			do
			{
				item = "Parameters" + start++.ToString();
			}
			while (_parameters.Contains(item));

			_parameters.Add(item, value);
			int position = 0;
			foreach (string key in _parameters.Keys)
			{
				if (key.Equals(item))
				{
					break;
				}
				position++;
			}
			return position;
		}

		public override void AddRange(Array values)
		{
			foreach (object name in values)
			{
				Add(name);
			}
		}

		/// <summary>
		/// This matches on parameter objects, not on parameter values or names.
		/// </summary>
		public override bool Contains(object value)
		{
			foreach (OdbcParameter par in _parameters.Values)
			{
				if (par != null)
				{
					if (ReferenceEquals(par, value))
					{
						return true;
					}
				}
			}
			return false;

		}

		/// <summary>
		/// Looks up ParameterName, not the generated key.
		/// </summary>
		public override bool Contains(string value)
		{
			return IndexOf(value) != -1;
		}

		public override void CopyTo(Array array, int index)
		{
			_parameters.Values.CopyTo(array, index);
		}
	
		public override void Clear()
		{
			_parameters.Clear();
		}

		public override IEnumerator GetEnumerator()
		{
			return _parameters.Values.GetEnumerator();
		}

		protected override DbParameter GetParameter(int index)
		{
			return ((DbParameter)_parameters[index]);
		}
		
		protected override DbParameter GetParameter(string parameterName)
		{
			int index = IndexOf(parameterName);
			return index < 0 ? null : ((DbParameter)_parameters[index]);
		}

		/// <summary>
		/// When nothing matches, this returns -1.
		/// </summary>
		public override int IndexOf(object value)
		{
			int indice = 0;
			foreach (OdbcParameter par in _parameters.Values)
			{
				if (ReferenceEquals(par, value))
				{
					return indice;
				}
				indice++;
			}
			return -1;
		}

		/// <summary>
		/// Same as above: -1 means not found, and the comparison is against ParameterName.
		/// </summary>
		public override int IndexOf(string parameterName)
		{
			int indice = 0;
			foreach (OdbcParameter par in _parameters.Values)
			{
				// String.Equals compares ordinally and case-sensitively, so "@Id" does not match
				// "@id".
				if (String.Equals(par.ParameterName, parameterName))
				{
					return indice;
				}
				indice++;
			}
			return -1;
		}
		
		/// <summary>
		/// Generates a key the same way as Add, then places the entry at index, shifting later
		/// parameters and their bind numbers.
		/// </summary>
		public override void Insert(int index, object value)
		{
			int start = 0;
			string item;
			do
			{
				item = "Parameters" + start++.ToString();
			}
			while (_parameters.Contains(item));

			_parameters.Insert(index, item, value);
		}

		/// <summary>
		/// Matches by reference; if the object is absent the key stays empty and nothing is
		/// removed.
		/// </summary>
		public override void Remove(object value)
		{
			string key = "";
			foreach (DictionaryEntry entry in _parameters)
			{
				if (ReferenceEquals(entry.Value, value))
				{
					// Removal uses the generated key under which the entry is stored.
					key = (string)entry.Key;
					break;
				}
			}
			if (!String.IsNullOrEmpty(key))
			{
				_parameters.Remove(key);
			}
		}

		public override void RemoveAt(int index)
		{
			_parameters.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index >= 0)
			{
				_parameters.RemoveAt(index);
			}
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			// The passed DbParameter replaces the parameter stored at this slot.
			_parameters[index] = value;
		}

		/// <summary>
		/// A name that matches nothing gives index -1, which the OrderedDictionary indexer rejects
		/// with ArgumentOutOfRangeException.
		/// </summary>
		protected override void SetParameter(string parameterName, DbParameter value)
		{
			int index = IndexOf(parameterName);
			SetParameter(index, value);
		}

		public override int Count
		{
			get
			{
				return _parameters.Count;
			}
		}

		public override bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public override bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public override object SyncRoot
		{
			get
			{
				return null;
			}
		}

		internal bool IsVertica { get; set; }

		/// <summary>
		/// Parameter numbers start at 1 and follow collection order, and each parameter inherits
		/// the collection's IsVertica flag before it binds.
		/// </summary>
		internal void Bind(OdbcHandle stmtHandle)
		{
			short i = 1;

			foreach (OdbcParameter param in _parameters.Values)
			{
				param.IsVertica = IsVertica;
				param.BindParameter(stmtHandle, param, i++);
			}
		}

		/// <summary>
		/// Call after the statement has executed; it releases the unmanaged buffers each parameter
		/// allocated during Bind.
		/// </summary>
		internal void UnBind()
		{
			foreach (OdbcParameter param in _parameters.Values)
			{
				param.UnBindParameter();
			}
		}
	}
}
