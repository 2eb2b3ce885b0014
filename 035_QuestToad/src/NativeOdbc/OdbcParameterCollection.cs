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
		/// Items are stored under generated keys "Parameters0", "Parameters1", and so on, never
		/// under ParameterName. The loop picks the first unused number.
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
			// Gives the index of the new entry. Since Add appends, this is Count - 1.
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
		/// This matches on parameter values, not on parameter objects or names.
		/// </summary>
		public override bool Contains(object value)
		{
			foreach (OdbcParameter par in _parameters.Values)
			{
				if (par.Value != null)
				{
					if (par.Value.Equals(value))
					{
						return true;
					}
				}
			}
			return false;

		}

		/// <summary>
		/// Looks up the generated key, not ParameterName.
		/// </summary>
		public override bool Contains(string value)
		{
			return _parameters.Contains(value);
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
			return ((DbParameter)_parameters[parameterName]);
		}

		/// <summary>
		/// When nothing matches, this returns Count instead of -1.
		/// </summary>
		public override int IndexOf(object value)
		{
			int indice = 0;
			foreach (OdbcParameter par in _parameters.Values)
			{
				if (par.Value != null && par.Value.Equals(value))
				{
					break;
				}
				indice++;
			}
			return indice;
		}

		/// <summary>
		/// Same as above: Count means not found, and the comparison is against the generated keys.
		/// </summary>
		public override int IndexOf(string parameterName)
		{
			int indice = 0;
			foreach (string str in _parameters.Keys)
			{
				if (str.Equals(parameterName))
				{
					break;
				}
				indice++;
			}
			return indice;
		}
		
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

		public override void Remove(object value)
		{
			string key = "";
			foreach (OdbcParameter par in _parameters.Values)
			{
				if (par.Value != null && par.Value.Equals(value))
				{
					// Removal uses ParameterName as the key, but entries are stored under
					// generated keys.
					key = par.ParameterName;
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
			_parameters.Remove(parameterName);
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			// The parameter stored at this slot gets the passed DbParameter assigned as its Value;
			// the slot itself is not replaced.
			DbParameter item = (DbParameter)_parameters[index];
			item.Value = value;
			_parameters[index] = item;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			DbParameter item = (DbParameter)_parameters[parameterName];
			item.Value = value;
			_parameters[parameterName] = item;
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

		internal void Bind(OdbcHandle stmtHandle)
		{
			// ODBC numbers parameters from 1, in insertion order.
			short i = 1;

			foreach (OdbcParameter param in _parameters.Values)
			{
				param.IsVertica = IsVertica;
				param.BindParameter(stmtHandle, param, i++);
			}
		}

		internal void UnBind()
		{
			foreach (OdbcParameter param in _parameters.Values)
			{
				param.UnBindParameter();
			}
		}
	}
}
