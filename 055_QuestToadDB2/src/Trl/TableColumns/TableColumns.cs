/*
 * Builds, caches and looks up the column and parameter data types a DB2 connection can offer. Two
 * static dictionaries keyed by connection hold one list object per connection for column types and
 * one for parameter types. A single lock guards both, and both are cleared for a connection when
 * NotificationManager reports that it closed. Each list builds its TabColumnTypeTrl entries on the
 * first GetTrls call and picks types and their property children by LUW versus z/OS and by server
 * version. Name lookups first normalize a few aliases and then compare case-insensitively against
 * the column-types list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Parameters;

namespace Quest.Toad.DB2.Trl.TableColumns
{
	/// <summary>
	/// Static object that keeps a cached list of column types.
	/// </summary>
	public sealed class TabColumnTypeListTrl : BaseTrl, ITrlList
	{
		/// <summary>
		/// Both Get...Collection methods and the close handler take this one lock, so the two
		/// caches change only while it is held.
		/// </summary>
		private static readonly object StaticSyncRoot = new object();
		/// <summary>
		/// Holds at most one column-types list per connection; an entry stays until that
		/// connection's close event removes it.
		/// </summary>
		private static readonly Dictionary<IConnection, TabColumnTypeListTrl> StaticColumnTypesCache = new Dictionary<IConnection, TabColumnTypeListTrl>();
		/// <summary>
		/// Kept separate from the column-types cache because the two lists get different locations
		/// ("PARAMETERTYPES" vs "COLUMNTYPES"), even though CreateTrls builds the same entries for
		/// both.
		/// </summary>
		private static readonly Dictionary<IConnection, TabColumnTypeListTrl> StaticParameterTypesCache = new Dictionary<IConnection, TabColumnTypeListTrl>();
		/// <summary>
		/// Null until the first GetTrls call, then reused for the life of this instance.
		/// </summary>
		private TrlCollection _trls;

		static TabColumnTypeListTrl()
		{
			// The static constructor runs once, so the close handler is subscribed exactly once
			// for all instances.
			NotificationManager.ConnectionClosedEvent += NotificationManager_ConnectionClosedEvent;
		}

		private static void NotificationManager_ConnectionClosedEvent(object sender, ConnectionEventArgs e)
		{
			lock (StaticSyncRoot)
			{
				StaticColumnTypesCache.Remove(e.Connection);
				StaticParameterTypesCache.Remove(e.Connection);
			}
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Returning new object")]
		public static TabColumnTypeListTrl GetColumnTypesCollection(IConnection connection)
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}

			TabColumnTypeListTrl cachedReturn;
			lock (StaticSyncRoot)
			{
				// Checking and inserting inside the same lock means concurrent callers for one
				// connection all receive the same instance.
				if (!StaticColumnTypesCache.TryGetValue(connection, out cachedReturn))
				{
					cachedReturn = new TabColumnTypeListTrl(connection, false);
					StaticColumnTypesCache[connection] = cachedReturn;
				}
			}
			return cachedReturn;
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Returning new object")]
		public static TabColumnTypeListTrl GetParameterTypesCollection(IConnection connection)
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}

			TabColumnTypeListTrl cachedReturn;
			lock (StaticSyncRoot)
			{
				if (!StaticParameterTypesCache.TryGetValue(connection, out cachedReturn))
				{
					cachedReturn = new TabColumnTypeListTrl(connection, true);
					StaticParameterTypesCache[connection] = cachedReturn;
				}
			}
			return cachedReturn;
		}

		/// <summary>
		/// A null name returns null without building anything. The alias switch is case-sensitive
		/// and runs before trimming, so only the exact upper-case forms "CHAR", "DEC", "NUMERIC"
		/// and "INT" are rewritten.
		/// </summary>
		public static TabColumnTypeTrl GetTabColumnTypeTrl(string name, IConnection connection)
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}
			if (name == null)
			{
				return null;
			}
			switch (name)
			{
				case "CHAR": name = "CHARACTER"; break;
				case "DEC":
				case "NUMERIC": name = "DECIMAL"; break;
				case "INT": name = "INTEGER"; break;
			}

            // Always searches the column-types list, which it builds if needed, and yields null
            // when no entry matches. For example, "NUMERIC" becomes "DECIMAL" and matches the
            // DECIMAL entry; " varchar " is trimmed and matches VARCHAR ignoring case.
            return GetColumnTypesCollection(connection).GetTrls().Cast<TabColumnTypeTrl>().FirstOrDefault(trl => string.Equals(name.Trim(), trl.Name, StringComparison.InvariantCultureIgnoreCase));
		}

		public static TabColumnTypeTrl GetTabColumnTypeTrl(DorleRia.Schema.DB2.DBModel.CNS2Datatype cnsType, IConnection connection)
		{
			if (cnsType == null)
			{
				throw new ArgumentNullException("cnsType");
			}
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}

			// Map IBM types to our TrlIds
			string trlType;
			// Turns the parsed type indicator into a type name and then reuses the string
			// overload. Any indicator without its own case falls to the default and is looked up
			// by its enum name in upper case.
			switch (cnsType.TypeInd)
			{
				case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Float:
                    // On z/OS a float with Precision 4 maps to "REAL" and any other precision maps
                    // to "DOUBLE". On LUW the goto sends it to the default enum-name path.
                    if ( !connection.IsLuw() )
					{
						trlType = cnsType.Precision == 4 ? "REAL" : "DOUBLE";
                        break;
                    }
                    goto default;
				case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.LONG_VARCHAR:
					trlType = "LONG VARCHAR";
					break;
				case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.LONG_VARGRAPHIC:
					trlType = "LONG VARGRAPHIC";
					break;
				case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Distinct:
                    // Luw = User defined Z = Distinct Type
					trlType = connection.IsLuw() ? "<User defined>" : "Distinct Type";
					break;
                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Structured:
                    trlType = "<Structured type>";
					break;
				case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Reference:
					trlType = "<Referenced>";
					break;
				case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.TIMESTAMP_TZ:
					trlType = "TIMESTAMP WITH TIME ZONE";
					break;
				default:
					trlType = cnsType.TypeInd.ToString().ToUpperInvariant();
					break;
			}

			// Find the corresponding TrlId
            return GetTabColumnTypeTrl(trlType, connection);
		}

		/// <summary>
		/// The location joins the connection's TypeTrl location with a segment chosen by the flag;
		/// the flag affects nothing else.
		/// </summary>
		private TabColumnTypeListTrl(IConnection conn, bool parameterTypes)
			: base(TrlUtil.CombineLocation(new[] {conn.TypeTrl.Location, parameterTypes ? "PARAMETERTYPES" : "COLUMNTYPES"}), conn)
		{}

		public TrlCollection GetTrls()
		{
			return _trls ?? (_trls = CreateTrls());
		}

		private TabColumnTypeTrl CreateType(string name)
		{
			return CreateType(name, new ITrl[0]);
		}

		private TabColumnTypeTrl CreateType(string name, ITrl[] properties)
		{
			var collection = new TrlCollection(properties);
			// Each type's location is the list's location plus "/" plus the given name.
			return new TabColumnTypeTrl(collection, Location + "/" + name, Connection);
		}

		private TrlCollection CreateTrls()
		{
			// common parameters types
			var svLength = new BaseTrl(Location + "/LENGTH", Connection);
			var svPrecision = new BaseTrl(Location + "/PRECISION", Connection);
			var svScale = new BaseTrl(Location + "/SCALE", Connection);
			var svUnit = new BaseTrl(Location + "/UNIT", Connection);
			var svSubType = new BaseTrl(Location + "/SUBTYPE", Connection);
			var svNulls = new BaseTrl(Location + "/NULLS", Connection);
			var svDefault = new BaseTrl(Location + "/DEFAULT", Connection);
			var svInline = new BaseTrl(Location + "/INLINELENGTH", Connection);
			IConnection conn = Connection;
			// The shared property set for types that take only null and default settings.
			ITrl[] rawTrls = new[] {svNulls, svDefault};

			TrlCollection result;
			// LUW entries stay in insertion order. Only the z/OS branch sorts its result.
			if (Connection.IsLuw())
			{
				// Luw specific types
				var vtDistinctType = CreateType(TrlParser.Encode("<User defined>"), rawTrls);

				var vtStructuredType = CreateType(TrlParser.Encode("<Structured type>"), new ITrl[] {svInline});
				var vtReferenced = CreateType(TrlParser.Encode("<Referenced>"), rawTrls);
				// The three placeholder types get an empty DTName and length type NA, because they
				// stand for user types rather than a fixed built-in type.
				vtDistinctType.DTName = string.Empty;
				vtDistinctType.DTLengthType = TabColumnTypeTrl.LengthType.NA;
				vtStructuredType.DTName = string.Empty;
				vtStructuredType.DTLengthType = TabColumnTypeTrl.LengthType.NA;
				vtReferenced.DTName = string.Empty;
				vtReferenced.DTLengthType = TabColumnTypeTrl.LengthType.NA;
				result = new TrlCollection {vtDistinctType, vtStructuredType, vtReferenced, CreateType("BIGINT", new ITrl[] {svLength, svUnit, svNulls})};
				result.Add(CreateType("CHARACTER", new ITrl[] {svDefault, svLength, svSubType, svNulls}));
				result.Add(CreateType("DATE", rawTrls));
				result.Add(CreateType("DECIMAL", new ITrl[] {svDefault, svPrecision, svScale, svNulls}));
				result.Add(CreateType("DOUBLE", rawTrls));
				result.Add(CreateType("INTEGER", rawTrls));
				result.Add(CreateType("REAL", rawTrls));
				// Each version check compares the connection's Version against a
				// Constants.Versions value, so older servers get a shorter list.
				if (conn.Version >= Constants.Versions.V95)
				{
					result.Add(CreateType("DECFLOAT", new ITrl[] {svDefault, svPrecision, svNulls}));
				}
				result.Add(CreateType("SMALLINT", rawTrls));
				result.Add(CreateType("TIME", rawTrls));
				if (conn.Version >= Constants.Versions.V95)
				{
					result.Add(CreateType("DB2SECURITYLABEL"));
				}
				// V9.7 or later
				if ( conn.Version >= Constants.Versions.V97 )
				{
                    result.Add(CreateType("TIMESTAMP", new ITrl[] { svDefault, svPrecision, svNulls }));
					result.Add(CreateType("BLOB", new ITrl[] {svLength, svUnit, svNulls, svInline}));
					result.Add(CreateType("DBCLOB", new ITrl[] {svLength, svUnit, svNulls, svDefault, svInline}));
					result.Add(CreateType("CLOB", new ITrl[] {svLength, svUnit, svSubType, svNulls, svDefault, svInline}));
					result.Add(CreateType("XML", new ITrl[] {svDefault, svNulls, svInline}));
				}
				else
				{
					result.Add(CreateType("TIMESTAMP", rawTrls));
					result.Add(CreateType("BLOB", new ITrl[] {svLength, svUnit, svNulls}));
					result.Add(CreateType("DBCLOB", new ITrl[] {svLength, svUnit, svNulls, svDefault}));
					result.Add(CreateType("CLOB", new ITrl[] {svLength, svUnit, svSubType, svNulls, svDefault}));
					if ( conn.Version >= Constants.Versions.V9 ) result.Add( CreateType( "XML", rawTrls ) ); 
				}
				// V111 specific BOOLEAN
				if (conn.Version >= Constants.Versions.V111)
				{
					// BOOLEAN is offered only from V111.
					result.Add(CreateType("BOOLEAN", rawTrls));
				}
				result.Add(CreateType("VARCHAR", new ITrl[] {svDefault, svLength, svSubType, svNulls}));
				result.Add(CreateType("LONG VARCHAR", new ITrl[] {svDefault, svSubType, svNulls}));
				result.Add(CreateType("GRAPHIC", new ITrl[] {svDefault, svLength, svNulls}));
				result.Add(CreateType("VARGRAPHIC", new ITrl[] {svDefault, svLength, svNulls}));
				result.Add(CreateType("LONG VARGRAPHIC", new ITrl[] {svDefault, svLength, svNulls}));
			}
			else
			{
				// Z/OS specific types
				TabColumnTypeTrl vtDistinctType = CreateType(TrlParser.Encode("Distinct Type"), rawTrls);
				vtDistinctType.DTName = string.Empty;
				vtDistinctType.DTLengthType = TabColumnTypeTrl.LengthType.NA;
				result = new TrlCollection {vtDistinctType, CreateType("BIGINT", rawTrls)};
				// BINARY, DECFLOAT, VARBINARY and XML each need a version of at least V91.
				if (conn.Version >= Constants.Versions.V91)
				{
					result.Add(CreateType("BINARY", new ITrl[] {svDefault, svLength, svNulls}));
				}
				result.Add(CreateType("CHARACTER", new ITrl[] {svDefault, svLength, svSubType, svNulls}));
				// Z/OS V10 or later
				if (conn.Version >= Constants.Versions.V10 )
				{
					result.Add(CreateType("BLOB", new ITrl[] {svLength, svUnit, svNulls, svInline}));
					result.Add(CreateType("CLOB", new ITrl[] {svLength, svUnit, svSubType, svNulls, svDefault, svInline}));
					result.Add(CreateType("DBCLOB", new ITrl[] {svLength, svUnit, svNulls, svDefault, svInline}));
				}
				else
				{
					result.Add(CreateType("BLOB", new ITrl[] {svLength, svUnit, svNulls}));
					result.Add(CreateType("CLOB", new ITrl[] {svLength, svUnit, svSubType, svNulls, svDefault}));
					result.Add(CreateType("DBCLOB", new ITrl[] {svLength, svUnit, svNulls, svDefault}));
				}
				result.Add(CreateType("DATE", rawTrls));
				if (conn.Version >= Constants.Versions.V91)
				{
					result.Add(CreateType("DECFLOAT", new ITrl[] {svDefault, svPrecision, svNulls}));
				}
				result.Add(CreateType("DECIMAL", new ITrl[] {svDefault, svPrecision, svScale, svNulls}));
				result.Add(CreateType("DOUBLE", rawTrls));
				// GRAPHIC gets a subtype property only when Version is strictly greater than V11.
				result.Add(CreateType("GRAPHIC", conn.Version > Constants.Versions.V11 ? new ITrl[] { svDefault, svLength, svNulls, svSubType } : new ITrl[] { svDefault, svLength, svNulls }));
				result.Add(CreateType("INTEGER", rawTrls));
				result.Add(CreateType("LONG VARCHAR", new ITrl[] {svDefault, svSubType, svNulls}));
				result.Add(CreateType("LONG VARGRAPHIC", rawTrls));
				result.Add(CreateType("REAL", rawTrls));
				result.Add(CreateType("ROWID"));
				result.Add(CreateType("SMALLINT", rawTrls));
				result.Add(CreateType("TIME", rawTrls));
				if (conn.Version >= Constants.Versions.V10)
				{
					result.Add(CreateType("TIMESTAMP", new ITrl[] {svDefault, svPrecision, svNulls}));
					result.Add(CreateType("TIMESTAMP WITH TIME ZONE", new ITrl[] {svDefault, svPrecision, svNulls}));
				}
				else
				{
					result.Add(CreateType("TIMESTAMP", rawTrls));
				}
				if (conn.Version >= Constants.Versions.V91)
				{
					result.Add(CreateType("VARBINARY", new ITrl[] {svDefault, svLength, svNulls}));
				}
				result.Add(CreateType("VARCHAR", new ITrl[] {svDefault, svLength, svSubType, svNulls}));
				result.Add(CreateType("VARGRAPHIC", new ITrl[] {svDefault, svLength, svNulls}));
				if (conn.Version >= Constants.Versions.V91)
				{
					result.Add(CreateType("XML", new ITrl[] {svNulls}));
				}
				// Sorts by name but treats the placeholder as an empty string, so it stays first.
				// For example, it sorts before BIGINT and BINARY, which then follow in name order.
				result.Sort((t1, t2) => string.Compare(vtDistinctType == t1 ? string.Empty : t1.Name, vtDistinctType == t2 ? string.Empty : t2.Name));
			}
			return result;
		}
	}

	/// <summary>
	/// One built-in or placeholder data type. It carries its property children, descriptive DT
	/// fields and a default length derived from its Name.
	/// </summary>
	public sealed class TabColumnTypeTrl : BaseTrl, ITrlList
	{
		public enum LengthType
		{
			/// <summary>
			/// Fixed length
			/// </summary>
			Fixed,

			/// <summary>
			/// Variable length with a length limit
			/// </summary>
			Variable,

			/// <summary>
			/// Large
			/// </summary>
			Large,

			/// <summary>
			/// Not applicable
			/// </summary>
			NA,
			// names the DB2 plug-in uses
			Bytes,
		}

		/// <summary>
		/// The property nodes CreateTrls passed in; GetTrls returns this same collection.
		/// </summary>
		private readonly TrlCollection trls;

		public TabColumnTypeTrl(TrlCollection trls, string uri, IConnection conn)
			: base(uri, conn)
		{
			this.trls = trls;

            // Field initializers run before the constructor body, so dtLength is 1 here. It is
            // raised to the name's default only when that default is larger. For example, INTEGER
            // gets 4, while VARCHAR gets -1 and so keeps 1.
            dtLength = dtLength < SetDefaultLength() ? SetDefaultLength() : dtLength;
		}

		public TrlCollection GetTrls()
		{
			return trls;
		}

		public string DTName { get; set; }

		public string DTSchema { get; set; }

        /// <summary>
        /// Starts at 1 and can still be overwritten through DTLength after construction.
        /// </summary>
        private int dtLength = 1;

		public int DTLength
		{
			get { return dtLength; }
			set { dtLength = value; }
		}

		public LengthType DTLengthType { get; set; }

        /// <summary>
        /// Maps a type name to a default length and returns -1 for unlisted names. Because -1 never
        /// exceeds the initial 1, those types keep a length of 1.
        /// </summary>
        private int SetDefaultLength()
        {
            switch (Name)
            {
                case "SMALLINT": return 2;
                case "INTEGER": return 4;
                case "DATE": return 4;
                case "TIME": return 3;
                case "TIMESTAMP": return 10;
                case "ROWID": return 19;
                case "BLOB": return 6;
                case "CLOB": return 6;
                case "DBCLOB": return 6;
                case "BIGINT": return 8;
                case "DECFLOAT(16)": return 8;
                case "DECFLOAT(34)": return 16;
                case "DOUBLE": return 8;
                case "REAL": return 4;
                case "FLOAT": return 4;
                default:
                    break;
            }
            return -1;
        }
	}
}
