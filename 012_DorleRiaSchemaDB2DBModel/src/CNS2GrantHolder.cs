/*
 * Base for DB2 nodes that carry grants. It keeps the grants given on this node and adds each
 * grantor/grantee pair at most once, linking the new grant into the grantee's GrantsOn. It scripts
 * all grants in sorted order. CopyTo replays the grants into another holder through AddGrant, so
 * the same linking and Phantom marking happen there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	public abstract class CNS2GrantHolder : CNS2NodeWithParentLink
	{
		public string Script(bool forCreate)
		{
			if (Phantom)
				return null;
			// Sorting happens in place, so scripting also reorders GrantsTo.
			GrantsTo.Sort();
			return string.Concat(GrantsTo.Select(g => g.Script(forCreate)).ToArray());
		}

		private readonly List<Grant> _grants = new List<Grant>();
		public List<Grant> GrantsTo { get { return _grants; } }

		public Grant AddGrant(string grantor, NodeId nodeId)
		{
			// SingleOrDefault throws if two grants already share both grantor and node id.
			var grant = GrantsTo.SingleOrDefault(g => g.NodeId.Equals(nodeId) && g.Grantor == grantor);
			if (grant == null)
			{
				grant = new Grant(this) {Grantor = grantor, NodeId = nodeId};
				var grantFullId = nodeId + RealFullID + NodeId.Create(grantor, SQLObject.Grant, null);
				grant.SetFullID(grantFullId);
				GrantsTo.Add(grant);
				var grantee = (CNS2Node) ParentDatabase.FindNode(nodeId);
				if (grantee != null)
				{
					grantee.GrantsOn.Add(grant);
					// A grant to a node that is neither a schema nor this node itself marks this
					// holder Phantom, after which Script returns null.
					if (
						 nodeId.Type != SQLObject.Schema && RealFullID != nodeId
						) Phantom = true;
				}
			}
			return grant;
		}
		public override void OnCreated()
		{
			base.OnCreated();
			CollectionPack.Add(SQLObject.Permission, new NodeCollection());
		}
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			var oTarget = (CNS2GrantHolder) iNodeTarget;
			base.CopyTo(iNodeTarget);
			foreach (var grant in GrantsTo)
			{
				var newg = oTarget.AddGrant(grant.Grantor, grant.Grantee.FullID);
				foreach (var grl in grant.SpecificPermission)
				{
					var newd = new Dictionary<string, bool>();
					newg.SpecificPermission.Add(grl.Key, newd);
					foreach (var permission in grl.Value)
						newd.Add(permission.Key, permission.Value);
				}
				// AddGrant was keyed by the grantee's full id; the copied grant then takes the
				// source grant's NodeId.
				newg.NodeId = grant.NodeId;
			}
		}
	}
}
