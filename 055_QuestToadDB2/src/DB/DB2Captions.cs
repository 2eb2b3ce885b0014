/*
 * Supplies caption and message text for DB2 object views. Each static property passes a fixed
 * English key to Global.GetString and returns the result, with no caching, so every read does a
 * fresh lookup. Three Set...Captions methods walk the columns of a FastTable and overwrite the
 * Caption of columns whose names they recognise, using those properties or direct lookups; other
 * columns keep their captions. GetTablespaceStateDetailedDescription turns a tablespace state bit
 * mask into a comma-separated list of state texts, using two index-aligned static arrays: flag
 * values, and descriptions built on the first call. All members are static and the class cannot be
 * instantiated.
 */
using System;
using System.Data;
using System.Text;

using Quest.Toad.Util;
using Quest.Toad;
using Quest.FastData;

namespace Quest.Toad.DB2.DB
{
	/// <summary>
	/// Sealed, with only a private constructor, so every member is reached through the type name.
	/// The properties have getters only and no backing fields; the sole stored state is the two
	/// tablespace-state arrays further down.
	/// </summary>
	public sealed class DB2Captions
	{
		/// <summary>
		/// Private so no instance can be created; nothing in the class reads instance state.
		/// </summary>
		private DB2Captions()
		{
		}

	    /// <summary>
	    /// The key passed to Global.GetString is the exact literal in each getter, including case,
	    /// spacing and punctuation. Renaming a property leaves the lookup unchanged, but editing a
	    /// key string changes which entry is looked up.
	    /// </summary>
	    public static string DatabaseName
        {
            get { return Global.GetString("Database Name"); }
        }
        /// <summary>
        /// Uses the key "Database", distinct from the "Database Name" key used by DatabaseName
        /// above.
        /// </summary>
        public static string Database
        {
            get { return Global.GetString("Database"); }
        }
        /// <summary>
        /// Each read calls Global.GetString again, so the returned text follows the lookup's
        /// current result rather than a value captured at startup.
        /// </summary>
        public static string Subsystem
        {
            get { return Global.GetString("Subsystem"); }
        }
        /// <summary>
        /// Distinct from TableSpaceName, which looks up "Tablespace name" and is the caption
        /// SetDataTableCaptions and SetTablespaceCaptions use for tablespace columns.
        /// </summary>
        public static string TableName
        {
            get { return Global.GetString("Table Name"); }
        }
        public static string Text
        {
            get { return Global.GetString("Text"); }
        }
        public static string Virtual
        {
            get { return Global.GetString("Virtual"); }
        }
        /// <summary>
        /// Shares the "Table ..." key family with TableCreator, TableOwner and TableStatus below;
        /// each has its own key, so they can be captioned independently.
        /// </summary>
        public static string TableSchema
        {
            get { return Global.GetString("Table Schema"); }
        }
        public static string OptionName
        {
            get { return Global.GetString("Option name"); }
        }
        public static string Value
        {
            get { return Global.GetString("Value"); }
        }
        /// <summary>
        /// Looks up the single word "Creator". TableCreator, BaseObjectCreator and BaseTableCreator
        /// each use a longer, separate key.
        /// </summary>
        public static string Creator
        {
            get { return Global.GetString("Creator"); }
        }
        public static string InternalSequenceID
        {
            get { return Global.GetString("Internal sequence ID"); }
        }
        public static string Owner
        {
            get { return Global.GetString("Owner"); }
        }
        /// <summary>
        /// Uses "Owner type" with a lower-case second word, unlike "Table Owner" just below; keys
        /// differ by case as well as by wording.
        /// </summary>
        public static string OwnerType
        {
            get { return Global.GetString("Owner type"); }
        }
        public static string TableCreator
        {
            get { return Global.GetString("Table Creator"); }
        }
        public static string TableOwner
        {
            get { return Global.GetString("Table Owner"); }
        }
        public static string TableStatus
        {
            get { return Global.GetString("Table Status"); }
        }
        /// <summary>
        /// Parent table captions come in a name/owner pair, each with its own key.
        /// </summary>
        public static string ParentTableName
        {
            get { return Global.GetString("Parent Table Name"); }
        }
        public static string ParentTableOwner
        {
            get { return Global.GetString("Parent Table Owner"); }
        }
        /// <summary>
        /// The "Number of ..." captions here are labels only; no count is computed in this class.
        /// </summary>
        public static string NumberOfPrimaryKeyColumns
        {
            get { return Global.GetString("Number of Primary Key Columns"); }
        }
        public static string NumberOfUniqueConstraints
        {
            get { return Global.GetString("Number of Unique Constraints"); }
        }
        public static string NumberOfCheckConstraints
        {
            get { return Global.GetString("Number of Check Constraints"); }
        }
        /// <summary>
        /// FKChecked, FKConstraintsChecked and TableFKConstraintsChecked use three separate keys,
        /// so the three labels can differ even though the wording overlaps.
        /// </summary>
        public static string FKChecked
        {
            get { return Global.GetString("FK Checked"); }
        }
        public static string FKConstraintsChecked
        {
            get { return Global.GetString("FK Constraints Checked"); }
        }
        public static string TableFKConstraintsChecked
        {
            get { return Global.GetString("Table FK Constraints Checked"); }
        }
        /// <summary>
        /// The check-constraint trio mirrors the foreign-key trio above, again with three
        /// independent keys.
        /// </summary>
        public static string CheckChecked
        {
            get { return Global.GetString("Check Checked"); }
        }
        public static string CheckConstraintsChecked
        {
            get { return Global.GetString("Check Constraints Checked"); }
        }
        public static string TableCheckConstraintsChecked
        {
            get { return Global.GetString("Table Check Constraints Checked"); }
        }
        public static string DeleteRule
        {
            get { return Global.GetString("Delete Rule"); }
        }
        public static string CheckCondition
        {
            get { return Global.GetString("Check Condition"); }
        }
        /// <summary>
        /// The anchor, base and object name/schema pairs that follow each use their own key, so
        /// changing one label does not affect the others.
        /// </summary>
        public static string AnchorObjectName
        {
            get { return Global.GetString("Anchor Object Name"); }
        }
        public static string AnchorObjectSchema
        {
            get { return Global.GetString("Anchor Object Schema"); }
        }
        public static string Anchored
        {
            get { return Global.GetString("Anchored"); }
        }
        public static string BaseObjectName
        {
            get { return Global.GetString("Base Object Name"); }
        }
        public static string BaseObjectSchema
        {
            get { return Global.GetString("Base Object Schema"); }
        }
        public static string ObjectName
        {
            get { return Global.GetString("Object Name"); }
        }
        public static string ObjectSchema
        {
            get { return Global.GetString("Object Schema"); }
        }
        /// <summary>
        /// BaseObjectCreator and BaseObjectType complete the "Base Object" family started by
        /// BaseObjectName and BaseObjectSchema.
        /// </summary>
        public static string BaseObjectCreator
        {
            get { return Global.GetString("Base Object Creator"); }
        }
        public static string BaseObjectType
        {
            get { return Global.GetString("Base Object Type"); }
        }
        public static string BaseTableCreator
        {
            get { return Global.GetString("Base Table Creator"); }
        }
        public static string BaseTableName
        {
            get { return Global.GetString("Base Table Name"); }
        }
        public static string BaseColumnName
        {
            get { return Global.GetString("Base Column Name"); }
        }
        /// <summary>
        /// TableID uses "Table ID"; the tablespace ID key "Tablespace ID" is looked up by
        /// TablespaceID here and again directly inside SetTablespaceCaptions.
        /// </summary>
        public static string TableID
        {
            get { return Global.GetString("Table ID"); }
        }
        /// <summary>
        /// Same key "Tablespace ID" that SetTablespaceCaptions passes to Global.GetString for
        /// TABLESPACE_ID and TBSPACEID, so both produce the same text.
        /// </summary>
        public static string TablespaceID
        {
            get { return Global.GetString("Tablespace ID"); }
        }
        public static string Location
        {
            get { return Global.GetString("Location"); }
        }
        /// <summary>
        /// Singular "Tablespace"; the plural is Tablespaces, and formatted variants are
        /// Tablespace_WithParam and Tablespace_WithParamAndDb.
        /// </summary>
        public static string Tablespace
        {
            get { return Global.GetString("Tablespace"); }
        }
        public static string IndexTablespace
        {
            get { return Global.GetString("Index Tablespace"); }
        }
        public static string LongTablespace
        {
            get { return Global.GetString("Long Tablespace"); }
        }
        /// <summary>
        /// Only a label; no time value is read or formatted here.
        /// </summary>
        public static string StatisticsTime
        {
            get { return Global.GetString("Statistics Time"); }
        }
        public static string Altered
        {
            get { return Global.GetString("Altered"); }
        }
        public static string Available
        {
            get { return Global.GetString("Available"); }
        }
        public static string Status
        {
            get { return Global.GetString("Status"); }
        }
        public static string AccessMode
        {
            get { return Global.GetString("Access Mode"); }
        }
        /// <summary>
        /// The key is the abbreviation "RCAC Enforced" exactly as written; no expansion is
        /// performed.
        /// </summary>
        public static string RCACEnforced
        {
            get { return Global.GetString("RCAC Enforced"); }
        }
        /// <summary>
        /// Despite the property name, the key passed is "History Table".
        /// TablePeriodHistoryTableSchema and TablePeriodHistoryTableName use their own "History
        /// Table ..." keys.
        /// </summary>
        public static string VersioningHistory
        {
            get { return Global.GetString("History Table"); }
        }
        public static string Rows
        {
            get { return Global.GetString("Rows"); }
        }
        public static string Columns
        {
            get { return Global.GetString("Columns"); }
        }
        public static string Fields
        {
            get { return Global.GetString("Fields"); }
        }
        public static string KeyColumns
        {
            get { return Global.GetString("Key Columns"); }
        }
        /// <summary>
        /// Like the other captions here, a plain label; the record length itself comes from
        /// elsewhere.
        /// </summary>
        public static string RecordLength
        {
            get { return Global.GetString("Record Length"); }
        }
        public static string Pages
        {
            get { return Global.GetString("Pages"); }
        }
        public static string Auditing
        {
            get { return Global.GetString("Auditing"); }
        }
        public static string DataCapture
        {
            get { return Global.GetString("Data Capture"); }
        }
        public static string EncodingScheme
        {
            get { return Global.GetString("Encoding Scheme"); }
        }
        /// <summary>
        /// Uses "Number of Dependent MQTS". NumberOfDependentMaterializedQueryTables further down
        /// uses a separate, longer key, so the two labels are independent.
        /// </summary>
        public static string NumberofDependentMQTS
        {
            get { return Global.GetString("Number of Dependent MQTS"); }
        }
	    /// <summary>
	    /// From here through Signature the getters are internal, so only code in the same assembly
	    /// can read them; Version returns to public.
	    /// </summary>
	    internal static string Refresh
        {
            get { return Global.GetString("Refresh"); }
        }
        /// <summary>
        /// Plain "Constraints Checked", separate from the FK and check variants declared earlier.
        /// </summary>
        internal static string ConstraintsChecked
        {
            get { return Global.GetString("Constraints Checked"); }
        }
        internal static string LockSize
        {
            get { return Global.GetString("Lock Size"); }
        }
        internal static string Volatile
        {
            get { return Global.GetString("Volatile"); }
        }
        internal static string AppendMode
        {
            get { return Global.GetString("Append Mode"); }
        }
        internal static string Compression
        {
            get { return Global.GetString("Compression"); }
        }
        internal static string DropRule
        {
            get { return Global.GetString("Drop Rule"); }
        }
        /// <summary>
        /// The key "LogAttribute" is one word with no space, so the lookup must hold it in exactly
        /// that form.
        /// </summary>
        internal static string LogAttribute
        {
            get { return Global.GetString("LogAttribute"); }
        }
        /// <summary>
        /// The key "PctFree" is also a single word. Level2PctFree further down uses "Level 2 Pct
        /// Free", a different key.
        /// </summary>
        internal static string PctFree
        {
            get { return Global.GetString("PctFree"); }
        }
        internal static string ReadOnly
        {
            get { return Global.GetString("Read Only"); }
        }
        internal static string FunctionPath
        {
            get { return Global.GetString("Function Path"); }
        }
        internal static string CheckOption
        {
            get { return Global.GetString("Check Option"); }
        }
        internal static string QueryOptimization
        {
            get { return Global.GetString("Query Optimization"); }
        }
        internal static string MaintenanceMode
        {
            get { return Global.GetString("Maintenance Mode"); }
        }
        internal static string RefreshTime
        {
            get { return Global.GetString("Refresh Time"); }
        }
        /// <summary>
        /// The key "DB2 Release When Created" is separate from "DB2 release at bind", which
        /// DB2ReleaseAtBind looks up.
        /// </summary>
        internal static string DB2RelaseWhenCreated
        {
            get { return Global.GetString("DB2 Release When Created"); }
        }
        internal static string ApplicationEncodingScheme
        {
            get { return Global.GetString("Application Encoding Scheme"); }
        }
        internal static string Signature
        {
            get { return Global.GetString("Signature"); }
        }
        /// <summary>
        /// Public again from here on, like the members before Refresh.
        /// </summary>
        public static string Version
        {
            get { return Global.GetString("Version"); }
        }
        /// <summary>
        /// SecurityLabel and SecurityPolicy use separate keys.
        /// </summary>
        public static string SecurityLabel
        {
            get { return Global.GetString("Security Label"); }
        }
        public static string SecurityPolicy
        {
            get { return Global.GetString("Security Policy"); }
        }
        /// <summary>
        /// Index, IndexName, IndexOwner and IndexType form a family of separate keys;
        /// IndexTablespace and IndexSpace are separate again.
        /// </summary>
        public static string Index
        {
            get{ return Global.GetString("Index");}
        }
        public static string IndexName
        {
            get { return Global.GetString("Index Name"); }
        }
        public static string IndexOwner
        {
            get { return Global.GetString("Index Owner"); }
        }
        public static string IndexType
        {
            get { return Global.GetString("Index Type"); }
        }
        public static string Order
        {
            get { return Global.GetString("Order"); }
        }
        public static string Precision
        {
            get { return Global.GetString("Precision"); }
        }
        public static string IndexSpace
        {
            get { return Global.GetString("Index Space"); }
        }
        /// <summary>
        /// The index attribute captions that follow (unique rule, made unique, reverse scans,
        /// clustering) are labels only; no flag decoding happens here.
        /// </summary>
        public static string UniqueRule
        {
            get { return Global.GetString("Unique Rule"); }
        }
        public static string MadeUnique
        {
            get { return Global.GetString("Made Unique"); }
        }
        public static string ReverseScans
        {
            get { return Global.GetString("Reverse Scans"); }
        }
        /// <summary>
        /// Clustered and Clustering use different keys even though the words share a stem.
        /// </summary>
        public static string Clustered
        {
            get { return Global.GetString("Clustered"); }
        }
        public static string Clustering
        {
            get { return Global.GetString("Clustering"); }
        }
        public static string EntryType
        {
            get { return Global.GetString("Entry Type");}
        }
        /// <summary>
        /// The constraint and column captions below are used in detail grids; ColumnName is
        /// separate from TableColumn and ColumnNumber further down.
        /// </summary>
        public static string ConstraintName
        {
            get{ return Global.GetString("Constraint Name");}
        }
        public static string ColumnName
        {
            get{ return Global.GetString("Column Name");}
        }
        public static string ColumnCount
        {
            get{ return Global.GetString("Column Count");}
        }
        public static string UniqueColumnCount
        {
            get{ return Global.GetString("Unique Column Count");}
        }
        /// <summary>
        /// Key "Data Type", with a capital T. Metatype further down looks up "Data type", and
        /// SetTablespaceCaptions looks up "Data Type" directly for DATATYPE.
        /// </summary>
        public static string DataType
        {
            get{ return Global.GetString("Data Type");}
        }
        public static string Nulls
        {
            get{ return Global.GetString("Nulls");}
        }
        public static string TypeRules
        {
            get{ return Global.GetString("Type Rules");}
        }
        public static string ConstraintText
        {
            get{ return Global.GetString("Constraint Text");}
        }
        /// <summary>
        /// Default, Identity and Generated are separate keys for column property labels.
        /// </summary>
        public static string Default
        {
            get { return Global.GetString("Default"); }
        }
        public static string Identity
        {
            get { return Global.GetString("Identity"); }
        }
        /// <summary>
        /// Pending DDL and Pending Objects are separate labels.
        /// </summary>
        public static string PendingDDL
        {
            get { return Global.GetString("Pending DDL"); }
        }
        public static string PendingObjects
        {
            get { return Global.GetString("Pending Objects"); }
        }
        public static string Generated
        {
            get { return Global.GetString("Generated"); }
        }
        public static string Scope
        {
            get { return Global.GetString("Scope"); }
        }
        public static string Hidden
        {
            get { return Global.GetString("Hidden"); }
        }
        public static string Updates
        {
            get { return Global.GetString("Updates"); }
        }
	    /// <summary>
	    /// Unlike the column labels, this returns a whole sentence used as a message; the key
	    /// includes its apostrophe and final period, so both must match in the lookup.
	    /// </summary>
	    public static string NotPossibleCalcPrediction
	    {
	        get { return Global.GetString("It's not possible to calculate prediction."); }
	    }
        public static string Label
        {
            get { return Global.GetString("Label"); }
        }
        /// <summary>
        /// Key "Max Length Selected"; MaximumLength and MinimumLength further down use different
        /// keys.
        /// </summary>
        public static string MaxLengthSelected
        {
            get { return Global.GetString("Max Length Selected"); }
        }
        public static string DataTypeSchema
        {
            get { return Global.GetString("Data Type Schema"); }
        }
        public static string SourceTypeID
        {
            get { return Global.GetString("Source Type ID"); }
        }
        public static string SourceType
        {
            get { return Global.GetString("Source Type"); }
        }
        public static string BitData
        {
            get { return Global.GetString("Bit Data"); }
        }
        /// <summary>
        /// Enforced, Trusted, CheckExistingData and EnableQueryOptimization are separate
        /// constraint-attribute keys.
        /// </summary>
        public static string Enforced
        {
            get { return Global.GetString("Enforced"); }
        }
        public static string Trusted
        {
            get { return Global.GetString("Trusted"); }
        }
        public static string CheckExistingData
        {
            get { return Global.GetString("Check Existing Data"); }
        }
        public static string EnableQueryOptimization
        {
            get { return Global.GetString("Enable Query Optimization"); }
        }
        /// <summary>
        /// Trigger, Time, Event and Granularity are separate trigger-attribute keys.
        /// </summary>
        public static string Trigger
        {
            get { return Global.GetString("Trigger"); }
        }
        public static string Time
        {
            get { return Global.GetString("Time"); }
        }
        public static string Event
        {
            get { return Global.GetString("Event"); }
        }
        public static string Granularity
        {
            get { return Global.GetString("Granularity"); }
        }
        public static string Secured
        {
            get { return Global.GetString("Secured"); }
        }
        public static string Valid
        {
            get { return Global.GetString("Valid"); }
        }
        public static string Published
        {
            get { return Global.GetString("Published"); }
        }
        /// <summary>
        /// The key "Global Variable Type" is a plain string; it is unrelated to the Global class
        /// that performs the lookup.
        /// </summary>
        public static string GlobalVariableType
        {
            get { return Global.GetString("Global Variable Type"); }
        }
        public static string Instantiable
        {
            get { return Global.GetString("Instantiable"); }
        }
	    /// <summary>
	    /// Key "Created By"; Created and CreationTime use different keys.
	    /// </summary>
	    public static string CreatedBy
	    {
	        get { return Global.GetString("Created By"); }
	    }

