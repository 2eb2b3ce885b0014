/*
 * Reads a connection's SQL capability items from the ODBC driver on first use and caches them, one
 * item per property, each item named by an OdbcAPI.GETINFOFLAGS code. Each getter takes the
 * instance lock and checks its own backing field. Only while that field is still null does it ask
 * OdbcDriverManager for the item, using the shared connection handle. It then stores the result
 * and, for numeric items, casts it to the matching OdbcAPI enum. Numeric items are read as 32-bit
 * or 16-bit values depending on the item, and text items as strings. ToString reads every
 * property, so it fetches any item not yet cached and writes one labelled line per item.
 */
using System;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Tools;

namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// Summary description for OdbcSupportedSQLInformation.
	/// </summary>
	public sealed class OdbcSupportedSQLInformation
	{
		/// <summary>
		/// The handle behind every driver query. It is only stored by the constructor and is first
		/// used at the first property read, so it must still be open whenever an item not yet
		/// cached is read.
		/// </summary>
		private readonly OdbcHandle _connectionHandle;

		// bitmask / uint
		private uint? aggregateFunctions;
		/// <summary>
		/// Each nullable numeric field is a cache, where null means "not read yet". Once a getter
		/// stores a value, that value is returned for the life of the instance without another
		/// driver call.
		/// </summary>
		private uint? alterDomain;
		private uint? alterTable;
		private uint? dateTimeLiterals;

		/// <summary>
		/// This field is a ushort because its getter uses the 16-bit read. Each cache field's width
		/// must match the OdbcDriverManager call that fills it.
		/// </summary>
		private ushort? catalogLocation;

		// string
		private string catalogName;
		/// <summary>
		/// String caches also use null as "not read". A null result from the driver is therefore
		/// not cached, and the item is queried again on the next read.
		/// </summary>
		private string catalogNameSeperator;
		/// <summary>
		/// This uint field sits among the string fields but is filled by the 32-bit read like the
		/// other masks.
		/// </summary>
		private uint? catalogUsage;
		private string columnAlias;
		private ushort? correlationName;
		private uint? createAssertion;
		private uint? createCharacterSet;
		private uint? createCollation;
		private uint? createDomain;
		private uint? createSchema;
		private uint? createTable;
		private uint? createTranslation;
		private uint? ddlIndex;
		private uint? dropAssertion;
		private uint? dropCharacterSet;
		private uint? dropCollation;
		private uint? dropDomain;
		private uint? dropSchema;
		private uint? dropTable;
		private uint? dropTranslation;
		private uint? dropView;
		private uint? createView;
		private string expressionsInOrderBy;
		private ushort? groupBy;
		private ushort? identifierCase;
		private string identifierQuoteChar;
		private uint? indexKeywords;
		private uint? insertStatement;
		private string integrety;
		private string keywords;
		private string likeEscapeClause;
		private ushort? nullableColumns;
		private uint? sqlConformance;
		private uint? outerJoinCapabilities;
		private string orderByColumnsInSelect;
		private string outerJoins;
		private string procedures;
		private ushort? quotedIdentifierCase;
		private uint? schemaUsage;
		private string specialCharacters;
		private uint? subqueries;
		private uint? union;

		/// <summary>
		/// No driver call happens here. Construction only keeps the handle, so a bad handle first
		/// shows up when a property is read.
		/// </summary>
		public OdbcSupportedSQLInformation(OdbcHandle connectionHandle)
		{
			_connectionHandle = connectionHandle;
		}

		/// <summary>
		/// Every getter follows the same pattern: take the instance lock, query the driver only if
		/// the cache is empty, then return the cached value. Because the query runs while the lock
		/// is held, a given instance makes only one driver call at a time, and two threads never
		/// both fetch the same item.
		/// </summary>
		public OdbcAPI.AGGREGATE_FUNCTIONS AggregateFunctions
		{
			get
			{
				lock (this)
				{
					// If GetUInt32Data throws, the lock is released, the field stays null and the
					// next read tries the query again.
					if (!aggregateFunctions.HasValue)
					{
						aggregateFunctions = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_AGGREGATE_FUNCTIONS);
					}
					// The raw 32-bit value is cast to the enum without a check, so any bits the
					// enum does not name are kept in the returned value.
					return (OdbcAPI.AGGREGATE_FUNCTIONS)aggregateFunctions.Value;
				}
			}
		}
		public OdbcAPI.ALTER_DOMAIN AlterDomain
		{
			get
			{
				lock (this)
				{
					if (!alterDomain.HasValue)
					{
						alterDomain = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ALTER_DOMAIN);
					}
					return (OdbcAPI.ALTER_DOMAIN)alterDomain.Value;
				}
			}
		}
		public OdbcAPI.ALTER_TABLE AlterTable
		{
			get
			{
				lock (this)
				{
					if (!alterTable.HasValue)
					{
						alterTable = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ALTER_TABLE);
					}
					return (OdbcAPI.ALTER_TABLE)alterTable.Value;
				}
			}
		}
		/// <summary>
		/// A 32-bit mask, decoded with the DATETIME_LITERALS enum.
		/// </summary>
		public OdbcAPI.DATETIME_LITERALS DateTimeLiterals
		{
			get
			{
				lock (this)
				{
					if (!dateTimeLiterals.HasValue)
					{
						dateTimeLiterals = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DATETIME_LITERALS);
					}
					return (OdbcAPI.DATETIME_LITERALS)dateTimeLiterals.Value;
				}
			}
		}
		/// <summary>
		/// This is the first of the 16-bit items: the value is fetched with GetUInt16Data, cached
		/// as a ushort and only then cast to CATALOG_LOCATION.
		/// </summary>
		public OdbcAPI.CATALOG_LOCATION CatalogLocation
		{
			get
			{
				lock (this)
				{
					if (!catalogLocation.HasValue)
					{
						// The item code used here is the QUALIFIER name, not a CATALOG name, so
						// search for either name when tracing this property.
						catalogLocation = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_QUALIFIER_LOCATION);
					}
					return (OdbcAPI.CATALOG_LOCATION)catalogLocation.Value;
				}
			}
		}
		/// <summary>
		/// Returns the driver's text unchanged. This class does not trim or parse it.
		/// </summary>
		public string CatalogName
		{
			get
			{
				lock (this)
				{
					if (catalogName == null)
					{
						catalogName = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CATALOG_NAME);
					}
					return catalogName;
				}
			}
		}
		public string CatalogNameSeperator
		{
			get
			{
				lock (this)
				{
					if (catalogNameSeperator == null)
					{
						// The separator is also read through the QUALIFIER item code.
						catalogNameSeperator = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_QUALIFIER_NAME_SEPARATOR);
					}
					return catalogNameSeperator;
				}
			}
		}
		public OdbcAPI.CATALOG_USAGE CatalogUsage
		{
			get
			{
				lock (this)
				{
					if (!catalogUsage.HasValue)
					{
						// Catalog usage is also read through the QUALIFIER item code, but with the
						// 32-bit call, unlike CatalogLocation.
						catalogUsage = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_QUALIFIER_USAGE);
					}
					return (OdbcAPI.CATALOG_USAGE)catalogUsage.Value;
				}
			}
		}
		public string ColumnAlias
		{
			get
			{
				lock (this)
				{
					if (columnAlias == null)
					{
						columnAlias = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_COLUMN_ALIAS);
					}
					return columnAlias;
				}
			}
		}
		/// <summary>
		/// Read with the 16-bit call and decoded as CORRELATION_NAME.
		/// </summary>
		public OdbcAPI.CORRELATION_NAME CorrelationName
		{
			get
			{
				lock (this)
				{
					if (!correlationName.HasValue)
					{
						correlationName = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CORRELATION_NAME);
					}
					return (OdbcAPI.CORRELATION_NAME)correlationName.Value;
				}
			}
		}
		/// <summary>
		/// Every CREATE and DROP item in this class, from CreateAssertion through DropView and
		/// CreateView, uses the 32-bit read and has its own enum.
		/// </summary>
		public OdbcAPI.CREATE_ASSERTION CreateAssertion
		{
			get
			{
				lock (this)
				{
					if (!createAssertion.HasValue)
					{
						createAssertion = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_ASSERTION);
					}
					return (OdbcAPI.CREATE_ASSERTION)createAssertion.Value;
				}
			}
		}
		public OdbcAPI.CREATE_CHARACTER_SET CreateCharacterSet
		{
			get
			{
				lock (this)
				{
					if (!createCharacterSet.HasValue)
					{
						createCharacterSet = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_CHARACTER_SET);
					}
					return (OdbcAPI.CREATE_CHARACTER_SET)createCharacterSet.Value;
				}
			}
		}
		public OdbcAPI.CREATE_COLLATION CreateCollation
		{
			get
			{
				lock (this)
				{
					if (!createCollation.HasValue)
					{
						createCollation = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_COLLATION);
					}
					return (OdbcAPI.CREATE_COLLATION)createCollation.Value;
				}
			}
		}
		public OdbcAPI.CREATE_DOMAIN CreateDomain
		{
			get
			{
				lock (this)
				{
					if (!createDomain.HasValue)
					{
						createDomain = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_DOMAIN);
					}
					return (OdbcAPI.CREATE_DOMAIN)createDomain.Value;
				}
			}
		}
		public OdbcAPI.CREATE_SCHEMA CreateSchema
		{
			get
			{
				lock (this)
				{
					if (!createSchema.HasValue)
					{
						createSchema = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_SCHEMA);
					}
					return (OdbcAPI.CREATE_SCHEMA)createSchema.Value;
				}
			}
		}
		public OdbcAPI.CREATE_TABLE CreateTable
		{
			get
			{
				lock (this)
				{
					if (!createTable.HasValue)
					{
						createTable = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_TABLE);
					}
					return (OdbcAPI.CREATE_TABLE)createTable.Value;
				}
			}
		}
		public OdbcAPI.CREATE_TRANSLATION CreateTranslation
		{
			get
			{
				lock (this)
				{
					if (!createTranslation.HasValue)
					{
						createTranslation = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_TRANSLATION);
					}
					return (OdbcAPI.CREATE_TRANSLATION)createTranslation.Value;
				}
			}
		}
		/// <summary>
		/// The index DDL mask is read with the 32-bit call like the CREATE and DROP items around
		/// it.
		/// </summary>
		public OdbcAPI.DDL_INDEX DDLIndex
		{
			get
			{
				lock (this)
				{
					if (!ddlIndex.HasValue)
					{
						ddlIndex = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DDL_INDEX);
					}
					return (OdbcAPI.DDL_INDEX)ddlIndex.Value;
				}
			}
		}
		public OdbcAPI.DROP_ASSERTION DropAssertion
		{
			get
			{
				lock (this)
				{
					if (!dropAssertion.HasValue)
					{
						dropAssertion = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_ASSERTION);
					}
					return (OdbcAPI.DROP_ASSERTION)dropAssertion.Value;
				}
			}
		}
		public OdbcAPI.DROP_CHARACTER_SET DropCharacterSet
		{
			get
			{
				lock (this)
				{
					if (!dropCharacterSet.HasValue)
					{
						dropCharacterSet = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_CHARACTER_SET);
					}
					return (OdbcAPI.DROP_CHARACTER_SET)dropCharacterSet.Value;
				}
			}
		}
		public OdbcAPI.DROP_COLLATION DropCollation
		{
			get
			{
				lock (this)
				{
					if (!dropCollation.HasValue)
					{
						dropCollation = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_COLLATION);
					}
					return (OdbcAPI.DROP_COLLATION)dropCollation.Value;
				}
			}
		}
		public OdbcAPI.DROP_DOMAIN DropDomain
		{
			get
			{
				lock (this)
				{
					if (!dropDomain.HasValue)
					{
						dropDomain = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_DOMAIN);
					}
					return (OdbcAPI.DROP_DOMAIN)dropDomain.Value;
				}
			}
		}
		public OdbcAPI.DROP_SCHEMA DropSchema
		{
			get
			{
				lock (this)
				{
					if (!dropSchema.HasValue)
					{
						dropSchema = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_SCHEMA);
					}
					return (OdbcAPI.DROP_SCHEMA)dropSchema.Value;
				}
			}
		}
		public OdbcAPI.DROP_TABLE DropTable
		{
			get
			{
				lock (this)
				{
					if (!dropTable.HasValue)
					{
						dropTable = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_TABLE);
					}
					return (OdbcAPI.DROP_TABLE)dropTable.Value;
				}
			}
		}
		public OdbcAPI.DROP_TRANSLATION DropTranslation
		{
			get
			{
				lock (this)
				{
					if (!dropTranslation.HasValue)
					{
						dropTranslation = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_TRANSLATION);
					}
					return (OdbcAPI.DROP_TRANSLATION)dropTranslation.Value;
				}
			}
		}
		public OdbcAPI.DROP_VIEW DropView
		{
			get
			{
				lock (this)
				{
					if (!dropView.HasValue)
					{
						dropView = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DROP_VIEW);
					}
					return (OdbcAPI.DROP_VIEW)dropView.Value;
				}
			}
		}
		/// <summary>
		/// Declared after DropView, but ToString prints it right after Create Translation.
		/// </summary>
		public OdbcAPI.CREATE_VIEW CreateView
		{
			get
			{
				lock (this)
				{
					if (!createView.HasValue)
					{
						createView = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CREATE_VIEW);
					}
					return (OdbcAPI.CREATE_VIEW)createView.Value;
				}
			}
		}
		/// <summary>
		/// A text item. A null result from the driver is queried again on every read.
		/// </summary>
		public string ExpressionsInOrderBy
		{
			get
			{
				lock (this)
				{
					if (expressionsInOrderBy == null)
					{
						expressionsInOrderBy = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_EXPRESSIONS_IN_ORDERBY);
					}
					return expressionsInOrderBy;
				}
			}
		}
		/// <summary>
		/// Read with the 16-bit call and decoded as GROUP_BY.
		/// </summary>
		public OdbcAPI.GROUP_BY GroupBy
		{
			get
			{
				lock (this)
				{
					if (!groupBy.HasValue)
					{
						groupBy = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_GROUP_BY);
					}
					return (OdbcAPI.GROUP_BY)groupBy.Value;
				}
			}
		}
		/// <summary>
		/// Read with the 16-bit call. QuotedIdentifierCase decodes its value with this same
		/// IDENTIFIER_CASE enum.
		/// </summary>
		public OdbcAPI.IDENTIFIER_CASE IdentifierCase
		{
			get
			{
				lock (this)
				{
					if (!identifierCase.HasValue)
					{
						identifierCase = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_IDENTIFIER_CASE);
					}
					return (OdbcAPI.IDENTIFIER_CASE)identifierCase.Value;
				}
			}
		}
		/// <summary>
		/// Under ODBC, a driver that does not support quoted identifiers reports a blank here. That
		/// blank is cached like any other string.
		/// </summary>
		public string IdentifierQuoteChar
		{
			get
			{
				lock (this)
				{
					if (identifierQuoteChar == null)
					{
						identifierQuoteChar = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_IDENTIFIER_QUOTE_CHAR);
					}
					return identifierQuoteChar;
				}
			}
		}
		public OdbcAPI.INDEX_KEYWORDS IndexKeywords
		{
			get
			{
				lock (this)
				{
					if (!indexKeywords.HasValue)
					{
						indexKeywords = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_INDEX_KEYWORDS);
					}
					return (OdbcAPI.INDEX_KEYWORDS)indexKeywords.Value;
				}
			}
		}
		public OdbcAPI.INSERT_STATEMENT InsertStatemnet
		{
			get
			{
				lock (this)
				{
					if (!insertStatement.HasValue)
					{
						insertStatement = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_INSERT_STATEMENT);
					}
					return (OdbcAPI.INSERT_STATEMENT)insertStatement.Value;
				}
			}
		}
		public string Integrety
		{
			get
			{
				lock (this)
				{
					if (integrety == null)
					{
						integrety = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_INTEGRITY);
					}
					return integrety;
				}
			}
		}
		/// <summary>
		/// The driver's keyword list comes back as one string, and this class does not split it.
		/// </summary>
		public string Keywords
		{
			get
			{
				lock (this)
				{
					if (keywords == null)
					{
						keywords = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_KEYWORDS);
					}
					return keywords;
				}
			}
		}
		public string LikeEscapeClause
		{
			get
			{
				lock (this)
				{
					if (likeEscapeClause == null)
					{
						likeEscapeClause = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_LIKE_ESCAPE_CLAUSE);
					}
					return likeEscapeClause;
				}
			}
		}
		/// <summary>
		/// Returns the SQL_NON_NULLABLE_COLUMNS item, read with the 16-bit call and decoded as
		/// NON_NULLABLE_COLUMNS.
		/// </summary>
		public OdbcAPI.NON_NULLABLE_COLUMNS NullableColumns
		{
			get
			{
				lock (this)
				{
					if (!nullableColumns.HasValue)
					{
						nullableColumns = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_NON_NULLABLE_COLUMNS);
					}
					return (OdbcAPI.NON_NULLABLE_COLUMNS)nullableColumns.Value;
				}
			}
		}
		/// <summary>
		/// Read with the 32-bit call but decoded into its own SQL_CONFORMANCE enum.
		/// </summary>
		public OdbcAPI.SQL_CONFORMANCE SQLConformance
		{
			get
			{
				lock (this)
				{
					if (!sqlConformance.HasValue)
					{
						sqlConformance = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_SQL_CONFORMANCE);
					}
					return (OdbcAPI.SQL_CONFORMANCE)sqlConformance.Value;
				}
			}
		}
		/// <summary>
		/// A 32-bit mask from SQL_OJ_CAPABILITIES. The OuterJoins string item is a separate query
		/// with its own cache.
		/// </summary>
		public OdbcAPI.OJ_CAPABILITIES OuterJoinCapabilities
		{
			get
			{
				lock (this)
				{
					if (!outerJoinCapabilities.HasValue)
					{
						outerJoinCapabilities = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_OJ_CAPABILITIES);
					}
					return (OdbcAPI.OJ_CAPABILITIES)outerJoinCapabilities.Value;
				}
			}
		}
		public string OrderByColumnsInSelect
		{
			get
			{
				lock (this)
				{
					if (orderByColumnsInSelect == null)
					{
						orderByColumnsInSelect = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ORDER_BY_COLUMNS_IN_SELECT);
					}
					return orderByColumnsInSelect;
				}
			}
		}
		public string OuterJoins
		{
			get
			{
				lock (this)
				{
					if (outerJoins == null)
					{
						outerJoins = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_OUTER_JOINS);
					}
					return outerJoins;
				}
			}
		}
		public string Procedures
		{
			get
			{
				lock (this)
				{
					if (procedures == null)
					{
						procedures = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_PROCEDURES);
					}
					return procedures;
				}
			}
		}
		/// <summary>
		/// Uses the same IDENTIFIER_CASE enum as IdentifierCase but a different item code and its
		/// own cache field, so the two values can differ.
		/// </summary>
		public OdbcAPI.IDENTIFIER_CASE QuotedIdentifierCase
		{
			get
			{
				lock (this)
				{
					if (!quotedIdentifierCase.HasValue)
					{
						quotedIdentifierCase = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_QUOTED_IDENTIFIER_CASE);
					}
					return (OdbcAPI.IDENTIFIER_CASE)quotedIdentifierCase.Value;
				}
			}
		}
		public OdbcAPI.SCHEMA_USAGE SchemaUsage
		{
			get
			{
				lock (this)
				{
					if (!schemaUsage.HasValue)
					{
						// Schema usage is read through the OWNER item code.
						schemaUsage = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_OWNER_USAGE);
					}
					return (OdbcAPI.SCHEMA_USAGE)schemaUsage.Value;
				}
			}
		}
		public string SpecialCharacters
		{
			get
			{
				lock (this)
				{
					if (specialCharacters == null)
					{
						specialCharacters = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_SPECIAL_CHARACTERS);
					}
					return specialCharacters;
				}
			}
		}
		public OdbcAPI.SUBQUERIES Subqueries
		{
			get
			{
				lock (this)
				{
					if (!subqueries.HasValue)
					{
						subqueries = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_SUBQUERIES);
					}
					return (OdbcAPI.SUBQUERIES)subqueries.Value;
				}
			}
		}
		/// <summary>
		/// This is the last item. Like the others, it is fetched only on first read.
		/// </summary>
		public OdbcAPI.UNION Union
		{
			get
			{
				lock (this)
				{
					if (!union.HasValue)
					{
						union = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_UNION);
					}
					return (OdbcAPI.UNION)union.Value;
				}
			}
		}

		/// <summary>
		/// Reads every one of the 47 properties in turn, and each read takes the lock on its own.
		/// The first call can therefore make up to 47 driver queries, and an exception from any
		/// query ends the method with no text returned. The output order differs from declaration
		/// order; for example, Date Time Literals follows Create View.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("Aggragate Functions: ");
			// Enum items are printed with Enum.ToString, so the text shows enum names or a number
			// depending on how the value maps onto the enum.
			builder.AppendLine(AggregateFunctions.ToString());
			builder.Append("Alter Domain: ");
			builder.AppendLine(AlterDomain.ToString());
			builder.Append("Alter Table: ");
			builder.AppendLine(AlterTable.ToString());
			builder.Append("Catalog Location: ");
			builder.AppendLine(CatalogLocation.ToString());
			builder.Append("Catalog Name: ");
			// String items are appended directly. A null value yields the label followed by an
			// empty line end, because AppendLine with null adds only the newline.
			builder.AppendLine(CatalogName);
			builder.Append("Catalog Name Seperator: ");
			builder.AppendLine(CatalogNameSeperator);
			builder.Append("Catalog Usage: ");
			builder.AppendLine(CatalogUsage.ToString());
			builder.Append("Column Alias: ");
			builder.AppendLine(ColumnAlias);
			builder.Append("Correlation Name: ");
			builder.AppendLine(CorrelationName.ToString());
			builder.Append("Create Assertion: ");
			builder.AppendLine(CreateAssertion.ToString());
			builder.Append("Create Character Set: ");
			builder.AppendLine(CreateCharacterSet.ToString());
			builder.Append("Create Collation: ");
			builder.AppendLine(CreateCollation.ToString());
			builder.Append("Create Domain: ");
			builder.AppendLine(CreateDomain.ToString());
			builder.Append("Create Schema: ");
			builder.AppendLine(CreateSchema.ToString());
			builder.Append("Create Table: ");
			builder.AppendLine(CreateTable.ToString());
			builder.Append("Create Translation: ");
			builder.AppendLine(CreateTranslation.ToString());
			builder.Append("Create View: ");
			builder.AppendLine(CreateView.ToString());
			builder.Append("Date Time Literals: ");
			builder.AppendLine(DateTimeLiterals.ToString());
			builder.Append("DDL Index: ");
			builder.AppendLine(DDLIndex.ToString());
			builder.Append("Drop Assertion: ");
			builder.AppendLine(DropAssertion.ToString());
			builder.Append("Drop Character Set: ");
			builder.AppendLine(DropCharacterSet.ToString());
			builder.Append("Drop Collation: ");
			builder.AppendLine(DropCollation.ToString());
			builder.Append("Drop Domain: ");
			builder.AppendLine(DropDomain.ToString());
			builder.Append("Drop Schema: ");
			builder.AppendLine(DropSchema.ToString());
			builder.Append("Drop Table: ");
			builder.AppendLine(DropTable.ToString());
			builder.Append("Drop Translation: ");
			builder.AppendLine(DropTranslation.ToString());
			builder.Append("Drop View: ");
			builder.AppendLine(DropView.ToString());
			builder.Append("Expressions In OrderBy: ");
			builder.AppendLine(ExpressionsInOrderBy);
			builder.Append("GroupBy: ");
			builder.AppendLine(GroupBy.ToString());
			builder.Append("Identifier Case: ");
			builder.AppendLine(IdentifierCase.ToString());
			builder.Append("Identifier Quote Char: ");
			builder.AppendLine(IdentifierQuoteChar);
			builder.Append("Index Keywords: ");
			builder.AppendLine(IndexKeywords.ToString());
			builder.Append("Insert Statement: ");
			// The property is named InsertStatemnet, and this call uses that name.
			builder.AppendLine(InsertStatemnet.ToString());
			builder.Append("Integrety: ");
			builder.AppendLine(Integrety);
			builder.Append("Keywords: ");
			builder.AppendLine(Keywords);
			builder.Append("Like Escape Clause: ");
			builder.AppendLine(LikeEscapeClause);
			builder.Append("Nullable Columns: ");
			builder.AppendLine(NullableColumns.ToString());
			builder.Append("OrderBy Columns In Select: ");
			builder.AppendLine(OrderByColumnsInSelect);
			builder.Append("Outter Join Capabilities: ");
			builder.AppendLine(OuterJoinCapabilities.ToString());
			builder.Append("Outter Joins: ");
			builder.AppendLine(OuterJoins);
			builder.Append("Procedures: ");
			builder.AppendLine(Procedures);
			builder.Append("Quoted Identifier Case: ");
			builder.AppendLine(QuotedIdentifierCase.ToString());
			builder.Append("Schema Usage: ");
			builder.AppendLine(SchemaUsage.ToString());
			builder.Append("Special Characters: ");
			builder.AppendLine(SpecialCharacters);
			builder.Append("SQL Conformance: ");
			builder.AppendLine(SQLConformance.ToString());
			builder.Append("Subqueries: ");
			builder.AppendLine(Subqueries.ToString());
			builder.Append("Union: ");
			builder.AppendLine(Union.ToString());

			// Every label line ends with a line break, including the last one.
			return builder.ToString();
		}
	}
}
