/*
 * Gives the DB2 code one place to fetch its display captions and message text. Each static
 * property passes a fixed English literal to Global.GetString from Quest.Toad.Util and returns
 * what that call yields. The class has no fields and keeps no state, so the order of calls does
 * not matter. Nothing is cached here, and every read of a property makes a fresh lookup. The
 * literal is the lookup key, so changing its wording, spacing, case or punctuation changes which
 * entry is fetched. Some literals contain composite-format placeholders such as {0} and {1}; this
 * class fills none of them and leaves that to the caller.
 */
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Common
{
	/// <summary>
  /// Globalization support.
	/// </summary>
	internal static class GlobalString
	{
		/// <summary>
		/// Yes and No, like On and Off or Allow and Disallow further down, are separate keys. A
		/// caller that builds a two-way choice reads both properties, because neither text is
		/// derived from the other.
		/// </summary>
		internal static string Yes
		{ get { return Global.GetString("Yes"); } }
		internal static string No
		{ get { return Global.GetString("No"); } }
		internal static string On
		{ get { return Global.GetString("On"); } }
		internal static string Off
		{ get { return Global.GetString("Off"); } }
		internal static string Allow
		{ get { return Global.GetString("Allow"); } }
		internal static string Disallow
		{ get { return Global.GetString("Disallow"); } }
		internal static string Disable
		{ get { return Global.GetString("Disable"); } }
		internal static string Default
		{ get { return Global.GetString("Default"); } }

		//string display for unstructured type in the NodeType enum.  
		internal static string Unknown
		{ get { return Global.GetString("Unknown"); } }

		internal static string Connection
		{ get { return Global.GetString("Connection"); } }

		internal static string Table
		{ get { return Global.GetString("Table"); } }
		/// <summary>
		/// The key need not match the identifier. CloneTable looks up "Clone Table" with a space,
		/// and most multi-word properties below do the same, so a search for the translation entry
		/// must use the literal rather than the property name.
		/// </summary>
		internal static string CloneTable
		{ get { return Global.GetString("Clone Table"); } }
		internal static string TypedTable
		{ get { return Global.GetString("Typed Table"); } }
		internal static string Restart
		{ get { return Global.GetString("Restart"); } }
		internal static string With
		{ get { return Global.GetString("With"); } }
		internal static string Tables
		{ get { return Global.GetString("Tables"); } }
		internal static string CloneTables
		{ get { return Global.GetString("Clone Tables"); } }
		/// <summary>
		/// The two placeholders come back unfilled. For example, string.Format(TableWithParms, "S",
		/// "T") yields "Table S.T" as long as the returned text keeps both placeholders.
		/// </summary>
		internal static string TableWithParms
		{ get { return Global.GetString("Table {0}.{1}"); } }
		internal static string Columns
		{ get { return Global.GetString("Columns"); } }
		internal static string Index
		{ get { return Global.GetString("Index"); } }
		internal static string Indexes
		{ get { return Global.GetString("Indexes"); } }
		internal static string IndexProperties
		{ get { return Global.GetString("Index Properties"); } }
		internal static string Constraints
		{ get { return Global.GetString("Constraints"); } }
		internal static string References
		{ get { return Global.GetString("References"); } }
		internal static string Alias
		{ get { return Global.GetString("Alias"); } }
		internal static string Aliases
		{ get { return Global.GetString("Aliases"); } }
		internal static string View
		{ get { return Global.GetString("View"); } }
		internal static string Views
		{ get { return Global.GetString("Views"); } }
		internal static string TypedView
		{ get { return Global.GetString("Typed View"); } }
		internal static string Trigger
		{ get { return Global.GetString("Trigger"); } }
		internal static string Triggers
		{ get { return Global.GetString("Triggers"); } }

		/// <summary>
		/// The singular, plural and properties titles for a kind are three separate keys. Changing
		/// one literal leaves the other two as they were.
		/// </summary>
		internal static string MQTable
		{ get { return Global.GetString("MQ Table"); } }
		internal static string MQTables
		{ get { return Global.GetString("MQ Tables"); } }
		internal static string MQTableProperties
		{ get { return Global.GetString("MQ Table Properties"); } }

		internal static string ExtTable
		{ get { return Global.GetString("Ext Table"); } }
		internal static string ExtTables
		{ get { return Global.GetString("Ext Tables"); } }
		internal static string ExtTableProperties
		{ get { return Global.GetString("Ext Table Properties"); } }
    /// <summary>
    /// Only a singular key is defined for AuxTable in this class; no plural or properties
    /// counterpart exists alongside it.
    /// </summary>
    internal static string AuxTable
    { get { return Global.GetString("Aux Table"); } }
    internal static string Sequence
		{ get { return Global.GetString("Sequence"); } }
		internal static string Sequences
		{ get { return Global.GetString("Sequences"); } }
		internal static string Collection
		{ get { return Global.GetString("Collection"); } }
		internal static string Collections
		{ get { return Global.GetString("Collections"); } }
		internal static string ArrayType
		{ get { return Global.GetString("Array Type"); } }
		internal static string ArrayTypes
		{ get { return Global.GetString("Array Types"); } }
		internal static string AssociativeArrayType
		{ get { return Global.GetString("Associative Array Type"); } }
		internal static string AssociativeArrayTypes
		{ get { return Global.GetString("Associative Array Types"); } }
		internal static string DistinctType
		{ get { return Global.GetString("Distinct Type"); } }
		internal static string DistinctTypes
		{ get { return Global.GetString("Distinct Types"); } }
		/// <summary>
		/// The property name adds "Data", but the key is just "System Types". Code that shows this
		/// caption therefore gets the same text a "System Types" lookup would give elsewhere.
		/// </summary>
		internal static string SystemDataTypes
		{ get { return Global.GetString("System Types"); } }

		internal static string Package
		{ get { return Global.GetString("Package"); } }
		internal static string Packages
		{ get { return Global.GetString("Packages"); } }
		internal static string Plan
		{ get { return Global.GetString("Plan"); } }
		internal static string Plans
		{ get { return Global.GetString("Plans"); } }

		internal static string Function
		{ get { return Global.GetString("Function"); } }
		internal static string Functions
		{ get { return Global.GetString("Functions"); } }
		internal static string FunctionPackages
		{ get { return Global.GetString("Function Packages"); } }
		internal static string Procedure
		{ get { return Global.GetString("Procedure"); } }
		internal static string Procedures
		{ get { return Global.GetString("Procedures"); } }
		internal static string ProcedurePackages
		{ get { return Global.GetString("Procedure Packages"); } }
		internal static string Method
		{ get { return Global.GetString("Method"); } }
		internal static string Methods
		{ get { return Global.GetString("Methods"); } }
		internal static string StructuredType
		{ get { return Global.GetString("Structured Type"); } }
		internal static string StructuredTypes
		{ get { return Global.GetString("Structured Types"); } }
		internal static string CursorType
		{ get { return Global.GetString("Cursor Type"); } }
		internal static string CursorTypes
		{ get { return Global.GetString("Cursor Types"); } }
		internal static string RowType
		{ get { return Global.GetString("Row Type"); } }
		internal static string RowTypes
		{ get { return Global.GetString("Row Types"); } }
		internal static string GlobalVariable
		{ get { return Global.GetString("Global Variable"); } }
		internal static string GlobalVariables
		{ get { return Global.GetString("Global Variables"); } }

		internal static string TransformGroups
		{ get { return Global.GetString("Transform Groups"); } }
		internal static string PartitionGroup
		{ get { return Global.GetString("Partition Group"); } }
		/// <summary>
		/// ParitionGroups uses the key "Partition Groups"; the identifier and the literal differ in
		/// spelling.
		/// </summary>
		internal static string ParitionGroups
		{ get { return Global.GetString("Partition Groups"); } }
		/// <summary>
		/// Parition passes the same literal as Partition further down, so both properties return
		/// the same entry. Editing either literal would split them into two keys.
		/// </summary>
		internal static string Parition
		{ get { return Global.GetString("Partition"); } }

		internal static string SQL
		{ get { return Global.GetString("SQL"); } }

		internal static string Synonym
		{ get { return Global.GetString("Synonym"); } }
		/// <summary>
		/// TableSpace and TableSpaces use the one-word keys "Tablespace" and "Tablespaces", as
		/// BufferPool does with "Bufferpool". A key spelled "Table Space" would be a different
		/// entry.
		/// </summary>
		internal static string TableSpace
		{ get { return Global.GetString("Tablespace"); } }
		internal static string TableSpaces
		{ get { return Global.GetString("Tablespaces"); } }

		internal static string System
		{ get { return Global.GetString("System"); } }

		internal static string User
		{ get { return Global.GetString("User"); } }
		internal static string Users
		{ get { return Global.GetString("Users"); } }
		internal static string Group
		{ get { return Global.GetString("Group"); } }
		internal static string Groups
		{ get { return Global.GetString("Groups"); } }
		internal static string Security
		{ get { return Global.GetString("Security"); } }
		internal static string AdditionalObjects
		{ get { return Global.GetString("Additional Objects"); } }
		internal static string TrustedContext
		{ get { return Global.GetString("Trusted Context"); } }
		internal static string TrustedContexts
		{ get { return Global.GetString("Trusted Contexts"); } }
		internal static string AuditPolicy
		{ get { return Global.GetString("Audit Policy"); } }
		internal static string AuditPolicies
		{ get { return Global.GetString("Audit Policies"); } }
		internal static string AssociateAuditPolicy
		{ get { return Global.GetString("Associate Audit Policy"); } }

		/// <summary>
		/// Stospace is a bare key with no plural counterpart here, unlike Role and Roles, which
		/// follow it.
		/// </summary>
		internal static string Stospace
		{ get { return Global.GetString("Stospace"); } }
		internal static string Role
		{ get { return Global.GetString("Role"); } }
		internal static string Roles
		{ get { return Global.GetString("Roles"); } }
		internal static string LBAC
		{ get { return Global.GetString("LBAC"); } }
		internal static string SecurityLabelComponent
		{ get { return Global.GetString("Security Label Component"); } }
		internal static string SecurityLabelComponents
		{ get { return Global.GetString("Security Label Components"); } }
		internal static string SecurityPolicy
		{ get { return Global.GetString("Security Policy"); } }
		internal static string SecurityPolicies
		{ get { return Global.GetString("Security Policies"); } }
		internal static string SecurityLabel
		{ get { return Global.GetString("Security Label"); } }
		internal static string SecurityLabels
		{ get { return Global.GetString("Security Labels"); } }
    internal static string SessionUsers
		{ get { return Global.GetString("Session Users"); } }
    
    /// <summary>
    /// These members are declared public, but the class itself is internal, so their reach is still
    /// limited to the assembly, the same as the internal properties around them.
    /// </summary>
    public static string Mask { get { return Global.GetString("Mask"); } }
    public static string Masks { get { return Global.GetString("Masks"); } }
    public static string RowPermission { get { return Global.GetString("Row Permission"); } }
    public static string RowPermissions { get { return Global.GetString("Row Permissions"); } }
    public static string UsageList { get { return Global.GetString("Usage List"); } }
    public static string UsageLists { get { return Global.GetString("Usage Lists"); } }
    public static string Transform { get { return Global.GetString("Transform"); } }
    public static string IndexExtension { get { return Global.GetString("Index Extension"); } }
    public static string Transforms { get { return Global.GetString("Transforms"); } }
    public static string IndexExtensions { get { return Global.GetString("Index Extensions"); } }

		internal static string Schema
		{ get { return Global.GetString("Schema"); } }
		internal static string Schemas
		{ get { return Global.GetString("Schemas"); } }
		internal static string Database
		{ get { return Global.GetString("Database"); } }
		internal static string Databases
		{ get { return Global.GetString("Databases"); } }
		internal static string Instance
		{ get { return Global.GetString("Instance"); } }
		internal static string Types
		{ get { return Global.GetString("Types"); } }
		internal static string UsedBy
		{ get { return Global.GetString("Used By"); } }
		internal static string Uses
		{ get { return Global.GetString("Uses"); } }
		internal static string Script
		{ get { return Global.GetString("Script"); } }
		internal static string Statistics
		{ get { return Global.GetString("Statistics"); } }
		internal static string Version
		{ get { return Global.GetString("Version"); } }
		internal static string Parameter
		{ get { return Global.GetString("Parameter"); } }
		internal static string Flag
		{ get { return Global.GetString("Flag"); } }

		internal static string Properties
		{ get { return Global.GetString("Properties"); } }
		internal static string Grants
		{ get { return Global.GetString("Grants"); } }
		/// <summary>
		/// The text ends at "for" and has no placeholder. Whatever names the object must be added
		/// after it by the caller.
		/// </summary>
		internal static string GeneratingScriptfor
		{ get { return Global.GetString("Generating Script for"); } }
		/// <summary>
		/// The three trailing dots are part of the key, so a lookup for the text without them would
		/// be a different entry.
		/// </summary>
		internal static string GeneratingScriptinBackground
		{ get { return Global.GetString("Generating Script in Background..."); } }
		/// <summary>
		/// The single placeholder sits inside the parentheses. For example, formatting it with 1
		/// gives "Failed Retrieving DDL Scripts (Exit Code 1)".
		/// </summary>
		internal static string FailedRetrievingDDLScriptsExitCode
		{ get { return Global.GetString("Failed Retrieving DDL Scripts (Exit Code {0})"); } }
		/// <summary>
		/// The \" escapes in this regular literal become quote marks, and the leading "-- " is part
		/// of the key. With arguments "S", "T" and an empty third, the formatted text is: -- Cannot
		/// Retrieve DDL Script for Database Object "S"."T". Any third argument is appended right
		/// after the closing quote, with no separator.
		/// </summary>
		internal static string CannotRetrieveDDLScriptforDatabaseObject
		{ get { return Global.GetString("-- Cannot Retrieve DDL Script for Database Object \"{0}\".\"{1}\"{2}"); } }
		/// <summary>
		/// This uses the same three-placeholder pattern as the DDL message above, but without the
		/// leading "-- ". The two are separate keys even though most of their wording is shared.
		/// </summary>
		internal static string CannotRetrieveInformationforDatabaseObject
		{ get { return Global.GetString("Cannot Retrieve Information for Database Object \"{0}\".\"{1}\"{2}"); } }
    
		// wrapper
		internal static string Nickname
		{ get { return Global.GetString("Nickname"); } }

		/// <summary>
		/// Nicknames, Wrappers, Servers and UserMappings below follow the same pattern as the
		/// singular forms: one fixed literal per property.
		/// </summary>
		internal static string Nicknames
		{ get { return Global.GetString("Nicknames"); } }

		internal static string Wrapper
		{ get { return Global.GetString("Wrapper"); } }

		internal static string Wrappers
		{ get { return Global.GetString("Wrappers"); } }

    // workload
    internal static string Workload
    { get { return Global.GetString("Workload"); } }

    internal static string Workloads
		{ get { return Global.GetString("Workloads"); } }

		internal static string UserMappings
		{ get { return Global.GetString("User Mappings"); } }

		internal static string Server
		{ get { return Global.GetString("Server"); } }

		internal static string Servers
		{ get { return Global.GetString("Servers"); } }

		/// <summary>
		/// Only the upper bound is a placeholder; the lower bound 1 and the "or empty" clause are
		/// fixed text. For example, formatting with 254 gives "The length must be between 1 and 254
		/// inclusive or empty".
		/// </summary>
		internal static string LengthMustBeBetween1And_0_InclusiveOrEmpty
		{ get { return Global.GetString("The length must be between 1 and {0} inclusive or empty"); } }

		/// <summary>
		/// The number is written with spaces as digit-group separators inside the key. 2 147 483
		/// 647 is 2^31 − 1, the largest Int32 value.
		/// </summary>
		internal static string LengthOfLOBCanBeUpTo2Gigabytes
		{ get { return Global.GetString("The length of LOB can be up to 2 gigabytes (2 147 483 647 bytes) long."); } }

		/// <summary>
		/// This verbatim literal spans two source lines, so the line break and the leading tabs of
		/// the second line are part of the key. The figure 1 073 741 823 is 2^30 − 1 characters; at
		/// two bytes each, that is 2 147 483 646 bytes.
		/// </summary>
		internal static string LengthOfDBLOBCanBeUpTo1073741823bytes
		{ get { return Global.GetString(@"A DBCLOB (double-byte character large object) value can be up to
					1 073 741 823 double-byte characters long."); } }

		/// <summary>
		/// The limit of 200 is fixed inside the key. Unlike the VARCHAR and VARGRAPHIC messages,
		/// which take their maximum as a {0} argument, this one has no placeholder.
		/// </summary>
		internal static string DATALINKLengthIsLimitedTo200
		{ get { return Global.GetString("DATALINK length is limited to 200"); } }

		/// <summary>
		/// The maximum is supplied as {0}. For example, formatting with 32672 gives "A VARCHAR
		/// length can be up to 32672."
		/// </summary>
		internal static string VARCHARLengthCanBeUpTo_0
		{ get { return Global.GetString("A VARCHAR length can be up to {0}."); } }

		/// <summary>
		/// Both bounds, 1 and 127, are fixed text. A caller that checks a different range would
		/// need a different key.
		/// </summary>
		internal static string LengthMustBeBetween1And127Inclusive
		{ get { return Global.GetString("The length must be between 1 and 127, inclusive"); } }

		internal static string VARGRAPHICLengthCanBeUpTo_0
		{ get { return Global.GetString("A VARGRAPHIC length can be up to {0}."); } }

		internal static string WrongPrecision
		{ get { return Global.GetString("Wrong Precision"); } }

		internal static string WrongScale
		{ get { return Global.GetString("Wrong Scale"); } }

		internal static string WrongLength
		{ get { return Global.GetString("Wrong length"); } }

		internal static string MissingName
		{ get { return Global.GetString("Missing name"); } }

		internal static string MissingFilePath
		{ get { return Global.GetString("Missing file path"); } }

		internal static string MissingPipeName
		{ get { return Global.GetString("Missing pipe name"); } }

		/// <summary>
		/// {0} names the kind of object. For example, string.Format(MissingObjectName, Table) gives
		/// "Missing Table Name", assuming the translated text keeps the placeholder.
		/// </summary>
		internal static string MissingObjectName
		{ get { return Global.GetString("Missing {0} Name"); } }

		internal static string MissingAuthorizationName
		{ get { return Global.GetString("Missing authorization name"); } }

		/// <summary>
		/// The literal ends with a space, and that space is part of the key, so "Missing external
		/// name" without it is a different lookup.
		/// </summary>
		internal static string MissingExternalName
		{ get { return Global.GetString("Missing external name "); } }

		internal static string EnterExternalName
		{ get { return Global.GetString("Enter an external name"); } }

		internal static string EnterName
		{ get { return Global.GetString("Enter a name"); } }

		internal static string EnterAuthorizationName
		{ get { return Global.GetString("Enter authorization name"); } }

		/// <summary>
		/// {0} is inserted between "a" and "name". For example, formatting with "Table" gives
		/// "Enter a Table name".
		/// </summary>
		internal static string EnterObjectName
		{ get { return Global.GetString("Enter a {0} name"); } }

		/// <summary>
		/// The two placeholders are the lower and upper bound, joined by " - ". For example,
		/// formatting with 1 and 100 gives "...integer in the range 1 - 100."
		/// </summary>
		internal static string ValidValueIsIntegerInTheRange
		{ get { return Global.GetString("Invalid input. Valid value must be integer in the range {0} - {1}."); } }

		internal static string ValidValueIsPositiveNumber
		{ get { return Global.GetString("Valid value is a positive number"); } }

		/// <summary>
		/// Despite the name, the key holds placeholders rather than fixed bounds; the "0to1" in the
		/// identifier refers to {0} and {1}. For example, formatting with 0 and 100 gives "Valid
		/// value must be in the range 0 to 100."
		/// </summary>
		internal static string ValidValueMustBeInTheRange0to1
		{ get { return Global.GetString("Valid value must be in the range {0} to {1}."); } }

		/// <summary>
		/// The maximum precisions 31, 34 and 12 are three separate keys with the number fixed in
		/// the text; they share no format string.
		/// </summary>
		internal static string TheMaximumPrecisionIs31
		{ get { return Global.GetString("The maximum precision is 31"); } }

		internal static string TheMaximumPrecisionIs34
		{ get { return Global.GetString("The maximum precision is 34"); } }

		internal static string TheMaximumPrecisionIs12
		{ get { return Global.GetString("The maximum precision is 12"); } }

		/// <summary>
		/// The message states the rule without numbers, so the caller's own check decides which
		/// scale and precision values trigger it.
		/// </summary>
		internal static string TheScaleHasToBeLessThanPrecision
		{ get { return Global.GetString("The scale has to be less than the precision"); } }

		/// <summary>
		/// This verbatim literal carries a line break and indentation tabs inside the key, and the
		/// SQLSTATE code in parentheses is fixed text rather than a placeholder.
		/// </summary>
		internal static string TheNumberOfPagesMustNotBeGreater98Percent
		{ get { return Global.GetString(@"The number of pages must not be greater 
					than 98 percent of the number of pages for the bufferpool (SQLSTATE 54052)."); } }

		/// <summary>
		/// Both bounds are fixed. 32767 is 2^15 − 1, the largest Int16 value, so the accepted span
		/// runs from -1 up to that value.
		/// </summary>
		internal static string TheTimeoutCanBebetweenMinus1And32767
		{ get { return Global.GetString("The timeout can be between -1 and 32767"); } }

		/// <summary>
		/// Because the literal is verbatim, the \n stays as two characters, a backslash and an n,
		/// and the source line break and tabs follow it. The whole sequence forms part of the key.
		/// {0} takes the kind of object being altered.
		/// </summary>
		internal static string ItIsNotPossibleToAlter_0_InSYSIBM_SYSFUN_SYSPROC_Schema
		{ get { return Global.GetString(@"It is not possible to alter a {0} \n 
					that is in the SYSIBM, SYSFUN, or SYSPROC schema."); } }

		/// <summary>
		/// The range of 2 to 256 and the SQLSTATE code are both fixed text; no placeholder is
		/// filled.
		/// </summary>
		internal static string TheBlockSizeMustBeValueBetween2And256
		{ get { return Global.GetString("The block size must be a value between 2 and 256 (SQLSTATE 54053)."); } }

		//IBlockSizeProperties implementation
		internal static string WrongNumberBlockPages
		{ get { return Global.GetString("Wrong Number of Block Pages"); } }

		internal static string WrongSize
		{ get { return Global.GetString("Wrong Size"); } }

		internal static string OutOfTheRange
		{ get { return Global.GetString("Out of the range"); } }

		internal static string WrongBlockSize
		{ get { return Global.GetString("Wrong Block Size"); } }

		internal static string WrongTrlTypePassedIn
		{ get { return Global.GetString("Wrong Trl Type passed in."); } }

		internal static string SynonymProperties
		{ get { return Global.GetString("Synonym Properties"); } }

		// INodeStorageProperties implementation
		internal static string Node
		{ get { return Global.GetString("Node"); } }

		/// <summary>
		/// This uses the same "Partition" literal as Parition above, so both properties read one
		/// entry.
		/// </summary>
		internal static string Partition
		{ get { return Global.GetString("Partition"); } }

		internal static string PrimaryQty
		{ get { return Global.GetString("Primary Qty"); } }

		internal static string SecondaryQty
		{ get { return Global.GetString("Secondary Qty"); } }

		/// <summary>
		/// The literal ends with a space, so this key differs from a plain "Storage". Any text
		/// appended directly after it gets that space as a separator.
		/// </summary>
		internal static string Storage
		{ get { return Global.GetString("Storage "); } }

		internal static string Location
		{ get { return Global.GetString("Location"); } }

		internal static string FreePage
		{ get { return Global.GetString("Free Page"); } }

		internal static string FreeSpace
		{ get { return Global.GetString("Free Space"); } }

		internal static string UpdateSpace
		{ get { return Global.GetString("Update Space"); } }

		internal static string Cache
		{ get { return Global.GetString("Cache"); } }

		internal static string Track
		{ get { return Global.GetString("Track"); } }

		internal static string Compress
		{ get { return Global.GetString("Compress"); } }

		internal static string Erase
		{ get { return Global.GetString("Erase"); } }

		internal static string VCAT
		{ get { return Global.GetString("VCAT"); } }

		/// <summary>
		/// Stogroup and StorageGroup, further down, use different literals, "Stogroup" and "Storage
		/// group". They are separate entries even though the names look related.
		/// </summary>
		internal static string Stogroup
		{ get { return Global.GetString("Stogroup"); } }

		internal static string MissingAuthority
		{ get { return Global.GetString("Missing Authority"); } }

		internal static string SelectAuthority
		{ get { return Global.GetString("Select Authority"); } }

		internal static string SystemGeneraratedSequenceCannotBeAltered
		{ get { return Global.GetString("System generarated sequence cannot be altered."); } }

		internal static string AlterSequence
		{ get { return Global.GetString("Alter Sequence"); } }

		internal static string Creator
		{ get { return Global.GetString("Creator"); } }

		internal static string StorageGroup
		{ get { return Global.GetString("Storage group"); } }

		internal static string BufferPool
		{ get { return Global.GetString("Bufferpool"); } }
		internal static string DatabaseID
		{ get { return Global.GetString("Database ID"); } }

		/// <summary>
		/// Createdby and CreatedBy, which follows, differ only in the case of "by" in both the
		/// identifier and the key. They are two distinct literals and two lookups.
		/// </summary>
		internal static string Createdby
		{ get { return Global.GetString("Created by"); } }

		internal static string CreatedBy
		{ get { return Global.GetString("Created By"); } }

		internal static string Type
		{ get { return Global.GetString("Type"); } }

		internal static string GroupMember
		{ get { return Global.GetString("Group member"); } }

		internal static string Members
		{ get { return Global.GetString("Members"); } }

		internal static string CreatedTime
		{ get { return Global.GetString("Created time"); } }

		internal static string AlteredTime
		{ get { return Global.GetString("Altered time"); } }

		internal static string Encoding
		{ get { return Global.GetString("Encoding"); } }

    internal static string IndexBufferPool
    { get { return Global.GetString("Index bufferpool"); } }

    /// <summary>
    /// {0} takes the column. For example, formatting with 3 gives "Column 3".
    /// </summary>
    internal static string Column_0
		{ get { return Global.GetString("Column {0}"); } }

		internal static string Language
		{ get { return Global.GetString("Language"); } }

		internal static string Origin
		{ get { return Global.GetString("Origin"); } }

		/// <summary>
		/// The leading "-- " starts an SQL line comment, so this text can be placed in generated
		/// script output without being read as a statement.
		/// </summary>
		internal static string NoChangesDetected
		{ get { return Global.GetString("-- No changes detected"); } }

		internal static string Alter
		{ get { return Global.GetString("Alter"); } }

		internal static string Compile
		{ get { return Global.GetString("Compile"); } }

		internal static string CompileDebug
		{ get { return Global.GetString("Compile Debug"); } }

		internal static string Bind
		{ get { return Global.GetString("Bind"); } }

		internal static string Rebind
		{ get { return Global.GetString("Rebind"); } }

		internal static string RebindTrigger
		{ get { return Global.GetString("Rebind Trigger"); } }

		internal static string Build
		{ get { return Global.GetString("Build"); } }

		internal static string Rebuild
    { get { return Global.GetString("Rebuild"); } }

    internal static string Name
		{ get { return Global.GetString("Name"); } }

		internal static string VolType
		{ get { return Global.GetString("Volume type"); } }

		internal static string UnitType
		{ get { return Global.GetString("Unit type"); } }

		internal static string Online
		{ get { return Global.GetString("Online"); } }

		internal static string StorageType
		{ get { return Global.GetString("Storage type"); } }

		internal static string TotalSpace
		{ get { return Global.GetString("Total space"); } }

		/// <summary>
		/// The percent sign has no special meaning in composite formatting, where only braces are
		/// placeholders, so this text can pass through string.Format unchanged.
		/// </summary>
		internal static string PctUsed
		{ get { return Global.GetString("% used"); } }

		internal static string LargestSpace
		{ get { return Global.GetString("Largest space"); } }

    internal static string Extents
    { get { return Global.GetString("Extents"); } }

    internal static string TrksCylinder
    { get { return Global.GetString("Trks/Cylinder"); } }

    internal static string Cancel
		{ get { return Global.GetString("Cancel"); } }

		internal static string Threads
    { get { return Global.GetString("Threads"); } }

    internal static string Member
		{ get { return Global.GetString("Member"); } }

		internal static string Status
		{ get { return Global.GetString("Status"); } }

		internal static string Active
		{ get { return Global.GetString("Active"); } }

		internal static string Activate
		{ get { return Global.GetString("Activate"); } }

		internal static string Regenerate
		{ get { return Global.GetString("Regenerate"); } }

		internal static string Automatic
		{ get { return Global.GetString("Automatic"); } }

		internal static string None
		{ get { return Global.GetString("None"); } }

		internal static string Pages
		{ get { return Global.GetString("Pages"); } }

		internal static string TabSchema
		{ get { return Global.GetString("Table Schema"); } }

		internal static string TabName
		{ get { return Global.GetString("Table Name"); } }

		internal static string Remarks
		{ get { return Global.GetString("Remarks"); } }

		internal static string Size
		{ get { return Global.GetString("Size"); } }

		/// <summary>
		/// The key is "PageSize" with no space, unlike the two-word keys around it.
		/// </summary>
		internal static string PageSize
		{ get { return Global.GetString("PageSize"); } }

		internal static string ObjName
		{ get { return Global.GetString("Object Name"); } }

		internal static string ObjCreator
		{ get { return Global.GetString("Object Creator"); } }

		internal static string Owner
		{ get { return Global.GetString("Owner"); } }

		internal static string Label
		{ get { return Global.GetString("Label"); } }

		internal static string Utilities
		{ get { return Global.GetString("Utilities"); } }

    internal static string SetImpact
    { get { return Global.GetString("Set Impact"); } }

    internal static string Terminate
		{ get { return Global.GetString("Terminate"); } }

		internal static string LocalDBMS
		{ get { return Global.GetString("Local DBMS"); } }

		internal static string ErrorGeneratingScript
    {get { return Global.GetString("Error generating script"); } }

    /// <summary>
    /// The angle brackets are part of the key, not markup.
    /// </summary>
    internal static string Unchanged
    { get { return Global.GetString("<Unchanged>"); } }

    internal static string Multiple
    { get { return Global.GetString("Multiple"); } }

    internal static string Monitor
    { get { return Global.GetString("Monitor"); } }

    internal static string DatasetTemplate
    { get { return Global.GetString("Dataset Template"); } }

    internal static string ColumnGrantsByObject
    { get { return Global.GetString("Column grants by object"); } }

    internal static string TableColumnGrantsByUser
    { get { return Global.GetString("Table column grants by user"); } }

    internal static string MQTableColumnGrantsByUser
    { get { return Global.GetString("MQ Table column grants by user"); } }

    internal static string CGTTableColumnGrantsByUser
    { get { return Global.GetString("CGT Table column grants by user"); } }

    internal static string ViewColumnGrantsByUser
    { get { return Global.GetString("View column grants by user"); } }

    internal static string Refresh
    { get { return Global.GetString("Refresh"); } }

    internal static string FlushBufferpools
    { get { return Global.GetString("Flush Bufferpools"); } }

    internal static string FlushEventMonitor
    { get { return Global.GetString("Flush Event Monitor"); } }

    /// <summary>
    /// Both this message and the V8 variant below describe the same accepted set: -1, or any value
    /// of 2 or more. This excludes 0 and 1; for example, -1 and 2 pass. This one also names the
    /// Automatic Storage condition.
    /// </summary>
    internal static string ValidValueWhenNotAutomatic
    { get { return Global.GetString("Valid value must be -1 or greater than 1 when Automatic Storage is not defined."); } }

    /// <summary>
    /// This is the same rule as the message above, without the clause about Automatic Storage. It
    /// is a separate key.
    /// </summary>
    internal static string ValidValueWhenNotAutomaticV8
    { get { return Global.GetString("Valid value must be -1 or greater than 1."); } }

    /// <summary>
    /// The property name is singular, but the key is the plural "Temporary Tables".
    /// </summary>
    internal static string TemporaryTable
    { get { return Global.GetString("Temporary Tables"); } }

    internal static string Module
    { get { return Global.GetString("Module"); } }

    internal static string Modules
    { get { return Global.GetString("Modules"); } }

    /// <summary>
    /// The slash in "PL/SQL" is part of the key. Like the Mask group, this member is public but
    /// limited by the internal class.
    /// </summary>
    public static string PlSqlPackage
    { get { return Global.GetString("PL/SQL Package"); } }

    public static string PlSqlPackages
    { get { return Global.GetString("PL/SQL Packages"); } }

    internal static string MissingEventType
    { get { return Global.GetString("Missing Event Type"); } }

    internal static string Never
		{ get { return Global.GetString("Never"); } }

		internal static string RegistryVariables
		{ get { return Global.GetString("Registry Variables"); } }

		internal static string SystemGeneral
		{ get { return Global.GetString("System General"); } }

		internal static string Host
		{ get { return Global.GetString("Host"); } }

		internal static string Variable
		{ get { return Global.GetString("Variable"); } }

		internal static string Variables
		{ get { return Global.GetString("Variables"); } }

		internal static string EnterSize
		{ get { return Global.GetString("Enter size value"); } }

    /// <summary>
    /// The key "Size exceptions missing" does not follow the property name, so searches should use
    /// the literal.
    /// </summary>
    internal static string SizeMissing
    { get { return Global.GetString("Size exceptions missing"); } }

    internal static string Rebalance
		{ get { return Global.GetString("Rebalance"); } }

		internal static string Reduce
		{ get { return Global.GetString("Reduce"); } }

		internal static string LowerHighWaterMark
		{ get { return Global.GetString("Lower High Water Mark"); } }

		/// <summary>
		/// The text ends at "on" with no placeholder. The caller appends whatever follows.
		/// </summary>
		internal static string LowerHighWaterMarkOn
		{ get { return Global.GetString("Lower High Water Mark on"); } }

		internal static string TablespaceContainers
		{ get { return Global.GetString("Tablespace Containers"); } }

    internal static string ServiceClasses
    { get { return Global.GetString("Service Classes"); } }

    internal static string Histogram
    { get { return Global.GetString("Histogram"); } }

		//Reorg utility dialog
		internal static string RebuildAllinDB
		{ get { return Global.GetString("REBUILD WITH ALL TABLESPACES IN DATABASE"); } }

		/// <summary>
		/// The keys in this group are upper case, and lookup uses the literal as written. "HISTORY
		/// FILE" and a mixed-case "History file" would be different literals.
		/// </summary>
		internal static string RebuildAllinImage
		{ get { return Global.GetString("REBUILD WITH ALL TABLESPACES IN IMAGE"); } }

		internal static string CompressionLibrary
		{ get { return Global.GetString("COMPRESSION LIBRARY"); } }

		internal static string HistoryFile
		{ get { return Global.GetString("HISTORY FILE"); } }

		internal static string InNetwork
		{ get { return Global.GetString("In network"); } }

		internal static string WaitingNetwork
		{ get { return Global.GetString("Waiting network"); } }

		internal static string QueryStatus
		{ get { return Global.GetString("QUERY STATUS"); } }
		
		/// <summary>
		/// DBPathOn uses the upper-case key "DBPATH ON", ending at "ON", with no placeholder for
		/// what follows.
		/// </summary>
		internal static string DBPathOn
    { get { return Global.GetString("DBPATH ON"); } }

		internal static string OptimizationProfiles
		{ get { return Global.GetString("Optimization Profiles"); } }

		internal static string Periods
    { get { return Global.GetString("Periods"); } }

		internal static string Locks
		{ get { return Global.GetString("Locks"); } }

		internal static string Routine
		{ get { return Global.GetString("Routine"); } }

		/// <summary>
		/// The CGT properties use keys spelled out as "Global Temporary Table(s)", which are
		/// distinct from the "Temporary Tables" key returned by TemporaryTable.
		/// </summary>
		internal static string CGTTables
		{ get { return Global.GetString("Global Temporary Tables"); } }

		internal static string CGTTable
    { get { return Global.GetString("Global Temporary Table"); } }

    internal static string Rotate
    { get { return Global.GetString("Rotate"); } }

    internal static string JarObject
    { get { return Global.GetString("Jar Object"); } }

    internal static string JarObjects
    { get { return Global.GetString("Jar Objects"); } }

    /// <summary>
    /// Authorities is the plural key. MissingAuthority and SelectAuthority use their own singular
    /// wording rather than building on this one.
    /// </summary>
    internal static string Authorities
    { get { return Global.GetString("Authorities"); } }

  }
}