	    /// <summary>
	    /// Singular key "Bufferpool", which is the same text SetTablespaceCaptions looks up
	    /// directly for BUFFERPOOLID. BufferPoolName uses "Bufferpool name" instead.
	    /// </summary>
	    public static string BufferPool
        {
            get { return Global.GetString("Bufferpool"); }
        }
        /// <summary>
        /// Plural counterpart of BufferPool, with its own key.
        /// </summary>
        public static string BufferPools
        {
            get { return Global.GetString("Bufferpools"); }
        }
        public static string Containers
        {
            get { return Global.GetString("Containers"); }
        }
        /// <summary>
        /// Separate from Containers; SetContainerCaptions sets per-column captions rather than
        /// using either of these.
        /// </summary>
        public static string TablespaceContainers
        {
            get { return Global.GetString("Tablespace containers"); }
        }
        public static string Tablespaces
        {
            get { return Global.GetString("Tablespaces"); }
        }
        /// <summary>
        /// The returned text contains the placeholder {0}. If the looked-up text keeps it,
        /// formatting with one value such as "TS1" yields "Tablespace TS1".
        /// </summary>
        public static string Tablespace_WithParam
        {
            get { return Global.GetString("Tablespace {0}"); }
        }
        /// <summary>
        /// Takes two placeholders joined by a dot. Formatting with "A" and "B" gives "Tablespace
        /// A.B" if the looked-up text keeps the pattern; a formatting call with fewer than two
        /// arguments would throw FormatException.
        /// </summary>
        public static string Tablespace_WithParamAndDb
        {
            get { return Global.GetString("Tablespace {0}.{1}"); }
        }
        /// <summary>
        /// Used by SetDataTableCaptions and SetTablespaceCaptions for the BPNAME column, so
        /// changing this key changes both grids.
        /// </summary>
        public static string BufferPoolName
        {
            get { return Global.GetString("Bufferpool name"); }
        }
        /// <summary>
        /// Caption for BUFFERPOOLID in SetDataTableCaptions. SetTablespaceCaptions gives the same
        /// column name the plain "Bufferpool" text instead.
        /// </summary>
        public static string InternalBufferPoolID
        {
            get { return Global.GetString("Internal bufferpool ID"); }
        }
        /// <summary>
        /// Caption for NGNAME in SetDataTableCaptions.
        /// </summary>
        public static string DatabasePartitionGroupName
        {
            get { return Global.GetString("Database partition group name"); }
        }
        /// <summary>
        /// The key is the plural "Database Partition Groups". Both SetDataTableCaptions and
        /// SetTablespaceCaptions use it for DBPGNAME.
        /// </summary>
        public static string DatabasePartitionGroup
        {
            get { return Global.GetString("Database Partition Groups"); }
        }
        /// <summary>
        /// Caption for NPAGES in SetDataTableCaptions; the property name is used as it stands.
        /// </summary>
        public static string NumberOfPagesInPufferPool
        {
            get { return Global.GetString("Number of pages in the bufferpool"); }
        }
        /// <summary>
        /// Caption for PAGESIZE only in SetDataTableCaptions. SetTablespaceCaptions maps PAGESIZE
        /// and PAGE_SIZE to the plainer "Page Size".
        /// </summary>
        public static string PageSizeForThisBufferPoolByte
        {
            get { return Global.GetString("Page size for this bufferpool (Byte)"); }
        }
        /// <summary>
        /// Caption for ESTORE in SetDataTableCaptions.
        /// </summary>
        public static string BufferPoolUsesExtendedStorage
        {
            get { return Global.GetString("Bufferpool uses extended storage"); }
        }
        public static string Partitions
        {
            get { return Global.GetString("Partitions"); }
        }
        /// <summary>
        /// NumberOfPagesInBlockBasedArea captions NUMBLOCKPAGES, and NumberOfPagesInBlock below
        /// captions BLOCKSIZE, both in SetDataTableCaptions.
        /// </summary>
        public static string NumberOfPagesInBlockBasedArea
        {
            get { return Global.GetString("Number of pages in the block-based area"); }
        }
        public static string NumberOfPagesInBlock
        {
            get { return Global.GetString("Number of pages in a block"); }
        }
        /// <summary>
        /// Caption for TBSPACE in SetDataTableCaptions, and for both TBSPACE and TABLESPACE_NAME in
        /// SetTablespaceCaptions.
        /// </summary>
        public static string TableSpaceName
        {
            get { return Global.GetString("Tablespace name"); }
        }
        /// <summary>
        /// One placeholder {0}, filled like Tablespace_WithParam.
        /// </summary>
        public static string BufferPool_WithParam
        {
            get { return Global.GetString("Bufferpool {0}"); }
        }
        /// <summary>
        /// Client_WithParam, Utilities_WithParam and Threads_WithParam each carry one {0}
        /// placeholder. The value substituted by the caller appears where {0} sits in the looked-up
        /// text.
        /// </summary>
        public static string Client_WithParam
        {
            get { return Global.GetString("Client Applications running on {0}"); }
        }
        public static string Utilities_WithParam
        {
            get { return Global.GetString("Utilities running on {0}"); }
        }
        public static string Threads_WithParam
        {
            get { return Global.GetString("Threads from {0}"); }
        }

