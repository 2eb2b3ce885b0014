/*
 * Static helpers shared by the Oracle object editors. They quote and unquote identifiers through
 * the Oracle scheme, build schema Trls and printable schema or object names, and normalize typed
 * numbers and storage sizes. They also read FastRow fields with fallbacks and paint grid cells
 * that differ from an original table. The numeric helpers build on RemoveNonNumber and
 * ConvertToInt: digits are extracted first and then parsed, with a fallback value whenever parsing
 * fails.
 */
using System;
using System.Data;
using System.Text;

using ActiproSoftware.SyntaxEditor;

using DevExpress.XtraGrid.Views.Base;

using Quest.FastData;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Editor;
using Quest.Toad.Exceptions;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Doe.Utils
{
	public sealed class DoeUtils
	{
		/// <summary>
		/// Display strings are fetched through Global.GetString once, when the type is initialized,
		/// and exposed read-only by the properties below.
		/// </summary>
		private static string defaultDataType         = Quest.Toad.Util.Global.GetString("VARCHAR2");
		private static string defaultDataTypeLength   = Quest.Toad.Util.Global.GetString("30");
		private static string defaultValueString      = Quest.Toad.Util.Global.GetString("Default");
		private static string unlimitedValueString    = Quest.Toad.Util.Global.GetString("Unlimited");
		private static string allValueString          = Quest.Toad.Util.Global.GetString("All");
		private static string allIdentifier           = Quest.Toad.Util.Global.GetString("(All)");
		private static string computeValueString      = Quest.Toad.Util.Global.GetString("Compute");

		public const string UnlimitedValue            = "2147483645";

		public static string DefaultDataType          { get { return defaultDataType; } }
		public static string DefaultDataTypeLength    { get { return defaultDataTypeLength; } }
		public static string DefaultValueString       { get { return defaultValueString; } } 
		public static string UnlimitedValueString     { get { return unlimitedValueString; } } 
		public static string AllValueString           { get { return allValueString; } } 
		public static string AllIdentifier            { get { return allIdentifier; } } 
		public static string ComputeValueString       { get { return computeValueString; } } 

		public static string QuoteSql(string name)
		{
            OracleScheme scheme = new OracleScheme();
            // Names that do not need quoting are returned unchanged; otherwise the scheme produces
            // the quoted form.
            if( scheme.NeedsQuoteInSql( null, name ) )
            {
                return scheme.Quote( null, name, true );
            }
            else
            {
                return name;
            }
		}

		public static string QuoteLiteralname(string name)
		{
			var scheme = TrlScheme.SchemeHandler("oracle");
			return scheme.Quote(null, name, false);
		}

		public static string UnquoteSql(string name)
		{
			var scheme = TrlScheme.SchemeHandler("oracle");
			return scheme.Unquote(null, name, true);
		}


		/// <summary>
		/// The parser is rebuilt from BaseTrl so only the base part of the given Trl is kept before
		/// Schema and Type are set, and the result uses the caller's connection. A null or empty
		/// schema yields null, which SchemaName turns into an empty string.
		/// </summary>
		public static ITrl CreateSchemaTrl(ITrl trl, string schema)
		{
            if ( !string.IsNullOrEmpty( schema ) )
            {
                var parser = new TrlParser( trl );
                parser = new TrlParser( parser.BaseTrl );
                parser.Schema = schema;
                parser.Type = "SCHEMA";
                return parser.CreateTrl( trl.Connection );
            }

			return null;
		}

		public static string SchemaName(ITrl schema)
		{
			if (schema != null)
			{
				var schemaParser = new TrlParser(schema);                
                return QuoteSql(schemaParser.Schema);
			}

			return string.Empty;
		}

		public static string ObjectName(ITrl trl)
		{
            if( trl != null )
            {
                ColumnTrl columnTrl = trl as ColumnTrl;
                if( columnTrl != null )
                {
                    // Unquoting first and quoting again normalizes a column name that may already
                    // carry quotes, so it is not quoted twice.
                    return QuoteSql( UnquoteSql( columnTrl.Name ) );
                }
                else
                {
                    TrlParser parser = new TrlParser( trl );
                    return QuoteSql( parser.DatabaseObject );
                }
            }

            return string.Empty;
		}

		/// <summary>
		/// Returns possibleValue or defaultValue when the text matches them; otherwise it returns
		/// the parsed number clamped to the range minValue to maxValue. With a range of 0 to 10,
		/// "-5abc" gives the digits "5", the leading minus restores "-5", and the result is "0".
		/// Text with no digits gives defaultValue.
		/// </summary>
		public static string ValidateInteger(string sourceStr, int minValue, int maxValue, string possibleValue, string defaultValue)
		{
			string tmpString = sourceStr.Trim();

			if (tmpString.ToUpper() == possibleValue.ToUpper()) //if has required text
				return possibleValue;

			string stringDigit = RemoveNonNumber(tmpString.ToCharArray());

			if (String.Compare(stringDigit,possibleValue,true)==0) //try all numbers
				return possibleValue;

			if (String.Compare(stringDigit,defaultValue,true)==0) //try all numbers
				return defaultValue;

			// RemoveNonNumber drops the sign, so it is restored only when the trimmed text starts
			// with '-'.
			if ((tmpString.Length > 0) && (tmpString[0]=='-')) //if has minus sign
				stringDigit = "-" + stringDigit;

			int digit = ConvertToInt(stringDigit,-1);

			bool isConvertableToInt = ConvertableToInt(stringDigit);

			if (!isConvertableToInt) 
				return defaultValue;

			if (digit < minValue) 
				return minValue.ToString();
			
			if (digit > maxValue) 
				return maxValue.ToString();

			return digit.ToString();
		}

		/// <summary>
		/// Reads the digits of a string as a non-negative number.
		/// </summary>
		/// <param name="str">The string to convert.</param>
		/// <returns>The number as a string, or the Default value string if no number could be read.</returns>
		public static string GrepStringDefault(string str)
		{
			string numStr = RemoveNonNumber(str.ToCharArray());

			if( numStr == string.Empty )
			{
				return DefaultValueString;
			}
			
			int val = ConvertToInt( numStr, -1 );

			if( val >= 0 )
			{
				return val.ToString();
			}

			return DefaultValueString;
		}
		/// <summary>
		/// Reads a string as the Unlimited value or as a non-negative number.
		/// </summary>
		/// <param name="str">The string to convert.</param>
		/// <returns>The Unlimited value string, the number as a string, or the Default value string if no number could be read.</returns>
		public static string GrepStringUnlimited(string str)
		{
			// Either the raw UnlimitedValue number or the Unlimited text, compared without case,
			// maps to the Unlimited display string.
			if (str==UnlimitedValue || String.Compare(str,UnlimitedValueString ,true)==0)
				return UnlimitedValueString;

			string stringNumber = RemoveNonNumber(str.ToCharArray());

			if (String.Empty == stringNumber)
				return DefaultValueString;

			// The digits carry no sign here, so the -1 fallback appears only on overflow; for
			// example, "99999999999" yields Default.
			int digit = ConvertToInt(stringNumber,-1);

			if (digit >=0)
				return digit.ToString();

			return DefaultValueString;
		}

		/// <summary>
		/// Divides valueIn by 1024 into kilobytes and picks the largest unit that divides evenly.
		/// For example, 1048576 gives kb 1024 and mb 1, so the result is "1" Megabyte. 1073741824
		/// gives mb 1024 and gb 1, so the result is "1" Gigabyte. 1500 gives "1" Kilobyte after
		/// truncation. Non-integer input is returned unchanged as Kilobyte.
		/// </summary>
		public static void UnitParse(string valueIn, out string valueResult, out EnumStorageUnit unitEnum)
		{
			int fixnum = 0;
			int kb     = 0;
			int mb     = 0;
			int gb     = 0;

			valueResult = valueIn;
			unitEnum = EnumStorageUnit.Kilobyte;

			if (Int32.TryParse(valueIn, out fixnum))
			{
				kb = fixnum / 1024;
				mb = kb / 1024;
				gb = mb / 1024;
				valueResult = kb.ToString();
				unitEnum = EnumStorageUnit.Kilobyte;

				if ( (kb % 1024 ==0) && (mb > 0 ))
				{
					valueResult = mb.ToString();
					unitEnum = EnumStorageUnit.Megabyte;
				}

				if ( (mb % 1024 ==0) && (gb > 0) )
				{
					valueResult = gb.ToString();
					unitEnum = EnumStorageUnit.Gigabyte;
				}
			}
		}

		/// <summary>
		/// Gigabyte values are written as megabytes, so "2" becomes "2048M". Other units append the
		/// first letter of the enum name, so "10" with Megabyte becomes "10M". Text that is not an
		/// integer is returned as is.
		/// </summary>
		public static string GetUnitsValue(string extent, EnumStorageUnit units)
		{
			int extentValue;
			
			if ( Int32.TryParse(extent, out extentValue))
			{
				if ( units == EnumStorageUnit.Gigabyte)
				{
					int gb = extentValue;
					int mb = gb * 1024;
					return mb + "M";
				}

				return extent + units.ToString()[0];
			}

			return extent;
		}

		public static string GetUnitsValue(int extent, EnumStorageUnit units)
		{
			string strValue = String.Empty;
			// The product is used only in the Gigabyte case, which is again expressed in
			// megabytes.
			int iValue = extent * 1024;

			if ( units == EnumStorageUnit.Gigabyte)
			{
				strValue = iValue.ToString() + "M" ;
			}
			else
			{
				strValue = extent.ToString() + units.ToString()[0];
			}

			return strValue;
		}

		/// <summary>
		/// Any exception while reading or converting the field leaves the empty string.
		/// </summary>
		public static string DataRowFieldToString( FastRow dataRow, string fieldName )
		{
			var value = string.Empty;

			try
			{
				value = dataRow[fieldName].ToString().Trim();
			}
			catch
			{
			}

			return value;
		}

		/// <summary>
		/// Falls back to defaultValue both when the read throws and when the field holds null.
		/// </summary>
		public static object ReadField(FastRow dataRow, string fieldName, object defaultValue)
		{
			object value = defaultValue;

			try
			{
				value = dataRow[fieldName];
			}
			catch
			{
			}

			if (value == null)
				return defaultValue;
			
			return value;
		}

		public static void SetActiProColouring(Document actiProDocument)
		{
			string language = "SQL (Oracle)";
			actiProDocument.Language = EditorLanguages.LanguageForKey(language);
		}

		private static void SetCellBackColor(DevExpress.Utils.AppearanceObject appearance)
		{
			appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			appearance.BackColor    = System.Drawing.Color.FromArgb(255, 255, 128);
			appearance.BackColor2   = System.Drawing.Color.FromArgb(255, 255, 192);
		}

		/// <summary>
		/// Names not starting with a double quote are uppercased before unquoting, while quoted
		/// names keep their case. So emp and EMP compare equal, but "emp" and EMP do not.
		/// </summary>
		public static int NameCompare(string str1,string str2)
		{
			string trimStr1 = str1.Trim();
			string trimStr2 = str2.Trim();

			if ((trimStr1.Length > 0) && (trimStr1[0]!='"'))
				trimStr1 = trimStr1.ToUpper();

			if ((trimStr2.Length > 0) && (trimStr2[0]!='"'))
				trimStr2 = trimStr2.ToUpper();

			trimStr1 = UnquoteSql(trimStr1);
			trimStr2 = UnquoteSql(trimStr2);

			return string.Compare(trimStr1, trimStr2);
		}

		public static void MarkAlteredCell(FastTable workTable, FastTable originalTable, RowCellCustomDrawEventArgs e)
		{
			// The row handle must exist in the original table and the work table must have rows.
			// Rows whose first column holds the All identifier are never highlighted.
			if ((originalTable.Rows.Count > 0) && (originalTable.Rows.Count > e.RowHandle) && (workTable.Rows.Count >0))
			{
				FastRow workRow     = workTable.Rows[e.RowHandle];

				if (!workRow[0].ToString().Equals(AllIdentifier))
				{
					// Any exception during the comparison leaves the cell with its normal
					// appearance.
					try
					{
						if (workRow[e.Column.FieldName].ToString() != originalTable.Rows[e.RowHandle][e.Column.FieldName].ToString())
						{
							SetCellBackColor(e.Appearance);
						}
					}
					catch {}
				}
			}
		}

		public static int ConvertToInt(object value, int defaultValue)
		{
			int intValue = defaultValue;

			if (value == null)
			{
				return defaultValue;
			}
			else if (Int32.TryParse(value.ToString().Trim(), out intValue))
			{
				return intValue;
			}
			else
			{
				return defaultValue;
			}
		}

		public static bool ConvertableToInt(object value)   
		{
			if (value == null)
			{
				return false;
			}

			Int32 intValue;
			return Int32.TryParse(value.ToString().Trim(), out intValue);
		}

		/// <summary>
		/// Keeps only the digits 0 to 9 in their original order, so signs, separators and spaces
		/// are dropped and "1,024 K" becomes "1024".
		/// </summary>
		internal static string RemoveNonNumber (char[] arrCh)
		{
			StringBuilder strDigit = new StringBuilder();

			string digits = "0123456789";

			for (int i=0;i<arrCh.Length;i++)
			{
				if (digits.Contains(arrCh[i].ToString()))
					strDigit.Append(arrCh[i]);
			}
			return strDigit.ToString();
		}
	}
}
