/*
 * Declares fifteen sealed record classes that have no behaviour. Every field is public, and each
 * class has only an empty parameterless constructor, so an instance starts with null references
 * and strings, zero numbers and '\0' characters until its user fills it. Each class has a back
 * field and a next field of its own type, so instances can be chained in both directions. Beyond
 * those chains the records form a graph: an s_SaTable reaches its s_SaIndex, s_SaCols,
 * s_SaTabConst, s_SaTrigger and table-space records, and an s_SaIndex points back to its table and
 * on to s_SaIdxPart records. In the same way, s_SaStreamV, s_SaStreamRec and s_SaOperRec lead from
 * stream lists through operators to tables, indexes and s_SaPredRec records, and the code that
 * builds these links must keep them consistent.
 */
namespace Quest.Toad.DB2.Explain.ZOS
{
    /// <summary>
    /// The only field of another class here that refers to this type is s_SaIndex.p_SaIndex_part,
    /// so further s_SaIdxPart records tied to an index can only be reached by following next from
    /// that one.
    /// </summary>
    public sealed class s_SaIdxPart
    {
        /// <summary>
        /// Nothing here keeps back and next in step. Code that inserts or unlinks a record has to
        /// set both neighbours' fields, or a forward walk and a backward walk will see different
        /// chains.
        /// </summary>
        public s_SaIdxPart p_SaIdxPart_back;
        public s_SaIdxPart p_SaIdxPart_next;
        public string      c_SaIdxPart_StorType;
        public string      c_SaIdxPart_StorName;
        public string      c_SaIdxPart_VCatName;
        public long        l_SaIdxPart_i_len;
        public long        l_SaIdxPart_Partition;
        public long        l_SaIdxPart_PQTY;
        public long        l_SaIdxPart_SQTY;
        public long        l_SaIdxPart_Card;
        public long        l_SaIdxPart_FAROFFPOS;
        public long        l_SaIdxPart_LeafDist;
        public long        l_SaIdxPart_NEAROFFPOS;
        public long        l_SaIdxPart_FreePage;
        public long        l_SaIdxPart_PCTFree;
        public long        l_SaIdxPart_Space;
        public long        l_SaIdxPart_SECQTYI;
        /// <summary>
        /// Stored beside the long l_SaIdxPart_Card as a separate field, and nothing in the class
        /// derives one from the other, so a writer that changes one must also change the other if
        /// both are read.
        /// </summary>
        public double      d_SaIdxPart_CardF;
        public double      d_SaIdxPart_FAROFFPOSF;
        public double      d_SaIdxPart_NEAROFFPOSF;
        public string      c_SaIdxPart_StatsTime;
        public string      c_SaIdxPart_GBPCache;

        /// <summary>
        /// Leaves every field at its default, so strings such as c_SaIdxPart_StatsTime are null
        /// rather than empty until assigned.
        /// </summary>
        public s_SaIdxPart()
        {
        }
    }

    /// <summary>
    /// An s_SaIndex can be reached from s_SaTable.p_SaTable_IndexRecs,
    /// s_SaTabConst.p_SaTabConst_d_indexrecs and s_SaOperRec.p_SaOper_IndexRec, and it points back
    /// to a table through p_SaIndex_ParentTable. The table and index links therefore form a cycle,
    /// so a recursive walk that follows every reference must track visited records or it will not
    /// end.
    /// </summary>
    public sealed class s_SaIndex
    {
        public s_SaIndex p_SaIndex_back;
        public s_SaIndex p_SaIndex_next;
        public s_SaIdxCols p_SaIndex_IdxColsRecs;
        public s_SaTable p_SaIndex_ParentTable;
        public s_SaIdxPart p_SaIndex_part;
        public long      l_SaIndex_len;
        public string    c_SaIndex_INDSchema;
        public string    c_SaIndex_INDName;
        public string    c_SaIndex_UniqueRule;
        public long      l_SaIndex_ColCount;
        public long      l_SaIndex_u_IID;
        public long      l_SaIndex_NLeaf;
        public long      l_SaIndex_NLevels;
        /// <summary>
        /// Both key counts are 64-bit longs. The double fields d_SaIndex_d_FirstKeyCardF and
        /// d_SaIndex_d_FullKeyCardF are independent of them, and nothing in this class fills one
        /// form from the other.
        /// </summary>
        public long      i64_SaIndex_FirstKeyCard;
        public long      i64_SaIndex_FullKeyCard;
        public long      l_SaIndex_ClusterRatio;
        public double    d_SaIndex_ClusterFactor;
        public string    c_SaIndex_IndexType;
        public long      l_SaIndex_u_UserDefined;
        public long      l_SaIndex_u_SystemRequired;
        public string    c_SaIndex_u_EntryType;
        public string    c_SaIndex_u_ReverseScan;
        public long      l_SaIndex_u_SequentialPages;
        public long      l_SaIndex_u_Density;
        /// <summary>
        /// The First, First2, First3 and First4 counts are four separate fields rather than an
        /// array, so code that handles them in a loop has to name each one.
        /// </summary>
        public long      i64_SaIndex_u_First2KeyCard;
        public long      i64_SaIndex_u_First3KeyCard;
        public long      i64_SaIndex_u_First4KeyCard;
        public string    c_SaIndex_u_F4;
        public string    c_SaIndex_u_F5;
        public string    c_SaIndex_u_F5I;
        public string    c_SaIndex_u_F6;
        public string    c_SaIndex_u_F6I;
        public long      l_SaIndex_u_PCTFree;