        #region data types
        /// <summary>
        /// The three *_WithParam members in this region each expect two format arguments separated
        /// by a dot in the pattern; supplying one argument would make string formatting throw.
        /// </summary>
        public static string DistinctType_WithParam
        {
            get { return Global.GetString("Distinct Type {0}.{1}"); }
        }
        public static string ArrayType_WithParam
        {
            get { return Global.GetString("Array Type {0}.{1}"); }
        }
        public static string AssociativeArrayType_WithParam
        {
            get { return Global.GetString("Associative Array Type {0}.{1}"); }
        }

        /// <summary>
        /// The plural type-category captions below are separate keys from the singular formatted
        /// ones above.
        /// </summary>
        public static string DistinctTypes
        {
            get { return Global.GetString("Distinct Types"); }
        }
        public static string CursorTypes
        {
            get { return Global.GetString("Cursor Types"); }
        }
        public static string ArrayTypes
        {
            get { return Global.GetString("Array Types"); }
        }
        public static string AssociativeArrayTypes
        {
            get { return Global.GetString("Associative Array Types"); }
        }
        public static string RowTypes
        {
            get { return Global.GetString("Row Types"); }
        }
        /// <summary>
        /// Caption for TYPESCHEMA in SetDataTableCaptions. TypeSchema further down looks up "Type
        /// Schema" instead.
        /// </summary>
        public static string Schema
        {
            get { return Global.GetString("Schema"); }
        }

        /// <summary>
        /// The key contains a slash, "Schema/Owner", and must match that exactly.
        /// </summary>
        public static string SchemaOwner
        {
            get { return Global.GetString("Schema/Owner"); }
        }

	    /// <summary>
	    /// Caption for TYPENAME in SetDataTableCaptions and for CONTAINER_NAME in
	    /// SetContainerCaptions, so one key serves both grids.
	    /// </summary>
	    public static string Name
        {
            get { return Global.GetString("Name"); }
        }
	    /// <summary>
	    /// The key includes the parenthesised text "(for routines plus SpecificName)", which is
	    /// part of what is looked up.
	    /// </summary>
	    public static string NameForFunctionsPlusSpecificName
	    {
            get { return Global.GetString("Name (for routines plus SpecificName)"); }
	    }
	    /// <summary>
	    /// Caption for DEFINER in SetDataTableCaptions. SetTablespaceCaptions looks up the same
	    /// "Definer" key directly but applies it through FastUtil.RenameCaption.
	    /// </summary>
	    public static string Definer
        {
            get { return Global.GetString("Definer"); }
        }
	    public static string DefinerType
	    {
	        get { return Global.GetString("Definer Type"); }
	    }
	    /// <summary>
	    /// SchemaOfTheSourceType and NameOfTheSourceType caption SOURCESCHEMA and SOURCENAME in
	    /// SetDataTableCaptions. SourceSchema and SourceName further down use shorter keys.
	    /// </summary>
	    public static string SchemaOfTheSourceType
	    {
            get { return Global.GetString("Schema of the source type"); }
	    }
	    public static string NameOfTheSourceType
	    {
            get { return Global.GetString("Name of the source type"); }
	    }
        /// <summary>
        /// Caption for REMARKS in SetDataTableCaptions. SetTablespaceCaptions labels the same
        /// column name with "Remarks", as the Remarks property does.
        /// </summary>
        public static string Comment
        {
            get { return Global.GetString("Comment"); }
        }
	    /// <summary>
	    /// Caption for CODEPAGE in SetDataTableCaptions.
	    /// </summary>
	    public static string CodePage
        {
            get { return Global.GetString("Code page"); }
        }
        /// <summary>
        /// Caption for LENGTH in SetDataTableCaptions.
        /// </summary>
        public static string Length
        {
            get { return Global.GetString("Length"); }
        }

	    /// <summary>
	    /// The key ends with a trailing space, as does MinimumLength's, so the lookup receives
	    /// "Maximum Length " including that space; an entry stored without it is a different key.
	    /// </summary>
	    public static string MaximumLength
	    {
	        get { return Global.GetString("Maximum Length "); }
	    }
	    public static string MinimumLength
	    {
	        get { return Global.GetString("Minimum Length "); }
	    }
        /// <summary>
        /// Caption for SCALE in SetDataTableCaptions.
        /// </summary>
        public static string Scale
        {
            get { return Global.GetString("Scale"); }
        }

	    public static string MaximumScale
	    {
	        get { return Global.GetString("Maximum Scale"); }
	    }
	    public static string MinimumScale
	    {
	        get { return Global.GetString("Minimum Scale"); }
	    }

	    /// <summary>
	    /// The Remote* length and scale captions pair with the local ones above but use independent
	    /// keys.
	    /// </summary>
	    public static string RemoteMaximumLength
	    {
            get { return Global.GetString("Remote Maximum Length"); }
	    }
	    public static string RemoteMinimumLength
	    {
            get { return Global.GetString("Remote Minimum Length"); }
	    }
	    public static string RemoteMaximumScale
	    {
            get { return Global.GetString("Remote Maximum Scale"); }
	    }
	    public static string RemoteMinimumScale
	    {
            get { return Global.GetString("Remote Minimum Scale"); }
	    }

        /// <summary>
        /// Key "For Bit Data", separate from "Bit Data" used by BitData and from RemoteForBitData.
        /// </summary>
        public static string ForBitData
        {
            get { return Global.GetString("For Bit Data"); }
        }
	    public static string RemoteForBitData
	    {
            get { return Global.GetString("Remote For Bit Data"); }
	    }
	    public static string ServerType
	    {
	        get { return Global.GetString("Server Type"); }
	    }
	    public static string ServerVersion
	    {
	        get { return Global.GetString("Server Version"); }
	    }

        public static string UserDefined
        {
            get { return Global.GetString("User Defined"); }
        }
        public static string SpecificationOnly
        {
            get { return Global.GetString("Specification Only"); }
        }
        public static string SystemRequired
        {
            get { return Global.GetString("System Required"); }
        }
        /// <summary>
        /// Caption for CREATE_TIME in SetDataTableCaptions. SetTablespaceCaptions gives the same
        /// column "Created At".
        /// </summary>
        public static string Created
        {
            get { return Global.GetString("Created"); }
        }

        #endregion data types

        public static string MonitoringEvents
        {
            get { return Global.GetString("Monitoring Events"); }
        }
	    /// <summary>
	    /// Grants, Grantee, Grantor and their type captions form one family; the "type" keys use a
	    /// lower-case second word.
	    /// </summary>
	    public static string Grants
	    {
	        get { return Global.GetString("Grants"); }
	    }
	    public static string Grantee
	    {
	        get { return Global.GetString("Grantee"); }
	    }
	    public static string GranteeType
	    {
	        get { return Global.GetString("Grantee type"); }
	    }
	    public static string Grantor
	    {
	        get { return Global.GetString("Grantor"); }
	    }
	    public static string GrantorType
	    {
	        get { return Global.GetString("Grantor type"); }
	    }
        /// <summary>
        /// Single-word privilege captions from Select through Passthru; each is its own key, and
        /// the "... In" schema-privilege captions further down are separate.
        /// </summary>
        public static string Select
        {
            get { return Global.GetString("Select"); }
        }
        public static string Insert
        {
            get { return Global.GetString("Insert"); }
        }
        public static string Update
        {
            get { return Global.GetString("Update"); }
        }
        public static string Delete
        {
            get { return Global.GetString("Delete"); }
        }
        public static string Alter
        {
            get { return Global.GetString("Alter"); }
        }
        public static string Control
        {
            get { return Global.GetString("Control"); }
        }
        public static string Reference
        {
            get { return Global.GetString("Reference"); }
        }
        public static string Usage
        {
            get { return Global.GetString("Usage"); }
        }
        public static string Bind
        {
            get { return Global.GetString("Bind"); }
        }
        public static string Copy
        {
            get { return Global.GetString("Copy"); }
        }
        public static string Execute
        {
            get { return Global.GetString("Execute"); }
        }
        public static string Passthru
        {
            get { return Global.GetString("Passthru"); }
        }
        public static string Clients
        {
            get { return Global.GetString("Clients"); }
        }
	    /// <summary>
	    /// Caption for DBPARTITIONNUM in SetContainerCaptions. SetDataTableCaptions uses
	    /// DBPartitionNum ("DB Partition Number") for the same column name, so the two grids show
	    /// different labels.
	    /// </summary>
	    public static string Partition
	    {
	        get { return Global.GetString("Partition"); }
	    }
	    public static string PartitionStorage
	    {
	        get { return Global.GetString("Partition Storage"); }
	    }
	    /// <summary>
	    /// The key "Non-Partition Storage" differs in wording from the property name; only the key
	    /// reaches the lookup.
	    /// </summary>
	    public static string NonPartitionedStorage
	    {
	        get { return Global.GetString("Non-Partition Storage"); }
	    }

        public static string Applications
        {
            get { return Global.GetString("Applications"); }
        }
        /// <summary>
        /// Client Applications has a formatted counterpart in Client_WithParam, which adds "
        /// running on {0}".
        /// </summary>
        public static string ClientApplications
        {
            get { return Global.GetString("Client Applications"); }
        }
        public static string Utilities
        {
            get { return Global.GetString("Utilities"); }
        }
        public static string Threads
        {
            get { return Global.GetString("Threads"); }
        }

        public static string Statistics
        {
            get { return Global.GetString("Statistics"); }
        }

        /// <summary>
        /// A heading for database error messages rather than a column label.
        /// </summary>
        public static string DB2DatabaseError
        {
            get { return Global.GetString("DB2 Database Error"); }
        }

	    public static string Privileges
	    {
	        get { return Global.GetString("Privileges"); }
	    }
	    /// <summary>
	    /// Schema privilege captions: each "... In" key is separate from the single-word table
	    /// privilege keys above.
	    /// </summary>
	    public static string CreateIn
	    {
	        get { return Global.GetString("Create In"); }
	    }
        public static string DropIn
        {
            get { return Global.GetString("Drop In"); }
        }
        public static string AlterIn
        {
            get { return Global.GetString("Alter In"); }
        }
        public static string InsertIn
        {
            get { return Global.GetString("Insert In"); }
        }
        public static string SelectIn
        {
            get { return Global.GetString("Select In"); }
        }
        public static string UpdateIn
        {
            get { return Global.GetString("Update In"); }
        }
        public static string DeleteIn
        {
            get { return Global.GetString("Delete In"); }
        }
        public static string ExecuteIn
        {
            get { return Global.GetString("Execute In"); }
        }
        /// <summary>
        /// The keys for these four authorities ("Schema ADM", "Access Control", "Data Access
        /// Control", "Load util") are used exactly as written.
        /// </summary>
        public static string SchemaAdmAuth
        {
            get { return Global.GetString("Schema ADM"); }
        }
        public static string AccessCtrlAuth
        {
            get { return Global.GetString("Access Control"); }
        }
        public static string DataAccessCtrlAuth
        {
            get { return Global.GetString("Data Access Control"); }
        }
        public static string LoadAuth
        {
            get { return Global.GetString("Load util"); }
        }
	    /// <summary>
	    /// A message text, "Object does not exist", rather than a column label.
	    /// </summary>
	    public static string DoesNotExist
	    {
	        get { return Global.GetString("Object does not exist");}
	    }
	    /// <summary>
	    /// Caption for CONTAINER_TYPE in SetContainerCaptions.
	    /// </summary>
	    public static string Type
	    {
	        get { return Global.GetString("Type"); }
	    }
	    /// <summary>
	    /// Caption for OBJECTTYPE in SetDataTableCaptions.
	    /// </summary>
	    public static string ObjectType
	    {
	        get { return Global.GetString("Object Type"); }
	    }
	    /// <summary>
	    /// Parameter direction captions: InputOutput's key contains a slash.
	    /// </summary>
	    public static string ParamName
	    {
	        get { return Global.GetString("Param Name");}
	    }
	    public static string InputOutput
	    {
	        get { return Global.GetString("Input/Output");}
	    }
	    public static string Input
	    {
	        get { return Global.GetString("Input");}
	    }
	    public static string Output
	    {
	        get { return Global.GetString("Output");}
	    }
	    public static string TableColumn
	    {
	        get { return Global.GetString("Table Column");}
	    }
	    public static string ColumnNumber
	    {
	        get { return Global.GetString("Column Number");}
	    }
	    public static string Position
	    {
	        get { return Global.GetString("Position");}
	    }
	    public static string Expression
	    {
	        get { return Global.GetString("Expression");}
	    }
	    /// <summary>
	    /// Same key "Subtype" as the SubType property further down; the two names differ only in
	    /// letter case.
	    /// </summary>
	    public static string Subtype
	    {
	        get { return Global.GetString("Subtype");}
	    }

