/*
 * Wraps one column's ColumnData and exposes it through the column, data type, image and comment
 * interfaces. Datatype builds the display type text, DefaultValue normalises the stored default,
 * and QuoteInSql decides whether values need quotes. The user-defined type checks query the domain
 * list each time they are read, and Datatype can trigger that query.
 */
using System;
using System.Globalization;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Data;
using Quest.Common.Util.Extensions;
using Quest.Toad.SAP.Trl.SA.Domain;

namespace Quest.Toad.SAP.Trl.SA.Column
{
	public sealed class ColumnTrl : BaseTrl, ITrlColumn, ITrlDatatype, ITrlImages, ITrlComment
	{
		private ParameterDirection _direction;
		private ColumnData _columnData;

		public ColumnTrl(string database, string tableName, string owner, string columnName, object columnData, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ColumnTrl), database, tableName, owner, columnName, null, columnData, conn), conn)
		{
			Description = String.Format("Column {0}", columnName);
			_direction = ParameterDirection.Input;
			if (columnData != null)
			{
				// When columnData is null, _columnData stays null, and every member that reads it
				// throws. Callers must pass a ColumnData.
				_columnData = (ColumnData)columnData;
			}
		}

		public string RawDatatype
		{
			get
			{
				return _columnData.Datatype;
			}
		}

		#region User defined data type

		/// <summary>
		/// Every read builds a new DomainListTrl and fetches its nodes. It then looks for a domain
		/// whose Name equals RawDatatype exactly, with case counted.
		/// </summary>
		public bool IsUserDefindedtype
		{
			get
			{
				DomainListTrl domainListTrl = new DomainListTrl(Connection);
                var datatype = domainListTrl.GetTrls().Find(param => param.Name == RawDatatype);
                return datatype != null;
			}
		}

		public string UserDefindedDatatype
		{
			get
			{
				DomainListTrl domainListTrl = new DomainListTrl(Connection);
				var datatype = domainListTrl.GetTrls().Find(param => param.Name == RawDatatype);
				if (datatype != null)
				{
					// The `as` cast gives null for a non-DomainTrl match, and reading BaseType on
					// that throws.
					return (datatype as DomainTrl).BaseType;
				}
				else
				return string.Empty;
			}
		}

		#endregion

		public string Datatype
		{
			get
			{
				// Types in this list are returned bare with case ignored, so "INTEGER" stays
				// "INTEGER".
				if(_columnData.Datatype.In(new[] {
					"smallint", "date", "long binary", "time", "bigint", "long varbit", "long nchar", "integer", "long varchar", "timestamp", "tinyint",
						"uniqueidentifier", "xml" }, StringComparison.InvariantCultureIgnoreCase))
				{
					return _columnData.Datatype;
				}

				// IsUserDefindedtype is evaluated here, so a non-variable type outside the list
				// above costs a domain lookup.
				if (!_columnData.Variable && !IsUserDefindedtype)
				{
					// Numeric and decimal columns show precision and scale, e.g. "numeric(10, 2)";
					// other fixed types are shown bare.
					if (_columnData.Precision.HasValue && _columnData.Scale.HasValue
						&& _columnData.Datatype.In(new[] { "numeric", "decimal" }, StringComparison.InvariantCultureIgnoreCase))
					{
						return _columnData.Datatype + "(" + _columnData.Precision.ToString() + ", " + _columnData.Scale.ToString() + ")";
					}
				}

				// Variable types append Length, for example varchar with Length 30 gives
				// "varchar(30)", even when the type is user-defined.
				if (_columnData.Variable)
				{
					return _columnData.Datatype + "(" + _columnData.Length.ToString() + ")";
				}

				return _columnData.Datatype;
			}
		}
		public bool Identity { get { return _columnData.Identity; } }
		public int Length { get { return _columnData.Length; } }
		public int? Precision { get { return _columnData.Precision; } }
		public int? Scale { get { return _columnData.Scale; } }
		public int ColumnID { get { return _columnData.ColumnID; } }
		public ColumnData ColumnData { get { return _columnData; } }
		/// <summary>
		/// Plain settable properties that are not copied from ColumnData's matching fields.
		/// </summary>
		public bool IsEncryptedOrCompressed { get; set; }
		public bool IsUserType { get; set; }
		public bool QuoteInSql
		{
			get
			{
				// The name is lower-cased and cut at the first '(' so "VARCHAR(30)" matches
				// "varchar". Any type not listed falls back to the Variable flag.
				string ds = _columnData.Datatype.ToLower();
				int pos = ds.IndexOf("(");
				if (pos != -1)
				{
					ds = ds.Substring(0, pos);
				}

				switch (ds)
				{
					case "date":
					case "datetime":
					case "enum":
					case "text":
					case "string":
					case "time":
					case "timestamp":
					case "univarchar":
					case "unichar":
					case "unitext":
					case "varchar":
					case "sysname":
					case "longsysname":
					case "nchar":
					case "smaldatetime":
						return true;
				}

				return _columnData.Variable;
			}
		}

		public ParameterDirection Direction
		{
			get
			{
				return _direction;
			}
			set
			{
				_direction = value;
			}
		}

		public int ImageIndex
		{
			get { return 157; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		public bool AllowNulls
		{
			get { return _columnData.AllowNull; }
		}

		public bool PrimaryKey
		{
			get { return _columnData.PartOfPK; }
		}

		public object DefaultValue
		{
			get
			{

				// The test uses the display Datatype, so only types beginning "date" take the date
				// branch. "time" and "smalldatetime" take the trimming branch.
				if (!Datatype.StartsWith("date"))
				{
					if (_columnData.DefaultValue is string && !string.IsNullOrEmpty((string)_columnData.DefaultValue))
					{
						// Single quotes are removed from both ends, so "'abc'" becomes "abc".
						return ((string)_columnData.DefaultValue).Trim(new char[] { '\'' });
					}

					return _columnData.DefaultValue;
				}

				if (_columnData != null && _columnData.DefaultValue != null && !string.IsNullOrEmpty(_columnData.DefaultValue.ToString()))
				{
					DateTime dateval;
					// Text containing both '/' and '-' goes to Convert.ToDateTime under the
					// current culture, and a failure there is not caught. Any other text must be
					// an eight-digit yyyyMMdd value, or the raw default is returned.
					if (_columnData.DefaultValue.ToString().IndexOf("/") != -1 && _columnData.DefaultValue.ToString().IndexOf("-") != -1)
					{
						dateval = Convert.ToDateTime(_columnData.DefaultValue.ToString().Replace("'", ""));
					}
					else
						try
						{
							dateval = DateTime.ParseExact(_columnData.DefaultValue.ToString().Replace("'", ""), "yyyyMMdd", CultureInfo.InvariantCulture);
						}
						catch
						{
							return _columnData.DefaultValue;
						}
					// Uses the 24-hour "HH" pattern.
					return dateval.ToString("MM/dd/yyyy HH:mm:ss");
				}

				// A date type with no default yields an empty string rather than null.
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the stored default unchanged, with no trimming or date reformatting.
		/// </summary>
		public object DefaultValueForGetScript
		{
			get
			{
				return _columnData.DefaultValue;
			}
		}

		public string Check
		{
			get
			{
				return _columnData.Check;
			}
		}

		public bool ReadOnly
		{
			get { return false; }
		}

		public string[] Categories
		{
			get
			{
				return null;
			}
		}

		public string Comment
		{
			get
			{
				// The ColumnData is read back from this node's own parsed string, not from
				// _columnData.
				SybaseTrlParser parser = new SybaseTrlParser(this);
				ColumnData data = parser.ExtraData<ColumnData>();
				return data.Comments;
			}
		}
	}
}
