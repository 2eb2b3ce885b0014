// Own code: the schema-compare engine's core interfaces, with the members the parts implement and call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using DorleRia.General.SysInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>
    /// ICNSPair extends this, so every pair exposes a settable root manager.
    /// </summary>
    public interface IHasRootManager
    {
        ICNSRootManager RootManager { get; set; }
    }

    /// <summary>
    /// Has the same signature as ICNSNode.CopyTo, so a node class that implements both interfaces
    /// satisfies them with one public method.
    /// </summary>
    public interface ICNSCopyable
    {
        void CopyTo(ICNSNode iNodeTarget);
    }

    /// <summary>
    /// These marker interfaces have no members, so they matter only through type checks in code
    /// that uses them.
    /// </summary>
    public interface ICNSComparable { }
    public interface ICNSFullIDTypeComparable { }
    public interface ICNSValidable { bool Invalid { get; } }
    /// <summary>
    /// ScripterPlSettings gives QUOTING_TYPE_ a default of QuotingTypeInd.Actual, one value of the
    /// kind this takes.
    /// </summary>
    public interface ICNSPrintable { string Print(QuotingTypeInd indQuoting); }
    public interface ICNSReference { }
    public interface ICNSPairsContainer { ICNSPair FindPair(NodeId iId); }

    public interface ICNSContainer
    {
        ICNSNode FindNode(NodeId id);
        ICNSMapper Mapper { get; set; }
        IReferenceGraph ReferenceGraph { get; set; }
    }

    /// <summary>
    /// Columns is a NodeCollection, so a column can be found by RealFullID or by the first node
    /// with a given name.
    /// </summary>
    public interface ICNSNodeWithColumns : ICNSNode
    {
        NodeCollection Columns { get; }
    }

    /// <summary>One object of a loaded database model.</summary>
    public interface ICNSNode : IDisposable
    {
        NodeId FullID { get; }
        /// <summary>
        /// NodeCollection indexes nodes by this ID, not by FullID. A node whose RealFullID is null
        /// can be held in the collection but cannot be found by ID.
        /// </summary>
        NodeId RealFullID { get; }
        string Name { get; set; }
        string NameQuoted { get; }
        /// <summary>
        /// NodeCollection.GetItems filters on this value.
        /// </summary>
        SQLObject ItemType { get; }
        DBInd DBType { get; }
        ICNSNode Parent { get; set; }
        ICNSConnection Connection { get; set; }
        ICNSNode ParentSchema { get; }
        ICNSRootManager RootManager { get; set; }
        /// <summary>
        /// Maps each object type to a NodeCollection of this node's items of that type.
        /// </summary>
        ICNSNodesCollectionPack CollectionPack { get; }
        NodeCollection ChildNodes { get; }
        bool Phantom { get; set; }
        bool NeedReferences { get; }
        string Comments { get; set; }
        int Level { get; }
        IEnumerable<ICNSNode> References { get; }
        IEnumerable<ICNSNode> ReferencedBy { get; }
        IEnumerable<ICNSNode> ReferencesPlain { get; }
        bool NeedAlterTo(ICNSNode newState);
        bool NeedRecreateTo(ICNSNode newState);
        bool NeedLoadReferencesTo(ICNSNode newState);
        bool IsReference(ICNSNode node);
        IDictionary<SQLObject, ICollection<ICNSNode>> GetItems();
        string ScriptFullName();
        string ScriptFullName(string sSchemaName);
        ICNSNode GetParent(SQLObject indTypeParent);
        /// <summary>
        /// Matches ICNSCopyable.CopyTo, so one method serves both interfaces.
        /// </summary>
        void CopyTo(ICNSNode iNodeTarget);
        void LoadFromDDL(PiItem item, ICollection<NodeId> nodesIdsInDDL);
        void FillReferenceGraph(IReferenceGraph rg);
        void OnCreated();
        /// <summary>
        /// FullID has only a getter, so this is the way to change it. NodeCollection keeps its ID
        /// index until its list changes, so if this alters RealFullID while the node is held there,
        /// the node is still found under the old ID.
        /// </summary>
        void SetFullID(NodeId value);
        /// <summary>
        /// Returns nothing, so its findings reach the caller only through lMessages.
        /// </summary>
        void CheckProperties(List<string> lMessages);
    }

    /// <summary>The pair collections a pair shows under it, in display order.</summary>
    public interface ICNSItemsList : IList<IList<ICNSPair>> { }

    /// <summary>A pair of compared objects (source and target); either may be missing.</summary>
    public interface ICNSPair : IHasRootManager
    {
        /// <summary>
        /// PairCollection uses this as its default key.
        /// </summary>
        NodeId FullID { get; }
        SQLObject ItemType { get; }
        ICNSNode NodeFirst { get; set; }
        ICNSNode NodeSecond { get; set; }
        ICNSPair Parent { get; }
        /// <summary>
        /// Maps each object type to a PairCollection of the pairs under this one.
        /// </summary>
        ICNSPairsCollectionPack CollectionPack { get; }
        CheckStatus CheckStatus { get; set; }
        bool WillDropped { get; set; }
        bool WillOmitDropped { get; set; }
        bool WillOmitCreated { get; set; }
        bool WillCreated { get; set; }
        bool WillAltered { get; set; }
        bool WillRebind { get; set; }
        /// <summary>
        /// A Converter from string to string, settable per pair.
        /// </summary>
        Converter<string, string> ChangeBody { get; set; }
        ICNSNode GetSource(bool Direction);
        ICNSNode GetTarget(bool Direction);
        ICNSNode GetSourceSchema(bool Direction);
        ICNSNode GetTargetSchema(bool Direction);
        ICNSVersion GetSourceServerVersion(bool Direction);
        ICNSVersion GetTargetServerVersion(bool Direction);
        List<ICNSSyncMessage> GetSyncMessages(bool Direction);
        ICNSItemsList GetItems();
        ICNSPair NewPairNode(Type Type, ICNSNode oNodeFirst, ICNSNode oNodeSecond);
        /// <summary>
        /// PairCollection.GetCompareStatus calls this on each pair and reports Different as soon as
        /// one result is not Identical.
        /// </summary>
        CompareStatus GetCompareStatus();
        CompareStatus GetCompareStatusCurrentOnly();
        void ClearCompareStatus();
        bool CanCheck();
        bool IsMappedByUser();
        bool RecreateNeedToAlter(bool Direction);
        bool RecreateReferencesNeedToAlter(bool Direction);
        bool SpecificRecreationNeedsToAlter(bool Direction);
        string GetFriendlyName();
        string GetFriendlyName(bool bNoExtensions);
        void Fill();
        void Refresh();
        string Script(IScriptBuilder iSB);
        string ScriptCreate(IScriptBuilder iSB);
        string ScriptCreate(IScriptBuilder iSB, bool full);
        string ScriptDrop(IScriptBuilder iSB);
        string ScriptAlter(IScriptBuilder iSB);
        string ScriptMigrate(IScriptBuilder iSB);
        string ScriptRefresh(IScriptBuilder iSB);
        string ScriptRebind(IScriptBuilder iSB);
        /// <summary>
        /// These three return nothing, so their output can only go through iSB.
        /// </summary>
        void ScriptDDLSynch(IScriptBuilder iSB);
        void ScriptRestoreSource(IScriptBuilder iSB);
        void ScriptRecreateSource(IScriptBuilder iSB);
    }

    /// <summary>
    /// Each object type has one PairCollection; a pair reaches it through its CollectionPack.
    /// </summary>
    public interface ICNSPairsCollectionPack : IDictionary<SQLObject, PairCollection> { }
    /// <summary>
    /// Each object type has one NodeCollection; a node reaches it through its CollectionPack.
    /// </summary>
    public interface ICNSNodesCollectionPack : IDictionary<SQLObject, NodeCollection> { }

    /// <summary>Owns both models, the pairs tree, settings and the script machine of one compare.</summary>
    public interface ICNSRootManager
    {
        ICNSPLSettings PLSettings { get; }
        ICNSMapper Mapper { get; }
        ICNSNode ServerFirst { get; }
        ICNSNode ServerSecond { get; }
        ICNSNode ServerForExecute { get; }
        ICNSPLLogger PLLogger { get; }
        DBInd DBType { get; }
        ManageModeInd ManageMode { get; set; }
        IFilterComponent FilterComponent { get; set; }
        ISnapshotPackage Snapshot { get; }
        HashSet<SQLObject> TypeList { get; set; }
        IReferenceGraph References { get; set; }
        Predicate<ICNSPair> IsForObjectCompareReport { get; }
        ICNSPair GetRootPair();
        IList<ICNSPair> GetFullPairList();
        bool IsItemSelectedForMigration(NodeId iNode);
        bool IsItemSelectedForMigration(ICNSNode iNode);
        bool IsItemSelectedForMigration(NodeId iNode, bool withData);
        bool IsItemSelectedForMigration(ICNSNode iNode, bool withData);
        bool IsItemSelectedForMigration(ICNSNode iNode, StateOfObjects state);
        string GetResString(string sKey);
        void RaiseExecuting();
        void RaiseExecuting(CommandExecutingEventArgs.CallbackFlagInd indFlag);
        void RaiseExecuting(CommandExecutingEventArgs ea);
        ICNSNode SetServerFirst(ICNSConnection connection);
        ICNSNode SetServerFirst(ConnectionOptions connectionOptions);
        ICNSNode SetServerSecond(ConnectionOptions connectionOptions);
        ICNSNode SetServerSecond(ICNSConnection connection);
        string ScriptExecute(bool Direction, ICNSScript Script);
        void LoadProject(string path, ICommandProgress iProgress);
        /// <summary>
        /// Callers that omit the second argument pass true.
        /// </summary>
        void LoadModel(ICommandProgress iProgress, bool needLoadSecondTree = true);
        ICNSScript ScriptGenerate(bool Direction, ICommandProgress iProgress);
        bool Direction { get; set; }
        IEnumerable<NodeId> SyncIdList { get; set; }
        string StatementDelimiter { get; }
        ICNSScript UnloadMigrateData(bool Direction, bool isMigratedData);
        ICNSSwitcher Switcher { get; }
        void InsertError(ManageModeInd manageMode, string text);
        void InsertError(ManageModeInd manageMode, string text, ICNSNode ObjectName, SQLObject ObjectType);
        void InsertError(ManageModeInd manageMode, string text, NodeId ObjectName, SQLObject ObjectType);
        /// <summary>
        /// Maps node IDs to script text.
        /// </summary>
        Dictionary<NodeId, string> CreateScripts { get; set; }
        bool Cancelled { get; set; }
        void Clear();
        void ClearContent();
        void ClearRootPair();
        void ClearRootPair(bool RunGC);
        ICNSExecuteScriptInToad ExecuteScriptInToad { get; set; }
        ICNSMapper GetDefaultMapping();
        IList<SQLObject> GetDependentObjectsTypes(IList<SQLObject> inputTypes, DBInd dbInd, Version version, bool uses, bool usedBy, bool mutual);
        System.Collections.ArrayList GetErrors(ManageModeInd manageMode, bool Struct);
        void InitPLLogger(ILogger iLogger);
        ICNSProject LoadProjectInfo(string path);
        IEnumerable<NodeId> ResolveList { get; set; }
        /// <summary>
        /// Callers that omit iProgress pass null.
        /// </summary>
        ICNSScript ScriptGenerate2(bool Direction, ICommandProgress iProgress = null);
        ICNSPair GetRootPair(ICommandProgress iProgress);
        IEnumerable<NodeId> GetDependentObjectsList(IEnumerable<NodeId> selectedItems);
        void ReassemblePairsTree(ICommandProgress iProgress);
        string ScriptExecute(bool Direction, ICNSScript Script, ICommandProgress iProgress);
        void SaveProject(string path, CNSProjectOptions options);
        void CreateSnapshot(ConnectionOptions connOptions, ICommandProgress iProgress);
        System.Collections.ArrayList GetList(SQLObject sqlType);
    }

    /// <summary>
    /// Derives from the non-generic IComparable. CNSVersion's CompareTo(object) also accepts a
    /// string and parses it.
    /// </summary>
    public interface ICNSVersion : IComparable
    {
        int Major { get; }
        /// <summary>
        /// The interface exposes no build level, so CNSVersion compares builds only between two
        /// CNSVersion values.
        /// </summary>
        int Minor { get; }
        /// <summary>The version as text ("10.5.4"); setting it parses the text.</summary>
        string Value { get; set; }
    }

    /// <summary>
    /// ScripterPlSettings derives from CNSPLSettings and adds ScripterOptionInd overloads next to
    /// these PlOptionIdx ones.
    /// </summary>
    public interface ICNSPLSettings
    {
        void SetOption(PlOptionIdx index, object value);
        object GetOption(PlOptionIdx index);
        bool GetBoolean(PlOptionIdx index);
        void LogOptions(ICNSPLLogger logger);
        void LogOptions(ILogger logger, DBInd indDB, ICNSPLSettings oldSettings);
        bool ContainsOption(PlOptionIdx index);
        IEnumerable<PlOptionIdx> GetOptionsIndexes();
        ICNSPLSettings Clone();
        /// <summary>
        /// The result is a SortedList, so options come back ordered by PlOptionIdx.
        /// </summary>
        SortedList<PlOptionIdx, object> GetOptionsIndexes(DBInd indDB);
        Type TypeOfOption(PlOptionIdx index);
        bool IsOptionUsedIn(PlOptionIdx index, ManageModeInd mode);
    }

    /// <summary>An open (or fake, for DDL and snapshot models) connection of a model.</summary>
    public interface ICNSConnection
    {
        IDbConnection Connection { get; }
        ConnectionOptions Parameters { get; }
        /// <summary>
        /// Settable and typed as ICNSVersion, so it can be compared with the CNSVersion operators
        /// and constants such as CNSVersion.V9_7.
        /// </summary>
        ICNSVersion ServerVersion { get; set; }
        ICNSVersion CompatibleVersion { get; set; }
        void Connect();
        void Disconnect();
        bool TestConnection();
        IDataReader ExecuteReader(string sCommand);
        /// <summary>
        /// The query is passed by ref, so the implementation can replace the caller's string.
        /// </summary>
        IDataReader ExecuteReader(ref string sQuery);
        /// <summary>
        /// The query is passed by ref, and the parameters travel in a SortedList.
        /// </summary>
        IDataReader ExecuteReader(ref string sQuery, SortedList slParameters);
        DataTable ExecuteQuery(ref string sQuery);
        List<NodeId> GetListIDs(SQLObject type);
        string[] GetSchemasList();
        Dictionary<string, string> GetParams(string alias);
        bool TestConnection(ref string result);
        /// <summary>
        /// Overloads differ in result type: these two return a string, while the one taking a plain
        /// string returns an int.
        /// </summary>
        string ExecuteNonQuery(ref string sCommand);
        string ExecuteNonQuery(ref string sCommand, IDbTransaction iTransaction);
        DataTable ExecuteQuery(ref string sQuery, SortedList slParameters);
        /// <summary>
        /// Same as the other GetListIDs, narrowed by a parent ID.
        /// </summary>
        List<NodeId> GetListIDs(SQLObject type, NodeId iParentID);
        void SetConnectionOptions(ConnectionOptions options);
        int ExecuteNonQuery(string sCommand);
        void UpdateCompatibleVersion();
    }

    public interface ICNSMapper
    {
        void Add(NodeId first, NodeId second);
        NodeId GetMapped(NodeId id);
        NodeId GetMappedOrEqual(NodeId id);
        /// <summary>
        /// The overloads with a context object sit beside ones without it, for lookups, checks and
        /// existence tests alike.
        /// </summary>
        NodeId GetMappedOrEqual(NodeId id, object context);
        bool AreMappedOrEqual(NodeId first, NodeId second, object context);
        bool AreMappedOrEqual(NodeId first, NodeId second);
        bool HasMapping(NodeId id);
        bool HasMapping(NodeId id, object context);
        bool TypeMapped(SQLObject type);
        bool AreNamesEqual(string first, string second);
        /// <summary>
        /// Takes ICNSFullName values, each carrying a name and a schema.
        /// </summary>
        bool AreNamesEqual(ICNSFullName first, ICNSFullName second);
        NodeId GetMapped(NodeId id, object context);
        /// <summary>
        /// This overload also records an extra object and a MappingItemTypeInd, which GetMapperType
        /// and GetDistinctMapped take back by ID or kind.
        /// </summary>
        void Add(NodeId first, NodeId second, object extra, MappingItemTypeInd type);
        void AddRegular(string sourcePattern, string targetName, SQLObject type, NodeId owner);
        void Clear();
        NodeId GetDistinctMapped(NodeId id, MappingItemTypeInd kind);
        IEnumerable<NodeId> GetAllDistinctMappings(NodeId id);
        MappingItemTypeInd GetMapperType(NodeId id);
        IList<ICNSMapperItem> GetCurrentMapping();
        bool AreMapped(NodeId first, NodeId second, object context);
        bool AreTextsEqual(string sTextSource, string sTextTarget, bool bIgnoreTexstsCASE, bool bIgnoreWhiteSpaces, DBInd indDB);
        string MapSchemasInText(string sText);
        bool MappingIsDisabled { get; set; }
        bool IsTargetEqual { get; set; }
    }

    public interface ICNSMapperItem
    {
        NodeId SourceID { get; }
        NodeId TargetID { get; }
        MappingItemTypeInd MappingItemType { get; }
        NodeId Owner { get; }
        NodeId OwnerId { get; }
        SQLObject ObjType { get; }
        string Source { get; }
        string Target { get; }
        bool TargetValid { get; }
    }

    public interface ICNSAutoMapper { }

    /// <summary>
    /// ICNSPair.GetSyncMessages returns a list of these for one direction.
    /// </summary>
    public interface ICNSSyncMessage
    {
        SyncMessageType Type { get; }
        string Message { get; }
    }

    public interface IFilterComponent
    {
        void AfterDeserilization();
        void RefreshList();
        ICollection<IFilterColumn> FilterColumnCollection { get; }
        IList<INodeMigrationInfo> GetIDsListPreview();
        void BeforeSerilization();
        List<NodeId> GetCheckedIDsListSource(bool extendedMode);
        IList<NodeId> GetCheckedIDsListTarget(bool extendedMode);
        List<NodeId> SelectedItems { get; set; }
        ReferencesKindInd DependenciesKind { get; set; }
        ReferencesKindInd DefaultDependenciesKind { get; set; }
        string FilterString { get; set; }
        string DefaultFilterString { get; set; }
        bool IncludeStatistic { get; set; }
        bool DefaultIncludeStatistic { get; set; }
        bool MigrateData { get; set; }
        bool DefaultMigrateData { get; set; }
        bool MigrateStructure { get; set; }
        bool DefaultMigrateStructure { get; set; }
        bool RunStatistic { get; set; }
        bool Multiple { get; set; }
        bool IsAbortingLoad { get; set; }
        IList ListDetailsUDB { get; }
        IList ListDetailsZOS { get; }
        /// <summary>
        /// Callers that omit owner pass null.
        /// </summary>
        List<NodeId> GetListIDs(SQLObject indType, NodeId owner = null);
        void ApplyDefaultFilter();
        void ApplyCriteria(List<NodeId> idList, Dictionary<NodeId, string> names);
        void CompileFilterProcessor(IList listUDB, IList listZOS);
        void Init();
        IFilterComponent LoadAndSetToRootManager(string file);
        void Save(string file);
        void SelectAllQueries();
    }

    public interface IFilterColumn
    {
        string FieldName { get; }
        string ColumnCaption { get; }
        Type ColumnType { get; }
        object ClauseClass { get; }
        IList ColumnItems { get; }
        object Image { get; }
    }

    public interface IReferenceGraphNode
    {
        NodeId Id { get; }
        /// <summary>
        /// Each graph node holds lists in both directions, References and ReferencedBy.
        /// </summary>
        List<IReferenceGraphNode> References { get; }
        List<IReferenceGraphNode> ReferencedBy { get; }
        IEnumerable<IReferenceGraphNode> GetPlaneReferences();
        IEnumerable<IReferenceGraphNode> GetPlaneReferencedBy();
    }

    public interface IReferenceGraph
    {
        /// <summary>
        /// The graph is indexed by NodeId, the same ID type that NodeCollection and PairCollection
        /// use as keys.
        /// </summary>
        IReferenceGraphNode this[NodeId id] { get; }
        IDictionary<NodeId, IReferenceGraphNode> Nodes { get; }
        /// <summary>
        /// Takes the two ends in order, from and to.
        /// </summary>
        void AddReference(NodeId from, NodeId to);
    }

    public interface IScriptAction
    {
        /// <summary>
        /// The script comes back as a list of strings.
        /// </summary>
        IList<string> GetScript();
        ICNSPair Pair { get; }
        ScriptActionType ActionType { get; }
    }

    public interface INodeMigrationInfo
    {
        string Name { get; }
        SQLObject Type { get; }
        string Schema { get; }
        NodeId KeyObject { get; }
        bool HasData { get; }
        bool MigrateData { get; set; }
        bool HasStatistics { get; }
        bool MigrateStatistics { get; set; }
        bool MigrateStructure { get; set; }
        bool RunStatistics { get; set; }
        /// <summary>What is done with the object's statistics (skip, migrate, run).</summary>
        MigrateStatiscticType Statistics { get; set; }
        ReferencesKindInd DependencyKind { get; set; }
        string DisplayType { get; }
        string DisplayTableType { get; }
        /// <summary>
        /// Getter only, unlike the Migrate and Run switches beside it.
        /// </summary>
        bool SelectedByUser { get; }
        string DependentObjectDisplayName { get; }
    }

    /// <summary>Labelled parts of a script (label to text), as the compare view lays two scripts side by side.</summary>
    public interface ICNSOffsetBlocks : IEnumerable
    {
        /// <summary>
        /// In CNSOffsetBlocks, a null key reads as null instead of throwing.
        /// </summary>
        object this[object key] { get; set; }
        int Count { get; }
        bool Contains(object key);
        /// <summary>
        /// CNSOffsetBlocks keeps these as offset, length and state triples, outside the keyed
        /// table.
        /// </summary>
        void AddBlock(int offset, int length, ICNSOffsetBlock_States state);
        ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock parent);
        ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States states, ICNSOffsetBlock parent);
        ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States states, ICNSOffsetBlock parent, string sLabel);
        /// <summary>
        /// In CNSOffsetBlocks, the block is keyed by its Name and whether its States holds
        /// ICN_StopAddRegion.
        /// </summary>
        ICNSOffsetBlock AddBlock(ICNSOffsetBlock block);
    }

    /// <summary>Two scripts laid side by side, block by block.</summary>
    public interface ICNSComparedDocs
    {
        /// <summary>
        /// Both texts are passed by ref, so the implementation can change both of the caller's
        /// strings.
        /// </summary>
        bool AppendBlocks(ref string sText1, ref string sText2, string sName, ICNSOffsetBlock_States states1, ICNSOffsetBlock_States states2, string sLabel);
    }

    /// <summary>A generated script: its text and the blocks it was built from.</summary>
    public interface ICNSScript
    {
        string Text { get; }
        /// <summary>
        /// The blocks come as a list of ICNSActionsBlock.
        /// </summary>
        IList<ICNSActionsBlock> Blocks { get; }
        bool NoTransaction { get; set; }
    }

    public interface ICNSPLLogger
    {
        ILogger Logger { get; set; }
        void Init(ILogger logger);
        void LogInfo(string text);
        void LogInfo(string format, params object[] args);
        void LogWarning(string text);
        /// <summary>
        /// The Res variants take a resource key instead of finished text, with format arguments
        /// where given.
        /// </summary>
        void LogWarningRes(string key, params object[] args);
        void LogDataRecord(IDataRecord row);
        /// <summary>
        /// This overload also takes the assembly and path the resource strings are read from.
        /// </summary>
        void Init(ILogger logger, System.Reflection.Assembly resourcesAssembly, string resourcesPath);
        void LogInfoRes(string key);
        void LogErrorRes(string key, params object[] args);
        string GetResString(string key);
        void LogTrace(string text);
        void LogTrace(string format, params object[] args);
        void LogError(string text);
        void LogError(string format, params object[] args);
        void LogException(Exception ex);
    }

    /// <summary>
    /// Derives from IDisposable, so a holder is expected to call Dispose when done.
    /// </summary>
    public interface ISnapshotPackage : IDisposable
    {
        /// <summary>
        /// Each named part is read as a Stream; Parts lists the names.
        /// </summary>
        Stream this[string part] { get; }
        List<string> Parts { get; }
        void Write(string part, string text);
        string Path { get; }
        bool ForRead { get; }
        bool Reloading { get; set; }
        void Delete(string parts);
    }

    public interface ICNSSwitcher
    {
        void Init(DBInd dbType);
        string GetTypeName(SQLObject type);
    }

    public interface ICNSFullIDPair
    {
        NodeId FirstID { get; }
        NodeId SecondID { get; }
        string Description { get; }
    }
    /// <summary>An object type of a DBMS model and the node classes that stand for it.</summary>
    public interface ICNSObjType
    {
        SQLObject TypeCode { get; }
        Type SingleNodeType { get; }
        /// <summary>
        /// A System.Type, the same kind of argument ICNSPair.NewPairNode takes.
        /// </summary>
        Type PairNodeType { get; }
        DBInd DBType { get; }
    }

    /// <summary>An object that can force how its schema is written.</summary>
    public interface IHasSchema
    {
        string ForcedSchemaName { get; set; }
        SchemaStateInd ForcedState { get; set; }
    }

    /// <summary>The options a connection of a model is made with.</summary>
    public interface IConnectionOptions { }

    /// <summary>
    /// ICNSMapper.AreNamesEqual compares two of these.
    /// </summary>
    public interface ICNSFullName { string Name { get; } string Schema { get; } }
    public interface IDB2SqlObjPair
    {
        NodeId KeyObject { get; set; }
        NodeId RefObject { get; set; }
        ReferencesKindInd ReferenceKind { get; set; }
        ActionImpactInd ImpactAction { get; set; }
        string ImpactComment { get; set; }
        /// <summary>
        /// Getter only, beside the settable ImpactAction and ImpactComment.
        /// </summary>
        ActionImpactInd ImpactActionFinal { get; }
        string ImpactCommentFinal { get; }
    }

    /// <summary>
    /// ICNSRootManager.LoadProjectInfo returns one of these.
    /// </summary>
    public interface ICNSProject
    {
        ConnectionOptions Connection1 { get; set; }
        ConnectionOptions Connection2 { get; set; }
        CNSProjectOptions ProjectOptions { get; set; }
        IFilterComponent Filter { get; set; }
        ICNSMapper Mapper { get; set; }
        ICNSPLSettings PLSettings { get; set; }
    }

    public interface ICNSExecuteScriptInToad
    {
        /// <summary>
        /// Takes the script text and the ConnectionOptions to run it against.
        /// </summary>
        void ExecuteScriptInToad(string script, ConnectionOptions connection);
    }

    public interface IQuerieDetails
    {
        bool Active { get; set; }
        string Name { get; }
        string VersionObject { get; }
        SQLObject Level { get; }
        /// <summary>
        /// A list of object types, beside the single SQLObject in Level.
        /// </summary>
        List<SQLObject> Objects { get; }
    }
}