        /// <summary>
        /// Walks every column of the table and, for the column names listed below, replaces the
        /// caption with the matching property's text; unmatched columns are left as they were. The
        /// table's own column names are not changed. It mixes bufferpool, type and partition
        /// columns in one switch, so calling it on any of those result sets captions whichever of
        /// them are present. PAGESIZE, BUFFERPOOLID, REMARKS and CREATE_TIME get different captions
        /// here than in SetTablespaceCaptions, so the choice of method decides the labels.
        /// </summary>
        public static void SetDataTableCaptions(FastTable table)
        {
            // Each column is handled on its own. A table with no columns leaves the loop at once
            // and changes nothing.
            foreach (FastColumn column in table.Columns)
            {
                // C# string switch compares exactly and case-sensitively, so "bpname" or "BPNAME "
                // would not match and would keep its old caption.
                switch (column.ColumnName)
                {
                    // BPNAME through ESTORE are bufferpool columns; each maps to one of the
                    // bufferpool properties declared above.
                    case "BPNAME":
                        column.Caption = BufferPoolName; break;
                    case "BUFFERPOOLID":
                        column.Caption = InternalBufferPoolID; break;
                    case "NGNAME":
                        column.Caption = DatabasePartitionGroupName; break;
                    case "NPAGES":
                        column.Caption = NumberOfPagesInPufferPool; break;
                    case "PAGESIZE":
                        column.Caption = PageSizeForThisBufferPoolByte; break;
                    case "NUMBLOCKPAGES":
                        column.Caption = NumberOfPagesInBlockBasedArea; break;
                    case "BLOCKSIZE":
                        column.Caption = NumberOfPagesInBlock; break;
                    case "ESTORE":
                        column.Caption = BufferPoolUsesExtendedStorage; break;
                    // TBSPACE uses TableSpaceName, the same caption SetTablespaceCaptions gives
                    // it.
                    case "TBSPACE":
                        column.Caption = TableSpaceName; break;
                    // TYPESCHEMA through SCALE map to the data-type captions. REMARKS here becomes
                    // Comment, not Remarks.
                    case "TYPESCHEMA":
                        column.Caption = Schema; break;
                    case "TYPENAME":
                        column.Caption = Name; break;
                    case "DEFINER":
                        column.Caption = Definer; break;
                    case "SOURCESCHEMA":
                        column.Caption = SchemaOfTheSourceType; break;
                    case "SOURCENAME":
                        column.Caption = NameOfTheSourceType; break;
                    case "REMARKS":
                        column.Caption = Comment; break;
                    case "CODEPAGE":
                        column.Caption = CodePage; break;
                    case "LENGTH":
                        column.Caption = Length; break;
                    case "SCALE":
                        column.Caption = Scale; break;
                    // CREATE_TIME becomes Created here, while SetTablespaceCaptions gives "Created
                    // At".
                    case "CREATE_TIME":
                        column.Caption = Created; break;
                    case "OBJECTTYPE":
                        column.Caption = ObjectType; break;
                    // DBPartitionNum and ExceptNPages are declared near the end of the class;
                    // static properties can be used before their declaration point.
                    case "DBPARTITIONNUM":
                        column.Caption = DBPartitionNum; break;
                    case "DBPGNAME":
                        column.Caption = DatabasePartitionGroup; break;
                    case "EXCEPTNPAGES":
                        column.Caption = ExceptNPages; break;
                    // Any other column name falls through with no change.
                    default:
                        break;
                }
            }
        }

	    /// <summary>
	    /// One {0} placeholder each; the caller supplies the object being fetched.
	    /// </summary>
	    public static string FetchingNativeStatementFor0
	    {
	        get { return Global.GetString("Fetching Native statement for {0}"); }
	    }
	    public static string FetchingScriptFor0
	    {
	        get { return Global.GetString("Fetching script for {0}"); }
	    }

        #region Tablespace descriptions
        /// <summary>
        /// Twenty-two single-bit flags, paired by index with the descriptions built in
        /// GetTablespaceStateDetailedDescription. The first sixteen are consecutive bits 0x1 to
        /// 0x8000, then six bits from 0x02000000 to 0x40000000. Bits in between have no entry and
        /// never appear in the output. A flag added here needs its description at the same index,
        /// or the lookup at that index throws IndexOutOfRangeException or shows the wrong text.
        /// </summary>
        private static readonly ulong[] m_stateFlags =
            {
                0x00000001,
                0x00000002,
                0x00000004,
                0x00000008,
                0x00000010,
                0x00000020,
                0x00000040,
                0x00000080,
                0x00000100,
                0x00000200,
                0x00000400,
                0x00000800,
                0x00001000,
                0x00002000,
                0x00004000,
                0x00008000,
                0x02000000,
                0x04000000,
                0x08000000,
                0x10000000,
                0x20000000,
                0x40000000
            };
        /// <summary>
        /// Null until the first call to GetTablespaceStateDetailedDescription, which fills it;
        /// after that the same array is reused.
        /// </summary>
        private static string[] m_stateDescrs = null;
        /// <summary>
        /// Builds text from the flags set in state. Zero returns the "Normal" text. Otherwise each
        /// listed flag whose bit is set adds its description, in table order, separated by ", ".
        /// For example, state 0x21 sets bits 0x01 and 0x20 (indexes 0 and 5) and yields "Quiesced:
        /// SHARE, Backup pending". If only unlisted bits are set, such as 0x00010000, no flag
        /// matches and the result is empty.
        /// </summary>
        public static string GetTablespaceStateDetailedDescription(ulong state)
        {
            // The descriptions are looked up once here and kept. Later calls return those same
            // strings without calling Global.GetString again, so order and count must stay aligned
            // with m_stateFlags.
            if (m_stateDescrs == null)
                m_stateDescrs =
                    new string[]
                {
                    Global.GetString("Quiesced: SHARE"),
                    Global.GetString("Quiesced: UPDATE"),
                    Global.GetString("Quiesced: EXCLUSIVE"),
                    Global.GetString("Load pending"),
                    Global.GetString("Delete pending"),
                    Global.GetString("Backup pending"),
                    Global.GetString("Roll forward in progress"),
                    Global.GetString("Roll forward pending"),
                    Global.GetString("Restore pending"),
                    Global.GetString("Disable pending"),
                    Global.GetString("Reorg in progress"),
                    Global.GetString("Backup in progress"),
                    Global.GetString("Storage must be defined"),
                    Global.GetString("Restore in progress"),
                    Global.GetString("Offline and not accessible"),
                    Global.GetString("Drop pending"),
                    Global.GetString("Storage may be defined"),
                    Global.GetString("Storage Definition is in 'final' state"),
                    Global.GetString("Storage Definition was changed prior to rollforward"),
                    Global.GetString("DMS rebalancer is active"),
                    Global.GetString("TBS deletion in progress"),
                    Global.GetString("TBS creation in progress")
                };
            // Handled before the loop because zero matches no flag, and the loop would otherwise
            // return an empty string.
            if (state == 0)
                return Global.GetString("Normal");
            StringBuilder result = new StringBuilder();
            // i walks the flag table; j counts how many descriptions have been appended and is
            // used only to decide whether a separator is needed.
            for (int i = 0, j = 0; i < m_stateFlags.Length; ++i)
                if ((m_stateFlags[i] & (ulong)state) == m_stateFlags[i])
                {
                    // No separator before the first match, so the text neither starts nor ends
                    // with ", ".
                    if (j > 0)
                        result.Append(", ");
                    result.Append(m_stateDescrs[i]);
                    ++j;
                }
            // Can be empty when state is non-zero but carries only bits absent from m_stateFlags.
            return result.ToString();
        }
        #endregion Tablespace descriptions

        /// <summary>
        /// Captions the columns of a tablespace result, accepting both naming styles for the same
        /// value: TBSPACE or TABLESPACE_NAME, PAGESIZE or PAGE_SIZE, EXTENTSIZE or EXTENT_SIZE,
        /// PREFETCHSIZE or PREFETCH_SIZE, TABLESPACE_ID or TBSPACEID. Most cases set column.Caption
        /// directly. DEFINER, OVERHEAD, TRANSFERRATE and REMARKS instead go through
        /// FastUtil.RenameCaption with the table, the column name and the text. Columns not named
        /// here keep their captions.
        /// </summary>
        public static void SetTablespaceCaptions(FastTable table)
        {
            foreach (FastColumn column in table.Columns)
            {
                switch (column.ColumnName)
                {
                    // Stacked case labels give both names the same caption, so one method serves
                    // either result shape.
                    case "TBSPACE":
                    case "TABLESPACE_NAME":
                        column.Caption = TableSpaceName;
                        break;
                    // TBSPACETYPE is labelled "Managed By", not "Type".
                    case "TBSPACETYPE":
                        column.Caption = Global.GetString("Managed By");
                        break;
                    // Looks up the same "Tablespace ID" key as the TablespaceID property and the
                    // TBSPACEID case below, so the two ID column names end up with identical text.
                    case "TABLESPACE_ID":
                        column.Caption = Global.GetString("Tablespace ID");
                        break;
                    case "TABLESPACE_STATE":
                        column.Caption = Global.GetString("State");
                        break;
                    // Labels the column that can hold text such as that built by
                    // GetTablespaceStateDetailedDescription; this method only sets the header.
                    case "TABLESPACE_STATE_DETAILED":
                        column.Caption = Global.GetString("State Detailed Description");
                        break;
                    // Overrides the bufferpool meaning that SetDataTableCaptions gives PAGESIZE,
                    // using the plain "Page Size" text.
                    case "PAGESIZE":
                    case "PAGE_SIZE":
                        column.Caption = Global.GetString("Page Size");
                        break;
                    case "EXTENTSIZE":
                    case "EXTENT_SIZE":
                        column.Caption = Global.GetString("Extent Size");
                        break;
                    case "PREFETCHSIZE":
                    case "PREFETCH_SIZE":
                        column.Caption = Global.GetString("Prefetch Size");
                        break;
                    // The page-count captions here are also used by SetContainerCaptions for
                    // TOTAL_PAGES and USABLE_PAGES, with the same keys.
                    case "TOTAL_PAGES":
                        column.Caption = Global.GetString("Total Pages");
                        break;
                    case "USABLE_PAGES":
                        column.Caption = Global.GetString("Usable Pages");
                        break;
                    case "USED_PAGES":
                        column.Caption = Global.GetString("Used Pages");
                        break;
                    case "FREE_PAGES":
                        column.Caption = Global.GetString("Free Pages");
                        break;
                    case "HIGH_WATER_MARK":
                        column.Caption = Global.GetString("High Water Mark");
                        break;
                    case "NUM_CONTAINERS":
                        column.Caption = Global.GetString("Number of containers");
                        break;
                    // For this column the caption is applied through FastUtil.RenameCaption, given
                    // the table and the column name, rather than by assigning column.Caption.
                    case "DEFINER":
                        FastUtil.RenameCaption(table, "DEFINER", Global.GetString("Definer"));
                        break;
                    // BUFFERPOOLID becomes "Bufferpool" here, unlike InternalBufferPoolID in
                    // SetDataTableCaptions.
                    case "BUFFERPOOLID":
                        column.Caption = Global.GetString("Bufferpool");
                        break;
                    // CREATE_TIME becomes "Created At" here, while SetDataTableCaptions uses
                    // Created.
                    case "CREATE_TIME":
                        column.Caption = Global.GetString("Created At");
                        break;
                    case "TBSPACEID":
                        column.Caption = Global.GetString("Tablespace ID");
                        break;
                    case "DATATYPE":
                        column.Caption = Global.GetString("Data Type");
                        break;
                    // OVERHEAD and TRANSFERRATE are captioned through FastUtil.RenameCaption, like
                    // DEFINER.
                    case "OVERHEAD":
                        FastUtil.RenameCaption(table, "OVERHEAD", Global.GetString("Overhead"));
                        break;
                    case "TRANSFERRATE":
                        FastUtil.RenameCaption(table, "TRANSFERRATE", Global.GetString("Transferrate"));
                        break;
                    // BPNAME and DBPGNAME reuse the same properties as SetDataTableCaptions, so
                    // both grids show identical text for them.
                    case "BPNAME":
                        column.Caption = BufferPoolName;
                        break;
                    case "DBPGNAME":
                        column.Caption = DatabasePartitionGroup;
                        break;
                    case "DROP_RECOVERY":
                        column.Caption = Global.GetString("Recovery drop tables");
                        break;
                    // REMARKS gets "Remarks" here, through FastUtil.RenameCaption, rather than the
                    // Comment text SetDataTableCaptions uses.
                    case "REMARKS":
                        FastUtil.RenameCaption(table, "REMARKS", Global.GetString("Remarks"));
                        break;
                    // Any other column name is left unchanged.
                    default:
                        break;
                }
            }
        }