        public long      l_SaIndex_UniqueColCount;
        public long      l_SaIndex_u_MinPCTUsed;
        public string    c_SaIndex_u_PageFetchPairs;
        public string    c_SaIndex_u_Definer;
        public string    c_SaIndex_u_MadeUnique;
        public long      l_SaIndex_i_usecount;

        /* for zOS */
        public long      l_SaIndex_d_space;
        public long      l_SaIndex_d_DBID;
        public long      l_SaIndex_d_OBID;
        public string    c_SaIndex_DB_type;
        public string    c_SaIndex_d_DBName;
        public string    c_SaIndex_d_IXSpaceName;
        public string    c_SaIndex_d_Clustered;
        public string    c_SaIndex_d_BPool;
        public string    c_SaIndex_StatsTime;
        public double    d_SaIndex_d_FirstKeyCardF;
        public double    d_SaIndex_d_FullKeyCardF;

        public s_SaIndex()
        {
        }
    }

    /// <summary>
    /// Reached from s_SaTabConst.p_SaTabConst_KeyColUseRecs. It links to an s_SaCols record through
    /// p_SaKeyColUse_parentcol and also stores c_SaKeyColUse_ColName as a string, so the name and
    /// the linked record can disagree if only one of them is updated.
    /// </summary>
    public sealed class s_SaKeyColUse
    {
        public s_SaKeyColUse p_SaKeyColUse_back;
        public s_SaKeyColUse p_SaKeyColUse_next;
        public s_SaCols      p_SaKeyColUse_parentcol;
        public long          l_SaKeyColUse_len;
        public string        c_SaKeyColUse_ColName;
        public long          l_SaKeyColUse_ColSeq;

        public s_SaKeyColUse()
        {
        }
    }

    /// <summary>
    /// Holds references to s_SaArgRec, s_SaTable, s_SaIndex and s_SaPredRec records. Among these
    /// classes, only s_SaStreamRec.p_SaStream_OperRecs leads to it.
    /// </summary>
    public sealed class s_SaOperRec
    {
        public s_SaOperRec p_SaOper_back;
        public s_SaOperRec p_SaOper_next;
        public s_SaArgRec  p_SaOper_Argrecs;
        public s_SaTable   p_SaOper_TableRec;
        public s_SaIndex   p_SaOper_IndexRec;
        public s_SaPredRec p_SaOper_u_Preds;
        public long        l_SaOper_len;
        public string      c_SaOper_dbtype;
        public long        l_SaOper_dbversion;
        public string      c_SaOper_exptimestmp;
        public string      c_SaOper_progname;
        public string      c_SaOper_dbrmname;
        public string      c_SaOper_location;
        public string      c_SaOper_access_type;
        public string      c_SaOper_object_type;
        public string      c_SaOper_object_creator;
        public string      c_SaOper_object_name;
        /// <summary>
        /// Every cost figure in this class is an independent double, and nothing here adds the IO,
        /// CPU or communication parts into the totals.
        /// </summary>
        public double      d_SaOper_Total_Cost;
        public double      d_SaOper_IO_Cost;
        public double      d_SaOper_CPU_Cost;
        public double      d_SaOper_First_Row_Cost;
        public string      c_SaOper_progtype;
        public long        l_SaOper_operator_id;
        public long        l_SaOper_stmtno;
        public long        l_SaOper_sectno;
        public long        l_SaOper_usecount;
        public double      d_SaOper_RE_Total_Cost;
        public double      d_SaOper_RE_IO_Cost;
        public double      d_SaOper_RE_CPU_Cost;
        public double      d_SaOper_COMM_Cost;
        public double      d_SaOper_First_COMM_Cost;
        public double      d_SaOper_Buffers;
        public double      d_SaOper_Remote_Total_Cost;
        public double      d_SaOper_Remote_COMM_Cost;

