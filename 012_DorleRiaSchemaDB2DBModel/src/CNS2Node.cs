/*
 * Abstract base for DB2 schema-model nodes. It holds a sorted list of string options, finds the
 * parent schema and database by walking the Parent chain, and builds quoted and mapped names. It
 * keeps permission packs' grantee or target object in step with the node on property checks and
 * renames, and answers reference queries through the parent database's reference graph. A
 * process-wide pair of dictionaries maps user names to small integer ids and back. CopyTo,
 * CheckProperties and Rename are virtual so subclasses can call the base and add their own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2;
using Quest.Data.DB2.Admin;
using System.Runtime.Serialization;
using System.ComponentModel;


namespace DorleRia.Schema.DB2.DBModel
{
	#region CNS2Node declaration

	/// <summary>
	/// DB2 V7/V8 Metabase database node interface. 
	/// </summary>
	/// <remarks>
	/// Use for all Schema Model nodes as parent.
	/// Use for simple Scheme Model nodes.
	/// </remarks>
	[DataContract]
	public abstract class CNS2Node : CNSNode, ICNSModelDifferences
	{
		#region Private fields
		/// <summary>
		/// Serialized option list. It can be null until Options is first read, and CopyTo carries
		/// that null state over to the target.
		/// </summary>
		[DataMember]
		private SortedList<string, string> m_OptionsList;

		/// <summary>
		/// Fixed marker embedded in every name made by GenerateFakeName and looked for by
		/// IsFakeName.
		/// </summary>
		private const string s_sFakeNameGuid = "FA344223-61F2-4dc8-8A62-CB5757693747";
		#endregion

		#region Overrided properties

		protected override bool NormalizeObjName
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Private static readonly members

		/// <summary>
		/// Shared by every node in the process. Access goes through locks in GetUserName and
		/// GetUserId.
		/// </summary>
		private static readonly Dictionary<string, int> m_dictUserIds;
		private static readonly Dictionary<int, string> m_dictUserNames;

		#endregion

		public SortedList<string, string> Options
		{
			get
			{
				// Created on first read, so a node deserialized without options still returns a
				// usable list. DataContract deserialization does not run constructors.
				if(m_OptionsList == null)
				{
					m_OptionsList = new SortedList<string, string>();
				}
				return m_OptionsList;
			}
		}

		/// <summary>
		/// Node.NodeType.ParentSchema
		/// </summary>
		[Browsable(false)]
		public virtual CNS2Schema ParentSchema
		{
			get
			{
				return base.ParentSchema as CNS2Schema;
			}
		}

		/// <summary>
		/// Current Node.NodeType.ParentDatabase
		/// </summary>
		[Browsable(false)]
		public virtual CNS2Database ParentDatabase
		{
			get
			{
				if(Parent != null)
				{
					if(Parent.ItemType == SQLObject.Database)
					{
						return (CNS2Database)Parent;
					}
					else
					{
						// Recurses up the chain, so every ancestor below the database must be a
						// CNS2Node or the cast throws. A chain that ends without reaching a
						// database yields null.
						return ((CNS2Node)Parent).ParentDatabase;
					}
				}
				else
				{
					return null;
				}
			}
		}

		[Category("Read Only")]
		public override string NameQuoted
		{
			get
			{
				return Quote(Name);
			}
		}

		#region public static members

		public static string QuoteName(string sName, QuotingTypeInd indQuoting)
		{
			return CNSTextHelper.QuoteForScripting(sName, DBInd.LUW, indQuoting);
		}

		public string QuoteId()
		{
			return this.QuoteId(FullID);
		}

		public string QuoteId(NodeId id)
		{
			// Falls back to Logical quoting when there is no RootManager, see GetQuotingType.
			QuotingTypeInd indQuoting = GetQuotingType();
			return QuoteId(id, indQuoting);
		}

		public static string QuoteId(NodeId id, QuotingTypeInd indQuoting)
		{
			var quoted = CNSTextHelper.QuoteForScripting(id.Name, DBInd.LUW, indQuoting);
			// Builds the dotted name recursively from the outermost non-database ancestor down.
			// Example: table T under schema S under a database yields quoted S + "." + quoted T,
			// and the database level is omitted.
			if(id.Parent == null || id.Parent.Type == SQLObject.Database)
			{
				return quoted;
			}
			return QuoteId(id.Parent, indQuoting) + "." + quoted;
		}

		#endregion

		#region ICloneable Members

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			CNS2Node oTarget = iNodeTarget as CNS2Node;

			if(oTarget == null)
			{
				return;
			}

			// Entries are copied into a new list, so the target does not share the source's list.
			if(m_OptionsList != null)
			{
				oTarget.m_OptionsList = new SortedList<string, string>();
				foreach(var kvp in m_OptionsList)
				{
					oTarget.m_OptionsList.Add(kvp.Key, kvp.Value);
				}
			}
			else
			{
				oTarget.m_OptionsList = null;
			}

			var srcSchema = this as IHasSchema;
			var dstSchema = iNodeTarget as IHasSchema;
			// Forced schema name and state are copied only when both source and target implement
			// IHasSchema.
			if(srcSchema != null && dstSchema != null)
			{
				dstSchema.ForcedSchemaName = srcSchema.ForcedSchemaName;
				dstSchema.ForcedState = srcSchema.ForcedState;
			}
		}
		#endregion

		#region Work with properties

		/// <summary>
		/// Performs check of properties
		/// </summary>
		/// <remarks>Current checks:
		/// 1. Name is not empty
		/// 2. Type is defined
		/// 3. Comments is NULL string. 
		/// 4. Grantee set to Name.
		/// </remarks>
		/// <param name="lMessages">auxiliary method to describe state</param>
		public virtual void CheckProperties(List<string> lMessages)
		{
			if(lMessages == null)
			{
				// With a null list the checks and side effects below still happen, but the
				// messages are not returned to the caller.
				lMessages = new List<string>();
			}
			if(string.IsNullOrEmpty(Name))
			{
				lMessages.Add(PLHelper.GetResString("Node_Check_ObjNameEmpty") + "\r\n\r\n");
			}

			if(ItemType == SQLObject.Unknown)
			{
				lMessages.Add(PLHelper.GetResString("Node_Check_ObjTypeUnknown") + "\r\n\r\n");
			}
			if(Comments == string.Empty)
			{
				Comments = null;
			}
			if(Permissions.Count > 0)
			{
				foreach(CNS2PermissionPack pack in Permissions)
				{
					// Packages, users and LUW groups are the grantee of their packs, so they set
					// Grantee. All other nodes are the target object and set TargetObject to
					// FullID, which may be a mapped id.
					if(ItemType == SQLObject.Package || ItemType == SQLObject.User || ItemType == SQLObject.Group_LUW)
					{
						pack.Grantee = Name;
					}
					else
					{
						pack.TargetObject = FullID;
					}
				}
			}

		}

		protected static void CheckProperties(List<string> lMessages, NodeCollection iColl)
		{
			if(iColl == null)
			{
				return;
			}
			// Each item in the collection must be a CNS2Node, or the foreach cast throws.
			foreach(CNS2Node node in iColl)
			{
				node.CheckProperties(lMessages);
			}
		}

		protected override InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
		{

			if(iNodeTarget == null)
			{
				throw new ArgumentNullException("iNodeTarget");
			}

			CNS2Node oNodeRight = iNodeTarget as CNS2Node;

			if(oNodeRight == null)
			{
				throw new ArgumentException("Wrong type.", "iNodeTarget");
			}

			InnerCompareStatusInd retval = InnerCompareStatusInd.Equal;

			// The result starts as Equal and ORs in the base flags. After the type checks, only
			// the base comparison contributes.
			retval |= base.CompareProperties(iNodeTarget, indCompareModifier);

			return retval;
		}

		/// <summary>
		/// Return users should be quoted or not by GetQuotingType() method
		/// </summary>
		/// <returns>Users should be quoted or not</returns>
		protected QuotingTypeInd GetQuotingType()
		{
			return RootManager != null ?
				(QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType) :
				QuotingTypeInd.Logical;
		}

		#endregion

		#region Work with permissions

		/// <summary>
		/// Use PermissionGrant method instead
		/// </summary>
		/// <param name="sGrantee">Grantee</param>
		/// <param name="indPermType">Permission type</param>
		/// <param name="bGrant">Operation type</param>
		/// <param name="bWithGrantOption">Enable grant operation for the named user</param>
		/// <param name="bGranteeIsGroup">Grantee type</param>
		[Obsolete("Use PermissionGrant method.", false)]
		public void PermissionManage(string sGrantee, DB2PermissionType indPermType, bool
			bGrant, bool bWithGrantOption, bool bGranteeIsGroup)
		{
			// Always throws, whatever the arguments.
			throw new NotSupportedException("Method PermissionManage is obsolette. Use PermissionGrant method.");
		}


		public virtual void PermissionRevokeAll()
		{
		}

		#endregion

		#region static public members

		public static bool IsFakeName(string sName)
		{
			// Expects the layout backslash, marker, backslash, addon. sName must be non-empty and
			// longer than the marker, or indexing or Substring throws.
			return sName[0] == '\\' && sName.Substring(1, s_sFakeNameGuid.Length) == s_sFakeNameGuid;
		}

		public static string GenerateFakeName()
		{
			return GenerateFakeName(Guid.NewGuid().ToString());
		}

		public static string GenerateFakeName(string sAddon)
		{
			// Example: addon "x" gives "\" + marker + "\x".
			return string.Format("\\{0}\\{1}", s_sFakeNameGuid, sAddon);
		}
		#endregion

		#region user id <-> user names (de)mapping
		static CNS2Node()
		{
			m_dictUserIds = new Dictionary<string, int>();
			m_dictUserNames = new Dictionary<int, string>();

			// Add none valid combination
			m_dictUserIds.Add(string.Empty, 0);
			m_dictUserNames.Add(0, string.Empty);
		}

		public static string GetUserName(int nUserId)
		{
			lock(m_dictUserNames)
			{
				if (!m_dictUserNames.ContainsKey(nUserId))
				{
					throw new System.ArgumentOutOfRangeException("nUserId", "There is no user with " +
						"this userid.");
				}
                return m_dictUserNames[nUserId];
            }

		}

		public static int GetUserId(string sUserName)
		{
			if(sUserName == null)
			{
				sUserName = string.Empty;
			}

			lock(m_dictUserIds)
			{
				// A new name gets the current count of the name map as its id, so ids run 1, 2, 3…
				// after the reserved 0. Both locks are held while adding, which keeps the two maps
				// in step.
				if(!m_dictUserIds.ContainsKey(sUserName))
				{
					// Add this user into Hash Tables
					int iCounter;
					lock(m_dictUserNames)
					{
						iCounter = m_dictUserNames.Count;
						m_dictUserNames.Add(iCounter, sUserName);
						m_dictUserIds.Add(sUserName, iCounter);
					}
					return iCounter;
				}
				else
				{
					return m_dictUserIds[sUserName];
				}
			}
		}
		#endregion

		/// <summary>
		/// Set name to Node
		/// </summary>
		/// <remarks>Call it to rename node w/o preserving renaming data.
		/// Renaming related data lives inside SupplementaryNode.</remarks>
		/// <param name="sNewName">New name</param>
		public virtual void Rename(string sNewName)
		{
			// Renaming to the same name returns early and leaves the permission packs untouched.
			if(Name == sNewName) return;

			Name = sNewName;
			// Groups are grantees of their permission packs, so the grantee takes the new name.
			if(ItemType == SQLObject.Group_LUW)
			{
				foreach(CNS2PermissionPack pack in Permissions)
				{
					pack.Grantee = sNewName;
				}
			}
			else if(ItemType != SQLObject.Package &&
				ItemType != SQLObject.User)
			{
				foreach(CNS2PermissionPack pack in Permissions)
				{
					pack.TargetObject = pack.TargetObject.GetRenamed(sNewName);
				}
			}
		}

		#region ICNSNode Member

		public virtual bool CanOmitCreate(CNSScriptMachine pScriptMachine = null, ICNSPair pCNSPair = null)
		{
			return false;
		}

		protected NodeId ConvertToFullID(ICNSFullName iFullName, SQLObject indType)
		{
			// Returns null when the name is missing. Otherwise the name's own schema takes
			// precedence, then the parent schema, and failing both an unqualified id is returned.
			// Example: name "T" with no schema under schema "S" gives S + T.
			if(iFullName == null || string.IsNullOrEmpty(iFullName.Name))
			{
				return null;
			}
			NodeId idx = NodeId.Create(iFullName.Name, indType);
			if(iFullName.Schema != null)
			{
				return NodeId.Create(iFullName.Schema, SQLObject.Schema) + idx;
			}
			if(ParentSchema != null)
			{
				return NodeId.Create(ParentSchema.Name, SQLObject.Schema) + idx;
			}
			return idx;
		}

		internal virtual bool HasTextOrBody
		{
			get { return false; }
		}
		/// <summary>
		/// Direct references to this node
		/// </summary>
		public override IEnumerable<ICNSNode> ReferencedBy
		{
			get { return GetReferences(false); }
		}

		/// <summary>
		/// Direct references from this node
		/// </summary>
		public override IEnumerable<ICNSNode> References
		{
			get { return GetReferences(true); }
		}

		/// <summary>
		/// All references (direct, indirect) from this node
		/// </summary>
		public override IEnumerable<ICNSNode> ReferencesPlain
		{
			get { return GetReferencesPlain(new List<ICNSNode> { this }); }
		}

		private IEnumerable<ICNSNode> GetReferencesPlain(List<ICNSNode> list)
		{
			// The list holds nodes already visited, starting with this node, and is shared through
			// the recursion. This cuts reference cycles and makes each node appear once. ToList
			// materializes each level before the list is extended.
			var refnodes = References.Except(list ?? (list = new List<ICNSNode> { this })).ToList();
			list.AddRange(refnodes);
			// Deeper levels are produced lazily through SelectMany while the result is enumerated.
			// Every referenced node must be a CNS2Node for the Cast to succeed.
			return refnodes.Concat(refnodes.Cast<CNS2Node>().SelectMany(n => n.GetReferencesPlain(list)));
		}

		private IEnumerable<ICNSNode> GetReferences(bool baseNodes)
		{
			// This is an iterator, so it runs only when the result is enumerated, and at that
			// point ParentDatabase must be non-null.
			if(ParentDatabase.ReferenceGraph == null)
			{
				yield break;
			}

			// The graph is keyed by the unmapped RealFullID. Each referenced id is resolved back
			// through FindNode, and ids that find no node are skipped.
			var refnode = ParentDatabase.ReferenceGraph[RealFullID];
			if(refnode == null)
			{
				yield break;
			}

			foreach(var subref in baseNodes ? refnode.References : refnode.ReferencedBy)
			{
				var snode = ParentDatabase.FindNode(subref.Id);
				if(snode != null)
				{
					yield return snode;
				}
			}
		}

		/// <summary>
		/// Fully qualified name of current node
		/// </summary>
		public override NodeId FullID
		{
			get
			{
				if(ParentDatabase != null && ParentDatabase.Mapper != null)
				{
					// When the parent database has a mapper, the mapped id is returned. RealFullID
					// stays the unmapped identity.
					return ParentDatabase.Mapper.GetMappedOrEqual(RealFullID);
				}
				return RealFullID;
			}
		}

		internal string GetMapped(string value, SQLObject oType, NodeId ownerId = null)
		{
			if(value == null)
			{
				return null;
			}

			if(ParentDatabase != null && ParentDatabase.Mapper != null)
			{
				var fullname = NodeId.Create(value, oType);
				// Wraps the name in a NodeId of the given type, maps it relative to the owner, and
				// keeps only the mapped name.
				var mapped = GetMapped(fullname, ownerId).Name;

				return mapped;
			}

			return value;
		}

		internal NodeId GetMapped(NodeId id, NodeId ownerId = null)
		{
			if(ParentDatabase != null && ParentDatabase.Mapper != null)
			{
				return ParentDatabase.Mapper.GetMappedOrEqual(id, ownerId);
			}
			return id;
		}

		protected internal override string Quote(string name)
		{
			// Unlike GetQuotingType, this reads RootManager with no null check. Case is preserved
			// only when the quoting setting is Always.
			bool preserveCase = (QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType) == QuotingTypeInd.Always;

			return CNSTextHelper.Quote(name, preserveCase);
		}

		protected internal string Quote(NodeId id)
		{
			bool preserveCase = (QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType) == QuotingTypeInd.Always;

			return CNSTextHelper.Quote(id, preserveCase);
		}

		protected internal bool IsNotEqual(string first, string second)
		{
			bool empty1 = string.IsNullOrEmpty(first);
			bool empty2 = string.IsNullOrEmpty(second);

			// Null and empty strings count as equal. Example: (null, "") gives false, while ("",
			// "a") gives true.
			if (empty1 && empty2)
			{
				return false;
			}

			return first != second;
		}
		/// <summary>
		/// Whether supports automatic revalidation. 
		/// </summary>
		public virtual bool SupportsAutomaticRevalidation
		{
			get { return false; }
		}

		#endregion

		#region ICNSModelDifferences Member

		/// <summary>
		/// Get differences
		/// </summary>
		/// <param name="pTarget">target model</param>
		/// <returns>differences, or null when the target is not a node</returns>
		public DifferenceTree GetDifferences(IModelDifferences pTarget)
		{
			// Targets that are not CNS2Node nodes yield null.
			if(pTarget is CNS2Node)
			{
				return GetDifferences((CNS2Node)pTarget);
			}
			return null;
		}

		/// <summary>
		/// Get node differences
		/// </summary>
		/// <param name="pTarget">target node</param>
		/// <returns>differences retuned as DifferenceTree</returns>
		public virtual DifferenceTree GetDifferences(ICNSNode pTarget)
		{
			string type = ItemType.ToString();
			string name = Name;
			string name2 = pTarget.Name;
			// Weak references mean the difference tree does not keep the compared nodes alive.
			WeakReference weakcurent = new WeakReference(this);
			WeakReference weaktarget = new WeakReference(pTarget);
			DifferenceTree retval = new DifferenceTree();
			DifferenceTreeNode root = retval.AddRootNode(type, name, name2, weakcurent, weaktarget);

			// Get Basic differences.
			DifferenceTree basicDifferences = BasicModelComparer.GetBasicDifferences(this, pTarget, retval);
			return retval;
		}
		#endregion
	}

	#endregion
}