	    /// <summary>
	    /// Captions tablespace container columns by exact column name. DBPARTITIONNUM uses
	    /// Partition, CONTAINER_NAME uses Name, and CONTAINER_TYPE uses Type; the rest are direct
	    /// lookups. Columns not listed keep their captions.
	    /// </summary>
	    public static void SetContainerCaptions(FastTable table)
	    {
	        foreach (FastColumn column in table.Columns)
	        {
	            switch (column.ColumnName)
	            {
                    case "DBPARTITIONNUM":
                        column.Caption = Partition;
                        break;
                    // Looks up the "ID" key, the same one the ID property uses.
                    case "CONTAINER_ID":
                        column.Caption = Global.GetString("ID");
                        break;
                    case "CONTAINER_NAME":
                        column.Caption = Name;
                        break;
                    case "CONTAINER_TYPE":
                        column.Caption = Type;
                        break;
                    // Same keys as the TOTAL_PAGES and USABLE_PAGES cases in
                    // SetTablespaceCaptions.
                    case "TOTAL_PAGES":
                        column.Caption = Global.GetString("Total Pages");
                        break;
                    case "USABLE_PAGES":
                        column.Caption = Global.GetString("Usable Pages");
                        break;
                    case "ACCESSIBLE":
                        column.Caption = string.Empty;
                        column.Caption = Global.GetString("Accessible");
                        break;
                    case "STRIPE_SET":
                        column.Caption = Global.GetString("Stripe Set");
                        break;
                    default:
                        break;
	            }
	        }
	    }

        /// <summary>
        /// The type-description captions from here to SubType use their own keys, separate from
        /// similar ones in the data types region.
        /// </summary>
        public static string TypeID
        {
            get { return Global.GetString("Type ID"); }
        }

        /// <summary>
        /// Key "Type Schema", distinct from the "Schema" text SetDataTableCaptions gives
        /// TYPESCHEMA.
        /// </summary>
        public static string TypeSchema
        {
            get { return Global.GetString("Type Schema"); }
        }

	    public static string TypeName
        {
            get { return Global.GetString("Type Name"); }
        }

        /// <summary>
        /// SourceName and SourceSchema use short keys; SetDataTableCaptions uses the longer "... of
        /// the source type" captions for SOURCENAME and SOURCESCHEMA.
        /// </summary>
        public static string SourceName
        {
            get { return Global.GetString("Source Name"); }
        }

        public static string SourceSchema
        {
            get { return Global.GetString("Source Schema"); }
        }

        public static string DataTypeID
        {
            get { return Global.GetString("Data Type ID"); }
        }

        public static string SourceDataTypeID
        {
            get { return Global.GetString("Source Data Type ID"); }
        }

        /// <summary>
        /// Same key "Subtype" as the Subtype property declared earlier.
        /// </summary>
        public static string SubType
        {
            get { return Global.GetString("Subtype"); }
        }
        /// <summary>
        /// Same "ID" key that SetContainerCaptions looks up for CONTAINER_ID.
        /// </summary>
        public static string ID
        {
            get { return Global.GetString("ID"); }
        }
        public static string Priority
        {
            get { return Global.GetString("Priority"); }
        }
        public static string Description
        {
            get { return Global.GetString("Description"); }
        }
        public static string StartTime
        {
            get { return Global.GetString("Start Time"); }
        }
        /// <summary>
        /// Same "State" key that SetTablespaceCaptions looks up for TABLESPACE_STATE.
        /// </summary>
        public static string State
        {
            get { return Global.GetString("State"); }
        }
        /// <summary>
        /// Captions from InvocationType to CompletedUnits describe progress; none compute progress
        /// values.
        /// </summary>
        public static string InvocationType
        {
            get { return Global.GetString("Invocation Type"); }
        }
        public static string ProgressType
        {
            get { return Global.GetString("Progress Type"); }
        }
        public static string CurrentPhase
        {
            get { return Global.GetString("Current Phase"); }
        }
        public static string Phase
        {
            get { return Global.GetString("Phase"); }
        }
        public static string Units
        {
            get { return Global.GetString("Units"); }
        }
        public static string TotalUnits
        {
            get { return Global.GetString("Total Units"); }
        }
        public static string TotalSize
        {
            get { return Global.GetString("Total Size"); }
        }
        public static string CompletedUnits
        {
            get { return Global.GetString("Completed Units"); }
        }
        public static string Density
        {
            get { return Global.GetString("Density"); }
        }
        public static string PageSplit
        {
            get { return Global.GetString("Page Split"); }
        }
        /// <summary>
        /// The partition cluster and page-fetch statistics below are labels only; the numbers shown
        /// under them come from the result data.
        /// </summary>
        public static string AvgPartitionClusterRatio
        {
            get { return Global.GetString("Avg Partition Cluster Ratio"); }
        }
        public static string AvgPartitionClusterFactor
        {
            get { return Global.GetString("Avg Partition Cluster Factor"); }
        }
        public static string AvgPartitionPageFetchPairs
        {
            get { return Global.GetString("Avg Partition Page Fetch Pairs"); }
        }
        public static string DataPartitionClusterFactor
        {
            get { return Global.GetString("Data Partition Cluster Factor"); }
        }
        /// <summary>
        /// Key "Level 2 Pct Free", separate from the "PctFree" key used by PctFree.
        /// </summary>
        public static string Level2PctFree
        {
            get { return Global.GetString("Level 2 Pct Free"); }
        }
        public static string CollectStatistics
        {
            get { return Global.GetString("Collect Statistics"); }
        }
        public static string PartitionID
        {
            get { return Global.GetString("Partition ID"); }
        }
        public static string DataPartitionID
        {
            get { return Global.GetString("Data Partition ID"); }
        }
        /// <summary>
        /// NLeaf and NLevels use their abbreviated keys exactly as written.
        /// </summary>
        public static string NLeaf
        {
            get { return Global.GetString("NLeaf"); }
        }
        public static string NLevels
        {
            get { return Global.GetString("NLevels"); }
        }
        public static string NumberofRids
        {
            get { return Global.GetString("Number of Rids"); }
        }
        public static string NumberofRidsDeleted
        {
            get { return Global.GetString("Number of Rids Deleted"); }
        }
        public static string NumberEmptyLeafs
        {
            get { return Global.GetString("Number Empty Leafs"); }
        }
        public static string ClusterRatio
        {
            get { return Global.GetString("Cluster Ratio"); }
        }
        public static string ClusterFactor
        {
            get { return Global.GetString("Cluster Factor"); }
        }
        /// <summary>
        /// The keycard keys are single run-together words ("Fullkeycard", "First2keycard") and must
        /// match that form.
        /// </summary>
        public static string Fullkeycard
        {
            get { return Global.GetString("Fullkeycard"); }
        }
        public static string Firstkeycard
        {
            get { return Global.GetString("Firstkeycard"); }
        }
        public static string First2keycard
        {
            get { return Global.GetString("First2keycard"); }
        }
        public static string First3keycard
        {
            get { return Global.GetString("First3keycard"); }
        }
        public static string First4keycard
        {
            get { return Global.GetString("First4keycard"); }
        }
        /// <summary>
        /// Same "Average Leaf Key Size" key as AvgLeafKeySize further down, so both properties
        /// return the same text.
        /// </summary>
        public static string AverageLeafKeySize
        {
            get { return Global.GetString("Average Leaf Key Size"); }
        }
        public static string SequentialPages
        {
            get { return Global.GetString("Sequential Pages"); }
        }
        public static string PageFetchPairs
        {
            get { return Global.GetString("Page Fetch Pairs"); }
        }
        public static string PeriodName
        {
            get { return Global.GetString("Period Name"); }
        }
        /// <summary>
        /// The key spells out "Without" where the property name abbreviates it; only the key is
        /// looked up.
        /// </summary>
        public static string BusinessTimeWOOverlaps
        {
            get { return Global.GetString("Business Time Without Overlaps"); }
        }
        public static string AverageSequenceGap
        {
            get { return Global.GetString("Average Sequence Gap"); }
        }
        public static string AverageSequenceFetchGap
        {
            get { return Global.GetString("Average Sequence Fetch Gap"); }
        }
        public static string AverageSequencePages
        {
            get { return Global.GetString("Average Sequence Pages"); }
        }
        public static string AverageSequenceFetchPages
        {
            get { return Global.GetString("Average Sequence Fetch Pages"); }
        }
        public static string AverageRandomPages
        {
            get { return Global.GetString("Average Random Pages"); }
        }
        public static string AverageRandomFetchPages
        {
            get { return Global.GetString("Average Random Fetch Pages"); }
        }
        public static string DynamicStatementCache
        {
            get { return Global.GetString("Dynamic Statement Cache"); }
        }
        public static string NullKeys
        {
            get { return Global.GetString("Null Keys"); }
        }
        public static string Sparse
        {
            get { return Global.GetString("Sparse"); }
        }
        public static string CloneTableSchema
        {
            get { return Global.GetString("Clone Table Schema"); }
        }
        public static string SystemParameters
        {
            get { return Global.GetString("System Parameters"); }
        }
        public static string AdministrativeAuthorities
        {
            get { return Global.GetString("Administrative Authorities"); }
        }
        public static string CloneTableName
        {
            get { return Global.GetString("Clone Table Name"); }
        }
        public static string DiagnosticLog
        {
            get { return Global.GetString("Diagnostic Log"); }
        }
        public static string Locator
        {
            get { return Global.GetString("Locator"); }
        }

	    /// <summary>
	    /// Key "Encoding", separate from "Encoding Scheme" and "Application Encoding Scheme".
	    /// </summary>
	    public static string Encoding
        {
            get { return Global.GetString("Encoding"); }
        }

