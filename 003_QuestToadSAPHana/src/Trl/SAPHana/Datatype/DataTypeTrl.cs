/*
 * Describes one SAP HANA datatype by its name plus size facets (variable length, precision, scale,
 * length) and turns it into text in several forms. DataType renders a column-definition string,
 * SQLTypeToStoreType maps the name to the name of an SQL_Data_Type member, and TypeNeedsToBeQuoted
 * decides from a type string whether its values need quotes. The name always comes from the
 * parser's DatabaseObject, so Name, ToString and every mapping go by that one value.
 */
using System;
using System.Data.Common;
using Quest.Common.Util.Extensions;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.SAPHana.Trl.SAPHana.Datatype
{
	using SAPHana = Quest.Toad.SAPHana;

	/// <summary>
	/// Represents a SAPHana DataType
	/// </summary>
	public sealed class DataTypeTrl : ObjectTrl
	{
		private bool _variablelength;
		private int? _precision = null;
		private int? _scale = null;
		/// <summary>
		/// Starts at 0 rather than null, and the constructor does not set it; callers such as
		/// RowDataTypeListTrl assign Length afterwards, which may set it to null.
		/// </summary>
		private int? _length = 0;
		private bool _isUserType = false;

		/// <summary>
		/// Initialize a new instance of DataType
		/// </summary>
		public DataTypeTrl(string schema, string datatype, IConnection conn, bool variablelength, int? precision, int? scale, bool isUserType)
			: base(TrlStrings.CreateNewStringTrl(typeof(DataTypeTrl), schema, datatype, null, null, conn), conn)
		{
			_variablelength = variablelength;
			_precision = precision;
			_scale = scale;
			_isUserType = isUserType;
		}

		/// <summary>
		/// Gets true if the string size can be changed.
		/// </summary>
		public bool VariableLength
		{
			get { return _variablelength; }
		}

		/// <summary> 
		/// Gets the size of the number
		/// </summary>
		public int? Precision
		{
			set { this._precision = value; }
			get { return _precision; }
		}

		/// <summary> 
		/// Gets the number of decimals after the decimal spot.
		/// </summary>
		public int? Scale
		{
			set { this._scale = value; }
			get { return _scale; }
		}

		/// <summary>
		/// Returns the size of string
		/// </summary>
		public int? Length
		{
			set { this._length = value; }
			get { return _length; }
		}

		public bool IsUserType
		{
			get { return _isUserType; }
		}

		/// <summary>
		/// True only for the eight integer-like names listed, compared case-insensitively under the
		/// invariant culture; for example "INTEGER" yields true and "decimal" false.
		/// </summary>
		public bool CanSetIdentity
		{
			get
			{
				if (Name.Equals("bigint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("integer", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("smallint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("tinyint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase) ||
                    Name.Equals("numeric", StringComparison.InvariantCultureIgnoreCase)
					)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// A datatype node has no children, so an empty collection is returned on every call.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			var trls = new TrlCollection();
			return trls;
		}

		public override string Name
		{
			get
			{
				return Parser.DatabaseObject;
			}
		}

		public string DataType
		{
			get
			{
				string dataType = Parser.DatabaseObject;

				// Precision and scale are appended only when both are set and the uppercased name
				// does not contain "INT"; for example DECIMAL with precision 10 and scale 2 gives
				// "DECIMAL(10, 2)", while a variable-length VARCHAR with length 50 falls to the
				// next branch and gives "VARCHAR(50)".
				if (_precision != null && _scale != null && dataType.ToUpper().IndexOf("INT") < 0)
				{
					return dataType + "(" + _precision + ", " + _scale + ")";
				}
				else if (_variablelength)
				{
					return dataType + "(" + _length + ")";
				}
				return dataType;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Compares the uppercased Name against fixed names in order and returns the matching
		/// SQL_Data_Type member name, sometimes with a size suffix; names not matched by any branch
		/// map to CS_STRING.
		/// </summary>
		public static string SQLTypeToStoreType(DataTypeTrl type)
		{
			string typeUpper = type.Name.ToUpper();
			if (typeUpper.In("TINYINT", "SMALLINT", "INT", "INTEGER"))
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_INT);
			}
			else if (typeUpper == "BIGINT")
			{
				// BIGINT maps to CS_FIXED with a fixed "(18,0)" suffix appended to the member
				// name.
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_FIXED) + "(18,0)";
			}
			else if(typeUpper == "REAL")
            {
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_FLOAT);
			}
			else if (typeUpper.In("DOUBLE", "FLOAT"))
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_DOUBLE);
			}
			else if (typeUpper.StartsWith("FLOAT("))
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_DOUBLE);
			}
			else if (typeUpper == "DECIMAL")
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_DECIMAL_FLOAT);
			}
			else if (typeUpper.StartsWith("DECIMAL("))
			{
				// Precision and Scale must both have values here, since .Value on an empty
				// nullable throws InvalidOperationException; with precision 10 and scale 2 the
				// suffix is "(10,2)".
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_FIXED) +
					string.Format("({0},{1})", type.Precision.Value, type.Scale.Value);
            }
			else if (typeUpper == "SMALLDECIMAL")
			{
				return Enum.GetName(typeof(SQL_Data_Type),SQL_Data_Type.CS_SDFLOAT);
			}
			else if (typeUpper.In("VARCHAR", "NVARCHAR", "CLOB", "NCLOB"))
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_STRING);
			}
			else if (typeUpper == "ALPHANUM")
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_ALPHANUM);
			}
			else if (typeUpper.In("BLOB", "VARBINARY"))
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_RAW);
			}
			else if (typeUpper == "DATE")
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_DAYDATE);
			}
			else if (typeUpper == "TIME")
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_SECONDTIME);
			}
			else if (typeUpper == "TIMESTAMP")
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_LONGDATE);
			}
			else if (typeUpper == "SECONDDATE")
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_SECONDDATE);
			}
			else
			{
				return Enum.GetName(typeof(SQL_Data_Type), SQL_Data_Type.CS_STRING);
			}
		}

		public static bool TypeNeedsToBeQuoted(string dataType)
		{
			// Lowercases the type and cuts it at the first "(", so "VARCHAR(20)" becomes "varchar"
			// and returns true, while "integer" returns false.
			string fixedType = dataType.ToLower();

			int bracketPos = fixedType.IndexOf("(");
			if (bracketPos != -1)
			{
				fixedType = fixedType.Substring(0, bracketPos);
			}

			switch (fixedType)
			{
				case "char":
				case "date":
				case "datetime":
				case "enum":
				case "longsysname":
				case "nchar":
				case "nvarchar":
				case "smalldatetime":
				case "string":
				case "sysname":
				case "text":
				case "time":
				case "timestamp":
				case "univarchar":
				case "unichar":
				case "unitext":
				case "varchar":
					return true;
				default:
					return false;
			}
		}

		public override int ImageIndex
		{
			get { return 323; }
		}
	}
}