        public s_SaOperRec()
        {
        }
    }

    /// <summary>
    /// Reached only from s_SaOperRec.p_SaOper_u_Preds among the classes here. It has no reference
    /// back to its operator record, only the number in l_SaPred_oper_id.
    /// </summary>
    public sealed class s_SaPredRec
    {
        public s_SaPredRec p_SaPred_back;
        public s_SaPredRec p_SaPred_next;
        public char        p_SaPred_text;
        public long        l_SaPred_len;
        public long        l_SaPred_oper_id;
        public long        l_SaPred_pred_id;
        public double      d_SaPred_filter_factor;
        public string      c_SaPred_how_applied;
        public string      c_SaPred_when_evaluated;
        public string      c_SaPred_relop_type;
        public string      c_SaPred_subquery;

        public s_SaPredRec()
        {
        }
    }

    /// <summary>
    /// Links to s_SaOperRec records and to an s_PTblRec. Besides back and next, it has
    /// p_SaStream_i_temp of its own type, a third link that lets one stream record point at another
    /// without moving either in its chain.
    /// </summary>
    public sealed class s_SaStreamRec
    {
        public s_SaStreamRec p_SaStream_back;
        public s_SaStreamRec p_SaStream_next;
        public s_SaOperRec   p_SaStream_OperRecs;
        public string        p_SaStream_u_column_stream;
        public s_PTblRec     p_SaStream_ExplainRow;
        public long          l_SaStream_len;
        public long          l_SaStream_parent;
        public ParentType    l_SaStream_child;
        public long          l_SaStream_item;
        public long          l_SaStream_recurse;
        public long          l_SaStream_opertarget;
        public long          l_SaStream_opersource;
        public long          l_SaStream_stream;
        public long          l_SaStream_colcount;
        public long          l_SaStream_colcount_o;
        public string        c_SaStream_single_node;
        public string        c_SaStream_match;
        public string        c_SaStream_cluster;
        public string        c_SaStream_access_short;
        public string        c_SaStream_access_long;
        public long          l_SaStream_usecount;
        public long          l_SaStream_width;
        public long          l_SaStream_pages;
        public long          l_SaStream_extentsize;
        public long          l_SaStream_operator_type;
        public double        d_SaStream_count;
        public double        d_SaStream_overhead;
        public double        d_SaStream_transfer_rate;
        public long          l_SaStream_operator_subtype;
        public string        c_SaStream_i_crid;
        public long          l_SaStream_userfield;
        public long          l_SaStream_Quest_Cost;
        public s_SaStreamRec p_SaStream_i_temp;
        public long		     l_SaStream_d_qblockno;
        public long          l_SaStream_d_planno;

        public s_SaStreamRec()
        {
        }
    }

    /// <summary>
    /// Brackets a chain of s_SaStreamRec with streamhead and streamtail, so appending can start at
    /// the tail instead of walking from the head. When a record is added or removed at either end,
    /// the matching field here has to change too, or later walks will start or stop at the wrong
    /// record.
    /// </summary>
    public sealed class s_SaStreamV
    {
        public s_SaStreamV   p_SaStreamV_back;
        public s_SaStreamV   p_SaStreamV_next;
        public s_SaStreamRec p_SaStreamV_streamhead;
        public s_SaStreamRec p_SaStreamV_streamtail;
        /// <summary>
        /// Kept apart from each stream record's l_SaStream_d_qblockno, and nothing here copies one
        /// value into the other.
        /// </summary>
        public long          l_SaStreamV_qblockno;
        public long          l_SaStreamV_used;
        public long          l_SaStreamV_special;

        public s_SaStreamV()
        {
        }
    }

