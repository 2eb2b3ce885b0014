/*
 * Holds the editable settings of a DB2 sequence for a property grid and serializes them as an XML
 * "Sequence" element. An instance is built empty, from a connection (which defaults the source
 * type to SYSIBM INTEGER), or from a SequenceTrl whose PROPERTIES row then overwrites the
 * defaults. The nested SequenceDTListTrl supplies the candidate source data types: built-in SYSIBM
 * INTEGER, SMALLINT, DECIMAL and, on LUW or version V91 and later, BIGINT, followed by the
 * distinct types from the base list. Assigning BaseType keeps baseTypeLocation and sourceType in
 * step. sourceType then decides which grid rows show, how values are range-checked and whether
 * precision applies. The Alter flag switches the grid between create mode and alter mode, where
 * Restart appears and StartWith shows only when Restart is Yes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Sequence;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Sequence
{
	[XmlRoot(ElementName = "Sequence")]
	public sealed class SequenceProperty : BaseObjectProperties, ICloneable
	{
		#region Fields & Literals
		
		/// <summary>
		/// Type names compared with SOURCETYPE column values by FindSourceType (ignoring case) and
		/// InitProperty (exactly), and used as the DatabaseObject of the built-in SYSIBM entries.
		/// </summary>
		internal const string strInteger = "INTEGER";
		internal const string strSmallint = "SMALLINT";
		internal const string strDecimal = "DECIMAL";
		internal const string strBigint = "BIGINT";
		
		private string name = string.Empty;
		private string schema = string.Empty;

        private BaseSourceType sourceType = BaseSourceType.Unknown;

        private string baseTypeLocation = string.Empty;
		private string startWith = "1";
		private string incrementBy = "1";
		/// <summary>
		/// An empty bound means none is given; NoMinValue and NoMaxValue report this, and
		/// CheckIsItValidValue accepts empty text without checking it.
		/// </summary>
		private string minValue = string.Empty;
		private string maxValue = string.Empty;
		private YesNo cycle = YesNo.No;
		private string cache = "20";
		/// <summary>
		/// CheckPrecision accepts 1 to 31, but only while the source type is Decimal.
		/// </summary>
		private int precision = 31;
		private YesNo restart = YesNo.No;
		/// <summary>
		/// Read by PropertyFilter to switch between create mode and alter mode.
		/// </summary>
		private bool alter = false;
		private ITrl baseType;

		/// <summary>
		/// The START value as InitProperty read it; the StartWith setter leaves it unchanged, so it
		/// keeps the loaded value after edits.
		/// </summary>
		private string originalStart;

		private YesNo order = YesNo.No;

		/// <summary>
		/// Only InitProperty sets this, from ORIGIN or SEQTYPE depending on the connection type.
		/// </summary>
		private bool isSystemGenerated;

		#endregion

		#region constructor

		public SequenceProperty()
		{
		}

		/// <summary>
		/// The connection must not be null, since TypeTrlPath is read from it; the INTEGER entry
		/// goes through the BaseType setter so that location and sourceType are set together.
		/// </summary>
		public SequenceProperty(IConnection connection)
		{
			Connection = connection;
			TrlParser parser = new TrlParser(connection.TypeTrlPath);
			parser.Type = "INTERNAL_DISTINCT_TYPES_LIST";
			parser.Schema = "SYSIBM";
			parser.DatabaseObject = strInteger;
			var intDistinctType = new SequenceDTTrl(parser.Trl, connection);
            intDistinctType.SourceType = BaseSourceType.Int;
			BaseType = intDistinctType;
		}
		
		public SequenceProperty(SequenceTrl trl)
			: this(trl.Connection)
		{
			// Runs after the connection constructor, so BaseType is already INTEGER; if the
			// PROPERTIES table has no rows, that default and the field defaults stay.
			InitProperty(trl);
		}
		
		private SequenceProperty(IConnection connection, string name, string schema, string baseTypeLocation, ITrl baseType, BaseSourceType sourceType, string startWith, string originalStart, string incrementBy, string minValue, string maxValue, YesNo cycle, string cache, YesNo order, int precision)
		{
			this.Connection = connection;
			this.name = name;
			this.schema = schema;
			this.baseTypeLocation = baseTypeLocation;
			this.baseType = baseType;
			this.sourceType = sourceType;
			this.startWith = startWith;
			this.originalStart = originalStart;
			this.incrementBy = incrementBy;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.cycle = cycle;
			this.cache = cache;
			this.order = order;
			this.precision = precision;
		}

		#endregion

		#region public object Clone()

		public object Clone()
		{
			// Shares the connection and baseType references; restart, alter and isSystemGenerated
			// are not passed, so the copy starts with No, false and false.
			return new SequenceProperty(Connection, name, schema, baseTypeLocation, baseType, sourceType, startWith, originalStart, incrementBy, minValue, maxValue, cycle, cache, order, precision);
		}

		#endregion
		
		#region Class SequenceDTListTrl

		/// <summary>
		/// Source-type list for the BaseType editor: the built-in SYSIBM types are placed ahead of
		/// the distinct types the base list returns.
		/// </summary>
		public sealed class SequenceDTListTrl : DistinctTypeListTrl
		{
			public SequenceDTListTrl(IConnection conn)
				: base(conn)
			{
			}

			/// <summary>
			/// GetBaseTrls always puts INTEGER at index 0; if the base list already contains that
			/// entry, the base list is returned as is so built-ins are not listed twice, otherwise
			/// the base entries are appended after the built-ins.
			/// </summary>
			public override TrlCollection GetTrls()
			{
				TrlCollection trls = GetBaseTrls();
                TrlCollection superTrls = base.GetTrls();
                if (superTrls.Contains(trls[0]))
                    return superTrls;

                foreach (ITrl trl in superTrls)
                {
                    trls.Add(trl);
                }
                return trls;
			}

			/// <summary>
			/// The built-in entries are added without being filtered; only the base part goes
			/// through the filter.
			/// </summary>
			public override TrlCollection GetFilteredTrls(FilterInfo info)
            {
                TrlCollection trls = GetBaseTrls();
                TrlCollection superTrls = base.GetFilteredTrls(info);
                if (superTrls.Contains(trls[0]))
                    return superTrls;

                foreach (ITrl trl in superTrls)
                {
                    trls.Add(trl);
                }
                return trls;
            }

			/// <summary>
			/// Column 0 holds the schema and column 1 the name, both trimmed of trailing spaces; a
			/// DECIMAL source takes its precision from LENGTH, and int.Parse throws if LENGTH is
			/// not integer text.
			/// </summary>
			protected override ITrl CreateTrl(FastData.FastRow row)
			{
				TrlParser parser = new TrlParser(this);
				parser.Schema = row[0].ToString().TrimEnd();
				parser.DatabaseObject = row[1].ToString().TrimEnd();
				SequenceDTTrl trl = new SequenceDTTrl(parser.Trl, this.Connection);
				// With no schema on the list parser, entries can come from several schemas, so
				// each one shows its schema.
				if (Parser.Schema == null)
					trl.ShowSchema = true;
                trl.SourceType = FindSourceType(row["SOURCETYPE"].ToString());
                if (trl.SourceType == BaseSourceType.Decimal)
				    trl.Precision = int.Parse(row["LENGTH"].ToString());
				return trl;
			}

            private BaseSourceType FindSourceType(string type)
            {
                // Upper-casing makes the match case-insensitive, e.g. "bigint" gives Bigint; any
                // other text, such as "VARCHAR", gives Unknown.
                switch (type.ToUpperInvariant())
                {
                    case strSmallint:
                        return BaseSourceType.Smallint;
                    case strInteger:
                        return BaseSourceType.Int;
                    case strBigint:
                        return BaseSourceType.Bigint;
                    case strDecimal:
                        return BaseSourceType.Decimal ;
                    default:
                        return BaseSourceType.Unknown;
                }
            }

			/// <summary>
			/// Builds a new collection on each call in the order INTEGER, SMALLINT, DECIMAL, then
			/// optionally BIGINT; one parser is reused by changing only DatabaseObject between
			/// entries.
			/// </summary>
			private TrlCollection GetBaseTrls()
			{
				TrlParser parser = new TrlParser(this.Connection.TypeTrlPath);
				parser.Type = "INTERNAL_DISTINCT_TYPES_LIST";
				parser.Schema = "SYSIBM";
				SequenceDTTrl trl;
				TrlCollection trls = new TrlCollection();
				
				parser.DatabaseObject = strInteger;
				trl = new SequenceDTTrl(parser.Trl, this.Connection);
                trl.SourceType = BaseSourceType.Int;
				trls.Add(trl);
				
				parser.DatabaseObject = strSmallint;
				trl = new SequenceDTTrl(parser.Trl, this.Connection);
                trl.SourceType = BaseSourceType.Smallint;
				trls.Add(trl);

				parser.DatabaseObject = strDecimal;
				trl = new SequenceDTTrl(parser.Trl, this.Connection);
                trl.SourceType = BaseSourceType.Decimal;
				trls.Add(trl);

				// BIGINT is offered only on LUW connections or on versions at or above V91.
				if (Connection.IsLuw() || Connection.Version >= Constants.Versions.V91)
				{
					parser.DatabaseObject = strBigint;
					trl = new SequenceDTTrl(parser.Trl, this.Connection);
                    trl.SourceType = BaseSourceType.Bigint;
					trls.Add(trl);
				}

				return trls;                				
			}
			
		}

		#endregion
		
		#region Class SequenceDTTrl

		public sealed class SequenceDTTrl : DistinctTypeTrl
		{
			public SequenceDTTrl(string trl, IConnection conn) : base(trl, conn)
			{
			}

			public override string Name
			{
				get
				{
					// Built-in types show a bare name such as "INTEGER"; any other schema gives
					// "SCHEMA.NAME".
					if (Parser.Schema == "SYSIBM")
						return Parser.DatabaseObject;
					else
						return Parser.Schema + "." + Parser.DatabaseObject;
				}
			}

			/// <summary>
			/// -1 means not set; only CreateTrl assigns it, and only for DECIMAL sources.
			/// </summary>
			private int precision = -1;
			
			public int Precision
			{
				get { return precision; }
				set { precision = value; }
			}

            private BaseSourceType sourceType = BaseSourceType.Unknown;

            public BaseSourceType SourceType
            {
                get { return sourceType; }
                set { sourceType = value; }
            }
		}

		#endregion
		
		#region Properties

		internal bool Alter
		{
			get { return alter; }
			set { alter = value; }
		}
		
		internal bool NoMinValue
		{
			get { return string.IsNullOrEmpty(minValue); }
		}
		
		internal bool NoMaxValue
		{
			get { return string.IsNullOrEmpty(maxValue); }
		}

		internal BaseSourceType SourceType
		{
			get { return sourceType; }
			set { sourceType = value; }
		}

		internal bool IsSystemGeneratedSequence => isSystemGenerated;

		[Browsable(false)]
		public string Schema
		{
			get { return schema; }
			set { schema = value; }
		}

		[Browsable(false)]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		[Browsable(false)]
		public string OriginalStart
		{
			get { return originalStart; }
			set { originalStart = value; }
		}

		[Browsable(false)]
		public string BaseTypeLocation
		{
			get { return baseTypeLocation; }
			set { baseTypeLocation = value; }
		}

        /// <summary>
        /// Each read returns a new list object; the TrlEditor attribute on BaseType names this
        /// property as the source of its choices.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ITrl BaseTypeList
        {
            get
            {
                return new SequenceDTListTrl(Connection);
            }
        }

		[GlobalizedName("Source Datatype")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(1)]
		[TrlEditor("BaseTypeList", TrlDisplayType.SchemaAndName, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[PropertyChange(true)]
		[GlobalizedDescription("Source Datatype to be used with this sequence.")]
        [XmlIgnore]
		public ITrl BaseType
		{
			get { return baseType; }
			set
			{
				baseType = value;
				// Only a SequenceDTTrl carries a SourceType; null or any other ITrl clears the
				// location and makes the source Unknown, which hides Precision and limits
				// checkValue to the range 0 to 0.
				if (baseType != null && baseType is SequenceDTTrl)
				{
					baseTypeLocation = baseType.Location;
					sourceType = ((SequenceDTTrl)baseType).SourceType;
				}
				else
				{
					baseTypeLocation = string.Empty;
					sourceType = BaseSourceType.Unknown;
				}
			}
		}

		[GlobalizedName("Precision")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(2)]
		public int Precision
		{
			get { return precision; }
			set
			{
			    precision = value;
			}
		}
		
		private bool PrecisionVisible()
		{
            // Precision is a setting only for DECIMAL sources; PropertyFilter and CheckPrecision
            // both depend on this.
            return sourceType == BaseSourceType.Decimal;
		}

		[GlobalizedName("Restart")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(3)]
		[PropertyChange(true)]
		public YesNo Restart
		{
			get { return restart; }
			set { restart = value; }
		}

		[GlobalizedName("Start with")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(4)]
		public string StartWith
		{
			get { return startWith; }
			set
			{
				if (startWith != value)
				{
					startWith = value;
				}
			}
		}

		[GlobalizedName("Increment by")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(5)]
		public string IncrementBy
		{
			get { return incrementBy; }
			set
			{
			    if (incrementBy != value)
			    {
			        incrementBy = value;
			    }
			}
		}

		[GlobalizedName("Min Value")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(8)]
		public string MinValue
		{
			get { return minValue; }
			set
            {
                if (minValue != value)
                {
                    minValue = value;
                    
                }
            }
		}

		[GlobalizedName("Max Value")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(11)]
		public string MaxValue
		{
			get { return maxValue; }
			set
			{
			    if (maxValue != value)
			    {
			        maxValue = value;
			    }
			}
		}

		[GlobalizedName("Cycle")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(13)]
		public YesNo Cycle
		{
			get { return cycle; }
			set { cycle = value; }
		}

		[GlobalizedName("Cache")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(15)]
		public string Cache
		{
			get { return cache; }
			set { cache = value; }
		}

		[GlobalizedName("Order")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(17)]
		public YesNo Order
		{
			get { return order; }
			set { order = value; }
		}

		/// <summary>
		/// Checks one bound or start value against the current source type and returns false with
		/// errorMsg set on failure; errorMsg is left as it was when the value passes.
		/// </summary>
		private bool checkValue(ref string errorMsg, string value)
		{
			bool result = true;
			try
			{
				if (sourceType == BaseSourceType.Decimal)
				{
					// The sign is not counted, e.g. "-12345" counts 5 digits; if that exceeds
					// precision, the range message is set but the digit check below still runs.
					int len = value.Length;
					if (len > 0 && value[0] == '-')
						len = value.Length - 1;
					if (len > precision)
					{
						result = false;
						errorMsg = string.Format(GlobalString.ValidValueMustBeInTheRange0to1, "-10**" + precision + " + 1", "10**" + precision + " - 1");
					}
					try
					{
						// Values longer than 18 characters may not fit in a long, so the two halves
						// are parsed separately; this only checks that every character is a digit.
						// For example, 24 digits are split into 12 and 12.
						if (len > 18)
						{
							// With a leading '-', the first part keeps the sign: for "-" plus 20
							// digits, len is 20 and the parts are the first 10 characters and the
							// last 11, so no character is skipped.
							string value1 = value.Substring(0, len/2);
							long longvalue = long.Parse(value1);
							value1 = value.Substring(len/2);
							longvalue = long.Parse(value1);
						}
						else
						{
							long longvalue = long.Parse(value);
						}
					}
					catch(Exception)
					{
						// A failed digit parse replaces any range message and returns false at
						// once.
						errorMsg = GlobalString.ValidValueIsPositiveNumber;
						return false;
					}
				}
				else
				{
					// The bounds come from the integer type, e.g. Smallint gives -32768 to 32767,
					// so "40000" is out of range; Unknown gives 0 to 0.
					long lv_min = min(sourceType);
					long lv_max = max(sourceType);
                    double d = 0;
                    if (double.TryParse(value, out d))
                    {
                        result = lv_min <= d && d <= lv_max;
                    }
                    else
                    {
                        result = false;
                        errorMsg = "Unable to parse value " + value;
                    }
                    // When parsing fails, result is false here too, so the range message replaces
                    // the parse message.
                    if (!result)
					{
						errorMsg = string.Format(GlobalString.ValidValueMustBeInTheRange0to1, lv_min, lv_max);
					}
				}
			}
			catch(Exception e)
			{
				result = false;
				errorMsg = e.Message;
			}
			return result;
		}
		
		public bool CheckIsItValidValue(ref string errorMsg, string value)
		{
			// Null or empty text means no value and is accepted; callers should clear errorMsg
			// first, since a passing check leaves it unchanged.
			if (string.IsNullOrEmpty(value)) return true;
			return checkValue(ref errorMsg, value);
		}
		
		public bool CheckPrecision(ref String errorMsg)
		{
			// Outside Decimal the precision is not used, so any number passes.
			if (PrecisionVisible())
			{
				if (precision < 1 || precision > 31)
				{
					errorMsg = string.Format(GlobalString.ValidValueMustBeInTheRange0to1, "1", "31");
					return false;
				}
			}
			return true;
		}

		#region sub-functions
		
		/// <summary>
		/// Decimal and Unknown return 0, because Decimal values are checked by digit count in
		/// checkValue instead.
		/// </summary>
		private long max(BaseSourceType type)
		{
			switch (type)
            {
                case BaseSourceType.Bigint: return long.MaxValue;
                case BaseSourceType.Int: return int.MaxValue;
                case BaseSourceType.Smallint: return short.MaxValue;
                default: return 0;
			}
		}
		
		private long min(BaseSourceType type)
		{
			switch (type)
			{
                case BaseSourceType.Bigint: return long.MinValue;
                case BaseSourceType.Int: return int.MinValue;
                case BaseSourceType.Smallint: return short.MinValue;
                default: return 0;
			}
		}

		#endregion

        /// <summary>
        /// Unknown stands for a base type that is not a recognized SequenceDTTrl; min and max give
        /// it the range 0 to 0.
        /// </summary>
        public enum BaseSourceType
        {
            Decimal, Bigint, Int, Smallint, Unknown
        }
		
		public enum YesNo
        {
            [GlobalizedName("Yes")]
            Yes,
            [GlobalizedName("No")]
			No
		}

		/// <summary>
		/// Returning false hides the property from the grid: Precision only for Decimal, Restart
		/// only in alter mode, StartWith always when creating but in alter mode only when Restart
		/// is Yes.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{			
				case "Precision":
				    return PrecisionVisible() ;
				case "Restart":
					return alter;
				case "StartWith":
					if (alter)
						return restart == YesNo.Yes;
					return true;
				default:
					return true;
			}
		}

		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			// Only a base type whose Name is exactly "DECIMAL", i.e. the built-in SYSIBM entry,
			// unlocks Precision; a distinct type over DECIMAL shows Precision read-only.
			return property.Name == "Precision" && (baseType == null || baseType.Name != strDecimal);
		}
		#endregion

        #region init from trl

        /// <summary>
        /// Reads the first row of the sequence's PROPERTIES child; with no rows it returns and the
        /// defaults stay, otherwise it overwrites the fields from that row.
        /// </summary>
        private void InitProperty(SequenceTrl trl)
        {
            var props = new SequencePropertiesTrl(trl.Location + "/PROPERTIES", trl.Connection);
            if (props == null)
                return;
            Connection = props.Connection ;

            if (props.FastTable.Rows.Count <= 0)
                return;

            FastData.FastRow row = props.FastTable.Rows[0];
            originalStart = startWith = row["START"].ToString();
            startWith = row["START"].ToString();
            incrementBy = row["INCREMENT"].ToString();
            minValue = row["MINVALUE"].ToString();
            maxValue = row["MAXVALUE"].ToString();
            // Only "Y" or "Yes" count as Yes; any other text, including empty, gives No.
            cycle = row["CYCLE"].ToString() == "Y" || row["CYCLE"].ToString() == "Yes" ? YesNo.Yes : YesNo.No;
            order = row["ORDER"].ToString() == "Y" || row["ORDER"].ToString() == "Yes" ? YesNo.Yes : YesNo.No;

            TrlParser parser = new TrlParser(Connection.TypeTrlPath);
            parser.Type = "INTERNAL_DISTINCT_TYPES_LIST";

            // Built-in type names are matched without trimming and mapped to SYSIBM; any other
            // value takes the trimmed SOURCESCHEMA and SOURCENAME.
            switch (row["SOURCETYPE"].ToString())
            {
                case strInteger:
                case strSmallint:
                case strBigint:
                case strDecimal:
                    // Built int distinct types may be returned either with the actuall
                    // schema & name OR with no information (null) instead of schema and empty(not-null) instead of name.
                    parser.Schema = "SYSIBM";
                    parser.DatabaseObject = row["SOURCETYPE"].ToString().TrimEnd();
                    break;
                default:
                    parser.Schema = row["SOURCESCHEMA"].ToString().TrimEnd();
                    parser.DatabaseObject = row["SOURCENAME"].ToString().TrimEnd();
                    break;
            }            
            
            // The first entry matching both schema and name becomes BaseType; if none matches,
            // BaseType keeps its earlier value, such as the INTEGER default from the connection
            // constructor.
            TrlCollection baseTypeTrls = ((SqlTrl)(SequenceDTListTrl)BaseTypeList).GetTrls();
            foreach (SequenceDTTrl baseTypeTrl in baseTypeTrls)
            {
                if (baseTypeTrl.Parser.Schema == parser.Schema && baseTypeTrl.Parser.DatabaseObject == parser.DatabaseObject)
                {
                    BaseType = baseTypeTrl;
                    break;
                }
                else if (baseType == null && baseTypeTrl.Parser.Schema == "SYSIBM" && baseTypeTrl.Parser.DatabaseObject == strInteger)
                {
                    // If source datatype can't be found in list assume that it is the integer
                    // This may happen for "bigint" sequences if they don't support bigint distinct type
                    BaseType = baseTypeTrl;
                }
            }
            
            schema = row["SCHEMA"].ToString();
            name = row["NAME"].ToString();
            cache = row["CACHE"].ToString() ;
            // int.Parse throws if PRECISION is not integer text, so the fields after this are not
            // set in that case.
            precision = int.Parse(row["PRECISION"].ToString()) ;
            this.isSystemGenerated = isSystemGeneratedSequence(row);
        }

	    private bool isSystemGeneratedSequence(FastData.FastRow row)
	    {
	        // For "DB2" the ORIGIN column marks system-generated sequences, for "DB2ZOS" the
	        // SEQTYPE column marks identity sequences; each also accepts the matching caption
	        // text, and any other connection type gives false.
	        switch (Connection.Type)
	        {
	            case "DB2":
	                string db2sgc = row["ORIGIN"].ToString().Trim();
	                return db2sgc == "S" || db2sgc == DB2Captions.SystemGeneratedSequence;
	            case "DB2ZOS":
	                string db2sgz = row["SEQTYPE"].ToString().Trim();
	                return db2sgz == "I" || db2sgz == DB2Captions.IdentitySequence;
	            default:
	                return false;
	        }
	    }

        #endregion
    }
}
