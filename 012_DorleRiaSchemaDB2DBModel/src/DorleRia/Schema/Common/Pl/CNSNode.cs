/*
 * Abstract base for schema-model nodes, holding a node's ID, comments, grants, phantom flag,
 * parent link and typed child collections, and answering whether another state of the same object
 * needs altering or recreating. It stores no connection, root manager or settings of its own:
 * these are resolved by walking Parent up to the root, so the comparison methods and
 * StatementDelimiter only work on a node attached to a tree whose top supplies a RootManager.
 * Nodes are built through NodeActivator, which sets the ID and then calls OnCreated, the only
 * place ChildNodes is created. NeedAlterTo first asks NeedRecreateTo, then compares grants and
 * comments, each unless a setting excludes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.QP5;

namespace DorleRia.Schema.Common.Pl
{
    [DebuggerDisplay( "{ItemType} {RealFullID}" )]
    [DataContract,KnownType(typeof(NodeId)), KnownType(typeof(CNSNodesCollectionPack))]
    public abstract class CNSNode : ICNSNode, INamedObject, ICNSCopyable, IHasRootManager, IDisposable
    {
        #region Private members

        /// <summary>
        /// Only read here through NeedReferences; being protected, only derived classes can change
        /// it.
        /// </summary>
        [DataMember] protected bool m_needReferences;

        /// <summary>
        /// Child collections keyed by SQLObject; Permissions adds the Grant entry on first read,
        /// and GetItems copies every entry.
        /// </summary>
        [DataMember] private readonly ICNSNodesCollectionPack m_iCollectionsPack = new CNSNodesCollectionPack();

        [DataMember] private bool m_bPhantom;

        /// <summary>
        /// Not serialized and stays null until OnCreated runs.
        /// </summary>
        private NodeCollection childNodes;
        /// <summary>
        /// Compared pair by pair in NeedAlterTo and appended to the target's list by CopyTo.
        /// </summary>
        private readonly List<Grant> _grantsOn = new List<Grant>();
        /// <summary>
        /// True only while CheckOnlyNeedAlterToWithoutNeedRecreateTo runs, so the public
        /// NeedAlterTo skips its recreate test.
        /// </summary>
        private bool bupassNeedRecreateCheck;
        [DataMember] private string _comments;

        protected CNSNode() { }
        #endregion Private members

        public abstract IEnumerable<ICNSNode> ReferencesPlain { get; }

        public bool NeedReferences
        {
            get { return m_needReferences; }
        }

        [Browsable( false )]
        public virtual NodeId FullID
        {
            [DebuggerStepThrough] get { return m_iFullID; }
        }

        /// <summary>
        /// Unlike the virtual FullID, this always returns the stored ID, even where a derived class
        /// overrides FullID.
        /// </summary>
        [Browsable( false )] public NodeId RealFullID {[DebuggerStepThrough] get {return m_iFullID;}}

        /// <summary>Adds a message for each property that is not valid (nothing at this level).</summary>
        public virtual void CheckProperties( List<string> lMessages ) {
        }

        /// <summary>
        /// NodeActivator calls this right after construction, before OnCreated; no check is made on
        /// the value.
        /// </summary>
        public void SetFullID( NodeId value ) {
            this.m_iFullID = value;
        }

        #region Category("Read Only")

        [Category( "Read Only" )]
        [ReadOnly( true )]
        [PropertyCompare]
        public virtual string Name
        {
            get
            {
                if ( m_iFullID == null )
                {
                    return null;
                }
                // Reads through the virtual FullID, while the setter works on the stored ID, so an
                // override of FullID changes the name reported here.
                return this.FullID.Name;
            }
            set
            {
                if ( m_iFullID == null )
                {
                    throw new InvalidOperationException( "Name cannot be set since object has no ID." );
                }
                if ( value == null )
                {
                    throw new InvalidOperationException( "Can't set null name to the node." );
                }
                // Renaming replaces the stored ID, so FullID and RealFullID both reflect the new
                // name.
                m_iFullID = m_iFullID.GetRenamed( value );
            }
        }

        protected virtual bool NormalizeObjName
        {
            get { return false; }
        }

        [Category( "Read Only" )]
        public abstract SQLObject ItemType { get; }
        [Category( "Read Only" )]
        public abstract DBInd DBType { get; }

        #endregion

        public bool Phantom { get { return m_bPhantom; } set { m_bPhantom = value; } }

        public List<Grant> GrantsOn { get { return _grantsOn; } }

        public virtual bool NeedAlterTo( ICNSNode newState )
        {
            if ( !bupassNeedRecreateCheck && NeedRecreateTo( newState ) )
            {
                return true;
            }
            // The cast picks the private CNSNode overload instead of calling this method again,
            // and throws InvalidCastException if newState is not a CNSNode.
            return NeedAlterTo( (CNSNode)newState );
        }

        private bool NeedAlterTo( CNSNode oTarget )
        {
            bool bResult = false;

            if ( !RootManager.PLSettings.GetBoolean( PlOptionIdx.CompareExcludePrivileges ) )
            {
                // Grants from both sides are paired by their FullID.
                var t = PairCollector.CollectPairs( GrantsOn, oTarget.GrantsOn, o => o.FullID, ( o1, o2 ) => new NodePair<ICNSNode, ICNSNode>( o1, o2 ) ).ToList();

                // A pair with a missing side counts as a difference, as does any pair whose
                // original grant needs altering.
                if( t.Any(pair=>pair.Original == null || pair.NewState == null || pair.Original.NeedAlterTo(pair.NewState) ) )
                    return true;
            }

            if ( !RootManager.PLSettings.GetBoolean( PlOptionIdx.CompareExcludeComments ) )
            {
                // Ordinal comparison; two null comments are equal, while "a" against null returns
                // true.
                if ( !string.Equals( Comments, oTarget.Comments ) )
                    return true;
            }

            return bResult;
        }

        protected bool CheckOnlyNeedAlterToWithoutNeedRecreateTo( ICNSNode newState )
        {
            // The flag is reset afterwards so later NeedAlterTo calls include the recreate test
            // again.
            bupassNeedRecreateCheck = true;
            bool t = NeedAlterTo( newState );
            bupassNeedRecreateCheck = false;
            return t;
        }

        public virtual bool NeedRecreateTo( ICNSNode newState )
        {
            if ( (object) newState == null )
                throw new ArgumentNullException();

            // With full recreation turned on, every compared node reports that it must be
            // recreated.
            if (RootManager.PLSettings.GetBoolean( PlOptionIdx.CalculateFullRecreation ))
            {
                return true;
            }

            // A create script already registered for the new state's ID also forces recreation.
            if ( RootManager.CreateScripts != null && RootManager.CreateScripts.ContainsKey( newState.RealFullID ) )
            {
                return true;
            }

            return false;
        }

        public virtual bool NeedRecreateByRef( ICNSNode newState ) { return false; }

        public virtual bool NeedLoadReferencesTo( ICNSNode newState )
        {
            // By default references are loaded exactly when recreation is needed.
            return NeedRecreateTo( newState );
        }

        [Browsable( false )] public ICNSNode Parent { get; set; }

        [Category( "Node Collections" )]
        [Editor( typeof( CNSNodesCollectionUIEditor ), typeof( UITypeEditor ) )]
        [Browsable( false )]
        public virtual IEnumerable<ICNSNode> References {
            get
            {
                return null;
            }
        }

        [Category( "Node Collections" )]
        [Editor( typeof( CNSNodesCollectionUIEditor ), typeof( UITypeEditor ) )]
        [Browsable( false )]
        public virtual IEnumerable<ICNSNode> ReferencedBy { get { return null; } }

        [Category( "Node Collections" )]
        [Editor( typeof( CNSNodesCollectionUIEditor ), typeof( UITypeEditor ) )]
        public virtual NodeCollection Permissions
        {
            get
            {
                // Reading this property adds an empty Grant collection to CollectionPack, which
                // GetItems will then see.
                if ( !CollectionPack.ContainsKey( SQLObject.Grant ) )
                    CollectionPack.Add( SQLObject.Grant, new NodeCollection() );

                return CollectionPack[SQLObject.Grant];
            }
        }

        [Category( "Node Collections" )]
        public ICNSNodesCollectionPack CollectionPack { [DebuggerStepThrough] get { return m_iCollectionsPack; } }

        [Category( "Node Collections" )]
        public NodeCollection ChildNodes { [DebuggerStepThrough] get { return childNodes; } }

        #region ICNSNode Members

        public virtual bool IsBaseFor( ICNSNode node )
        {
            // True when the other node lists this one among its plain references.
            return node.ReferencesPlain.Contains( this );
        }
        public virtual bool IsReference( ICNSNode node )
        {
            // Ordering relies on the numeric values of SQLObject: the node with the lower type
            // value counts as the reference.
            return ItemType < node.ItemType;
        }

        public virtual IDictionary<SQLObject, ICollection<ICNSNode>> GetItems()
        {
            // Each entry becomes a new list, so callers can change the result without touching
            // CollectionPack; under the Package key, packages created by the system are dropped,
            // and every node there must be a CNS2Package or the cast throws.
            var ret = CollectionPack.ToDictionary( pack => pack.Key, pack => (ICollection<ICNSNode>) pack.Value.Where( node => pack.Key != SQLObject.Package || !((CNS2Package) node).CreatedBySystem ).ToList() );
            if ( ItemType != SQLObject.Grant )
            {
                // The GrantsOn list replaces any Grant key the collection pack already holds, for
                // example after Permissions has been read.
                ret[SQLObject.Grant] = GrantsOn.Cast<ICNSNode>().ToList();
            }
            return ret;
        }

        [Category( "Read Only" )]
        public virtual int Level
        {
            get
            {
                // Each step adds one: a root is 0, its child 1, and a grandchild 2.
                return ( Parent == null ) ? 0 : Parent.Level + 1;
            }
        }
        [Category( "Read Only" )]
        public virtual string NameQuoted {
            get { return Quote( Name ); }
        }
        protected internal virtual string Quote( string sName ) {
            // Quoting depends on DBType, so the same name can be quoted differently for each
            // database kind.
            return CNSTextHelper.QuoteForScripting( sName ,DBType);
        }


        public ICNSNode NewNode( Type Type, string sName , ICNSNode parent ) {
            return NodeActivator.CreateNode( Type, sName , parent );
        }

        public ICNSNode NewNode( Type Type, NodeId nodeID, ICNSNode parent ) // added for creating nodes By CopyTo by Type
        {
            return NodeActivator.CreateNode( Type, nodeID, parent );
        }

        /// <summary>
        /// Unlike the other two overloads, this one only sets the parent ID and leaves Parent null.
        /// </summary>
        public ICNSNode NewNode( Type Type, string sName, NodeId parent )
        {
            return NodeActivator.CreateNode( Type, sName, parent );
        }

        #endregion

        #region ICNSNode Related Scripting

        #region ScriptFullName
        public string ScriptFullName() {
            // With no schema name, the default path falls back to ParentSchema.
            return ScriptFullName( null );
        }

        public virtual string DefaultScriptFullName(string sSchemaName ) {
            // An explicit schema name wins over ParentSchema; for schema "S" and name "T" the
            // result is Quote("S") + "." + Quote("T").
            if ( sSchemaName != null )
                return Quote(sSchemaName) + "." + NameQuoted;
            if (ParentSchema != null)
                return ParentSchema.NameQuoted + "." + NameQuoted;
            else
                return NameQuoted;
        }

        public virtual string ScriptFullName( string sSchemaName ) {
            var schemaNodeParticipant = this as IHasSchema;
            // Nodes with a forced schema state override the caller's choice: HasNoSchema drops the
            // schema, HasSpecifiedSchema uses ForcedSchemaName, and any other value returns null.
            if ( schemaNodeParticipant != null ) {
                switch ( schemaNodeParticipant.ForcedState ) {
                    case SchemaStateInd.HasDefaultSchema:
                        return DefaultScriptFullName( sSchemaName );
                    case SchemaStateInd.HasNoSchema:
                        return NameQuoted;
                    case SchemaStateInd.HasSpecifiedSchema:
                        return DefaultScriptFullName( schemaNodeParticipant.ForcedSchemaName );
                    default:
                        return null;
                }
            }
            return DefaultScriptFullName( sSchemaName );
        }
        #endregion

        #endregion

        #region Hierarchy Search Methods

        [Browsable( false )] public virtual ICNSConnection Connection {
            // Both get and set pass through the parent chain; on a node without a parent, the
            // setter does nothing.
            get { return Parent == null ? null : Parent.Connection; }
            set {
                if ( Parent != null ) {
                    Parent.Connection = value;
                }

            }
        }

        [Browsable( false )] public virtual ICNSRootManager RootManager {
            // Each ancestor must implement IHasRootManager, or the cast throws.
            get { return Parent == null ? null : ( (IHasRootManager) Parent ).RootManager; }
            set {
                if ( Parent != null ) {
                    ( (IHasRootManager) Parent ).RootManager = value;
                }
                
            }
        }

        [Browsable( false )] public ICNSNode ParentSchema {
            get { return GetParent( SQLObject.Schema ); }
        }
        [Browsable( false )] public ICNSNode ParentDatabase {
            get { return GetParent( SQLObject.Database ); }
        }


        public ICNSNode GetParent( SQLObject indTypeParent )
        {
            if ( Parent == null )
            {
                return null;
            }
            // The search starts at the parent, so the node itself is never returned, even if its
            // type matches.
            if ( Parent.ItemType == indTypeParent )
            {
                return Parent;
            }
            // The nearest matching ancestor is returned; every ancestor on the way must be a
            // CNSNode.
            return ( (CNSNode)Parent ).GetParent( indTypeParent );
        }
        #endregion

        #region Version Diff Routines
        [PropertyCompare]
        public string Comments
        {
            get
            {
                return this._comments;
            }
            set
            {
                // " x " is stored as "x", and a blank or all-space value becomes null, so blank
                // and missing comments compare equal.
                this._comments = ( value == null || (value.Trim().Length == 0) ) 
                                    ? null 
                                    : value.Trim();
            }
        }

        public virtual void CopyTo( ICNSNode iNodeTarget ) {
            CNSNode oTarget = iNodeTarget as CNSNode;
            if ( oTarget == null ) {
                throw new ArgumentException("Wrong type.",nameof(iNodeTarget));
            }
            // ID, Parent and child collections are not copied.
            oTarget._comments = this._comments;
            if ( this._grantsOn != null && this._grantsOn.Count > 0 )
                oTarget.GrantsOn.AddRange( this._grantsOn);
            oTarget.Phantom = Phantom;
        }

        public void CopyCollectionTo( NodeCollection icollSource, CNSNode oTarget, NodeCollection icollTarget ) {
            if ( icollSource == null ) {
                // A null source is only asserted when assertions are switched on; otherwise the
                // method returns and the target is left untouched.
                if ( AssertConfig.SwitchOn ) {
                    Assert.Fail();
                }
                return;
            }
            if (icollTarget == null) {
                throw new ArgumentNullException("icollTarget");
            }
            // The target is cleared first, so it ends up holding copies of the source nodes only.
            icollTarget.Clear();
            foreach (NodeId oNodeId in icollSource.Select( n => n.RealFullID )) {
                CNSNode oOldPi = (CNSNode) icollSource[oNodeId];
                if ( oOldPi == null ) {
                    throw new ApplicationException( "Cannot copy collection. Unable to get node from plane table." );
                }
                // Each copy gets the source node's type and name, with an ID rebuilt under oTarget
                // rather than the source's parent.
                CNSNode oNewPi = (CNSNode) oTarget.NewNode( oOldPi.GetType(), oOldPi.RealFullID.Name, oTarget );
                oNewPi.Parent = oTarget;
                if ( AssertConfig.SwitchOn ) {
                    Assert.IsFalse( ReferenceEquals( oNewPi, oOldPi ) );
                }
                // CopyTo then moves comments, grants and the phantom flag onto the fresh node.
                oOldPi.CopyTo( oNewPi );
                icollTarget.Add( oNewPi );
            }
        }

        /// <summary>
        /// Null until SetFullID is called; while it is null, Name returns null and its setter
        /// throws.
        /// </summary>
        [DataMember] private NodeId m_iFullID;

        [Flags]
        public enum InnerCompareStatusInd
        {
            Equal = 0x0000,

            NonEqual_AlterNeeds = 0x0001,
            /// <summary>
            /// 0x0003 includes the 0x0001 bit, so testing a result for NonEqual_AlterNeeds is also
            /// true when recreation is needed.
            /// </summary>
            NonEqual_RecreationNeeds = 0x0003
        }
        [Flags]
        protected enum InnerCompareModifierInd
        {
            None = 0x0000
        }

        public InnerCompareStatusInd CompareProperties( ICNSNode iNodeTarget ) {
            return CompareProperties( iNodeTarget, InnerCompareModifierInd.None );
        }

        /// <summary>
        /// At this level only comments are compared, giving NonEqual_AlterNeeds or Equal;
        /// RootManager is only read when the comments differ.
        /// </summary>
        protected virtual InnerCompareStatusInd CompareProperties( ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier )
        {
            if ( iNodeTarget == null )
            {
                throw new ArgumentNullException( "iNodeTarget" );
            }
            CNSNode oTarget = iNodeTarget as CNSNode;
            if ( oTarget == null ) {
                throw new ArgumentException("Wrong type.",nameof(iNodeTarget));
            }
            InnerCompareStatusInd indResult = InnerCompareStatusInd.Equal;

            if ( !string.Equals( oTarget.Comments , Comments ) )
            {
                if ( RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareExcludeComments) == false) {
                    indResult = InnerCompareStatusInd.NonEqual_AlterNeeds;
                }
            }

            return indResult;
        }

        #endregion Version Diff Routines


        public string StatementDelimiter
        {
            [DebuggerStepThrough]get{return this.RootManager.StatementDelimiter;}
        }

        public virtual void LoadFromDDL(PiItem item, ICollection<NodeId> nodesIdsInDDL)
        {
        }

        public virtual void FillReferenceGraph(IReferenceGraph rg)
        {
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Overrides that skip the base call leave ChildNodes null.
        /// </summary>
        public virtual void OnCreated()
        {
            childNodes = new NodeCollection();
        }
        public override string ToString()
        {
            // Returns null for a node that has no ID yet.
            return Name;
        }
    }
}