    /// <summary>
    /// Reached from s_SaTable.p_SaTable_TabConstRecs and holds no reference back to that table. It
    /// leads on to s_SaKeyColUse, s_SaTabRefs and s_SaIndex records, and each of these can continue
    /// through its own next field.
    /// </summary>
    public sealed class s_SaTabConst
    {
        public s_SaTabConst   p_SaTabConst_back;
        public s_SaTabConst   p_SaTabConst_next;
        public s_SaKeyColUse  p_SaTabConst_KeyColUseRecs;
        public s_SaTabRefs    p_SaTabConst_TabRefsRecs;
        public s_SaIndex      p_SaTabConst_d_indexrecs;
        public long           l_SaTabConst_len;
        public string         c_SaTabConst_ConstName;
        public string         c_SaTabConst_u_Definer;
        public string         c_SaTabConst_Type;
        public string         c_SaTabConst_d_SubType;

        public s_SaTabConst()
        {
        }
    }

    /// <summary>
    /// The centre of the graph: from one s_SaTable a reader reaches its s_SaIndex, s_SaCols,
    /// s_SaTabConst, s_SaTrigger and table-space records. A table has just one back and next pair,
    /// so it can sit directly in only one chain. p_SaTable_DepTable therefore holds s_SaTableV
    /// wrappers, so a table can be listed by another table without disturbing its own chain.
    /// </summary>
    public sealed class s_SaTable
    {
        	public s_SaTable    p_SaTable_back;
		public s_SaTable    p_SaTable_next;
		public s_SaIndex    p_SaTable_IndexRecs;
		public s_SaCols     p_SaTable_ColsRecs;
		public s_SaTabConst p_SaTable_TabConstRecs;
		public s_SaTrigger  p_SaTable_TriggerRecs;
		public s_SaTableV   p_SaTable_DepTable;
		/// <summary>
		/// Three of these references share the s_SaTableSpaceUdb type and one uses
		/// s_SaTableSpaceDb2, so only p_SaTable_d_TBSpaceRec leads on to s_SaTSPartDb2 records.
		/// </summary>
		public s_SaTableSpaceUdb p_SaTable_u_TBSpaceRec;
		public s_SaTableSpaceUdb p_SaTable_u_IXSpaceRec;
		public s_SaTableSpaceUdb p_SaTable_u_LSpaceRec;
		public s_SaTableSpaceDb2 p_SaTable_d_TBSpaceRec;
		public long         p_SaTable_pParser;
		public long         p_SaTable_pParseOut;
		public long         p_SaTable_pParseStmt;
		public long         l_SaTable_len;
		public string       c_SaTable_Schema;
		public string       c_SaTable_Name;
		public string       c_SaTable_Type;
		public string       c_SaTable_Status;
		public string       c_SaTable_i_internal_status;
		public long         l_SaTable_i_usecount;
		/// <summary>
		/// The double l_SaTable_d_CardF is a separate field, and nothing here keeps it equal to
		/// this long.
		/// </summary>
		public long         i64_SaTable_Card;
		public long         l_SaTable_NPages;
		public long         l_SaTable_u_FPages;
		public long         l_SaTable_u_OverFlow;
		public long         l_SaTable_u_PCTFree;
		public long         l_SaTable_Parents;
		public long         l_SaTable_Children;
		public long         l_SaTable_u_SelfRef;
		public long         l_SaTable_KeyUnique;
		public long         l_SaTable_KeyCols;
		public long         l_SaTable_ColCount;
		public long         l_SaTable_CheckCount;
		public string       c_SaTable_u_TBSpace;
		public string       c_SaTable_u_IXSpace;
		public string       c_SaTable_u_LSpace;
		public string       c_SaTable_u_Append_Mode;
		public string       c_SaTable_u_Part_Mode;
		public string       c_SaTable_u_LockSize;
		public string       c_SaTable_u_Volatile;
		public string       c_SaTable_StatsTime;
		public string       c_SaTable_correlation;
		public string       c_SaTable_viewcheck;
		public string       c_SaTable_u_readonly;
		public string       c_SaTable_u_valid;
		public string       c_SaTable_u_qualifier;
		public string       c_SaTable_Base_Schema;
		public string       c_SaTable_Base_Name;
		public string       c_SaTable_u_F1;
		public string       c_SaTable_u_F2;
		public string       c_SaTable_u_F3;