	    /// <summary>
	    /// Same "Remarks" key that SetTablespaceCaptions looks up for REMARKS.
	    /// </summary>
	    public static string Remarks
        {
            get { return Global.GetString("Remarks"); }
        }
        public static string ApplicationCompatibility
        {
            get { return Global.GetString("Application Compatibility"); }
        }
        /// <summary>
        /// Looks up "Data type" with a lower-case t, a different key from the "Data Type" used by
        /// DataType.
        /// </summary>
        public static string Metatype
        {
            get { return Global.GetString("Data type"); }
        }
        public static string ArrayLength
        {
            get { return Global.GetString("Array Length"); }
        }

	    /// <summary>
	    /// The array-index captions use full-sentence keys; the whole sentence is the lookup key.
	    /// </summary>
	    public static string ArrayIndexTypeSchema
	    {
            get { return Global.GetString("Schema of the data type of the array index"); }
	    }

	    public static string ArrayIndexTypeName
	    {
            get { return Global.GetString("Name of the data type of the array index"); }
	    }

	    public static string ArrayIndexTypeId
	    {
            get { return Global.GetString("Identifier for the array index type"); }
	    }

	    public static string ArrayIndexTypeLength
	    {
	        get { return Global.GetString("Maximum length of the array index data type"); }
	    }

        public static string Server
        {
            get { return Global.GetString("Server"); }
        }
        public static string Servers
        {
            get { return Global.GetString("Servers"); }
        }
        public static string RemoteSchema
        {
            get { return Global.GetString("Remote Schema"); }
        }
        public static string RemoteTable
        {
            get { return Global.GetString("Remote Table"); }
        }
        /// <summary>
        /// Captions for federated server metadata; each is its own key.
        /// </summary>
        public static string WrapperName
        {
            get { return Global.GetString("Wrapper name"); }
        }
        public static string NameOfDataSource
        {
            get { return Global.GetString("Name of data source"); }
        }
        public static string TypeOfDataSource
        {
            get { return Global.GetString("Type of data source"); }
        }
        public static string VersionOfDataSource
        {
            get { return Global.GetString("Version of data source"); }
        }
        public static string RemarksOnDataSource
        {
            get { return Global.GetString("Remarks on data source"); }
        }
        public static string Storage
        {
            get { return Global.GetString("Storage"); }
        }
        public static string SpaceUsage
        {
            get { return Global.GetString("Space Usage"); }
        }
        public static string RealTimeStats
        {
            get { return Global.GetString("Real Time Statistics"); }
        }
        public static string WlmStatistics
        {
            get { return Global.GetString("WLM Statistics"); }
        }
        public static string StorageGroup
        {
            get { return Global.GetString("Storage Group"); }
        }

        public static string StorageGroups
        {
            get { return Global.GetString("Storage Groups"); }
        }
        /// <summary>
        /// Package and DBRM captions follow; the keys use sentence case, such as "Consistency
        /// token".
        /// </summary>
        public static string DBRMs
        {
            get { return Global.GetString("DBRMs"); }
        }
        public static string Collection
        {
            get { return Global.GetString("Collection"); }
        }
        public static string ConsistencyToken
        {
            get { return Global.GetString("Consistency token"); }
        }
        public static string PackageAdministration
        {
            get { return Global.GetString("Package administration"); }
        }
        public static string PackageType
        {
            get { return Global.GetString("Package type"); }
        }
        public static string PackagePath
        {
            get { return Global.GetString("Package path"); }
        }
        public static string Operative
        {
            get { return Global.GetString("Operative"); }
        }
        public static string BoundBy
        {
            get { return Global.GetString("Bound by"); }
        }
        public static string BindTime
        {
            get { return Global.GetString("Bind time"); }
        }
        public static string DataSharingMemberName
        {
            get { return Global.GetString("Data sharing member name"); }
        }
        public static string Qualifier
        {
            get { return Global.GetString("Qualifier"); }
        }
        public static string PathSchemas
        {
            get { return Global.GetString("Path schemas"); }
        }
        /// <summary>
        /// The key text ("Base section size (bytes)") differs from the property name; the key,
        /// including the unit in parentheses, is what is looked up.
        /// </summary>
        public static string PkSize
        {
            get { return Global.GetString("Base section size (bytes)"); }
        }
        public static string PlEntries
        {
            get { return Global.GetString("Number of package list entries)"); }
        }
        /// <summary>
        /// AvgSize and CacheSize keys include the "(bytes)" unit suffix as part of the key.
        /// </summary>
        public static string AvgSize
        {
            get { return Global.GetString("Average section size (bytes)"); }
        }
        public static string CacheSize
        {
            get { return Global.GetString("Allocated cache size (bytes)"); }
        }
        public static string Validate
        {
            get { return Global.GetString("Validate"); }
        }
        public static string Isolation
        {
            get { return Global.GetString("Isolation level"); }
        }
        /// <summary>
        /// The bind option captions through SQLRULESBindOption each follow the pattern
        /// "&lt;OPTION&gt; bind option", with the option in upper case in the key.
        /// DEFERBindOption's key reads "DEFER PREPARE bind option".
        /// </summary>
        public static string ACQUIREBindOption
        {
            get { return Global.GetString("ACQUIRE bind option"); }
        }
        public static string CURRENTDATABindOption
        {
            get { return Global.GetString("CURRENTDATA bind option"); }
        }
        public static string CURRENTSERVERBindOption
        {
            get { return Global.GetString("CURRENTSERVER bind option"); }
        }
        public static string DEFERBindOption
        {
            get { return Global.GetString("DEFER PREPARE bind option"); }
        }
        public static string DEGREEBindOption
        {
            get { return Global.GetString("DEGREE bind option"); }
        }
        public static string DISCONNECTBindOption
        {
            get { return Global.GetString("DISCONNECT bind option"); }
        }
        public static string DYNAMICRULESBindOption
        {
            get { return Global.GetString("DYNAMICRULES bind option"); }
        }
        public static string ENCODINGBindOption
        {
            get { return Global.GetString("ENCODING bind option"); }
        }
        public static string EXPLAINBindOption
        {
            get { return Global.GetString("EXPLAIN bind option"); }
        }
        public static string IMMEDWRITEBindOption
        {
            get { return Global.GetString("IMMEDWRITE bind option"); }
        }
        public static string KEEPDYNAMICBindOption
        {
            get { return Global.GetString("KEEPDYNAMIC bind option"); }
        }
        public static string CONCURRENTACCESSRESOLUTIONBindOption
        {
            get { return Global.GetString("CONCURRENTACCESSRESOLUTION bind option"); }
        }
        public static string EXTENDEDINDICATORBindOption
        {
            get { return Global.GetString("EXTENDEDINDICATOR bind option"); }
        }
        public static string APRETAINDUPBindOption
        {
            get { return Global.GetString("APRETAINDUP bind option"); }
        }
        public static string APREUSEBindOption
        {
            get { return Global.GetString("APREUSE bind option"); }
        }
        /// <summary>
        /// The key contains "APREUSE(NO)" with parentheses.
        /// </summary>
        public static string ApreuseNoFlFunctionLevel
        {
            get { return Global.GetString("Function level when bound with APREUSE(NO)"); }
        }
        public static string ApreuseNoTsBindTime
        {
            get { return Global.GetString("Bind time when bound with APREUSE(NO)"); }
        }
        public static string OPTHINTBindOption
        {
            get { return Global.GetString("OPTHINT bind option"); }
        }
        public static string RELEASEBindOption
        {
            get { return Global.GetString("RELEASE bind option"); }
        }
        public static string REOPTBindOption
        {
            get { return Global.GetString("REOPT bind option"); }
        }
        public static string SQLERRORBindOption
        {
            get { return Global.GetString("SQLERROR bind option"); }
        }
        public static string SQLRULESBindOption
        {
            get { return Global.GetString("SQLRULES bind option"); }
        }
        public static string PrecompileTime
        {
            get { return Global.GetString("Precompile time"); }
        }
        /// <summary>
        /// Precompile-related captions through QuoteIsStringDelimiter use their own keys.
        /// </summary>
        public static string PDSName
        {
            get { return Global.GetString("PDS name"); }
        }
        public static string DBRMHostLanguage
        {
            get { return Global.GetString("DBRM host language"); }
        }
        public static string SystemSBCSCCSIDAtPrecompile
        {
            get { return Global.GetString("System SBCS CCSID at precompile"); }
        }
        public static string DEC31AtPrecompile
        {
            get { return Global.GetString("DEC31 at precompile"); }
        }
        public static string MixedDataAtPrecompile
        {
            get { return Global.GetString("Mixed data at precompile"); }
        }
        public static string CommaIsDecimalPoint
        {
            get { return Global.GetString("Comma is decimal point"); }
        }
        public static string QuoteIsStringDelimiter
        {
            get { return Global.GetString("Quote is string delimiter"); }
        }
        public static string DatabaseProtocol
        {
            get { return Global.GetString("Database protocol"); }
        }
        public static string DB2ReleaseAtBind
        {
            get { return Global.GetString("DB2 release at bind"); }
        }
        public static string FunctionResolved
        {
            get { return Global.GetString("Function resolved"); }
        }
        public static string IBMRequired
        {
            get { return Global.GetString("IBM required"); }
        }
        public static string PackageSource
        {
            get { return Global.GetString("Package source"); }
        }
        public static string Rounding
        {
            get { return Global.GetString("Rounding"); }
        }
        /// <summary>
        /// The key embeds the upper-case name "SYSPKSYSTEM" unchanged.
        /// </summary>
        public static string RecordsInSYSPKSYSTEM
        {
            get { return Global.GetString("Records in SYSPKSYSTEM"); }
        }
        /// <summary>
        /// Same "&lt;OPTION&gt; bind option" key pattern as the bind options above.
        /// </summary>
        public static string DescstatBindOption
        {
            get { return Global.GetString("DESCSTAT bind option"); }
        }
        public static string BustimesensitiveBindOption
        {
            get { return Global.GetString("BUSTIMESENSITIVE bind option"); }
        }
        public static string ArchivesensitiveBindOption
        {
            get { return Global.GetString("ARCHIVESENSITIVE bind option"); }
        }
        public static string SystimesensitiveBindOption
        {
            get { return Global.GetString("SYSTIMESENSITIVE bind option"); }
        }
        public static string StatementConcentrationEnabled
        {
            get { return Global.GetString("Statement concentration enabled"); }
        }
        /// <summary>
        /// Key "Function level of the package"; ApreuseNoFlFunctionLevel uses a separate key.
        /// </summary>
        public static string FunctionLvl
        {
            get { return Global.GetString("Function level of the package"); }
        }

        /// <summary>
        /// Routine captions follow; SpecificName's key is "Specific name" in sentence case.
        /// </summary>
        public static string SpecificName
        {
            get { return Global.GetString("Specific name"); }
        }
	    public static string RoutineID
	    {
	        get { return Global.GetString("Routine ID"); }
        }
	    public static string ReturnType
	    {
	        get { return Global.GetString("Return type"); }
	    }
        public static string Origin
        {
            get { return Global.GetString("Origin"); }
        }
        public static string FunctionType
        {
            get { return Global.GetString("Function type"); }
        }
	    /// <summary>
	    /// Parameters and ParameterCount use separate keys.
	    /// </summary>
	    public static string Parameters
	    {
	        get { return Global.GetString("Parameters"); }
	    }
	    public static string ParameterCount
	    {
            get { return Global.GetString("Parameter count"); }
	    }
	    public static string Language
	    {
	        get { return Global.GetString("Language"); }
        }
        public static string SourceFunctionSchema
        {
            get { return Global.GetString("Source function schema"); }
        }
        public static string SourceFunctionSpecificName
        {
            get { return Global.GetString("Source function specific name"); }
        }
        public static string Deterministic
        {
            get { return Global.GetString("Deterministic"); }
        }
        public static string ExternalAction
        {
            get { return Global.GetString("External action"); }
        }
        public static string CalledOnNullInput
        {
            get { return Global.GetString("Called on null input"); }
        }
        public static string CastFunction
        {
            get { return Global.GetString("Cast function"); }
        }
        public static string ScratchPad
        {
            get { return Global.GetString("Scratch pad"); }
        }
        public static string ScratchPadLength
        {
            get { return Global.GetString("Scratch pad length"); }
        }

