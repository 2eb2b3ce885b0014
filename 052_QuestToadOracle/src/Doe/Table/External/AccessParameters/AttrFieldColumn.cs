/*
 * Property-grid object for one field-to-column mapping in an external table's access parameters.
 * It holds a field name, a column name, a date flag, the table column order, and begin and end
 * positions. Every setter stores a value only when it differs from the current one. It then
 * invokes the table attributes' change delegate and the base properties-updated notification, in
 * that order. The field name given to the constructor is stored without raising any notification.
 */
using System;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Enums;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters {
	[PropertySort(PropertySortMode.CategorizedAlphabetical)]
    public sealed class AttrFieldColumn: GlobalizedObject {
		// Задать делегата, который будет вызываться при изменении одного из параметров
		private AttributesChangedEventHandler _attrChangedDelegate;
		// Параметры таблицы, для которой генерится скрипт
		private TableAttributes _tableAttributes;

		/// <summary>
		/// Defaults are an empty column name, not a date, table column order 1, and both positions
		/// 0.
		/// </summary>
		private string _fieldName = "";
		private string _columnName = "";
		private bool _isDate = false;
		private int _tableColumnOrder = 1;
		private int _posBeg = 0;
		private int _posEnd = 0;


		public AttrFieldColumn(TableAttributes tableAttributes, string fieldName)
		{
			// Сохранить ссылку на атрибуты таблицы
			_tableAttributes = tableAttributes;

			// Инициализировать делегат, который будет вызываться при изменении атрибута
			_attrChangedDelegate = _tableAttributes.AttributesChangedDelegate;

			// Stored directly, bypassing the FieldName setter, so construction raises no change
			// notification.
			_fieldName = fieldName;
		}






        //-----------------------------------------------------------
        //
        // Properties
        //
        //-----------------------------------------------------------

		[PropertyOrder(0)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Field Name")]
		public string FieldName
		{
			get { return _fieldName; }
			set 
			{
				if (_fieldName != value)
				{
					_fieldName = value;		
					notifyAboutChanges();
				}
			}
		}


		/// <summary>
		/// Shares PropertyOrder 0 with FieldName, so the order attribute alone does not separate
		/// the two.
		/// </summary>
		[PropertyOrder(0)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Column Name")]
		public string ColumnName
		{
			get { return _columnName; }
			set 
			{
				if (_columnName != value)
				{
					_columnName = value;

					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(1)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Is Date")]
		public bool IsDate
		{
			get { return _isDate; }
			set 
			{
				if (_isDate != value)
				{
					_isDate = value;		
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(2)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Table Column Order")]
		public int TableColumnOrder
		{
			get { return _tableColumnOrder; }
			set 
			{
				if (_tableColumnOrder != value)
				{
					_tableColumnOrder = value;		
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(3)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Begin Position")]
		public int PositionBegin
		{
			// Nothing here ties PositionBegin to PositionEnd. Any int is stored, including a begin
			// after the end or a negative value.
			get { return _posBeg; }
			set 
			{
				if (_posBeg != value)
				{
					_posBeg = value;		
					notifyAboutChanges();
				}
			}
		}

	
		[PropertyOrder(4)]
		[GlobalizedCategory("General")]
		[GlobalizedName("End Position")]
		public int PositionEnd
		{
			get { return _posEnd; }
			set 
			{
				if (_posEnd != value)
				{
					_posEnd = value;		
					notifyAboutChanges();
				}
			}
		}



        //-----------------------------------------------------------
        //
        // Other members
        //
        //-----------------------------------------------------------

		private void notifyAboutChanges()
		{
			// The delegate comes from the table attributes and is called once per real change.
			_attrChangedDelegate(this, new EventArgs());

			OnPropertiesUpdated(this, null);
		}
    }
}
