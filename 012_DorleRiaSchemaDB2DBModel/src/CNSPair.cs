/*
 * Models one compared pair of DB2 objects, a first node and a second node that may each be
 * missing, and turns their difference into DDL scripts and side-by-side comparison blocks. The
 * Direction flag decides the roles everywhere: true makes the first node the source and the second
 * the target, false swaps them. Pairs form a tree through Parent, and the root manager, server
 * versions, typed source lookups and FindPair climb that tree until some pair or node can answer.
 * Script picks create, alter (by default drop then create), drop or nothing from existence,
 * compare status and settings. The permission section orders GRANT/REVOKE work along
 * grantor-to-grantee chains using per-grantor permission bit masks.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DorleRia.General.SysInterfaces;
    using DorleRia.Schema.Common.Pl;
    using DorleRia.Schema.Common.Pl.DBModel;
    using DorleRia.Schema.Common.PlInterfaces;

    /// <summary>
    /// Abstract base for pair types. Most hooks here (ScriptCreate_UDB, ScriptCreate_ZOS, Fill,
    /// AddSyncMessages, ScriptMigrate and similar) are virtual and empty or return empty strings,
    /// so derived classes supply the real DDL.
    /// </summary>
    public abstract class CNSPair :
		ICNSPair,
        IHasRootManager
    {
        /// <summary>
        /// Planned-action flags packed into one int: 1 dropped, 2 omit-dropped, 4 omit-created, 8
        /// created, 0x10 altered, 0x20 rebind. Each Will* property reads or toggles its own bit,
        /// and Refresh zeroes them all together.
        /// </summary>
        private int m_bits = 0;

        #region Equality

        /// <summary>
        /// Identity comes from the first node, or the second when the first is missing. With both
        /// nodes null this throws NullReferenceException. CollectionPack stamps this value as its
        /// ParentID the first time it is read.
        /// </summary>
        public NodeId FullID
        {
            get
            {
                return (NodeFirst ?? NodeSecond).FullID;
            }
        }

        #region Bits

        /// <summary>
        /// Setting true ORs bit 1 in and setting false ANDs with ~1, leaving the other flags as
        /// they were; e.g. m_bits 0x09 with WillDropped set to false becomes 0x08.
        /// ScriptPermissions reads this flag together with WillCreated to detect a recreation.
        /// </summary>
        public bool WillDropped
	    {
            get { return (m_bits & 1) == 1; }
            set
            {
                if (value)
                    m_bits |= 1;
                else
                    m_bits &= ~1;
            }
        }

        /// <summary>
        /// Bit 2. For functions, variables and data types, ScriptDrop needs this flag together with
        /// WillCreated before it can skip writing the DROP.
        /// </summary>
        public bool WillOmitDropped
        {
            get { return (m_bits & 2) == 2; }
            set
            {
                if (value)
                    m_bits |= 2;
                else
                    m_bits &= ~2;
            }
        }

        /// <summary>
        /// Bit 4, set and cleared the same way as the other flags in this group.
        /// </summary>
        public bool WillOmitCreated
        {
            get { return (m_bits & 4) == 4; }
            set
            {
                if (value)
                    m_bits |= 4;
                else
                    m_bits &= ~4;
            }
        }

        /// <summary>
        /// Bit 8. ScriptDrop's CREATE OR REPLACE shortcut depends on it, and ScriptPermissions
        /// counts a pair as recreated only when this flag and WillDropped are both set.
        /// </summary>
        public bool WillCreated
        {
            get { return (m_bits & 8) == 8; }
            set
            {
                if (value)
                    m_bits |= 8;
                else
                    m_bits &= ~8;
            }
        }

        /// <summary>
        /// Bit 0x10, stored in the same field as the other action flags.
        /// </summary>
        public bool WillAltered
        {
            get { return (m_bits & 0x10) == 0x10; }
            set
            {
                if (value)
                    m_bits |= 0x10;
                else
                    m_bits &= ~0x10;
            }
        }

        /// <summary>
        /// Bit 0x20. Because it shares m_bits with the other flags, Refresh clears it as well.
        /// </summary>
        public bool WillRebind
        {
            get { return (m_bits & 0x20) == 0x20; }
            set
            {
                if (value)
                    m_bits |= 0x20;
                else
                    m_bits &= ~0x20;
            }
        }

        /// <summary>
        /// Clears all six action flags in one step by zeroing the field. The cached CompareStatus
        /// is left untouched; ClearCompareStatus handles that separately.
        /// </summary>
        public void Refresh()
        {
            m_bits = 0;
        }

        #endregion

        #endregion

        #region ICNSPair Members
        /// <summary>
        /// The base version returns a new, empty list on every call, so callers get nothing from
        /// pairs that do not override it.
        /// </summary>
        public virtual ICNSItemsList GetItems()
        {
            return new CNSItemsList();
        }

        public virtual Converter<string, string> ChangeBody { get; set; }

        /// <summary>
        /// The permission child pairs are kept in this pair's collection pack under the
        /// CNS2PairPermission key and fetched through GetOrCreate. NonEqualPermissions,
        /// GetPermissionsHierarchy and DictPermissions2Alter.ProcessPair all read this collection.
        /// </summary>
        public PairCollection Permissions
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.CNS2PairPermission);
            }
        }

        public string GetFriendlyName()
        {
            return GetFriendlyName(false);
        }

        /// <summary>
        /// Prefers the first node's name, then the second's, and returns an empty string when both
        /// nodes are missing. The base version gives the same answer whatever bNoExtensions is.
        /// </summary>
        public virtual string GetFriendlyName(bool bNoExtensions)
        {
            if (NodeFirst != null)
                return NodeFirst.Name;
            if (NodeSecond != null)
                return NodeSecond.Name;
            return string.Empty;
        }
        
        /// <summary>
        /// Cached comparison result. GetCompareStatus overwrites it on every call.
        /// GetCompareStatusForRecreate and GetCompareStatusCurrentOnly fill it only while it is
        /// NotEvaluated. ClearCompareStatus puts it back to NotEvaluated.
        /// </summary>
        public CompareStatus CompareStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Link to the enclosing pair, null at the top of the tree. GetParent, RootManager,
        /// GetSource(direction, type) and FindPair cast it to CNSPair, so a parent of any other
        /// ICNSPair type makes them throw InvalidCastException.
        /// </summary>
        public ICNSPair Parent
        {
            get;
            set;
        }
        
        /// <summary>
        /// Climbs Parent recursively until it finds an ancestor whose ItemType equals
        /// indTypeParent. The pair itself is never tested. Returns null once the top is passed;
        /// e.g. with the chain A, then B, then C at the top, where only C matches, A.GetParent
        /// returns C.
        /// </summary>
        public ICNSPair GetParent(SQLObject indTypeParent)
        {
            if (Parent != null)
            {
                if (Parent.ItemType != indTypeParent)                
                    return ((CNSPair)Parent).GetParent(indTypeParent);
                else
                    return Parent;
            }
            else
                return null;
        }

        public ICNSNode NodeFirst
        {
            get;
            set;
        }

        /// <summary>
        /// Direction true yields the first node and false the second. GetTarget is the mirror
        /// image, so GetSource(d) and GetTarget(!d) always return the same node.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public ICNSNode GetSource(bool Direction)
        {
            return Direction ? NodeFirst : NodeSecond;
        }

        public ICNSNode NodeSecond
        {
            get;
            set;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public ICNSNode GetTarget(bool Direction)
        {
            return Direction ? NodeSecond : NodeFirst;
        }

        public bool BothExists
        {
            get
            {
                return NodeFirst != null && NodeSecond != null;
            }
        }

        /// <summary>
        /// Takes the version from the source node's connection. If no compatible version is cached
        /// yet, the connection is first asked to compute one; if it is still null, the plain server
        /// version is used instead. With no source node the question passes to the parent pair, so
        /// a pair that exists on one side only gets the nearest ancestor's version. Returns null at
        /// the top of the tree.
        /// </summary>
        public virtual ICNSVersion GetSourceServerVersion(bool Direction)
        {
            ICNSNode node = GetSource(Direction);
            if (node != null)
            {
                if (Equals(node.Connection.CompatibleVersion, null))
                    node.Connection.UpdateCompatibleVersion();
                return node.Connection.CompatibleVersion ?? node.Connection.ServerVersion;
            }
            else
            {
                if (Parent != null)
                    return Parent.GetSourceServerVersion(Direction);
                else
                    return null;
            }
        }

        /// <summary>
        /// The target's version is simply the source version for the opposite direction.
        /// </summary>
        public virtual ICNSVersion GetTargetServerVersion(bool Direction)
        {
            return GetSourceServerVersion(!Direction);
        }

        public CheckStatus CheckStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Base pairs always allow checking; this method is virtual so a derived pair can refuse.
        /// </summary>
        public virtual bool CanCheck()
        {
            return true;
        }

        /// <summary>
        /// The setter casts to CNS2RootManager, so any other ICNSRootManager implementation throws
        /// InvalidCastException. The cast value then goes to the virtual setter, which does nothing
        /// in the base class.
        /// </summary>
        ICNSRootManager IHasRootManager.RootManager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return RootManager; }
            set { RootManager = (CNS2RootManager)value; }
        }

        /// <summary>
        /// No manager is stored at this level: the getter climbs to the parent and gives null for a
        /// pair without one. Unless an override somewhere up the chain supplies a manager, every
        /// read ends in null. Many members here dereference RootManager directly, so they throw on
        /// a detached pair.
        /// </summary>
        public virtual CNS2RootManager RootManager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (Parent == null)
                    return null;
                else
                    return ((CNSPair)Parent).RootManager;
            }
            set
            {
                //do nothing
            }
        }

        /// <summary>
        /// Allocates a new list on each call and lets the virtual AddSyncMessages fill it. The base
        /// hook adds nothing, so the base result is an empty list.
        /// </summary>
        public virtual List<ICNSSyncMessage> GetSyncMessages(bool Direction)
        {
            List<ICNSSyncMessage> lMessages = new List<ICNSSyncMessage>();
            AddSyncMessages(Direction, lMessages);
            return lMessages;
        }

        protected virtual void AddSyncMessages(bool Direction, List<ICNSSyncMessage> lMessages)
        {
        }

        /// <summary>
        /// Empty in the base class. NewPairNode calls it right after creating a pair, and
        /// ScriptRecreateSource calls it again after changing its temporary pair.
        /// </summary>
        public virtual void Fill()
        {
        }

        /// <summary>
        /// By default, recreating references follows the same rule as recreating this pair itself.
        /// </summary>
        public virtual bool RecreateReferencesNeedToAlter(bool Direction)
        {
            return RecreateNeedToAlter(Direction);
        }

        /// <summary>
        /// Base pairs never ask for their references to be gathered.
        /// </summary>
        public virtual bool NeedsToGatherReferences(bool Direction)
        {
            return false;
        }

        public enum ScrActInd { Create, Alter, Drop };

        public virtual bool SpecificRecreationNeedsToAlter(bool Direction)
        {
            return false;
        }

        /// <summary>
        /// Calls GetCompareStatus, which recomputes and caches the status, and returns false only
        /// for Identical. Every other status, including Added, Removed and NotIdentical, counts as
        /// needing an alter.
        /// </summary>
        public virtual bool RecreateNeedToAlter(bool Direction)
        {
            if (GetCompareStatus() == CompareStatus.Identical)            
                return false;            
            return true;
        }

        /// <summary>
        /// Builds the create script first. When full is true and this pair implements IScriptData
        /// with NeedScriptAfterData set, the after-data script is appended to the returned string.
        /// </summary>
        public string ScriptCreate(IScriptBuilder iSB, bool full)
        {
            string s = ScriptCreate(iSB);
            if (full && this is IScriptData && ((IScriptData) this).NeedScriptAfterData)
            {
                s += ((IScriptData) this).ScriptAfterData();
            }

            return s;
        }

        /// <summary>
        /// Pairs source and target child nodes into new pairs of the given Type and appends them to
        /// iPairsCollection, which is never cleared here. A null input becomes an empty sequence,
        /// so every pair built from the other side has one node only. Duplicates by FullID are
        /// removed before pairing. The second key selector replaces a node's name with the override
        /// dictionary's value for its real name when that name is listed. Each pair is built and
        /// filled by NewPairNode as it is created.
        /// </summary>
        public virtual void FillPairColl(Type Type, IList<ICNSPair> iPairsCollection, IEnumerable<ICNSNode> iTreecollSource, IEnumerable<ICNSNode> iTreecollTarget, IDictionary<string, string> dictMappingOverride = null)
        {
            // prepare collections  
            IEnumerable<ICNSNode> iPairsFirst = iTreecollSource == null ? Enumerable.Empty<ICNSNode>() :
                iTreecollSource.Distinct(n => n.FullID);
            IEnumerable<ICNSNode> iPairsSecond = iTreecollTarget == null ? Enumerable.Empty<ICNSNode>() :
                iTreecollTarget.Distinct(n => n.FullID);

            // Pairing and collecting of non-unique objects
            var nodePairs = PairCollector.CollectPairs(iPairsFirst, iPairsSecond,
                node => node.Name,
                node => (dictMappingOverride != null && dictMappingOverride.ContainsKey(node.RealFullID.Name)) ? dictMappingOverride[node.RealFullID.Name] : node.Name,
                (c1, c2) => NewPairNode(Type, c1, c2));

            // Add pairs to parent's pairs collections. 
            foreach (ICNSPair node in nodePairs)
            {
                iPairsCollection.Add(node);
            }
        }

        /// <summary>
        /// Creates the pair through NodeActivator, passing this pair as the last argument, then
        /// runs Fill on it, so callers get an already populated pair.
        /// </summary>
        public virtual ICNSPair NewPairNode(Type type, ICNSNode oNodeFirst, ICNSNode oNodeSecond)
        {
            ICNSPair o = NodeActivator.CreatePair(type, oNodeFirst, oNodeSecond, this);
            o.Fill();
            return o;
        }

        public virtual void OnCreated()
        {
        }

        /// <summary>
        /// Returns the shared type when both nodes agree and the single node's type when only one
        /// exists. Returns Unknown when both are missing or when the two types differ; e.g. a first
        /// node of type CNSTable with a second of type CNSView gives Unknown.
        /// </summary>
        public virtual SQLObject ItemType
        {
            get
            {
                if (NodeFirst != null)
                {
                    if (NodeSecond != null)
                    {
                        if (NodeFirst.ItemType == NodeSecond.ItemType)
                            return NodeFirst.ItemType;
                    }
                    else
                        return NodeFirst.ItemType;
                }
                else if (NodeSecond != null)
                    return NodeSecond.ItemType;
                return SQLObject.Unknown;
            }
        }

        #endregion

        #region IPairContainer Members

        /// <summary>
        /// Stored in the same collection pack as Permissions, under the ReferencesTo key;
        /// ReferencedBy below uses its own key.
        /// </summary>
        public PairCollection ReferencesTo
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.ReferencesTo);
            }
        }

        public PairCollection ReferencedBy
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.ReferencedBy);
            }
        }
        #endregion

        /// <summary>
        /// One pack per pair, created with the object. Child pair collections live in it, keyed by
        /// SQLObject.
        /// </summary>
        private readonly CNSPairsCollectionPack m_iCollectionsPack = new CNSPairsCollectionPack();

        public override string ToString()
        {
            return GetFriendlyName();
        }

        #region ICNSPair Helper Members

        /// <summary>
        /// Gets source schema
        /// </summary>
        public virtual ICNSNode GetSourceSchema(bool Direction)
        {
            return GetSource(Direction, SQLObject.CNSSchema);
        }

        /// <summary>
        /// If this direction's source node exists, it is returned when its type matches; otherwise
        /// the node is asked for its ancestor of that type, and the result may be null. Only when
        /// the source node itself is missing does the search move to the parent pair, which repeats
        /// the same rule.
        /// </summary>
        public virtual ICNSNode GetSource(bool Direction, SQLObject indType)
        {
            if (GetSource(Direction) != null)
            {
                if (GetSource(Direction).ItemType == indType)
                    return GetSource(Direction);
                else
                    return ((CNSNode)GetSource(Direction)).GetParent(indType);
            }
            else if (Parent != null)
                return ((CNSPair)Parent).GetSource(Direction, indType);
            else
                return null;
        }

        /// <summary>
        /// Target lookups reuse the source lookup with the direction flipped.
        /// </summary>
        public virtual ICNSNode GetTarget(bool Direction, SQLObject indType)
        {
            return GetSource(!Direction, indType);
        }

        public ICNSNode GetTargetSchema(bool Direction)
        {
            return GetSourceSchema(!Direction);
        }

        /// <summary>
        /// Always recomputes the status from both nodes and stores it in CompareStatus as a side
        /// effect, so later reads of the property see the fresh value.
        /// </summary>
        public CompareStatus GetCompareStatus()
        {
            return CompareStatus = ICNSNodeCompareStatus.GetCompareStatus(NodeFirst, NodeSecond);
        }

        /// <summary>
        /// A cheap status based only on existence. When nothing is cached, it stores Added for a
        /// missing first node, Removed for a missing second node, and Identical when both exist,
        /// without comparing content. An already evaluated status is returned unchanged, even if it
        /// was NotIdentical.
        /// </summary>
        public virtual CompareStatus GetCompareStatusForRecreate()
        {
            if (CompareStatus == CompareStatus.NotEvaluated)
            {
                if (NodeFirst == null)
                    return CompareStatus = CompareStatus.Added;
                else
                    if (NodeSecond == null)
                    return CompareStatus = CompareStatus.Removed;
                else
                    return CompareStatus = CompareStatus.Identical;
            }
            return CompareStatus;
        }

        /// <summary>
        /// Runs the full comparison only when nothing is cached yet. Unlike
        /// GetCompareStatusForRecreate, the value it stores comes from the real node comparison.
        /// </summary>
        public virtual CompareStatus GetCompareStatusCurrentOnly()
        {
            if (CompareStatus == CompareStatus.NotEvaluated)
                GetCompareStatus();
            return CompareStatus;
        }
        public void ClearCompareStatus()
        {
            CompareStatus = CompareStatus.NotEvaluated;
        }
        #endregion

        #region Compare checks
        /// <summary>
        /// True only when remarks are not ignored and CNSTextHelper.StringsEqual finds the two
        /// nodes' comments different. Both nodes are cast to CNSNode and read, so a root manager
        /// and both sides are required.
        /// </summary>
        protected bool NonEqualRemarks()
        {
            return RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreRemarks) == false && 
                !CNSTextHelper.StringsEqual(((CNSNode)NodeFirst).Comments, ((CNSNode)NodeSecond).Comments);
        }

        /// <summary>
        /// Reports a difference only when permissions are not ignored and the Permissions
        /// collection compares NotIdentical. Any other status, NotEvaluated included, reads as
        /// equal.
        /// </summary>
        protected bool NonEqualPermissions()
        {
            if(RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnorePermissions)== false)
                if(Permissions.GetCompareStatus() == CompareStatus.NotIdentical)
                    return true;
            return false;
        }

        /// <summary>
        /// True when the user mapper has a distinct mapping for either node's FullID; both lookups
        /// pass MappingItemTypeInd.Source. Returns false, rather than throwing, when there is no
        /// root manager or mapper.
        /// </summary>
        public bool IsMappedByUser()
        {
            if (RootManager != null && RootManager.Mapper != null)
            {
                if (NodeFirst != null && RootManager.Mapper.GetDistinctMapped(NodeFirst.FullID, MappingItemTypeInd.Source) != null)
                    return true;
                if (NodeSecond != null && RootManager.Mapper.GetDistinctMapped(NodeSecond.FullID, MappingItemTypeInd.Source) != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Delegates to the mapper with the ignore-whitespace and ignore-schema-names settings and
        /// the root's database type. The same two texts can therefore compare equal or not
        /// depending on those options.
        /// </summary>
        protected virtual bool TextsCompare(string sTextFirst, string sTextSecond)
        {
            return RootManager.Mapper.AreTextsEqual(sTextFirst, sTextSecond
                , RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreWhiteSpaces)
                , RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreSchemaNames)
                , RootManager.DBType);            
        }

        protected string ConvertNamesInText(string sTextSource, bool Direction)
        {
            return ConvertNamesInText(sTextSource, Direction, SQLObject.Unknown);
        }

        protected string ConvertNamesInText(string sTextSource, bool Direction, SQLObject sqlType)
        {
            // Uses the mapper of the target node's parent database, so the target node for this
            // direction must exist and be a CNS2Node.
            return ((CNS2Node) GetTarget(Direction)).ParentDatabase.Mapper.MapSchemasInText(sTextSource);
        }

        protected string ConvertNamesInText(ref string sTextSource, bool Direction, SQLObject sqlType)
        {
            // This ref overload maps through the root manager's mapper rather than the target
            // database's mapper.
            return RootManager.Mapper.MapSchemasInText(sTextSource);
        }
        #endregion

        /// <summary>
        /// Returns DB object type name
        /// </summary>
        /// <param name="indCollType">collection type</param>
        protected virtual string GetTypeName(SQLObject indCollType)
        {
            // The resource key is "SQLObject_" followed by the enum name; e.g. CNSTable looks up
            // "SQLObject_CNSTable".
            return CommonPLHelper.ResHelper.GetResString("SQLObject_" + indCollType.ToString());            
        }

        /// <summary>
        /// Interface access returns the pack directly and skips the ParentID stamping that the
        /// public property performs.
        /// </summary>
        ICNSPairsCollectionPack ICNSPair.CollectionPack
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_iCollectionsPack; }
        }

        /// <summary>
        /// Stamps the pack with this pair's FullID on first read, once nodes are assigned. The
        /// field initializer runs before any node exists, so it cannot do this. The getter needs at
        /// least one node, because FullID reads one.
        /// </summary>
        public CNSPairsCollectionPack CollectionPack
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (m_iCollectionsPack.ParentID == null)
                    m_iCollectionsPack.ParentID = this.FullID;
                return m_iCollectionsPack;
            }
        }

        protected bool AreNamesEqual(ICNSFullName iName1, ICNSFullName iName2)
        {
            return RootManager.Mapper.AreNamesEqual(iName1, iName2);
        }

        public virtual ICNSPair FindPair(NodeId iId)
        {
            // A constraint without a referenced table (not a foreign key) looks up no pair.
            if (iId == null)
                return null;
            // The lookup is handed to the nearest ancestor of type CNS2PairSchema, or failing that
            // CNSSchema. If neither exists the result is null. An ancestor that does not override
            // FindPair simply repeats this climb from its own position.
            CNSPair found = GetParent(SQLObject.CNS2PairSchema) as CNSPair;
            if (found != null)
                return found.FindPair(iId);

            found = GetParent(SQLObject.CNSSchema) as CNSPair;
            if (found != null)
                return found.FindPair(iId);

            return null;
        }

        /// <summary>
        /// Reads DBType from the first node, or from the second when the first is missing; the
        /// other node is not inspected. Only zOS and UDB map to a value. Unknown, which is what a
        /// pair with no nodes gets, and every other type throws ApplicationException.
        /// </summary>
        public PairServerTypeInd PairServType
        {
            get
            {
                // Which dbtype to use to dinstinguish between pairs
                DBInd dbType = DBInd.Unknown;
                if (NodeFirst != null)
                    dbType = ((CNSNode)NodeFirst).DBType;
                else if (NodeSecond != null)
                    dbType = ((CNSNode)NodeSecond).DBType;

                switch (dbType)
                {
                    case DBInd.zOS:
                        return PairServerTypeInd.BothZOS;
                    case DBInd.UDB:
                        return PairServerTypeInd.BothUDB;
                    default:
                        throw new ApplicationException("Wrong server type: " + dbType.ToString());
                }
            }
        }

        public string StatementDelimiter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return RootManager.StatementDelimiter;
            }
        }

        /// <summary>
        /// Qualifies with the owner only when the owner is non-empty; e.g. ("S", "T") gives
        /// Quote("S") + "." + Quote("T"), while (null, "T") or ("", "T") gives just Quote("T").
        /// </summary>
        public string Quote(string sOwner, string sName)
        {
            if (String.IsNullOrEmpty(sOwner))
                return Quote(sName);
            else
                return Quote(sOwner) + "." + Quote(sName);
        }

        public enum PairServerTypeInd
        {
            Unknown = 0,
            BothZOS,  // both pairing nodes are zOS servers
            BothUDB,  // both pairing nodes are LUW servers
            Different, // pairing nodes are from two different server types (zOS/LUW)
        };

        /// <summary>
        /// Reads the quoting option and casts it through Int32 to the enum. Returns No when the
        /// pair has no root manager, instead of throwing.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        protected QuotingTypeInd GetQuotingType()
        {
            if (RootManager != null)
                return (QuotingTypeInd)(Int32)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType);
            else
                return QuotingTypeInd.No;
        }

        protected internal bool MeetsRequirementsForUsingCreateOrReplace(IScriptBuilder iSB = null)
        {
            // Without a builder the direction defaults to false.
            bool bDirection = iSB != null && iSB.Direction;
            
            // Only UDB pairs with the UseCreateAlter setting switched on qualify. PairServType
            // throws for pairs that are neither zOS nor UDB, so such pairs raise an exception here
            // rather than returning false.
            if (this.PairServType != PairServerTypeInd.BothUDB || !RootManager.PLSettings.GetBoolean(PlOptionIdx.UseCreateAlter))
                return false;

            
            // function is supported since V9.7
            ICNSVersion v1 = GetSourceServerVersion(bDirection);
            ICNSVersion v2 = GetTargetServerVersion(bDirection);
            // Either side being below V9_7 rules out CREATE OR REPLACE. A null version on a side
            // does not block it; e.g. a source at V9_7 with no target version still passes.
            if ((v1 != null && v1.CompareTo(CNSVersion.V9_7) < 0) || (v2 != null && v2.CompareTo(CNSVersion.V9_7) < 0))
                return false;

            return true;
        }

        #region ICNSPair Script Members
        /// <summary>
        /// Chooses the kind of script from existence and status. It creates when there is no source
        /// node, when the source is a schema with a null Owner, or when the pair is a schema pair.
        /// It alters when a target exists and the pair differs, the migration modifier is present,
        /// or recreate-always is on. It drops when only the target is missing, and otherwise
        /// returns empty.
        /// </summary>
        public virtual string Script(IScriptBuilder iSB)
        {
            ICNSPair oPair = this;
		    ICNSNode oItem = oPair.GetSource(iSB.Direction);

            if (oItem == null || (oItem is CNS2Schema && ((CNS2Schema) oItem).Owner == null) || ItemType == SQLObject.CNS2PairSchema )
                // no source item (or current user) 
                return oPair.ScriptCreate(iSB);

            // GetCompareStatus recomputes and caches the status each time this condition is
            // evaluated.
            if (oPair.GetTarget(iSB.Direction) != null
                    && (oPair.GetCompareStatus() == CompareStatus.NotIdentical || iSB.IsModifierPresent(ScriptModifier.MigrationScript)
                        || RootManager.PLSettings.GetBoolean(PlOptionIdx.ModeRecreateAlways)))
            {
                // Under recreate-always, views are excluded from forced recreation and go through
                // the virtual ScriptAlter instead.
                if (RootManager.PLSettings.GetBoolean(PlOptionIdx.ModeRecreateAlways)
                    && oPair.ItemType != SQLObject.CNSView)
                {
                    return ScriptAlterThroughRecreation(iSB);
                }
                else
                {
                    return oPair.ScriptAlter(iSB);
                }
            }
            else if (oPair.GetTarget(iSB.Direction) == null)
            {
                    return oPair.ScriptDrop(iSB);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Resets the builder and writes a DROP for this direction's source node, returning an
        /// empty string when that node is missing. The keyword comes from the switch below or from
        /// ToKeyword. The name is qualified by the parent schema, or by the package collection on
        /// zOS, and a temporary name from the builder replaces the real one. Thresholds are
        /// disabled and committed first, a few built-in objects get their DROP commented out, and
        /// in some CREATE OR REPLACE cases no DROP is written.
        /// </summary>
        public virtual string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            ICNSNode oItem = GetSource(iSB.Direction);

		    if (oItem == null)
				return string.Empty;

            // Schema qualifier. It stays null for objects without a parent schema, which are then
            // dropped unqualified.
            string sBaseObjectSchema = null;
            if (oItem.ParentSchema != null)
                sBaseObjectSchema = oItem.ParentSchema.Name;

            // special object types that need change in schema
            string sType;
            string sName;
		    switch (oItem.ItemType)
		    {
                case SQLObject.CNSDataType:
                case SQLObject.CNSEnumeration:
                case SQLObject.CNSSequence: sType = "TYPE"; break;
                case SQLObject.DB2AccessControl: sType = "AUDIT POLICY"; break;
                case SQLObject.CNSBufferpool:
                    sType = "BUFFERPOOL";
                    // Bufferpools on zOS return an empty string before anything is appended, so
                    // they are never dropped by this method.
                    if (oItem.DBType == DBInd.zOS)
                    {
                        return string.Empty;
                    }
                    break;
                case SQLObject.CNSDatabase: sType = "DATABASE"; break;
                case SQLObject.CNSDistinctType: sType = "DISTINCT TYPE"; break;
                case SQLObject.CNSDatabasePartition: sType = "DATABASE PARTITION GROUP"; break;
                case SQLObject.CNSTrace: sType = "EVENT MONITOR"; break;
                case SQLObject.CNSFunctionMapping: sType = "FUNCTION MAPPING"; break;
                case SQLObject.CNSHistogram: sType = "HISTOGRAM TEMPLATE"; break;
                case SQLObject.CNS2TableIndexExtension: sType = "INDEX EXTENSION"; break;
                case SQLObject.CNSPackage: sType = "PACKAGE"; break;
                case SQLObject.DB2PackageZOS:
                    sType = "PACKAGE";
                    // For zOS packages the qualifier becomes the package collection; e.g.
                    // collection C and package P give DROP PACKAGE C.P, with each part quoted
                    // according to the settings.
                    if (oItem.DBType == DBInd.zOS)
                    {
                        sBaseObjectSchema = ((CNS2Package_ZOS) oItem).Collection;
                    }
                    break;
                case SQLObject.CNS2Wrapper: sType = "SERVER"; break;
                case SQLObject.DB2SecurityLabel: sType = "SECURITY LABEL"; break;
                case SQLObject.DB2SecurityLabelComponent: sType = "SECURITY LABEL COMPONENT"; break;
                case SQLObject.DB2SecurityPolicy: sType = "SECURITY POLICY"; break;
                case SQLObject.CNS2ServiceClass: sType = "SERVICE CLASS"; break;
                case SQLObject.CNS2TableSpace: sType = "STOGROUP"; break;
                case SQLObject.CNS2Threshold: sType = "THRESHOLD"; break;
                case SQLObject.CNSTrustedContext: sType = "TRUSTED CONTEXT"; break;
                case SQLObject.CNSTypeMapping: sType = "TYPE MAPPING"; break;
                case SQLObject.CNS2WorkActionSet: sType = "WORK ACTION SET"; break;
                case SQLObject.CNS2WorkClassSet: sType = "WORK CLASS SET"; break;
                case SQLObject.CNS2Workload: sType = "WORKLOAD"; break;
                case SQLObject.CNS2Permission: sType = "PERMISSION"; break;
                case SQLObject.CNS2UsageList: sType = "USAGE LIST"; break;
                // Any object type not listed above uses its ToKeyword text as the DROP keyword.
                default:
				    sType = oItem.ItemType.ToKeyword(); 
				    break;
		    }

            // we may have temporarily changed the name
            if (iSB.IsModifierPresent(ScriptModifier.ScriptDropTemporaryName))
                sName = iSB.GetModifier(ScriptModifier.ScriptDropTemporaryName).ToString();
            else
                sName = oItem.Name;


            // thresholds should be disabled prior to dropping them
		    if (oItem.ItemType == SQLObject.CNS2Threshold)
		    {
                iSB.Append(string.Format("ALTER THRESHOLD {0} {1}", Quote(sName), "DISABLE"));
                iSB.Append(this.StatementDelimiter);
                // COMMIT is written on a new line, so the DISABLE statement is committed before
                // the DROP that is appended further below.
                iSB.Append(string.Format("{0}COMMIT", iSB.NewLine));
                iSB.Append(this.StatementDelimiter);
		    }

            // for cataloged zOS databases you may get "DB0025E  DROP DATABASE CANNOT BE CONTINUED BECAUSE OBJECT USERSPACE1 DOES NOT EXIST."
            if
                (
                    // unable to drop the LUW USERSPACE1
                    (this.ItemType == SQLObject.CNSTableSpace && this.PairServType == PairServerTypeInd.BothUDB && this.GetFriendlyName() == "USERSPACE1") ||
                    // unable to drop the zOS DSNDB04
                    (this.ItemType == SQLObject.CNSDatabase && this.PairServType == PairServerTypeInd.BothZOS && this.GetFriendlyName() == "DSNDB04")
                )
            {
                // The "--" prefix turns the DROP appended further below into a SQL comment, and
                // the builder message tells the user that this object's drop was commented out.
                iSB.Append("--");
                iSB.AddMessage(string.Format("{0} '{1}' is commented", sType, this.GetFriendlyName()));
            }
            else if (this.ItemType == SQLObject.CNSBufferpool && this.PairServType == PairServerTypeInd.BothUDB && this.GetFriendlyName() == "IBMDEFAULTBP")
            {
                // The default UDB bufferpool named IBMDEFAULTBP gets the same commented-out DROP
                // and message.
                iSB.Append("--");
                iSB.AddMessage(string.Format("{0} '{1}' is commented", sType, this.GetFriendlyName()));
            }

            // for modules, variables, data types and functions - use of CREATE OR REPLACE
        switch (oItem.ItemType)
			    {
				    case SQLObject.CNS2Function:
				    case SQLObject.CNSVariable:
                    case SQLObject.CNSDataType:
	                    // Recreate-always mode turns this shortcut off, so the normal DROP is
	                    // written.
	                    bool bCreateAlter = RootManager.PLSettings.GetBoolean(PlOptionIdx.ModeRecreateAlways);
	                    // conditions:
	                    // iSB.Direction is target
	                    // pair "will be created"
	                    // object already exists on second server or is not on second server
					    if (!bCreateAlter && WillCreated && WillOmitDropped && MeetsRequirementsForUsingCreateOrReplace(iSB))
					    {
						    // No DROP is written; the builder's current content is returned, so
						    // the later create can replace the object in place.
						    return iSB.BuiltScript;
					    }
					    else
					    {
						    // Conditions not met: the ordinary DROP path below is used.
						    goto default;
                        }
				    case SQLObject.CNSAlias:
				    case SQLObject.CNS2StoredProcedure:
                    case SQLObject.CNSTable:
                    case SQLObject.CNS2ModuleProcedure:
                    case SQLObject.CNS2ModuleFunction:
                    case SQLObject.CNS2Nickname:

                        // Aliases, procedures, tables, module routines and nicknames use the same
                        // shortcut, but without the WillOmitDropped requirement.
                        bool bCreateAlterSynonym = RootManager.PLSettings.GetBoolean(PlOptionIdx.ModeRecreateAlways);
                        // conditions:
                        // iSB.Direction is target
                        // pair "will be created"
                        // object already exists on second server or is not on second server
                        if (!bCreateAlterSynonym && WillCreated && MeetsRequirementsForUsingCreateOrReplace(iSB))
                        {
                            return iSB.BuiltScript;
                        }
                        else
                        {
                            goto default;
                        }
                    default:
                        // E.g. keyword TABLE, schema S and name T give DROP TABLE S.T, with each
                        // part quoted according to the settings; without a schema it is just DROP
                        // TABLE T.
                        iSB.Append(string.Format("DROP {0} {1}{2}",
                            sType,
                            sBaseObjectSchema != null ? Quote(sBaseObjectSchema) + "." : string.Empty,
                            Quote(sName)));

                        // Schemas always get RESTRICT. Types and routines get it only when the
                        // setting for resolving drop-package dependencies is on.
                        switch (oItem.ItemType)
                        {
                            case SQLObject.CNSSchema:
                                iSB.Append(" RESTRICT");
                                break;
                            case SQLObject.CNSDistinctType:
                            case SQLObject.CNSDataType:
                            case SQLObject.DTApplication:
                            case SQLObject.CNS2StoredProcedure:
                            case SQLObject.CNS2ModuleProcedure:
                            case SQLObject.CNS2ModuleFunction:
                            case SQLObject.CNS2Function:
                                if(RootManager.PLSettings.GetBoolean(PlOptionIdx.IdentifyAndResolveDropPackageDependencies)){
                                    iSB.Append(" RESTRICT");
                                }
                                break;
                        }

                        // The delimiter closes the statement. The whole builder text is returned,
                        // including any threshold-disable lines and "--" prefix written above.
                        iSB.Append(this.StatementDelimiter);
                        return iSB.BuiltScript;
                }       
         }

        public virtual string ScriptAlter(IScriptBuilder iSB)
        {
            // The base alter is a full drop-and-create recreation; this method is virtual so a
            // derived pair can script in-place changes instead.
            return ScriptAlterThroughRecreation(iSB);
        }

        protected virtual string ScriptAlterThroughRecreation(IScriptBuilder iSB)
        {
            string sRes;
            // Runs only when the fresh comparison is NotIdentical or recreate-always is on;
            // otherwise it returns empty without touching the builder. Inside, the builder is
            // reset, put into RecreateMode and BuildAll, and given the drop, a checkpoint and then
            // the create. The finally block restores the build mode and clears RecreateMode even
            // when scripting throws, so the shared builder does not stay in recreate state.
            if (GetCompareStatus() == CompareStatus.NotIdentical
                || RootManager.PLSettings.GetBoolean(PlOptionIdx.ModeRecreateAlways))
            {
                iSB.InitBuilder();
                iSB.SetModifier(ScriptModifier.RecreateMode);
                iSB.SetNewBuildMode(ScriptBuildMode.BuildAll);
                try
                {
                    ScriptDrop(iSB);
                    iSB.Checkpoint();
                    ScriptCreate(iSB);
                    sRes = iSB.BuiltScript;
                }
                finally
                {
                    iSB.RestoreOldBuildMode();
                    iSB.ClearModifier(ScriptModifier.RecreateMode);
                }
            }
            else
                return string.Empty;
            return sRes;
        }

        /// <summary>
        /// Script create for both types of servers
        /// </summary>
        /// <param name="iSB">Script builder</param>
        public virtual string ScriptCreate(IScriptBuilder iSB)
        {
            // Dispatches to the zOS or UDB variant. Both base variants return empty strings, so
            // the actual DDL comes from derived pairs.
            switch (PairServType)
            {
                case PairServerTypeInd.BothZOS:
                    return ScriptCreate_ZOS(iSB);
                case PairServerTypeInd.BothUDB:
                    return ScriptCreate_UDB(iSB);
            }
            return string.Empty;
        }

        /// <summary>
        /// UDB script create
        /// </summary>
        /// <param name="iSB">Script builder</param>
        protected virtual string ScriptCreate_UDB(IScriptBuilder iSB)
        {
			return string.Empty;
        }

        /// <summary>
        /// OS/390 script create
        /// </summary>
        /// <param name="iSB">Script builder</param>
        protected virtual string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            return string.Empty;
        }

        /// <summary>
        /// Script Unloads and Loads
        /// </summary>
        /// <param name="iSB">String Builder</param>
        /// <returns>Migration script</returns>
        public virtual string ScriptMigrate(IScriptBuilder iSB)
        {
            return string.Empty;
        }

        /// <summary>
        /// Script REFRESH - e.g. matviews
        /// </summary>
        /// <param name="iSB">String Builder</param>
        /// <returns>Refresh script</returns>
        public virtual string ScriptRefresh(IScriptBuilder iSB)
        {
            return string.Empty;
        }

        /// <summary>
        /// Script REBIND - e.g. packages
        /// </summary>
        /// <param name="iSB">String Builder</param>
        /// <returns>Rebind script</returns>
        public virtual string ScriptRebind(IScriptBuilder iSB)
        {
            return string.Empty;
        }

        /// <summary>
        /// Scripts update for apply new structure(for item)
        /// </summary>
        public virtual void ScriptDDLSynch(IScriptBuilder iSB)
        {
            // Script is run for its effect on the builder, and its returned string is discarded.
            this.Script(iSB);
        }

        #endregion

        #region Script DDL Block
        protected string GetDdlBlockName()
        {
            return GetDdlBlockName(this);
        }

        /// <summary>
        /// Joins both node names with a dash when they differ: A and B give "A-B", A with a missing
        /// second node gives "A-", and a missing first node with B gives "-B". Equal names,
        /// including both null, give the first name alone.
        /// </summary>
        protected static string GetDdlBlockName(ICNSPair pair)
        {
            string left = pair.NodeFirst != null ? pair.NodeFirst.Name : null;
            string right = pair.NodeSecond != null ? pair.NodeSecond.Name : null;

            return !Equals(left, right) ? left + "-" + right : left;
        }
        protected void ScriptDDLSimpleBlock(ICNSComparedDocs iDocs, ICNSOffsetBlocks iBlocksFirst, ICNSOffsetBlocks iBlocksSecond, string sRegionLabel, object oBlockLabel)
        {
            // This overload adds no extra state flags (0).
            ScriptDDLSimpleBlock(iDocs, iBlocksFirst, iBlocksSecond, sRegionLabel, oBlockLabel, 0);
        }
        protected void ScriptDDLSimpleBlock(ICNSComparedDocs iDocs, ICNSOffsetBlocks iBlocksFirst, ICNSOffsetBlocks iBlocksSecond, string sRegionLabel, object oBlockLabel, ICNSOffsetBlock_States indStatesToAppend)
        {
            // The label is cast to string when appending, so a label of any other type throws
            // InvalidCastException.
            string sFirst = (string)iBlocksFirst[oBlockLabel];
            string sSecond = (string)iBlocksSecond[oBlockLabel];
            // Does nothing when the block is absent on both sides. Otherwise the block is leveled
            // and its state is built from NotInBothRegions plus the caller's flags. When both
            // nodes exist it adds Equal or NotEqualTexts, judged by plain string inequality after
            // leveling; when one node is missing it adds OnlyOne.
            if (sFirst != null || sSecond != null)
            {
                BlockLevel(ref sFirst, ref sSecond);
                ICNSOffsetBlock_States iState = ICNSOffsetBlock_States.NotInBothRegions | indStatesToAppend;
                if (NodeFirst != null && NodeSecond != null)
                    if (sFirst != sSecond)
                        iState |= ICNSOffsetBlock_States.NotEqualTexts;
                    else
                        iState |= ICNSOffsetBlock_States.Equal;
                else
                    iState |= ICNSOffsetBlock_States.OnlyOne;

                iDocs.AppendBlocks(ref sFirst, ref sSecond, (string)oBlockLabel, iState, iState, sRegionLabel);
            }

        }
        /// <summary>
        /// Walks the numbered blocks prefix+0, prefix+1 and so on, stopping at the first index
        /// where both sides are null, so a gap ends the list; e.g. prefix "col" reads col0, col1,
        /// col2 and stops at the first index missing on both sides. Each block found is compared,
        /// optionally leveled, padded, and appended.
        /// </summary>
        protected void ScriptDDLProcessList(ICNSComparedDocs iDocs, ICNSOffsetBlocks iBlocksFirst, ICNSOffsetBlocks iBlocksSecond, bool bRestrictLeveling, string sPrefix, string sRegionLabel)
        {
            int i = 0;
            string sFirst, sSecond;
            do
            {
                sFirst = (string)iBlocksFirst[sPrefix + i];
                sSecond = (string)iBlocksSecond[sPrefix + i];
                if (sFirst != null || sSecond != null)
                {
                    ICNSOffsetBlock_States iState;
                    // A lone comma on either side counts as Equal. Other blocks are compared with
                    // schema-name replacement switched off.
                    if ((sFirst != null && sFirst == ",") || (sSecond != null && sSecond == ","))
                        iState = ICNSOffsetBlock_States.Equal;
                    else
                        iState = GetOffsetBlockCompareStatus(ref sFirst, ref sSecond, false);

                    iState |= ICNSOffsetBlock_States.NotInBothRegions;

                    // When bRestrictLeveling is true, these list blocks keep their original
                    // lengths.
                    if (!bRestrictLeveling)
                        BlockLevel(ref sFirst, ref sSecond);

                    // in case there are block, but evaluated to empty text
                    if (sFirst == null && NodeFirst != null || sFirst == string.Empty)
                        sFirst = " ";
                    if (sSecond == null && NodeSecond != null || sSecond == string.Empty)
                        sSecond = " ";
                    DocsAppendBlocks(iDocs, ref sFirst, ref sSecond, sPrefix + i, iState, sRegionLabel);
                }
                i++;
            } while (sFirst != null || sSecond != null);
        }
        /// <summary>
        /// Does nothing without documents. When both nodes exist and both texts start with CRLF,
        /// that line break is split off into its own block named "rn" plus the block name and
        /// removed from both texts, leaving a single space if nothing else remains. E.g. CRLF+"X"
        /// and CRLF+"Y" produce a separate CRLF block, then blocks X and Y.
        /// </summary>
        protected void DocsAppendBlocks(ICNSComparedDocs iDocs, ref string sFirst, ref string sSecond, string sBlockName, ICNSOffsetBlock_States indFlags, string sRegionLabel)
        {
            if (iDocs == null)
                return;

            if (NodeFirst != null && NodeSecond != null)
            {
                if (sFirst != null && sFirst.Length >= 2 && sFirst[0] == '\r' && sFirst[1] == '\n' &&
                    sSecond != null && sSecond.Length >= 2 && sSecond[0] == '\r' && sSecond[1] == '\n')
                {
                    string sText = "\r\n";

                    // resetting unnecessary flags
                    ICNSOffsetBlock_States iStateTmp = indFlags;
                    // Each flag is XORed out only after the test shows it is set, so the separator
                    // block loses OnlyOne, NotEqualTexts, DifferentPositions and Equal, and gains
                    // DontHigh.
                    if ((iStateTmp & ICNSOffsetBlock_States.OnlyOne) > 0)
                        iStateTmp ^= ICNSOffsetBlock_States.OnlyOne;
                    if ((iStateTmp & ICNSOffsetBlock_States.NotEqualTexts) > 0)
                        iStateTmp ^= ICNSOffsetBlock_States.NotEqualTexts;
                    if ((iStateTmp & ICNSOffsetBlock_States.DifferentPositions) > 0)
                        iStateTmp ^= ICNSOffsetBlock_States.DifferentPositions;
                    if ((iStateTmp & ICNSOffsetBlock_States.Equal) > 0)
                        iStateTmp ^= ICNSOffsetBlock_States.Equal;
                    iStateTmp |= ICNSOffsetBlock_States.DontHigh;

                    // ReIndent is removed from the main block's flags only. The separator's flags
                    // were copied earlier and keep it.
                    if ((indFlags & ICNSOffsetBlock_States.ReIndent) > 0)
                        indFlags ^= ICNSOffsetBlock_States.ReIndent;

                    iDocs.AppendBlocks(ref sText, ref sText, "rn" + sBlockName, iStateTmp, iStateTmp, sRegionLabel);

                    sFirst = sFirst.Remove(0, 2);
                    if (sFirst.Length == 0)
                        sFirst = " ";

                    sSecond = sSecond.Remove(0, 2);
                    if (sSecond.Length == 0)
                        sSecond = " ";
                }
            }
            iDocs.AppendBlocks(ref sFirst, ref sSecond, sBlockName, indFlags, indFlags, sRegionLabel);
        }
        /// <summary>
        /// Closes a region with two EndRegion blocks: first a single space that is protected from
        /// reindenting, comma respacing, equals spacing and trimming, then a CRLF without
        /// highlighting. A side whose node is missing gets null and shows no text.
        /// </summary>
        protected virtual void BlockEndRegion(ICNSComparedDocs Docs)
        {
            if (Docs == null)
                return;

            string s;
            s = NodeFirst == null ? null : " ";
            string s2 = NodeSecond == null ? null : " ";
            Docs.AppendBlocks(ref s, ref s2, "EndRegion", 
                ICNSOffsetBlock_States.NotInBothRegions | ICNSOffsetBlock_States.DontReIndent | ICNSOffsetBlock_States.DontReSpaceComaBlocks | ICNSOffsetBlock_States.DontSpaceEquals | ICNSOffsetBlock_States.DontTrim,
                ICNSOffsetBlock_States.NotInBothRegions | ICNSOffsetBlock_States.DontReIndent | ICNSOffsetBlock_States.DontReSpaceComaBlocks | ICNSOffsetBlock_States.DontSpaceEquals | ICNSOffsetBlock_States.DontTrim, 
                "EndRegion");
            s = NodeFirst == null ? null : "\r\n";
            s2 = NodeSecond == null ? null : "\r\n";
            Docs.AppendBlocks(ref s, ref s2, "EndRegion", 
                ICNSOffsetBlock_States.NotInBothRegions | ICNSOffsetBlock_States.DontHigh,
                ICNSOffsetBlock_States.NotInBothRegions | ICNSOffsetBlock_States.DontHigh, 
                "EndRegion");
        }

        /// <summary>
        /// Characters trimmed from the end before comparing blocks, so trailing commas, spaces and
        /// line breaks never count as a difference.
        /// </summary>
        private static readonly char[] arChars2Trim = new[] { ',', ' ', '\r', '\n' };

        /// <summary>
        /// Levels the texts only when both nodes exist with the same type. It then turns empty
        /// texts, or null texts on a side whose node exists, into a single space.
        /// </summary>
        protected virtual void LevelAndFix(ref string sFirst, ref string sSecond)
        {
            if (NodeFirst != null && NodeSecond != null && NodeFirst.ItemType == NodeSecond.ItemType)
                BlockLevel(ref sFirst, ref sSecond);

            // in case there are block, but evaluated to empty text
            if (sFirst == null && NodeFirst != null || sFirst == string.Empty)
                sFirst = " ";
            if (sSecond == null && NodeSecond != null || sSecond == string.Empty)
                sSecond = " ";
        }

        protected virtual ICNSOffsetBlock_States GetOffsetBlockCompareStatus(ref string sFirst, ref string sSecond)
        {
            return GetOffsetBlockCompareStatus(ref sFirst, ref sSecond, true);
        }

        /// <summary>
        /// Returns OnlyOne when exactly one text exists, Equal when neither exists or both match,
        /// and NotEqualTexts otherwise. Texts are compared after their trailing trim characters are
        /// removed. With bWithSchemaNameReplace and both parent schemas known, each side's schema
        /// name is first removed everywhere in its text; e.g. schemas S1 and S2 with "S1.T," and
        /// "S2.T" both reduce to ".T" and compare Equal.
        /// </summary>
        protected virtual ICNSOffsetBlock_States GetOffsetBlockCompareStatus(ref string sFirst, ref string sSecond, bool bWithSchemaNameReplace)
        {
            if (sFirst != null || sSecond != null)
            {
                if (sFirst != null && sSecond != null)
                {
                    // both exists
                    if (!bWithSchemaNameReplace || NodeFirst.ParentSchema == null || NodeSecond.ParentSchema == null)
                    {
                        if (sFirst.TrimEnd(arChars2Trim) != sSecond.TrimEnd(arChars2Trim))
                            // strings are not equal
                            return ICNSOffsetBlock_States.NotEqualTexts;
                    }
                    else
                    {
                        // replace schema name and compare
                        string s1 = sFirst.TrimEnd(arChars2Trim).Replace(NodeFirst.ParentSchema.Name, "");
                        string s2 = sSecond.TrimEnd(arChars2Trim).Replace(NodeSecond.ParentSchema.Name, "");

                        if (s1 != s2)
                            return ICNSOffsetBlock_States.NotEqualTexts;
                    }
                    // strings are equal
                }
                else
                    // only one exists
                    return ICNSOffsetBlock_States.OnlyOne;
            }
            // none exists
            return ICNSOffsetBlock_States.Equal;
        }
        #endregion

        #region Script Schema Special
        public IScriptBuilder ScriptRegisters(IScriptBuilder iSB, string schema)
        {
            // Returns null, without creating or touching a builder, when there is no root manager
            // or the register setting is off. Otherwise, creating a builder if none was given, it
            // appends SET CURRENT SCHEMA and, for zOS pairs, SET CURRENT SQLID. The schema is
            // passed through Quote for CURRENT SCHEMA, but inserted as is between single quotes
            // for SQLID.
            if (RootManager == null || !RootManager.PLSettings.GetBoolean(PlOptionIdx.IdentifyAndResolveScriptRegisters))
                return null;

            if (iSB == null)
                iSB = new ScriptBuilder(true);

            iSB.AppendFormat("SetSchema", "SET CURRENT SCHEMA = {0}{1}", this.Quote(schema), this.StatementDelimiter);
            if (this.PairServType == PairServerTypeInd.BothZOS)
                iSB.AppendFormat("SetSQLID", "SET CURRENT SQLID = '{0}'{1}", schema, this.StatementDelimiter);
            iSB.Checkpoint();

            return iSB;
        }

        public IScriptBuilder ScriptSETPATH(IScriptBuilder iSB, string path)
        {
            // The path text is inserted verbatim, so the caller supplies any quoting and
            // separators. Unlike ScriptRegisters, no setting is checked before writing.
            if (iSB == null)
                iSB = new ScriptBuilder(true);

            iSB.AppendFormat("SetPath", "SET CURRENT PATH = {0}{1}", path, this.StatementDelimiter);
            iSB.Checkpoint();

            return iSB;
        }
        #endregion

        #region Comments and labels
        protected virtual string PrintLabel(IScriptBuilder iSB)
        {
            return PrintCommentOrLabel(iSB, false);
        }

        protected virtual string PrintComment(IScriptBuilder iSB)
        {
            return PrintCommentOrLabel(iSB, true);
        }

        /// <summary>
        /// Builds COMMENT ON or LABEL ON for the target node, or returns null when there is nothing
        /// to write. The five format parts are the statement keyword, the object keyword, the
        /// schema prefix, the name, and the text with single quotes doubled. E.g. table T in schema
        /// S with the remark it's gives COMMENT ON TABLE S.T IS 'it''s' plus the delimiter, with
        /// quoting according to the settings.
        /// </summary>
        private string PrintCommentOrLabel(IScriptBuilder iSB, bool bComment)
        {
            CNS2Node nodeSource = (CNS2Node)GetSource(iSB.Direction);
            CNS2Node nodeTarget = (CNS2Node)GetTarget(iSB.Direction);

            // Without a target node there is nothing to comment or label.
            if (nodeTarget == null)
                return null;

            ILabeled labelSource = null;
            ILabeled labelTarget = null;

            if (bComment)
            {
                // An empty target comment is skipped in Merge mode; in other modes it is skipped
                // only when the source is missing or also has no comment.
                if (string.IsNullOrEmpty(nodeTarget.Comments) && (iSB.GenerationMode == ScriptGenerationMode.Merge || (iSB.GenerationMode != ScriptGenerationMode.Merge && (nodeSource == null || string.IsNullOrEmpty(nodeSource.Comments)))))
                    return null;
            }
            else
            {
                // Label mode casts both nodes to ILabeled, so a target that does not implement it
                // throws InvalidCastException. The source label is read only after the null check
                // below.
                labelSource = (ILabeled)nodeSource;
                labelTarget = (ILabeled)nodeTarget;

                if (string.IsNullOrEmpty(labelTarget.Label))
                    if (iSB.GenerationMode == ScriptGenerationMode.Merge || (iSB.GenerationMode != ScriptGenerationMode.Merge && (nodeSource == null || string.IsNullOrEmpty(labelSource.Label))))
                        return null;
            }

            string schemaName = nodeTarget.FullID.SchemaName;

            // A temporary name from the builder takes precedence over the target's quoted name.
            string nodeName = ((string)iSB.GetModifier(ScriptModifier.ScriptDropTemporaryName)) ?? nodeTarget.NameQuoted;
            SQLObject type = nodeTarget.ItemType;


            // A schema is not qualified by a schema of its own.
            if (type == SQLObject.CNSSchema)
                schemaName = null;

            string[] names = new string[]{
				((bComment) ? "COMMENT" : "LABEL"),
				nodeTarget.ItemType.ToKeyword(),
				(schemaName != null ? Quote(schemaName) + "." : string.Empty),
				(nodeTarget.Level == 3 ? ((CNSNode)nodeTarget).Quote(nodeTarget.FullID.Parent.Name) + "." : string.Empty) + nodeName,
				(bComment ? (nodeTarget.Comments != null ? nodeTarget.Comments.Replace("'", "''") : string.Empty) : (labelTarget.Label != null ? labelTarget.Label.Replace("'", "''") : string.Empty))
			};

            switch (nodeTarget.ItemType)
            {
                case SQLObject.DB2AccessControl:
                    names[1] = "AUDIT POLICY";
                    break;
                case SQLObject.CNSDistinctType:
                    names[1] = "DISTINCT TYPE";
                    break;
                case SQLObject.CNSDataType:
                case SQLObject.CNSEnumeration:
                case SQLObject.CNSSequence:
                    names[1] = "TYPE";
                    break;
                case SQLObject.CNSDatabasePartition:
                    names[1] = "DATABASE PARTITION GROUP";
                    break;
                case SQLObject.CNSTrace:
                    names[1] = "EVENT MONITOR";
                    break;
                case SQLObject.CNSHistogram:
                    names[1] = "HISTOGRAM TEMPLATE";
                    break;
                // Constraints are addressed as the quoted parent name plus the quoted real name,
                // which replaces the level-3 name built above.
                case SQLObject.CNSCheck:
                case SQLObject.CNSForeignRestraint:
                case SQLObject.CNSPrimaryRestraint:
                case SQLObject.CNSUniqueRestraint:
                    names[1] = "CONSTRAINT";
                    names[3] = ((CNSNode)nodeTarget).Quote(nodeTarget.FullID.Parent.Name) + "." + ((CNSNode)nodeTarget).Quote(nodeTarget.RealFullID.Name);

                    break;
                case SQLObject.DB2PackageZOS:
                    // zOS packages use an optional location, the collection and the package name,
                    // plus an optional VERSION clause; the object keyword stays the one from
                    // ToKeyword.
                    if (RootManager.DBType == DBInd.zOS)
                    {
                        CNS2Package_ZOS n = (CNS2Package_ZOS)nodeTarget;
                        names[3] = (!string.IsNullOrEmpty(n.Location) ? n.Location + "." : string.Empty) + n.Collection
                            + "." + n.PackageName + (!string.IsNullOrEmpty(n.Version) ? " VERSION " + this.Quote(n.Version) : string.Empty);
                    }
                    break;
                case SQLObject.CNS2Wrapper:
                    names[1] = "SERVER";
                    break;
                case SQLObject.DB2Role:
                    names[1] = "ROLE";
                    break;

                case SQLObject.DB2SecurityLabel:
                    names[1] = "SECURITY LABEL";
                    // Security labels are prefixed with their quoted security policy name.
                    names[3] = this.Quote(((CNS2SecurityLabel_UDB)nodeTarget).SecurityPolicy) + "." + names[3];
                    break;
                case SQLObject.DB2SecurityLabelComponent:
                    names[1] = "SECURITY LABEL COMPONENT";
                    break;
                case SQLObject.DB2SecurityPolicy:
                    names[1] = "SECURITY POLICY";
                    break;
                case SQLObject.CNS2ServiceClass:
                    names[1] = "SERVICE CLASS";
                    // Service classes use their own quoted name, followed by UNDER and the
                    // parent's quoted name when a parent service class name is set.
                    CNS2ServiceClass sc = (CNS2ServiceClass)nodeTarget;
                    names[3] = this.Quote(sc.SCName);
                    if (!string.IsNullOrEmpty(sc.ParentServiceClassName))
                        names[3] += " UNDER " + this.Quote(sc.ParentServiceClassName);
                    break;
                case SQLObject.CNS2Threshold:
                    names[1] = "THRESHOLD";
                    break;
                case SQLObject.CNSTrustedContext:
                    names[1] = "TRUSTED CONTEXT";
                    break;
                case SQLObject.CNSVariable:
                    names[1] = "VARIABLE";
                    break;
                case SQLObject.CNSTable:
                    names[1] = "TABLE";
                    break;
                case SQLObject.CNS2WorkActionSet:
                    names[1] = "WORK ACTION SET";
                    break;
                case SQLObject.CNS2WorkClassSet:
                    names[1] = "WORK CLASS SET";
                    break;
                case SQLObject.CNS2Workload:
                    names[1] = "WORKLOAD";
                    break;
                case SQLObject.CNSFunctionMapping:
                    names[1] = "FUNCTION MAPPING";
                    break;
                case SQLObject.CNSTypeMapping:
                    names[1] = "TYPE MAPPING";
                    break;
                case SQLObject.CNS2Permission:
                    names[1] = "PERMISSION";
                    break;
                case SQLObject.CNS2UsageList:
                    names[1] = "USAGE LIST";
                    break;

                case SQLObject.CNS2TableSpace:
                    names[1] = "STOGROUP";
                    break;
            }

            // When remarks, or labels in label mode, are ignored, Merge mode still writes the
            // target text. Other modes write the source node's comments if they exist and an alter
            // is needed, and otherwise return null. RecreateNeedToAlter recomputes the compare
            // status as it does so.
            if ((bComment && RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreRemarks))
                || (!bComment && RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreLabels)))
            {
                if (iSB.GenerationMode != ScriptGenerationMode.Merge)
                    if (nodeSource != null && nodeSource.Comments != null && RecreateNeedToAlter(iSB.Direction))
                        names[4] = nodeSource.Comments.Replace("'", "''");
                    else
                        // special case when Remarks are ignored, but the only Remarks change is label into empty (
                        return null;
            }

            // The schema part carries its own trailing dot, so an empty schema leaves just the
            // name after the object keyword.
            return string.Format("{0} ON {1} {2}{3} IS '{4}'", names) + this.StatementDelimiter;

        }
        #endregion

        #region OPTIONS
        public virtual string ScriptOptions(IScriptBuilder iSB, int nIndentation)
        {
            return ScriptOptions(iSB, nIndentation, false);
        }

        /// <summary>
        /// Renders the target's options as an OPTIONS ( … ) clause, or as SET, ADD and DROP entries
        /// when bAlter is true. Returns an empty string when there is no target, when a non-alter
        /// call finds no target options, or when nothing is left after filtering. Nickname sources
        /// skip REMOTE_TABLE, SERVER and REMOTE_SCHEMA; other sources skip the remote column
        /// properties and turn an empty REMOTE_PASSWORD into a placeholder comment.
        /// </summary>
        public string ScriptObjectOptions(int nIndentation, bool bAlter, CNS2Node oNodeSource, CNS2Node oNodeTarget)
        {
            if (oNodeTarget == null)
                return string.Empty;

            if (oNodeTarget.Options == null || oNodeTarget.Options.Count == 0)
            {
                // here if target nickname have no options
                if (bAlter == false)
                {
                    // DROP NICKNAME w/o options -> do nothing
                    return string.Empty;
                }
            }

            string strIndent = new string(' ', nIndentation);
            System.Text.StringBuilder sbResult = new System.Text.StringBuilder();

            string strSetOption = "SET ";
            for (int i = 0; oNodeTarget.Options != null && i < oNodeTarget.Options.Count; i++)
            {
                string strOption = oNodeTarget.Options.Keys[i];
                if (String.IsNullOrEmpty(strOption) 
                    || oNodeTarget.Options[strOption] == null)
                    continue;

                // The value is single-quoted by CNSTextHelper, and the password test below
                // compares against that quoted form, so an empty password reads as ''.
                string strSetValue = CNSTextHelper.QuoteSingle(oNodeTarget.Options[strOption]);

                if (oNodeSource != null && oNodeSource.ItemType == SQLObject.CNS2Nickname)
                {
                    switch (strOption)
                    {
                        case "REMOTE_TABLE":
                        case "SERVER":
                        case "REMOTE_SCHEMA":
                            continue;
                    }
                }
                else
                {
                    if (strOption == "REMOTE_COLUMN_NAME" 
                        || strOption == "REMOTE_COLUMN_TYPE"
                        || strOption == "REMOTE_COLUMN_TYPE_SCHEMA"
                        || strOption == "REMOTE_COLUMN_LENGTH"
                        || strOption == "REMOTE_COLUMN_SCALE")
                        continue; // exclude all column properties, all column properties are in body

                    if (strOption == "REMOTE_PASSWORD"
                        && strSetValue == "''")
                        strSetValue = "-- supply password";
                }

                // In alter mode, options whose target and source values compare equal with == are
                // left out. Options the source already has get SET, and new ones get ADD.
                if (bAlter)
                {
                    // if there was this option in source, decide whether alter or drop
                    if (oNodeSource != null && oNodeSource.Options != null && oNodeSource.Options.ContainsKey(strOption))
                    {
                        // check property value
                        if (oNodeTarget.Options[strOption] == oNodeSource.Options[strOption])
                            continue;

                        // strSetOption is reset here because its value would otherwise carry over
                        // from the previous option.
                        strSetOption = "SET ";
                    }
                    else
                        strSetOption = "ADD ";
                }
                // Every entry after the first is separated by a comma, a CRLF and two spaces.
                if (sbResult.Length > 0)
                    sbResult.Append(",\r\n  ");

                sbResult.Append(strIndent);
                if (bAlter)
                    sbResult.Append(strSetOption);
                sbResult.Append(strOption);
                // A tab separates the option name from its value.
                sbResult.Append("\t");
                sbResult.Append(strSetValue);
            }

            // Source options missing from the target become DROP entries. This loop does not apply
            // the nickname and column-property filters used above.
            if (bAlter && oNodeSource != null && oNodeSource.Options != null)
            {
                // drop remaining source options
                for (int i = 0; i < oNodeSource.Options.Count; i++)
                {
                    string strOption = oNodeSource.Options.Keys[i];
                    // A target without an options collection drops every source option.
                    if (oNodeTarget.Options == null || !oNodeTarget.Options.ContainsKey(strOption))
                    {
                        if (sbResult.Length > 0)
                            sbResult.Append(",\r\n  ");

                        sbResult.AppendFormat("{0}DROP {1}", strIndent, strOption);
                    }
                }
            }

            // The wrapper is added only when something was written. E.g. indentation 2 with one
            // new option X in alter mode gives two spaces, "OPTIONS (", CRLF, four spaces, "ADD
            // X", a tab, the quoted value, CRLF, four spaces and ")".
            if (sbResult.Length > 0)
            {
                // push OPERTIONS ( at the begining
                sbResult.Insert(0, string.Format("{0}OPTIONS (\r\n  ", strIndent));

                sbResult.AppendFormat("\r\n{0}  )", strIndent);
            }
            return sbResult.ToString();
        }

        /// <summary>
        /// Script pair node options
        /// </summary>
        public virtual string ScriptOptions(IScriptBuilder iSB, int nIndentation, bool bAlter)
        {
            // Both nodes for this direction are cast to CNS2Node and handed to ScriptObjectOptions
            // as source and target.
            CNS2Node oNodeSource = (CNS2Node)GetSource(iSB.Direction);
            CNS2Node oNodeTarget = (CNS2Node)GetTarget(iSB.Direction);

            return ScriptObjectOptions(nIndentation, bAlter, oNodeSource, oNodeTarget);
        }
        #endregion

        protected bool IsTargetUserDefined(bool bDirection)
        {
            return IsTargetUserDefined(bDirection, this);
        }

        protected bool IsTargetUserDefined(bool bDirection, ICNSPair iPairNode)
        {
            return IsTargetUserDefined(iPairNode.NodeSecond, iPairNode.NodeFirst);
        }

        protected bool IsTargetUserDefined(ICNSNode iNodeSource, ICNSNode iNodeTarget)
        {
            System.Diagnostics.Debug.Assert(AssertConfig.SwitchOn);

            // Without a target node the answer is always false.
            if (iNodeTarget == null)
                return false;

            return IsTargetUserDefined(iNodeSource == null ? null : iNodeSource.Name, iNodeTarget.Name);
        }

        protected bool IsTargetUserDefined(string sNodeSourceName, string sNodeTargetName)
        {
            // True only in Slave management mode with Sticked quoting, when the source name is
            // missing or differs from the target name. E.g. source ORDERS against target Orders
            // gives true; equal names give false.
            if (RootManager.ManageMode == ManageModeInd.Slave)
                if (GetQuotingType() == QuotingTypeInd.Sticked)
                    if (sNodeSourceName == null || sNodeSourceName != sNodeTargetName)
                        return true;

            return false;
        }

        protected string QuoteIfNotTargetUserDefined(Func<ICNSNode, string> keySelector)
        {
            // Applies the selector to the first node, or to the second when the first is missing.
            // In Slave mode with Sticked quoting and both nodes present, a value that differs from
            // the second node's is returned unquoted; in every other case it is double-quoted.
            string res = keySelector.Invoke(this.NodeFirst ?? this.NodeSecond);
            if (RootManager.ManageMode == ManageModeInd.Slave
                    && GetQuotingType() == QuotingTypeInd.Sticked && this.NodeFirst != null && this.NodeSecond != null
                    && !string.Equals(res, keySelector.Invoke(this.NodeSecond)))
            {
                return res; // unquoted
            }
            return CNSTextHelper.QuoteDouble(res);
        }

        /// <summary>
        /// Level body and comments to their shortest
        /// </summary>
        protected virtual void BlockLevel(ref string sFirst, ref string sSecond)
        {
            // do not level constraints (comments depend on existence of source and target
            switch (this.ItemType)
            {
                // For constraints and permission pairs the existence test uses the parent pair's
                // nodes, so Parent must be set for these types. Leveling is skipped when the
                // parent lacks either side; for all other types it is skipped when this pair lacks
                // either side.
                case SQLObject.CNSCheck:
                case SQLObject.CNSForeignRestraint:
                case SQLObject.CNSUniqueRestraint:
                case SQLObject.CNSPrimaryRestraint:
                case SQLObject.CNS2PairPermission:
                    if (Parent.NodeFirst == null || Parent.NodeSecond == null)
                        return;
                    break;
                default:
                    if (NodeFirst == null || NodeSecond == null)
                        return;
                    break;
            }

            CNSTextHelper.LevelBlocks(ref sFirst, ref sSecond);
        }

        #region GetServerVersion
        /// <summary>
        /// Chooses the server version to script against. If only one server's connection is usable
        /// (open, Online or Refresh), that server's version is used. Otherwise Pre, Snapshot, Http
        /// and Post modes take the second server's version, and any other mode picks by direction:
        /// the second server for true, the first for false. If neither connection is usable, both
        /// candidates are the empty default and the same rules pick between them.
        /// </summary>
        public ICNSVersion ActualTargetServerVersion(IScriptBuilder _sb)
        {
            // Default for a missing or unusable server: a new CNSVersion, shared by both
            // candidates until a usable connection replaces it.
            ICNSVersion result = new CNSVersion();
            bool bDirection = _sb.Direction;
            if (_sb.GenerationMode == ScriptGenerationMode.Sync)
                if (RootManager.ManageMode == ManageModeInd.Snapshot ||
                    RootManager.ManageMode == ManageModeInd.Pre)
                    bDirection = !bDirection;

            bool bFirstAvailable = false, bSecondAvailable = false;
            ICNSVersion vFirst = result, vSecond = result;

            if (RootManager.ServerFirst != null)
            {
                var con = RootManager.ServerFirst.Connection;
                if (con.Connection != null || con.Parameters.ConnectionType == ConnectionTypeInd.Online || con.Parameters.ConnectionType == ConnectionTypeInd.Refresh)
                {
                    vFirst = RootManager.ServerFirst.Connection.ServerVersion;
                    bFirstAvailable = true;
                }
            }
            if (RootManager.ServerSecond != null)
            {
                var con = RootManager.ServerSecond.Connection;
                if (con.Connection != null || con.Parameters.ConnectionType == ConnectionTypeInd.Online || con.Parameters.ConnectionType == ConnectionTypeInd.Refresh)
                {
                    vSecond = RootManager.ServerSecond.Connection.ServerVersion;
                    bSecondAvailable = true;
                }
            }
            
            if (bFirstAvailable && !bSecondAvailable)
                return result = vFirst;
            else if (bSecondAvailable && !bFirstAvailable)
                return result = vSecond;

            // there was a brocken HTTP case  (sync+snaphshot, post-deployed drop of an object, ScriptDrop versionned connectionDB2, but this serverversion is second instead of first as expected))
            switch (RootManager.ManageMode)
            { 
                case ManageModeInd.Pre:
                case ManageModeInd.Snapshot:
                case ManageModeInd.Http:
                    return result = vSecond;
                case ManageModeInd.Post:
                    return result = vSecond;
            }
            if (bDirection)
                result = vSecond;
            else
                result = vFirst;

            return result;

        }

        /// <summary>
        /// One builder serves both calls. Direction false makes the first node the target, so the
        /// first script is produced with that role; true does the same for the second node. A
        /// missing node gives an empty string without any scripting.
        /// </summary>
        public virtual void GetCreationScripts(out string sFirstScript, out string sTargetScript)
        {
            IScriptBuilder isb = new ScriptBuilder();
            isb.Direction = false;
            sFirstScript = (NodeFirst == null) ? String.Empty : ScriptCreate(isb);

            isb.Direction = true;
            sTargetScript = (NodeSecond == null) ? String.Empty : ScriptCreate(isb);
        }

        /// <summary>
        /// Resets the builder and scripts a create with the direction flipped, so the current
        /// source node becomes the target. The finally block flips the direction back even when
        /// scripting throws, so the builder leaves with its original direction.
        /// </summary>
        public virtual void ScriptRestoreSource(IScriptBuilder iSB)
        {
			iSB.InitBuilder ();
			try
			{ 
				iSB.Direction = !iSB.Direction;
				ScriptCreate(iSB);
			}
			finally
			{
				iSB.Direction = !iSB.Direction;
			}
        }

		/// <summary>
		/// Builds a temporary pair of this type whose two sides are both this direction's source
		/// node, under the same parent and marked Identical. Its alter is scripted into a copy of
		/// the builder with DontScriptData set. The hook runs after scripting and before the copy's
		/// content is appended to iSB.
		/// </summary>
		public virtual void ScriptRecreateSource(IScriptBuilder iSB)
		{
			ICNSNode source = GetSource(iSB.Direction);
			CNSPair oTmpPair = (CNSPair) NewPairNode(GetType(), source, source);
			// NewPairNode has already assigned these nodes and run Fill. The nodes and parent are
			// assigned again, and Fill runs a second time once the status is set.
			oTmpPair.NodeFirst = GetSource(iSB.Direction);
			oTmpPair.NodeSecond = oTmpPair.NodeFirst;
			oTmpPair.Parent = Parent;
			oTmpPair.CompareStatus = CompareStatus.Identical;
			oTmpPair.Fill();

			var oSBDummy = iSB.CopyProperties();
			oSBDummy.SetModifier(ScriptModifier.DontScriptData);
			oTmpPair.ScriptAlter(oSBDummy);

			AfterSourceObjectRecreation(oTmpPair);
			iSB.Append(oSBDummy);
		}

        /// <summary>
        /// Hook called after the temporary source pair has been scripted; the base version does
        /// nothing.
        /// </summary>
        protected virtual void AfterSourceObjectRecreation(CNSPair oTmpPair)
        {
	        // nothing
        }
        #endregion

        protected void ScriptCreateCollection(IScriptBuilder iSB, SQLObject indCollectionType)
        {
            ScriptCreateCollection(iSB, indCollectionType, false);
        }

        protected void ScriptCreateCollection(IScriptBuilder iSB, SQLObject indCollectionType, bool bOnlyWhenNonEqual)
        {
            ScriptCollection(true, iSB, indCollectionType, bOnlyWhenNonEqual);
        }

        protected void ScriptDropCollection(IScriptBuilder iSB, SQLObject indCollectionType)
        {
            ScriptDropCollection(iSB, indCollectionType, false);
        }

        protected void ScriptDropCollection(IScriptBuilder iSB, SQLObject indCollectionType, bool bOnlyWhenNonEqual)
        {
            ScriptCollection(false, iSB, indCollectionType, bOnlyWhenNonEqual);
        }

        private void ScriptCollection(bool bCreate, IScriptBuilder iSB, SQLObject indCollectionType, bool bOnlyWhenNonEqual)
        {
            // With bOnlyWhenNonEqual, an Identical collection is skipped entirely, and inside the
            // loop each Identical child is skipped. Checking a child calls GetCompareStatus, which
            // recomputes and caches that child's status.
            if (bOnlyWhenNonEqual && CollectionPack[indCollectionType].GetCompareStatus() == CompareStatus.Identical)
                return;

            // Child output is forced to BuildAll and the caller's mode is restored in finally,
            // even on error. The strings returned by each child's ScriptCreate or ScriptDrop are
            // discarded, so the output reaches the caller only through iSB.
            ScriptBuildMode oldModel = iSB.BuildMode;
            try
            {
                iSB.BuildMode = ScriptBuildMode.BuildAll;

                foreach (ICNSPair pair in CollectionPack[indCollectionType])
                {
                    if (!bOnlyWhenNonEqual || pair.GetCompareStatus() != CompareStatus.Identical)
                    {
                        if (bCreate)
                            pair.ScriptCreate(iSB);
                        else
                            pair.ScriptDrop(iSB);
                    }
                }
            }
            finally
            {
                iSB.BuildMode = oldModel;
            }

        }
        /// <summary>
        /// Gets quoted name
        /// </summary>
        /// <param name="name">Unquoted name</param>
        /// <returns>Quoted or unquoted name depending on quoting settings in PL</returns>
        public string Quote(string name)
        {
			// Quoting is on only for the QuoteSchema option; every other value, Sticked included,
			// passes false. Unlike GetQuotingType, this requires a root manager.
			bool quoting = (QuotingTypeInd)(int)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType) == QuotingTypeInd.QuoteSchema;
            return CNSTextHelper.Quote(name, quoting);
        }

        /// <summary>
        /// Gets quoted name
        /// </summary>
        /// <param name="id">Unquoted name</param>
        /// <returns>Quoted or unquoted name depending on quoting settings in PL</returns>
        public string Quote(NodeId id)
        {
            // Uses the same option rule as the string overload, applied to a NodeId.
            bool quoting = (QuotingTypeInd)(int) RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType) == QuotingTypeInd.QuoteSchema;
            return CNSTextHelper.Quote(id, quoting);
        }

		#region Permissions
        /// <summary>
        /// Script both direction of a set of permissions
        /// </summary>
        /// <param name="bContinuous">
        /// If true the revokes are made immediatelly.
        /// If false, the pair permission can create two GRANT scripts. One for grantee and one to revoke as it was on other-side.
        /// </param>
		public virtual void ScriptPermissions(IScriptBuilder iSB, bool bCreate, bool bContinuous)
		{
			// In create mode, target-side grants are considered only when GrantPermissions is on,
			// and source-side grants only when useAlter holds. The two lists are paired by FullID,
			// ordered by FullID, scripted case by case, and concatenated into the builder; null
			// results add nothing. The other mode writes Script(false) for every grant on the
			// second node.
			if (bCreate)
			{
				var targetNode = GetTarget(iSB.Direction);
				var sourceNode= GetSource(iSB.Direction);
				bool recreate = WillDropped && WillCreated;
				bool needMigrate = RootManager.PLSettings.GetBoolean(PlOptionIdx.GrantPermissions);
				bool preserveOption = RootManager.PLSettings.GetBoolean(PlOptionIdx.PermissionsPreservation);
				// useAlter is true when preservation and recreation are both on or both off; e.g.
				// preserve on with recreate off gives false, so source grants are ignored.
				bool useAlter = (preserveOption && recreate || (!preserveOption && !recreate));

				List<Grant> on_target = needMigrate && targetNode != null
					? ((CNSNode)targetNode).GrantsOn
					: new List<Grant>();

				List<Grant> on_source = useAlter && sourceNode != null
					? ((CNSNode)sourceNode).GrantsOn
					: new List<Grant>();

				string[] Sbs = PairCollector.CollectPairs(on_target, on_source,
					(g => g.FullID),
					(g1, g2) => new {g1, g2}
						).OrderBy(p => (p.g1 ?? p.g2).FullID).Select(p =>
						{
							// A grant only on the source side (g2) is granted again when
							// permissions are preserved through a recreation; otherwise it gets
							// Script(false), and only in continuous mode. A grant only on the
							// target side (g1) is granted when migrating. When both exist, the
							// first matching rule below re-grants the source grant, alters it with
							// g2.ScriptAlter(g1), grants the target grant, or merges the two; if
							// no rule matches, the result is null.
							if (p.g1 == null)
								if (preserveOption && recreate)
									return p.g2.Script(true);
								else// Drop - nothing special to revoke, grants are dropped with the roles
									return (bContinuous) ? p.g2.Script(false) : String.Empty;
							else if (p.g2 == null)
								if (needMigrate)
									return p.g1.Script(true);
								else
									return String.Empty;

							else if (recreate && preserveOption && !needMigrate)
								return p.g2.Script(true);
							else if (needMigrate && !preserveOption && !recreate)
								return p.g2.ScriptAlter(p.g1).BuiltScript;
							else if (needMigrate && ((!preserveOption && recreate) || (preserveOption && !recreate && p.g1.NeedAlterTo(p.g2))))
								return p.g1.Script(true);
							else if (recreate && preserveOption && needMigrate)
								return p.g1.ScriptMerge(p.g2).BuiltScript;
							else
								return null;

						}).ToArray();

				iSB.Append(String.Concat(Sbs));
			}
			else
			{
				// This branch reads NodeSecond whatever the direction is, so it throws when the
				// pair has no second node.
				var grants = ((CNSNode)NodeSecond).GrantsOn.OrderBy(g=>g.FullID);
				iSB.Append(String.Concat(grants.Select(g => g.Script(false)).ToArray()));
			}
        }

        protected virtual void ScriptAlterPermissions(IScriptBuilder iSB)
        {
        }

        /// <summary>
        /// Orders permission pairs so that grants flow from grantors down to their grantees. Each
        /// pair's target pack (grant) or source pack (revoke) is grouped by grantor id. Root
        /// grantors emit their permissions with every bit. Bits handed to a grantee that is itself
        /// a grantor are then propagated in passes. E.g. A grants to B and B grants to C: A's
        /// permission comes first with all bits, then B's with the bits A passed on.
        /// </summary>
        protected List<PermissionAsHierarchyMember> GetPermissionsHierarchy(IScriptBuilder iSB, bool bGrant)
        {
            var lPerms = new List<PermissionAsHierarchyMember>();
            // Returns an empty list without touching the builder's mode or modifiers.
            if (Permissions.Count == 0)
                return lPerms;

            var rootGrantors = new Dictionary<int, Grantor>();
            var children = new Dictionary<int, Grantor>();
            // Set of all grantee ids; only the keys are used, and every value is 0.
            var allGrantees = new Dictionary<int, int>();

            // find all grants
            foreach (CNS2PairPermission pair in Permissions)
            {
                CNS2PermissionPack oPerm = bGrant ? pair.GetTarget(iSB.Direction) : pair.GetSource(iSB.Direction);
                if (oPerm != null)
                {
                    Int32 nGrantorId = oPerm.GrantorId;
                    Int32 nGranteeId = oPerm.GranteeId;

                    System.Diagnostics.Debug.Assert(AssertConfig.SwitchOn);
                    if (!allGrantees.ContainsKey(nGranteeId))
                        allGrantees.Add(nGranteeId, 0);

                    Grantor oGrantor;
                    if (!children.ContainsKey(nGrantorId))
                    {
                        oGrantor = new Grantor(nGrantorId);
                        children.Add(nGrantorId, oGrantor);
                    }
                    else
                        oGrantor = children[nGrantorId];

                    oGrantor.Add(pair, nGranteeId);

                    // Grantors flagged GrantorIsRoot become roots immediately; the loop below adds
                    // every grantor that never appears as a grantee.
                    if (oPerm.GrantorIsRoot && !rootGrantors.ContainsKey(nGrantorId))
                    {
                        rootGrantors.Add(nGrantorId, oGrantor);
                    }
                }
            }

            // now rootDictionaries contains list of all roots (that are grantors without grantees)
            // children contains list of leafs that are grantors which are grantees for someone else
            foreach (int rootKey in children.Keys)
            {
                if (!rootGrantors.ContainsKey(rootKey) && !allGrantees.ContainsKey(rootKey))
                    rootGrantors.Add(rootKey, children[rootKey]);
            }

            // there could be a loop!
            // in original assumption, there could be a grantor's value with no grantees (thus
            // no root)
            // all grant that have grantor that is grantee somewhere are simple childs 
            // leaves that have grant from somebody, but do not have any grants themselves

            // Loop preparation algorithm:
            // start with root grantors and search for max index, that fits possitions .. everything else with greater index means loop

            iSB.SetNewBuildMode(ScriptBuildMode.BuildAll);
            try
            {
                // The GrantPermissions modifier is set to empty while masks are computed, and the
                // finally block sets it back to null and restores the build mode.
                iSB.SetModifier(ScriptModifier.GrantPermissions, string.Empty);

                // if we should migrate permissions, but the target does not exist (destination is not user defined)
                // move all permissions on target, so we can sort them by their grants
                if (rootGrantors.Count == 0 && children.Count > 0)
                {
                    // In a pure cycle, e.g. A grants to B and B grants to A, no grantor qualifies
                    // as a root. Every grantor is then treated as one and emitted with all bits,
                    // and the propagation loop has nothing left to process.
                    rootGrantors = children;
                    children = new Dictionary<int, Grantor>();
                }
                bool bAdded;
                foreach (Grantor oGrantor in rootGrantors.Values)
                {
                    foreach (KeyValuePair<CNS2PairPermission, Int32> oPair in oGrantor.Permissions)
                    {
                        // In Pre or Post management, a root permission is emitted only when its
                        // pair differs, this pair needs an alter, or recreate-always is on. Other
                        // modes emit every root permission.
                        if ((RootManager.ManageMode != ManageModeInd.Post && RootManager.ManageMode != ManageModeInd.Pre)
                             || (oPair.Key.GetCompareStatus() != CompareStatus.Identical
                                 || RecreateNeedToAlter(iSB.Direction) || RootManager.PLSettings.GetBoolean(PlOptionIdx.ModeRecreateAlways))
                            )
                        {
                            // Int64.MaxValue asks for every permission bit.
                            Int64 nMask = oPair.Key.GetGrantMask(iSB, bGrant, Int64.MaxValue);

                            lPerms.Add(new PermissionAsHierarchyMember(oPair.Key, nMask, true));

                            // Handing the mask to a grantee that is also a grantor seeds the
                            // propagation loop below.
                            if (children.ContainsKey(oPair.Value))
                                children[oPair.Value].PermissionsReceived |= nMask;
                        }
                    }
                    // Roots are removed from children, so the loop only processes non-root
                    // grantors.
                    children.Remove(oGrantor.GrantorId);
                }
                // Repeats until a full pass hands no bits to another grantor. The loop always
                // ends: received masks only grow, and a grantor is processed again only when new
                // bits arrive, because granted catches up with received.
                do
                {
                    bAdded = true;
                    Int64 nMask;
                    foreach (Grantor oGrantor in children.Values)
                    {
                        // nDiff holds the bits received since this grantor was last emitted; e.g.
                        // received 0b110 after granting 0b010 gives 0b100.
                        Int64 nDiff = oGrantor.PermissionsReceived ^ oGrantor.PermissionsGranted;
                        if (nDiff != 0)
                        {
                            foreach (KeyValuePair<CNS2PairPermission, Int32> oPair in 
                                    oGrantor.Permissions)
                            {
                                nMask = oPair.Key.GetGrantMask(iSB, bGrant, nDiff);
                                if (nMask > 0)
                                    lPerms.Add(new PermissionAsHierarchyMember(oPair.Key, nMask));

                                if (children.ContainsKey(oPair.Value))
                                {
                                    children[oPair.Value].PermissionsReceived |= nMask;
                                    bAdded = false;
                                }
                            }
                            oGrantor.PermissionsGranted = oGrantor.PermissionsReceived;
                        }
                    }
                } while (!bAdded);
            }
            finally
            {
                iSB.RestoreOldBuildMode();
                iSB.SetModifier(ScriptModifier.GrantPermissions, null);
            }

            return lPerms;
        }

        /// <summary>
        /// Contains permissions of particular grantor
        /// </summary>
        private class Grantor
        {
            /// <summary>
            /// Grantor of the permissions (could be also grantee of its permissions)
            /// </summary>
            private readonly int m_nGrantorId;

            /// <summary>
            /// Grantor id
            /// </summary>
            public int GrantorId { get { return m_nGrantorId; } }

            /// <summary>
            /// Permissions granted by this grantor (permissions are united)
            /// </summary>
            public long PermissionsReceived
            {
                // Bits handed to this grantor by its own grantors while the hierarchy is
                // propagated.
                get { return m_nPermissionsReceived; }
                set { m_nPermissionsReceived = value; }
            }
            private long m_nPermissionsReceived;

            /// <summary>
            /// The actual revokes have been issued by the enveloping algorithm
            /// </summary>
            public long PermissionsGranted
            {
                // Bits already emitted for this grantor; the propagation loop compares them with
                // PermissionsReceived.
                get { return m_nPermissionsGranted; }
                set { m_nPermissionsGranted = value; }
            }
            private long m_nPermissionsGranted;

            public Dictionary<CNS2PairPermission, int> Permissions { get { return m_dictPermissions; } }
            private readonly Dictionary<CNS2PairPermission, int> m_dictPermissions = new Dictionary<CNS2PairPermission, int>();

            /// <summary>
            /// Records the pair with its grantee id. As with any Dictionary, adding the same pair
            /// twice throws ArgumentException.
            /// </summary>
            public void Add(CNS2PairPermission oPairPerm, Int32 nGrantee)
            {
                m_dictPermissions.Add(oPairPerm, nGrantee);
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="nGrantorId">Grantor of these permissions</param>
            public Grantor(int nGrantorId)
            {
                m_nGrantorId = nGrantorId;
            }
            public override string ToString()
            {
                // Debug text; if the user-name lookup throws, it falls back to the default
                // type-name text.
                try
                {
                    return CNS2Node.GetUserName(m_nGrantorId) + "/ rec:" + m_nPermissionsReceived + " gra:" + m_nPermissionsGranted;
                }
                catch
                {
                    return base.ToString();
                }
            }
        }

        protected static List<PermissionAsHierarchyMember> GetPermissionsFilteredGrantList(CNSPair oPairNode, IScriptBuilder iSB, bool bGrant)
        {
            return GetPermissionsFilteredGrantList(oPairNode, iSB, bGrant, null);
        }

        protected static List<PermissionAsHierarchyMember> GetPermissionsFilteredGrantList(CNSPair oPairNode, IScriptBuilder iSB, DictPermissions2Alter dictPermissionsWasRevoked)
        {
            return GetPermissionsFilteredGrantList(oPairNode, iSB, true, dictPermissionsWasRevoked);
        }

        /// <summary>
        /// Combines the ordered hierarchy with the real per grantor/grantee differences from
        /// DictPermissions2Alter. Grant mode grants the differing bits plus any bits the caller
        /// reports as revoked. Revoke mode revokes the differing bits. In both modes, members below
        /// the root keep only the bits inside their hierarchy mask.
        /// </summary>
        private static List<PermissionAsHierarchyMember> GetPermissionsFilteredGrantList(CNSPair oPairNode, IScriptBuilder iSB, bool bGrant, DictPermissions2Alter dictPermissionsWasRevoked)
        {
            System.Diagnostics.Debug.Assert(AssertConfig.SwitchOn);

            List<PermissionAsHierarchyMember> lPermissions = oPairNode.GetPermissionsHierarchy(iSB, bGrant);
            var res = new List<PermissionAsHierarchyMember>();

            DictPermissions2Alter dictPermissions2Alter = new DictPermissions2Alter(bGrant);
            dictPermissions2Alter.ProcessPair(iSB, oPairNode);

            PermissionAsHierarchyMember item;
            long used = 0;
            // wasrevoked stays 0 when the caller passes no dictionary; otherwise it is reassigned
            // for each member.
            long wasrevoked = 0;
            if (bGrant)
            {
                // we have to grant everything that was not equal,
                // and everything that was revocked unnecessarily (null was revoked instead of X)
                for (int i = 0; i < lPermissions.Count; i++)
                {
                    item = lPermissions[i];

                    // used holds only the bits found for this member before the mask below is
                    // applied.
                    used = dictPermissions2Alter.GetPermissions(item.GrantorId, item.GranteeId);

                    if (dictPermissionsWasRevoked != null)
                        wasrevoked = dictPermissionsWasRevoked.GetPermissions(item.GrantorId, item.GranteeId);
                    
                    // E.g. used 0b001 and wasrevoked 0b100 give gr 0b101. A non-root member with
                    // mask 0b101 keeps 0b101; with mask 0b001 it keeps 0b001.
                    long gr = wasrevoked | used;

                    if (!item.RootGrantor)
                        // mask out what's not different
                        gr &= item.PermissionsMask;

                    // if there is anything to grant, do it
                    if (gr > 0)
                    {
                        var pm2 = new PermissionAsHierarchyMember(
                            item.PairPermission, gr);

                        res.Add(pm2);
                    }
                }
            }
            else
            {
                // revokes can be cancelled outright
                // we want everything that was "dictPermissions2Alter"
                // WE MUST ALSO CHECK THAT WE GRANT
                //  1. ALL PERMISSIONS FOR DO GRANT
                // AND THEN 2. ALL PERMISSIONS FOR THE REVOKE

                // WE ALSO HAVE TO CANCEL THE REVOKES UNDER THE NODE
                //  -> when we revoke a permission that has not been given, we should not bother to revoke those with less permission from parent GRANTOR
                for (int i = 0; i < lPermissions.Count; i++)
                {
                    item = lPermissions[i];

                    used = dictPermissions2Alter.GetPermissions(item.GrantorId, item.GranteeId);

                    if (!item.RootGrantor)
                        // mask out what's not different
                        used &= item.PermissionsMask;

                    if (used > 0)
                    {
                        var pm2 = new PermissionAsHierarchyMember(
                            item.PairPermission, used);
                        res.Add(pm2);

                        // An emitted revoke clears the same bits from every grant the grantee
                        // made, so those downstream revokes are not emitted again. E.g. A revokes
                        // bit 1 from B while B had granted bit 1 to C: the B to C revoke of bit 1
                        // is dropped.
                        dictPermissions2Alter.ClearGrantorsPermissions(item.GranteeId, used, false);
                    }
                }
            }
            return res;
        }

        #region ComplexClasses

        /// <summary>
        /// Two-level sorted map from grantor id to grantee id to permission bits, built only from
        /// permission pairs that differ. In grant mode it collects what the target has beyond the
        /// source; in revoke mode, what the source has beyond the target.
        /// </summary>
        protected class DictPermissions2Alter
        {
            private readonly bool m_bForGrant;
            private readonly System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<int, Int64>> m_dictPermissions2Alter =
                new System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<int, long>>();

            public DictPermissions2Alter(bool bForGrant)
            {
                m_bForGrant = bForGrant;
            }

            public bool ForGrant { get { return m_bForGrant; } }

            /// <summary>
            /// Unlike GetPermissions, this indexer throws KeyNotFoundException for an unknown
            /// grantor or grantee.
            /// </summary>
            internal Int64 this[Int32 nGrantorId, Int32 nGranteeId]
            {
                get
                {
                    return m_dictPermissions2Alter[nGrantorId][nGranteeId];
                }
            }

            public System.Collections.Generic.ICollection<Int32> GetGrantors()
            {
                return m_dictPermissions2Alter.Keys;
            }

            /// <summary>
            /// Returns null, not an empty collection, for an unknown grantor.
            /// </summary>
            public System.Collections.Generic.ICollection<Int32> GetGrantees(Int32 nGrantorId)
            {
                if (m_dictPermissions2Alter.ContainsKey(nGrantorId))
                    return m_dictPermissions2Alter[nGrantorId].Keys;
                return null;
            }

            /// <summary>
            /// Returns 0 for an unknown grantor or grantee, so callers can OR and AND the result
            /// without checks.
            /// </summary>
            public Int64 GetPermissions(Int32 nGrantorId, Int32 nGranteeId)
            {
                if (m_dictPermissions2Alter.ContainsKey(nGrantorId))
                {
                    System.Collections.Generic.SortedList<Int32, Int64> dictGrantees = m_dictPermissions2Alter[nGrantorId];
                    if (dictGrantees.ContainsKey(nGranteeId))
                        return dictGrantees[nGranteeId];
                    else
                        return 0;
                }
                else
                    return 0;
            }

            /// <summary>
            /// Skips everything when the whole permission collection is Identical, and skips each
            /// Identical pair. A pack that exists on only one side contributes all of its bits.
            /// </summary>
            public void ProcessPair(IScriptBuilder iSB, CNSPair oPairNode)
            {
                if (oPairNode.Permissions.GetCompareStatus() == CompareStatus.Identical)
                    return; // no permission differences

                long missing;
                foreach (CNS2PairPermission oPerm in oPairNode.Permissions)
                {
                    if (oPerm.GetCompareStatus() == CompareStatus.Identical)
                        continue;

                    if (m_bForGrant)
                    {
                        // SUBTRACT REVOKE
                        CNS2PermissionPack oPack = oPerm.GetTarget(iSB.Direction);
                        if (oPack != null)
                        {
                            CNS2PermissionPack oPack2 = oPerm.GetSource(iSB.Direction);
                            if (oPack2 == null)
                            {
                                Add(oPack.GrantorId, oPack.GranteeId, oPack.PermissionsInd);
                            }
                            else
                            {
                                // add the difference
                                missing = oPack.PermissionsInd & ~oPack2.PermissionsInd;
                                // ... or add more "WITH GRANT OPTION"
                                missing |= oPack.PermissionsInd
                                           & oPack2.PermissionsInd
                                           & oPack.PermissionsGrantOptionInd
                                           & (oPack2.PermissionsGrantOptionInd ^ oPack.PermissionsGrantOptionInd);
                                
                                if(missing > 0)
                                    Add(oPack.GrantorId, oPack.GranteeId, missing);
                            }
                        }
                    }
                    else
                    {
                        // SUBTRACT GRANT
                        CNS2PermissionPack oPack = oPerm.GetSource(iSB.Direction);
                        if (oPack != null)
                        {
                            CNS2PermissionPack oPack2 = oPerm.GetTarget(iSB.Direction);
                            if (oPack2 == null)
                            {
                                // all was missing! should be revoked!
                                Add(oPack.GrantorId, oPack.GranteeId, oPack.PermissionsInd);
                            }
                            else
                            {
                                // remove what has already been granted
                                missing = oPack.PermissionsInd & ~oPack2.PermissionsInd;
                                // ... or remove less "WITH GRANT OPTION"
                                missing |= oPack.PermissionsInd
                                           & oPack2.PermissionsInd
                                           & oPack.PermissionsGrantOptionInd
                                           & (oPack.PermissionsGrantOptionInd ^ oPack2.PermissionsGrantOptionInd);

                                if (missing > 0)
                                    Add(oPack.GrantorId, oPack.GranteeId, missing);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// ORs bits into an existing entry and creates the grantor and grantee entries on first
            /// use; e.g. 0b01 and then 0b10 for the same pair stores 0b11.
            /// </summary>
            private void Add(Int32 nGrantorId, Int32 nGranteeId, Int64 nPermissionsMask)
            {
                System.Collections.Generic.SortedList<Int32, Int64> dictGrantees;
                if (m_dictPermissions2Alter.ContainsKey(nGrantorId))
                {
                    dictGrantees = m_dictPermissions2Alter[nGrantorId];
                    if (dictGrantees.ContainsKey(nGranteeId))
                        dictGrantees[nGranteeId] = dictGrantees[nGranteeId] | nPermissionsMask;
                    else
                        dictGrantees.Add(nGranteeId, nPermissionsMask);
                }
                else
                {
                    dictGrantees = new System.Collections.Generic.SortedList<Int32, Int64>();
                    m_dictPermissions2Alter.Add(nGrantorId, dictGrantees);
                    dictGrantees.Add(nGranteeId, nPermissionsMask);
                }
            }
            /// <summary>
            /// Clears the given bits from an existing entry, e.g. stored 0b111 with mask 0b010
            /// leaves 0b101. An unknown grantor or grantee is ignored.
            /// </summary>
            public void Remove(Int32 nGrantorId, Int32 nGranteeId, Int64 nPermissionsMask)
            {
                if (m_dictPermissions2Alter.ContainsKey(nGrantorId))
                {
                    System.Collections.Generic.SortedList<Int32, Int64> dictGrantees = m_dictPermissions2Alter[nGrantorId];
                    if (dictGrantees.ContainsKey(nGranteeId))
                        dictGrantees[nGranteeId] = dictGrantees[nGranteeId] & (nPermissionsMask ^ Int64.MaxValue);
                }
            }

            /// <summary>
            /// Clears the given bits from every grantee entry of that grantor, working through the
            /// entries by index from the last to the first.
            /// </summary>
            public void ClearGrantorsPermissions(Int32 nGrantorId, Int64 nPermissionsMask, bool bRecursive)
            {
                if (m_dictPermissions2Alter.ContainsKey(nGrantorId))
                {
                    System.Collections.Generic.SortedList<Int32, Int64> dictGrantees = m_dictPermissions2Alter[nGrantorId];

                    for (int i = dictGrantees.Count - 1; i >= 0; i--)
                    {
                        Int32 nGranteeId = dictGrantees.Keys[i];

                        dictGrantees[nGranteeId] = dictGrantees[nGranteeId] & (nPermissionsMask ^ Int64.MaxValue);
                    }
                }
            }
        }

        /// <summary>
        /// One scheduled grant or revoke: the permission pair, the bits it covers, and whether it
        /// came from a root grantor. Grantor and grantee ids come from the pair's first pack, or
        /// the second when the first is missing, and are -1 when both are missing.
        /// </summary>
        protected class PermissionAsHierarchyMember
        {
            public CNS2PairPermission PairPermission { get { return m_oPairPermission; } }
            private readonly CNS2PairPermission m_oPairPermission;

            public Int64 PermissionsMask { get { return m_nPermissionsMask; } }
            private readonly Int64 m_nPermissionsMask;

            public bool RootGrantor { get { return m_bRootGrantor; } }
            private readonly bool m_bRootGrantor;

            private readonly CNS2PermissionPack m_oPermFirstOrSecond;

            public int GrantorId { get { return m_oPermFirstOrSecond == null ? -1 : m_oPermFirstOrSecond.GrantorId; } }
            public int GranteeId { get { return m_oPermFirstOrSecond == null ? -1 : m_oPermFirstOrSecond.GranteeId; } }

            public PermissionAsHierarchyMember(CNS2PairPermission oPairPermission, Int64 nPermissionsMask)
            {
                // A null pair is rejected up front with ArgumentNullException.
                if (oPairPermission == null)
                    throw new ArgumentNullException("oPairPermission");
                m_oPairPermission = oPairPermission;
                m_nPermissionsMask = nPermissionsMask;

                m_oPermFirstOrSecond = oPairPermission.NodeFirst ?? oPairPermission.NodeSecond;
            }

            public PermissionAsHierarchyMember(CNS2PairPermission oPairPermission, Int64 nPermissionsMask, bool bRootGrantor)
                :this(oPairPermission, nPermissionsMask)
            {
                m_bRootGrantor = bRootGrantor;
            }
            public override string ToString()
            {
                try
                {
                    // Debug text showing the pair, its mask and the root flag; any exception while
                    // formatting falls back to the default type-name text.
                    return m_oPairPermission?.ToString()+"/mask:"+m_nPermissionsMask + (m_bRootGrantor ? "/grantor is root" : string.Empty);
                }
                catch
                {
                    return base.ToString();
                }
            }
        }

        #endregion

        #endregion
    }
}
