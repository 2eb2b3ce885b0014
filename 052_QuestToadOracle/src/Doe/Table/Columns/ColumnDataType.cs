using System;
using System.Collections;

using Quest.Toad.Oracle.Doe.Common.Enums;

namespace Quest.Toad.Oracle.Doe.Table.Columns
{
	/// <summary>
	/// Summary description for ColumnDataType.
	/// </summary>
	public sealed class ColumnDataType
	{
		#region static members
		private static ArrayList _dataTypesObjectList;
		private static ArrayList _dataTypesWithMandatoryLength;
		private static ArrayList _dataTypesWithOptionalLength;
		private static ArrayList _dataTypesWithByteChar;
		private static Hashtable _lengthRestriction = new Hashtable();
		private static Hashtable _precisionRestriction = new Hashtable();
		private static Hashtable _scaleRestriction = new Hashtable();
		private static Hashtable _fspRestriction = new Hashtable();
		private static Hashtable _yearPRestriction = new Hashtable();
		private static Hashtable _dayPRestriction = new Hashtable();
        #endregion
        #region static
        /// <summary>
        /// This fills one table per kind of modifier. A type's presence in a table is what the
        /// With* properties report, and its entry supplies the min/max bounds and the
        /// possible/default strings. INTERVAL__DAY__TO__SECOND appears in both the fsp and the dayP
        /// tables because it takes two separate precisions.
        /// </summary>
        static ColumnDataType()
        {
			#region	value restriction
			//string	VARCHAR2
			appendHash(_lengthRestriction, EnumBuiltInDatatype.VARCHAR2, 1, 4000, "1", "4000");
			//string	CHAR
			appendHash(_lengthRestriction, EnumBuiltInDatatype.CHAR, 1, 2000, "1", "2000");
			//string	RAW
			appendHash(_lengthRestriction, EnumBuiltInDatatype.RAW, 1, 255, "1", "255");
			//string	NVARCHAR2
			appendHash(_lengthRestriction, EnumBuiltInDatatype.NVARCHAR2, 1, 4000, "1", "4000");
			//string	CHAR__VARYING
			appendHash(_lengthRestriction, EnumBuiltInDatatype.CHAR__VARYING, 1, 4000, "1", "4000");
			//string	CHARACTER
			appendHash(_lengthRestriction, EnumBuiltInDatatype.CHARACTER, 1, 4000, "1", "4000");
			//string	CHARACTER__VARYING
			appendHash(_lengthRestriction, EnumBuiltInDatatype.CHARACTER__VARYING, 1, 4000, "1", "4000");
			//string	NATIONAL__CHAR
			appendHash(_lengthRestriction, EnumBuiltInDatatype.NATIONAL__CHAR,1,4000, "1", "4000");
			//string	NATIONAL__CHAR__VARYING
			appendHash(_lengthRestriction, EnumBuiltInDatatype.NATIONAL__CHAR__VARYING, 1, 4000, "1", "4000");
			//string	NATIONAL__CHARACTER
			appendHash(_lengthRestriction, EnumBuiltInDatatype.NATIONAL__CHARACTER, 1, 4000, "1", "4000");
			//string	NATIONAL__CHARACTER__VARYING
			appendHash(_lengthRestriction, EnumBuiltInDatatype.NATIONAL__CHARACTER__VARYING, 1, 4000, "1", "4000");
			//string	NCHAR
			appendHash(_lengthRestriction, EnumBuiltInDatatype.NCHAR, 1, 255, "1", "255");
			//string	NCHAR__VARYING
			appendHash(_lengthRestriction, EnumBuiltInDatatype.NCHAR__VARYING, 1, 4000, "1", "4000");
			//string	VARCHAR
			appendHash(_lengthRestriction, EnumBuiltInDatatype.VARCHAR, 1, 4000, "1", "4000");
			//string	UROWID
			appendHash(_lengthRestriction, EnumBuiltInDatatype.UROWID, 1, 4000, "1", "4000");

			//int		NUMBER
			appendHash(_precisionRestriction, EnumBuiltInDatatype.NUMBER, 1, 38, "", "");
			//int		FLOAT
			appendHash(_precisionRestriction, EnumBuiltInDatatype.FLOAT, 1, 126, "", "");
			//int		DECIMAL
			appendHash(_precisionRestriction, EnumBuiltInDatatype.DECIMAL, 1, 38, "", "");
			//int		NUMERIC 
			appendHash(_precisionRestriction, EnumBuiltInDatatype.NUMERIC, 1, 38, "", "");

			//int		NUMBER
			appendHash(_scaleRestriction, EnumBuiltInDatatype.NUMBER, -84, 127, "", "");
			//int		DECIMAL
			appendHash(_scaleRestriction, EnumBuiltInDatatype.DECIMAL, -84, 127, "", "");
			//int		NUMERIC 
			appendHash(_scaleRestriction, EnumBuiltInDatatype.NUMERIC, -84, 127, "", "");

			//fsp		TIMESTAMP
			appendHash(_fspRestriction, EnumBuiltInDatatype.TIMESTAMP, 0, 9, "", "");
			//fsp		TIMESTAMP__WITH__TIME__ZONE
			appendHash(_fspRestriction, EnumBuiltInDatatype.TIMESTAMP__WITH__TIME__ZONE, 0, 9, "", "");
			//fsp		TIMESTAMP__WITH__LOCAL__TIME__ZONE
			appendHash(_fspRestriction, EnumBuiltInDatatype.TIMESTAMP__WITH__LOCAL__TIME__ZONE, 0, 9, "", "");
			//fsp		INTERVAL__DAY__TO__SECOND
			appendHash(_fspRestriction, EnumBuiltInDatatype.INTERVAL__DAY__TO__SECOND, 0, 9, "", "");

			//yearp		INTERVAL__YEAR__TO__MONTH
			appendHash(_yearPRestriction, EnumBuiltInDatatype.INTERVAL__YEAR__TO__MONTH, 0, 9, "", "");

			//dayp		INTERVAL__DAY__TO__SECOND
			appendHash(_dayPRestriction, EnumBuiltInDatatype.INTERVAL__DAY__TO__SECOND, 0, 9, "", "");
			#endregion
        }
        #region static private methods
        /// <summary>
        /// append cdtEnum and restriction value into hashtable
        /// </summary>
        private static void appendHash(Hashtable hashtable, EnumBuiltInDatatype cdtEnum, int minValue, int maxValue, string possibleValue, string defaultValue)
        {
            RestrictionValues hrv = new RestrictionValues(cdtEnum, minValue, maxValue, possibleValue, defaultValue);
            // The key is the enum cast to int, and every lookup must cast the same way. A boxed
            // enum key would not equal a boxed int, so the With*, *Min and *Max members would
            // quietly report "no restriction". Hashtable.Add throws on a duplicate key, so each
            // type may appear only once per table. Otherwise the static constructor fails and the
            // whole class becomes unusable.
            hashtable.Add((int) cdtEnum, hrv);
        }
        #endregion
        #region static properties
        /// <summary>
        /// the dataTypes list with mandatory length
        /// </summary>
        static private ArrayList DataTypesWithMandatoryLength
		{
			get
			{
				if (_dataTypesWithMandatoryLength == null)
				{
					// These are the types whose length must be given. Every type listed here also
					// has an entry in _lengthRestriction, which supplies its bounds.
					_dataTypesWithMandatoryLength = new ArrayList();
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.VARCHAR2);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.CHAR);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.RAW);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NVARCHAR2);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NCHAR);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.CHAR__VARYING);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.CHARACTER);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.CHARACTER__VARYING);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NATIONAL__CHAR);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NATIONAL__CHAR__VARYING);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NATIONAL__CHARACTER);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NATIONAL__CHARACTER__VARYING);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NCHAR);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.NCHAR__VARYING);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.UROWID);
                    _dataTypesWithMandatoryLength.Add(EnumBuiltInDatatype.VARCHAR);
                }
				return _dataTypesWithMandatoryLength;
			}
		}
		/// <summary>
		/// the dataTypes list with optional length
        /// though now the predefined datatypes have no optional length
        /// keep this property for future use
		/// </summary>
		static private ArrayList DataTypesWithOptionalLength
		{
			get
			{
				if (_dataTypesWithOptionalLength == null)
				{
                    // This stays empty, so WithOptionalLength is false for every type at present.
                    _dataTypesWithOptionalLength = new ArrayList();
				}
				return _dataTypesWithOptionalLength;
			}
		}
		/// <summary>
		/// the dataTypes list with byte char
		/// </summary>
		static private ArrayList DataTypesWithByteChar
		{
			get
			{
				if (_dataTypesWithByteChar == null)
				{			
					// Only these types accept a BYTE or CHAR length qualifier. It is a narrower
					// set than the mandatory-length list, so NVARCHAR2, NCHAR and the other
					// national types report false here.
					_dataTypesWithByteChar = new ArrayList();
                    _dataTypesWithByteChar.Add(EnumBuiltInDatatype.VARCHAR2);
                    _dataTypesWithByteChar.Add(EnumBuiltInDatatype.CHAR);
                    _dataTypesWithByteChar.Add(EnumBuiltInDatatype.VARCHAR);
                }
				return _dataTypesWithByteChar;
			}
		}
		/// <summary>
		/// the dataTypes list, all dataTypes defined in EnumBuiltInDatatype
		/// </summary>
		public static ArrayList DataTypesObjectList
		{
			get
			{
				if (_dataTypesObjectList == null)
				{
					// This is built once on first access and then cached. It holds one
					// ColumnDataType per value from Enum.GetValues, including None, in enum value
					// order. Callers share these instances.
					_dataTypesObjectList = new ArrayList();
					foreach (object item in Enum.GetValues(typeof(EnumBuiltInDatatype)))
					{
                        EnumBuiltInDatatype cdtEnum = (EnumBuiltInDatatype)item;
						ColumnDataType newitem = new ColumnDataType(cdtEnum);
						_dataTypesObjectList.Add(newitem);
					}
				}
				return _dataTypesObjectList;
			}
		}
		/// <summary>
		/// the dataTypes list for UDT
		/// </summary>
		public static ArrayList DataTypesObjectListForUDT
		{
			get
			{
				// This builds a fresh copy so the removals below leave the shared cached list
				// intact. The elements themselves are the same ColumnDataType objects as in
				// DataTypesObjectList, so setting DataTypeEnum on one of them also changes the
				// cached list.
				ArrayList udtDataTypes = new ArrayList();
				foreach (object o in DataTypesObjectList)
				{
					udtDataTypes.Add(o);
				}
                removeDataType(udtDataTypes, EnumBuiltInDatatype.ROWID);
                removeDataType(udtDataTypes, EnumBuiltInDatatype.LONG__RAW);
                removeDataType(udtDataTypes, EnumBuiltInDatatype.LONG);
                // None is removed along with ROWID, LONG__RAW and LONG, so the UDT list offers
                // only concrete types that are not among those three.
                removeDataType(udtDataTypes, EnumBuiltInDatatype.None);
				return udtDataTypes;
			}
		}
		/// <summary>
		/// remove dataType from the array list
		/// </summary>
		private static void removeDataType(ArrayList arrDataTypes, EnumBuiltInDatatype dataTypeEnum)
		{
			// Only the first matching entry is removed. DataTypesObjectList builds one entry per
			// value returned by Enum.GetValues, so that entry is normally the only one.
			int idx = -1;
			for (int i = 0; i < arrDataTypes.Count; i++)
			{
				// Entries that are not ColumnDataType are skipped instead of causing a cast
				// failure.
				ColumnDataType data = arrDataTypes[i] as ColumnDataType;
				if (data != null && data.DataTypeEnum == dataTypeEnum)
				{
					idx = i;
					break;
				}
			}
			if (idx >= 0)
			{
				arrDataTypes.RemoveAt(idx);
			}
        }
        #endregion
		#endregion

		#region private members
        private EnumBuiltInDatatype _dataTypeEnum;
        #endregion

		#region ColumnDataType constructors
		/// <summary>
		/// constructor
		/// </summary>
		public ColumnDataType()
		{
		}
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="strDataType">dataType value like "VARCHAR2(40 BYTE)", "NUMBER(5,2)", etc.</param>
		public ColumnDataType(string strDataType)
		{
			// This delegates to ParseFromStr, so an unrecognized string yields a DataTypeEnum of
			// None.
			this.ParseFromStr(strDataType);
		}
		/// <summary>
		/// constructor
		/// </summary>
        public ColumnDataType(EnumBuiltInDatatype colDataTypeEnum)
		{
			// No validation is done here. Any enum value, including None, is accepted.
			this._dataTypeEnum = colDataTypeEnum;
		}
        #endregion

        #region ColumnDataType properties
        /// <summary>
        /// get/set DataTypeEnum
        /// </summary>
        public EnumBuiltInDatatype DataTypeEnum
		{
			get{return _dataTypeEnum;}
			set{_dataTypeEnum = value;}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with mandatory length
        /// </summary>
        public bool WithMandatoryLength
		{
			get
			{
				// ArrayList.Contains compares boxed enum values with Equals, so this list stores
				// enum members and not ints, unlike the restriction hashtables.
				return DataTypesWithMandatoryLength.Contains(this._dataTypeEnum);
			}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with optional length
        /// </summary>
        public bool WithOptionalLength
		{
			get 
			{
				return DataTypesWithOptionalLength.Contains(this._dataTypeEnum);
			}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with precision
        /// </summary>
        public bool WithPrecision
		{
			get
			{
				return _precisionRestriction.ContainsKey((int) this._dataTypeEnum);
			}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with scale
        /// </summary>
        public bool WithScale
		{
			get
			{
				return _scaleRestriction.ContainsKey((int) this._dataTypeEnum);
			}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with byte char
        /// </summary>
        public bool WithByteChar
		{
			get
			{
				return DataTypesWithByteChar.Contains(this._dataTypeEnum);
			}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with fsp
        /// </summary>
        public bool WithFsp
		{
			get
			{
				return _fspRestriction.ContainsKey((int) this._dataTypeEnum);
			}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with yearP
        /// </summary>
        public bool WithYearP
		{
			get
			{
				return _yearPRestriction.ContainsKey((int) this._dataTypeEnum);
			}
		}
        /// <summary>
        /// whether the _dataTypeEnum is with dayP
        /// </summary>
        public bool WithDayP
		{
			get
			{
				return _dayPRestriction.ContainsKey((int) this._dataTypeEnum);
			}
		}
        /// <summary>
        /// the minimum length value of _dataTypeEnum
        /// </summary>
        public int LengthMin
		{
			get
			{
                // Types without a length entry get 0 here and in LengthMax, so a caller cannot
                // tell "no length" from a real bound of 0 without checking WithMandatoryLength or
                // WithOptionalLength first.
                int dataTypeEnumIndex = (int)DataTypeEnum;
                if (_lengthRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _lengthRestriction[dataTypeEnumIndex];
					return rv.MinValue;
				}
				// A 0 here means the type has no entry in the length table.
				return 0;
			}
		}
        /// <summary>
        /// the maximum length value of _dataTypeEnum
        /// </summary>
        public int LengthMax
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_lengthRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _lengthRestriction[dataTypeEnumIndex];
					return rv.MaxValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the possible length string of _dataTypeEnum
        /// </summary>
        public string LengthPossible
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_lengthRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _lengthRestriction[dataTypeEnumIndex];
					return rv.PossibleValue;
				}
				// This is an empty string when the type has no length restriction.
				return "";
			}
		}
        /// <summary>
        /// the default length string of _dataTypeEnum
        /// </summary>
        public string LengthDefault
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_lengthRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _lengthRestriction[dataTypeEnumIndex];
					return rv.DefaultValue;
				}
				return "";
			}
		}
        /// <summary>
        /// the minimum precision value of _dataTypeEnum
        /// </summary>
        public int PrecisionMin
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_precisionRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _precisionRestriction[dataTypeEnumIndex];
					return rv.MinValue;
				}
				// Types without a precision entry report 0. Check WithPrecision to tell that apart
				// from a real bound.
				return 0;
			}
		}
        /// <summary>
        /// the maximum precision value of _dataTypeEnum
        /// </summary>
        public int PrecisionMax
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_precisionRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _precisionRestriction[dataTypeEnumIndex];
					return rv.MaxValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the possible precision string of _dataTypeEnum
        /// </summary>
        public string PrecisionPossible
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_precisionRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _precisionRestriction[dataTypeEnumIndex];
					return rv.PossibleValue;
				}
				// The precision, scale, fsp, yearP and dayP entries are all registered with empty
				// possible and default strings, so these getters return "" even for types that
				// have the restriction.
				return "";
			}
		}
        /// <summary>
        /// the default precision string of _dataTypeEnum
        /// </summary>
        public string PrecisionDefault
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_precisionRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _precisionRestriction[dataTypeEnumIndex];
					return rv.DefaultValue;
				}
				return "";
			}
		}
        /// <summary>
        /// the minimum scale value of _dataTypeEnum
        /// </summary>
        public int ScaleMin
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				// The scale minimum can be negative, for example -84 for NUMBER, so 0 is not a
				// floor. The 0 returned for types without an entry is only a placeholder.
				if (_scaleRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _scaleRestriction[dataTypeEnumIndex];
					return rv.MinValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the maximum scale value of _dataTypeEnum
        /// </summary>
        public int ScaleMax
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_scaleRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _scaleRestriction[dataTypeEnumIndex];
					return rv.MaxValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the possible scale string of _dataTypeEnum
        /// </summary>
        public string ScalePossible
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_scaleRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _scaleRestriction[dataTypeEnumIndex];
					return rv.PossibleValue;
				}
				return "";
			}
		}
        /// <summary>
        /// the default scale string of _dataTypeEnum
        /// </summary>
        public string ScaleDefault
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_scaleRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _scaleRestriction[dataTypeEnumIndex];
					return rv.DefaultValue;
				}
				return "";
			}
		}
        /// <summary>
        /// the minimum fsp value of _dataTypeEnum
        /// </summary>
        public int FspMin
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				// TIMESTAMP, both time zone variants and INTERVAL__DAY__TO__SECOND share the range
				// 0 to 9. Other types report 0 through WithFsp's fallback.
				if (_fspRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _fspRestriction[dataTypeEnumIndex];
					return rv.MinValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the maximum fsp value of _dataTypeEnum
        /// </summary>
        public int FspMax
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_fspRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _fspRestriction[dataTypeEnumIndex];
					return rv.MaxValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the possible fsp string of _dataTypeEnum
        /// </summary>
        public string FspPossible
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_fspRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _fspRestriction[dataTypeEnumIndex];
					return rv.PossibleValue;
				}
				return "";
			}
		}
        /// <summary>
        /// the default fsp string of _dataTypeEnum
        /// </summary>
        public string FspDefault
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_fspRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _fspRestriction[dataTypeEnumIndex];
					return rv.DefaultValue;
				}				
				return "";
			}
		}
        /// <summary>
        /// the minimum yearP value of _dataTypeEnum
        /// </summary>
        public int YearPMin
		{
			get
			{
				int dataTypeEnumIndex = (int) DataTypeEnum;
				// Only INTERVAL__YEAR__TO__MONTH has a year precision entry.
				if (_yearPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _yearPRestriction[dataTypeEnumIndex];
					return rv.MinValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the maximum yearP value of _dataTypeEnum
        /// </summary>
        public int YearPMax
		{
			get
			{
				int dataTypeEnumIndex = (int) DataTypeEnum;
				if (_yearPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _yearPRestriction[dataTypeEnumIndex];
					return rv.MaxValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the possible yearP string of _dataTypeEnum
        /// </summary>
        public string YearPPossible
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_yearPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _yearPRestriction[dataTypeEnumIndex];
					return rv.PossibleValue;
				}
				return "";
			}
		}
        /// <summary>
        /// the default yearP string of _dataTypeEnum
        /// </summary>
        public string YearPDefault
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_yearPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _yearPRestriction[dataTypeEnumIndex];
					return rv.DefaultValue;
				}	
				return "";
			}
		}
        /// <summary>
        /// the minimum dayP value of _dataTypeEnum
        /// </summary>
        public int DayPMin
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				// Only INTERVAL__DAY__TO__SECOND has a day precision entry, separate from its
				// fractional-second range.
				if (_dayPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _dayPRestriction[dataTypeEnumIndex];
					return rv.MinValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the maximum dayP value of _dataTypeEnum
        /// </summary>
        public int DayPMax
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_dayPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _dayPRestriction[dataTypeEnumIndex];
					return rv.MaxValue;
				}
				return 0;
			}
		}
        /// <summary>
        /// the possible dayP string of _dataTypeEnum
        /// </summary>
        public string DayPPossible
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_dayPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _dayPRestriction[dataTypeEnumIndex];
					return rv.PossibleValue;
				}
				return "";
			}
		}
        /// <summary>
        /// the default dayP string of _dataTypeEnum
        /// </summary>
        public string DayPDefault
		{
			get
			{
                int dataTypeEnumIndex = (int)DataTypeEnum;
				if (_dayPRestriction.ContainsKey(dataTypeEnumIndex))
				{
					RestrictionValues rv = (RestrictionValues) _dayPRestriction[dataTypeEnumIndex];
					return rv.DefaultValue;
				}	
				return "";
			}
		}
        #endregion

        #region public methods
        /// <summary>
        /// get DataTypeEnum as string
        /// </summary>
        public override string ToString()
        {
            // Each double underscore in an enum name stands for one space in the displayed type
            // name, for example LONG__RAW gives "LONG RAW". Single underscores are kept as they
            // are.
            return this._dataTypeEnum.ToString().Replace("__"," ");
        }
        /// <summary>
        /// set _dataTypeEnum
        /// </summary>
        public void ParseFromStr(string strType)
        {
			// This resets to None first, so text that matches no enum name leaves the type as None
			// rather than keeping the previous value.
			this._dataTypeEnum = EnumBuiltInDatatype.None;
			ColumnDataType colDT = new ColumnDataType();
			// Matching ignores case and every space on both sides, so "timestamp with time zone"
			// and "TIMESTAMPWITHTIMEZONE" both resolve to TIMESTAMP__WITH__TIME__ZONE. The whole
			// trimmed text must equal a type name, and a null strType throws here before any
			// matching is done.
			string work = strType.ToUpper().Trim().Replace(" ", "");
			foreach (object item in Enum.GetValues(typeof(EnumBuiltInDatatype)))
			{
				colDT.DataTypeEnum = (EnumBuiltInDatatype) item;
				// The comparison goes through ToString, so a name only matches if it is the enum
				// name with "__" read as a space. Renaming enum members changes which strings
				// parse.
				if (colDT.ToString().ToUpper().Trim().Replace(" ", "") == work)
				{
					this._dataTypeEnum = colDT.DataTypeEnum;
					break;
				}
			}
		}
		#endregion
	}
    /////////////////////////////////////////////////////////////////////////////////////
    internal struct RestrictionValues
    {
        /// <summary>
        /// MinValue and MaxValue are inclusive bounds as registered, for example 1 to 4000 for
        /// VARCHAR2 length. PossibleValue and DefaultValue are strings and may be empty.
        /// </summary>
        public int MinValue;
        public int MaxValue;
        public string PossibleValue;
        public string DefaultValue;
        /// <summary>
        /// This records which type the entry was registered for. It matches the hashtable key the
        /// entry is stored under.
        /// </summary>
        public EnumBuiltInDatatype CdtEnum;
        public RestrictionValues(EnumBuiltInDatatype cdtEnum, int minValue, int maxValue, string possibleValue, string defaultValue)
        {
            CdtEnum = cdtEnum;
            MinValue = minValue;
            MaxValue = maxValue;
            PossibleValue = possibleValue;
            DefaultValue = defaultValue;
        }
    }

}
