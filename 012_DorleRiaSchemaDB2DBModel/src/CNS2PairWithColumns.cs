/*
 * Pairs the column lists of two compared DB2 objects and builds the column-level SQL for them.
 * OnCreated must run first, since it creates the column collection that Fill then populates from
 * both nodes. GetItems, permission scripting, comment and label printing and the rename helpers
 * all read that collection or the nodes' own column lists, picking source or target through
 * iSB.Direction. ScriptDDLColumns walks both nodes' columns side by side to lay out aligned text
 * blocks for the compared documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
	public abstract class CNS2PairWithColumns<TNode, TParent> : CNS2TopPair<TNode, TParent>, ICNS2PairWithColumns
		where TNode : CNS2NodeWithColumns
		where TParent : ICNSPair
	{
		private PairCollection<string> m_icnsopaircolColumns;

		public override void OnCreated()
		{
			base.OnCreated();
			// The key selector makes Columns[name] and ContainsKey(name) look pairs up by the name
			// in each pair's FullID.
			m_icnsopaircolColumns = new PairCollection<string>(delegate(ICNSPair p) { return p.FullID.Name; });
		}

		public override ICNSItemsList GetItems()
		{
			ICNSItemsList items = base.GetItems();
			items.Add(Columns);
			return items;
		}

		public override void Fill()
		{
			base.Fill();
			CNS2NodeWithColumns _nodeFirst = NodeSecond as CNS2NodeWithColumns;
			CNS2NodeWithColumns _nodeSecond = NodeFirst as CNS2NodeWithColumns;
			// _nodeSecond holds NodeFirst and _nodeFirst holds NodeSecond, so this passes
			// NodeFirst's columns, then NodeSecond's, plus NodeFirst's renamed-column map.
			// Synonyms are filled as CNS2PairParameter items and every other type as
			// CNS2PairColumn.
			FillPairColl(
				ItemType == DB2SQLObject.SYNONYM ? typeof(CNS2PairParameter) : typeof(CNS2PairColumn),
				m_icnsopaircolColumns,
				_nodeSecond == null ? null : _nodeSecond.Columns,
				_nodeFirst == null ? null : _nodeFirst.Columns,
				_nodeSecond == null ? null : _nodeSecond.RenamedColumns);
		}

		/// <summary>
		/// Does nothing when KEEPPERMISSION is on. Grantees come from the table's permission packs,
		/// with column grantees added only if not already listed. Table CONTROL holders get a
		/// separate REVOKE CONTROL first, then every collected grantee gets REVOKE ALL, each
		/// statement followed by the delimiter and a checkpoint.
		/// </summary>
		protected void ScriptRevokeTableAll(IScriptBuilder iSB)
		{
			if (RootManager.PLSettings.GetBoolean(PlOptionIdx.KEEPPERMISSION))
				return;
			//Remove all privileges
			List<string> arTableGrantees = new List<string>();
			List<string> arTableGranteesControl = new List<string>();
			foreach (ICNSPair pair in Permissions)
			{
				CNS2PermissionPack perm = (CNS2PermissionPack)pair.GetSource(iSB.Direction);
				if (perm != null)
				{
					arTableGrantees.Add(perm.Grantee);
					if (perm.HasPermission(DB2PermissionType.CONTROL))
						arTableGranteesControl.Add(perm.Grantee);
				}
			}
			foreach (CNSPair pairCN in Columns)
			{
				foreach (ICNSPair pair in pairCN.Permissions)
				{
					CNS2PermissionPack perm = (CNS2PermissionPack)pair.GetSource(iSB.Direction);
					if (perm != null && !arTableGrantees.Contains(perm.Grantee))
						arTableGrantees.Add(perm.Grantee);
				}
			}
			foreach (string sGrantee in arTableGranteesControl)
			{
				iSB.Append(string.Format("REVOKE CONTROL ON TABLE {0}.{1} FROM {2}",
					GetSourceSchema(iSB.Direction).NameQuoted, GetSource(iSB.Direction).NameQuoted, sGrantee));
				iSB.Append(StatementDelimiter);
				iSB.Checkpoint();
			}
			foreach (string sGrantee in arTableGrantees)
			{
				iSB.Append(string.Format("REVOKE ALL ON TABLE {0}.{1} FROM {2}",
					GetSourceSchema(iSB.Direction).NameQuoted, GetSource(iSB.Direction).NameQuoted, sGrantee));
				iSB.Append(StatementDelimiter);
				iSB.Checkpoint();
			}
		}

		/// <summary>
		/// Scripts the base permissions first, then each column pair's permissions with the same
		/// flags.
		/// </summary>
		public override void ScriptPermissions(IScriptBuilder iSB, bool bCreate, bool bContinuous)
		{
			base.ScriptPermissions(iSB, bCreate, bContinuous);
			foreach (CNSPair pair in Columns)
			{
				pair.ScriptPermissions(iSB, bCreate, bContinuous);
			}
		}

		protected string PrintColumnsComments(IScriptBuilder iSB)
		{
			if (ItemType == DB2SQLObject.SYNONYM)
				return null;
			CNS2NodeWithColumns node1 = (CNS2NodeWithColumns)GetSource(iSB.Direction);
			CNS2NodeWithColumns node2 = (CNS2NodeWithColumns)GetTarget(iSB.Direction);
			// With TARGETONLY the source side is preferred and the target is the fallback;
			// otherwise the target is preferred. The statement names node2 whenever a target
			// exists.
			CNS2NodeWithColumns node = RootManager.PLSettings.GetBoolean(PlOptionIdx.TARGETONLY) ? node1 ?? node2 : node2 ?? node1;  //Choosing node
			StringBuilder sb = new StringBuilder();
			foreach (CNS2Column column in node.Columns)
			{
				// Columns with null or empty comments are left out; a comment such as O'Brien is
				// written as 'O''Brien'.
				if (!string.IsNullOrEmpty(column.Comments))
					sb.AppendFormat("\r\n\t{0} IS '{1}',", column.NameQuoted, column.Comments.Replace("'", "''"));
			}
			CNSTextHelper.TrimEndCommas(sb);
			if (sb.Length > 0)
				return string.Format("COMMENT ON {0}.{1} ( {2} ){3}", Quote((node2 ?? node).FullID.SchemaName), (node2 ?? node).NameQuoted, sb, StatementDelimiter);
			// Returns null rather than an empty string when synonyms or commentless columns leave
			// nothing to print.
			return null;
		}

		/// <summary>
		/// Returns string.Empty when either node is missing or no column comment changed.
		/// </summary>
		protected string PrintAlterColumnsComments(IScriptBuilder iSB)
		{
			if (NodeFirst != null && NodeSecond != null)
			{
				StringBuilder sb = new StringBuilder();
				foreach (CNS2PairColumn pairColumn in Columns)
				{
					CNS2Column column1 = pairColumn.GetSource(iSB.Direction);
					CNS2Column column2 = pairColumn.GetTarget(iSB.Direction);
					if (column2 != null)
					{
						// A column on both sides is emitted when the comments differ, and a
						// comment that became null is written as IS ''. A target-only column is
						// emitted only if it has a comment, and columns missing on the target side
						// never appear.
						if (column1 != null && column1.Comments != column2.Comments || column1 == null && !string.IsNullOrEmpty(column2.Comments))
							sb.AppendFormat("\r\n\t{0} IS '{1}',", Quote(column2.Name), column2.Comments == null ? string.Empty : column2.Comments.Replace("'", "''"));
					}
				}
				CNSTextHelper.TrimEndCommas(sb);
				if (sb.Length > 0)
					return string.Format("COMMENT ON {0} ( {1} ){2}", Quote(GetTarget(iSB.Direction).FullID), sb, StatementDelimiter);
			}
			return string.Empty;
		}

		/// <summary>
		/// Emits LABEL ON only for columns present on both sides whose labels differ, with a null
		/// target label written as ''. Both columns must be CNS2Column_ZOS, or the casts throw.
		/// </summary>
		protected string PrintAlterColumnsLabels(IScriptBuilder iSB)
		{
			if (NodeFirst != null && NodeSecond != null)
			{
				_ = AssertConfig.SwitchOn;
				StringBuilder sb = new StringBuilder();
				foreach (CNS2PairColumn pairColumn in Columns)
				{
					CNS2Column_ZOS column1 = (CNS2Column_ZOS)pairColumn.GetSource(iSB.Direction);
					CNS2Column_ZOS column2 = (CNS2Column_ZOS)pairColumn.GetTarget(iSB.Direction);
					if (column1 != null && column2 != null && column1.Label != column2.Label)
					{
						sb.AppendFormat("\r\n\t{0} IS '{1}',", column2.NameQuoted, column2.Label == null ? string.Empty : column2.Label.Replace("'", "''"));
					}
				}
				CNSTextHelper.TrimEndCommas(sb);
				if (sb.Length > 0)
					return string.Format("LABEL ON {0} ( {1} ){2}", Quote(GetTarget(iSB.Direction).FullID), sb, StatementDelimiter);
			}
			return string.Empty;
		}

		/// <summary>
		/// Defaults to an indentation of 4 and five names per row.
		/// </summary>
		protected string PrintColumNamesList(IScriptBuilder iSB) { return PrintColumNamesList(iSB, 4, 5); }
		protected string PrintColumNamesList(IScriptBuilder iSB, int nIndentation, int nItemsOnRow)
		{
			// Names are the target side's columns, quoted, in their collection order.
			CNS2NodeWithColumns _target = (CNS2NodeWithColumns)GetTarget(iSB.Direction);
			string[] names = new string[_target.Columns.Count];
			int i = 0;
			foreach (CNSNode node in _target.Columns)
				names[i++] = Quote(node.Name);
			return CNSTextHelper.PrintList(names, nIndentation, nItemsOnRow, true);
		}

		#region ICNSPairWithColumns Members
		public PairCollection<string> Columns
		{
			get { return m_icnsopaircolColumns; }
		}

		/// <summary>
		/// This method compares the column counts of the objects to decide if object needs to be recreated instead of altered. NOTE: Make sure that ALTER is possible/ok 
		/// before you call this function!!!
		/// </summary>
		/// <param name="bDirection">The comparison direction</param>
		/// <returns>TRUE - if should be recreated instead of altered, NOTE: Make sure that ALTER is possible/ok 
		/// before you call this function!!!</returns>
		public virtual bool RecreationNeedToChangeColumnOrder(bool bDirection)
		{
			// Example: source A, B and target A, C have equal counts of 2, but the pair collection
			// holds A, B and C, so 3 differs from 2 and the result is true.
			CNS2NodeWithColumns source = (CNS2NodeWithColumns)GetSource(bDirection);
			CNS2NodeWithColumns target = (CNS2NodeWithColumns)GetTarget(bDirection);

			if (source == null || target == null)
				return true;

			if (source.Columns.Count != target.Columns.Count
				|| source.Columns.Count != Columns.Count)
				return true;

			return false;
		}

		public bool IsColumnUserDefined(string sColName, bool bDirection, bool bByTargetName)
		{
			// Returns false when no pair has that name; otherwise the target side of the matching
			// pair decides.
			return Columns.ContainsKey(sColName) && IsTargetUserDefined(bDirection, Columns[sColName]);
		}

		public string GetColumnRenamedName(string sColName, bool bDirection, bool bByTargetName)
		{
			// bByTargetName selects NodeFirst, otherwise NodeSecond. The name comes back unchanged
			// when that node, its rename map or the entry is missing.
			CNS2NodeWithColumns node = (CNS2NodeWithColumns)(bByTargetName ? NodeFirst : NodeSecond);
			if(node == null || node.RenamedColumns == null || !node.RenamedColumns.ContainsKey(sColName))
				return(sColName);
			return node.RenamedColumns[sColName];
		}

		#endregion

		#region IPairWithParameters Members

		public IDictionary<string, string> GetRenamedColumns(bool bDirection, bool bByTarget)
		{
			// The side is chosen through the direction, and a missing node yields NullDictionary's
			// shared instance instead of null.
			CNS2NodeWithColumns _node = (CNS2NodeWithColumns)(bByTarget ? GetTarget(bDirection) : GetSource(bDirection));
			if (_node != null)
				return _node.RenamedColumns;
			else
				return NullDictionary<string, string>.Instance;
		}

		#endregion

		/// <summary>
		/// Each step pairs the next column from each node and fetches its text from that side's
		/// offset blocks under "c" plus its SeqNo, so SeqNo 3 reads "c3". The loop stops at the
		/// first step where neither side yields a block.
		/// </summary>
		protected void ScriptDDLColumns(ICNSComparedDocs iDocs, IScriptBuilder iSB, ICNSOffsetBlocks iBlocksFirst, ICNSOffsetBlocks iBlocksSecond,
			string sRegionLabel, bool bRestrictLeveling)
		{
			ICNSNodeWithColumns nameFirst = NodeFirst as ICNSNodeWithColumns;
			ICNSNodeWithColumns nameSecond = NodeSecond as ICNSNodeWithColumns;
			string sFirst;
			string sSecond;
			IEnumerator<CNS2Column> enumFirst = nameFirst == null ? null : nameFirst.Columns.Cast<CNS2Column>().GetEnumerator();
			IEnumerator<CNS2Column> enumSecond = nameSecond == null ? null : nameSecond.Columns.Cast<CNS2Column>().GetEnumerator();
			CNS2Column columnFirst = null;
			CNS2Column columnSecond = null;
			do
			{
				sFirst = enumFirst != null && enumFirst.MoveNext() ?
					(string)iBlocksFirst["c" + enumFirst.Current.SeqNo.ToString()] : null;
				sSecond = enumSecond != null && enumSecond.MoveNext() ?
					(string)iBlocksSecond["c" + enumSecond.Current.SeqNo.ToString()] : null;
				columnFirst = sFirst != null ? enumFirst.Current : null;
				columnSecond = sSecond != null ? enumSecond.Current : null;
				if (sFirst != null || sSecond != null)
				{
					ICNSOffsetBlock_States stateFirst = ICNSOffsetBlock_States.rght;
					ICNSOffsetBlock_States stateSecond = ICNSOffsetBlock_States.rght;
					// States come from the column pairs only when both nodes exist and share an
					// ItemType; otherwise both sides are flagged not found.
					if (nameFirst != null && nameSecond != null && nameFirst.ItemType == nameSecond.ItemType)
					{
						if (sFirst != null)
						{
							if (columnFirst != null)
							{
								ICNSPair pair = Columns[columnFirst.RealFullID.Name];
								CompareStatus status = pair.GetCompareStatusCurrentOnly();
								switch (status)
								{
									// Equal adds eql, Exclude adds exc, and any other status adds
									// workdb2_ncompr, all on top of rght.
									case CompareStatus.Equal: stateFirst |= ICNSOffsetBlock_States.eql; break;
									case CompareStatus.Exclude: stateFirst |= ICNSOffsetBlock_States.exc; break;
									default: stateFirst |= ICNSOffsetBlock_States.workdb2_ncompr; break;
								}
							}
							else
								stateFirst |= ICNSOffsetBlock_States.workdb2_ncompr;
						}
						if (sSecond != null)
						{
							if (columnSecond != null)
							{
								ICNSPair pair = Columns[columnSecond.RealFullID.Name];
								CompareStatus status = pair.GetCompareStatusCurrentOnly();
								switch (status)
								{
									case CompareStatus.Equal: stateSecond |= ICNSOffsetBlock_States.eql; break;
									case CompareStatus.Exclude: stateSecond |= ICNSOffsetBlock_States.exc; break;
									default: stateSecond |= ICNSOffsetBlock_States.workdb2_ncompr; break;
								}
							}
							else
								stateSecond |= ICNSOffsetBlock_States.workdb2_ncompr;
						}
					}
					else
					{
						stateFirst |= ICNSOffsetBlock_States.wdb1_notfound;
						stateSecond |= ICNSOffsetBlock_States.wdb2_notfound;
					}
					// When one side has run out but its node exists, a single space keeps the
					// documents aligned and keeps the loop going while the other side still has
					// columns.
					if (sFirst == null && nameFirst != null)
						sFirst = " ";
					if (sSecond == null && nameSecond != null)
						sSecond = " ";
					//Adding comma
					if (sFirst != null && sFirst != " ")
					{
						// A comma and newline follow a column only if the next SeqNo has a
						// non-empty block, so column 3 gets one when "c4" holds text and the last
						// column gets none.
						if (!string.IsNullOrEmpty((string)iBlocksFirst["c" + (columnFirst.SeqNo + 1).ToString()]))
							sFirst += ",\n";
					}
					if (sSecond != null && sSecond != " ")
					{
						if (!string.IsNullOrEmpty((string)iBlocksSecond["c" + (columnSecond.SeqNo + 1).ToString()]))
							sSecond += ",\n";
					}
					BlockLevel(ref sFirst, ref sSecond);
					// The block id joins both SeqNos and writes null for a side with no column,
					// e.g. c_3_null.
					iDocs.AppendBlocks(ref sFirst, ref sSecond, string.Format("c_{0}_{1}",
						columnFirst == null ? "null" : columnFirst.SeqNo.ToString(), columnSecond == null ? "null" : columnSecond.SeqNo.ToString()),
						stateFirst, stateSecond, sRegionLabel);
				}
			}
			while (sFirst != null || sSecond != null);
		}
	}
}
