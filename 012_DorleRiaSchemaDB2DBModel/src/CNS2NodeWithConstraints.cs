/*
 * Adds constraint nodes to a column-bearing schema node and keeps them in step with column and
 * node changes. OnCreated registers the constraint collection in CollectionPack under
 * OBJ_Constraint, which is where Constraints reads it back, so the field and that entry are one
 * collection. The alter check and the dependency list include constraints only when
 * bolIndexConstraints is set. Dropping or renaming a column deletes or rewrites the constraints
 * that name it, and renaming the node rebuilds their identifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	[KnownType(typeof(NodeCollection))]
	public abstract class CNS2NodeWithConstraints : CNS2NodeWithColumns
	{
		#region Data
	
		[DataMember]
		private NodeCollection m_itreecollConstraints;

		#endregion Data

		#region Properties

		public IEnumerable<CNS2Constraint> Constraints
		{
			get { return CollectionPack[SQLObject.OBJ_Constraint].Cast<CNS2Constraint>(); }
		}

		#endregion Properties

		#region Methods

		#region NeedAlterTo Methods

		public override bool NeedAlterTo(ICNSNode newState)
		{
			if (base.NeedAlterTo(newState))
			{
				return true;
			}

			// The cast throws InvalidCastException when newState is not a CNS2NodeWithConstraints;
			// a difference found by the base check returns before the cast is reached.
			return NeedAlterTo((CNS2NodeWithConstraints)newState);
		}

		/// <summary>
		/// Pairs current and target constraints by FullID, so a constraint present on only one side
		/// leaves the other half of its pair null and counts as a change, while matched pairs defer
		/// to NeedAlterTo. With bolIndexFks set, pairs of type OBJ_Relation are ignored.
		/// </summary>
		private bool NeedAlterTo(CNS2NodeWithConstraints oTarget)
		{
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.bolIndexConstraints))
				return false;

			bool bIndexFk = RootManager.PLSettings.GetBoolean(PlOptionIdx.bolIndexFks);

			// Compare constraints (include relations)
			var pairs = PairCollector.CollectPairs(Constraints, oTarget.Constraints, c => c.FullID, (c1, c2) => new Pair<CNS2Constraint, CNS2Constraint>(c1, c2));
			return pairs.Any(pair => (!bIndexFk || (pair.First ?? pair.Second).ItemType != SQLObject.OBJ_Relation) && (pair.First == null || pair.Second == null || ((CNSNode) pair.Second).NeedAlterTo(pair.First)));
		}

		public override IEnumerable<ICNSNode> ReferencedBy
		{
			get
			{
				IEnumerable<ICNSNode> result = base.ReferencedBy;

				if (RootManager.PLSettings.GetBoolean(PlOptionIdx.bolIndexConstraints))
				{
					result = result.Concat(Constraints);
				}

				return result;
			}
		}

		#endregion NeedAlterTo Methods

		public override IDictionary<SQLObject, ICollection<ICNSNode>> GetItems()
		{
			IDictionary<SQLObject, ICollection<ICNSNode>> result = base.GetItems();
			return result;
		}

		public override void OnCreated()
		{
			base.OnCreated();

			CollectionPack.Add(SQLObject.OBJ_Constraint, m_itreecollConstraints = new NodeCollection());
		}
		public override void DropColumn(NodeId sColName)
		{
			DropColumn(sColName, true);
		}

		public virtual void DropColumn(NodeId sColName, bool bFixConstraints)
		{
			// Delete column
			base.DropColumn(sColName);

			// Fix constraints
			if (bFixConstraints)
			{
				// Keys are gathered first and removed afterwards, so the collection is not changed
				// while the foreach is enumerating it.
				List<NodeId> liKeysToDelete = new List<NodeId>();
				// A constraint whose KeyColumns contains the dropped column's name is removed
				// whole, not just trimmed of that column.
				foreach (CNS2Constraint item in m_itreecollConstraints)
				{
					// Check constraint key columns
					if (item.KeyColumns.Contains(sColName.Name))
					{
						liKeysToDelete.Add(item.FullID);
					}
				}

				foreach (NodeId key in liKeysToDelete)
				{
					m_itreecollConstraints.Remove(key);
				}
			}
		}

		public override void RenameColumn(string sOldName, string sNewName)
		{
			RenameColumn(sOldName, sNewName, true);
		}

		public virtual void RenameColumn(string sOldName, string sNewName, bool bFixConstraints)
		{
			System.Diagnostics.Debug.Assert(sOldName != null);
			System.Diagnostics.Debug.Assert(sNewName != null);
			System.Diagnostics.Debug.Assert(sNewName != String.Empty);

			// If names are equals then nothing to do
			if (sOldName == sNewName)
			{
				return;
			}

			// Rename column
			base.RenameColumn(sOldName, sNewName);

			// Fix constraints
			if (bFixConstraints)
			{
				foreach (CNS2Constraint item in m_itreecollConstraints)
				{
					if (item.ItemType == SQLObject.OBJ_Constraint_Check)
					{
						if (!String.IsNullOrEmpty(item.CheckText))
						{
							// Single-quoted literals are one branch of the pattern, so text inside
							// a string literal matches without a "col" group and is never renamed.
							Regex regGrep = new Regex(RegexPatterns.SingleQuotesPatritioned + @"|" + String.Format(RegexPatterns.DB2SQLNamePatternLabeled, "col"));
							MatchCollection mtchCol = regGrep.Matches(item.CheckText);

							string sOldNameQuoted = CNS2Node.QuoteName(sOldName, QuotingTypeInd.qtiDoubleQuotes);
							// When quoting changes the old name, only double-quoted occurrences in
							// the text can refer to it, so bare ones are skipped below.
							bool wasQuoted = (sOldName != sOldNameQuoted);

							// Walks the matches from last to first so each edit leaves the stored
							// indexes of earlier matches valid. Renaming A to XX in "A > 0 AND B <
							// A" edits index 14 first, then index 0; going forward, the first edit
							// would move the second A to 15 while its match still says 14.
							for (int i = mtchCol.Count - 1; i >= 0; i--)
							{
								Match mtchFound = mtchCol[i];
								Group grpCol = mtchFound.Groups["col"];
								if (grpCol.Success)
								{
									string sCurrentText = grpCol.Value;

									if (wasQuoted && sCurrentText[0] != '\"')
									{
										continue;
									}

									// Each occurrence is unquoted and trimmed at its end before an
									// exact, case-sensitive comparison with the old name.
									sCurrentText = CNSTextHelper.UnQuoteDouble(sCurrentText, true);
									sCurrentText = CNSTextHelper.TrimEndDB2Name(sCurrentText);

									if (sCurrentText == sOldName)
									{
										item.CheckText =
											item.CheckText.Remove(grpCol.Index, grpCol.Length).Insert(grpCol.Index, sNewName);
									}
								}
							}
						}
					}
					else
					{
						// Check constraint key columns
						if (item.KeyColumns != null && item.KeyColumns.Contains(sOldName))
						{
							// IndexOf finds only the first occurrence, so one entry is replaced
							// per constraint.
							item.KeyColumns[item.KeyColumns.IndexOf(sOldName)] = sNewName;
						}
					}
				}
			}
		}

		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);
			foreach (CNS2Node item in m_itreecollConstraints)
			{
				item.CheckProperties(lMessages);
			}
		}

		public override void Rename(string sNewName)
		{
			if (Name == sNewName)
			{
				return;
			}

			base.Rename(sNewName);

			// Fix constraint identifiers
			foreach (var constraint in Constraints)
			{
				// Each constraint keeps its name and type but takes a new parent identifier from
				// constraint.Table.GetRenamed(sNewName), after base.Rename has run.
				constraint.SetFullID(NodeId.Create(constraint.Table.GetRenamed(sNewName), constraint.FullID.Name, constraint.FullID.Type, null));
			}
		}

		#endregion Methods
	}
}