	    public static string FinalCall
	    {
	        get { return Global.GetString("Final call"); }
	    }
        public static string ParallelExecution
        {
            get { return Global.GetString("Parallel execution"); }
        }
        public static string ParameterStyle
        {
            get { return Global.GetString("Parameter style"); }
        }
        public static string Fenced
        {
            get { return Global.GetString("Fenced"); }
        }
        public static string SQLDataAccess
        {
            get { return Global.GetString("SQL data access"); }
        }
        public static string PassDBINFO
        {
            get { return Global.GetString("Pass DBINFO"); }
        }
        public static string StayResident
        {
            get { return Global.GetString("Stay resident"); }
        }
	    public static string AllowedCPUServiceUnits
	    {
	        get { return Global.GetString("Allowed CPU service units"); }
	    }

	    public static string WLMEnvironment
        {
            get { return Global.GetString("WLM environment"); }
        }
        public static string ProgramType
        {
            get { return Global.GetString("Program type"); }
        }
        public static string ExternalSecurityAuthorizationID
        {
            get { return Global.GetString("External security authorization ID"); }
        }
        public static string CommitOnReturn
        {
            get { return Global.GetString("Commit on return"); }
        }
        public static string MaximumNumberOfResultSetsReturned
        {
            get { return Global.GetString("Maximum number of result sets returned"); }
        }
        public static string NumberOfLOBColumnsInParameterList
        {
            get { return Global.GetString("Number of LOB columns in parameter list"); }
        }
        /// <summary>
        /// The estimate captions contain "I/Os" with a slash, which is part of the key.
        /// </summary>
        public static string EstimatedIOSPerInvocation
        {
            get { return Global.GetString("Estimated I/Os per invocation"); }
        }
        public static string EstimatedInstructionsPerInvocation
        {
            get { return Global.GetString("Estimated instructions per invocation"); }
        }
        public static string EstimatedIOSPerFirstLastInvocation
        {
            get { return Global.GetString("Estimated I/Os per first/last invocation"); }
        }
        public static string EstimatedInstructionsPerFirstLastInvocation
        {
            get { return Global.GetString("Estimated instructions per first/last invocation"); }
        }
        public static string Cardinality
        {
            get { return Global.GetString("Cardinality"); }
        }
        public static string NumberOfResultTableColumns
        {
            get { return Global.GetString("Number of result table columns"); }
        }
        public static string ExternalName
        {
            get { return Global.GetString("External name"); }
        }
	    public static string LanguageEnvironmentRunTimeOptions
	    {
	        get { return Global.GetString("Language Environment run-time options"); }
	    }
	    public static string SpecialRegisters
	    {
	        get { return Global.GetString("Special registers"); }
	    }
        /// <summary>
        /// Long-form key, independent of the "Number of Dependent MQTS" key used by
        /// NumberofDependentMQTS.
        /// </summary>
        public static string NumberOfDependentMaterializedQueryTables
        {
            get { return Global.GetString("Number of dependent materialized query tables"); }
        }

        public static string MaximumAllowableFailures
        {
            get { return Global.GetString("Maximum allowable failures"); }
        }

        public static string ParameterCCSID
        {
            get { return Global.GetString("Parameter CCSID"); }
        }

        public static string ParameterVarcharFormat
        {
            get { return Global.GetString("Parameter varchar format"); }
        }

	    /// <summary>
	    /// ReturnedTable and ReturnedRow use separate keys.
	    /// </summary>
	    public static string ReturnedTable
	    {
            get { return Global.GetString("Returned Table"); }
	    }

	    public static string ReturnedRow
	    {
	        get { return Global.GetString("Returned Row"); }
	    }
	    public static string Unknown
	    {
	        get { return Global.GetString("Unknown"); }
	    }
	    /// <summary>
	    /// Sequence attribute captions follow (start, increment, min, max, cycling, restart); each
	    /// is a plain label.
	    /// </summary>
	    public static string Start
	    {
	        get { return Global.GetString("Start");}
	    }
	    public static string Increment
	    {
	        get { return Global.GetString("Increment");}
	    }
	    public static string MinimumValue
	    {
	        get { return Global.GetString("Minimum value");}
	    }
	    public static string MaximalValue
	    {
	        get { return Global.GetString("Maximal value");}
	    }
	    public static string PreallocateInMemory
	    {
	        get { return Global.GetString("Preallocate in memory");}
	    }
	    public static string Cycling
	    {
	        get { return Global.GetString("Cycling");}
	    }
	    public static string LastPossibleAssignedValue
	    {
            get { return Global.GetString("Last possible assigned value");}
	    }
        public static string RestartWithValue
        {
            get { return Global.GetString("Restart with value");}
        }
        /// <summary>
        /// These four keys carry a one-letter code before the description. RegularSequence and
        /// SystemGeneratedSequence both begin with "S =" but are different keys, so each can be
        /// given its own text.
        /// </summary>
        public static string RegularSequence
        {
            get { return Global.GetString("S = Regular sequence");}
        }
        public static string IdentitySequence
        {
            get { return Global.GetString("I = Identity sequence");}
        }
        public static string UserGeneratedSequence
        {
            get { return Global.GetString("U = User generated sequence");}
        }
        public static string SystemGeneratedSequence
        {
            get { return Global.GetString("S = System generated sequence"); }
        }
        public static string RemoteColumnInfo
        {
            get { return Global.GetString("Remote Column Info"); }
        }
        /// <summary>
        /// Build-related captions (date, time, status, owner, utility) through BindOptions each use
        /// their own key.
        /// </summary>
        public static string BuildDate
        {
	        get { return Global.GetString("Build date"); }
        }
        public static string BuildTime
        {
            get { return Global.GetString("Build time"); }
        }
        public static string BuildStatus
        {
            get { return Global.GetString("Build status"); }
        }
        public static string DebugMode
        {
            get { return Global.GetString("Debug mode"); }
        }
        public static string BuildOwner
        {
            get { return Global.GetString("Build owner"); }
        }
        public static string BuildUtilitySchema
        {
            get { return Global.GetString("Build utility schema"); }
        }
        public static string BuildUtilityName
        {
            get { return Global.GetString("Build utility name"); }
        }
        public static string PrecompileOptions
        {
            get { return Global.GetString("Precompile options"); }
        }
        public static string CompileOptions
        {
            get { return Global.GetString("Compile options"); }
        }

	    public static string PrelinkOptions
	    {
	        get { return Global.GetString("Prelink options"); }
	    }

        public static string LinkOptions
        {
            get { return Global.GetString("Link options"); }
        }
        public static string BindOptions
        {
            get { return Global.GetString("Bind options"); }
        }
	    /// <summary>
	    /// Key "Source dataset"; the layout of this getter has no effect on the lookup.
	    /// </summary>
	    public static string SourceDataset
            {
            get { return Global.GetString("Source dataset"); }
        }

        public static string Nickname
        {
            get { return Global.GetString("Nickname"); }
        }

	    public static string SMSManaged
	    {
	        get { return Global.GetString("SMS-Managed"); }
	    }

        /// <summary>
        /// Thread and unit-of-recovery captions such as RequestCount, CorrelationID, PlanName,
        /// ASID, LUWID, Token and URID use their keys as written.
        /// </summary>
        public static string RequestCount
        {
            get { return Global.GetString("Request count"); }
        }

        public static string CorrelationID
        {
            get { return Global.GetString("Correlation ID"); }
        }

        public static string PlanName
        {
            get { return Global.GetString("Plan name"); }
        }
	    public static string ASID
	    {
	        get { return Global.GetString("ASID"); }
	    }

        public static string LUWID
        {
            get { return Global.GetString("LUWID"); }
        }

	    public static string Token
        {
            get { return Global.GetString("Token"); }
        }

	    public static string Coordinator
	    {
	        get { return Global.GetString("Coordinator"); }
	    }
	    public static string Reset
	    {
	        get { return Global.GetString("Reset"); }
        }
        public static string URID
        {
            get { return Global.GetString("URID"); }
        }
        public static string Datasets        {
            get { return Global.GetString("Datasets");}
        }
        /// <summary>
        /// Caption for DBPARTITIONNUM in SetDataTableCaptions; SetContainerCaptions uses Partition
        /// for the same column name.
        /// </summary>
        public static string DBPartitionNum
        {
            get { return Global.GetString("DB Partition Number"); }
        }
        /// <summary>
        /// Caption for EXCEPTNPAGES in SetDataTableCaptions; the key "Exception Page Allocation" is
        /// unrelated to the property name's wording.
        /// </summary>
        public static string ExceptNPages
        {
            get { return Global.GetString("Exception Page Allocation"); }
        }

        /// <summary>
        /// Keys are the abbreviated "Ref Table" and "Ref Owner".
        /// </summary>
        public static string ReferenceTable
        {
            get { return Global.GetString("Ref Table"); }
        }

        public static string ReferenceOwner
        {
            get { return Global.GetString("Ref Owner"); }
        }

        /// <summary>
        /// The mask character is itself passed to the lookup as the key "*", so the result is
        /// whatever Global.GetString returns for that key rather than a fixed literal.
        /// </summary>
        public static string PasswordCharacter
        {
            get { return Global.GetString("*"); }
        }

	        /// <summary>
	        /// Key "Check Pending"; the indentation of this member has no effect.
	        /// </summary>
	        public static string CheckPending
	        {
	            get { return Global.GetString("Check Pending"); }
	        }
	    /// <summary>
	    /// CreationTime and AlterTime use sentence-case keys, separate from Created and Altered.
	    /// </summary>
	    public static string CreationTime
	      {
	          get { return Global.GetString("Creation time");}
	      }
	    public static string AlterTime
	      {
	          get { return Global.GetString("Alter time"); }
	      }

	        public static string RoleID
		{
			get { return Global.GetString("Role ID"); }
		}

        /// <summary>
        /// AuditPolicy and AuditPolicyID use separate keys.
        /// </summary>
        public static string AuditPolicy
        {
            get { return Global.GetString("Audit policy");}
        }

        public static string AuditPolicyID
        {
            get { return Global.GetString("Audit policy ID");}
        }

        /// <summary>
        /// AggregateVariable and SetByAggregate are separate labels.
        /// </summary>
        public static string AggregateVariable
        {
            get { return Global.GetString("Aggregate variable"); }
        }

        public static string SetByAggregate
        {
            get { return Global.GetString("Set by aggregate"); }
        }

        public static string Level
        {
            get { return Global.GetString("Level"); }
        }

        public static string CompatibilityFeature
        {
            get { return Global.GetString("Compatibility feature"); }
        }

        public static string Enabled
        {
            get { return Global.GetString("Enabled"); }
        }

        public static string LastUsed
        {
            get { return Global.GetString("Last Used"); }
        }

		/// <summary>
		/// Same key as AverageLeafKeySize, so both return identical text; AvgNLeafKeySize below
		/// uses a different key.
		/// </summary>
		public static string AvgLeafKeySize
		{
			get { return Global.GetString("Average Leaf Key Size"); }
		}

        public static string AvgNLeafKeySize
		{
			get { return Global.GetString("Average NLeaf Key Size"); }
		}

