using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>Represents z/OS Collection.</summary>
	public class CNS2Collection_ZOS : CNS2NodeWithParentLink
	{
		public ICNSNode CreateNewNode(NodeId iID, ICNSNode iNodePattern)
		{
			// Only package ids create a child; any other type returns null and adds nothing.
			if (iID.Type == SQLObject.Package)
			{
				// A new id is built from the name, type and version, so the new node does not
				// share the id instance it was given.
				var pNode = NewNode(CNS2ObjType.Type(DBType, iID.Type).SingleNodeType, NodeId.Create(iID.Name, iID.Type, iID.Version), this);
				// The pattern's properties are copied before the node is linked to its parent and
				// added to the collection.
				if (iNodePattern != null) iNodePattern.CopyTo(pNode);
				pNode.Parent = this;
				Packages.Add(pNode);
				return pNode;
			}
			return null;
		}

		/// <summary>
		/// This indexer depends on OnCreated having registered the Package collection; using it
		/// earlier fails.
		/// </summary>
		public NodeCollection Packages => CollectionPack[SQLObject.Package];

		/// <summary> Copy properties of this object to a 'target' node given as a pointer.</summary>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			CNS2Collection_ZOS target = iNodeTarget as CNS2Collection_ZOS;
			// A collection has no fields of its own, so after the base copy only the target's type
			// is checked.
			if (target == null) throw new ArgumentException("Wrong type.", nameof(iNodeTarget));
		}

		/// <summary>Returns the type of an element (SQLObject) this collection can contain.</summary>
		public override SQLObject ItemType
		{
			get { return SQLObject.Collection; }
		}

		/// <summary>Returns the type of a DB engine (DB) the current object belongs to. Always defined by an owner (SQLObject) of the current object.</summary>
		public override DBInd DBType
		{
			get { return DBInd.ZOS; }
		}

		/// <summary>Called right after creation of a node instance to ready the node to work: to create its collection pack necessary to hold owned collections, and so on.</summary>
		public override void OnCreated()
		{
			base.OnCreated();
			// The base setup runs before the Package collection is added to the pack, so the pack
			// already exists at that point.
			CollectionPack.Add(SQLObject.Package, new NodeCollection());
		}

	}
}
