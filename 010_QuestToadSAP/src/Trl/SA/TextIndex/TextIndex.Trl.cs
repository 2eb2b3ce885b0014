/*
 * Presents text indexes as browsable nodes. TextIndexListTrl runs SqlListIndexes and turns each
 * result row into a TextIndexTrl, which carries a TextIndexData with the table name, table owner
 * and collation. Each TextIndexTrl adds column, vocabulary and object-search tabs. It builds its
 * CREATE statement by finding its own row again in a fresh index list, and it also produces drop
 * SQL and dependency nodes. The static Init methods register the SQL text for each server type and
 * version, so they must run before any of these Sql objects are executed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Tab;
using Quest.FastData;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Dependency;
using Quest.Toad.SAP.Trl.SA.Tabs;

namespace Quest.Toad.SAP.Trl.SA.TextIndex
{
    /// <summary>
    /// Per-index details taken from one list row. A TextIndexTrl and its clones share the same
    /// instance by reference.
    /// </summary>
    public sealed class TextIndexData
    {
        public string TableName { get; set; }
        public string TableOwner { get; set; }
        public string Collation { get; set; }
    }


    /// <summary>
    /// Top-level list of the text indexes in one database. Each query row becomes one TextIndexTrl.
    /// </summary>
    public sealed class TextIndexListTrl : BaseSybaseSqlTrl,
        ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ISupportScheduleJob
    {
        /// <summary>
        /// Database name that is passed on to every TextIndexTrl this list creates.
        /// </summary>
        readonly string _database;

        public TextIndexListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(TextIndexListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = SqlListIndexes;
        }

        public static readonly Sql SqlListIndexes = new Sql(typeof(TextIndexListTrl), nameof(SqlListIndexes),
                                                              "List indexes");

        protected override ITrl CreateTrl(FastRow row)
        {
            // Each field defaults to an empty string, so a null cell yields an empty value rather
            // than null.
            var iname = string.Empty;
            var tname = string.Empty;
            var ownername = string.Empty;
            var tableowner = string.Empty;
            var collation = string.Empty;

            if (row["index_name"] != null) iname = row["index_name"].ToString();
            if (row["table_name"] != null) tname = row["table_name"].ToString();
            // Both owner values come from the same user_name column, which is the creator of the
            // indexed table. The index owner and the table owner handed to TextIndexTrl are
            // therefore always equal.
            if (row["user_name"] != null) ownername = row["user_name"].ToString();
            if (row["user_name"] != null) tableowner = row["user_name"].ToString();
            if (row["collation"] != null) collation = row["collation"].ToString();

            TextIndexData tid = new TextIndexData { TableName = tname, TableOwner = tableowner, Collation = collation };
            return new TextIndexTrl(_database, iname, ownername, tname, tid, Connection);
        }

        public static void Init()
        {
            var sb = new StringBuilder();

            // Returns one row per text index, because the GROUP BY covers every non-aggregated
            // column. LIST joins the indexed column names with ', ' in column_id order, e.g.
            // "title, body". The SYSTEXTIDX join is limited to rows with sequence 1. The LEFT
            // OUTER JOIN on SYSREMARK keeps indexes that have no remark. GetTrlSource reads
            // columns, dbspace_name, text_config_name, text_config_owner, refresh_type and
            // refresh_interval from this result by name.
            sb.AppendLine(
                @"SELECT 
      I.index_name,T.table_name,U.user_name,LIST( C.column_name, ', ' ORDER BY C.column_id ) AS 'columns',  
      D.dbspace_name,S.text_config_name,FU.user_name as text_config_owner, 
      I.index_id, I.table_id, T.creator, I.object_id, 
      I.file_id, S.text_config_id,  
      E.refresh_type, E.refresh_interval, S.last_refresh, S.doc_count, S.doc_length, 
      S.pending_length, S.deleted_length, R.remarks, F.collation  
      FROM SYS.SYSIDX I JOIN SYS.SYSTEXTIDX E ON E.index_id = I.object_id AND E.sequence = 1  
      JOIN SYS.SYSTEXTCONFIG F ON F.object_id = E.text_config  
      JOIN SYS.SYSUSER FU ON FU.user_id = F.creator  
      JOIN dbo.sa_text_index_stats() S ON S.table_id = I.table_id AND S.index_id = I.index_id  
      JOIN SYS.SYSTAB T ON T.table_id = I.table_id JOIN SYS.SYSUSER U ON U.user_id = T.creator  
      JOIN SYS.SYSIDXCOL X ON X.table_id = I.table_id AND X.index_id = I.index_id  
      JOIN SYS.SYSTABCOL C ON C.table_id = X.table_id AND C.column_id = X.column_id  
      JOIN SYS.SYSFILE D ON D.file_id = I.file_id  
      LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = I.object_id 
      GROUP BY I.index_id, I.table_id, T.creator, I.object_id, I.index_name, T.table_name,  
      U.user_name, I.file_id, D.dbspace_name, S.text_config_id, S.text_config_name,  
      FU.user_name, E.refresh_type, E.refresh_interval, S.last_refresh, S.doc_count,  
      S.doc_length, S.pending_length, S.deleted_length, R.remarks, F.collation  
      ORDER BY I.index_name, T.table_name, U.user_name");

            // The same text is registered for IQ from 15.0.0 and for SQL Anywhere from 9.0.0.
            SqlListIndexes.Add(sb.ToString(), "IQ", "15.0.0");
            SqlListIndexes.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
        }

        #region ITrlImages
        ///<summary>
        /// Index into XtraTabControl that holds large images
        ///</summary>
        public int ImageIndex
        {
            // TextIndexTrl.ImageIndex returns the same image slot.
            get { return 130; }
        }

        ///<summary>
        /// Index into XtraTabControl that holds small images (for when in state selected)
        ///</summary>
        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        ///<summary>
        /// Index into XtraTabControl that holds state images
        ///</summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlType
        ///<summary>
        /// Description of type
        ///</summary>
        public override string Description
        {
            get { return Global.GetString("List of Text Indexes"); }
        }

        ///<summary>
        /// Name of the type , Tables for example 
        ///</summary>
        public override string Name
        {
            get { return Global.GetString("Text Indexes") ; }
        }

        ///<summary>
        /// Some types might not live indise schema folder
        ///</summary>
        public bool InSchema { get { return true; } }

        ///<summary>
        /// Description of type of the parent of this type if exists (Tables if for Columns). If there is no such parent
        /// MUST return NULL
        ///</summary>
        public string ParentDescription
        {
            get { return null; }
        }

        /// <summary>
        ///  If is used must return name of the folder where will be subfolders created
        /// </summary>
        public string SubFolder
        {
            get { return null; }
        }
        #endregion

        #region BaseSqlTrl
        protected override object EncapsulateData(object data)
        {
            // Fetched list data is wrapped in a DBObjectLiveCache tied to this node.
            return new DBObjectLiveCache(this, data);
        }
        #endregion

        #region ITrlExtraColumnsAvailable Members

        ///<summary>
        /// List of columns witch might, but do not have to be provided as extra values to ITrlList
        ///</summary>
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on each access. Keys "1" to "6" match the zero-based
                // positions of table_name, user_name, columns, dbspace_name, text_config_name and
                // text_config_owner in SqlListIndexes, where index_name is position 0.
                return new System.Collections.Generic.List<TrlExtraColumn>
                               {
                                   new SimpleExtraColumn(Global.GetString("Table Name"), "1", true),
                                   new SimpleExtraColumn(Global.GetString("Owner"), "2", true),
                                   new SimpleExtraColumn(Global.GetString("Columns"), "3", false),
                                   new SimpleExtraColumn(Global.GetString("DBSpace Name"), "4", false),
                                   new SimpleExtraColumn(Global.GetString("Text Config Object"), "5", false),
                                   new SimpleExtraColumn(Global.GetString("Text Config Owner"), "6", false),
                               };
            }
        }

        #endregion

        public bool IsSupportScheduleJob()
        {
            return true;
        }

    }
    #region TextIndex
    /// <summary>
    /// A single text index node, identified by index name, owner and table. Its TextIndexData
    /// supplies the table name and owner used for DDL and drop SQL.
    /// </summary>
    public sealed class TextIndexTrl : BaseDatabaseObjectWithSourceTrl, ICloneable, ITrlDrop, ISupportScheduleJob, ITrlDependencies
    {
        private readonly TextIndexData textIndexData;

        public TextIndexData TextIndexData
        {
            get { return textIndexData; }
        }

        public TextIndexTrl(string database, string indexName, string owner, string tableName, object data, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(TextIndexTrl), database, indexName, owner, tableName, null, data, conn), conn)
        {
            // data must be a TextIndexData, or this cast throws InvalidCastException. A null
            // leaves the field null, and GetTrlSource and GetDropSql both read it later.
            textIndexData = (TextIndexData)data;
        }


        #region ITrl
        public override string Description
        {
            get { return Global.GetString("TextIndex - ") + Parser.DatabaseObject; }
        }
        #endregion

        public static readonly Sql SqlListTextIndexColumns = new Sql(typeof(TextIndexTrl), nameof(SqlListTextIndexColumns),
                                                         "Listing columns with the specific TextIndex");

        public static readonly Sql SqlListTextIndexVocabulary = new Sql(typeof(TextIndexTrl), nameof(SqlListTextIndexVocabulary),
                                                         "Listing vocabulary with the specific TextIndex");

        /// <summary>
        /// NCHAR-collation variant of the vocabulary query, which calls sa_text_index_vocab_nchar
        /// instead.
        /// </summary>
        public static readonly Sql SqlListTextIndexVocabularyNchar = new Sql(typeof(TextIndexTrl), nameof(SqlListTextIndexVocabularyNchar),
                                                 "Listing vocabulary with the specific TextIndex Nchar collation");
        public static readonly Sql SqlIndexInfo = new Sql(typeof(TextIndexTrl), nameof(SqlIndexInfo),
                                       "Retrieving detail information of index");
        public override TrlCollection GetTrls()
        {
            // Each Insert at position 0 pushes the earlier ones down. The final order is object
            // search, vocabulary, columns, then the base tabs.
            var tabs = base.GetTrls();
            tabs.Insert(0, TextIndexTab.CreateColumnTrl(this, Connection));
            tabs.Insert(0, TextIndexTab.CreateVocabularyTrl(this, Connection));
            tabs.Insert(0, TextIndexTab.CreateObjectSearchTrl(this, Connection));
            return tabs;
        }

        public static void Init()
        {


            var sb = new StringBuilder();

            // Lists the index's columns in index order (X.sequence), with type, nullability,
            // uniqueness and the index remark. Placeholders bind in this order: index name, table
            // name, owner.
            sb.AppendLine("SELECT  ");
            // When the column has no user type, the domain name is used as the type name.
            sb.AppendLine("X.column_id, C.column_name ,case when userType.type_name is null then sysDomain.domain_name else userType.type_name end as type_name ");
            sb.AppendLine(",case C.nulls when 'N' then 'No' else 'Yes' end as allow_null ");
            // Values other than 4 or 2 give NULL, because this CASE has no ELSE.
            sb.AppendLine(",case I.[unique]  when 4 then 'No' when 2 then 'Yes' end as [unique] ");
            sb.AppendLine(",remark.remarks as [comment] ");
            sb.AppendLine("FROM SYS.SYSIDXCOL X  ");
            sb.AppendLine("JOIN SYS.SYSTABCOL C ON C.table_id = X.table_id AND C.column_id = X.column_id  ");
            sb.AppendLine("JOIN SYS.SYSIDX I ON I.table_id = X.table_id AND I.index_id = X.index_id AND I.index_category = 4  ");
            sb.AppendLine("JOIN SYS.SYSTAB T ON T.table_id = I.table_id  ");
            sb.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sb.AppendLine("left join SYS.SYSUSERTYPE userType on userType.type_id = C.user_type ");
            sb.AppendLine("left join SYS.SYSDOMAIN sysDomain on C.domain_id = sysDomain.domain_id ");
            sb.AppendLine("left join SYS.SYSREMARK remark on remark.object_id = I.object_id ");
            sb.AppendLine("WHERE I.index_name = {{StringQuote(?)}}/*Name of TextIndex*/ AND T.table_name = {{StringQuote(?)}}/*Name of table*/  AND U.user_name = {{StringQuote(?)}}/*Owner of TextIndex*/ ");
            sb.AppendLine("ORDER BY X.sequence; ");

            SqlListTextIndexColumns.Add(sb.ToString(), "IQ", "15.0.0");
            SqlListTextIndexColumns.Add(sb.ToString(), "SQLAnywhere", "9.0.0");


            var vocabularySql = new StringBuilder();
            // Sorts terms by frequency, highest first, and breaks ties alphabetically. It uses the
            // same three placeholders, in the same order, as the column query.
            vocabularySql.AppendLine("SELECT term, freq FROM dbo.sa_text_index_vocab( {{StringQuote(?)}}/*Name of TextIndex*/, {{StringQuote(?)}}/*Name of table*/, {{StringQuote(?)}}/*Owner of TextIndex*/ ) ORDER BY 2 DESC, 1 ASC;");

            SqlListTextIndexVocabulary.Add(vocabularySql.ToString(), "IQ", "15.0.0");
            SqlListTextIndexVocabulary.Add(vocabularySql.ToString(), "SQLAnywhere", "9.0.0");

            var vocabularyNcharSql = new StringBuilder();
            vocabularyNcharSql.AppendLine("SELECT term, freq FROM dbo.sa_text_index_vocab_nchar( {{StringQuote(?)}}/*Name of TextIndex*/, {{StringQuote(?)}}/*Name of table*/, {{StringQuote(?)}}/*Owner of TextIndex*/ ) ORDER BY 2 DESC, 1 ASC;");


            // Registered for IQ from 12.7.0, while the plain vocabulary query starts at IQ 15.0.0.
            SqlListTextIndexVocabularyNchar.Add(vocabularyNcharSql.ToString(), "IQ", "12.7.0");
            SqlListTextIndexVocabularyNchar.Add(vocabularyNcharSql.ToString(), "SQLAnywhere", "9.0.0");


            // A fresh builder is assigned to sb for the index info query.
            sb = new StringBuilder();
            sb.AppendLine("SELECT  ");
            sb.AppendLine("I.index_id,I.index_name,T.table_name,U.user_name,case I.[unique]  when 4 then 'No' when 2 then 'Yes' end as [unique] ");
            sb.AppendLine("FROM SYS.SYSIDX I  ");
            sb.AppendLine("JOIN SYS.SYSTAB T ON T.table_id = I.table_id AND I.index_category = 4  ");
            sb.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sb.AppendLine("WHERE I.index_name = {{StringQuote(?)}}/*Name of TextIndex*/ AND T.table_name = {{StringQuote(?)}}/*Name of table*/  AND U.user_name = {{StringQuote(?)}}/*Owner of TextIndex*/ ");
            sb.AppendLine("ORDER BY I.index_id; ");
            // Registered only for IQ; no SQL Anywhere text is added for this query.
            SqlIndexInfo.Add(sb.ToString(), "IQ", "15.0.0");
        }

        public override int ImageIndex
        {
            // Uses the same image slot as TextIndexListTrl.
            get { return 130; }
        }

        #region ICloneable Members

        public object Clone()
        {
            // The copy receives the same TextIndexData reference rather than a copy. Its owner and
            // table name come from parser extras 0 and 2.
            return new TextIndexTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), Parser.Extra[2].ToString()
                       , TextIndexData, Connection);
        }

        #endregion

        protected override string GetTrlSource()
        {
            // The CREATE statement needs the columns, DB space, text configuration and refresh
            // settings, which only the list query returns. So the full index list is read through
            // a new TextIndexListTrl and scanned for this index's row.
            var txL = new TextIndexListTrl(Parser.DatabaseObject, Connection);
            var data = ((FastTable)txL.Data);
            FastRow txIndex = null;
            foreach (FastRow row in data.Rows)
            {
                var index_name = row["index_name"].ToString();
                var user_name = row["user_name"].ToString();
                var table_name = row["table_name"].ToString();
                // A row matches on index name plus the table owner and table name stored in
                // TextIndexData. The first match wins.
                if (index_name.Equals(Name) && user_name.Equals(TextIndexData.TableOwner) && table_name.Equals(TextIndexData.TableName))
                {
                    txIndex = row;
                    break;
                }
            }
            var bb = new SASqlBuilder(Connection) { Batch = true };
            // txIndex must have been found above, since it is read here without a null check.
            // Splitting the LIST output on ',' keeps the space after each comma, so "title, body"
            // gives "title" and " body".
            var cols = txIndex["columns"].ToString().Split(new[] { ',' });
            var index_name1 = Name;
            var table_name1 = txIndex["table_name"].ToString();
            var user_name1 = txIndex["user_name"].ToString();
            var dbspace = txIndex["dbspace_name"].ToString();
            var cols1 = cols;
            var config_name = txIndex["text_config_name"].ToString();
            var config_owner = txIndex["text_config_owner"].ToString();
            var refreshType = txIndex["refresh_type"].ToString();
            // No expression is passed, so it stays empty.
            var expression = string.Empty;
            int interval = 0;
            // A non-numeric or empty interval leaves interval at 0.
            int.TryParse(txIndex["refresh_interval"].ToString(), out interval);
            bb.CreateIQOrSATextIndex(index_name1, table_name1, user_name1, cols1, dbspace, config_name, config_owner, refreshType, interval, expression);

            return bb.ToString();
        }
        #region ITrlDrop
        public string GetDropSql(object options)
        {
            // Builds with Global.CurrentConnection rather than this node's Connection. The
            // statement identifies the index by name, table name and table owner.
            var sb = new SASqlBuilder(Global.CurrentConnection) { Batch = true };
            sb.DropTextIndex(Name, TextIndexData.TableName, TextIndexData.TableOwner);
            return sb.ToString();
        }
        public ITrl[] GetDropExtraTrls(object options)
        {
            // No other objects are returned to be dropped along with the index.
            return null;
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }

        #endregion

        #region Dependencies

        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                // Each access builds a new dependency node, so every GetDependUses call works on a
                // fresh one.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.TextIndex
                                , DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                // Also rebuilt on every access; GetDependUsedBy delegates to it.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.TextIndex
                                , DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }
        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        #endregion
    }
    #endregion TextIndex
}