                /* additional fields for zOS */
		public string       c_SaTable_i_DB_type;
		public long         l_SaTable_d_DBID;
		public long         l_SaTable_d_OBID;
		public string       c_SaTable_d_DBName;
		public string       c_SaTable_d_TSName;
		public long         l_SaTable_d_reclength;
		public string       c_SaTable_d_EDPROC;
		public string       c_SaTable_d_VALPROC;
		public long         l_SaTable_d_PCTRowComp;
		public string       c_SaTable_d_Audit;
    		public string       c_SaTable_d_Location;
		public double       l_SaTable_d_CardF;
		public string       c_SaTable_d_encoding_scheme;
        public s_SaTable()
        {
        }
    }

    /// <summary>
    /// Reached from s_SaTable.p_SaTable_d_TBSpaceRec, and it leads to s_SaTSPartDb2 records through
    /// p_SaTableSpace_part. It uses the same back and next field names as s_SaTableSpaceUdb, but
    /// the two classes are unrelated types, so a chain of one cannot hold the other.
    /// </summary>
    public sealed class s_SaTableSpaceDb2
    {
        public s_SaTableSpaceDb2 p_SaTableSpace_back;
        public s_SaTableSpaceDb2 p_SaTableSpace_next;
        public s_SaTSPartDb2     p_SaTableSpace_part;
        public long              l_SaTableSpace_i_len;
        public long              l_SaTableSpace_DBID;
        public long              l_SaTableSpace_OBID;
        public long              l_SaTableSpace_PSID;
        public long              l_SaTableSpace_Partitions;
        public long              l_SaTableSpace_PGSize;
        public long              l_SaTableSpace_NTables;
        public long              l_SaTableSpace_NActive;
        public long              l_SaTableSpace_Space;
        public long              l_SaTableSpace_SegSize;
        public long              l_SaTableSpace_LockMax;
        public long              l_SaTableSpace_MaxRows;
        public long              l_SaTableSpace_DSSize;
        /// <summary>
        /// A double kept beside the long l_SaTableSpace_NActive, and neither is set from the other
        /// here.
        /// </summary>
        public double            d_SaTableSpace_NActiveF;
        public char              c_SaTableSpace_TSName;
        public char              c_SaTableSpace_DBName;
        public char              c_SaTableSpace_BPool;
        public char              c_SaTableSpace_LockRule;
        public char              c_SaTableSpace_Status;
        public char              c_SaTableSpace_CloseRule;
        public char              c_SaTableSpace_StatsTime;
        public char              c_SaTableSpace_Type;
        public char              c_SaTableSpace_EncodingScheme;
        public char              c_SaTableSpace_LockPart;
        public char              c_SaTableSpace_Log;

        public s_SaTableSpaceDb2()
        {
        }
    }

    /// <summary>
    /// Unlike s_SaTableSpaceDb2, it has no link to partition records. s_SaTable refers to it
    /// through three separate fields, so one instance can be shared by several of them, and it
    /// cannot find the tables that use it.
    /// </summary>
    public sealed class s_SaTableSpaceUdb
    {
        public s_SaTableSpaceUdb p_SaTableSpace_back;
        public s_SaTableSpaceUdb p_SaTableSpace_next;
        public string            c_SaTableSpace_TSName;
        public string            c_SaTableSpace_NGName;
        public long              l_SaTableSpace_ExtentSize;
        public long              l_SaTableSpace_PreFetchSize;
        public string            c_SaTableSpace_Type;
        public string            c_SaTableSpace_DataType;
        public long              l_SaTableSpace_PageSize;
        public long              l_SaTableSpace_BufferPoolID;
        public double            d_SaTableSpace_OverHead;
        public double            d_SaTableSpace_TransferRate;
        public string            c_SaTableSpace_DropRecovery;
        public long              l_SaTableSpace_len;

        public s_SaTableSpaceUdb()
        {
        }
    }

    /// <summary>
    /// A node with a single reference: its back and next form the chain, while p_SaTableV_TableRec
    /// points at a table whose own back and next stay untouched. The same s_SaTable can therefore
    /// appear in many such chains, and unlinking a wrapper removes only that listing, not the
    /// table.
    /// </summary>
    public sealed class s_SaTableV
    {
        public s_SaTableV p_SaTableV_back;
        public s_SaTableV p_SaTableV_next;
        public s_SaTable  p_SaTableV_TableRec;

        public s_SaTableV()
        {
        }
    }