        /// <summary>
        /// Key "Percent Pages Saved", spelled out where the property name abbreviates.
        /// </summary>
        public static string PctPagesSaved
        {
            get { return Global.GetString("Percent Pages Saved"); }
        }
        /// <summary>
        /// Period captions use the keys "Begin Column", "End Column" and "History Table
        /// Schema/Name"; the property names are longer than the keys.
        /// </summary>
        public static string TablePeriodBeginColName
        {
            get { return Global.GetString("Begin Column"); }
        }
        public static string TablePeriodEndColName
        {
            get { return Global.GetString("End Column"); }
        }
        public static string TablePeriodHistoryTableSchema
        {
            get { return Global.GetString("History Table Schema"); }
        }
        public static string TablePeriodHistoryTableName
        {
            get { return Global.GetString("History Table Name"); }
        }
        public static string Read
        {
            get { return Global.GetString("Read"); }
        }
        public static string Write
        {
            get { return Global.GetString("Write"); }
        }
        /// <summary>
        /// LimitKey and PartitioningKeyValues are separate keys for partition boundary labels.
        /// </summary>
        public static string LimitKey
        {
            get { return Global.GetString("Limit Key"); }
        }
        public static string PartitioningKeyValues
        {
            get { return Global.GetString("Partitioning key values"); }
        }
        /// <summary>
        /// KeySeq and PartKeySeq use the abbreviated keys "Key Seq" and "Part Key Seq".
        /// </summary>
        public static string KeySeq
        {
            get { return Global.GetString("Key Seq"); }
        }
        public static string PartKeySeq
        {
            get { return Global.GetString("Part Key Seq"); }
        }
        /// <summary>
        /// The key "Organized By" differs from the property name TableOrg.
        /// </summary>
        public static string TableOrg
        {
            get { return Global.GetString("Organized By"); }
        }
        /// <summary>
        /// ArchiveCreator looks up "Archive Table Schema", and ArchivationTable looks up "Archive
        /// Table Name"; the keys, not the names, decide the text.
        /// </summary>
        public static string ArchiveCreator
        {
            get { return Global.GetString("Archive Table Schema"); }
        }
        public static string ArchivationTable
        {
            get { return Global.GetString("Archive Table Name"); }
        }
        public static string ProfileType
        {
            get { return Global.GetString("Profile Type"); }
        }

        public static string ProfileText
        {
            get { return Global.GetString("Profile Text"); }
        }

        /// <summary>
        /// The key is the abbreviation "CF ID" exactly.
        /// </summary>
        public static string CachingFacilityID
        {
            get { return Global.GetString("CF ID"); }
        }
        public static string HomeHost
        {
            get { return Global.GetString("Home host"); }
        }
        public static string CurrentHost
        {
            get { return Global.GetString("Current host"); }
        }
        public static string Alerts
        {
            get { return Global.GetString("Alerts"); }
        }
	    /// <summary>
	    /// Member and Members use separate keys.
	    /// </summary>
	    public static string Member
	    {
	      get { return Global.GetString("Member"); }
	    }

	    public static string Members
	      {
			  get { return Global.GetString("Members"); }
	      }

	        public static string NativeStatement
	    {
	        get { return Global.GetString("Native Statement"); }
	    }
        public static string Port
        {
            get { return Global.GetString("Port"); }
        }
	    public static string InterconnectName
	      {
	        get { return Global.GetString("Interconnect name"); }
	      }

	    /// <summary>
	    /// The key is only "Inline", shorter than the property name.
	    /// </summary>
	    public static string InlineFunction
	      {
	          get { return Global.GetString("Inline"); }
	      }

	    /// <summary>
	    /// File format captions for delimiters, styles and quoting follow; each uses its own key.
	    /// </summary>
	    public static string FileName
	        {
	            get { return Global.GetString("File Name");}
	        }
	    public static string FieldDelimiter
	        {
	            get { return Global.GetString("Field Delimiter");}
	        }
	    public static string RecordDelimiter
	        {
	            get { return Global.GetString("Record Delimiter");}
	        }
	    public static string DecimalDelimiter
	        {
	            get { return Global.GetString("Decimal Delimiter");}
	        }
	    public static string DateDelimiter
	        {
	            get { return Global.GetString("Date Delimiter");}
	        }
	    public static string TimeDelimiter
	        {
	            get { return Global.GetString("Time Delimiter");}
	        }
	    public static string DateStyle
	        {
	            get { return Global.GetString("Date Style");}
	        }
	    public static string TimeStyle
	        {
	            get { return Global.GetString("Time Style");}
	        }
	    public static string BooleanStyle
	        {
	            get { return Global.GetString("Boolean Style");}
	        }
	    public static string NullValue
	        {
	            get { return Global.GetString("Null Value"); }
	        }
	    public static string QuotedValue
	        {
	            get { return Global.GetString("Quoted Value"); }
	        }
	    public static string RequiredQuotes
	        {
	            get { return Global.GetString("Required Quotes");}
	        }
	    /// <summary>
	    /// MaxErrors and MaxRows use long-form keys, "Maximum number of errors" and "Maximum number
	    /// of rows".
	    /// </summary>
	    public static string MaxErrors
	        {
	            get { return Global.GetString("Maximum number of errors");}
	        }
	    public static string MaxRows
	        {
	            get { return Global.GetString("Maximum number of rows");}
	        }
	    /// <summary>
	    /// The key "Y2Base" is used as written.
	    /// </summary>
	    public static string Y2Base
	        {
	            get { return Global.GetString("Y2Base"); }
	        }

        public static string Format
        {
            get { return Global.GetString("Format"); }
        }
	    public static string RemoteSource
            {
            get { return Global.GetString("Remote Source"); }
        }

	    public static string SocketBufferSize
	        {
	            get { return Global.GetString("Socket Buffer Size"); }
	        }

	    public static string Properties
	        {
	            get { return Global.GetString("Properties");}
	        }

        public static string Script
        {
            get { return Global.GetString("Script"); }
        }

	    /// <summary>
	    /// Uses, UsedBy, UsedSize and Use are four distinct keys.
	    /// </summary>
	    public static string Uses
	    {
	        get { return Global.GetString("Uses"); }
	    }

	    public static string UsedBy
	    {
	        get { return Global.GetString("Used By"); }
	    }

	    public static string UsedSize
	    {
	        get { return Global.GetString("Used Size"); }
	    }

	    public static string Use
	    {
	        get { return Global.GetString("Use"); }
	    }

	    public static string Tables
	    {
	        get { return Global.GetString("Tables");}
	    }
	    public static string Views
	    {
	        get { return Global.GetString("Views");}
	    }

	    public static string Wrappers
	    {
	        get { return Global.GetString("Wrappers"); }
	    }

	    public static string Library
	    {
	        get { return Global.GetString("Library"); }
	    }
	    public static string Options
	    {
	        get { return Global.GetString("Options"); }
	    }

        public static string Option
        {
            get { return Global.GetString("Option"); }
        }

	    public static string ParameterOptions
	    {
	        get { return Global.GetString("Parameter Options"); }
	    }

	    /// <summary>
	    /// Federation mapping captions follow (user, type and function mappings); each is
	    /// independent.
	    /// </summary>
	    public static string UserMappings
	        {
	            get { return Global.GetString("User Mappings"); }
	        }

	    public static string TypeMappings
	        {
	            get { return Global.GetString("Type Mappings"); }
	        }

	    public static string UniqueIdentifier
	        {
	            get { return Global.GetString("Unique Identifier"); }
	        }

	    public static string Auth
	        {
	            get { return Global.GetString("Auth"); }
	        }

	    public static string AutoFreeSize
	        {
	            get { return Global.GetString("Auto Free Size"); }
	        }

	    /// <summary>
	    /// AuthID, AuthorizationID and the local and remote variants use four different keys.
	    /// </summary>
	    public static string AuthID
	        {
	            get { return Global.GetString("Auth ID"); }
	        }

	    public static string AuthorizationID
	        {
	            get { return Global.GetString("Authorization ID"); }
	        }

        public static string LocalAuthorizationID
        {
            get { return Global.GetString("Local Authorization ID"); }
        }

        public static string RemoteAuthorizationID
        {
            get { return Global.GetString("Remote Authorization ID"); }
        }

	    public static string Direction
	        {
	            get { return Global.GetString("Direction"); }
	        }

	    public static string LocalTypeSchema
	        {
	            get { return Global.GetString("Local Type Schema"); }
	        }

	    public static string LocalTypeName
	        {
	            get { return Global.GetString("Local Type Name"); }
	        }

	    public static string RemoteTypeSchema
	        {
	            get { return Global.GetString("Remote Type Schema"); }
	        }

	    public static string RemoteTypeName
	        {
	            get { return Global.GetString("Remote Type Name"); }
	        }
        public static string RemoteMetaType
        {
            get { return Global.GetString("Remote Meta Type"); }
        }

        /// <summary>
        /// Both scale/precision keys contain a slash, which is part of the key.
        /// </summary>
        public static string ScalePrecisionRelationship
        {
            get { return Global.GetString("Scale/Precision Relationship"); }
        }
        public static string RemoteScalePrecisionRelationship
        {
            get { return Global.GetString("Remote Scale/Precision Relationship"); }
        }

        public static string MappingName
        {
            get { return Global.GetString("Mapping Name"); }
        }
	    public static string FunctionID
	        {
	            get { return Global.GetString("Function ID"); }
	        }
	    public static string FunctionName
	        {
	            get { return Global.GetString("Function Name"); }
	        }
	    public static string FunctionSchema
	        {
	            get { return Global.GetString("Function Schema"); }
	        }
	    public static string FunctionMappings
	        {
	            get { return Global.GetString("Function Mappings"); }
	        }
	    public static string Volumes
	        {
	            get { return Global.GetString("Volumes"); }
	        }
        public static string StoragePaths
        {
            get { return Global.GetString("Storage Paths"); }
        }

        /// <summary>
        /// Key "Path"; StoragePaths and PackagePath use their own keys.
        /// </summary>
        public static string Path
        {
            get { return Global.GetString("Path"); }
        }
        /// <summary>
        /// Keys "OBID" and "Invalid Objects" are used as written.
        /// </summary>
        public static string OBID
        {
            get { return Global.GetString("OBID"); }
            }
        public static string InvalidObjects
        {
            get { return Global.GetString("Invalid Objects"); }
            }
        /// <summary>
        /// Lock and error captions follow (wait seconds, SQL code and state, error message, line
        /// number).
        /// </summary>
        public static string LockWaits
        {
            get { return Global.GetString("Lock Waits"); }
            }
        public static string WaitSeconds
        {
            get { return Global.GetString("Wait Seconds"); }
            }
        public static string ObjectModule
        {
            get { return Global.GetString("Object Module"); }
            }
        public static string UnqualifiedRoutineName
        {
            get { return Global.GetString("Unqualified Routine Name"); }
            }
        public static string SQLCode
        {
            get { return Global.GetString("SQL Code"); }
            }
        public static string SQLState
        {
            get { return Global.GetString("SQL State"); }
            }
        public static string ErrorMessage
        {
            get { return Global.GetString("Error Message"); }
            }
        public static string LineNumber
        {
            get { return Global.GetString("Line Number"); }
            }
	    public static string InvalidateTime
            {
            get { return Global.GetString("Invalidate Time"); }
        }
        public static string RevalidateTime
        {
            get { return Global.GetString("Revalidate Time"); }
        }
        /// <summary>
        /// Lock-wait application captions: "Requesting App." and "Holding App." keys include the
        /// trailing period after "App".
        /// </summary>
        public static string ApplicationHandle
        {
            get { return Global.GetString("Application Handle"); }
        }
        public static string ReqApp
        {
            get { return Global.GetString("Requesting App."); }
        }
        public static string ReqAppName
        {
            get { return Global.GetString("Requesting App. Name"); }
        }
        public static string ReqAgent
        {
            get { return Global.GetString("Requesting Agent"); }
        }
        public static string HoldApp
        {
            get { return Global.GetString("Holding App."); }
        }
        public static string HoldAppName
        {
            get { return Global.GetString("Holding App. Name"); }
        }
        public static string HoldUser
        {
            get { return Global.GetString("Holding App. User"); }
        }
        public static string Mode
        {
            get { return Global.GetString("Mode"); }
        }
        /// <summary>
        /// Key "Mode Req." includes the trailing period; Mode and OriginalMode use separate keys.
        /// </summary>
        public static string ModeReq
        {
            get { return Global.GetString("Mode Req."); }
        }
        public static string OriginalMode
        {
            get { return Global.GetString("Original Mode"); }
        }
        /// <summary>
        /// TbspId looks up "Tbsp ID", a different key from the "Tablespace ID" used elsewhere in
        /// this class.
        /// </summary>
        public static string TbspId
        {
            get { return Global.GetString("Tbsp ID"); }
        }
        public static string FileId
        {
            get { return Global.GetString("File ID"); }
        }
        public static string Count
        {
            get { return Global.GetString("Count"); }
        }
        /// <summary>
        /// HoldCount and Count are separate keys.
        /// </summary>
        public static string HoldCount
        {
            get { return Global.GetString("Hold Count"); }
        }
    }
}
