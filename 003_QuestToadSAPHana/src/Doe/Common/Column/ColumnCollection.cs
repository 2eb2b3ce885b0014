using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Doe.Common.Editor.CollectionEditor;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.Common.Column
{
	/// <summary>
	/// A collection that stores <see cref='ColumnProperties'/> objects.
	/// </summary>
	[TypeConverter(typeof(ColumnCollectionConverter))]
	public sealed class ColumnCollection : CollectionBase
	{
		#region Status Field
		private IList<string> _ilstCompareIgnorePropertiesNames = null;
		#endregion

		/// <summary>
		/// Initializes a new instance of <see cref='ColumnCollection'/>.
		/// </summary>
		public ColumnCollection()
		{
		}

		#region ObjectType
		private ToadObjectType _toadObjectType;
		#endregion

		#region Connection
		private Quest.Toad.Db.IConnection _iconnection = null;

		/// <summary>
		/// Get connection of the object in this operator.
		/// </summary>
		public Quest.Toad.Db.IConnection Connection
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this._iconnection;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				this._iconnection = value;
			}
		}
		#endregion

		/// <summary>
		/// Return  a string  representation of this <see cref='ColumnCollection'/>.
		/// </summary>
		/// <returns>a string  representation of this <see cref='ColumnCollection'/>.</returns>
		public static string ConvertToString(ColumnCollection columns)
		{

			// Each column's DisplayString is joined with ", " and no trailing separator. For
			// example, "A INTEGER" and "B VARCHAR(10)" give "A INTEGER, B VARCHAR(10)". An empty
			// collection gives an empty string.
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			for (int i = 0; i < columns.Count; i++)
			{
				ColumnProperties column = columns[i];
				result.Append(column.DisplayString());
				if (i + 1 < columns.Count)
				{
					result.Append(", ");
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Represents the entry at the specified index of the <see cref='ColumnCollection'/>.
		/// </summary>
		public ColumnProperties this[int index]
		{
			get
			{
				// The cast cannot fail for stored items, because OnValidate admits only
				// ColumnProperties.
				return ((ColumnProperties)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds a <see cref='ColumnProperties'/> to the 
		/// <see cref='ColumnCollection'/> .
		/// </summary>
		/// <param name="value">The <see cref='ColumnProperties'/> to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		public int Add(ColumnProperties value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Returns the index of a <see cref='ColumnProperties'/> in 
		/// the <see cref='ColumnCollection'/> .
		/// </summary>
		/// <param name="value">The <see cref='ColumnProperties'/> to locate.</param>
		/// <returns>The index of <paramref name="value"/> in the 
		/// <see cref='ColumnCollection'/>, if found; otherwise, -1.</returns>
		public int IndexOf(ColumnProperties value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts a <see cref='ColumnProperties'/> into the <see cref='ColumnCollection'/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index where <paramref name="value"/> should be inserted.</param>
		/// <param name="value">The <see cref='ColumnProperties'/> to insert.</param>
		public void Insert(int index, ColumnProperties value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes a specific <see cref='ColumnProperties'/> from the <see cref='ColumnCollection'/> .
		/// </summary>
		/// <param name="value">The <see cref='ColumnProperties'/> to remove.</param>
		public void Remove(ColumnProperties value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Determines if a value is in the <see cref='ColumnCollection'/> .
		/// </summary>
		/// <param name="value">The <see cref='ColumnProperties'/> to locate.</param>
		/// <returns>
		/// <see langword="true"/> if the value is in the <see cref='ColumnCollection'/>; 
		/// otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(ColumnProperties value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// <see cref='System.Collections.CollectionBase.OnInsert'/>
		/// </summary>
		protected override void OnInsert(int index, Object value)
		{
			// CollectionBase calls OnValidate before OnInsert, so only a ColumnProperties reaches
			// this point and the as-cast is never null.
			ColumnProperties item = value as ColumnProperties;
			// Only a null name is replaced. An empty or blank name is kept as it is.
			if (item.ColumnName == null)
			{
				// This tries candidate numbers from 1 upward and takes the first name that no
				// stored column already has, ignoring case. If the names for 1 and 2 are taken in
				// any casing, the name for 3 is used. The new item is not yet in the list, so it
				// never collides with itself.
				int i = 1;
				while (true)
				{
					// The localized format must contain {0}. Without it every candidate is the
					// same text, and once that text is taken no unique name is ever found.
					string columnName = String.Format(Quest.Toad.Util.Global.GetString("COLUMN{0}"), i++);
					bool unique = true;
					foreach (ColumnProperties column in this.List)
					{
						if (String.Compare(column.ColumnName, columnName, true) == 0)
						{
							unique = false;
							break;
						}
					}
					if (unique)
					{
						item.ColumnName = columnName;
						break;
					}

				}
			}
		}

		/// <summary>
		/// This method is called when Remove method is done.
		/// </summary>
		protected override void OnRemove(int index, Object value)
		{
			//do nothing.
		}

		/// <summary>
		/// This method is called when Set method is done.
		/// </summary>
		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			//do nothing.
		}

		/// <summary>
		/// <see cref='System.Collections.CollectionBase.OnValidate'/>
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// This runs before every add, insert, set and remove, so the collection holds only
			// exact ColumnProperties instances.
			if (value.GetType() != typeof(ColumnProperties))
				throw new ArgumentException(string.Format("value must be of type {0}.", typeof(ColumnProperties).FullName),
					"value");
		}

		#region Compare Part

		/// <summary>
		/// Names of the properties ignored when comparing.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<string> CompareIgnorePropertiesNames
		{
			get
			{
				// The list is created on first access and the same instance is returned
				// afterwards. Names added by callers therefore persist for this collection.
				if (this._ilstCompareIgnorePropertiesNames == null)
				{
					this._ilstCompareIgnorePropertiesNames = CompareIgnorePropertiesNames_ParametersCollection;
				}
				return this._ilstCompareIgnorePropertiesNames;
			}
		}

		/// <summary>
		/// Default list of the properties ignored when comparing.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private static IList<string> CompareIgnorePropertiesNames_ParametersCollection
		{
			get
			{
				// A new empty list is built on every call, so collections never share one ignore
				// list.
				return new List<string>();
			}
		}

		#endregion

		public ToadObjectType ObjectType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this._toadObjectType;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				_toadObjectType = value;
			}
		}
	}

	/// <summary>
	/// Only conversion to string is customized, giving the single-line text from ConvertToString.
	/// Every other conversion uses the default TypeConverter behaviour.
	/// </summary>
	internal sealed class ColumnCollectionConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
		{

			if ((destType == typeof(string)) && (value is ColumnCollection))
			{
				string result = ColumnCollection.ConvertToString((ColumnCollection)value);
				return result;
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
