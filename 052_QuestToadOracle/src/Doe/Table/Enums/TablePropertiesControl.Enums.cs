namespace Quest.Toad.Oracle.Doe.Table.Enums
{
	using Quest.Toad.GlobalizedProperties;

	/// <summary>
	/// Table action types.
	/// </summary>
	public enum TableEnumTableAction
	{
		/// <summary>
		/// Altering existing table.
		/// </summary>
		[GlobalizedName("Alter")]
		Alter,

		/// <summary>
		/// Creating the new table.
		/// </summary>
		[GlobalizedName("Create")]
		Create,

		/// <summary>
		/// Clone. Create table as select.
		/// </summary>
		[GlobalizedName("Create Like")]
		CreateLike,

		/// <summary>
		/// Copy table.
		/// </summary>
		[GlobalizedName("Copy Table")]
		CopyTable
	}

	/// <summary>
	/// Table types.
	/// </summary>
	public enum TableEnumTableType
	{
		/// <summary>
		/// Standard table type.
		/// </summary>
		[GlobalizedName("Standard")]
		Standard,

		/// <summary>
		/// Index Organized table type.
		/// </summary>
		[GlobalizedName("Index Organized")]
		IndexOrganized,

		/// <summary>
		/// Advanced queueing table type.
		/// </summary>
		[GlobalizedName("Advanced Queuing")]
		AdvancedQueuing,

		/// <summary>
		/// Global temporary table.
		/// </summary>
		[GlobalizedName("Global Temporary")]
		GlobalTemporary,

		/// <summary>
		/// Clustered table.
		/// </summary>
		[GlobalizedName("Clustered")]
		Clustered,

		/// <summary>
		/// External table.
		/// </summary>
		[GlobalizedName("External")]
		External
	}

	/// <summary>
	/// Constraint types.
	/// </summary>
	public enum TableEnumConstraintType
	{
		/// <summary>
		/// None.
		/// </summary>
		[GlobalizedName("None")]
		None,

		/// <summary>
		/// Check constraint type.
		/// </summary>
		[GlobalizedName("Check")]
		Check,

		/// <summary>
		/// Foreign key constraint type.
		/// </summary>
		[GlobalizedName("Foreign Key")]
		ForeignKey,

		/// <summary>
		/// Primary key constraint type.
		/// </summary>
		[GlobalizedName("Primary Key")]
		PrimaryKey,

		/// <summary>
		/// Unique constraint type.
		/// </summary>
		[GlobalizedName("Unique")]
		Unique
	}

	/// <summary>
	/// Deferrable types.
	/// </summary>
	public enum TableEnumDeferrableInitially
	{
		/// <summary>
		/// Initially immediate.
		/// </summary>
		[GlobalizedName("Initially Immediate")]
		InitiallyImmediate,

		/// <summary>
		/// Initially deferred.
		/// </summary>
		[GlobalizedName("Initially Deferred")]
		InitiallyDeferred
	}

	/// <summary>
	/// Table onCommit types.
	/// </summary>
	public enum TableEnumOnCommit
	{
		/// <summary>
		/// Session column of gloabl temporary table will be deleted after commiting
		/// </summary>
		[GlobalizedName("Delete Rows")]
		DeleteRows,

		/// <summary>
		/// Session column of gloabl temporary table won't be deleted after commiting
		/// </summary>
		[GlobalizedName("Preserve Rows")]
		PreserveRows
	}

	/// <summary>
	/// Table monitoring modes.
	/// </summary>
	public enum TableEnumMonitoring
	{
		/// <summary>
		/// Default value.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// Monitoring on.
		/// </summary>
		[GlobalizedName("Monitoring")]
		Monitoring,

		/// <summary>
		/// Monitoring off.
		/// </summary>
		[GlobalizedName("No Monitoring")]
		NoMonitoring
	}

	/// <summary>
	/// Table oracle compatibility version.
	/// </summary>
	public enum TableEnumOracleCompatibilityVersion
	{
		/// <summary>
		/// Default value.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// Oracle10 version is compatible.
		/// </summary>
		[GlobalizedName("10.0")]
		Oracle10,

		/// <summary>
		/// Oracle8.1 version is compatible.
		/// </summary>
		[GlobalizedName("8.1")]
		Oracle8_1,

		/// <summary>
		/// Oracle8.0 version is compatible.
		/// </summary>
		[GlobalizedName("8.0")]
		Oracle8_0
	}

	/// <summary>
	/// Defines the type of oraclekm the external table uses.
	/// </summary>
	public enum TableEnumAccessDriverType
	{
		/// <summary>
		/// Allows external tables to read arbitrary data sources.
		/// </summary>
		[GlobalizedName("ORACLE_LOADER")]
		ORACLE_LOADER,

		/// <summary>
		/// Used by Data Pump External Tables to populate external tables from Oracle Database data.
		/// </summary>
		[GlobalizedName("ORACLE_DATAPUMP")]
		ORACLE_DATAPUMP
	}

	/// <summary>
	/// Describe byte or char.
	/// </summary>
	public enum TableEnumByteOrChar
	{
		/// <summary>
		/// By the character set of the file.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// Lengths are byte-oriented.
		/// </summary>
		[GlobalizedName("Byte")]
		Byte,

		/// <summary>
		/// Lengths are character-oriented.
		/// </summary>
		[GlobalizedName("Char")]
		Char
	}

	/// <summary>
	/// Determines whether to use strings or counted strings in the acess driver.
	/// </summary>
	public enum TableEnumExternalStringSizesIn
	{
		/// <summary>
		/// By the character set of the file.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// Strings in the database will be in bytes.
		/// </summary>
		[GlobalizedName("Bytes")]
		Bytes,

		/// <summary>
		/// Strings in the database will be in characters.
		/// </summary>
		[GlobalizedName("Character")]
		Character
	}

	/// <summary>
	/// When trimming should be performed.
	/// </summary>
	public enum TableEnumExternalFieldTrim
	{
		/// <summary>
		/// Trimming should not be performed.
		/// </summary>
		[GlobalizedName("None")]
		None,

		/// <summary>
		/// Reject rows with all null fields
		/// </summary>
		[GlobalizedName("LDRTRIM")]
		LDRTRIM,

		/// <summary>
		/// All data that is present is kept.
		/// </summary>
		[GlobalizedName("NOTRIM")]
		NOTRIM,

		/// <summary>
		/// Trim leading whitespace.
		/// </summary>
		[GlobalizedName("LTRIM")]
		LTRIM,

		/// <summary>
		/// Trim trailing whitespace.
		/// </summary>
		[GlobalizedName("RTRIM")]
		RTRIM,

		/// <summary>
		/// Trim leading and trailing whitespace.
		/// </summary>
		[GlobalizedName("LRTRIM")]
		LRTRIM
	}

	/// <summary>
	/// How to treat a BOM.
	/// </summary>
	public enum TableEnumExternalByteOrderMark
	{
		/// <summary>
		/// BOM presence is determined by the character set of the file.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// Access driver expects to find a BOM at the beginning of the file.
		/// </summary>
		[GlobalizedName("Check")]
		Check,

		/// <summary>
		/// Access driver does not expect to find a BOM in the file.
		/// </summary>
		[GlobalizedName("No Check")]
		NoCheck
	}

	/// <summary>
	/// Specifies how to unload the data written by the unloader to the flat file.
	/// </summary>
	public enum TableEnumPayloadtype
	{
		/// <summary>
		/// The dump file contains only the raw column data. Relational and object structure information is never unloaded
		/// </summary>
		[GlobalizedName("Raw")]
		Raw,

		/// <summary>
		/// Data and relational information are unloaded into the dump file.
		/// </summary>
		[GlobalizedName("Object")]
		Object
	}

	/// <summary>
	/// How values should be adjusted when loading and unloading data.
	/// </summary>
	public enum TableEnumExternalDataEdian
	{
		/// <summary>
		/// Default edian.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// Little edian.
		/// </summary>
		[GlobalizedName("Little")]
		Little,

		/// <summary>
		/// Big edian.
		/// </summary>
		[GlobalizedName("Big")]
		Big
	}

	/// <summary>
	/// How trimming is performed for the fields in the access parameters of external tables
	/// </summary>
	public enum ExternalTableTrimTypeEnum
	{
		/// <summary>
		/// Null value.
		/// </summary>
		[GlobalizedName("Default")]
		None,

		/// <summary>
		/// Reject rows with all null fields
		/// </summary>
		[GlobalizedName("LDTRIM")]
		LdrTrim,

		/// <summary>
		/// All data that is present is kept.
		/// </summary>
		[GlobalizedName("NOTRIM")]
		NoTrim,

		/// <summary>
		/// Trim leading whitespace.
		/// </summary>
		[GlobalizedName("LTRIM")]
		LTrim,

		/// <summary>
		/// Trim trailing whitespace.
		/// </summary>
		[GlobalizedName("RTRIM")]
		RTrim,

		/// <summary>
		/// Trim leading and trailing whitespace.
		/// </summary>
		[GlobalizedName("LRTRIM")]
		LRTrim
	}

	/// <summary>
	/// Date/time format settings.
	/// </summary>
	public enum ExternalTableDateFormatEnum
	{
		/// <summary>
		/// Date/time format is undefined.
		/// </summary>
		[GlobalizedName("Default")]
		None,

		/// <summary>
		/// Date is in date format.
		/// </summary>
		[GlobalizedName("DATE")]
		Date,

		/// <summary>
		/// Date is in time format.
		/// </summary>
		[GlobalizedName("TIME")]
		Time,

		/// <summary>
		/// Date is in timestamp format.
		/// </summary>
		[GlobalizedName("TIMESTAMP")]
		Timestamp,

		/// <summary>
		/// Date is in interval format.
		/// </summary>
		[GlobalizedName("INTERVAL")]
		Interval
	}

	/// <summary>
	/// Interval Type Year-To-Month or Day-To-Second.
	/// </summary>
	public enum ExternalTableIntervalTypeEnum
	{
		/// <summary>
		/// Date/Time value interval type is YEAR_TO_MONTH.
		/// </summary>
		[GlobalizedName("YEAR_TO_MONTH")]
		Year_To_Month,

		/// <summary>
		/// Date/Time value interval type is DAY_TO_SECOND.
		/// </summary>
		[GlobalizedName("DAY_TO_SECOND")]
		Day_To_Second
	}

	/// <summary>
	/// TimeZone Settings.
	/// </summary>
	public enum ExternalTableTimeZoneEnum
	{
		/// <summary>
		/// TimeZone isn't defined.
		/// </summary>
		[GlobalizedName("Default")]
		None,

		/// <summary>
		/// TimeZone is defined.
		/// </summary>
		[GlobalizedName("WITH TIMEZONE")]
		WithTimeZone,

		/// <summary>
		/// Local TimeZone is defined.
		/// </summary>
		[GlobalizedName("WITH LOCAL TIMEZONE")]
		WithLocalTimeZone
	}

	/// <summary>
	/// Field root character (enclosure character) settings.
	/// </summary>
	public enum ExternalTableEnclosedByEnum
	{
		/// <summary>
		/// Field root character isn't defined.
		/// </summary>
		[GlobalizedName("Default")]
		None,

		/// <summary>
		/// Specifies what characters enclose the field.
		/// </summary>
		[GlobalizedName("ENCLOSED BY")]
		EnclosedBy,

		/// <summary>
		/// Same as previous value, except that the value is optional.
		/// </summary>
		[GlobalizedName("OPTIONALLY ENCLOSED BY")]
		OptionallyEnclosedBy
	}

	/// <summary>
	/// Symbolic delimiter.
	/// </summary>
	public enum TableEnumSymbolDelimiter
	{
		/// <summary>
		/// Tab.
		/// </summary>
		[GlobalizedName("Tab")]
		Tab,

		/// <summary>
		/// Semicolon.
		/// </summary>
		[GlobalizedName("Semicolon")]
		Semicolon,

		/// <summary>
		/// Comma.
		/// </summary>
		[GlobalizedName("Comma")]
		Comma,

		/// <summary>
		/// Space.
		/// </summary>
		[GlobalizedName("Space")]
		Space,

		/// <summary>
		/// None.
		/// </summary>
		[GlobalizedName("None")]
		None,

		/// <summary>
		/// Other symbol.
		/// </summary>
		[GlobalizedName("Other symbol")]
		OtherSymbol
	}

	/// <summary>
	/// New line symbol settings.
	/// </summary>
	public enum TableEnumNewLineSymbol
	{
		/// <summary>
		/// LF.
		/// </summary>
		[GlobalizedName("LF")]
		LF,

		/// <summary>
		/// CR.
		/// </summary>
		[GlobalizedName("CR")]
		CR,

		/// <summary>
		/// CR+LF.
		/// </summary>
		[GlobalizedName("CRLF")]
		CRLF
	}

	/// <summary>
	/// Fixed or Delimeted field(records) mode.
	/// </summary>
	public enum TableEnumFixedOrDelimeted
	{
		/// <summary>
		/// Delimited.
		/// </summary>
		[GlobalizedName("Delimited")]
		Delimited,

		/// <summary>
		/// Fixed width.
		/// </summary>
		[GlobalizedName("Fixed width")]
		FixedWidth
	}

	/// <summary>
	/// Using when record length isn't specified.
	/// </summary>
	public enum TableEnumExternalSpecifyValue
	{
		/// <summary>
		/// Value isn't specified.
		/// </summary>
		[GlobalizedName("Don't specify")]
		DoNotSpecify,

		/// <summary>
		/// Value is specified.
		/// </summary>
		[GlobalizedName("Specify")]
		SpecifyValue
	}

	/// <summary>
	/// Specifies type of external table record length.
	/// </summary>
	public enum TableEnumExternalRecordLength
	{
		/// <summary>
		/// All records in the data file are the same length, in bytes.
		/// </summary>
		[GlobalizedName("Fixed")]
		Fixed,

		/// <summary>
		/// Each record in the data file is variable-length.
		/// </summary>
		[GlobalizedName("Variable")]
		Variable,

		/// <summary>
		/// Records are delimited by a specific string.
		/// </summary>
		[GlobalizedName("Delimited By")]
		DelimitedBy,

		/// <summary>
		/// Records are appended with a newline character.
		/// </summary>
		[GlobalizedName("Delimited By NewLine")]
		DelimitedByNewLine
	}

	/// <summary>
	/// Specifies the format of the binary fields in the file.
	/// </summary>
	public enum TableEnumExternalFieldDatatype
	{
		/// <summary>
		/// Char.
		/// </summary>
		[GlobalizedName("Char")]
		Char,

		/// <summary>
		/// Decimal.
		/// </summary>
		[GlobalizedName("Decimal")]
		Decimal,

		/// <summary>
		/// Double.
		/// </summary>
		[GlobalizedName("Double")]
		Double,

		/// <summary>
		/// Float.
		/// </summary>
		[GlobalizedName("Float")]
		Float,

		/// <summary>
		/// Integer.
		/// </summary>
		[GlobalizedName("Integer")]
		Integer,

		/// <summary>
		/// Oracle Date.
		/// </summary>
		[GlobalizedName("Oracle Date")]
		OracleDate,

		/// <summary>
		/// Oracle Number.
		/// </summary>
		[GlobalizedName("Oracle Number")]
		OracleNumber,

		/// <summary>
		/// Raw.
		/// </summary>
		[GlobalizedName("Raw")]
		Raw,

		/// <summary>
		/// Unsigned Integer.
		/// </summary>
		[GlobalizedName("Unsigned Integer")]
		UnsignedInteger,

		/// <summary>
		/// Varchar.
		/// </summary>
		[GlobalizedName("Varchar")]
		Varchar,

		/// <summary>
		/// VarcharC.
		/// </summary>
		[GlobalizedName("VarcharC")]
		VarcharC,

		/// <summary>
		/// VarRaw.
		/// </summary>
		[GlobalizedName("VarRaw")]
		VarRaw,

		/// <summary>
		/// VarRawC.
		/// </summary>
		[GlobalizedName("VarRawC")]
		VarRawC,

		/// <summary>
		/// Zoned.
		/// </summary>
		[GlobalizedName("Zoned")]
		Zoned
	}

	/// <summary>
	/// Specifies the external table reject limit.
	/// </summary>
	public enum TableEnumExternalRejectLimit
	{
		/// <summary>
		/// Default value of reject limit.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// Unlimited value of reject limit.
		/// </summary>
		[GlobalizedName("Unlimited")]
		Unlimited,

		/// <summary>
		/// User specified reject limit value.
		/// </summary>
		[GlobalizedName("Specified")]
		Specified
	}

	/// <summary>
	/// Default/null-if settings of an external table field.
	/// </summary>
	public enum ExternalTableDefaultFieldValueEnum
	{
		/// <summary>
		/// Neither default nor null condition is specified.
		/// </summary>
		[GlobalizedName("Don't specify default/null if for this field")]
		NotSpecifiedDefOrNullIf,

		/// <summary>
		/// DEFAULTIF condition.
		/// </summary>
		[GlobalizedName("Default if...")]
		DefaultIf,

		/// <summary>
		/// NULLIF condition.
		/// </summary>
		[GlobalizedName("Null if...")]
		NullIf
	}

	/// <summary>
	/// Position settings of an external table field.
	/// </summary>
	public enum ExternalTableFieldPositionEnum
	{
		/// <summary>
		/// Position isn't specified.
		/// </summary>
		[GlobalizedName("Don't specify postition for this field")]
		NotSpecified,

		/// <summary>
		/// Absolute start/end positions.
		/// </summary>
		[GlobalizedName("Start/End posititions are absolute")]
		AbsolutePosition,

		/// <summary>
		/// Start/end positions relative to the prior field.
		/// </summary>
		[GlobalizedName("Start/End positions are relative to prior field")]
		RelativePosition
	}

	/// <summary>
	/// Column sort order.
	/// </summary>
	public enum TableEnumColumnSortOrder
	{
		/// <summary>
		/// Sorted by name.
		/// </summary>
		[GlobalizedName("Alphabetical")]
		Alphabetical,

		/// <summary>
		/// Sorted by column position.
		/// </summary>
		[GlobalizedName("By position")]
		ByPosition
	}

	/// <summary>
	/// Actions on tablespaces.
	/// </summary>
	public enum TableEnumTablespaceActions
	{
		/// <summary>
		/// Nothing.
		/// </summary>
		[GlobalizedName("None")]
		None,

		/// <summary>
		/// Clears all tablespace fields.
		/// </summary>
		[GlobalizedName("Clear Tablespace Names")]
		ClearTablespaceNames,

		/// <summary>
		/// Fills blank tablespace fields with selected.
		/// </summary>
		[GlobalizedName("Fill Blank Tablespaces With Selected")]
		FillBlankTablespacesWithSelected,

		/// <summary>
		/// Assigns selected tablespace to all selected subpartitions.
		/// </summary>
		[GlobalizedName("Assign Tablespace To Selected Subpartitions")]
		AssignTablespaceToSelectedSubpartitions,

		/// <summary>
		/// Assigns selected tablespace to all displayed subpartitions.
		/// </summary>
		[GlobalizedName("Assign Tablespace To All Subpartitions")]
		AssignTablespaceToAllSubpartitions
	}

	/// <summary>
	/// Quotes around text fields.
	/// </summary>
	public enum TableEnumTextFieldEdging
	{
		/// <summary>
		/// No quotes.
		/// </summary>
		[GlobalizedName("None")]
		None,

		/// <summary>
		/// Single quotes.
		/// </summary>
		[GlobalizedName("Single Quote")]
		SingleQuote,

		/// <summary>
		/// Double quotes.
		/// </summary>
		[GlobalizedName("Double Quote")]
		DoubleQuote
	}
}
