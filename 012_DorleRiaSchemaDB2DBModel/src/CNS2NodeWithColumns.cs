/*
 * Gives DB2 model objects that own columns a column collection and a rename table, plus the logic
 * that compares two states of such an object. Columns live in CollectionPack under the subclass's
 * ColumnType, which OnCreated registers, so Columns can be used only after OnCreated has run.
 * RenameColumn records renames in a dictionary keyed by each column's first name, and comparisons
 * read that table from the target state. The alter, recreate, load-references, modification-list
 * and difference-tree comparisons all go through CollectRenamedColumnPairs. That method matches
 * target columns to source columns by name after mapping source names through the target's rename
 * table, and a null side marks a column present in only one state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.DB2.DBModel.Properties;
using DorleRia.General.Sys;
using Quest.Toad.Util;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	[KnownType(typeof(NodeCollection))]
	public abstract class CNS2NodeWithColumns : CNS2NodeSubSchema, ICNSNodeWithColumns, IModelDifferences
	{
		/// <summary>
		/// Backing list for Columns, created and registered in CollectionPack by OnCreated, and the
		/// collection that AddColumn, DropColumn and CheckProperties work on directly.
		/// </summary>
		[DataMember]
		private NodeCollection m_itreecollColumns;

		/// <summary>
		/// Maps a column's name before its first rename to its current name; stays null until
		/// RenameColumn first runs or CopyTo copies a table in.
		/// </summary>
		[DataMember]
		private IDictionary<string, string> m_dictRenamedColumns;

		#region Abstract members

		/// <summary>
		/// Key of the column collection in CollectionPack, node type given to CreateColumn, and the
		/// only FullID type that AddColumn accepts.
		/// </summary>
		protected abstract SQLObject ColumnType { get; }

		#endregion

		#region ICNSNode Members

		/// <summary>
		/// Compares this node with another to determine if this node must be altered to the other. This function is invoked only when you know 
		/// that doing so is possible without removing the node itself. Thus extended method of CNS2Node is invoked by definition only for
		/// nodes of same type and name.
		/// </summary>
		/// <param name="newState"></param>
		/// <returns></returns>
		public override bool NeedAlterTo(ICNSNode newState)
		{
			// Node-level differences decide first; columns are compared only when the base finds
			// none.
			if (base.NeedAlterTo(newState))
			{
				return true;
			}

			// The cast assumes the caller passes a node of the same type, as the summary requires.
			return NeedAlterTo((CNS2NodeWithColumns)newState);
		}

		/// <summary>
		/// Compares to determine if need recreate to target object
		/// </summary>
		/// <param name="newState">Object to compare</param>
		/// <returns>True if need recreate to target object</returns>
		public override bool NeedRecreateTo(ICNSNode newState)
		{
            if (base.NeedRecreateTo(newState))
			{
				return true;
			}

			// The cast relies on newState having the same type as this node.
			return NeedRecreateTo((CNS2NodeWithColumns)newState);
		}

		#endregion

		/// <summary>
		/// Reports an alter if any one of three checks fires, in this order: positional renames,
		/// explicit renames in the target's table, then per-column changes on name-matched pairs.
		/// </summary>
		private bool NeedAlterTo(CNS2NodeWithColumns oTarget)
		{
			//If there are some modifications in columns collection
			ICollection<ICNSNode> sourceColumns = Columns;
			ICollection<ICNSNode> tergetColumns = oTarget.Columns;
			// A same-position name change with an identical datatype counts as a rename, and that
			// alone needs an alter.
			bool reorderDetected = DetectRenamedColumns(this, oTarget);
			if (reorderDetected)
			{
				return true;
			}

			// if we renamed any columns or not
			IDictionary<string, string> pRenameCols = oTarget.RenamedColumns;
			// Entries that map a name to itself are ignored, so only real renames force the alter.
			if (pRenameCols != null && pRenameCols.Any(p => p.Key != p.Value))
			{
				return true;
			}

			IEnumerable<CNSNodePair> renamedPairs = CollectRenamedColumnPairs(oTarget);
			foreach (var pair in renamedPairs)
			{								
				ICNSNode sourceNode = pair.OriginalState;
				ICNSNode targetNode = pair.NewState;

				/*
				 * If the column is deleted, or the column has been modified in some way that need alter. Note that alter or recreate 
				 * is in effect determined by the caller.
				 */
				if (targetNode == null || sourceNode == null)
				{
					// A column in only one state (added or dropped) needs at least an alter; the
					// caller decides whether that becomes a recreate.
					return true;
				}
				if (sourceNode.NeedAlterTo(targetNode))
				{
					return true;
				}

			}

			// No modifications determined for any of the columns

			return false;
		}

		//INTEG - 2378:"Compare does not detect renamed columns"
		private bool DetectRenamedColumns(CNS2NodeWithColumns pSource, CNS2NodeWithColumns pTarget)
		{
			// Only equal-length column lists are compared position by position; any added or
			// dropped column makes this return false.
			if(pSource.Columns.Count != pTarget.Columns.Count)
            {
				return false;
            }

			// The IgnoreRenamedColumns setting turns positional rename detection off entirely.
			if (RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreRenamedColumns))
			{
				return false;
			}

			for (int i = 0; i < pSource.Columns.Count; i++)
			{
				// Positions holding anything other than CNS2Column on both sides are skipped.
				if (pSource.Columns[i] is CNS2Column sourceColumn && 
					pTarget.Columns[i] is CNS2Column targetColumn)
				{
					// Example: source (A INTEGER, B VARCHAR(10)), target (A INTEGER, C
					// VARCHAR(10)): at index 1 the names differ but type, precision and scale
					// match, so this returns true.
					if(sourceColumn.Name!= targetColumn.Name &&
						sourceColumn.Datatype.TypeInd == targetColumn.Datatype.TypeInd &&
						sourceColumn.Datatype.Precision== targetColumn.Datatype.Precision &&
						sourceColumn.Datatype.Scale == targetColumn.Datatype.Scale)
					{
						return true;
					}					
				}
			}

			return false;
		}

        private bool NeedRecreateTo(CNS2NodeWithColumns oTarget)
		{
			// Structured types take the alter path's answer for recreate as well.
			if (this is CNS2StructuredType_UDB)
			{	// for structured types Needalter does all the required processing - Needrecreate is never invoked
				return NeedAlterTo(oTarget);
			}

			//If there are some modifications in columns collection
			ICollection<ICNSNode> currentColumns = Columns;
			ICollection<ICNSNode> destColumns = oTarget.Columns;
			IDictionary<string, string> pRenameCols = oTarget.RenamedColumns;

			// Things will get very interesting if user renamed a column in a view, so we need to process
			// view differenlty from the other cases.
			if (this is CNS2View && pRenameCols != null)
			{
				// For a view, any real rename in the target's table forces a recreate.
				if (pRenameCols.Any(p => p.Key != p.Value))
				{
					return true;
				}
			}

			IEnumerable<CNSNodePair> renamedPairs = CollectRenamedColumnPairs(oTarget);
			
			// Counts the distinct source names, after renaming, that also appear in the target;
			// Intersect removes duplicates. Example: source A,B and target A,B,C give 2.
			var CommonNamesCount = currentColumns
				.Select(n => RenamedOrDefault(((INamedObject)n).Name, oTarget))
				.Intersect((destColumns).Select(n => ((INamedObject)n).Name)).Count();

			bool reorderDetected = DetectRenamedColumns(this, oTarget);

			foreach (var pair in renamedPairs)
			{
				ICNSNode sourceNode = pair.OriginalState;
				ICNSNode targetNode = pair.NewState;

				/*
				 * If the column is deleted, or the column has been modified in some way that need recreate. Some specific cases are
				 * handled specially if the column is missing in target.
				 */
				if (targetNode == null || sourceNode == null)
				{
					// These objects cannot gain or lose a single column in place, so any added or
					// dropped column forces a recreate.
					if (this is CNS2View || (this is CNS2Table && (((CNS2Table)this).Type == CNS2Table.TypeInd.GlobalTemporary || ((CNS2Table)this).Type == CNS2Table.TypeInd.Query)))
					{	// sequential columns not available in view, global temporary or query tables
						return true;
					}
					if (this is CNS2Routine)
					{
						return true;
					}
					// sourceNode not null here means the column was dropped from the target.
					if (sourceNode != null)
					{
						if (DBType == DBInd.LUW)
						{
							// On LUW a dropped column is handled without a recreate.
							continue;
						}
						// Special deal for DB2 ZOS 11 and above
						if (DBType == DBInd.ZOS && 
							RootManager.ServerForExecute.Connection.ServerVersion.Major >= 11 &&
							this is CNS2Table_ZOS)
						{
							var oTable = this as CNS2Table_ZOS;
									
							// On z/OS version 11 or later, a table in a universal tablespace can
							// also drop a column without a recreate.
							if (oTable.TablespaceUniversal)
							{
								continue;
							}
						}
					}

					// Because && binds tighter than ||, a detected positional rename skips any
					// column in this branch. Otherwise only an added column placed after the
					// common columns avoids a recreate: with CommonNamesCount 2, a Position of 2
					// or more passes.
					if (targetNode != null && targetNode is CNS2Column && (targetNode as CNS2Column).Position > CommonNamesCount - 1 || reorderDetected)
					{
						continue;
					}

					return true;
				}
				
				// Columns present on both sides defer to the column's own recreate check.
				if (sourceNode.NeedRecreateTo(targetNode))
				{
					return true;
				}
				
			}

			return false;
		}
		
		/// <summary>
		/// Reduces the lists from the other overload to flags that say whether each list is
		/// non-empty.
		/// </summary>
		protected void GetColumnsModifications(CNS2NodeWithColumns oTarget, out bool pAddedColumns, out bool pDroppedColumns, out bool pAlteredColumns, out bool pReorderDetected)
		{
			ICollection<ICNSNode> addedColumns = null;
			ICollection<ICNSNode> droppedColumns = null;
			ICollection<ICNSNode> alteredColumns = null;
			

			GetColumnsModifications(oTarget, out addedColumns, out droppedColumns, out alteredColumns, out pReorderDetected);

			pAddedColumns = addedColumns != null && addedColumns.Count > 0;
			pDroppedColumns = droppedColumns != null && droppedColumns.Count > 0;
			pAlteredColumns = alteredColumns != null && alteredColumns.Count > 0;
		}

		protected void GetColumnsModifications(CNS2NodeWithColumns oTarget, out ICollection<ICNSNode> addedColumns, out ICollection<ICNSNode> droppedColumns, out ICollection<ICNSNode> alteredColumns, out bool reorderDetected)
		{
			// The lists are always created, so callers never get null back, even when there are no
			// columns.
			addedColumns = new List<ICNSNode>();
			droppedColumns = new List<ICNSNode>();
			alteredColumns = new List<ICNSNode>();
			reorderDetected = false;

			IEnumerable<CNSNodePair> renamedPairs = CollectRenamedColumnPairs(oTarget);			
			foreach (var pair in renamedPairs)
			{
				ICNSNode sourceNode = pair.OriginalState;
				ICNSNode targetNode = pair.NewState;

				if (targetNode == null || sourceNode == null)
				{
					if (sourceNode != null)
					{
						// A column only in the source counts as dropped; a column only in the
						// target counts as added.
						droppedColumns.Add(sourceNode);
					}
					else
					{				
						addedColumns.Add(targetNode);
					}
				}
				else
				{
					// Any matched pair whose Position differs marks a reorder, even when neither
					// column needs an alter.
					if(((CNS2Column)sourceNode).Position != ((CNS2Column)targetNode).Position)
					{
						reorderDetected = true;
					}
					if (sourceNode.NeedRecreateTo(targetNode) ||
						sourceNode.NeedAlterTo(targetNode))
					{
						// The target-side column is recorded, so callers see its new definition.
						alteredColumns.Add(targetNode);
					}
				}
			}
		}

		internal List<CNS2PairTable.RenamedColsPairs> GetRenamedColumns()
		{
			// Returns an empty list instead of failing when there is no root manager, no root
			// pair, or no table pair for this node's FullID.
			if (RootManager == null || RootManager.GetRootPair() == null)
			{
				return new List<CNS2PairTable.RenamedColsPairs>();
			}

			CNS2PairTable pair = ((CNS2PairDatabase)RootManager.GetRootPair()).FindPair(FullID) as CNS2PairTable;

			if (pair == null)
			{
				return new List<CNS2PairTable.RenamedColsPairs>();
			}

			// Source and target are taken according to RootManager.Direction before the rename
			// list is built from the pair's columns.
			var src = pair.GetSource(RootManager.Direction);
			var tgt = pair.GetTarget(RootManager.Direction);

			var renamedCols = CNS2PairTable.GetRenamedColumns(src, tgt, pair.Columns, RootManager.Direction);

			return renamedCols;
		}

		public override bool NeedLoadReferencesTo(ICNSNode newState)
		{
			// Check columns
			IEnumerable<CNSNodePair> renamedPairs = CollectRenamedColumnPairs(newState);

			// Checking is column need loading references or not
			bool needLoad = renamedPairs.Any(oPairColumn =>
				oPairColumn.OriginalState != null &&
				oPairColumn.NewState != null &&
				oPairColumn.OriginalState.NeedLoadReferencesTo(oPairColumn.NewState));

			if (needLoad)
			{
				return true;
			}

			// Columns decide first; the base check runs only when no column needs loading.
			return base.NeedLoadReferencesTo(newState);
		}

		protected IEnumerable<CNSNodePair> CollectRenamedColumnPairs(ICNSNode pNewState)
		{
			NodeCollection sourceColumns = Columns;
			NodeCollection destColumns = ((CNS2NodeWithColumns)pNewState).Columns;
			// Target columns are keyed by their own name and source columns by the name they are
			// renamed to in pNewState. Each CNSNodePair receives the target column as NewState and
			// the source column as OriginalState.
			IEnumerable<CNSNodePair> renamedPairs = PairCollector.CollectPairs(
				destColumns, sourceColumns,
				node => ((INamedObject)node).Name,
				node => RenamedOrDefault(((INamedObject)node).Name, pNewState),
				(c1, c2) => new CNSNodePair(c1, c2));
			return renamedPairs;
        }

		protected string RenamedOrDefault(string pName, ICNSNode pNewState)
		{
			// Example: with a target rename table {OLD: NEW}, OLD maps to NEW and any other name
			// is returned as is, including when the table is null.
			IDictionary<string, string> pRenameTable = ((CNS2NodeWithColumns)pNewState).RenamedColumns;
			if (pRenameTable == null || !pRenameTable.ContainsKey(pName))
				return pName;
			return pRenameTable[pName];
		}

		/// <summary>
		/// Determines if recreation of this table will need to change the column order.
		/// </summary>
		/// <param name="oTarget"></param>
		/// <returns></returns>
		public bool RecreationNeedToChangeColumnOrder(CNS2NodeWithColumns oTarget)
		{
			// When renames are ignored, column order is also treated as unchanged.
			if (RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreRenamedColumns))
			{
				return false;
			}
			
			IDictionary<string, string> rc = oTarget.RenamedColumns;
			// Source names are first mapped through the target's rename table so that renamed
			// columns line up with their target names.
			IEnumerable<string> currentNames = Columns
				.Select(c => rc!=null && rc.ContainsKey(c.Name) ? rc[c.Name] : c.Name)
				.ToList();

			IEnumerable<string> targetNames = oTarget.Columns
				.Select(c => c.Name)
				.ToList();

			// Intersect keeps the order of its first sequence, so the two lists hold the same
			// common names, each in its own side's order.
			IEnumerable<string> commonCurrentNames = currentNames.Intersect(targetNames);

			IEnumerable<string> commonTargetNames = targetNames.Intersect(currentNames);

			// Example: current A,B,C and target B,A,D give A,B and B,A, which differ, so the order
			// must change; added or dropped columns alone do not count.
			return !commonCurrentNames.SequenceEqual(commonTargetNames);
		}

		/// <summary>
		/// This method returns schema items on which this object depends.
		/// </summary>
		/// <returns>Collection of objects, grouped by schema item type</returns>
		public override IDictionary<SQLObject, ICollection<ICNSNode>> GetItems()
		{
			// Columns add nothing here; the result is exactly the base grouping.
			IDictionary<SQLObject, ICollection<ICNSNode>> ret = base.GetItems();
			return ret;
		}
		#region Nodes collections

		/// <summary>
		/// A NodeCollection of the current CNS2NodeWithColumns's columns.
		/// </summary>
		[Category("Node Collections")]
        [Editor(typeof(CNSNodesCollectionUIEditor), typeof(UITypeEditor))]
		public NodeCollection Columns
		{ [DebuggerStepThrough] get { return CollectionPack[ColumnType]; } }

		[Category("Node Collections")]
		internal IDictionary<string, string> RenamedColumns
		{ 
			// May be null; every reader checks for null before using it.
			[DebuggerStepThrough] get { return this.m_dictRenamedColumns; } 
		}
		#endregion
		
		public override void OnCreated()
		{
			base.OnCreated();
			// Set up node collections
			m_itreecollColumns = new NodeCollection();
			// Must run before Columns, AddColumn or CopyTo are used on this node.
			CollectionPack.Add(ColumnType, m_itreecollColumns);
		}

		
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			CNS2NodeWithColumns pNodeNewOwnerClass = iNodeTarget as CNS2NodeWithColumns;
			// Targets that do not hold columns get only the base copy.
			if (pNodeNewOwnerClass == null) return;

			// The rename table is cloned so the copy does not share entries with this node.
			pNodeNewOwnerClass.m_dictRenamedColumns = (IDictionary<string, string>)CollectionHelper.CloneDictionary((System.Collections.IDictionary)m_dictRenamedColumns);

			/* COLUMNS */
			CopyCollectionTo(m_itreecollColumns, pNodeNewOwnerClass, pNodeNewOwnerClass.m_itreecollColumns);			
		}

		public virtual ICNSNode CreateColumn(string sColumnName, int seqNo)
		{
			// The column's id is built under this node's RealFullID with ColumnType as its type.
			NodeId idCol = NodeId.Create(RealFullID, sColumnName, ColumnType, null);
			ICNSNode newCol = NodeActivator.CreateNode(idCol, DBType);
			// Added straight to Columns, so the type, parent, server-type and duplicate checks in
			// AddColumn do not apply here.
			Columns.Add(newCol);
			newCol.Parent = this;
			((IOrdered)newCol).SeqNo = seqNo;
			((IOrdered)newCol).SeqNo = seqNo;

			IHasDatatype pHasDatatype = newCol as IHasDatatype;
			if (pHasDatatype != null)
			{
				// Initialize to VarChar local instead of smallint. 
				// Doing so avoids many common problems related to using a default but invalid value.
				pHasDatatype.Datatype.TypeInd = DataTypeInd.VarChar;
			}

			return newCol;
		}

		public virtual ICNSNode AddColumn(ICNSNode iColumn)
		{
			// Checks run in order: column type, existing owner, server type, then a duplicate id;
			// each failure throws before the collection changes.
			if (iColumn.FullID.Type != ColumnType)
			{
				throw new ArgumentException(string.Format("Cannot add object {0} of type {1} to columns collection.",
				                                          iColumn.NameQuoted, 
				                                          CNSSwitcher.Instance.GetTypeName(iColumn.ItemType)),
				                            "iColumn");
			}
			// A column already owned by this node passes this check but then fails the
			// duplicate-id check if it is already in the list.
			if (iColumn.Parent != null && iColumn.Parent != this)
			{
				throw new ApplicationException(string.Format("Column {0} already belongs to {1} {2}.",
				                                             iColumn.NameQuoted,
				                                             CNSSwitcher.Instance.GetTypeName(iColumn.Parent.ItemType),
				                                             iColumn.Parent.NameQuoted));
			}
			if (((CNS2Node)iColumn).DBType != DBType)
			{
				throw new ApplicationException(string.Format(@"Column {0} cannot be added to {1} {2}, because these objects have different server types.",
				                                             iColumn.NameQuoted,
				                                             iColumn.Parent == null ? "?" : CNSSwitcher.Instance.GetTypeName(iColumn.Parent.ItemType),
				                                             iColumn.Parent == null ? "?" : iColumn.Parent.NameQuoted));
			}
			if (m_itreecollColumns.ContainsKey(iColumn.RealFullID))
			{
				throw new ArgumentException(string.Format(Resources.Exc_ColNameExists, iColumn.NameQuoted));
			}
			m_itreecollColumns.Add(iColumn);
			iColumn.Parent = this;
			return iColumn;
		}

		public virtual void RenameColumn(string sOldName, string sNewName)
		{
			// Renaming to the same name leaves both the column and the rename table untouched.
			if (sOldName == sNewName)
			{
				return;
			}
			((CNS2Node)Columns.First(col => ((INamedObject)col).Name == sOldName)).Rename(sNewName);
			if (m_dictRenamedColumns == null)
			{
				m_dictRenamedColumns = new Dictionary<string, string>();
			}
			// A column renamed again keeps one entry keyed by its original name, and renaming it
			// back to that name removes the entry.
			string sOrigName = m_dictRenamedColumns.FirstOrDefault(p => p.Value == sOldName).Key ?? sOldName;
			if (sOrigName == sNewName)
			{
				m_dictRenamedColumns.Remove(sOrigName);
			}
			else
			{
				m_dictRenamedColumns[sOrigName] = sNewName;
			}
		}

		public virtual void DropColumn(NodeId sColName)
		{
			// Throws ArgumentException if the id is not present, so the collection and the column
			// are left as they were.
			if (!m_itreecollColumns.ContainsKey(sColName))
			{
				throw new ArgumentException("Table does not contain column named " + Quote(sColName), "sColName");
			}

			ICNSNode pRemove = m_itreecollColumns[sColName];

			// The column is disposed before it leaves the collection.
			pRemove.Dispose();

			this.m_itreecollColumns.Remove(sColName);
		}
		
		public virtual void ClearColumns()
		{
			// Removes every column from the list without disposing them and leaves the rename
			// table as it is.
			m_itreecollColumns.Clear();
		}

		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);
			CNS2Table pTable = this as CNS2Table;
			// An empty column list is reported only for item types outside this exemption list.
			if (m_itreecollColumns.Count == 0
				&& ItemType != SQLObject.DB2_UDB_VARIABLE
				&& ItemType != SQLObject.DB2_UDB_MODULE
				&& ItemType != SQLObject.DB2_UDB_FUNCTION_MAPPING
				&& ItemType != SQLObject.DB2_UDB_VIEW_MASK
				&& ItemType != SQLObject.DB2_UDB_SECURITY_POLICY
				&& ItemType != SQLObject.DB2_UDB_DATATYPE_TRANSFORMATION
				&& ItemType != SQLObject.DB2_UDB_TRIGGERED_COLUMNS)
			{
				// Table types Query, Auxilary, Staging and Clone may also have no columns; any
				// other table or non-table object is reported.
				if (pTable == null ||
					(pTable.Type != CNS2Table.TypeInd.Query
					 && pTable.Type != CNS2Table.TypeInd.Auxilary
					 && pTable.Type != CNS2Table.TypeInd.Staging
					 && pTable.Type != CNS2Table.TypeInd.Clone))
				{
					lMessages.Add(string.Format(Resources.Msg_ObjColumnsCollectionEmpty, RootManager.Switcher.GetTypeName(this.ItemType), this.NameQuoted));
				}
			}

			// Each column is checked as well, adding its own messages to the same list.
			foreach (ICNSNode oCNSNode in m_itreecollColumns)
			{
				oCNSNode.CheckProperties(lMessages);
			}
		}

		public override DifferenceTree GetDifferences(ICNSNode pTarget)
		{
			// A target without columns yields null rather than a tree.
			CNS2NodeWithColumns target = pTarget as CNS2NodeWithColumns;
			if (target == null)
			{
				return null;
			}
			var dt = base.GetDifferences(pTarget);

			IEnumerable<CNSNodePair> renamedPairs = CollectRenamedColumnPairs(target);
			{
				
				DifferenceTreeNode colsRoot = null;
				DifferenceTree ddd = new DifferenceTree();
				if (colsRoot == null)
				{
					string id = Global.GetString("Columns");
					string a = Columns.Count.ToString();
					string b = target.Columns.Count.ToString();
					// The Columns root shows the column counts of the source and the target as its
					// old and new values.
					colsRoot = ddd.AddRootNode(id, a, b, null, null);
				}
				foreach (CNSNodePair oPair in renamedPairs)
				{
					// A column only in the source is listed with its name as the old value and an
					// empty new value; an added column is the reverse.
					if (oPair.NewState == null
						&& oPair.OriginalState != null)
					{
						string parentId = SQLObject.DB2_UDB_COLUMN.ToString();
						string oldValue = oPair.OriginalState.Name;
						string newValue = string.Empty;
						ddd.AddNode(parentId, oldValue, newValue, colsRoot);
					}
					if (oPair.NewState != null
						&& oPair.OriginalState == null)
					{
						string parentId = SQLObject.DB2_UDB_COLUMN.ToString();
						string oldValue = string.Empty;
						string newValue = oPair.NewState.Name;
						ddd.AddNode(parentId, oldValue, newValue, colsRoot);
						
					}
					if (oPair.NewState != null
						&& oPair.OriginalState != null)
					{
						var ss = oPair.OriginalState as CNS2Node;
						var colldiff = ss.GetDifferences(oPair.NewState);
						// Matched columns add a subtree under the Columns root only when their own
						// comparison found changes.
						if (colldiff != null && colldiff.HasChanges)
						{
							
							ddd.MergeTrees(colldiff, colsRoot);
						}

					}
				}
				
				// The column subtree is merged into the node-level tree from the base.
				dt.MergeTrees(ddd);
			}

			return dt;
		}
		

		#region Helper structures

		/// <summary>
		/// Holds one column matched across two states; either side is null when the column exists
		/// in only one of them.
		/// </summary>
		public class CNSNodePair
		{
			private ICNSNode m_newState;
			private ICNSNode m_originalState;

			public ICNSNode NewState
			{
				get { return m_newState; }
				set { m_newState = value; }
			}

			public ICNSNode OriginalState
			{
				get { return m_originalState; }
				set { m_originalState = value; }
			}

			/// <summary>
			/// The new state comes first in the argument order, unlike OriginalState and NewState
			/// elsewhere.
			/// </summary>
			public CNSNodePair(ICNSNode pNewState, ICNSNode pOriginalState)
			{
				this.NewState = pNewState;
				this.OriginalState = pOriginalState;
			}
		}

#endregion

		protected CNS2NodeWithColumns()
		{
		}
	}
}
