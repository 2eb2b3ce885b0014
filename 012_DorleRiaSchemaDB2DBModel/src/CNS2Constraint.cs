using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System.Linq;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract()]
    public abstract class CNS2Constraint : CNS2Node, ICNSComparable, IHasQualifier, IHasFuncPath, IModelDifferences
    {
			
		#region protected enums
			
		public enum DB2FKeyAction
		{
			NO_ACTION = 0,
			RESTRICT = 1,
			CASCADE = 2,
			SET_NULL = 3,
			DELETE_CASCADE = CASCADE,
			DELETE_RESTRICT = RESTRICT,
			DELETE_SET_NULL = SET_NULL,
			DELETE_NO_ACTION = NO_ACTION,
			UPDATE_RESTRICT = RESTRICT,
			UPDATE_NO_ACTION = NO_ACTION,
		}
		#endregion

		#region protected members

		[DataMember()]
		private SchemaReferenceType m_ReferenceType;
		
		[DataMember()]
		private NodeId m_Table;

		[DataMember()]
		private string m_sCheckText;
		
		[DataMember()]
		private bool m_bEnforced = true;

		[DataMember()]
		private bool m_bOptimized = true;
		
		[DataMember()]
		private CNS2Constraint.DB2FKeyAction m_OnDelete;

		[DataMember()]
		private NodeId m_RefTable;
		
		[DataMember()]
		private List<string> m_lKeyColumns;
		
		[DataMember()]
		private List<string> m_lRefColumns;
		
		[DataMember()]
		private CNS2FullName m_Index = new CNS2FullName();
		
		[DataMember()]
		private bool m_Trusted = true;

		private NodeId _id;

		#endregion

		public override bool NeedAlterTo(ICNSNode newState)
		{
			if (base.NeedAlterTo(newState))
				return true;
			return NeedAlterTo((CNS2Constraint)newState);
		}

		private bool NeedAlterTo(CNS2Constraint oTarget)
		{
			if (Trusted != oTarget.Trusted || Enforced != oTarget.Enforced || Optimized != oTarget.Optimized)
				return true;
			if (!IsEquals(oTarget))
				return true;
			return false;
		}

		public override bool NeedRecreateTo(ICNSNode newState)
		{
			if (base.NeedRecreateTo(newState))
				return true;
			return NeedRecreateTo((CNS2Constraint)newState);
		}

		private bool NeedRecreateTo(CNS2Constraint oTarget)
		{
			// Need to Recreate Constraint if the constraint Key Columns Differ 
			// Except for Scripting of Constraints 
			// to LUW in case of z/OS, code page check constraints should be ignored
			if (RootManager.DBType != DBInd.CNSDB2ZOS || (ItemType != SQLObject.SQO_TABCHECK && ItemType != SQLObject.SQO_FOREIGNKEY))
			{
				if (!IsEquals(oTarget))
				{
					return true;
				}
			}
			// A foreign key is recreated when the on-update rule (UDB only) or the on-delete rule
			// changes, unless plTableCheckBody is on. A check constraint is recreated when its
			// normalized text differs under the mapper's rules or its key column count differs.
			// The ref column count is compared for every type, with null treated as zero.
			if ((ItemType == SQLObject.SQO_FOREIGNKEY && !RootManager.PLSettings.GetBoolean(PlOptionIdx.plTableCheckBody) && ((this is CNS2Constraint_UDB && ((CNS2Constraint_UDB)this).OnUpdate != ((CNS2Constraint_UDB)oTarget).OnUpdate) || OnDelete != oTarget.OnDelete)) || (
			    ItemType == SQLObject.SQO_TABCHECK && (!oTarget.ParentDatabase.Mapper.AreTextsEqual(CNSTextHelper.Norm(oTarget.m_sCheckText), CNSTextHelper.Norm(m_sCheckText), RootManager.PLSettings.GetBoolean(PlOptionIdx.plCheckColumnBody), RootManager.PLSettings.GetBoolean(PlOptionIdx.plCheckColumnName), RootManager.DBType) | KeyColumns.Count != oTarget.KeyColumns.Count)) || (RefColumns != null ? RefColumns.Count : 0) != (oTarget.RefColumns != null ? oTarget.RefColumns.Count : 0))
			{
				return true;
			}
			if (ItemType != SQLObject.SQO_FOREIGNKEY || !RootManager.PLSettings.GetBoolean(PlOptionIdx.plTableCheckBody))
			{
				// Positional comparison that relies on the count checks above. Primary and unique
				// keys reach this loop without a count check of their own, so this path assumes
				// IsEquals has already matched their counts.
				for (int x = 0; x < KeyColumns.Count; ++x)
				{
				    if (KeyColumns[x] != oTarget.KeyColumns[x])
				    {
				        return true;
				    }
				}
				if (RefColumns != null && oTarget.RefColumns != null)
				{
				    for (int x = 0; x < RefColumns.Count; ++x)
				    {
				        if (RefColumns[x] != oTarget.RefColumns[x])
				        {
				            return true;
				        }
				    }
				}
				if (!object.Equals(RefTable, oTarget.RefTable))
				{
				    return true;
				}
			}			
			// Need to recreate for PeriodOverlapsNotAllowed property change for Constraints defined on Temporal Tables for V10.
			if (PeriodOverlapsNotAllowed != oTarget.PeriodOverlapsNotAllowed 
				&& Connection.ServerVersion.Major >= 10 && oTarget.Connection.ServerVersion.Major >= 10)
				return true;
			return NeedRecreateByRef(oTarget);
		}
		
		public override bool NeedRecreateByRef(ICNSNode newState)
        {
			if (base.NeedRecreateByRef(newState))
				return true;
			return NeedRecreateByRef((CNS2Constraint)newState);

		}

		private bool NeedRecreateByRef(CNS2Constraint oTarget)
		{
			bool bNeedRecreateByRef = false;
			// The system checks to see if the Primary Key is also the enforcing unique index
			// If the enforcing index of the parent table needs to be recreated, then recreate is needed
			if (ItemType == SQLObject.SQO_PRIMARYKEY)
			{	
				// Only a primary key can depend on the table's enforcing index. If that index
				// itself needs recreating, the key has to be dropped and recreated along with it.
				var oRefTable = References.FirstOrDefault(r => r.ItemType == SQLObject.SQO_TABLE);
				if (oRefTable != null)
				{
					var tab = (CNS2Table)oRefTable;
					if (tab != null)
					{
						IEnumerable<ICNSNode> indexes;
						indexes = tab.ReferencedBy.Where(r => r.ItemType == SQLObject.SQO_INDEX && ((CNS2Index)r).Enforcing);
						// index should be able to find in RefBy relation
						CNS2Index enforcingIndex = null;
						if (indexes != null && indexes.Count() > 0)
						{
							foreach (CNS2Index index in indexes)
							{
								bool bUnMatchedColumn = false;
								// key must have the same columns as the index, order doesn't matter 
								foreach (CNS2Index.IndexedColumn col in index.IndexedColumns)
								{
								    // An index qualifies when each of its columns is among the key
								    // columns. The order does not matter, and the first such index
								    // is used.
								    if (!KeyColumns.Contains(col.Name))
								    {
								        bUnMatchedColumn = true;
								        break;
								    }
								}
								if (bUnMatchedColumn == false)
								{
									enforcingIndex = index;
									break;
								}
							}
						}
						if (enforcingIndex != null)
						{
							// verify if the index need recreate
							ICNSPair pair = ((CNS2PairDatabase)enforcingIndex.RootManager.GetRootPair()).FindPair(enforcingIndex.FullID);
							var srcCNSNode = pair.GetSource(enforcingIndex.RootManager.Direction);
							var tgtCNSNode = pair.GetTarget(enforcingIndex.RootManager.Direction);
							// The index's own pair decides the outcome, and the pair's source and
							// target depend on the comparison direction. If either side is
							// missing, no recreate is forced.
							if (srcCNSNode != null && tgtCNSNode != null && srcCNSNode.NeedRecreateTo(tgtCNSNode))
							{
								bNeedRecreateByRef = true;
							}
						}								
					}
				}
			}
			if (ReferencedColumnRenamed())
				bNeedRecreateByRef = true;
			return bNeedRecreateByRef;
		}

		private bool ReferencedColumnRenamed()
		{
			if (References == null)
				return false;
			var tableRefs =
				from r in References where r.ItemType == SQLObject.SQO_TABLE select r;
			foreach (ICNSNode oNode in tableRefs)
			{
				var renamedCols = ((CNS2NodeWithColumns)oNode).GetRenamedColumns();
				if (renamedCols.Count > 0)
				{
					foreach (string kc in this.KeyColumns)
					{
						// Matching is against the column's new name, because the key columns hold
						// names as they are after the rename.
						var renamed = renamedCols.FirstOrDefault(rc => rc.targetColName == kc);
						if (renamed != null)
							return true;
					}
				}
			}
			return false;
		}

		#region ICNSNode Members
		/// <summary>
		/// Returns the list of the parent nodes (on component level) 
		/// </summary>
		public override IEnumerable<ICNSNode> References
		{
			get
			{
				// The parent table is added to the base references, which is what lets the rename
				// and enforcing-index checks find the table.
				return base.References.Concat(new ICNSNode[]{ParentDatabase.FindNode(this.RealFullID.Parent)});
			}
		}
		#endregion	
	#region Public properties
		/// <summary>
		/// Reference type of the constraint
		/// </summary>
		[PropertyCompare]
		public SchemaReferenceType ReferenceType
        {
            get
            {
				// A foreign key counts as a cross-schema reference only when the referenced
				// table's owner is known and differs from the owner of this constraint's table.
				if (RefTable != null && m_Table != null && RefTable.Owner != null && RefTable.Owner != m_Table.Owner)
					return SchemaReferenceType.CnsRefTypeByReference;
				else
					return SchemaReferenceType.CnsNone;
            }
        }  
		
		/// <summary>
		/// Table 
		/// </summary>
		[PropertyCompare()]
		public NodeId Table
		{
			get
			{
				return this.GetMapped(this.RealFullID.Parent);
			}
		}

		public NodeId GetTabId()
		{
			return m_Table;
		}
		
		/// <summary>
		/// Referenced Table 
		/// </summary>
		[PropertyCompare()]
		public NodeId RefTable
		{
			get
			{
				return this.GetMapped(m_RefTable);
			}
			set
			{
				this.m_RefTable = value;
			}
		}

		[PropertyCompare()]
		public NodeId RealRefTable
		{
			get
			{
				return this.m_RefTable;
			}			
		}
		
		/// <summary>
		/// CheckText 
		/// </summary>
		
		[PropertyCompare()]
		public string CheckText
		{
			get
			{
				return m_sCheckText;
			}
			set
			{
				m_sCheckText = value;
			}
		}
			

		/// <summary>
		/// Enforced 
		/// </summary>
		[PropertyCompare()]
		public bool Enforced
		{
			get
			{
				return m_bEnforced;
			}
			set
			{
				m_bEnforced = value;
			}
		}

		/// <summary>
		/// Trust constraint 
		/// </summary>
		[PropertyCompare()]
		public bool Trusted
		{
			get
			{
				return m_Trusted;
			}
			set
			{
				m_Trusted = value;
			}
		}

		/// <summary>
		/// Optimized - For arrangement only 
		/// </summary>
		[PropertyCompare()]
		public bool Optimized
		{
			get
			{
				return m_bOptimized;
			}
			set
			{
				m_bOptimized = value;
			}
		}
		
		/// <summary>
		/// PeriodOverlapsNotAllowed - not allowed overlaps between transaction time and business time.
		/// </summary>
		[DataMember]
		[PropertyCompare()]
		public bool PeriodOverlapsNotAllowed { get; set; }
		/// <summary>
		/// On Delete 
		/// </summary>
		[PropertyCompare()]
		public DB2FKeyAction OnDelete
		{
			get
			{
				return m_OnDelete;
			}
			set
			{
                m_OnDelete = value;
			}
		}
		
		/// <summary>
		/// Key Columns 
		/// </summary>

		[PropertyCompare()]
		public List<string> KeyColumns
		{
			get
			{
				// The list is created lazily, and only for key and check constraint types. For any
				// other type it stays null.
				if (m_lKeyColumns == null)
				{
					switch (ItemType)
					{
                        case SQLObject.SQO_PRIMARYKEY:
                        case SQLObject.SQO_UNIQUEKEY:
                        case SQLObject.SQO_FOREIGNKEY:
                        case SQLObject.SQO_TABCHECK:
                            m_lKeyColumns = new List<string>();
                            break;
					}
				}
                return m_lKeyColumns;
			}
			 
		}

		/// <summary>
		///  Ref Columns 
		/// </summary>
		public List<string> RefColumns
		{
			get
			{
				// The list is null for every type except a foreign key.
				if (m_lRefColumns == null && ItemType == SQLObject.SQO_FOREIGNKEY)
				{
					m_lRefColumns = new List<string>();
				}
				return m_lRefColumns;
			}
			
		}


		/// <summary>
		/// Index(for unique and primary key)
		/// </summary>
		[PropertyCompare()]
		public CNS2FullName Index
		{
			get
			{
				return m_Index;
			}
			set
			{
				// Assigning null does not remove the index name object; it clears the existing one
				// in place, so the property is not left null after a null assignment.
				if (value == null)
				{
					if (m_Index != null)
						m_Index.SetNull();
				}
				else
				{
					m_Index = value;
				}
			}
		}

		internal NodeId GetIndexID()
		{
			return this.ConvertToFullID(m_Index, SQLObject.SQO_INDEX);
		}

		[PropertyCompare()]
		public bool IsSystemCheckType
		{
			get;
			set;
		}

		#endregion
	#region ICNSNode implementation
		public override SQLObject ItemType
		{
            [System.Diagnostics.DebuggerStepThrough()]            
			get
			{
			    return this.RealFullID.Type;
			}
		}

		public override DBInd DBType
		{
			get
			{
				return DBInd.CNSDB2UDB;
			}
		}

		public override NodeId FullID
		{
			get
			{
				//handle parent is null case 
				//if parent is null, we do not know the parent in the new stuff, just use the name only as we used to.
				//also if we are editing the object (and it is not yet anchored to parent), then we return the base class FullID.
				//we do not change the identity of an edited object.
				if (this.Parent == null || RootManager.PLSettings.GetBoolean(PlOptionIdx.plDoOtherProcessing) || !(IsSystemConstraintName(this.RealFullID.Name) || RootManager.PLSettings.GetBoolean(PlOptionIdx.plCompareSystemConstraintNames)))
				{
					return base.FullID;
				}
				// A check constraint is identified by its check text under the parent, so two
				// generated checks with the same text pair up even though their names differ.
				if (ItemType == SQLObject.SQO_TABCHECK)
				{
					return this.GetMapped(this.RealFullID.Parent + NodeId.Create(CheckText, SQLObject.SQO_TABCHECK));
				}
				else if (ItemType == SQLObject.SQO_PRIMARYKEY)
				{
					// A table has at most one primary key, so the parent's name is enough to
					// identify it.
					return this.GetMapped(this.RealFullID.Parent + NodeId.Create(this.RealFullID.Parent.Name, SQLObject.SQO_PRIMARYKEY));
				}
				else if (KeyColumns == null || KeyColumns.Count == 0)
				{
					return base.FullID;
				}
				else
				{
					// The derived id is cached on first use and never reset. If KeyColumns or
					// RefTable change later, FullID will still carry the old value.
					if (_id == null)
					{
						string sKeyCols = string.Join(",", KeyColumns.ToArray());
						if (RealFullID.Type == SQLObject.SQO_FOREIGNKEY)
						{
							// A foreign key also includes the referenced table, so keys over the
							// same columns that point at different tables stay distinct. For
							// example, columns A,B referencing S.T give "S.T(A,B)".
							sKeyCols = RefTable.ToString() + "(" + sKeyCols + ")";
						}
						_id = NodeId.Create(sKeyCols, this.RealFullID.Type);
					}
					NodeId parent = this.RealFullID.Parent;
					return this.GetMapped((parent + _id));
				}
			}
		}

		#region ICNSComparable Members

		/// <summary>
		/// Determines whether the constraints are equal 
		/// </summary>
		/// <param name="oTarget"></param>
		/// <returns></returns>
		public virtual bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
		{
			CNS2Constraint oTargetConstraint = oTarget as CNS2Constraint;
			if (oTargetConstraint == null)
				throw new ArgumentException("Wrong type.", "oTarget");
			if (ItemType != oTargetConstraint.ItemType)
				return false;
			switch (ItemType)
			{
                case SQLObject.SQO_TABCHECK:
					if (Enforced != oTargetConstraint.Enforced || Optimized != oTargetConstraint.Optimized)
						return false;
					if (oTargetConstraint.FuncPath != FuncPath 
						&& RootManager.PLSettings.GetBoolean(PlOptionIdx.plDBNiceCodeSyntax))
						return false;
				break;
                case SQLObject.SQO_UNIQUEKEY:
                case SQLObject.SQO_PRIMARYKEY:
                    if (KeyColumns.Count != oTargetConstraint.KeyColumns.Count)
						return false;
					for (int i = 0; i < KeyColumns.Count; i++)
					{
						if (KeyColumns[i] != oTargetConstraint.KeyColumns[i])
							return false;
					}
					if (Enforced != oTargetConstraint.Enforced)
						return false;
				break;
				case SQLObject.SQO_FOREIGNKEY:
					// With plTableCheckBody on, foreign keys always compare as equal and the name
					// rules below are skipped.
					if (RootManager.PLSettings.GetBoolean(PlOptionIdx.plTableCheckBody))
					{
						return true;
					}
					else
					{
                        _ = AssertConfig.SwitchOn;
						
						if (!RefTable.Equals(oTargetConstraint.RefTable)
							 ||
							 OnDelete != oTargetConstraint.OnDelete
							 ||
							 Enforced != oTargetConstraint.Enforced)
							return false;
						
						if (KeyColumns.Count != oTargetConstraint.KeyColumns.Count)
							return false;
						
						for (int i = 0; i < KeyColumns.Count; i++)
						{
							if (KeyColumns[i] != oTargetConstraint.KeyColumns[i])
								return false;
						}
						
						// Both sides are foreign keys at this point, so RefColumns is not null on
						// either side.
						if (RefColumns.Count != oTargetConstraint.RefColumns.Count)
							return false;
						
						for (int i = 0; i < RefColumns.Count; i++)
						{
							if (RefColumns[i] != oTargetConstraint.RefColumns[i])
								return false;
						}
					}
				break;
                default:
					return false;
			}

			// If exactly one side has a system-generated name, the names are not compared at all
			// and the constraints count as equal. A generated name is assigned by the server, so
			// it can differ from a user-chosen name without the constraint itself differing.
			if (IsSystemConstraintName(this.ConstraintName) ^ IsSystemConstraintName(oTargetConstraint.ConstraintName))
				return true;
			else if (IsSystemConstraintName(this.ConstraintName) == false
					 && this.ConstraintName != oTargetConstraint.ConstraintName
					 && RootManager.PLSettings.GetBoolean(PlOptionIdx.plCompareSystemConstraintNames) == false)
			{
				return false;
			}
			return true;
		}


		#endregion
		
		/// <summary>
		/// Copy To
		/// </summary>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);
			CNS2Constraint oCNS2NodeTarget = iNodeTarget as CNS2Constraint;

			if (oCNS2NodeTarget == null)
				return;

			// Copy the Members 
			// Force copies.  Some properties have no public setters but are used by comparer
			oCNS2NodeTarget.m_ReferenceType = this.m_ReferenceType;
			oCNS2NodeTarget.m_Table = this.m_Table;
			
			oCNS2NodeTarget.m_sCheckText = this.m_sCheckText;
			oCNS2NodeTarget.m_bEnforced = this.m_bEnforced;
			oCNS2NodeTarget.m_bOptimized = this.m_bOptimized;
			
			oCNS2NodeTarget.m_OnDelete = this.m_OnDelete;

			oCNS2NodeTarget.Qualifier = this.Qualifier;
			oCNS2NodeTarget.FuncPath = this.FuncPath;


			// Both branches assign the same value. Key and ref column lists are copied, so the
			// target can change its own lists without affecting this node.
			if (this.m_RefTable == null)
			{
				oCNS2NodeTarget.m_RefTable = null;
			}
			else
			{
				oCNS2NodeTarget.m_RefTable = this.m_RefTable;
			}


			// Copy the List of Key Columns 
			if (this.m_lKeyColumns == null)
			{
				oCNS2NodeTarget.m_lKeyColumns = null;
			}
			else
			{
				oCNS2NodeTarget.m_lKeyColumns = new List<string>(this.m_lKeyColumns);
			}

			if (this.m_lRefColumns == null)
			{
				oCNS2NodeTarget.m_lRefColumns = null;
			}
			else
			{
				oCNS2NodeTarget.m_lRefColumns = new List<string>(this.m_lRefColumns);
			}

			oCNS2NodeTarget.m_Trusted = this.m_Trusted;
			// The index name is cloned rather than shared, because its setter can clear it in
			// place.
			oCNS2NodeTarget.m_Index = this.m_Index.Clone();
            oCNS2NodeTarget.PeriodOverlapsNotAllowed = PeriodOverlapsNotAllowed;
		}

		#endregion


	#region Helper procedures 

		public static bool IsSystemConstraintName(string sName)
		{
			if (sName == null)
			{
				throw new ArgumentNullException("sName");
			}
			// A system-generated name is exactly 18 characters: "SQL" followed by 15 digits. The
			// length check comes first so the regex only has to confirm that shape; because Match
			// is unanchored, the fixed length is what stops a longer name that merely contains
			// such a run from matching.
			if (sName.Length != 18)
			{
				return false;
			}
			else
			{
				return Regex.Match(sName, "SQL[0-9]{15}", RegexOptions.Compiled).Success;
			}
		}

		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);
            _ = AssertConfig.SwitchOn;
			if (ItemType == SQLObject.SQO_FOREIGNKEY)
			{
				if (m_RefTable == null || string.IsNullOrEmpty(m_RefTable.Name))
				{
					lMessages.Add(PLHelper.GetResString("Msg_FkeyRefTableNameEmpty", NameQuoted));
				}
			}

			if (m_Index != null)
			{
				m_Index.CheckSchema(this);
			}            
		}

		internal bool EnforcedByIndex(CNS2Index oIndex)
		{
			if (ItemType != SQLObject.SQO_PRIMARYKEY && ItemType != SQLObject.SQO_UNIQUEKEY)
				return false;
			if (Index.Name != oIndex.Name)
				return false;
			if (oIndex is CNS2Index_ZOS)
			{
				if (oIndex.Type == CNS2Index.TypeInd.UNIQUE)
				{
					if (((CNS2Index_ZOS)oIndex).UniqueRule == CNS2Index_ZOS.UniqueRuleInd.PrimaryIndex
						|| ((CNS2Index_ZOS)oIndex).UniqueRule == CNS2Index_ZOS.UniqueRuleInd.UniqueConstraintIndex)
					{
						return true;
					}
				}
				return false;
			}
			
			if (oIndex is CNS2Index_UDB)
			{
				if (oIndex.Enforcing)
					return true;
				return false;
			}

			return false;
		}

		internal string ConstraintName
		{
			get
			{
				return this.RealFullID.Name;
			}
			set
			{
				this.SetFullID(this.RealFullID.GetRenamed(value));
			}
		}

        public override string DefaultScriptFullName(string sSchemaName)
        {
			if (Table != null)
			{
				return Quote(Table.Owner) + "." + Quote(ConstraintName);
			}
			else
			{
				return ((CNS2Node)Parent).DefaultScriptFullName(sSchemaName) + "." + Quote(ConstraintName);
			}
        }

		#endregion

		/// <summary>
		/// Qualifier
		/// </summary>
		[DataMember()]
		private string _qualifier;
		public string Qualifier
		{
			get
			{
				if (_qualifier != null)
					return GetMapped(_qualifier, SQLObject.SQO_SCHEMA);
				else
					return null;
			}
			set
			{
				_qualifier = value;
			}
		}
		/// <summary>
		/// cotains all UDF function path values to compare based on new PLOption
		/// </summary>
		[DataMember()]
		public string FuncPath { get; set; }

		//
		// We need parse a constraint expression and return the list of included col names
		//
		internal List<string> GetExpressionIdentifiers()
	    {
			List<string> arrlist = new List<string>();
			
			// The check condition is wrapped in a dummy SELECT so the parser accepts it as a full
			// statement. Identifiers are then read from the parse XML, and the DUMMY table name is
			// dropped.
			string expr = string.Format("SELECT 1 FROM DUMMY WHERE {0}", CheckText);

			using(var shell = new Quest.QP5.Shell( Quest.QP5.Language.LANG_USER_EXPRESSION ))
			{
				shell.SetParseInfoVersion( Quest.QP5.ParseInfoVersion.Version_3_2 );
				using( var chunk = shell.Chunks( expr ).Cast<Quest.QP5.Chunk>().Last() )
				{
					// SELECT 1 FROM DUMMY WHERE (col1+col2) < 5			
					var pie = chunk.Pieces.FirstOrDefault();
					if(pie != null) 
					{
						
						XmlDocument dom = pie.ParseInfo(Quest.QP5.ParseInfoFlag.DATE_TIME | Quest.QP5.ParseInfoFlag.DELETED_TEXT | Quest.QP5.ParseInfoFlag.SEMANTIC_INFO);

						XmlNodeList nodelist = dom.SelectNodes("//TOKEN");
						foreach (XmlElement token in nodelist) 
						{
							if (token.GetAttribute("cat").ToLower() == "identifier")
							{
								string id = token.GetAttribute("value");
								if (id != "DUMMY")
								{
									arrlist.Add(id);
								}
							}	
							
						}
						
					}

				}
			}
            return arrlist;
		}

		/// <summary>
		/// Determines whether a certain type of CNS2Node can be omitted in the create script.
		/// Typical candidate to return true is system-defined check constraints or indexes.
		/// </summary>
		/// <returns>True if the similar node's create script can be omitted.</returns>
		public override bool CanOmitCreate(CNSScriptMachine pScriptMachine = null, ICNSPair pCNSPair = null)
		{
			//see if we are a new version of a check constraint on new version of table and referenced column was renamed
			var parent = this.Parent as CNS2NodeWithColumns;
			// pScriptMachine is dereferenced without a null check even though it defaults to null.
			CNS2PairConstraint paircon = pScriptMachine.PairByFullId(this.FullID) as CNS2PairConstraint;
			if (parent != null && paircon != null && paircon.WillDropped)
			{
				// If the parent exposes no columns, a missing column cannot be told apart from an
				// unloaded list, so the create is kept.
				if (((ICollection<ICNSNode>)parent.Columns).Count == 0)//don't have facility to compute here
				{
					//We were unable to get a list of columns to check and drop for system constraints, so don't omit
					return false;
				}
				//Build up a list of column names to test
				List<string> colnames;
				if (this.ItemType == SQLObject.SQO_TABCHECK)
				{
					colnames = GetExpressionIdentifiers();
				}
				else
				{
					//KeyColumns contains all columns for keyconstraints
					colnames = this.KeyColumns;
				}
                List<string> arrFormattedConstrNames = new List<string>();
                foreach (string sConstrName in colnames)
                {
                    arrFormattedConstrNames.Add(CNS2Loader.UnQuote(sConstrName));
                }
                colnames = arrFormattedConstrNames;
                var renamedCols = parent.GetRenamedColumns();
				// Handle the case in which the constraint based on a renamed column
				foreach (string colNameIter in colnames)
				{
					bool colExistsBeforeRename = false;
					// This inner loop tests whether the current column exists on the parent.
					foreach (string colName in colnames)
					{
						if (parent.Columns.FirstOrDefault(col => ((INamedObject)col).Name == colNameIter) != null)
						{
							colExistsBeforeRename = true;
							break;
						}
					}
					bool wasRenamedCol = renamedCols.Exists(rc => rc.targetColName == colNameIter);
					// The create is omitted when a referenced column neither exists on the parent
					// nor appears as a rename target.
					if (!(colExistsBeforeRename || wasRenamedCol))
						return true;
				}
			}
			// Key constraints are never omitted here.
			if (ItemType == SQLObject.SQO_UNIQUEKEY || ItemType == SQLObject.SQO_PRIMARYKEY)
			{
				return false;//don't want to assume we can omit these; we have robust enough way to compare them that we will generate valid create DDL
			}
			else if (!this.IsSystemCheckType)
			{
				return false;
			}
			else
			{
				//if our table willbecreated or willbealtered then
				NodeId parentId = this.FullID.Parent;
				ICNSPair pair = pScriptMachine.PairByFullId(parentId);
				if (pair != null)
				{
					// A system-generated check is created implicitly when its table is created or
					// altered, so its own script can be left out.
					if (pair.WillCreated || pair.WillAltered)
						return true;
				}
			}		
			return base.CanOmitCreate(pScriptMachine, pCNSPair);
		}

		/// <summary>
		/// This will return identifiers that reference columns.  It is a subset of what GetExpressionIdentifiers will return.
		/// </summary>
		/// <returns></returns>
		internal List<string> GetCheckConstrExpressionIdentifiers()
		{
			List<string> arrlist = new List<string>();

			string expr = string.Format("SELECT 1 FROM DUMMY WHERE {0}", CheckText);

			using (var shell = new Quest.QP5.Shell(Quest.QP5.Language.LANG_USER_INFOCENTER_IR_EXPRESSION))
			{
				shell.SetParseInfoVersion(Quest.QP5.ParseInfoVersion.Version_3_2);
				using (var chunk = shell.Chunks(expr).Cast<Quest.QP5.Chunk>().Last())
				{
					// SELECT 1 FROM DUMMY WHERE (col1+col2) < 5			
					var pie = chunk.Pieces.FirstOrDefault();
					if (pie != null)
					{

						XmlDocument dom = pie.ParseInfo(Quest.QP5.ParseInfoFlag.DATE_TIME | Quest.QP5.ParseInfoFlag.DELETED_TEXT | Quest.QP5.ParseInfoFlag.SEMANTIC_INFO);

						XmlNodeList nodelist = dom.SelectNodes("//TOKEN");
						foreach (XmlElement token in nodelist)
						{
							if (token.GetAttribute("cat").ToLower() == "identifier")
							{
								string id = token.GetAttribute("value");
								if (id != "DUMMY")
								{
									arrlist.Add(id);
								}
							}

						}

					}

				}
			}
			return arrlist;

		}
		public override DifferenceTree GetDifferences(ICNSNode pTarget)
		{
			CNS2Constraint pTargetConstraint = pTarget as CNS2Constraint;
			if (pTargetConstraint == null)
				return null;
			DifferenceTree baseTreeDifferences = base.GetDifferences(pTarget);
			// Key columns are compared as an unordered collection here, unlike the positional
			// comparison in IsEquals.
			DifferenceTree subTreeDifferences = SingleTree.ModelDifferencesBaseClasses.CollectionComparer.CreateTreeForUnOrderedCollections(KeyColumns, pTargetConstraint.KeyColumns, "Key Columns");
			if (subTreeDifferences.HasChanges)
				baseTreeDifferences.MergeTrees(subTreeDifferences);
			if (baseTreeDifferences.HasChanges)
				return baseTreeDifferences;
			return null;
		}
    }
}
