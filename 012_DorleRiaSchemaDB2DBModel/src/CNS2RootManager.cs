/*
 * Manages a two-sided DB2 schema comparison and migration. It holds a first and a second database
 * node, which the Direction flag can swap, and loads their object trees through CNS2Loader. It
 * then builds the pair tree that matches objects on both sides and generates, splits and runs
 * scripts. Selection comes from a lazily created filter component, and its preview entries drive
 * the migration checks and the data load and unload scripts. A typical caller sets both servers,
 * loads a model, builds the root pair, then calls ScriptGenerate and ScriptExecute. Load and
 * unload scripts are parked in ExternalScriptList so that ScriptExecute can run the unload step
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Quest.Toad.DB2Utility;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Loader;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Base;
using DorleRia.Schema.DB2.DBModel.Properties;
using DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions;

namespace DorleRia.Schema.DB2.DBModel
{
  /// <summary>
  /// Derives from CNSRootManager and overrides its server, filter, loading, script and project
  /// members with DB2 node and pair types such as CNS2Database, CNS2PairDatabase and CNS2Loader.
  /// </summary>
  public class CNS2RootManager : CNSRootManager
  {
    #region Internal properties
    /// <summary>
    /// Backing field for ExecuteScriptInToad; when it is non-null, ScriptExecute hands script text
    /// to it instead of running CNS2ScriptMachine.Execute.
    /// </summary>
    private ICNSExecuteScriptInToad m_ExecuteScriptInToad;
    /// <summary>
    /// Created on first read of ExternalScriptList; holds at most one marker per
    /// ScriptExecuteTypeInd because LoadMigrateData and UnloadMigrateData remove an old key before
    /// adding a new one.
    /// </summary>
    private IDictionary<ScriptExecuteTypeInd, ScriptExecuteMarker> m_ExternalScriptList;
    /// <summary>
    /// Table containers grouped under a boolean key, then by node id; ClearRootPair empties this
    /// whole map whenever the pair tree is discarded.
    /// </summary>
    public Dictionary<bool, Dictionary<NodeId, TemplateContaner>> TablesForSeqLoad =
        new Dictionary<bool, Dictionary<NodeId, TemplateContaner>>();
    #endregion

    #region Data Members
    /// <summary>
    /// Cached snapshot package read through the Snapshot property, which replaces and disposes it
    /// when the RgPath option changes.
    /// </summary>
    private ISnapshotPackage _snapshot;
    /// <summary>
    /// Holds boxed ErrorMessages structs; GetErrors marks entries as viewed instead of removing
    /// them, so the list only grows.
    /// </summary>
    private readonly ArrayList ErrorsList = new ArrayList();
    /// <summary>
    /// Starts true, so ServerFirst and ServerSecond map straight to the base properties until
    /// Direction is changed.
    /// </summary>
    private bool _direction = true;
    #endregion

    // --------------------------------------------------------------------------

    #region Public and Protected

    public CNS2RootManager()
    {
      // Both collaborators are created here, so DropOptions and AutoMapper are non-null for any
      // manager built with this constructor.
      DropOptions = new Dictionary<NodeId, NodeDropOptions>();
      AutoMapper = new CNS2AutoMapper( this );
    }

    /// <summary>
    /// Drop options keyed by node id; filled by callers outside this class.
    /// </summary>
    public Dictionary<NodeId, NodeDropOptions> DropOptions { get; set; }

    #region Loading
    /// <summary>
    /// Replaced with a fresh migrator in LoadModel whenever a filter exists and no snapshot is
    /// being read.
    /// </summary>
    public CNS2StatisticsMigrator StatisticsMigrator { get; set; }
    #endregion

    // ---------------------------------------------------------------------------------

    public override bool Direction
    {
      get
      {
        // Read by the ServerFirst and ServerSecond overrides to decide whether to swap the two
        // base slots.
        return _direction;
      }
      set
      {
        // Changing this only alters which base slot each property names; no node is moved or
        // reloaded.
        _direction = value;
      }
    }

    public override ICNSNode ServerFirst
    {
      get
      {
        // With Direction false the sides swap, so ServerFirst returns the base second server.
        return Direction ? base.ServerFirst : base.ServerSecond;
      }
      protected set
      {
        // The setter mirrors the getter, so a value assigned through ServerFirst is read back from
        // ServerFirst under the same Direction.
        if ( Direction )
          base.ServerFirst = value;
        else
          base.ServerSecond = value;
      }
    }

    public override ICNSNode ServerSecond
    {
      get
      {
        // Mirror of ServerFirst: with Direction false this returns the base first server.
        return Direction ? base.ServerSecond : base.ServerFirst;
      }
      protected set
      {
        // Writes the slot that the getter reads under the current Direction, keeping assignment
        // and reading symmetric.
        if ( Direction )
          base.ServerSecond = value;
        else
          base.ServerFirst = value;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Structure-only check; delegates with withData false.
    /// </summary>
    public override bool IsItemSelectedForMigration( NodeId iNode )
    {
      return IsItemSelectedForMigration( iNode, false );
    }

    /// <summary>
    /// Finds the filter preview entry with the same type and name as the node and reports its
    /// MigrateStructure flag, also requiring MigrateData when withData is true.
    /// </summary>
    public override bool IsItemSelectedForMigration( NodeId iNode, bool withData )
    {
      // Only the sync and copy manage modes use the filter; in every other mode, or without a node
      // or filter, nothing counts as selected.
      if ( iNode == null || ( ManageMode != ManageModeInd.ManageModeSync && ManageMode != ManageModeInd.Copy ) || FilterComponent == null )
        return false;
      // The loop returns on the first entry whose type, name and schema all match; a later
      // duplicate entry is never consulted.
      foreach ( INodeMigrationInfo info in FilterComponent.GetIDsListPreview() )
        if ( info.Type == iNode.Type && info.Name == iNode.Name )
          if ( ( info.Schema == null || iNode.Owner != null )
              && ( ( info.Schema == null && iNode.Owner == null ) || ( info.Schema == iNode.Owner ) ) )
            return info.MigrateStructure &&
              ( !withData || info.MigrateData );
      // No matching entry means not selected.
      return false;
    }

    public override bool IsItemSelectedForMigration( ICNSNode iNode )
    {
      return IsItemSelectedForMigration( iNode, false );
    }

    /// <summary>
    /// Null nodes are unselected; otherwise the lookup uses the node's FullID.
    /// </summary>
    public override bool IsItemSelectedForMigration( ICNSNode iNode, bool withData )
    {
      if ( iNode == null )
        return false;
      return IsItemSelectedForMigration( iNode.FullID, withData );
    }

    /// <summary>
    /// Answers whether the filter entry for this node has at least the flags in state. Outside sync
    /// or copy mode, or with no filter, only the MigStructure bit of state is tested.
    /// </summary>
    public override bool IsItemSelectedForMigration( ICNSNode iNode, StateOfObjects state )
    {
      if ( iNode == null )
        return false;
      // HasFilterComponent reads the field directly, so it is false until the FilterComponent
      // property has been read or set once.
      if ( HasFilterComponent && ( ManageMode == ManageModeInd.ManageModeSync || ManageMode == ManageModeInd.Copy ) )
      {
        foreach ( FilterNodeInfo node in FilterComponent.GetIDsListPreview() )
        {
          // Constraints and indexes are matched through KeyObject against the node's RealFullID.
          bool isSame = node.Type == SQLObject.Constraint && node.KeyObject == iNode.RealFullID ||
              node.Type == SQLObject.Index && node.KeyObject == iNode.RealFullID;

          if ( !isSame )
          {
            // For other kinds the node's RealFullID is compared; under the
            // Flt_в_DnDConstraintWithTable option, a CNS2Constraint is matched through its parent
            // id instead.
            var nodeId = iNode.RealFullID;
            // StrNode workaround
            if ( iNode is CNS2Constraint && RootManager.PLSettings.GetBoolean( PlOptionIdx.Flt_в_DnDConstraintWithTable ) )
              nodeId = nodeId.Parent;
            
            isSame = node.KeyObject == nodeId;
          }

          if ( isSame )
          {
            // Builds the entry's flag set from its four booleans, for example MigrateStructure and
            // MigrateData give MigStructure|MigData.
            StateOfObjects itemState = StateOfObjects.None;
            if ( node.MigrateStructure )
              itemState |= StateOfObjects.MigStructure;
            if ( node.MigrateData )
              itemState |= StateOfObjects.MigData;
            if ( node.MigrateStatistics )
              itemState |= StateOfObjects.MigStatistics;
            if ( node.RunStatistics )
              itemState |= StateOfObjects.RunStatistics;
            // ==
            if ( state == itemState )
              return true;
            // !=
            if ( state == StateOfObjects.None )
              return false;
            // Subset test: state MigData against MigStructure|MigData gives MigData, equal to
            // state, so true; state MigStatistics gives None, so the loop breaks and returns
            // false.
            if ( ( state & itemState ) == state )
              return true;
            // Only the first matching entry is examined; a failed subset test ends the search.
            break;
          }
        }
        // When no entry matched, or the matched one failed, a request for None still returns true
        // and any other request returns false.
        if ( state == StateOfObjects.None )
          return true;
        return false;
      }
      else
      {
        // Without an active filter, any state containing MigStructure counts as selected, and None
        // does not.
        return ( state & StateOfObjects.MigStructure ) == StateOfObjects.MigStructure;
      }      
    }

    /// <summary>
    /// Counts filter preview entries whose flags include every flag in state; state None counts
    /// every entry.
    /// </summary>
    public override int QuantityOfItemsSelectedForMigration( StateOfObjects state )
    {
      int count = 0;
      // Returns -1, not 0, to signal that no filter component exists.
      if ( FilterComponent == null )
        return -1;
      foreach ( INodeMigrationInfo node in FilterComponent.GetIDsListPreview() )
      {
        StateOfObjects itemState = StateOfObjects.None;
        if ( node.MigrateStructure )
          itemState |= StateOfObjects.MigStructure;
        if ( node.MigrateData )
          itemState |= StateOfObjects.MigData;
        if ( node.MigrateStatistics )
          itemState |= StateOfObjects.MigStatistics;
        if ( node.RunStatistics )
          itemState |= StateOfObjects.RunStatistics;
        // Same subset test as IsItemSelectedForMigration: entry MigStructure|MigData is counted
        // for state MigData but not for MigStatistics.
        if ( (state & itemState) == state )
          count++;
      }
      return count;
    }

    public override ICNSExecuteScriptInToad ExecuteScriptInToad
    {
      get
      {
        return m_ExecuteScriptInToad;
      }
      set
      {
        m_ExecuteScriptInToad = value;
      }
    }

    public override IDictionary<ScriptExecuteTypeInd, ScriptExecuteMarker> ExternalScriptList
    {
      get
      {
        // Lazily created so readers such as ScriptExecute never see null unless a caller assigns
        // null explicitly.
        if ( m_ExternalScriptList == null )
        {
          m_ExternalScriptList = new Dictionary<ScriptExecuteTypeInd, ScriptExecuteMarker>();
        }
        return m_ExternalScriptList;
      }
      set
      {
        m_ExternalScriptList = value;
      }
    }

    protected internal override SerializationBinder ModelBinder
    {
      // Deserialization of project and connection data uses the DB2 model binder singleton.
      get { return CNS2ModelDeserializationBinder.Instance; }
    }

    /// <summary>
    /// Replaces the first server from the given options, creating a CNS2Database node for
    /// CurrentDB.
    /// </summary>
    public override ICNSNode SetServerFirst( ConnectionOptions connectionOptions )
    {
      // The temporary file of the server being replaced is dropped before the new one is set.
      CNSRootManager.TryToDropTmpFile( ServerFirst );
      SetServer( connectionOptions, true, typeof( CNS2Database ), connectionOptions.CurrentDB );
      PLLogger.LogInfo( Resources.Log__SetSourceServer_Completed );

      // Called after each server change so a GenerateModel side can inherit the DB type of the
      // other side.
      CheckNotExistingServTypes();
      // A DDL source clears both filter components; the next FilterComponent read recreates them,
      // with a DDL component when the source is DDL.
      if ( connectionOptions.ConnectionType == ConnectionTypeInd.DDL )
        FilterComponent = null;

      return ServerFirst;
    }

    public override ICNSNode SetServerSecond( ConnectionOptions connectionOptions )
    {
      // Same sequence as SetServerFirst but for the second side, and without clearing the filter.
      CNSRootManager.TryToDropTmpFile( ServerSecond );

      SetServer( connectionOptions, false, typeof( CNS2Database ), connectionOptions.CurrentDB );

      PLLogger.LogInfo(Resources.Log__SetTargetServer_Completed);

      CheckNotExistingServTypes();

      return ServerSecond;
    }

    /// <summary>
    /// Only when both sides are CNS2Database: if the first side is a GenerateModel connection and
    /// the second has a known DBType, the first takes it; otherwise the reverse is tried. The first
    /// side takes precedence when both are GenerateModel.
    /// </summary>
    internal void CheckNotExistingServTypes()
    {
      var firstDatabase = ServerFirst as CNS2Database;
      var secondDatabase = ServerSecond as CNS2Database;

      if ( ( firstDatabase != null ) && ( secondDatabase != null ) )
      {
        if ( ServerFirst.Connection.Parameters.ConnectionType == ConnectionTypeInd.GenerateModel && ServerSecond.DBType != DBInd.Unknown )
          firstDatabase.SetServType( ServerSecond.DBType );
        else
          if ( ServerSecond.Connection.Parameters.ConnectionType == ConnectionTypeInd.GenerateModel && ServerFirst.DBType != DBInd.Unknown )
            secondDatabase.SetServType( ServerFirst.DBType );
      }
    }

    public LoadLog LoadLog { get; set; }

    /// <summary>
    /// Errors are tagged with the manage mode that was active, so GetErrors can return them per
    /// mode.
    /// </summary>
    public override void InsertError( ManageModeInd manageMode, string text )
    {
      ErrorsList.Add( new ErrorMessages( manageMode, text ) );
    }
    
    public override void InsertError( ManageModeInd manageMode, string text, ICNSNode ObjectName, SQLObject ObjectType )
    {
      // This overload also records the node object and its SQL type.
      var item = new ErrorMessages( manageMode, text );
      item.ObjectName = ObjectName;
      item.ObjectType = ObjectType;
      ErrorsList.Add(item);
    }

    public override void InsertError( ManageModeInd manageMode, string text, NodeId ObjectName, SQLObject ObjectType )
    {
      // This overload records a node id instead of a node object.
      var item = new ErrorMessages(manageMode, text);
      item.ObjectID = ObjectName;
      item.ObjectType = ObjectType;
      ErrorsList.Add(item);
    }

    /// <summary>
    /// Returns the errors of one manage mode not yet returned, as ErrorMessages structs when Struct
    /// is true, otherwise as text only.
    /// </summary>
    public override ArrayList GetErrors(ManageModeInd manageMode, bool Struct)
    {
      var errors = new ArrayList();
      for ( int i = 0; i < ErrorsList.Count; i++ )
      {
        // Unboxing copies the struct, so the changed AlreadyView flag must be written back to the
        // list.
        var item = (ErrorMessages)ErrorsList[ i ];
        if ( item.InWithManageMode == manageMode && !item.AlreadyView )
        {
          errors.Add( Struct ? item : (object)item.TextMessage );
          item.AlreadyView = true;
          // Without this write-back the entry would be returned again on the next call.
          ErrorsList[ i ] = item;
        }
      }
      // Returns null instead of an empty list when nothing new is found.
      return errors.Count == 0 ? null : errors;
    }

    public override string GetResString(string sKey)
    {
      return PLHelper.GetResString( sKey );
    }

    /// <summary>
    /// Despite the name, this fails only when the first server's major and minor version is greater
    /// than the second's: 11.5 against 11.1 gives false, and 11.1 against 11.5 gives true.
    /// </summary>
    public override bool AreVersionServersEqual
    {
      get
      {
        if (ServerFirst != null && ServerSecond != null && ServerFirst.Connection != null && ServerSecond.Connection != null)
        {
          // If the second side has no live connection object, the version test is skipped and the
          // result is true.
          if ( ServerSecond.Connection.Connection != null )
          {
            if (
              new CNSVersion( ServerFirst.Connection.ServerVersion.Major, ServerFirst.Connection.ServerVersion.Minor ).
                  CompareTo( new CNSVersion( ServerSecond.Connection.ServerVersion.Major,
                                                ServerSecond.Connection.ServerVersion.Minor ) ) > 0 )
              return false;
          }
          return true;
        }
        // Any missing server or connection makes the result false.
        return false;
      }
    }

    /// <summary>
    /// Decides whether both sides point at the same database, comparing fake and existence flags,
    /// then file paths, aliases or data source, database and port.
    /// </summary>
    public bool AreServersEqual
    {
      get
      {
        if ( ServerFirst != null && ServerSecond != null && ServerFirst.Connection != null && ServerSecond.Connection != null)
        {
          ConnectionOptions options1 = ServerFirst.Connection.Parameters;
          ConnectionOptions options2 = ServerSecond.Connection.Parameters;
          // A fake side never equals a real one, and an existing database never equals one marked
          // as not existing.
          if ( ( options1.IsFake != options2.IsFake ) || ( options1.NotExists != options2.NotExists ) )
            return false;
          // When the project was loaded from a file, the path comparison is skipped and the
          // connection fields below decide instead.
          if (!m_bFromFile)
          {
            if ( options1.IsFake && options2.IsFake )
            {
              // Two fake connections compare by file path, unless both are Truncated; an empty
              // path never counts as equal.
              if ( options1.ConnectionType != ConnectionTypeInd.Truncated || options2.ConnectionType != ConnectionTypeInd.Truncated )
              {
                return ( options1.Path == options2.Path ) && ( !string.IsNullOrEmpty( options1.Path ) );
              }
            }
          }
          // One side connecting by alias and the other by data source is never equal.
          if (options1.ConnectByDBAlias != options2.ConnectByDBAlias)
            return false;
          if ( options1.ConnectByDBAlias && options2.ConnectByDBAlias)
          {
            // Alias connections compare only the alias name, which must be non-empty.
            return options1.DBAlias == options2.DBAlias && !string.IsNullOrEmpty(options1.DBAlias);
          }
          // Otherwise data source, current database and port must all match, and the first two
          // must be non-empty.
          return options1.DataSource == options2.DataSource && !string.IsNullOrEmpty(options1.DataSource) &&
              options1.CurrentDB == options2.CurrentDB && !string.IsNullOrEmpty(options1.CurrentDB) && options1.Port == options2.Port;
        }
        return false;
      }
    }

    /// <summary>
    /// Builds the database pair from the current two servers on first call; later calls return the
    /// cached pair until it is cleared.
    /// </summary>
    public override ICNSPair GetRootPair(ICommandProgress iProgress)
    {
      #region - Create root pair -
      if ( _rootPair == null )
        CreateRootPair( typeof( CNS2PairDatabase ), ServerFirst, ServerSecond );
      #endregion

      return _rootPair;
    }

    /// <summary>
    /// Assumes the root pair already exists and is a CNS2PairDatabase, and fills its pair
    /// collection once.
    /// </summary>
    public override IList<ICNSPair> GetFullPairList()
    {
      var pair = (CNS2PairDatabase)_rootPair;
      if (pair.PairCollection == null)
      {
        // No progress sink is attached here, so only the message text is set.
        var plProgress = new CNSPLProgress(this)
        {
          Caption = string.Empty,
          Message = Resources.Loader_CallBack_Init,
          Description = string.Empty
        };
        pair.Fill(true, plProgress);
      }
      return pair.PairCollection ;
    }

    /// <summary>
    /// Public entry that loads with the SyncIdList ids.
    /// </summary>
    public override void LoadModel(ICommandProgress iProgress, bool needLoadSecondTree = true)
    {
      LoadModel(iProgress, needLoadSecondTree, null);
    }

    /// <summary>
    /// Loads the first tree from the given ids, or from SyncIdList, and the second tree from the
    /// filter's checked target ids. It then resolves target objects that the loaded source objects
    /// depend on and loads those into the second tree as well.
    /// </summary>
    private void LoadModel(ICommandProgress iProgress, bool needLoadSecondTree, IEnumerable<NodeId> iDList)
    {
      var plProgress = new CNSPLProgress( this )
                         {
                           Progress = iProgress,
                           Caption = string.Empty,
                           Message = Resources.Loader_CallBack_Init,
                           Description = string.Empty
                         };
      IEnumerable<NodeId> iList = iDList ?? SyncIdList;
      var db1 = ( CNS2Database ) ServerFirst;
      var db2 = ( CNS2Database ) ServerSecond;
      // The filter is read only when a second tree is needed; secondList stays null otherwise.
      IEnumerable<NodeId> secondList = needLoadSecondTree ? FilterComponent.GetCheckedIDsListTarget(false) : null;

      // A writable snapshot that is not being reloaded is cleared of the old sections, and the
      // current settings are written to /PlSettings before loading.
      if (Snapshot != null && Snapshot.ForRead==false && Snapshot.Reloading == false)
      {
        Snapshot.Delete( "/General" );
        Snapshot.Delete( "/RgSecond" );
        Snapshot.Delete( "/PlSettings" );
        Snapshot.Delete( "/MigrateStat" );
        BinaryReaderExt.Write( new BinaryWriter(Snapshot["/PlSettings"], Encoding.UTF8), PLSettings );
      }

      // The first database shares the manager's reference graph before nodes are filled.
      db1.ReferenceGraph = References;
      List<NodeId> schemas = null;
      // With the Flt_IncloudeSchemasRef option, checked schema ids are split off, and objects
      // inside those schemas are dropped from secondList so they load with the schema instead.
      if (PLSettings.GetBoolean(PlOptionIdx.Flt_IncloudeSchemasRef) && secondList != null)
      {
        schemas = secondList.Where(n => n.Type == SQLObject.Schema).ToList();
        secondList = secondList.Where(n => !schemas.Contains(n.GetParent(SQLObject.Schema)));
      }

      // The main load, under the "General" name, fills both trees from the two id lists.
      CNS2Loader.FillNodes( plProgress, iList, secondList, this, null, "General", null );

      // Split-off schemas are loaded separately, with non-strong queries that also load nodes.
      if (schemas != null && schemas.Any())
        CNS2Loader.FillNodes(plProgress, null, schemas, this, new QueryParams() { Strong = false, LoadNodes = true}, "General2", null);

      #region - Load statistics for filter -
      if ( HasFilterComponent)
      {
        // Statistics are gathered only when they are not being read from a snapshot, and are
        // stored under /MigrateStat when the snapshot is writable.
        if ((Snapshot == null || Snapshot.ForRead == false))
        {
          StatisticsMigrator = new CNS2StatisticsMigrator();
          StatisticsMigrator.GatherStatistics( this, false );

          if (Snapshot != null && Snapshot.ForRead == false && Snapshot.Reloading == false)
          {
            Snapshot.Delete("/MigrateStat");
            BinaryReaderExt.Write(new BinaryWriter(Snapshot["/MigrateStat"], Encoding.UTF8), StatisticsMigrator);

          }
        }
      }
      #endregion

      // The source database gets the manager's mapper so later lookups map source ids to target
      // ids.
      db1.Mapper = Mapper;

      // Without a second tree, the method stops here; secondList is null on this path and is not
      // used below.
      if ( !needLoadSecondTree )
      {
        if ( ServerSecond != null )
        {
          // In source-target mode, sync compares the first database with itself and also executes
          // there, while other modes keep the old second server only as the execution target.
          if (PLSettings.GetBoolean(PlOptionIdx.SourceTargetMode))
          {
            if ( ManageMode == ManageModeInd.ManageModeSync )
            {
              ServerSecond = ServerFirst;
              ServerForExecute = ServerSecond;
            }
            else
            {
              ServerForExecute = ServerSecond;
              ServerSecond = null;
            }
          }
        }
        return;
      }

      // Nothing more can be resolved without source ids.
      if ( iList == null )
      {
        return;
      }


      // Collects target ids whose references must be loaded from the second database.
      var idsList = new List<NodeId>();

      if (schemas != null && schemas.Any())
      {
        // In the schema-split case, source nodes found by id are paired with all target nodes by
        // FullID.
        var nodes = iList.Select(db1.FindNode).Where(n => n != null);
        var nodes2 = db2.GetNodesFullList();
        var pairs = PairCollector.CollectPairs(nodes, nodes2, p => p.FullID, (p1, p2) => new { First = p1, Second = p2});
        // A pair is kept when the target exists and either the source is missing or the target
        // needs references relative to the source.
        idsList = pairs.Where(p => p.Second != null && (p.First == null || p.Second.NeedLoadReferencesTo(p.First))).Select(p => p.Second.RealFullID).ToList();
      }
      else
      {
        // Per id: the source node must exist and its FullID must exist in the target.
        foreach (NodeId id in iList)
        {
          var sourceNode = db1.FindNode( id );
          if ( sourceNode != null )
          {
            var targetNode = ( CNSNode ) db2.FindNode( sourceNode.FullID );
            if ( targetNode != null )
            {
              // A target is also kept when the source is referenced by any CNS2Constraint (unless
              // Flt_в_DnDConstraintWithTable is set), or by any CNS2Index (unless
              // GenerateCodeForUnique is set); otherwise the id is skipped.
              var needIt = targetNode.NeedLoadReferencesTo(sourceNode);
              if (!needIt)
              {
                needIt = !PLSettings.GetBoolean(PlOptionIdx.Flt_в_DnDConstraintWithTable)
                             && ((CNSNode)sourceNode).ReferencedBy.Any(n => n is CNS2Constraint);
                if( !needIt)
                {
                  needIt = !PLSettings.GetBoolean(PlOptionIdx.GenerateCodeForUnique) && ((CNSNode)sourceNode).ReferencedBy.Any(n => n is CNS2Index);
                  if (!needIt)
                    continue;
                }
              }
              idsList.Add( targetNode.RealFullID );
            }
          }
        }
      }

      // With no target ids, no connection is opened.
      if ( idsList.Count == 0 )
      {
        return;
      }

      // The connection is opened only for graph building and resolve loading, and the finally
      // block closes it even if loading throws.
      db2.Connection.Connect();
      try
      {
        // A DDL connection builds its graph from DDL; otherwise the graph is built for the
        // collected ids.
        if ( db2.Connection.Parameters.ConnectionType == ConnectionTypeInd.DDL )
          db2.ReferenceGraph = CNS2Loader.CreateGraphFromDDL( db2.Connection );
        else
          db2.ReferenceGraph = CNS2Loader.CreateGraph( db2.Connection, idsList,
                                                      true, false, false, DBType, null, Snapshot, false, false, false, this, null, null );
        if ( db2.ReferenceGraph == null )
          return;

        // The resolve list is every graph node not already loaded through secondList, and without
        // split-off schema members; ToList fixes it before the Any test and the load.
        _resolveList = db2.ReferenceGraph.Nodes.Keys.Except( secondList );
        if (schemas != null && schemas.Any())
          _resolveList = _resolveList.Where(n => !schemas.Contains(n.GetParent(SQLObject.Schema)));
        _resolveList = _resolveList.ToList();
        if ( _resolveList.Any() )
        {
          // Resolved objects load under the "Restore" name into the trees.
          CNS2Loader.FillNodes( plProgress, null, _resolveList, this, null, "Restore", null );
        }
      }
      finally
      {
        db2.Connection.Disconnect();
      }
    }

    /// <summary>
    /// Maps the first current schema to the second, at both schema and database level, as renamed
    /// items; for example schema A against schema B maps A to B.
    /// </summary>
    public override ICNSMapper GetDefaultMapping()
    {
      if (ServerSecond == null)
        return null;

      string schemaName1 = ServerFirst.Connection.Parameters.CurrentSchema;
      string schemaName2 = ServerSecond.Connection.Parameters.CurrentSchema;

      // Returns null if either side has no current schema, and callers then keep the existing
      // mapper.
      if ( string.IsNullOrEmpty( schemaName1 ) || string.IsNullOrEmpty( schemaName2 ) )
        return null;

      var mapper = new CNS2Mapper();
      mapper.Add( NodeId.Create( schemaName1, SQLObject.Schema, null ), NodeId.Create( schemaName2, SQLObject.Schema, null), null, MappingItemTypeInd.RenamedItem );
      mapper.Add( NodeId.Create( schemaName1, SQLObject.Database, null), NodeId.Create( schemaName2, SQLObject.Database, null), null, MappingItemTypeInd.RenamedItem );
      return mapper;
    }
    /// <summary>
    /// Loads both current schemas with child references and nodes, using non-strong queries and
    /// fresh empty reference graphs.
    /// </summary>
    public override void LoadModelForSchemaCompare(ICommandProgress progress, bool needReferences, bool isSmokeTest = false)
    {
      var firstConnection = ServerFirst.Connection;
      var secondConnection = ServerSecond.Connection;

      // Connections are opened only when no connection object exists yet.
      if (firstConnection.Connection == null)
        firstConnection.Connect();

      if (secondConnection.Connection == null)
        secondConnection.Connect();

      var queryParams = new QueryParams() { LoadChildrenRefs = true, LoadNodes = true, Strong = false };
      // The SchemaCompare specific query set is skipped for smoke tests.
      if (!isSmokeTest)
        queryParams.SetSpecific("SchemaCompare");

      ((ICNSContainer)ServerFirst).ReferenceGraph = new CNS2Loader.ReferenceGraph();
      ((ICNSContainer)ServerSecond).ReferenceGraph = new CNS2Loader.ReferenceGraph();

      var id1 = NodeId.Create(firstConnection.Parameters.CurrentSchema, SQLObject.Schema, null);
      var id2 = NodeId.Create(secondConnection.Parameters.CurrentSchema, SQLObject.Schema, null);
      CNS2Loader.FillNodes(new CNSPLProgress(this) { Progress = progress }, new List<NodeId> { id1 }, new List<NodeId> { id2 }, this, queryParams);

      // Both connections are closed after loading, even if they were already open on entry.
      firstConnection.Disconnect();
      secondConnection.Disconnect();
    }

    /// <summary>
    /// Loads the parent of the given node into the model, borrowing a live connection from the
    /// first server, or failing that from the second, when the node has none.
    /// </summary>
    public void LoadModelForCreate( ICNSNode pNode )
    {
      if (pNode.Connection.Connection == null)
      {
        if (ServerFirst.Connection.Connection != null)
          pNode.Connection = ServerFirst.Connection;
        else
          pNode.Connection = ServerSecond.Connection;
      }

      // If neither server had a live connection, nothing is loaded.
      if (pNode.Connection.Connection == null)
        return;
      
      if ( pNode.Connection.Connection.State != System.Data.ConnectionState.Open )
        pNode.Connection.Connect();

      var idList = new List<NodeId>();
      // Only the parent id is loaded, passing true to FillNode.
      idList.Add( pNode.Parent.FullID );
      if ( idList.Count > 0 )
      {
        CNS2Loader.FillNode( this, true, idList, null );
      }
    }

    /// <summary>
    /// Prepares an alter between two nodes: adds the second node to the target, then, when
    /// references are needed, loads the referenced objects into the target and copies them into the
    /// source tree.
    /// </summary>
    public void LoadModelForAlter( ICNSNode firstNode, ICNSNode secondNode, bool withRefdObjects = true )
    {
      var db1 = (CNS2Database) ServerFirst;
      var db2 = (CNS2Database) ServerSecond;
      db2.Add( secondNode );
      // The resolve list is reset, so it stays null when no load is needed.
      _resolveList = null;

      bool needLoad = false;
      // Loading is needed when the second node needs references or needs them relative to the
      // first.
      if (secondNode.NeedReferences || secondNode.NeedLoadReferencesTo(firstNode))
        needLoad = true;

      // Workaround (swith context)
      PLSettings.SetOption(PlOptionIdx.ReverseDirection, !PLSettings.GetBoolean(PlOptionIdx.Direction));

      if (needLoad == false)
        return;
      if ( ServerSecond.Connection.Connection == null)
        return;

      // The reference graph is built only once, from SyncIdList on the second connection, and
      // reused while it has nodes.
      if ( References == null || References.Nodes.Count == 0)
      {
        if ( ServerSecond.Connection.Connection.State != System.Data.ConnectionState.Open )
          ServerSecond.Connection.Connect();
        References = CNS2Loader.CreateGraph( ServerSecond.Connection, SyncIdList.ToList(), true, false, false, this );
      }

      // Both databases share the same graph after this point.
      db1.ReferenceGraph = db2.ReferenceGraph = References;
      // Referenced objects are the graph nodes outside SyncIdList; example: graph {T1, V1, F1}
      // with SyncIdList {T1} gives V1 and F1.
      var toIdList = References.Nodes.Select(o => o.Key).Except(SyncIdList).ToList();
      if ( !toIdList.Any())
        return;
      // Only ids absent from the target are loaded, passing false to FillNode.
      var idList = toIdList.Where(id => db2.FindNode(id) == null).ToList();
      if ( idList.Count > 0 )
      {
        CNS2Loader.FillNode( this, false, idList, null );
      }

      // All referenced ids, whether loaded now or earlier, become the resolve list and are copied
      // into the source tree.
      _resolveList = toIdList;
      foreach ( var id in _resolveList )
      {
        var item = db2.FindNode( id );
        if ( item != null )
          db1.Add( item );
      }
    }

    /// <summary>
    /// Parses DDL text into the second database and returns the parser's success flag.
    /// </summary>
    public bool LoadModelFromScript( string script )
    {
      var db = ( CNS2Database ) ServerSecond;
      return ScriptParser.Parse( script, db );
    }

    /// <summary>
    /// Builds the root pair tree for the current servers: a database pair holding a schema pair in
    /// structural mode, or a single database-level pair when NotStructural is set.
    /// </summary>
    private void CreateRoot(CNSPLProgress plProgress)
    {
      bool structural = !(PLSettings.GetBoolean(PlOptionIdx.NotStructural));
      ICNSNode schemaFirst, schemaSecond;
      if (structural)
      {
        // Structural mode looks up or creates each side's current schema through CreateSchema.
        schemaFirst = CreateSchema(ServerFirst);
        schemaSecond = CreateSchema(ServerSecond);
      }
      else
      {
        schemaFirst = ServerFirst;
        schemaSecond = ServerSecond;
      }

      // A side marked NotExists with an empty schema name borrows the name of the other side.
      if (ServerSecond.Connection.Parameters.NotExists && schemaSecond.Name == string.Empty)
        schemaSecond.Name = schemaFirst.Name;

      if (ServerFirst.Connection.Parameters.NotExists && schemaFirst.Name == string.Empty)
        schemaFirst.Name = schemaSecond.Name;

      if (schemaFirst == null)
        throw new ApplicationException(Resources.Exc_RootMngrSourceSchemaIsNull);
      if (schemaSecond == null)
        throw new ApplicationException(Resources.Exc_RootMngrTargetSchemaIsNull);
      PLLogger.LogInfo(Resources.Log__DatabasesReady);
      if (structural)
      {
        // After these two calls _rootPair is the schema pair; it is linked under the database pair
        // as parent and child.
        CreateRootPair( typeof (CNS2PairDatabase), ServerFirst, ServerSecond);
        var db = (CNS2PairDatabase) _rootPair;
        CreateRootPair( typeof (CNS2PairSchema), schemaFirst, schemaSecond);
        var schema = (CNS2PairSchema) _rootPair;
        schema.Parent = db;
        db.Schemas.Add(schema);
      }
      else
      {
        CreateRootPair( typeof (CNS2PairDatabase), schemaFirst, schemaSecond);
      }

      // Run again here so a GenerateModel side carries the other side's DB type before the type
      // check.
      CheckNotExistingServTypes();

      if (structural)
      {
        plProgress.Message = Resources.Loader__Read_Connecting;
        ServerFirst.Connection.Connect();
        ServerSecond.Connection.Connect();
        // For two real connections, differing DB types, or an unknown one, close both connections
        // and throw.
        if (!ServerFirst.Connection.Parameters.IsFake && !ServerSecond.Connection.Parameters.IsFake)
        {
          if (schemaFirst.DBType != schemaSecond.DBType || schemaFirst.DBType == DBInd.Unknown)
          {
            ServerFirst.Connection.Disconnect();
            ServerSecond.Connection.Disconnect();
            throw new ApplicationException(Resources.Exc__UncUnkServTypes);
          }
        }
      }

      // Names are compared after TrimEnd, so "S1 " and "S1" need no mapping, while "S1" against
      // "S2" adds schema and database mappings as additional items.
      if (structural && schemaFirst.Name.TrimEnd() != schemaSecond.Name.TrimEnd())
      {
        Mapper.Add(schemaFirst.FullID, schemaSecond.FullID, null, MappingItemTypeInd.AditionalItem);
        Mapper.Add(NodeId.Create(schemaFirst.Name.TrimEnd(),
          SQLObject.Database, null),
                   NodeId.Create(schemaSecond.Name.TrimEnd(),
          SQLObject.Database, null), null, MappingItemTypeInd.AditionalItem);
      }
      PLLogger.LogInfo(Resources.Log__RootCreated);
    }

    /// <summary>
    /// Discards the pair tree, rebuilds it through CreateRoot, then fills it.
    /// </summary>
    public override void ReassemblePairsTree( ICommandProgress iProgress)
    {
      ClearRootPair(false);
      var plProgress = new CNSPLProgress(this)
                         {
                           Progress = iProgress,
                           Caption = string.Empty,
                           Message = Resources.Loader_CallBack_Init,
                           Description = string.Empty
                         };
      CreateRoot(plProgress);
      bool structural = !(PLSettings.GetBoolean(PlOptionIdx.NotStructural));

      if (structural)
      {
        // In structural mode the database parent is filled without recursion and the schema pair
        // is assembled by the loader.
        if (_rootPair.Parent != null)
          ((CNS2PairDatabase) _rootPair.Parent).Fill(false, plProgress);
        CNS2Loader.AssemblePairSchema((CNS2PairSchema) _rootPair, plProgress);
      }
      else
        ((CNS2PairDatabase) _rootPair).Fill(true, plProgress);
    }

    /// <summary>
    /// Returns the database's current schema, creating it when missing. For a fake database with no
    /// schema name, the connection details are first read from the file at Path.
    /// </summary>
    private CNS2Schema CreateSchema(ICNSNode iDatabase)
    {
      var db = (CNS2Database)iDatabase;
      var result = db.GetSchema(iDatabase.Connection.Parameters.CurrentSchema);
      // A database marked NotExists gets an empty schema node.
      if (result == null && iDatabase.Connection.Parameters.NotExists)
        result = db.CreateSchema(iDatabase.Connection.Parameters.CurrentSchema);
      if (result == null && iDatabase.Connection.Parameters.IsFake)
      {
        if (string.IsNullOrEmpty(iDatabase.Connection.Parameters.CurrentSchema))
        {
          try
          {
            // A fake database needs a path; the throw is caught below and rethrown as a snapshot
            // read error.
            if (iDatabase.Connection.Parameters.Path == null || iDatabase.Connection.Parameters.Path.Trim() == string.Empty)
              throw new ApplicationException(string.Format(Resources.Exc__ServerFake_NoPath, iDatabase.Name));
            using( var fs = new FileStream(iDatabase.Connection.Parameters.Path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using( var reader = new BinaryReader(fs, Encoding.Unicode))
            {
              var options = iDatabase.Connection.Parameters;
              // Reads the stored connection options with the model binder and copies only schema,
              // data source and database name into the current options.
              var newOptions = Prj_LoadConnection(reader, ModelBinder);
            
              options.CurrentSchema = newOptions.CurrentSchema;
              options.DataSource = newOptions.DataSource;
              options.CurrentDB = newOptions.CurrentDB;
            
              iDatabase.Connection.SetConnectionOptions(options);
            }
          }
          catch (Exception exc)
          {
            // Any failure while reading the file is logged and rethrown with the original
            // exception as inner exception.
            PLLogger.LogError(Resources.Log__ErrorCannotReadSourceSnap);
            PLLogger.LogException(exc);
            throw new ApplicationException(Resources.Exc_CannotReadSourceSnap, exc);
          }
        }
        result = db.CreateSchema(iDatabase.Connection.Parameters.CurrentSchema);
      }
      // Any remaining null result is created as a new schema node, so a non-null schema is
      // returned whenever the database creates one.
      if (result == null)
        result = db.CreateSchema(iDatabase.Connection.Parameters.CurrentSchema);
      return result;
    }

    /// <summary>
    /// Finds target objects that depend on selected objects needing recreation, excluding the
    /// selected objects themselves.
    /// </summary>
    public override IEnumerable<NodeId> GetDependentObjectsList( IEnumerable<NodeId> selectedItems )
    {
      PLLogger.LogInfo( Resources.Log__GettingDepObjects_Started );

      string schemaName1 = ServerFirst.Connection.Parameters.CurrentSchema;
      string schemaName2 = ServerSecond.Connection.Parameters.CurrentSchema;

      var db1 = (CNS2Database)ServerFirst;
      var db2 = (CNS2Database)ServerSecond;
      // Replaces the manager's mapper with a schema-only mapping and clears the target's mapper,
      // so ids are mapped only from source to target.
      db1.Mapper = Mapper = new CNS2Mapper();
      Mapper.Add(NodeId.Create(schemaName1, SQLObject.Schema, null), NodeId.Create(schemaName2, SQLObject.Schema, null), null, MappingItemTypeInd.RenamedItem);
      db2.Mapper = null;

      // Materialises the input once because it is enumerated several times below.
      selectedItems = selectedItems as NodeId[] ?? selectedItems.ToArray();
      // Keeps the target ids of selected objects present on both sides whose target must be
      // recreated to match the source.
      NodeId[] changedIds = selectedItems.Select(id => new { First = db1.FindNode(id), Second = db2.FindNode(Mapper.GetMappedOrEqual(id, null)) }).Where(pair => pair.First != null && pair.Second != null && pair.Second.NeedRecreateTo( pair.First )).Select(pair => pair.Second.RealFullID).ToArray();
      IEnumerable<NodeId> referencedIds = Enumerable.Empty<NodeId>();
      // Without a reference graph on the target, the result is empty.
      if ( db2.ReferenceGraph != null )
      {
        var rgNodes = db2.ReferenceGraph.Nodes;
        // Gathers every object referencing a changed id in the graph, removes duplicates, and
        // removes the mapped selected ids; example: changed T1 referenced by V1 and T1 itself
        // gives V1 when T1 is selected.
        referencedIds = changedIds.Where( rgNodes.ContainsKey ).
            Aggregate( referencedIds, ( current, id ) => current.Concat( rgNodes[ id ].GetPlaneReferencedBy().Select( n => n.Id ) ) ).Distinct().Except( selectedItems.Select( id => Mapper.GetMappedOrEqual( id, null ) ).ToArray() ).ToArray();
        // Under Flt_в_DnDConstraintWithTable, constraint ids whose parent table is selected are
        // dropped.
        if ( PLSettings.GetBoolean(PlOptionIdx.Flt_в_DnDConstraintWithTable))
        {
          // StrNode workaround - table depends its constraint and constraint depends its table
          referencedIds = referencedIds.Where(id => !ConstrTypes.Contains(id.Type) || !selectedItems.Contains(Mapper.GetMappedOrEqual(id.Parent, null)));
        }
      }
      PLLogger.LogInfo( Resources.Log__GettingDepObjects_Completed );
      return referencedIds; // Object which should be deleted
    }

    /// <summary>
    /// Generates a script in the given direction against a freshly built pair tree, then restores
    /// Direction and, if it was missing, clears the second server.
    /// </summary>
    public override ICNSScript ScriptGenerate2( bool bDirection, ICommandProgress iProgress = null )
    {
      var saveDir = Direction;
      Direction = bDirection;
      // Remembers whether the second server was absent so the finally block can undo the
      // substitution below.
      var needReset = ServerSecond == null;
      try
      {
        // In source-target mode a missing second server is replaced by the first; otherwise the
        // execution server is cleared.
        if ( ( needReset ) && PLSettings.GetBoolean(PlOptionIdx.SourceTargetMode) )
          ServerSecond = ServerFirst;
        else
          ServerForExecute = null;

        // A default schema mapping, when available, is put on the source and removed from the
        // target.
        ICNSMapper mapper = GetDefaultMapping();
        if ( mapper != null )
        {
          ((ICNSContainer)ServerFirst).Mapper = mapper;
          if (ServerSecond != null)
            ((ICNSContainer)ServerSecond).Mapper = null;
        }

        // The pair tree is rebuilt, then filled recursively before generation.
        ClearRootPair(false);
        GetRootPair(iProgress);
        var plProgress = new CNSPLProgress(this)
        {
          Progress = iProgress,
          Caption = string.Empty,
          Message = Resources.Loader_CallBack_Init,
          Description = string.Empty
        };
        ((CNS2PairDatabase)_rootPair).Fill(true, plProgress);
        // The direction argument passed on is false; the requested direction already took effect
        // through the Direction property.
        return ScriptGenerate(false, iProgress);
      }
      finally
      {
        if ( needReset)
          ServerSecond = null;
        Direction = saveDir;
      }
    }

    public List<ICNSPair> FillPairs()
    {
      // In source-target mode a missing second server becomes the first; outside that mode
      // identical servers lose the second; otherwise the execution server is cleared.
      if ( ( ServerSecond == null ) && PLSettings.GetBoolean(PlOptionIdx.SourceTargetMode) )
        ServerSecond = ServerFirst;
      else
        if ( ( ServerFirst == ServerSecond ) && !PLSettings.GetBoolean(PlOptionIdx.SourceTargetMode) )
          ServerSecond = null;
        else
          ServerForExecute = null;

      ICNSMapper mapper = GetDefaultMapping();
      if ( mapper != null )
      {
        ((ICNSContainer)ServerFirst).Mapper = mapper;
        if (ServerSecond != null)
          ((ICNSContainer)ServerSecond).Mapper = null;
      }
      // Same rebuild and fill as ScriptGenerate2, without a progress sink, returning the filled
      // pair list.
      ClearRootPair( false );
      GetRootPair( null );
      var plProgress = new CNSPLProgress( this )
                         {
                           Progress = null,
                           Caption = string.Empty,
                           Message = Resources.Loader_CallBack_Init,
                           Description = string.Empty
                         };
      var db = ( CNS2PairDatabase ) _rootPair;
      db.Fill( true, plProgress );
      return db.PairCollection;
    }

    /// <summary>
    /// Runs the script machine over the current pair tree, logging start and end.
    /// </summary>
    public override ICNSScript ScriptGenerate( bool bDirection, ICommandProgress iProgress )
    {
      PLLogger.LogInfo(Resources.Log__ScriptGeneration_Started);
      var machine = new CNS2ScriptMachine( this );
      var progress = new CNSPLProgress(this){Progress = iProgress};
      // Copy mode marks data-migrated tables first so their data is not preserved in the generated
      // script.
      if (ManageMode == ManageModeInd.Copy)
        SetMigrateData();
      CNSScript result = machine.Generate( bDirection, progress );
      PLLogger.LogInfo(Resources.Log__ScriptGeneration_Completed);
      return result;
    }

    /// <summary>
    /// When Extract objects, code must send data structure.
    /// </summary>
    public void SetMigrateData()
    {
      // Any exception is caught and ignored, so a lookup failure stops marking the rest of the
      // tables.
      try
      {
        if (!HasFilterComponent)
          return;
        var db = (CNS2PairDatabase)GetRootPair();
        foreach (INodeMigrationInfo nodeInfo in FilterComponent.GetIDsListPreview())
        {
          if (nodeInfo.MigrateData )
          {
            // The filter entry's schema and name are combined into a full table id, then mapped to
            // the target.
            NodeId nodetId = NodeId.Create(nodeInfo.Name, SQLObject.Table, null); // Simple
            NodeId schemaNodeId = NodeId.Create(nodeInfo.Schema, SQLObject.Schema, null);
            NodeId idTo = NodeId.Create(schemaNodeId, nodetId); // Full
            idTo = Mapper.GetMappedOrEqual(idTo, null);
            var tablepair = (CNS2PairTable)db.FindPair(idTo);
            // Only table pairs that are found get the flag.
            if (tablepair != null) tablepair.DisableDataPreservation = true;
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// The target is taken with the negated direction; it counts as partitioned only in copy mode
    /// when it has DB partition groups.
    /// </summary>
    private bool IsTargetDBPartitioned( bool Direction, CNS2PairDatabase db )
    {
      if ( db.GetTarget(!Direction).DBPartitionGroups.Count > 0 && ManageMode == ManageModeInd.Copy )
        return true;
      return false;
    }

    /// <summary>
    /// Builds a load script for the table pairs whose MigrateData flag equals isMigratedData and
    /// registers it as the pending load script.
    /// </summary>
    public override ICNSScript LoadMigrateData(bool direction, bool isMigratedData)
    {
      var rootPair = GetRootPair() as CNS2PairDatabase;
      if (rootPair == null)
        return null;
      IList<IScriptAction> luwLoadAcs = new List<IScriptAction>();
      IList<ICNSPair> migratedDataPairs = new List<ICNSPair>();

      bool bPartitioned = IsTargetDBPartitioned( direction, rootPair );
      foreach ( INodeMigrationInfo nodeInfo in FilterComponent.GetIDsListPreview() )
      {
        if (nodeInfo.MigrateData == isMigratedData)
        {
          var nodetId = NodeId.Create(nodeInfo.Schema, SQLObject.Schema, nodeInfo.Name, SQLObject.Table, null);
          // Only sync mode maps the filter id to the target id.
          if (ManageMode == ManageModeInd.ManageModeSync)
            nodetId = Mapper.GetMappedOrEqual(nodetId, null); // May be the FILTER rules were applied to an object are not synced
          
          var pair = (CNS2PairTable)rootPair.FindPair(nodetId);
          var node = pair == null ? null : pair.GetTarget(direction);

          // Missing pairs, missing targets and targets that should not generate DML are skipped.
          if (node == null || node.ShouldGenerateDml == false)
            continue;

          switch (node.Type)
          {
            // Query, auxiliary and staging tables are never loaded.
            case CNS2Table.TypeInd.Query:
            case CNS2Table.TypeInd.Auxilary:
            case CNS2Table.TypeInd.Staging:
              continue;
            default:
              migratedDataPairs.Add(pair);
              break;
          }
        }
      }

      DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd srvMode;

      // Migrate mode uses the state of both sides; every other mode uses only the target state.
      if (ManageMode == ManageModeInd.Migrate)
        srvMode = DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd.UseSourceAndTargetState;
      else
        srvMode = DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly;

      
      // Starts with the default choice between import and load; one table that cannot load
      // switches the whole script to import.
      var IorI = DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.eImportExport.UseDefault;
      
      // Check for Load is available for all pairs
      foreach (ICNSPair pair in migratedDataPairs)
      {
        var table = pair as CNS2PairTable_UDB;
        if (table != null)
        {
          // Each UDB table pair is checked for invalid columns before its load capability is read.
          table.CheckTableForInvalidColumns(direction);
          
          // A table that neither always loads nor allows load or import forces import for every
          // table, and the loop stops.
          if(!table.AlwaysUseLoad && !table.LoadOrImport)
          {
            IorI = DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.eImportExport.AlwaysUseImport;
            break;
          }
        }
      }

      // One combined import or load statement is built for all collected pairs.
      if (migratedDataPairs.Count > 0)
        luwLoadAcs.Add(new ScriptActionCustom(DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.UniversalImportLoad(false, migratedDataPairs, direction, srvMode, IorI, bPartitioned, ReverseToBackup.None)));
        
      CNSScript result = new CNSScript() ;
      if (luwLoadAcs.Count > 0)
      {
        // The block ends with a COMMIT using the root pair's statement delimiter.
        luwLoadAcs.Add(new ScriptActionCustom("COMMIT" + rootPair.StatementDelimiter));
        result.AddBlock("Loading data", luwLoadAcs);
      }

      // The previous load marker is replaced by a fresh, unprocessed one, so only the latest load
      // script is kept.
      if (this.ExternalScriptList.Keys.Contains(ScriptExecuteTypeInd.Load))
        this.ExternalScriptList.Remove(ScriptExecuteTypeInd.Load);
      this.ExternalScriptList.Add(ScriptExecuteTypeInd.Load, new ScriptExecuteMarker(result, false));
      
      return result;
    }

    /// <summary>
    /// Builds an unload script for the table pairs whose MigrateData flag equals isMigratedData,
    /// reading from the first node of each pair, and registers it as the pending unload script.
    /// </summary>
    public override ICNSScript UnloadMigrateData(bool direction, bool isMigratedData)
    {
      var rootPair = GetRootPair() as CNS2PairDatabase;
      if (rootPair == null)
        return null;
      IList<IScriptAction> zosDataAcs = new List<IScriptAction>();
      IList<IScriptAction> luwDataAcs = new List<IScriptAction>();
      IList<ICNSPair> migratedDataPairs = new List<ICNSPair>();
      IList<ICNSPair> migratedLobDataPairs = new List<ICNSPair>();

      foreach ( INodeMigrationInfo nodeInfo in FilterComponent.GetIDsListPreview() )
      {
        if (nodeInfo.MigrateData == isMigratedData)
        {
          var nodetId = NodeId.Create(nodeInfo.Schema, SQLObject.Schema, nodeInfo.Name, SQLObject.Table, null);
          // Unlike the load script, the filter id is always mapped here.
          nodetId = Mapper.GetMappedOrEqual(nodetId, null);
          var clpair = (CNSPair)rootPair.FindPair(nodetId);
          var node = clpair == null ? null : (CNS2Table)clpair.NodeFirst;

          if (node == null || node.ShouldGenerateDml == false)
            continue;

          switch (node.Type)
          {
            case CNS2Table.TypeInd.Query:
            case CNS2Table.TypeInd.Auxilary:
            case CNS2Table.TypeInd.Staging:
              continue;
          }

          // On ZOS, tables with a row version dependency are also collected for a data check.
          if (DBType == DBInd.ZOS && ((CNS2Table_ZOS)node).TableStatus.HasFlag(CNS2Table_UDB.TableStatusInd.HasRowVersionDependency))
            migratedLobDataPairs.Add(clpair);

          migratedDataPairs.Add(clpair);
        }
      }

      // Each pair's root manager gets this manager's MonotonicTsViewDdl option as a string, or ";"
      // when it is not a string.
      foreach (ICNSPair pair in migratedDataPairs)
        ((IHasRootManager)pair).RootManager.PLSettings.SetOption(PlOptionIdx.MonotonicTsViewDdl, (PLSettings.GetOption(PlOptionIdx.MonotonicTsViewDdl) as string) ?? ";");

      #region - Export Full -
      DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd srvMode;

      if (ManageMode == ManageModeInd.Migrate)
        srvMode = DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd.UseSourceAndTargetState;
      else
        srvMode = DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly;

      // The check block is built only for ZOS tables with row version dependencies.
      if (migratedLobDataPairs.Count > 0)
        zosDataAcs.Add(new ScriptActionCustom(DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.CheckData(migratedLobDataPairs, direction, srvMode)));

      // One export script covers all pairs, using the LUW exporter on LUW and the ZOS exporter
      // otherwise.
      if ( migratedDataPairs.Count > 0 )
        if (DBType == DBInd.LUW)
          luwDataAcs.Add(new ScriptActionCustom(new ExportLuwUtil(migratedDataPairs, DorleRia.Schema.Common.PlInterfaces.ScriptActionType.DataMigration_Unload).GenerateFinalScript()));
        else
          luwDataAcs.Add(new ScriptActionCustom( new ExportZosUtil(migratedDataPairs, DorleRia.Schema.Common.PlInterfaces.ScriptActionType.DataMigration_Unload).GenerateFinalScript()));
      #endregion
      CNSScript result = new CNSScript() ;
      // The check block, when present, comes before the unload block.
      if (zosDataAcs.Count > 0)
        result.AddBlock( "Check data", zosDataAcs );
      if (luwDataAcs.Count > 0)
        result.AddBlock("Loading data", luwDataAcs);

      // The previous unload marker is replaced by a fresh, unprocessed one.
      if (this.ExternalScriptList.Keys.Contains(ScriptExecuteTypeInd.UnLoad))
        this.ExternalScriptList.Remove(ScriptExecuteTypeInd.UnLoad);
      this.ExternalScriptList.Add(ScriptExecuteTypeInd.UnLoad, new ScriptExecuteMarker(result, false));

      return result;
    }

    //============================================================
    public override string ScriptExecute( bool bDirection, ICNSScript Script, ICommandProgress iProgress )
    {
      // Runs a script, first running any pending unload script. The main script goes either to the
      // external executor or to CNS2ScriptMachine.Execute, and only the latter fills the returned
      // string.
      PLLogger.LogInfo(Resources.Log__ScriptExecution_Started);
      string result = string.Empty;

      var cnsScript = Script as CNSScript;
      
      // A plain script is turned into a CNSScript with one action per statement split on ';'.
      if (cnsScript == null)
      {
          cnsScript = new CNSScript();
          cnsScript.AddBlock(null, Script.Text);

          var quotes = CNSTextHelper.GetQuotesList(DBInd.LUW);
          // The quote list for LUW is extended with 'b', so a ';' inside text those quote
          // characters enclose is not a split point.
          quotes.Add('b');
          var block = (CNSScriptBlock) cnsScript.Blocks[0];
          var delimPoints = block.Split(";", quotes);
          IList<IScriptAction> actions = new List<IScriptAction>();
          for (int i = 0; i < delimPoints.Count; i++)
          {
            string blockText;
            // Each piece runs from just after the previous ';' to the next one; text "A;B;" with
            // split keys 1 and 3 gives "A" from 0 to 1 and "B" from 2 to 3.
            if (i > 0)
              blockText = block.Text.Substring(delimPoints.Keys[i - 1] + ";".Length, delimPoints.Keys[i] - (delimPoints.Keys[i - 1] + ";".Length));
            else
              blockText = block.Text.Substring(0, delimPoints.Keys[i]);
            actions.Add(new ScriptActionCustom(blockText));
          }
          cnsScript = new CNSScript();
          cnsScript.AddBlock(null, actions);
      }
      // A pending, non-empty unload script is run first on the source connection, chosen by the
      // negated direction.
      if (ExecuteScriptInToad != null && ExternalScriptList.Keys.Contains( ScriptExecuteTypeInd.UnLoad ) && !ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Processed && !string.IsNullOrEmpty(ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Text.Text))
      {
        ExecuteScriptInToad.ExecuteScriptInToad(ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Text.Text, GetRootPair().GetSource(!bDirection).Connection.Parameters);
      }

      // The main script runs only when the unload script is absent, empty or already processed;
      // with an unload pending, this call runs only the unload step, and a later call runs the
      // main script.
      if (ExternalScriptList.Keys.Contains( ScriptExecuteTypeInd.UnLoad ) && ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Processed || (!ExternalScriptList.Keys.Contains(ScriptExecuteTypeInd.UnLoad) || string.IsNullOrEmpty(ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Text.Text)))
      {
        if (ExecuteScriptInToad != null)
        {
            // The target is the second server under Direction, else the first; a missing first
            // server, or a GenerateModel one, forces the second.
            var conn = Direction ? ServerSecond : ServerFirst;
            if (ServerFirst == null || ServerFirst.Connection == null || ServerFirst.Connection.Parameters.ConnectionType == ConnectionTypeInd.GenerateModel)
            {
                conn = ServerSecond;
            }
            ExecuteScriptInToad.ExecuteScriptInToad(cnsScript.Text, conn.Connection.Parameters);
        }
        else
          result = CNS2ScriptMachine.Execute( this, bDirection, cnsScript, iProgress );
      }

      // The pending unload script is marked processed here, whether or not an executor ran it.
      if (ExternalScriptList.Keys.Contains( ScriptExecuteTypeInd.UnLoad ) && !ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Processed && !string.IsNullOrEmpty(ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Text.Text))
        ExternalScriptList[ScriptExecuteTypeInd.UnLoad].Processed = true;
      PLLogger.LogInfo(Resources.Log__ScriptExecution_Completed);
      return result;
    }
    #endregion

    #region ProjectFiles

    /// <summary>
    /// Header text written into and checked against project files.
    /// </summary>
    protected override string ProjectHeaderString
    {
      get { return "DB2 Schema Compare Project file."; }
    }

    /// <summary>
    /// Creates a standalone database node from the options and writes its snapshot; a blank path
    /// does nothing.
    /// </summary>
    public override void CreateSnapshot( ConnectionOptions connOptions, ICommandProgress iProgress )
    {
      if ( string.IsNullOrWhiteSpace( connOptions.Path ) )
        return;
      
      var destination = (CNS2Database) NodeActivator.CreateNode(typeof( CNS2Database ), connOptions.DataSource, (ICNSNode)null);
      destination.Connection.SetConnectionOptions( connOptions );
      // The new node is tied to this manager so the loader can read its settings.
      destination.RootManager = this;
      var plProgress = new CNSPLProgress( this );
      plProgress.Progress = iProgress;
      CNS2Loader.CreateSnapshot( destination, plProgress );
    }

    /// <summary>
    /// Saving needs both servers; otherwise it returns silently without writing.
    /// </summary>
    public override void SaveProject( string path, CNSProjectOptions options )
    {
      if ( ServerFirst == null || ServerSecond == null )
        return;
      PLLogger.LogInfo(Resources.Log__PrjSaving_Started);
      var project = new SerializedProject();
      project.FillProperties(this);
      project.ProjectOptions = options;
      project.Save( path );
      PLLogger.LogInfo(Resources.Log__PrjSaving_Completed);
    }

    /// <summary>
    /// Restores a project: servers, DB types, filter, mapper and settings, then loads both current
    /// schemas with the SchemaCompare queries.
    /// </summary>
    public override void LoadProject( string path, ICommandProgress iProgress )
    {
      var project = SerializedProject.DeserializeProject( path, PLLogger, CNS2ModelDeserializationBinder.Instance, false );
      // Set before the servers change, so AreServersEqual skips the fake path comparison for this
      // project.
      m_bFromFile = true;
      ClearRootPair(true);

      ManageMode = project.ManageMode;

      // The stored connection types are kept so they can be restored after loading.
      var type1 = project.Connection1.ConnectionType;
      var type2 = project.Connection2.ConnectionType;

      // When the project has both connections and snapshots, both sides load as Truncated first.
      if ( !project.ProjectOptions.NoConnections && !project.ProjectOptions.NoSnapshots )
      {
        project.SetConnectionType1( ConnectionTypeInd.Truncated );
        project.SetConnectionType2( ConnectionTypeInd.Truncated );
      }

      SetServerFirst( project.Connection1 );
      SetServerSecond( project.Connection2 );

      ((CNS2Connection) ServerFirst.Connection).DB2ServerType = project.DBType1;
      ((CNS2Connection) ServerSecond.Connection).DB2ServerType = project.DBType2;

      ((ICNSContainer)ServerFirst).ReferenceGraph = new CNS2Loader.ReferenceGraph();
      ((ICNSContainer)ServerSecond).ReferenceGraph = new CNS2Loader.ReferenceGraph();

      FilterComponent = project.Filter;
      // A project without a mapper gets an empty CNS2Mapper.
      Mapper = project.Mapper ?? new CNS2Mapper();

      if (project.PLSettings != null)
        PLSettings = project.PLSettings;

      var id1 = NodeId.Create(project.Connection1.CurrentSchema, SQLObject.Schema, null);
      var id2 = NodeId.Create(project.Connection2.CurrentSchema, SQLObject.Schema, null);

      var queryParams = new QueryParams() { LoadChildrenRefs = true, LoadNodes = true, Strong = false};
      queryParams.SetSpecific("SchemaCompare");

      CNS2Loader.FillNodes(new CNSPLProgress(this) { Progress = iProgress }, new List<NodeId> { id1 }, new List<NodeId> { id2 }, this, queryParams);

      // The original connection types are written back into each server's options after loading.
      if ( !project.ProjectOptions.NoConnections && !project.ProjectOptions.NoSnapshots )
      {
        project.SetConnectionType1( type1 );
        ServerFirst.Connection.SetConnectionOptions( project.Connection1 );
        project.SetConnectionType2( type2 );
        ServerSecond.Connection.SetConnectionOptions( project.Connection2 );
      }
    }

    /// <summary>
    /// An empty path yields a new, empty project.
    /// </summary>
    public override ICNSProject LoadProjectInfo( string path )
    {
      if ( string.IsNullOrEmpty( path ) )
        return new SerializedProject();

      return SerializedProject.DeserializeProject( path, null, CNS2ModelDeserializationBinder.Instance, false, true, this );
    }

    public static void SaveProject( string path, ICNSProject iProject )
    {
      ((SerializedProject)iProject).Save( path );
    }

    /// <summary>
    /// Deserializes only what is needed to return the project's filter.
    /// </summary>
    public IFilterComponent LoadFilterFromProject( string path )
    {
      var project = SerializedProject.DeserializeProject( path, null, CNS2ModelDeserializationBinder.Instance, true, false );
      return project.Filter;
    }
    #endregion

    #region Properties
    /// <summary>
    /// The first server's type wins, then the second's; with neither set, LUW is assumed.
    /// </summary>
    public override DBInd DBType
    {
      get
      {
        if ( ServerFirst != null )
        {
          if ( AssertConfig.SwitchOn )
          {
            return ServerFirst.DBType;
          }
          else
          {
            return ServerFirst.DBType;
          }
        }

        if ( ServerSecond != null )
        {
          if ( AssertConfig.SwitchOn )
          {
            return ServerSecond.DBType;
          }
          else
          {
            return ServerSecond.DBType;
          }
        }

        return DBInd.LUW;
      }
    }

    /// <summary>
    /// Setting the value logs the difference between old and new settings only when
    /// bAllowLoggingOfSettings is true.
    /// </summary>
    public override ICNSPLSettings PLSettings
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return base.PLSettings;
      }
      set
      {
        ICNSPLSettings oldValue = base.PLSettings;
        base.PLSettings = value;
        if (bAllowLoggingOfSettings)
        {
          PLHelper.LogPLSettings(base.PLSettings, oldValue, PLLogger);
        }
      }
    }

    /// <summary>
    /// Supports only server and package lists; every other type returns null.
    /// </summary>
    public override ArrayList GetList( SQLObject sqlType )
    {
      switch ( sqlType )
      {
        case SQLObject.Server:
          {
            // The server list comes from a new, unconnected CNS2Connection.
            var cLL2Connection = new CNS2Connection();
            return cLL2Connection.GetList( SQLObject.Server );
          }
        case SQLObject.Package:
          {
            ArrayList alRet = new ArrayList();
            // Assumes the root pair is a schema pair, as built in structural mode.
            foreach ( ICNSPair pair in ( ( CNS2PairSchema ) GetRootPair() ).Packages )
              alRet.Add( pair );
            return alRet;
          }
        default:
          return null;
      }
    }
    #endregion

    #region Miscellaneous
    protected override void OnCreated()
    {
      base.OnCreated();
      // Every manager starts with an empty DB2 mapper after creation.
      m_iMapper = new CNS2Mapper();
    }

    public override void InitPLLogger( ILogger iLogger )
    {
      PLLogger.Init( iLogger, Assembly.GetExecutingAssembly(), PLHelper.s_sResourcesPath );
    }

    public override ManageModeInd ManageMode
    {
      get
      {
        return base.ManageMode;
      }
      // Sync, copy and revert modes force NotStructural on; setting another mode does not turn it
      // off again.
      set
      {
        base.ManageMode = value;
        if ((ManageMode == ManageModeInd.ManageModeSync) || (ManageMode == ManageModeInd.Copy ))
          PLSettings.SetOption(PlOptionIdx.NotStructural, true);

        if (ManageMode == ManageModeInd.Revert)
          PLSettings.SetOption(PlOptionIdx.NotStructural, true);
      }
    }
    #endregion

    #region PLOptions

    private CNSSwitcher m_oSwitcher;
    /// <summary>
    /// Created on first read with the DBType current at that moment; later DBType changes do not
    /// reinitialise it.
    /// </summary>
    public override ICNSSwitcher Switcher
    {
      get
      {
        if (m_oSwitcher == null)
        {
          m_oSwitcher = new CNSSwitcher();
          m_oSwitcher.Init(DBType, PLHelper.ResHelper);
        }
        return m_oSwitcher;
      }
    }

    #endregion

    #region IFilterComponent

    /// <summary>
    /// General filter component; created lazily by the FilterComponent getter.
    /// </summary>
    private CNS2FilterComponent m_oFilterComponent = null;
    /// <summary>
    /// Filter component used when the first server's connection is DDL.
    /// </summary>
    private CNS2DDLFilterComponent m_oDDLFilterComponent = null;

    /// <summary>
    /// True only when the first server has a connection whose type is DDL.
    /// </summary>
    public bool IsDDLMode
    {
      get
      {
        return ServerFirst != null && ServerFirst.Connection != null && ServerFirst.Connection.Parameters.ConnectionType == ConnectionTypeInd.DDL;
      }
    }

    /// <summary>
    /// The getter creates missing components, rebinds them to this manager, and returns the DDL one
    /// in DDL mode.
    /// </summary>
    public override IFilterComponent FilterComponent
    {
      get
      {
        LazyActivateFilterComponents();
        LazyInitFilterComponents();
        return IsDDLMode ? (IFilterComponent)this.m_oDDLFilterComponent : this.m_oFilterComponent;
      }

      set
      {
        // A value is stored in the field matching its runtime type.
        if( value is CNS2FilterComponent)
        {
          this.PLLogger.LogTrace("CNS2 Filter Component setter called");
          m_oFilterComponent = (CNS2FilterComponent)value;
        }

        if( value is CNS2DDLFilterComponent)
        {
          this.PLLogger.LogTrace("CNS2 DDL FIlter Component setter called");
          m_oDDLFilterComponent = (CNS2DDLFilterComponent)value;
        }

        // Null clears both components; the next read recreates them.
        if( value == null)
        {
          m_oFilterComponent = null;
          m_oDDLFilterComponent = null;
          return;
        }

        this.PLLogger.LogTrace("Lazy init of filter components called from FilterComponent setter!");
        LazyInitFilterComponents();
      }
    }

    /// <summary>
    /// A component owned by another manager is rebound to this one and initialised again;
    /// components already bound are left alone.
    /// </summary>
    private void LazyInitFilterComponents()
    {
      if (m_oDDLFilterComponent != null && m_oDDLFilterComponent.RootManager != this)
      {
        this.PLLogger.LogTrace("DDL Filter Component changed it's RootManager.");
        m_oDDLFilterComponent.RootManager = this;
        this.PLLogger.LogTrace("DDL Filter Component lazy init called.");
        m_oDDLFilterComponent.Init();
      }

      if (m_oFilterComponent != null && m_oFilterComponent.RootManager != this)
      {
        this.PLLogger.LogTrace("CNS2Filter Component changed it's RootManager.");
        m_oFilterComponent.RootManager = this;
        this.PLLogger.LogTrace("CNS2Filter Component lazy init called.");
        m_oFilterComponent.Init();
      }
    }

    /// <summary>
    /// The DDL component needs a DDL first server; the general component is always created when
    /// missing.
    /// </summary>
    private void LazyActivateFilterComponents()
    {
      if (m_oDDLFilterComponent == null && IsDDLMode)
      {
        m_oDDLFilterComponent = new CNS2DDLFilterComponent(ServerFirst as CNS2Database);                
        this.PLLogger.LogTrace("CNS2 DDL filter component instance created");
      }
      
      if(m_oFilterComponent == null)
      {
        m_oFilterComponent = new CNS2FilterComponent();
        this.PLLogger.LogTrace("CNS2filter component instance created");
      }
    }

    /// <summary>
    /// Reads the field without lazy creation, so it is false until FilterComponent has been read or
    /// set.
    /// </summary>
    public override bool HasFilterComponent
    {
      get { return this.m_oFilterComponent != null; }
    }

    #endregion

    #region ResolveList

    #region Lists of objects
    /// <summary>
    /// Ids loaded to resolve references; set by LoadModel and LoadModelForAlter, and reset to null
    /// by LoadModelForAlter.
    /// </summary>
    private IEnumerable<NodeId> _resolveList;
    private IEnumerable<NodeId> _ignoreList;
    private bool bAllowLoggingOfSettings;

    /// <summary>
    /// The four constraint-only kinds dropped by GetDependentObjectsList when their parent table is
    /// already selected.
    /// </summary>
    private static readonly IList<SQLObject> ConstrTypes = new List<SQLObject>
                                                             {
                                                               SQLObject.ConstraintOnly_Primary,
                                                               SQLObject.ConstraintOnly_Foreign,
                                                               SQLObject.ConstraintOnly_Unique,
                                                               SQLObject.ConstraintOnly_Check
                                                             };

    public override IEnumerable<NodeId> ResolveList
    {
      get
      {
        return _resolveList;
      }
      set
      {
        _resolveList = value;
      }
    }

    public IEnumerable<NodeId> IgnoreList
    {
      get
      {
        return _ignoreList;
      }
      set
      {
        _ignoreList = value;
      }
    }
    #endregion

    #endregion ResolveList

    #region API
    /// <summary>
    /// Report filter that excludes package bodies, schemas on ZOS and packages created by the
    /// system.
    /// </summary>
    public override Predicate<ICNSPair> IsForObjectCompareReport
    {
      get
      {
        return pair =>
                 {
                   if ( pair.ItemType == SQLObject.PackageBody )
                     return false; // No package body (may be changed when in new wrapper)
                   #region - No Database in Schema Compare -
                   if (pair.ItemType == SQLObject.Schema && pair.RootManager.DBType == DBInd.ZOS)
                     return false;
                   #endregion
                   // Uses the first node, or the second when the first side is missing.
                   var nodePair = pair.NodeFirst ?? pair.NodeSecond;
                   var package = nodePair as CNS2Package;
                   if (package != null && package.CreatedBySystem)
                     return false;
                   return true;
                 };
      }
    }

    /// <summary>
    /// Besides the base clearing, empties the sequential-load tables and each database's usings,
    /// paths and table space fields.
    /// </summary>
    public override void ClearRootPair()
    {
      TablesForSeqLoad.Clear();
      base.ClearRootPair();
      foreach ( var cnsode in new[] { ServerFirst, ServerSecond } )
      {
        var db = cnsode as CNS2Database;
        if ( db != null )
        {
          db.AutoUsings.Clear();
          db.Paths.Clear();
          db.CatalogTS = db.UserTS = db.TempTS = null;
        }
      }
    }

    /// <summary>
    /// Clears the pair tree, the sync id list and both databases' contents.
    /// </summary>
    public override void ClearContent()
    {
      ClearRootPair();
      SyncIdList = null;
      if ( ServerFirst != null )
        ((CNS2Database) ServerFirst).ClearContent();
      if ( ServerSecond != null )
        ((CNS2Database) ServerSecond).ClearContent();
    }

    /// <summary>
    /// Selects every pair under the root, and one level deeper inside schema pairs.
    /// </summary>
    public void CheckAll()
    {
      foreach ( var oSchemaPack in GetRootPair().CollectionPack.Values )
      {
        foreach ( ICNSPair pair in oSchemaPack )
        {
          if ( pair.CheckStatus != CheckStatus.Selected )
          {
            pair.CheckStatus = CheckStatus.Selected;
          }

          if ( pair.ItemType == SQLObject.Schema )
          {
            foreach ( var oObjectsCollection in pair.CollectionPack.Values )
            {
              foreach ( ICNSPair oCollectionPair in oObjectsCollection )
              {
                if ( oCollectionPair.CheckStatus != CheckStatus.Selected )
                {
                  oCollectionPair.CheckStatus = CheckStatus.Selected;
                }
              }
            }
          }
        }
      }
    }
    #endregion
    #region Dependencies (Using and UsedBy)

    #region ListNotSupportedImplementation
    /// <summary>
    /// Serialization is delegated to the filter component's project save and load helpers.
    /// </summary>
    public override void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
      CNS2FilterComponent.SaveToProject(obj, info);
    }

    public override object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
      return CNS2FilterComponent.LoadFromProject(obj, info);
    }

    /// <summary>
    /// Delegates to the loader's static dependency type table.
    /// </summary>
    public override IList<SQLObject> GetDependentObjectsTypes(IList<SQLObject> inputTypes, DBInd dbInd, Version version, bool uses, bool usedBy, bool mutual)
    {
      return CNS2Loader.GetDependentObjectsTypes(inputTypes, dbInd, version, uses, usedBy, mutual);
    }
    #endregion
    #endregion Dependencies (uses-UsedBy)
    #region Creating Pair and Pair node

    /// <summary>
    /// Looks up each id in its own server; a null id gives a null node on that side.
    /// </summary>
    public override ICNSPair CreatePair( NodeId firstId, NodeId secondId )
    {
      var first = firstId == null ? null : ((ICNSContainer)ServerFirst).FindNode( firstId );
      var second = secondId == null ? null : ((ICNSContainer)ServerSecond).FindNode( secondId );

      return CreatePair(first, second);
    }

    /// <summary>
    /// At least one node must be non-null, because its item type selects the pair class.
    /// </summary>
    public ICNSPair CreatePair( ICNSNode firstNode, ICNSNode secondNode )
    {
      ICNSPair pair = _rootPair ?? null;
      // A missing root pair is created from the current servers before the new pair is attached to
      // it.
      if (pair == null)
      {
        CreateRootPair(typeof(CNS2PairDatabase), ServerFirst, ServerSecond);
        pair = GetRootPair();
      }
      // The pair class comes from the DB type and the item type; for example a table item uses the
      // table pair type for that database kind.
      Type type = CNS2ObjType.Type( DBType, ( firstNode ?? secondNode ).ItemType ).PairNodeType;
      var result = NodeActivator.CreatePair( type, firstNode, secondNode, pair );
      // Schema pairs are not filled here; every other pair is filled at once.
      if ( result.ItemType != SQLObject.Schema )
      {
        result.Fill();
      }

      // Pairs that carry constraints also get them filled.
      if (result is ICNS2PairWithConstraints)
      {
        ((ICNS2PairWithConstraints)result).FillConstraints();
      }

      return result;
    }

    #endregion

    #region OLD

    /// <summary>
    /// Create snapshot Package
    /// </summary>
    public override ISnapshotPackage Snapshot
    {
      get
      {
        // Locked so concurrent readers do not create or dispose the package twice.
        lock (this)
        {
          string spath = (string)PLSettings.GetOption( PlOptionIdx.RgPath );
          // With an empty RgPath, whatever package is stored, possibly set through the setter, is
          // returned unchanged.
          if (!string.IsNullOrEmpty(spath))
          {
            // A path change disposes the old package and opens a new one at the new path.
            if (_snapshot == null || _snapshot.Path != spath)
            {
              if (_snapshot != null)
                _snapshot.Dispose();
              _snapshot = new SnapshotPackage(spath);
            }
          }
          return _snapshot;
        }
      }
      // The setter neither locks nor disposes the previous package.
      set { _snapshot = value; }
    }

    #region ErrorList

    /// <summary>
    /// Error List for check Manager
    /// </summary>
    public struct ErrorMessages
    {
      /// <summary>
      /// Manage mode that was active when the error was added; GetErrors filters on it.
      /// </summary>
      public ManageModeInd InWithManageMode;
      public string TextMessage;
      /// <summary>
      /// Set once the error has been returned by GetErrors.
      /// </summary>
      public bool AlreadyView;
      public SQLObject ObjectType;
      public ICNSNode ObjectName;
      public NodeId ObjectID;
      public ErrorMessages(ManageModeInd mn_mode, string err_text)
      {
        InWithManageMode = mn_mode;
        TextMessage = err_text;
        // Zero is the default SQL object type for errors without an object.
        ObjectType = 0;
        ObjectName = null;
        ObjectID = null;
        AlreadyView = false;
      }
    }
    #endregion
    #endregion

  }
}
