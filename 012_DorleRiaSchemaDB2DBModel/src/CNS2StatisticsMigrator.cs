/*
 * Reads DB2 catalog statistics for selected tables, indexes, routines and their columns from one
 * server and turns them into SQL that writes the same values into another catalog.
 * GatherStatistics groups the requested object IDs by type and by parent, builds one filtered
 * catalog query per statistics kind, and stores one Stats object per row in m_dictStatistics.
 * Column and LOB rows are hung under their table's Stats instead of being stored at the top level.
 * Each nested Stats subclass pairs a catalog query with the code that parses its rows and the code
 * that scripts them back, split by platform (UDB or z/OS) and by server major version.
 * ScriptStatistics must run after GatherStatistics; it walks m_dictStatistics and lets each Stats
 * write its statements through StatsScriptBuilder, which can remap schemas and chooses the
 * statement terminator.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using SqlStrings = DorleRia.Schema.DB2.DBModel.Properties.Resources;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Gathers statistics and generates scripts to copy it
    /// </summary>
    [Serializable]
    public class CNS2StatisticsMigrator
    {
        /// <summary>
        /// Collects the IDs whose filter entry has MigrateStatistics set and gathers their
        /// statistics from one of the two servers. The root manager is stored first so that
        /// FixPossibleIssues can later resolve an index to its table.
        /// </summary>
        public void GatherStatistics(CNS2RootManager oRootManager, bool bDirection)
        {
            m_RootManager = oRootManager;
            // The filter component's preview lists the candidate nodes; only those flagged for
            // statistics migration are kept.
            IList<INodeMigrationInfo> listIDs = oRootManager.FilterComponent.GetIDsListPreview();
            IList<NodeId> ilistIDs = new List<NodeId>();
            // Each element of the preview list is cast to FilterNodeInfo, so any other
            // INodeMigrationInfo implementation in the list throws InvalidCastException.
            foreach( FilterNodeInfo oFNI in listIDs )
            {
                if( oFNI.MigrateStatistics )
                {
                    ilistIDs.Add( oFNI.KeyObject );
                }
            }
            // True reads from ServerSecond, false from ServerFirst.
            ICNSConnection iConnection = bDirection ? oRootManager.ServerSecond.Connection : oRootManager.ServerFirst.Connection;
            GatherStatistics( iConnection, ilistIDs );
        }

        /// <summary>
        /// Does the work for both overloads: it validates input, rebuilds m_dictStatistics from
        /// scratch, queries the catalog per type and then per child type, and finishes with
        /// FixPossibleIssues. A null argument throws ArgumentNullException with no parameter name.
        /// An empty ID list leaves an empty dictionary, from which ScriptStatistics produces no
        /// statements.
        /// </summary>
        public void GatherStatistics( ICNSConnection iConnection, IList<NodeId> ilistIDs )
        {
            if( iConnection == null || ilistIDs == null )
                throw new ArgumentNullException();

            // The connection must be a CNS2Connection. Its server type drives CreateStats,
            // GetChildrenTypes and the z/OS pre-seeding below.
            m_indDB = ((CNS2Connection)iConnection).DB2ServerType;
            // Replacing the dictionary discards statistics from any earlier call, so the object
            // holds only the latest gathering.
            m_dictStatistics = new Dictionary<NodeId, List<Stats>>( ilistIDs.Count );

            // Two-level grouping: object type, then parent ID, then the list of IDs under that
            // parent. ExtractListOfType later turns each parent bucket into one owner comparison
            // combined with a name IN list.
            Dictionary<SQLObject, Dictionary<NodeId, List<NodeId>>> hashIDsByType = new Dictionary<SQLObject, Dictionary<NodeId, List<NodeId>>>();
            foreach( NodeId iID in ilistIDs )
            {
                SQLObject indLevel = iID.Type;

                Dictionary<NodeId, List<NodeId>> hashIDsBySchema;
                if( hashIDsByType.ContainsKey( indLevel ) )
                {
                    hashIDsBySchema = hashIDsByType[indLevel];
                }
                else
                {
                    // A type bucket is created for every ID, even for types the switch below
                    // ignores. Those buckets stay empty, and ExtractListOfType returns at once for
                    // them.
                    hashIDsBySchema = new Dictionary<NodeId, List<NodeId>>();
                    hashIDsByType.Add( indLevel, hashIDsBySchema );
                }

                List<NodeId> ilistIDsBySchema;
                // Only tables, indexes, functions and procedures are grouped; every other type
                // contributes no names to any query.
                switch( indLevel )
                {
                case SQLObject.Table:
                case SQLObject.Index:
                case SQLObject.UserDefinedFunction:
                case SQLObject.StoredProcedure:
                {
                    // Example: tables S.A and S.B and index S.I, when their Parent is the schema
                    // node S, produce Table -> {S: [A, B]} and Index -> {S: [I]}.
                    if( hashIDsBySchema.ContainsKey( iID.Parent ) )
                    {
                        ilistIDsBySchema = hashIDsBySchema[iID.Parent];
                    }
                    else
                    {
                        ilistIDsBySchema = new List<NodeId>();
                        hashIDsBySchema.Add( iID.Parent, ilistIDsBySchema );
                    }

                    ilistIDsBySchema.Add( iID );

                    // On z/OS, each table and index gets its Stats objects registered before any
                    // query runs, holding only the ID. Rows read later are merged into these
                    // objects by type in ExtractListOfType, so several partition rows collect in
                    // one instance.
                    if( m_indDB == DBInd.ZOS )
                    {
                        if( iID.Type == SQLObject.Table || iID.Type == SQLObject.Index )
                        {
                            List<Stats> list = CreateStats( iID.Type );

                            if( list != null )
                            {
                                foreach( Stats stats in list )
                                {
                                    stats.ServerVersion = iConnection.ServerVersion;
                                    // Passing a null record only sets the ID. The z/OS table and
                                    // index SetStats methods check for null and skip parsing.
                                    stats.SetStats( iID, null );
                                }
                            }
                            // Dictionary.Add throws ArgumentException if the same table or index
                            // ID appears twice in the input list on z/OS.
                            m_dictStatistics.Add( iID, list );
                        }
                    }
                    break;
                }
                }
            }

            // Within each type bucket, parents are extracted before their child types, because
            // child rows attach to a parent Stats that must already be in m_dictStatistics; a
            // child row whose parent is absent is dropped. The child queries reuse the parent
            // grouping, so column filters name the selected tables.
            foreach( KeyValuePair<SQLObject, Dictionary<NodeId, List<NodeId>>> kvp in hashIDsByType )
            {
                ExtractListOfType( kvp.Key, kvp.Value, iConnection );
                // Only Table has child types. GetChildrenTypes returns null for all other types
                // and is called twice here with the same result.
                if( GetChildrenTypes( kvp.Key ) != null )
                {
                    foreach( SQLObject indChildType in GetChildrenTypes( kvp.Key ) )
                    {
                        ExtractListOfType( indChildType, kvp.Value, iConnection );
                    }
                }
            }
            // Runs on every gathering, but has an effect only when a root manager was stored by
            // the other overload.
            FixPossibleIssues();
        }

        /// <summary>
        /// Copies each table's UDB row count onto the IndCard of its indexes' UDB statistics. Does
        /// nothing when m_RootManager is null. That is the case when only the connection overload
        /// has been called, or after deserialization, since that field is NonSerialized.
        /// </summary>
        public void FixPossibleIssues()
        {
            if( m_RootManager == null )
                return;
            foreach( KeyValuePair<NodeId, List<Stats>> kvp in m_dictStatistics )
            {
                // Example: index S.I on table S.T, where the table has TableStats_UDB Card 1500,
                // leaves every IndexStats_UDB under S.I with IndCard 1500. IndCard is scripted
                // only for V9 servers.
                if( kvp.Key.Type == SQLObject.Index )
                {
                    FixIndexStats( kvp.Key, TableCard( TableForIndex( kvp.Key ) ) );
                }
            }
        }
        /// <summary>
        /// Looks the index up in the first database node of the root pair, whichever server the
        /// statistics came from, and returns the table ID stored on that index node.
        /// </summary>
        NodeId TableForIndex( NodeId oIndex )
        {
            CNS2Database oDB = (CNS2Database)m_RootManager.GetRootPair().NodeFirst;
            CNS2Index oCNS2Index = (CNS2Index)oDB.FindNode( oIndex );
            return oCNS2Index.Table;
        }
        /// <summary>
        /// Scans m_dictStatistics for the table's entry and returns the Card of its first
        /// TableStats_UDB. z/OS tables hold no TableStats_UDB, so they yield -1.
        /// </summary>
        long TableCard( NodeId iTable )
        {
            foreach( KeyValuePair<NodeId, List<Stats>> kvp in m_dictStatistics )
            {
                if( kvp.Key.Equals( iTable ) )
                {
                    foreach( Stats stats in kvp.Value )
                    {
                        if( stats is TableStats_UDB )
                        {
                            TableStats_UDB statsTab = (TableStats_UDB)stats;
                            return statsTab.Card;
                        }
                    }
                }
            }
            // -1 means no UDB table statistics were found, and tells FixIndexStats to leave the
            // index unchanged.
            return -1;
        }

        /// <summary>
        /// Overwrites IndCard on each IndexStats_UDB stored under the index ID. Other Stats kinds
        /// in the same list are left as they are.
        /// </summary>
        void FixIndexStats( NodeId oIndex, long nTableCard )
        {
            if( nTableCard == -1 )
            {
                return;
            }
            foreach( KeyValuePair<NodeId, List<Stats>> kvp in m_dictStatistics )
            {
                if( kvp.Key.Equals( oIndex ) )
                {
                    foreach( Stats stats in kvp.Value )
                    {
                        if( stats is IndexStats_UDB )
                        {
                            IndexStats_UDB statsIndex = (IndexStats_UDB)stats;
                            // Only the object's field changes; the dictionary itself is not
                            // modified, so doing this inside the enumeration is allowed.
                            statsIndex.IndCard = nTableCard;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scripts with no mapper, so IDs are not remapped and every statement ends with ';' from
        /// the default builder. The delimiter passed here goes unused once the mapper is null.
        /// </summary>
        public string ScriptStatistics()
        {
            return ScriptStatistics( null, false, ";", false );
        }
        /// <summary>
        /// Builds the statement list, then concatenates each action's GetScript text in order. With
        /// a null mapper, the direction and delimiter arguments have no effect.
        /// </summary>
        public string ScriptStatistics( ICNSMapper iMapper, bool bDirection, string sStatementDelimiter, bool bIncludeHeaders )
        {
            IList<IScriptAction> script = new List<IScriptAction>();
            ScriptStatistics( script, iMapper, bDirection, sStatementDelimiter, bIncludeHeaders );
            // The count only sets the builder's starting capacity.
            var builder = new System.Text.StringBuilder( script.Count );
            foreach( IScriptAction action in script )
            {
                builder.Append( action.GetScript() );
            }
            return builder.ToString();
        }
        /// <summary>
        /// Appends the scripted statements to oScript. Throws ArgumentNullException when oScript is
        /// null and ApplicationException when GatherStatistics has never run. oScript must be a
        /// List&lt;IScriptAction&gt;, because it is cast to one at the end.
        /// </summary>
        internal void ScriptStatistics( IList<IScriptAction> oScript, ICNSMapper iMapper, bool bDirection, string sStatementDelimiter, bool bIncludeHeaders )
        {
            if( oScript == null )
                throw new ArgumentNullException( "oScript" );
            if( m_dictStatistics == null )
                throw new ApplicationException( "Statistics wasn't gathered." );

            // Statistics were gathered but none were stored: nothing is added, not even the
            // no-statistics header.
            if( m_dictStatistics.Count == 0 )
                return;
            // A mapper selects the mapping builder, which also takes the caller's terminator.
            // Without a mapper, the builder maps nothing and terminates statements with ';'.
            StatsScriptBuilder ssb = iMapper != null 
                ? new StatsScriptBuilder( iMapper, bDirection, sStatementDelimiter ) 
                : new StatsScriptBuilder();

            // The capacity assumes about two statements per object; the list grows as needed.
            List<IScriptAction> script = new List<IScriptAction>( m_dictStatistics.Count * 2 );
            foreach( List<Stats> list in m_dictStatistics.Values )
            {
                foreach( Stats stats in list )
                {
                    // The shared builder is cleared before each Stats, so BuiltScriptList holds
                    // only that object's statements, including those of any children it scripts.
                    ssb.ClearText();
                    // Only top-level entries are walked here. Column and LOB Stats live in their
                    // table's Children and are emitted by the table's Script.
                    stats.Script( ssb );
                    IList<string> buildResult = ssb.BuiltScriptList;
                    foreach( string sString in buildResult )
                        script.Add( new ScriptActionCustom( sString ) );
                }
            }
            // When no Stats produced any statement, a single comment action holding a 60-wide
            // region header from the resources is added instead. The cast on the next statement
            // means a non-List implementation of IList throws InvalidCastException.
            if( script.Count == 0 )
                script.Add( new ScriptActionComment( CNSTextHelper.PrintRegionHeader( SqlStrings.Exec_Hdr_UpdatingNOStats, 60 ) ) );
            ((List<IScriptAction>)oScript).AddRange( script );
        }
        /// <summary>
        /// Child types for UDB tables: column statistics only.
        /// </summary>
        readonly static SQLObject[] s_arTabUDBChildren = { SQLObject.Column };
        /// <summary>
        /// Child types for z/OS tables: column statistics plus LOB table-space statistics.
        /// </summary>
        readonly static SQLObject[] s_arTabZOSChildren = { SQLObject.Column, SQLObject.LobColumn };

        /// <summary>
        /// Returns the child statistic types of a type on the current platform. Returns null for
        /// every type but Table, and for a server type other than UDB or z/OS. The arrays are
        /// shared static instances, so callers must not change them.
        /// </summary>
        SQLObject[] GetChildrenTypes( SQLObject indType )
        {
            switch( indType )
            {
            case SQLObject.Table:
                {
                    switch( m_indDB )
                    {
                    case DBInd.UDB:
                        return s_arTabUDBChildren;
                    case DBInd.ZOS:
                        return s_arTabZOSChildren;
                    }
                    break;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs one catalog query per Stats kind that CreateStats yields for indType, filtered to
        /// the grouped IDs. Each returned row is stored either in m_dictStatistics or under its
        /// parent's Children.
        /// </summary>
        void ExtractListOfType( SQLObject indType, ICollection<KeyValuePair<NodeId, List<NodeId>>> ilistIDsBySchema, ICNSConnection iConnection )
        {
            // A type bucket with no parents, such as one created for a type the grouping ignores,
            // issues no query.
            if( ilistIDsBySchema.Count == 0 )
                return;

            // z/OS routines and LOB columns on UDB produce an empty list, so no query runs for
            // them.
            List<Stats> list = CreateStats( indType );
            if( list == null || list.Count == 0 )
                return;

            string sCmd;
            foreach( Stats stats in list )
            {
                sCmd = string.Empty;
                // The version must be set before Query is read, because several queries choose
                // their column list by V9.
                stats.ServerVersion = iConnection.ServerVersion;

                // The filter starts as '(', so a length above 1 means a clause was already written
                // and needs an OR joiner. Example with schemas S1 and S2: (owner = S1 AND name IN
                // (...) OR owner = S2 AND name IN (...)). The outer parentheses keep the OR
                // contained when a template adds its own AND condition, as both index queries do.
                StringBuilder sb = new StringBuilder( "(" );
                foreach( KeyValuePair<NodeId, List<NodeId>> kvp in ilistIDsBySchema )
                {
                    List<NodeId> enumerator = kvp.Value;

                    // Empty lists are skipped. Otherwise GenerateLimitation would overwrite the
                    // opening parenthesis of IN and leave broken SQL.
                    if( enumerator.Count == 0 )
                        continue;

                    if( sb.Length > 1 )
                        sb.Append( " OR " );

                    // The parent's Name supplies the owner value. The Stats' Owner and Name supply
                    // the column names used in its own query, for example tabschema and tabname.
                    GenerateLimitation( sb, kvp.Key.Name, stats.Owner, stats.Name, enumerator );
                }
                sb.Append( ")" );

                // The {0} in the query template receives the filter text; the templates contain no
                // other braces.
                sCmd = string.Format( stats.Query, sb );

                // sCmd is passed by reference to the connection. The reader is then consumed row
                // by row, with one new Stats object per row.
                IDataReader iReader = iConnection.ExecuteReader( ref sCmd );
                while( iReader.Read() )
                {
                    // Any exception while handling a row, such as a failed cast of a column value,
                    // is swallowed, and the loop moves on to the next row.
                    try
                    {
                        stats.ServerVersion = iConnection.ServerVersion;
                        // The ID is read from the row through the prototype before the row is
                        // stored anywhere.
                        NodeId iID = stats.ExrtactID( iReader );
                        Stats sTemp = null;
                        // A fresh instance of the prototype's concrete type receives the row. The
                        // else branch reuses the prototype itself for any type not listed.
                        if( stats is TableStats_UDB )
                        {
                            sTemp = new TableStats_UDB();
                        }
                        else if( stats is ColumnStats_UDB )
                        {
                            sTemp = new ColumnStats_UDB();
                        }
                        else if( stats is IndexStats_UDB )
                        {
                            sTemp = new IndexStats_UDB();
                        }
                        else if( stats is RoutineStats_UDB )
                        {
                            sTemp = new RoutineStats_UDB();
                        }
                        else if( stats is ColumnStats_ZOS )
                        {
                            sTemp = new ColumnStats_ZOS();
                        }
                        else if( stats is ColumnStatsEx_ZOS )
                        {
                            sTemp = new ColumnStatsEx_ZOS();
                        }
                        else if( stats is IndexStats_ZOS )
                        {
                            sTemp = new IndexStats_ZOS();
                        }
                        else if( stats is LOBStats_ZOS )
                        {
                            sTemp = new LOBStats_ZOS();
                        }
                        else if( stats is TableStats_ZOS )
                        {
                            sTemp = new TableStats_ZOS();
                        }
                        else if( stats is TableStatsEx_ZOS )
                        {
                            sTemp = new TableStatsEx_ZOS();
                        }
                        else if( stats is IndexStatsEx_ZOS )
                        {
                            sTemp = new IndexStatsEx_ZOS();
                        }
                        else
                        {
                            sTemp = stats;
                        }
                        // The version is set on the new instance because its SetStats and Script
                        // may test V9.
                        sTemp.ServerVersion = iConnection.ServerVersion;
                        // The row is written into the fresh instance only, so each object keeps
                        // just the partitions of its own rows.
                        sTemp.SetStats( iID, iReader );

                        // Column and LOB Stats return their table's ID here, which routes them
                        // into the parent's Children. Tables, indexes and routines return null and
                        // become top-level entries.
                        NodeId bID = sTemp.ExrtactParentID( iReader );
                        if( bID != null )
                        {
                            // A child whose table has no entry in m_dictStatistics is dropped.
                            if( m_dictStatistics.ContainsKey( bID ) )
                            {
                                List<Stats> listParents = m_dictStatistics[bID];
                                foreach( Stats sParent in listParents )
                                {
                                    // Every Stats of the parent that has a Children dictionary
                                    // receives the same child object: on z/OS only TableStats_ZOS
                                    // has one, on UDB TableStats_UDB. The first row for a given
                                    // child ID is kept; later rows with that ID are not added.
                                    if( sParent.Children != null && !sParent.Children.ContainsKey( iID ) )
                                    {
                                        sParent.Children.Add( iID, sTemp );
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For a top-level object seen for the first time, the fresh instance
                            // becomes its entry.
                            if( !m_dictStatistics.ContainsKey( iID ) )
                            {
                                List<Stats> listTemp = new List<Stats>();
                                m_dictStatistics.Add( iID, listTemp );
                                listTemp.Add( sTemp );
                            }
                            // The row is then applied to each stored Stats of the same concrete
                            // type. On z/OS, this adds the partition to the pre-seeded object. For
                            // an entry just created from this row, it applies the row a second
                            // time to the same instance.
                            List<Stats> listStats = m_dictStatistics[iID];
                            foreach( Stats currStat in listStats )
                            {
                                // Matching on the exact runtime type keeps, for example, a
                                // TableStatsEx_ZOS row from being applied to the TableStats_ZOS in
                                // the same list.
                                if( currStat.GetType() == sTemp.GetType() )
                                {
                                    currStat.SetStats( iID, iReader );
                                }
                            }
                        }
                    }
                    catch( Exception )
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Appends one owner/name clause: sOwnerField equals the quoted sOwner, AND sNameField IN
        /// each quoted name. Example with fields tabschema and tabname, owner S and IDs A, B:
        /// tabschema = q(S) AND tabname IN (q(A),q(B)), where q is the CNSTextHelper.QuoteSingle
        /// result. listIDs must not be empty.
        /// </summary>
        static void GenerateLimitation( StringBuilder sb, string sOwner, string sOwnerField, string sNameField, List<NodeId> listIDs )
        {
            sb.AppendFormat( "{0} = {1} AND {2} IN (", sOwnerField, CNSTextHelper.QuoteSingle( sOwner ), sNameField );
            foreach( NodeId bID in listIDs )
            {
                sb.AppendFormat( "{0},", CNSTextHelper.QuoteSingle( bID.Name ) );
            }
            // Each name is followed by a comma, and the last comma is overwritten with the closing
            // parenthesis of the IN list.
            sb[sb.Length - 1] = ')';
        }


        /// <summary>
        /// Returns the statistics prototypes for a type on the current platform: one kind for UDB;
        /// for z/OS, a per-partition kind and a main-catalog kind for tables, indexes and columns,
        /// and one kind for LOB columns. Never returns null; unsupported types and platforms give
        /// an empty list.
        /// </summary>
        List<Stats> CreateStats( SQLObject indType )
        {
            List<Stats> list = new List<Stats>();
            switch( indType )
            {
            case SQLObject.Table:
                switch( m_indDB )
                {
                case DBInd.UDB:
                    list.Add( new TableStats_UDB() );
                    break;
                case DBInd.ZOS:
                    list.Add( new TableStats_ZOS() );
                    list.Add( new TableStatsEx_ZOS() );
                    break;
                }
                break;
            case SQLObject.Index:
                switch( m_indDB )
                {
                case DBInd.UDB:
                    list.Add( new IndexStats_UDB() );
                    break;
                case DBInd.ZOS:
                    list.Add( new IndexStats_ZOS() );
                    list.Add( new IndexStatsEx_ZOS() );
                    break;
                }
                break;
            case SQLObject.Column:
                switch( m_indDB )
                {
                case DBInd.UDB:
                    list.Add( new ColumnStats_UDB() );
                    break;
                case DBInd.ZOS:
                    list.Add( new ColumnStats_ZOS() );
                    list.Add( new ColumnStatsEx_ZOS() );
                    break;
                }
                break;
            case SQLObject.StoredProcedure:
            case SQLObject.UserDefinedFunction:
                switch( m_indDB )
                {
                case DBInd.UDB:
                    list.Add( new RoutineStats_UDB() );
                    break;
                case DBInd.ZOS:
                    break;//dont gather function statistics for DB2 z/OS
                }
                break;
            case SQLObject.LobColumn:
                switch( m_indDB )
                {
                case DBInd.ZOS:
                    list.Add( new LOBStats_ZOS() );
                    break;
                }
                break;
            }
            return list;
        }

        #region Serialization support

        /// <summary>
        /// Base of every statistics kind. Each subclass names its catalog query and the columns
        /// that filter it, parses a row into its fields in SetStats, builds the object ID from a
        /// row, and writes its values back as SQL through Script.
        /// </summary>
        [Serializable]
        abstract class Stats : ICloneable
        {
            /// <summary>
            /// ID of the object these statistics describe. Every SetStats sets it, and Script maps
            /// it through the builder.
            /// </summary>
            protected NodeId m_iId;

            /// <summary>
            /// Formats command to update statistics data for matching compare id
            /// </summary>
            /// <param name="ssb">Script builder that receives the commands</param>
            public abstract void Script( StatsScriptBuilder ssb );

            /// <summary>
            /// Catalog SELECT with a single {0} placeholder for the filter built by
            /// ExtractListOfType; some subclasses vary it by V9.
            /// </summary>
            internal abstract string Query
            {
                get;
            }
            /// <summary>
            /// Column expression in Query that holds the owner, used as the left side of the owner
            /// comparison.
            /// </summary>
            internal abstract string Owner
            {
                get;
            }
            /// <summary>
            /// Column expression in Query that holds the object or table name, used for the IN
            /// list.
            /// </summary>
            internal abstract string Name
            {
                get;
            }

            /// <summary>
            /// Parses one row into this object and sets m_iId. The z/OS per-partition kinds add one
            /// partition entry per call.
            /// </summary>
            internal abstract void SetStats( NodeId iID, IDataRecord iRecord );
            /// <summary>
            /// Builds the full ID of the object a row describes; it is the key used in
            /// m_dictStatistics or in a parent's Children.
            /// </summary>
            internal abstract NodeId ExrtactID( IDataRecord iRecord );
            public abstract object Clone();

            /// <summary>
            /// Starts at a shared 0.0.0 version, so V9 is false until ServerVersion is assigned.
            /// The debug assertion in the getter only fires if null was assigned.
            /// </summary>
            ICNSVersion m_iServerVersion = s_oVerStatic;
            static readonly CNSVersion s_oVerStatic = new CNSVersion( 0, 0, 0 );

            public ICNSVersion ServerVersion 
            { 
                get 
                { 
                    if( AssertConfig.SwitchOn )
                        System.Diagnostics.Debug.Assert( m_iServerVersion != null, "Version wasn't set" );
                    return m_iServerVersion; 
                }
                set { m_iServerVersion = value; } 
            }

            /// <summary>
            /// True for server major version 9 or later. Several kinds add columns when it holds,
            /// so the same version must be in place for Query, SetStats and Script.
            /// </summary>
            protected bool V9 
            { 
                get 
                { 
                    return ServerVersion.Major >= 9; 
                }
            }

            /// <summary>
            /// Child statistics keyed by child ID. Null means the kind takes no children, and
            /// ExtractListOfType skips such parents.
            /// </summary>
            public virtual IDictionary<NodeId, Stats> Children
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Writes the number with the current culture, then swaps a comma for a dot, so 0,5
            /// from a comma-decimal culture becomes 0.5 in the SQL text.
            /// </summary>
            protected static string Num2Str( double nNum )
            {
                return nNum.ToString().Replace( ',', '.' );
            }

            protected static string Num2Str( float nNum )
            {
                return nNum.ToString().Replace( ',', '.' );
            }

            /// <summary>
            /// Null by default, which makes a row a top-level entry; child kinds override it to
            /// return their table ID.
            /// </summary>
            internal virtual NodeId ExrtactParentID( IDataRecord iRecord )
            {
                return null;
            }

            /// <summary>
            /// Strips one pair of surrounding single quotes when the text both starts and ends with
            /// one. Examples: 'abc' gives abc, '' gives an empty string, a lone ' stays as it is,
            /// and 'abc with no closing quote is unchanged.
            /// </summary>
            protected static string UnquoteIfCan( string text )
            {
                // У нас нуль тексты бывают ошибочно заэскейпленные кавычками.
                if( String.IsNullOrEmpty( text ) )
                    return text;
                if( text[0] != '\'' )
                    return text;
                int nLen = text.Length;
                // Если закавыченный текст состоит из одних кавычек (т.е. в действительности это незакавыченная одинарная кавычка),
                // то внимание: foo[0] == '\'' && foo[foo.Length - 1] == '\'' && foo.Length == 1
                if( nLen == 1 || text[nLen - 1] != '\'' )
                    return text;
                return text.Substring( 1, nLen - 2 );
            }
        }

        [Serializable]
        abstract class Stats_UDB : Stats
        {
            protected Stats_UDB()
            {
            }
        }

        /// <summary>
        /// Shared base of the z/OS kinds. Adds a helper that writes binary catalog values as x'...'
        /// SQL literals.
        /// </summary>
        [Serializable]
        abstract class Stats_ZOS : Stats
        {
            /// <summary>
            /// Enquotes and inserts Ex = "x'23ab2312'" instead of "'23ab2312'"
            /// </summary>
            /// <param name="arKey">input key</param>
            protected static string Key2String( byte[] arKey )
            {
                // Null becomes the SQL keyword null and an empty array becomes x''. Anything else
                // is the CNSTextHelper.StringFromByteArray text wrapped in x'...'.
                if( arKey == null )
                {
                    return "null";
                }

                if( arKey.Length == 0 )
                {
                    return "x''";
                }

                StringBuilder sb = new StringBuilder( arKey.Length );
                sb.Append( "x'" );
                sb.Append( CNSTextHelper.StringFromByteArray( arKey ) );
                sb.Append( "'" );
                return sb.ToString();
            }
        }

        /// <summary>
        /// Per-partition z/OS index statistics from sysibm.sysindexstats, one PerPartition entry
        /// per row keyed by partition number. They are written back as a delete of the target rows
        /// followed by one insert per partition.
        /// </summary>
        [Serializable]
        class IndexStats_ZOS : Stats_ZOS
        {
            [Serializable]
            struct PerPartition
            {
                int m_nFirstKeyCard;
                int m_nFullKeyCard;
                int m_nKeyCount;
                short m_nClusterRatio;
                double m_nFirstKeyCardF;
                double m_nFullKeyCardF;
                double m_nKeyCountF;
                double m_nClusterRatioF;
                int m_nNLeaf;
                short m_nNLevels;
                short m_nIOFactor;
                short m_nPrefetchFactor;
                DateTime m_dtStatsTime;
                char m_chIBMReqd;
                byte[] m_arFullKeyCardData;

                public int FirstKeyCard { get { return m_nFirstKeyCard; } set { m_nFirstKeyCard = value; } }
                public int FullKeyCard { get { return m_nFullKeyCard; } set { m_nFullKeyCard = value; } }
                public int KeyCount { get { return m_nKeyCount; } set { m_nKeyCount = value; } }
                public short ClusterRatio { get { return m_nClusterRatio; } set { m_nClusterRatio = value; } }
                public double FirstKeyCardF { get { return m_nFirstKeyCardF; } set { m_nFirstKeyCardF = value; } }
                public double FullKeyCardF { get { return m_nFullKeyCardF; } set { m_nFullKeyCardF = value; } }
                public double KeyCountF { get { return m_nKeyCountF; } set { m_nKeyCountF = value; } }
                public double ClusterRatioF { get { return m_nClusterRatioF; } set { m_nClusterRatioF = value; } }
                public int NLeaf { get { return m_nNLeaf; } set { m_nNLeaf = value; } }
                public short NLevels { get { return m_nNLevels; } set { m_nNLevels = value; } }
                public short IOFactor { get { return m_nIOFactor; } set { m_nIOFactor = value; } }
                public short PrefetchFactor { get { return m_nPrefetchFactor; } set { m_nPrefetchFactor = value; } }
                public DateTime StatsTime { get { return m_dtStatsTime; } set { m_dtStatsTime = value; } }
                public char IBMReqd { get { return m_chIBMReqd; } set { m_chIBMReqd = value; } }
                public byte[] FullKeyCardData { get { return m_arFullKeyCardData; } set { m_arFullKeyCardData = value; } }
            }

            /// <summary>
            /// Maps partition number to values. Dictionary.Add in SetStats throws if the same
            /// partition arrives twice for this object.
            /// </summary>
            readonly Dictionary<short, PerPartition> m_dictPartitions = new Dictionary<short, PerPartition>();

            /// <summary>
            /// The DELETE is emitted only when at least one partition was read, so an index with no
            /// partition rows leaves the target's rows untouched.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedIndex = ssb.GetMappedOrEqual( m_iId );

                if( m_dictPartitions.Count > 0 )
                {
                    ssb.AppendFormat( null, "DELETE FROM sysibm.sysindexstats\r\nWHERE owner = {0} AND name = {1}",
                        CNSTextHelper.QuoteSingle( dictMappedIndex.Owner ),
                        CNSTextHelper.QuoteSingle( dictMappedIndex.Name ) );
                    ssb.AddTerminator();
                }

                foreach( KeyValuePair<short, PerPartition> kvp in m_dictPartitions )
                {
                    PerPartition oPartition = kvp.Value;

                    // The insert selects constants from sysibm.sysdummy1, with owner taken from
                    // the mapped ID's parent Name. The F columns go through Num2Str so they use a
                    // dot, and IBMREQD is inserted as a quoted one-character literal.
                    ssb.AppendFormat( null, "INSERT INTO sysibm.sysindexstats (owner,name,partition,\r\n" +
                        "  firstkeycard,fullkeycard,nleaf,nlevels,iofactor,prefetchfactor,clusterratio,statstime,\r\n" +
                        "  ibmreqd,keycount,firstkeycardf,fullkeycardf,keycountf,clusterratiof,fullkeycarddata)\r\n" +
                        "SELECT {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},'{11}',{12},{13},{14},{15},{16},{17} FROM sysibm.sysdummy1",
                                   CNSTextHelper.QuoteSingle( dictMappedIndex.Parent.Name ),
                                   CNSTextHelper.QuoteSingle( dictMappedIndex.Name ),
                                   kvp.Key,
                                   oPartition.FirstKeyCard,
                                   oPartition.FullKeyCard,
                                   oPartition.NLeaf,
                                   oPartition.NLevels,
                                   oPartition.IOFactor,
                                   oPartition.PrefetchFactor,
                                   oPartition.ClusterRatio,
                                   CNSTextHelper.QuoteSingle( oPartition.StatsTime.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
                                   oPartition.IBMReqd,
                                   oPartition.KeyCount,
                                   Num2Str( oPartition.FirstKeyCardF ),
                                   Num2Str( oPartition.FullKeyCardF ),
                                   Num2Str( oPartition.KeyCountF ),
                                   Num2Str( oPartition.ClusterRatioF ),
                                   Key2String( oPartition.FullKeyCardData ) );
                    ssb.AddTerminator();
                }
            }

            /// <summary>
            /// Owner, name and fullkeycarddata are trimmed in SQL; the filter uses the unqualified
            /// owner and name columns.
            /// </summary>
            internal override string Query
            {
                get
                {
                    return "SELECT\r\n" +
                        "  firstkeycard,fullkeycard,nleaf,nlevels,iofactor,prefetchfactor,\r\n" +
                        "  clusterratio,statstime,ibmreqd,partition,SYSIBM.RTRIM(owner) as owner,SYSIBM.RTRIM(name) as name,keycount,\r\n" +
                        "  firstkeycardf,fullkeycardf,keycountf,clusterratiof,SYSIBM.RTRIM(fullkeycarddata) as fullkeycarddata\r\n" +
                        "FROM sysibm.sysindexstats\r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "owner"; }
            }

            internal override string Name
            {
                get { return "name"; }
            }
            /// <summary>
            /// A null record, as passed by the z/OS pre-seeding, only sets the ID. Each other call
            /// adds one partition, and IBMREQD keeps only its first character.
            /// </summary>
            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                if( iRecord != null )
                {
                    PerPartition values = new PerPartition();
                    values.FirstKeyCard = (int)iRecord["FIRSTKEYCARD"];
                    values.FullKeyCard = (int)iRecord["FULLKEYCARD"];
                    values.NLeaf = (int)iRecord["NLEAF"];
                    values.NLevels = (short)iRecord["NLEVELS"];
                    values.IOFactor = (short)iRecord["IOFACTOR"];
                    values.PrefetchFactor = (short)iRecord["PREFETCHFACTOR"];
                    values.ClusterRatio = (short)iRecord["CLUSTERRATIO"];
                    values.StatsTime = (DateTime)iRecord["STATSTIME"];
                    values.IBMReqd = ((string)iRecord["IBMREQD"])[0];
                    values.KeyCount = (int)iRecord["KEYCOUNT"];
                    values.FirstKeyCardF = (double)iRecord["FIRSTKEYCARDF"];
                    values.FullKeyCardF = (double)iRecord["FULLKEYCARDF"];
                    values.KeyCountF = (double)iRecord["keycountf"];
                    values.ClusterRatioF = (double)iRecord["clusterratiof"];
                    values.FullKeyCardData = (byte[])iRecord["fullkeycarddata"];
                    m_dictPartitions.Add( (short)iRecord["PARTITION"], values );
                }
            }

            /// <summary>
            /// Index ID built from the trimmed OWNER and NAME as schema and index.
            /// </summary>
            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["OWNER"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["NAME"]).TrimEnd(), SQLObject.Index );
            }

            /// <summary>
            /// Returns this instance itself.
            /// </summary>
            public override object Clone()
            {
                return this;
            }
        }

        /// <summary>
        /// z/OS index statistics held in sysibm.sysindexes, one row per index, scripted as a single
        /// UPDATE of that row.
        /// </summary>
        [Serializable]
        class IndexStatsEx_ZOS : Stats_ZOS
        {
            int m_nNLeaf;
            short m_nNLevels;
            double m_nDatarepeatfactorF;
            short m_nClusterRatio;
            DateTime m_dtStatsTime;
            double m_nFirstKeyCard;
            double m_nFullKeyCard;
            double m_nClusterRatioF;
            double m_nSpaceF;

            public double SpaceF { get { return m_nSpaceF; } set { m_nSpaceF = value; } }
            public double DatarepeatfactorF { get { return m_nDatarepeatfactorF; } set { m_nDatarepeatfactorF = value; } }
            public double FirstKeyCardF { get { return m_nFirstKeyCard; } set { m_nFirstKeyCard = value; } }
            public double FullKeyCardF { get { return m_nFullKeyCard; } set { m_nFullKeyCard = value; } }
            public short ClusterRatio { get { return m_nClusterRatio; } set { m_nClusterRatio = value; } }
            public double ClusterRatioF { get { return m_nClusterRatioF; } set { m_nClusterRatioF = value; } }
            public int NLeaf { get { return m_nNLeaf; } set { m_nNLeaf = value; } }
            public short NLevels { get { return m_nNLevels; } set { m_nNLevels = value; } }
            public DateTime StatsTime { get { return m_dtStatsTime; } set { m_dtStatsTime = value; } }

            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedIndex = ssb.GetMappedOrEqual( m_iId );
                // V9 servers also get DATAREPEATFACTORF, which shifts every later placeholder by
                // one. Each branch's placeholder numbers must stay in step with its own argument
                // list.
                if( V9 )
                {
                    ssb.AppendFormat( null,
                        "UPDATE sysibm.sysindexes \r\n" +
                        "  SET NLEAF = {2}, NLEVELS = {3}, DATAREPEATFACTORF = {4}, CLUSTERRATIO = {5}, STATSTIME = {6}, FIRSTKEYCARDF = {7}, FULLKEYCARDF = {8}, CLUSTERRATIOF = {9}, SPACEF = {10}  \r\n" +
                        "  WHERE CREATOR = {0} AND NAME = {1}",
                        CNSTextHelper.QuoteSingle( dictMappedIndex.Parent.Name ),
                        CNSTextHelper.QuoteSingle( dictMappedIndex.Name ),
                        Num2Str( NLeaf ),
                        Num2Str( NLevels ),
                        Num2Str( DatarepeatfactorF ),
                        Num2Str( ClusterRatio ),
                        CNSTextHelper.QuoteSingle( StatsTime.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
                        Num2Str( FirstKeyCardF ),
                        Num2Str( FullKeyCardF ),
                        Num2Str( ClusterRatioF ),
                        Num2Str( SpaceF ) );
                }
                else
                {
                    ssb.AppendFormat( null,
                        "UPDATE sysibm.sysindexes \r\n" +
                        "  SET NLEAF = {2}, NLEVELS = {3}, CLUSTERRATIO = {4}, STATSTIME = {5}, FIRSTKEYCARDF = {6}, FULLKEYCARDF = {7}, CLUSTERRATIOF = {8}, SPACEF = {9}\r\n" +
                        "  WHERE CREATOR = {0} AND NAME = {1}",
                        CNSTextHelper.QuoteSingle( dictMappedIndex.Parent.Name ),
                        CNSTextHelper.QuoteSingle( dictMappedIndex.Name ),
                        Num2Str( NLeaf ),
                        Num2Str( NLevels ),
                        Num2Str( ClusterRatio ),
                        CNSTextHelper.QuoteSingle( StatsTime.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
                        Num2Str( FirstKeyCardF ),
                        Num2Str( FullKeyCardF ),
                        Num2Str( ClusterRatioF ),
                        Num2Str( SpaceF ) );
                }
                ssb.AddTerminator();
            }

            internal override string Query
            {
                get
                {
                    // Rows with NLEAF equal to -1 are not read; the V9 variant adds
                    // DATAREPEATFACTORF to the column list.
                    if( !V9 )
                        return "select CREATOR, NAME, NLEAF, NLEVELS, CLUSTERRATIO, STATSTIME, FIRSTKEYCARDF, FULLKEYCARDF, CLUSTERRATIOF, SPACEF \r\n" +
                            "from sysibm.sysindexes\r\n" +
                            "WHERE NLEAF <> -1 AND {0}";
                    else
                        return "select CREATOR, NAME, NLEAF, NLEVELS, DATAREPEATFACTORF, CLUSTERRATIO, STATSTIME, FIRSTKEYCARDF, FULLKEYCARDF, CLUSTERRATIOF, SPACEF \r\n" +
                            "from sysibm.sysindexes\r\n" +
                            "WHERE NLEAF <> -1 AND {0}";
                }
            }

            internal override string Owner
            {
                get { return "creator"; }
            }

            internal override string Name
            {
                get { return "name"; }
            }

            /// <summary>
            /// A null record only sets the ID. Otherwise the row fills the fields, with
            /// DATAREPEATFACTORF read only on V9, matching the columns Query selected.
            /// </summary>
            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                if( iRecord != null )
                {
                    FirstKeyCardF = (double)iRecord["FIRSTKEYCARDF"];
                    FullKeyCardF = (double)iRecord["FULLKEYCARDF"];
                    NLeaf = (int)iRecord["NLEAF"];
                    NLevels = (short)iRecord["NLEVELS"];
                    ClusterRatio = (short)iRecord["CLUSTERRATIO"];
                    StatsTime = (DateTime)iRecord["STATSTIME"];
                    ClusterRatioF = (double)iRecord["clusterratiof"];
                    SpaceF = (double)iRecord["SpaceF"];
                    if( V9 )
                    {
                        DatarepeatfactorF = (double)iRecord["DATAREPEATFACTORF"];
                    }
                }
            }

            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["CREATOR"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["NAME"]).TrimEnd(), SQLObject.Index );
            }

            public override object Clone()
            {
                return this;
            }
        }

        /// <summary>
        /// UDB index statistics joined from sysstat.indexes and syscat.indexes, scripted as one
        /// UPDATE of sysstat.indexes whose SET list grows on V9.
        /// </summary>
        [Serializable]
        class IndexStats_UDB : Stats_UDB
        {
            long m_nNLeaf;
            short m_nNLevels;
            long m_nFirstKeyCard;
            long m_nFirst2KeyCard;
            long m_nFirst3KeyCard;
            long m_nFirst4KeyCard;
            long m_nFullKeyCard;
            short m_nClusterRatio;
            double m_nClusterFactor;
            long m_nSequentialPages;
            long m_nDensity;
            string m_sPageFetchPairs;
            long m_nNumRIDs;
            long m_nNumRIDsDeleted;
            long m_nNumEmptyLeafs;
            double m_nAverageRandomFetchPages;
            double m_nAverageRandomPages;
            double m_nAverageSequenceGap;
            double m_nAverageSequenceFetchGap;
            double m_nAverageSequencePages;
            double m_nAverageSequenceFetchPages;
            short m_nAvgPartitionClusterRatio;
            double m_nAvgPartitionClusterFactor;
            string m_sAvgPartitionPageFetchPairs;
            double m_nDataPartitionClusterFactor;
            /// <summary>
            /// Filled from INDCARD on V9 rows, then overwritten by FixPossibleIssues with the
            /// table's Card when that is known.
            /// </summary>
            long m_nIndCard;

            public long NLeaf { get { return m_nNLeaf; } set { m_nNLeaf = value; } }
            public short NLevels { get { return m_nNLevels; } set { m_nNLevels = value; } }
            public long FirstKeyCard { get { return m_nFirstKeyCard; } set { m_nFirstKeyCard = value; } }
            public long First2KeyCard { get { return m_nFirst2KeyCard; } set { m_nFirst2KeyCard = value; } }
            public long First3KeyCard { get { return m_nFirst3KeyCard; } set { m_nFirst3KeyCard = value; } }
            public long First4KeyCard { get { return m_nFirst4KeyCard; } set { m_nFirst4KeyCard = value; } }
            public long FullKeyCard { get { return m_nFullKeyCard; } set { m_nFullKeyCard = value; } }
            public short ClusterRatio { get { return m_nClusterRatio; } set { m_nClusterRatio = value; } }
            public double ClusterFactor { get { return m_nClusterFactor; } set { m_nClusterFactor = value; } }
            public long SequentialPages { get { return m_nSequentialPages; } set { m_nSequentialPages = value; } }
            public long Density { get { return m_nDensity; } set { m_nDensity = value; } }
            public string PageFetchPairs { get { return m_sPageFetchPairs; } set { m_sPageFetchPairs = value; } }
            public long NumRIDs { get { return m_nNumRIDs; } set { m_nNumRIDs = value; } }
            public long NumRIDsDeleted { get { return m_nNumRIDsDeleted; } set { m_nNumRIDsDeleted = value; } }
            public long NumEmptyLeafs { get { return m_nNumEmptyLeafs; } set { m_nNumEmptyLeafs = value; } }
            public double AverageRandomFetchPages { get { return m_nAverageRandomFetchPages; } set { m_nAverageRandomFetchPages = value; } }
            public double AverageRandomPages { get { return m_nAverageRandomPages; } set { m_nAverageRandomPages = value; } }
            public double AverageSequenceGap { get { return m_nAverageSequenceGap; } set { m_nAverageSequenceGap = value; } }
            public double AverageSequenceFetchGap { get { return m_nAverageSequenceFetchGap; } set { m_nAverageSequenceFetchGap = value; } }
            public double AverageSequencePages { get { return m_nAverageSequencePages; } set { m_nAverageSequencePages = value; } }
            public double AverageSequenceFetchPages { get { return m_nAverageSequenceFetchPages; } set { m_nAverageSequenceFetchPages = value; } }
            public short AvgPartitionClusterRatio { get { return m_nAvgPartitionClusterRatio; } set { m_nAvgPartitionClusterRatio = value; } }
            public double AvgPartitionClusterFactor { get { return m_nAvgPartitionClusterFactor; } set { m_nAvgPartitionClusterFactor = value; } }
            public string AvgPartitionPageFetchPairs { get { return m_sAvgPartitionPageFetchPairs; } set { m_sAvgPartitionPageFetchPairs = value; } }
            public double DataPartitionClusterFactor { get { return m_nDataPartitionClusterFactor; } set { m_nDataPartitionClusterFactor = value; } }
            public long IndCard { get { return m_nIndCard; } set { m_nIndCard = value; } }

            /// <summary>
            /// The statement is built in three appends: the base SET list, the V9 extension, and
            /// the WHERE clause, followed by the terminator.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedIndex = ssb.GetMappedOrEqual(m_iId);

                ssb.AppendFormat( null,
                    "UPDATE sysstat.indexes SET\r\n" +
                    "  nleaf =\t\t\t{0},\r\n" +
                    "  nlevels =\t\t{1},\r\n" +
                    "  firstkeycard =\t{2},\r\n" +
                    "  first2keycard =\t{3},\r\n" +
                    "  first3keycard =\t{4},\r\n" +
                    "  first4keycard =\t{5},\r\n" +
                    "  fullkeycard =\t{6},\r\n" +
                    "  clusterratio =\t{7},\r\n" +
                    "  clusterfactor =\t{8},\r\n" +
                    "  sequential_pages =\t{9},\r\n" +
                    "  density =\t\t\t{10},\r\n" +
                    "  page_fetch_pairs =\t{11},\r\n" +
                    "  numrids =\t\t\t{12},\r\n" +
                    "  numrids_deleted =\t{13},\r\n" +
                    "  num_empty_leafs =\t{14},\r\n" +
                    "  average_random_fetch_pages =\t{15},\r\n" +
                    "  average_random_pages =\t\t\t{16},\r\n" +
                    "  average_sequence_gap =\t\t\t{17},\r\n" +
                    "  average_sequence_fetch_gap =\t{18},\r\n" +
                    "  average_sequence_pages =\t\t{19},\r\n" +
                    "  average_sequence_fetch_pages =\t{20}",
  NLeaf,
  NLevels,
  FirstKeyCard,
  First2KeyCard,
  First3KeyCard,
  First4KeyCard,
  FullKeyCard,
  ClusterRatio,
  Num2Str( ClusterFactor ),
  SequentialPages,
  Density,
  CNSTextHelper.QuoteSingle( PageFetchPairs ),
  NumRIDs,
  NumRIDsDeleted,
  NumEmptyLeafs,
  Num2Str( AverageRandomFetchPages ),
  Num2Str( AverageRandomPages ),
  Num2Str( AverageSequenceGap ),
  Num2Str( AverageSequenceFetchGap ),
  Num2Str( AverageSequencePages ),
  Num2Str( AverageSequenceFetchPages )
 );

                // The V9 part begins with a comma, so it continues the SET list of the first
                // append.
                if( V9 )
                {
                    ssb.AppendFormat( null, 
                        ",\r\n" +
                        "  avgpartition_clusterratio =\t\t{0},\r\n" +
                        "  avgpartition_clusterfactor =\t{1},\r\n" +
                        "  avgpartition_page_fetch_pairs =\t{2},\r\n" +
                        "  datapartition_clusterfactor =\t{3},\r\n" +
                        "  indcard =\t{4}",
AvgPartitionClusterRatio,
Num2Str( AvgPartitionClusterFactor ),
CNSTextHelper.QuoteSingle( AvgPartitionPageFetchPairs ),
Num2Str( DataPartitionClusterFactor ),
IndCard
 );
                }

                // Rows are matched in the target by the mapped index's owner and name.
                ssb.AppendFormat( null,
                    "\r\nWHERE indschema = {0} AND indname = {1}",
                    CNSTextHelper.QuoteSingle( dictMappedIndex.Owner ),
                    CNSTextHelper.QuoteSingle( dictMappedIndex.Name )
                    );
                ssb.AddTerminator();
            }

            /// <summary>
            /// The V9 variant appends five columns, which SetStats reads under the same V9 test.
            /// Index rows with SYSTEM_REQUIRED = 1 are excluded.
            /// </summary>
            internal override string Query
            {
                get
                {
                    if( !V9 )
                        return
                            "SELECT i.indschema, i.indname,\r\n" +
                            "  i.nleaf, i.nlevels, i.firstkeycard, i.first2keycard, i.first3keycard, i.first4keycard, i.fullkeycard,\r\n" +
                            "  i.clusterratio, i.clusterfactor, i.sequential_pages, i.density, i.page_fetch_pairs, i.numrids,\r\n" +
                            "  i.numrids_deleted, i.num_empty_leafs, i.average_random_fetch_pages, i.average_random_pages,\r\n" +
                            "  i.average_sequence_gap, i.average_sequence_fetch_gap, i.average_sequence_pages,\r\n" +
                            "  i.average_sequence_fetch_pages\r\n" +
                            "FROM sysstat.indexes s inner join syscat.indexes i ON s.INDSCHEMA = i.INDSCHEMA and s.INDNAME = i.INDNAME\r\n" +
                            "WHERE i.SYSTEM_REQUIRED <> 1 and {0}";
                    else
                        return
                            "SELECT i.indschema, i.indname,\r\n" +
                            "  i.nleaf, i.nlevels, i.firstkeycard, i.first2keycard, i.first3keycard, i.first4keycard, i.fullkeycard,\r\n" +
                            "  i.clusterratio, i.clusterfactor, i.sequential_pages, i.density, i.page_fetch_pairs, i.numrids,\r\n" +
                            "  i.numrids_deleted, i.num_empty_leafs, i.average_random_fetch_pages, i.average_random_pages,\r\n" +
                            "  i.average_sequence_gap, i.average_sequence_fetch_gap, i.average_sequence_pages,\r\n" +
                            "  i.average_sequence_fetch_pages,\r\n" +
                            "\r\n" +
                            "  i.avgpartition_clusterratio, i.avgpartition_clusterfactor, i.avgpartition_page_fetch_pairs,\r\n" +
                            "  i.datapartition_clusterfactor, i.indcard\r\n" +
                            "FROM sysstat.indexes s inner join syscat.indexes i ON s.INDSCHEMA = i.INDSCHEMA and s.INDNAME = i.INDNAME\r\n" +
                            "WHERE i.SYSTEM_REQUIRED <> 1 and {0}";
                }
            }

            /// <summary>
            /// Qualified with the alias i because the query joins two tables that share these
            /// column names.
            /// </summary>
            internal override string Owner
            {
                get { return "i.indschema"; }
            }

            internal override string Name
            {
                get { return "i.indname"; }
            }

            /// <summary>
            /// Unlike the z/OS kinds, this does not accept a null record; UDB indexes are not
            /// pre-seeded. NLEAF, SEQUENTIAL_PAGES and DENSITY go through Convert.ToInt64, while
            /// the other counters are cast to long directly.
            /// </summary>
            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                NLeaf = Convert.ToInt64( iRecord["NLEAF"] );
                NLevels = (short)iRecord["NLEVELS"];
                FirstKeyCard = (long)iRecord["FIRSTKEYCARD"];
                First2KeyCard = (long)iRecord["FIRST2KEYCARD"];
                First3KeyCard = (long)iRecord["FIRST3KEYCARD"];
                First4KeyCard = (long)iRecord["FIRST4KEYCARD"];
                FullKeyCard = (long)iRecord["FULLKEYCARD"];
                ClusterRatio = (short)iRecord["CLUSTERRATIO"];
                ClusterFactor = (double)iRecord["CLUSTERFACTOR"];
                SequentialPages = Convert.ToInt64( iRecord["SEQUENTIAL_PAGES"] );
                Density = Convert.ToInt64( iRecord["DENSITY"] );
                PageFetchPairs = (string)iRecord["PAGE_FETCH_PAIRS"];
                NumRIDs = (long)iRecord["NUMRIDS"];
                NumRIDsDeleted = (long)iRecord["NUMRIDS_DELETED"];
                NumEmptyLeafs = (long)iRecord["NUM_EMPTY_LEAFS"];
                AverageRandomFetchPages = (double)iRecord["AVERAGE_RANDOM_FETCH_PAGES"];
                AverageRandomPages = (double)iRecord["AVERAGE_RANDOM_PAGES"];
                AverageSequenceGap = (double)iRecord["AVERAGE_SEQUENCE_GAP"];
                AverageSequenceFetchGap = (double)iRecord["AVERAGE_SEQUENCE_FETCH_GAP"];
                AverageSequencePages = (double)iRecord["AVERAGE_SEQUENCE_PAGES"];
                AverageSequenceFetchPages = (double)iRecord["AVERAGE_SEQUENCE_FETCH_PAGES"];
                // Read only on V9, where Query selected these columns.
                if( V9 )
                {
                    AvgPartitionClusterRatio = (short)iRecord["AVGPARTITION_CLUSTERRATIO"];
                    AvgPartitionClusterFactor = (double)iRecord["AVGPARTITION_CLUSTERFACTOR"];
                    AvgPartitionPageFetchPairs = (string)iRecord["AVGPARTITION_PAGE_FETCH_PAIRS"];
                    DataPartitionClusterFactor = (double)iRecord["DATAPARTITION_CLUSTERFACTOR"];
                    IndCard = (long)iRecord["INDCARD"];
                }
            }

            /// <summary>
            /// Index ID built from the trimmed INDSCHEMA and INDNAME.
            /// </summary>
            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["INDSCHEMA"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["INDNAME"]).TrimEnd(), SQLObject.Index );
            }

            public override object Clone()
            {
                return this;
            }
        }

        /// <summary>
        /// z/OS LOB table-space statistics from sysibm.syslobstats, joined to sysibm.systables so
        /// each row can be filtered by its owning table and attached to it.
        /// </summary>
        [Serializable]
        class LOBStats_ZOS : Stats_ZOS
        {
            DateTime m_dtStatsTime;
            int m_nAvgSize;
            int m_nFreeSpace;
            decimal m_nOrgRatio;
            char m_chIBMReqd;

            public DateTime StatsTime { get { return m_dtStatsTime; } set { m_dtStatsTime = value; } }
            public int AvgSize { get { return m_nAvgSize; } set { m_nAvgSize = value; } }
            public int FreeSpace { get { return m_nFreeSpace; } set { m_nFreeSpace = value; } }
            public decimal OrgRatio { get { return m_nOrgRatio; } set { m_nOrgRatio = value; } }
            public char IBMReqd { get { return m_chIBMReqd; } set { m_chIBMReqd = value; } }

            /// <summary>
            /// Inserts one syslobstats row for the mapped ID. The LOB ID's parent is its database
            /// and its own name is the LOB space, so dbname and name come from those. ORGRATIO uses
            /// the invariant culture, so its decimal separator is a dot.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedIndex = ssb.GetMappedOrEqual( m_iId );
                ssb.AppendFormat( null,
                    "INSERT INTO sysibm.syslobstats (dbname,name,statstime, avgsize, freespace, orgratio, ibmreqd)\r\n" +
                    "SELECT {0},{1},{2},{3},{4},{5},'{6}' FROM sysibm.sysdummy1",
CNSTextHelper.QuoteSingle( dictMappedIndex.Parent.Name ),
CNSTextHelper.QuoteSingle( dictMappedIndex.Name ),
CNSTextHelper.QuoteSingle( StatsTime.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
AvgSize,
FreeSpace,
OrgRatio.ToString( System.Globalization.CultureInfo.InvariantCulture ),
IBMReqd
 );
                ssb.AddTerminator();
            }

            /// <summary>
            /// The filter columns come from the joined systables row, so the table grouping from
            /// GatherStatistics selects the LOB rows of the chosen tables.
            /// </summary>
            internal override string Query
            {
                get
                {
                    return "SELECT SYSIBM.RTRIM(l.dbname) as dbname, SYSIBM.RTRIM(l.name) as name, l.statstime, l.avgsize, l.freespace, l.orgratio, l.ibmreqd,\r\n" +
                        "  SYSIBM.RTRIM(t.creator) AS tbcreator, t.name AS tbname\r\n" +
                        "FROM sysibm.syslobstats l\r\n" +
                        "INNER JOIN sysibm.systables t\r\n" +
                        "  ON  t.dbname = l.dbname\r\n" +
                        "  AND t.tsname = l.name\r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "t.creator"; }
            }

            internal override string Name
            {
                get { return "t.name"; }
            }

            /// <summary>
            /// Has no null check; LOB statistics are only ever created from rows.
            /// </summary>
            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                StatsTime = (DateTime)iRecord["STATSTIME"];
                AvgSize = (int)iRecord["AVGSIZE"];
                FreeSpace = (int)iRecord["FREESPACE"];
                OrgRatio = (decimal)iRecord["ORGRATIO"];
                IBMReqd = ((string)iRecord["IBMREQD"])[0];
            }

            /// <summary>
            /// LOB ID built with the database as parent and the LOB space name as its own name.
            /// </summary>
            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["DBNAME"]).TrimEnd(), SQLObject.Database, ((string)iRecord["NAME"]).TrimEnd(), SQLObject.LobColumn );
            }

            /// <summary>
            /// Builds the owning table ID from the joined creator and name, which routes the row
            /// into that table's Children.
            /// </summary>
            internal override NodeId ExrtactParentID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["TBCREATOR"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["TBNAME"]).TrimEnd(), SQLObject.Table );
            }

            public override object Clone()
            {
                return this;
            }
        }

        /// <summary>
        /// UDB routine statistics from sysstat.routines for both functions and procedures, scripted
        /// as an UPDATE matched on schema and specific name.
        /// </summary>
        [Serializable]
        class RoutineStats_UDB : Stats_UDB
        {
            double m_nIOsPerINVOC;
            double m_nInstsPerINVOC;
            double m_nIOsPerArgByte;
            double m_nInstsPerArgByte;
            short m_nPercentArgBytes;
            double m_nInitialIOs;
            double m_nInitialInsts;
            long m_nCardinality;
            double m_nSelectivity;

            public double IOsPerINVOC { get { return m_nIOsPerINVOC; } set { m_nIOsPerINVOC = value; } }
            public double InstsPerINVOC { get { return m_nInstsPerINVOC; } set { m_nInstsPerINVOC = value; } }
            public double IOsPerArgByte { get { return m_nIOsPerArgByte; } set { m_nIOsPerArgByte = value; } }
            public double InstsPerArgByte { get { return m_nInstsPerArgByte; } set { m_nInstsPerArgByte = value; } }
            public short PercentArgBytes { get { return m_nPercentArgBytes; } set { m_nPercentArgBytes = value; } }
            public double InitialIOs { get { return m_nInitialIOs; } set { m_nInitialIOs = value; } }
            public double InitialInsts { get { return m_nInitialInsts; } set { m_nInitialInsts = value; } }
            public long Cardinality { get { return m_nCardinality; } set { m_nCardinality = value; } }
            public double Selectivity { get { return m_nSelectivity; } set { m_nSelectivity = value; } }

            /// <summary>
            /// The SET list is written in one append and the WHERE clause in a second, then the
            /// terminator. PERCENT_ARGBYTES and CARDINALITY are written as plain integers; the rest
            /// go through Num2Str.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedRoutine = ssb.GetMappedOrEqual( m_iId );
                ssb.AppendFormat( null,
                    "UPDATE sysstat.routines SET\r\n" +
                    "  ios_per_invoc =\t\t{0},\r\n" +
                    "  insts_per_invoc =\t{1},\r\n" +
                    "  ios_per_argbyte =\t{2},\r\n" +
                    "  insts_per_argbyte =\t{3},\r\n" +
                    "  percent_argbytes =\t{4},\r\n" +
                    "  initial_ios =\t\t{5},\r\n" +
                    "  initial_insts =\t\t{6},\r\n" +
                    "  cardinality =\t\t{7},\r\n" +
                    "  selectivity =\t\t{8}",
                    Num2Str( IOsPerINVOC ),
                    Num2Str( InstsPerINVOC ),
                    Num2Str( IOsPerArgByte ),
                    Num2Str( InstsPerArgByte ),
                    PercentArgBytes,
                    Num2Str( InitialIOs ),
                    Num2Str( InitialInsts ),
                    Cardinality,
                    Num2Str( Selectivity ) );

                ssb.AppendFormat( null,
                    "\r\nWHERE routineschema = {0} AND specificname = {1}",
                    CNSTextHelper.QuoteSingle( dictMappedRoutine.Owner ),
                    CNSTextHelper.QuoteSingle( dictMappedRoutine.Name ) );
                ssb.AddTerminator();
            }

            internal override string Query
            {
                get
                {
                    return "SELECT routineschema, specificname, routinetype,\r\n" +
                        "  ios_per_invoc,\r\n" +
                        "  insts_per_invoc,\r\n" +
                        "  ios_per_argbyte,\r\n" +
                        "  insts_per_argbyte,\r\n" +
                        "  percent_argbytes,\r\n" +
                        "  initial_ios,\r\n" +
                        "  initial_insts,\r\n" +
                        "  cardinality,\r\n" +
                        "  selectivity\r\n" +
                        "FROM sysstat.routines\r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "routineschema"; }
            }

            internal override string Name
            {
                get { return "specificname"; }
            }

            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                IOsPerINVOC = (double)iRecord["IOS_PER_INVOC"];
                InstsPerINVOC = (double)iRecord["INSTS_PER_INVOC"];
                IOsPerArgByte = (double)iRecord["IOS_PER_ARGBYTE"];
                InstsPerArgByte = (double)iRecord["INSTS_PER_ARGBYTE"];
                PercentArgBytes = (short)iRecord["PERCENT_ARGBYTES"];
                InitialIOs = (double)iRecord["INITIAL_IOS"];
                InitialInsts = (double)iRecord["INITIAL_INSTS"];
                Cardinality = (long)iRecord["CARDINALITY"];
                Selectivity = (double)iRecord["SELECTIVITY"];
            }

            /// <summary>
            /// ROUTINETYPE starting with F gives a function ID, and anything else a procedure ID.
            /// Unlike the schema, SPECIFICNAME is not trimmed.
            /// </summary>
            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["ROUTINESCHEMA"]).TrimEnd(), SQLObject.Schema, (string)iRecord["SPECIFICNAME"],
                    ((string)iRecord["ROUTINETYPE"])[0] == 'F' ? SQLObject.UserDefinedFunction : SQLObject.StoredProcedure );
            }

            public override object Clone()
            {
                return this;
            }
        }

        /// <summary>
        /// z/OS table-level values held in sysibm.systables, scripted as one UPDATE of the target
        /// table's row.
        /// </summary>
        [Serializable]
        class TableStatsEx_ZOS : Stats_ZOS
        {
            [Serializable]
            internal struct TableZosStats
            {
                double m_nSPACEF;
                double m_nNPAGESF;
                double m_nCARDF;
                DateTime m_nSTATSTIME;
                short m_nPCTROWCOMP;
                int m_nNPAGES;
                short m_nPCTPAGES;

                public double SPACEF { get { return m_nSPACEF; } set { m_nSPACEF = value; } }
                public double NPAGESF { get { return m_nNPAGESF; } set { m_nNPAGESF = value; } }
                public double CARDF { get { return m_nCARDF; } set { m_nCARDF = value; } }
                public DateTime STATSTIME { get { return m_nSTATSTIME; } set { m_nSTATSTIME = value; } }
                public short PCTROWCOMP { get { return m_nPCTROWCOMP; } set { m_nPCTROWCOMP = value; } }
                public int NPAGES { get { return m_nNPAGES; } set { m_nNPAGES = value; } }
                public short PCTPAGES { get { return m_nPCTPAGES; } set { m_nPCTPAGES = value; } }
            }

            TableZosStats m_TableStats;

            public TableZosStats TableStats
            {
                get { return m_TableStats; }
            }

            /// <summary>
            /// Children is overridden to null, so this kind never collects column or LOB rows; they
            /// go to the TableStats_ZOS object in the same list.
            /// </summary>
            public override IDictionary<NodeId, Stats> Children
            {
                get
                {
                    return null;
                }
            }

            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedTable = ssb.GetMappedOrEqual( m_iId );
                ssb.AppendFormat( null,
                    "UPDATE SYSIBM.SYSTABLES\r\n" +
                    "  SET SPACEF = {2}, NPAGESF = {3}, CARDF = {4}, STATSTIME = {5}, PCTROWCOMP = {6}, NPAGES = {7}, PCTPAGES = {8}\r\n" +
                    "  WHERE CREATOR = {0} AND NAME = {1}",
CNSTextHelper.QuoteSingle( dictMappedTable.Owner ),
CNSTextHelper.QuoteSingle( dictMappedTable.Name ),
Num2Str( m_TableStats.SPACEF ),
Num2Str( m_TableStats.NPAGESF ),
Num2Str( m_TableStats.CARDF ),
CNSTextHelper.QuoteSingle( m_TableStats.STATSTIME.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
m_TableStats.PCTROWCOMP,
m_TableStats.NPAGES,
m_TableStats.PCTPAGES
 );
                ssb.AddTerminator();
            }

            internal override string Query
            {
                get
                {
                    return "SELECT creator, name, SPACEF, NPAGESF, CARDF, STATSTIME, PCTROWCOMP, NPAGES, PCTPAGES\r\n" +
                        "FROM sysibm.systables \r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "creator"; }
            }

            internal override string Name
            {
                get { return "name"; }
            }

            /// <summary>
            /// A null record, from pre-seeding, only sets the ID; a row replaces the whole value
            /// struct.
            /// </summary>
            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                if( iRecord != null )
                {
                    m_TableStats = new TableZosStats();
                    m_TableStats.CARDF = (double)iRecord["CARDF"];
                    m_TableStats.NPAGES = (int)iRecord["NPAGES"];
                    m_TableStats.NPAGESF = (double)iRecord["NPAGESF"];
                    m_TableStats.PCTPAGES = (short)iRecord["PCTPAGES"];
                    m_TableStats.PCTROWCOMP = (short)iRecord["PCTROWCOMP"];
                    m_TableStats.SPACEF = (double)iRecord["SPACEF"];
                    m_TableStats.STATSTIME = (DateTime)iRecord["STATSTIME"];
                }
            }

            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["CREATOR"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["NAME"]).TrimEnd(), SQLObject.Table );
            }

            public override object Clone()
            {
                return this;
            }
        }

        /// <summary>
        /// UDB table statistics from sysstat.tables. Also serves as the parent that collects the
        /// table's column statistics and scripts them after its own UPDATE.
        /// </summary>
        [Serializable]
        class TableStats_UDB : Stats_UDB
        {
            long m_nCard;
            long m_nNpages;
            long m_nFpages;
            long m_nOverflow;
            bool m_bClustered;
            long m_nActiveBlocks;
            short m_nAvgCompressedRowSize;
            float m_nAvgRowCompressionRatio;
            short m_nAvgRowSize;
            float m_nPCTRowsCompressed;
            short m_nPCTPagesSaved;
            /// <summary>
            /// Column statistics attached by ExtractListOfType, keyed by column ID.
            /// </summary>
            readonly Dictionary<NodeId, Stats> m_dictChildren = new Dictionary<NodeId, Stats>();

            public long Card { get { return m_nCard; } set { m_nCard = value; } }
            public long Npages { get { return m_nNpages; } set { m_nNpages = value; } }
            public long Fpages { get { return m_nFpages; } set { m_nFpages = value; } }
            public long Overflow { get { return m_nOverflow; } set { m_nOverflow = value; } }
            public bool Clustered { get { return m_bClustered; } set { m_bClustered = value; } }
            public long ActiveBlocks { get { return m_nActiveBlocks; } set { m_nActiveBlocks = value; } }
            public short AvgCompressedRowSize { get { return m_nAvgCompressedRowSize; } set { m_nAvgCompressedRowSize = value; } }
            public float AvgRowCompressionRatio { get { return m_nAvgRowCompressionRatio; } set { m_nAvgRowCompressionRatio = value; } }
            public short AvgRowSize { get { return m_nAvgRowSize; } set { m_nAvgRowSize = value; } }
            public float PCTRowsCompressed { get { return m_nPCTRowsCompressed; } set { m_nPCTRowsCompressed = value; } }
            public short PCTPagesSaved { get { return m_nPCTPagesSaved; } set { m_nPCTPagesSaved = value; } }

            public override IDictionary<NodeId, Stats> Children
            {
                get
                {
                    return m_dictChildren;
                }
            }

            /// <summary>
            /// Writes the base SET list, an optional V9 part beginning with a comma, then the WHERE
            /// clause and terminator. The children's statements follow, so the table update
            /// precedes its column updates.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedTable = ssb.GetMappedOrEqual( m_iId );
                ssb.AppendFormat( null,
                    "UPDATE sysstat.tables SET\r\n" +
                    "  card =\t\t{0},\r\n" +
                    "  npages =\t{1},\r\n" +
                    "  fpages =\t{2},\r\n" +
                    "  overflow =\t{3}",
Card,
Npages,
Fpages,
Overflow
 );

                if( V9 )
                {
                    ssb.AppendFormat( null, 
                        ",\r\n" +
                        "  active_blocks =\t\t{0},\r\n" +
                        "  avgcompressedrowsize =\t{1},\r\n" +
                        "  avgrowcompressionratio =\t{2},\r\n" +
                        "  pctrowscompressed =\t{3},\r\n" +
                        "  pctpagessaved =\t\t{4}",
ActiveBlocks,
AvgCompressedRowSize,
Num2Str( AvgRowCompressionRatio ),
Num2Str( PCTRowsCompressed ),
PCTPagesSaved
 );
                }

                ssb.AppendFormat( null,
                    "\r\nWHERE tabschema = {0} AND tabname = {1}",
                    CNSTextHelper.QuoteSingle( dictMappedTable.Owner ),
                    CNSTextHelper.QuoteSingle( dictMappedTable.Name )
                    );
                ssb.AddTerminator();

                // Children are scripted into the same builder, so their statements become part of
                // this table's BuiltScriptList in ScriptStatistics.
                foreach( Stats childStat in Children.Values )
                {
                    childStat.Script( ssb );
                }
            }

            internal override string Query
            {
                get
                {
                    // The V9 query adds six columns, which the V9 branch of SetStats reads.
                    if( !V9 )
                        return "SELECT tabschema, tabname,\r\n" +
                            "  card, npages, fpages, overflow, clustered\r\n" +
                            "FROM sysstat.tables\r\n" +
                            "WHERE {0}";
                    else
                        return "SELECT tabschema, tabname,\r\n" +
                            "  card, npages, fpages, overflow, clustered,\r\n" +
                            "  active_blocks, avgcompressedrowsize, avgrowcompressionratio, \r\n" +
                            "  avgrowsize, pctrowscompressed, pctpagessaved\r\n" +
                            "FROM sysstat.tables\r\n" +
                            "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "tabschema"; }
            }

            internal override string Name
            {
                get { return "tabname"; }
            }

            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                Card = (long)iRecord["CARD"];
                Npages = Convert.ToInt64( iRecord["NPAGES"] );
                Fpages = Convert.ToInt64( iRecord["FPAGES"] );
                Overflow = Convert.ToInt64( iRecord["OVERFLOW"] );
                // A null CLUSTERED leaves Clustered at its previous value, false for a new object;
                // otherwise a leading Y gives true.
                if ( iRecord["CLUSTERED"] != DBNull.Value )
                    Clustered = ( (string)iRecord["CLUSTERED"] )[0] == 'Y';

                if( V9 )
                {
                    ActiveBlocks = (long)iRecord["ACTIVE_BLOCKS"];
                    AvgCompressedRowSize = (short)iRecord["AVGCOMPRESSEDROWSIZE"];
                    AvgRowCompressionRatio = (float)iRecord["AVGROWCOMPRESSIONRATIO"];
                    AvgRowSize = (short)iRecord["AVGROWSIZE"];
                    PCTRowsCompressed = (float)iRecord["PCTROWSCOMPRESSED"];
                    PCTPagesSaved = (short)iRecord["PCTPAGESSAVED"];
                }
            }

            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["TABSCHEMA"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["TABNAME"]).TrimEnd(), SQLObject.Table );
            }

            /// <summary>
            /// Copies the scalar values and ID into a new object; the copy starts with an empty
            /// Children dictionary.
            /// </summary>
            public override object Clone()
            {
                TableStats_UDB clone = new TableStats_UDB();
                clone.Card = Card;
                clone.Npages = Npages;
                clone.Fpages = Fpages;
                clone.Overflow = Overflow;
                clone.Clustered = Clustered;
                clone.ActiveBlocks = ActiveBlocks;
                clone.AvgCompressedRowSize = AvgCompressedRowSize;
                clone.AvgRowCompressionRatio = AvgRowCompressionRatio;
                clone.AvgRowSize = AvgRowSize;
                clone.PCTRowsCompressed = PCTRowsCompressed;
                clone.PCTPagesSaved = PCTPagesSaved;
                
                clone.m_iId = m_iId;
                return clone;
            }
        }

        /// <summary>
        /// Per-partition z/OS table statistics from sysibm.systabstats. Also serves as the parent
        /// that collects the table's column and LOB statistics.
        /// </summary>
        [Serializable]
        class TableStats_ZOS : Stats_ZOS
        {
            [Serializable]
            struct PerPartition
            {
                int m_nCard;
                int m_nNPages;
                short m_nPCTPages;
                int m_nNActive;
                short m_nPCTRowComp;
                DateTime m_dtStatsTime;
                double m_nCardF;
                char m_chIBMReqd;

                public int Card { get { return m_nCard; } set { m_nCard = value; } }
                public int NPages { get { return m_nNPages; } set { m_nNPages = value; } }
                public short PCTPages { get { return m_nPCTPages; } set { m_nPCTPages = value; } }
                public int NActive { get { return m_nNActive; } set { m_nNActive = value; } }
                public short PCTRowComp { get { return m_nPCTRowComp; } set { m_nPCTRowComp = value; } }
                public DateTime StatsTime { get { return m_dtStatsTime; } set { m_dtStatsTime = value; } }
                public double CardF { get { return m_nCardF; } set { m_nCardF = value; } }
                public char IBMReqd { get { return m_chIBMReqd; } set { m_chIBMReqd = value; } }
            }

            readonly Dictionary<NodeId, Stats> m_dictChildren = new Dictionary<NodeId, Stats>();
            /// <summary>
            /// Maps partition number to values; a repeated partition for the same object makes
            /// Dictionary.Add throw.
            /// </summary>
            readonly Dictionary<short, PerPartition> m_dictPartitions = new Dictionary<short, PerPartition>();

            public override IDictionary<NodeId, Stats> Children
            {
                get
                {
                    return m_dictChildren;
                }
            }

            /// <summary>
            /// Order matters here. Old systabstats rows are deleted and new ones inserted per
            /// partition. Then old syscolstats and syslobstats rows for the table are deleted. Only
            /// after that do the children emit their INSERT statements, so the deletes do not
            /// remove the rows being copied.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedTable = ssb.GetMappedOrEqual( m_iId );

                if( m_dictPartitions.Count > 0 )
                {
                    ssb.AppendFormat( null, "DELETE FROM sysibm.systabstats\r\nWHERE owner = {0} AND name = {1}",
                        CNSTextHelper.QuoteSingle( dictMappedTable.Owner ),
                        CNSTextHelper.QuoteSingle( dictMappedTable.Name ) );
                    ssb.AddTerminator();
                }

                foreach( KeyValuePair<short, PerPartition> kvp in m_dictPartitions )
                {
                    PerPartition values = kvp.Value;

                    // dbname and tsname are not copied from the source. The INSERT selects them
                    // from the target's own systables row, so nothing is inserted when the target
                    // has no such table.
                    ssb.AppendFormat( null, 
                        "INSERT INTO sysibm.systabstats\r\n" +
                        "  (owner, name, dbname, tsname, partition, card, npages, pctpages, nactive, pctrowcomp, statstime, cardf, ibmreqd)\r\n" +
                        "  SELECT creator, name, dbname, tsname, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, '{10}' FROM sysibm.systables WHERE creator = {0} AND name = {1}",
CNSTextHelper.QuoteSingle( dictMappedTable.Owner ),
CNSTextHelper.QuoteSingle( dictMappedTable.Name ),
kvp.Key,
values.Card,
values.NPages,
values.PCTPages,
values.NActive,
values.PCTRowComp,
CNSTextHelper.QuoteSingle( values.StatsTime.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
Num2Str( values.CardF ),
values.IBMReqd );
                    ssb.AddTerminator();
                }

                // The column and LOB deletes also depend on the partition test. A table without
                // systabstats rows keeps its existing column and LOB rows, while its children's
                // INSERT statements are still emitted.
                if( m_dictPartitions.Count > 0 )
                {
                    ssb.AppendFormat( null, "DELETE FROM sysibm.syscolstats\r\nWHERE tbowner = {0} AND tbname = {1}",
                        CNSTextHelper.QuoteSingle( dictMappedTable.Owner ),
                        CNSTextHelper.QuoteSingle( dictMappedTable.Name ) );
                    ssb.AddTerminator();

                    ssb.AppendFormat( null, "DELETE FROM sysibm.syslobstats l\r\n" +
                        "WHERE EXISTS ( SELECT 1 FROM sysibm.systables t\r\n" +
                        "  WHERE t.dbname = l.dbname AND t.tsname = l.name\r\n" +
                        "  AND t.creator = {0} AND t.name = {1})",
                        CNSTextHelper.QuoteSingle( dictMappedTable.Owner ),
                        CNSTextHelper.QuoteSingle( dictMappedTable.Name ) );
                    ssb.AddTerminator();
                }

                foreach( Stats childStat in Children.Values )
                {
                    childStat.Script( ssb );
                }

            }

            internal override string Query
            {
                get
                {
                    return "SELECT owner, name, partition, card, npages, pctpages, nactive, pctrowcomp, statstime, cardf, ibmreqd\r\n" +
                        "FROM sysibm.systabstats\r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "owner"; }
            }

            internal override string Name
            {
                get { return "name"; }
            }

            /// <summary>
            /// A null record, from pre-seeding, only sets the ID; each row adds one partition.
            /// </summary>
            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                if( iRecord != null )
                {
                    PerPartition values = new PerPartition();
                    values.Card = (int)iRecord["CARD"];
                    values.NPages = (int)iRecord["NPAGES"];
                    values.PCTPages = (short)iRecord["PCTPAGES"];
                    values.NActive = (int)iRecord["NACTIVE"];
                    values.PCTRowComp = (short)iRecord["PCTROWCOMP"];
                    values.StatsTime = (DateTime)iRecord["STATSTIME"];
                    values.CardF = (double)iRecord["CARDF"];
                    values.IBMReqd = ( (string)iRecord["IBMREQD"] )[0];
                    m_dictPartitions.Add( (short)iRecord["PARTITION"], values );
                }
            }

            /// <summary>
            /// Table ID built from the trimmed OWNER and NAME.
            /// </summary>
            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["OWNER"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["NAME"]).TrimEnd(), SQLObject.Table );
            }

            public override object Clone()
            {
                return this;
            }
        }

        /// <summary>
        /// UDB column statistics from sysstat.columns, attached under the table's TableStats_UDB
        /// and scripted as UPDATE statements matched on table and column.
        /// </summary>
        [Serializable]
        class ColumnStats_UDB : Stats_UDB
        {
            long m_nColCard;
            string m_sHigh2Key;
            string m_sLow2Key;
            int m_nAvgColLen;
            long m_nNumNulls;
            short m_nSubCount;
            short m_nSubDelimLength;

            public long ColCard { get { return m_nColCard; } set { m_nColCard = value; } }
            public string High2Key { get { return m_sHigh2Key; } set { m_sHigh2Key = value; } }
            public string Low2Key { get { return m_sLow2Key; } set { m_sLow2Key = value; } }
            public int AvgColLen { get { return m_nAvgColLen; } set { m_nAvgColLen = value; } }
            public long NumNulls { get { return m_nNumNulls; } set { m_nNumNulls = value; } }
            public short SubCount { get { return m_nSubCount; } set { m_nSubCount = value; } }
            public short SubDelimLength { get { return m_nSubDelimLength; } set { m_nSubDelimLength = value; } }

            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedColumn = ssb.GetMappedOrEqual( m_iId );

                // The mapped column's parent supplies the table schema and name for the WHERE
                // clause shared by both statements.
                string sWhere = string.Format( "\r\nWHERE tabschema = {0} AND tabname = {1} AND colname = {2}",
                        CNSTextHelper.QuoteSingle( dictMappedColumn.Parent.Owner ),
                        CNSTextHelper.QuoteSingle( dictMappedColumn.Parent.Name ),
                        CNSTextHelper.QuoteSingle( dictMappedColumn.Name )
                        );
                // When either key is present, a first UPDATE sets both keys to null before the
                // second UPDATE writes all values.
                if( m_sHigh2Key != null || m_sLow2Key != null )
                {
                    ssb.Append( "UPDATE sysstat.columns SET" );
                    ssb.Append( " high2key = null, low2key = null" );
                    ssb.Append( sWhere );
                    ssb.AddTerminator();
                }

                ssb.Append( "UPDATE sysstat.columns SET" );
                ssb.AppendFormat( null, "\r\n" +
                    "colcard =\t{0},\r\n" +
                    "  high2key =\t{1},\r\n" +
                    "  low2key =\t{2},\r\n" +
                    "  avgcollen =\t{3},\r\n" +
                    "  numnulls =\t{4},\r\n" +
                    "  sub_count =\t{5},\r\n" +
                    "  sub_delim_length =\t{6}",
   ColCard,
   Key2String( m_sHigh2Key ),
   Key2String( m_sLow2Key ),
   AvgColLen,
   NumNulls,
   SubCount,
   SubDelimLength
);
                ssb.Append( sWhere );
                ssb.AddTerminator();
            }

            /// <summary>
            /// Turns a key into a SQL literal: null gives null, empty gives '', and a string made
            /// only of NUL characters gives a varchar literal of zeros. Anything else goes through
            /// CNSTextHelper.QuoteSingle.
            /// </summary>
            static string Key2String( string sKey )
            {
                if( sKey == null )
                {
                    return "null";
                }

                if( sKey.Length == 0 )
                {
                    return "''";
                }

                if( sKey[0] == '\0' )
                {
                    bool bAllSlashZeroes = true;
                    for( int i = 1; i < sKey.Length; i++ )
                    {
                        if( sKey[i] != '\0' )
                        {
                            bAllSlashZeroes = false;
                            break;
                        }
                    }

                    if( bAllSlashZeroes )
                    {
                        // Two zero digits per character: a key of three NUL characters becomes
                        // varchar(x'000000').
                        return string.Format( "varchar(x'{0}')", new String( '0', sKey.Length * 2 ) );
                    }
                }

                return CNSTextHelper.QuoteSingle( sKey );
            }

            internal override string Query
            {
                get
                {
                    return "SELECT tabschema, tabname, colname,\r\n" +
                        "  colcard, high2key, low2key, avgcollen, numnulls, sub_count, sub_delim_length\r\n" +
                        "FROM sysstat.columns\r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "tabschema"; }
            }

            internal override string Name
            {
                get { return "tabname"; }
            }

            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                ColCard = (long)iRecord["COLCARD"];
                // CNSLoader.NotDBNullString converts the raw value to a string, and UnquoteIfCan
                // removes one pair of surrounding quotes before the key is kept.
                High2Key = UnquoteIfCan( CNSLoader.NotDBNullString( iRecord["HIGH2KEY"] ) );
                Low2Key = UnquoteIfCan( CNSLoader.NotDBNullString( iRecord["LOW2KEY"] ) );
                AvgColLen = (int)iRecord["AVGCOLLEN"];
                NumNulls = (long)iRecord["NUMNULLS"];
                SubCount = (short)iRecord["SUB_COUNT"];
                SubDelimLength = (short)iRecord["SUB_DELIM_LENGTH"];
            }

            /// <summary>
            /// The column ID joins schema, table and column with the NodeId + operator, so its
            /// Parent is the table.
            /// </summary>
            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["TABSCHEMA"]).TrimEnd(), SQLObject.Schema )
                    + NodeId.Create( ((string)iRecord["TABNAME"]).TrimEnd(), SQLObject.Table )
                    + NodeId.Create( ((string)iRecord["COLNAME"]).TrimEnd(), SQLObject.Column );
            }

            /// <summary>
            /// Uses the parent of the ID set by SetStats. ExtractListOfType calls SetStats first,
            /// so the row columns are read only when no ID was set.
            /// </summary>
            internal override NodeId ExrtactParentID( IDataRecord iRecord )
            {
                if( m_iId != null )
                    return m_iId.Parent;
                return NodeId.Create( ((string)iRecord["TABSCHEMA"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["TABNAME"]).TrimEnd(), SQLObject.Table );
            }

            /// <summary>
            /// Copies all values and the ID into a new object.
            /// </summary>
            public override object Clone()
            {
                ColumnStats_UDB clone = new ColumnStats_UDB();
                clone.AvgColLen = AvgColLen;
                clone.ColCard = ColCard;
                clone.High2Key = High2Key;
                clone.Low2Key = Low2Key;
                clone.NumNulls = NumNulls;
                clone.SubCount = SubCount;
                clone.SubDelimLength = SubDelimLength;
                clone.m_iId = m_iId;
                return clone;
            }
        }

        /// <summary>
        /// Per-partition z/OS column statistics from sysibm.syscolstats, attached under the table
        /// and written back as one INSERT per partition.
        /// </summary>
        [Serializable]
        class ColumnStats_ZOS : Stats_ZOS
        {
            [Serializable]
            struct PerPartition
            {
                byte[] m_arHighKey;
                byte[] m_arHigh2Key;
                byte[] m_arLowKey;
                byte[] m_arLow2Key;
                int m_nColCard;
                DateTime m_dtStatsTime;
                byte[] m_arColCardData;
                char m_chStatsFormat;
                char m_chIBMReqd;

                public byte[] HighKey { get { return m_arHighKey; } set { m_arHighKey = value; } }
                public byte[] High2Key { get { return m_arHigh2Key; } set { m_arHigh2Key = value; } }
                public byte[] LowKey { get { return m_arLowKey; } set { m_arLowKey = value; } }
                public byte[] Low2Key { get { return m_arLow2Key; } set { m_arLow2Key = value; } }
                public int ColCard { get { return m_nColCard; } set { m_nColCard = value; } }
                public DateTime StatsTime { get { return m_dtStatsTime; } set { m_dtStatsTime = value; } }
                public byte[] ColCardData { get { return m_arColCardData; } set { m_arColCardData = value; } }
                public char StatsFormat { get { return m_chStatsFormat; } set { m_chStatsFormat = value; } }
                public char IBMReqd { get { return m_chIBMReqd; } set { m_chIBMReqd = value; } }
            }

            readonly Dictionary<short, PerPartition> m_dictPartitions = new Dictionary<short, PerPartition>();

            /// <summary>
            /// Emits no DELETE; the parent TableStats_ZOS deletes the table's syscolstats rows
            /// before its children are scripted. Binary values use the Stats_ZOS Key2String, and
            /// STATS_FORMAT and IBMREQD become quoted one-character literals.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedColumn = ssb.GetMappedOrEqual( m_iId );

                foreach( KeyValuePair<Int16, PerPartition> kvp in m_dictPartitions )
                {
                    PerPartition values = kvp.Value;

                    ssb.AppendFormat( null,
                        "INSERT INTO sysibm.syscolstats (tbowner,tbname,name,partition,highkey,high2key,lowkey,low2key,\r\n" +
                        "  colcard,statstime,colcarddata,stats_format,ibmreqd)\r\n" +
                        "SELECT {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},'{11}','{12}' FROM sysibm.sysdummy1",
CNSTextHelper.QuoteSingle( dictMappedColumn.Parent.Owner ),
CNSTextHelper.QuoteSingle( dictMappedColumn.Parent.Name ),
CNSTextHelper.QuoteSingle( dictMappedColumn.Name ),
kvp.Key,
Key2String( values.HighKey ),
Key2String( values.High2Key ),
Key2String( values.LowKey ),
Key2String( values.Low2Key ),
values.ColCard,
CNSTextHelper.QuoteSingle( values.StatsTime.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
Key2String( values.ColCardData ),
values.StatsFormat,
values.IBMReqd );
                    ssb.AddTerminator();
                }
            }

            /// <summary>
            /// The keys are trimmed in SQL. Filtering on tbowner and tbname reads every column of
            /// the selected tables.
            /// </summary>
            internal override string Query
            {
                get
                {
                    return "SELECT partition, SYSIBM.RTRIM(tbowner) as tbowner, tbname, name,\r\n" +
                        "     SYSIBM.RTRIM(highkey) as highkey, SYSIBM.RTRIM(high2key) as high2key, SYSIBM.RTRIM(lowkey) as lowkey, SYSIBM.RTRIM(low2key) as low2key,\r\n" +
                        "     colcard, statstime, colcarddata, stats_format, ibmreqd\r\n" +
                        "FROM sysibm.syscolstats\r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "tbowner"; }
            }

            internal override string Name
            {
                get { return "tbname"; }
            }

            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                // Each row adds one partition of this column, keyed by PARTITION.
                PerPartition values = new PerPartition();
                values.HighKey = (byte[])iRecord["HIGHKEY"];
                values.High2Key = (byte[])iRecord["HIGH2KEY"];
                values.LowKey = (byte[])iRecord["LOWKEY"];
                values.Low2Key = (byte[])iRecord["LOW2KEY"];
                values.ColCard = (int)iRecord["COLCARD"];
                values.StatsTime = (DateTime)iRecord["STATSTIME"];
                values.ColCardData = (byte[])iRecord["COLCARDDATA"];
                values.StatsFormat = ( (string)iRecord["STATS_FORMAT"] )[0];
                values.IBMReqd = ( (string)iRecord["IBMREQD"] )[0];
                // Dictionary.Add throws when the same partition is added twice to one object.
                m_dictPartitions.Add( (short)iRecord["PARTITION"], values );
            }

            /// <summary>
            /// Column ID built as schema + table + column, so its Parent is the table.
            /// </summary>
            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["TBOWNER"]).TrimEnd(), SQLObject.Schema )
                    + NodeId.Create( ((string)iRecord["TBNAME"]).TrimEnd(), SQLObject.Table )
                    + NodeId.Create( ((string)iRecord["NAME"]).TrimEnd(), SQLObject.Column );
            }

            internal override NodeId ExrtactParentID( IDataRecord iRecord )
            {
                if( m_iId != null )
                    return m_iId.Parent;
                return NodeId.Create( ((string)iRecord["TBOWNER"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["TBNAME"]).TrimEnd(), SQLObject.Table );
            }

            /// <summary>
            /// Copies the partition entries into a new object; the byte arrays inside them are
            /// shared with the original.
            /// </summary>
            public override object Clone()
            {
                ColumnStats_ZOS clone = new ColumnStats_ZOS();
                foreach( KeyValuePair<short, PerPartition> kvp in m_dictPartitions )
                    clone.m_dictPartitions.Add( kvp.Key, kvp.Value );
                clone.m_iId = m_iId;
                return clone;
            }
        }

        /// <summary>
        /// z/OS column values held in sysibm.syscolumns, scripted as one UPDATE of the target
        /// column row.
        /// </summary>
        [Serializable]
        class ColumnStatsEx_ZOS : Stats_ZOS
        {
            [Serializable]
            struct ColumnPar
            {
                byte[] m_nHigh2Key;
                byte[] m_nLow2Key;
                DateTime m_dtStatsTime;
                double m_nColCardF;
                char m_chStatsFormat;

                public byte[] High2Key { get { return m_nHigh2Key; } set { m_nHigh2Key = value; } }
                public byte[] Low2Key { get { return m_nLow2Key; } set { m_nLow2Key = value; } }
                public double ColCardF { get { return m_nColCardF; } set { m_nColCardF = value; } }
                public DateTime StatsTime { get { return m_dtStatsTime; } set { m_dtStatsTime = value; } }
                public char StatsFormat { get { return m_chStatsFormat; } set { m_chStatsFormat = value; } }
            }

            /// <summary>
            /// A mutable struct field, changed in place through its properties; this works because
            /// it is a field rather than a property.
            /// </summary>
            ColumnPar m_ColParams;
            /// <summary>
            /// STATS_FORMAT is quoted as a one-character string, COLCARDF goes through Num2Str, and
            /// the keys use the Stats_ZOS x'...' form.
            /// </summary>
            public override void Script( StatsScriptBuilder ssb )
            {
                NodeId dictMappedColumn = ssb.GetMappedOrEqual( m_iId );
                ssb.AppendFormat( null,
                    "UPDATE SYSIBM.SYSCOLUMNS\r\n" +
                    "  SET STATS_FORMAT = {3}, COLCARDF = {4}, STATSTIME = {5}, HIGH2KEY = {6}, LOW2KEY = {7}\r\n" +
                    "  WHERE TBCREATOR = {0} AND TBNAME = {1} AND NAME = {2}",
CNSTextHelper.QuoteSingle( dictMappedColumn.Parent.Owner ),
CNSTextHelper.QuoteSingle( dictMappedColumn.Parent.Name ),
CNSTextHelper.QuoteSingle( dictMappedColumn.Name ),
CNSTextHelper.QuoteSingle( m_ColParams.StatsFormat.ToString() ),
Num2Str( m_ColParams.ColCardF ),
CNSTextHelper.QuoteSingle( m_ColParams.StatsTime.ToString( "yyyy-MM-dd HH:mm:ss.ffffff" ) ),
Key2String( m_ColParams.High2Key ),
Key2String( m_ColParams.Low2Key ) );
                ssb.AddTerminator();
            }

            internal override string Query
            {
                get
                {
                    return "SELECT NAME, TBNAME, TBCREATOR, STATS_FORMAT, COLCARDF, STATSTIME, HIGH2KEY, LOW2KEY\r\n" +
                        "FROM sysibm.syscolumns\r\n" +
                        "WHERE {0}";
                }
            }

            internal override string Owner
            {
                get { return "TBCREATOR"; }
            }

            internal override string Name
            {
                get { return "TBNAME"; }
            }

            /// <summary>
            /// Has no null check; this kind is only created from rows.
            /// </summary>
            internal override void SetStats( NodeId iID, IDataRecord iRecord )
            {
                m_iId = iID;
                m_ColParams.High2Key = (byte[])iRecord["HIGH2KEY"];
                m_ColParams.Low2Key = (byte[])iRecord["LOW2KEY"];
                m_ColParams.ColCardF = (double)iRecord["COLCARDF"];
                m_ColParams.StatsTime = (DateTime)iRecord["STATSTIME"];
                m_ColParams.StatsFormat = ( (string)iRecord["STATS_FORMAT"] )[0];
            }

            internal override NodeId ExrtactID( IDataRecord iRecord )
            {
                return NodeId.Create( ((string)iRecord["TBCREATOR"]).TrimEnd(), SQLObject.Schema )
                    + NodeId.Create( ((string)iRecord["TBNAME"]).TrimEnd(), SQLObject.Table )
                    + NodeId.Create( ((string)iRecord["NAME"]).TrimEnd(), SQLObject.Column );
            }

            internal override NodeId ExrtactParentID( IDataRecord iRecord )
            {
                if( m_iId != null )
                    return m_iId.Parent;
                return NodeId.Create( ((string)iRecord["TBCREATOR"]).TrimEnd(), SQLObject.Schema, ((string)iRecord["TBNAME"]).TrimEnd(), SQLObject.Table );
            }

            /// <summary>
            /// Copies the value struct and ID; the key arrays are shared with the original.
            /// </summary>
            public override object Clone()
            {
                ColumnStatsEx_ZOS clone = new ColumnStatsEx_ZOS();
                clone.m_ColParams.High2Key = m_ColParams.High2Key;
                clone.m_ColParams.Low2Key = m_ColParams.Low2Key;
                clone.m_ColParams.ColCardF = m_ColParams.ColCardF;
                clone.m_ColParams.StatsTime = m_ColParams.StatsTime;
                clone.m_ColParams.StatsFormat = m_ColParams.StatsFormat;
                clone.m_iId = m_iId;
                return clone;
            }
        }

        /// <summary>
        /// Script builder passed to every Stats.Script. It maps IDs to the target schema when a
        /// mapper is set, and appends the statement terminator and a blank line after each
        /// statement.
        /// </summary>
        private class StatsScriptBuilder : ScriptBuilder
        {
            readonly ICNSMapper m_iMapper;
            readonly string m_sTerminator;

            /// <summary>
            /// Parameterless form: there is no mapper and no terminator, so IDs pass through
            /// unchanged and AddTerminator writes ';'.
            /// </summary>
            public StatsScriptBuilder()
            {
            }
            /// <summary>
            /// bDirection goes to the ScriptBuilder base. A null sTerminator also falls back to
            /// ';'.
            /// </summary>
            public StatsScriptBuilder( ICNSMapper iMapper, bool bDirection, string sTerminator )
                : base( bDirection )
            {
                m_iMapper = iMapper;
                m_sTerminator = sTerminator;
            }

            /// <summary>
            /// Without a mapper the ID is returned unchanged; otherwise it goes through
            /// MapSchemaToTarget.
            /// </summary>
            public NodeId GetMappedOrEqual( NodeId iFullID )
            {
                return m_iMapper == null ? iFullID : MapSchemaToTarget( iFullID );
            }

            /// <summary>
            /// Map source schmea ( no schema naming, extracted from iSource ) to target object
            /// </summary>
            /// <param name="iSource">Object to map</param>
            /// <returns>Mapping result or null</returns>
            public NodeId MapSchemaToTarget( NodeId iSource )
            {
                //map only schema
                NodeId iSchema = iSource.GetParent( SQLObject.Schema );
                // IDs with no schema ancestor are returned as they are, without consulting the
                // mapper.
                if( iSchema == null )
                {
                    return iSource;
                }
                // The mapper receives the whole ID, not only its schema part, with null as the
                // second argument.
                NodeId iMapped = m_iMapper.GetMappedOrEqual( iSource, null );
                return iMapped;
            }

            /// <summary>
            /// Appends the terminator and then a CRLF blank line, so consecutive statements are
            /// separated by one empty line.
            /// </summary>
            public void AddTerminator()
            {
                if( m_sTerminator == null )
                {
                    Append( ";" );
                }
                else
                {
                    Append( m_sTerminator );
                }
                Append( "\r\n\r\n" );
            }
        }

        #endregion

        /// <summary>
        /// Excluded from serialization. After a round trip, FixPossibleIssues does nothing until
        /// GatherStatistics is called again with a root manager.
        /// </summary>
        [NonSerialized]
        CNS2RootManager m_RootManager;
        /// <summary>
        /// Top-level statistics by object ID: tables, indexes and routines, each with one or more
        /// Stats kinds. It stays null until GatherStatistics runs, and ScriptStatistics reports
        /// that as an error.
        /// </summary>
        Dictionary<NodeId, List<Stats>> m_dictStatistics;
        /// <summary>
        /// Platform of the server last gathered from; it selects the Stats kinds in CreateStats and
        /// the child types in GetChildrenTypes.
        /// </summary>
        DBInd m_indDB;
    }
}