    /// <summary>
    /// Names a table by the strings c_SaTabRefs_RefTabSchema and c_SaTabRefs_RefTabName instead of
    /// holding an s_SaTable reference. Finding that table's record means looking it up by those
    /// strings, and a lookup with no match leaves the link unresolved without anything here
    /// failing.
    /// </summary>
    public sealed class s_SaTabRefs
    {
        public s_SaTabRefs p_SaTabRefs_back;
        public s_SaTabRefs p_SaTabRefs_next;
        public string      c_SaTabRefs_RefKeyName;
        public string      c_SaTabRefs_RefTabSchema;
        public string      c_SaTabRefs_RefTabName;
        public string      c_SaTabRefs_DeleteRule;
        public string      c_SaTabRefs_u_UpdateRule;
        public long        l_SaTabRefs_len;
        public long        l_SaTabRefs_ColCount;
        public string      c_SaTabRefs_d_IXCreator;
        public string      c_SaTabRefs_d_IXName;

        public s_SaTabRefs()
        {
        }
    }

    /// <summary>
    /// Reached from s_SaTable.p_SaTable_TriggerRecs and holds no reference back to its table, so
    /// code that starts from a trigger cannot find the table unless it keeps the table alongside.
    /// </summary>
    public sealed class s_SaTrigger
    {
        public s_SaTrigger p_SaTrigger_back;
        public s_SaTrigger p_SaTrigger_next;
        public string      c_SaTrigger_Schema;
        public string      c_SaTrigger_Name;
        public string      c_SaTrigger_u_Definer;
        public string      c_SaTrigger_Time;
        public string      c_SaTrigger_Event;
        public string      c_SaTrigger_Granularity;
        public string      c_SaTrigger_u_Valid;
        public string      c_SaTrigger_CreateTime;
        public string      c_SaTrigger_u_Qualifier;
        public string      c_SaTrigger_u_Func_Path;
        public long        l_SaTrigger_i_len;

        public s_SaTrigger()
        {
        }
    }

    /// <summary>
    /// Reached from s_SaTableSpaceDb2.p_SaTableSpace_part and chained through its own back and
    /// next. It names an index only by the strings c_SaTSPartDb2_IXName and
    /// c_SaTSPartDb2_IXCreator, not by an s_SaIndex reference.
    /// </summary>
    public sealed class s_SaTSPartDb2
    {
        public s_SaTSPartDb2 p_SaTSPartDb2_back;
        public s_SaTSPartDb2 p_SaTSPartDb2_next;
        public string        c_SaTSPartDb2_IXName;
        public string        c_SaTSPartDb2_IXCreator;
        public string        c_SaTSPartDb2_StorType;
        public string        c_SaTSPartDb2_StorName;
        public string        c_SaTSPartDb2_VCatName;
        public string        c_SaTSPartDb2_CheckFlag;
        public long          l_SaTSPartDb2_PQTY;
        public long          l_SaTSPartDb2_SQTY;
        public string        c_SaTSPartDb2_Compress;
        /// <summary>
        /// This long and d_SaTSPartDb2_CardF are independent fields, as are the matching pair in
        /// s_SaIdxPart.
        /// </summary>
        public long          l_SaTSPartDb2_Card;
        public double        d_SaTSPartDb2_CardF;
        public long          l_SaTSPartDb2_FARINDREF;
        public long          l_SaTSPartDb2_NEARINDREF;
        public long          l_SaTSPartDb2_PercActive;
        public long          l_SaTSPartDb2_PercDrop;
        public string        c_SaTSPartDb2_StatsTime;
        public long          l_SaTSPartDb2_FreePage;
        public long          l_SaTSPartDb2_PCTFree;
        public long          l_SaTSPartDb2_Space;
        public long          l_SaTSPartDb2_PageSave;
        public long          l_SaTSPartDb2_EPOCH;
        public string        c_SaTSPartDb2_GBPCache;
        public string        c_SaTSPartDb2_TrackMod;
        public long          l_SaTSPartDb2_SECQTYI;
        public long          l_SaTSPartDb2_i_len;
        public long          l_SaTSPartDb2_Partition;

        /// <summary>
        /// Sets nothing, so l_SaTSPartDb2_Partition is 0 and the strings are null until assigned.
        /// </summary>
        public s_SaTSPartDb2()
        {
        }
    }
}
