/*
 * Builds a z/OS UNLOAD utility script for the tables in a set of compared pairs. TreeForExport
 * groups the chosen tables by their real tablespace, and GenerateFinalScript turns each group into
 * one UNLOAD TABLESPACE statement through ProcessZosDataExport. That method takes the group's
 * template, sets its sequential-load flag, then writes either SPANNED column lists, plain FROM
 * TABLE clauses, or nothing more so that the whole tablespace is unloaded.
 * TreeOfObjectsForUtilitie builds a separate grouping that also holds indexes and is keyed by
 * TablespaceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2Utility;
using System.Diagnostics;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
	internal sealed class ExportZosUtil : CommonZosUtil<ILookup<NodeId, ICNSNode>>
	{
		public ExportZosUtil(IList<ICNSPair> pairs, ScriptActionType action)
			: base(pairs, action)
		{
			Trace.TraceInformation(@"Export z/OS utilitie");
		}

		private string ProcessZosDataExport(IGrouping<NodeId, ICNSNode> groop, UtilTemplateSettings settings)
		{
			StringBuilder sb = new StringBuilder();
			int recLen = 0;
			CNS2RootManager rootManager = RootManager;
			// Under MigrateData the first node of a pair is the one checked for partitioning;
			// under any other action it is the second.
			bool isMigrateData = ActionType == ScriptActionType.MigrateData;

			LightTemplate template = TemplateContaner.GetOrCreate(RootManager, isMigrateData, groop.Key).Template;

			if (groop.Count() == 1)
			{
				CNS2PairDatabase dbPair = (CNS2PairDatabase) rootManager.GetRootPair();
				var pair = dbPair.FindPair(groop.First().FullID);
				// With no filter every pair counts as selected; with a filter, a pair with no
				// first node counts as not selected.
				bool isSelectedForMigration = !rootManager.HasFilterComponent || (pair.NodeFirst != null && rootManager.IsItemSelectedForMigration(pair.NodeFirst.RealFullID));

				Func<ICNSPair, bool> apartRange = tp =>
				{
					CNS2Table_ZOS t1 = (CNS2Table_ZOS)tp.NodeFirst;
					CNS2Table_ZOS t2 = (CNS2Table_ZOS)tp.NodeSecond;

					if (t1 == null || t2 == null)
					{
						return false;
					}

					if (!(isMigrateData ? t1 : t2).TablespacePartitioned)
					{
						return false;
					}

					return !t1.Partitioning.IsEquals(t2.Partitioning);
				};

				// Sequential load is needed only when the selection state differs from the action
				// and the two tables' partitioning differs. For example, MigrateData with no
				// filter gives true != true, so the flag is false whatever the partitioning.
				template.NeedSeqLoad = isMigrateData != isSelectedForMigration && apartRange(pair);
			}

			sb.Append(template.ProcessTemplate(rootManager, groop.Key, settings.UNLOAD_Template, Db2ZosTemplateInfo.SYSREC, ref recLen));
			sb.Append($"UNLOAD TABLESPACE {groop.Key}\r\n\tUNLDDN {template.DdName}\r\n\tNOPAD");

			/*SPANNED keyword*/
			bool spanned = false;
			// SPANNED is needed as soon as any column, on a server whose major version is 10 or
			// higher, needs an auxiliary table or is a ROWID. The inner break leaves the column
			// loop, and the check below leaves the table loop.
			foreach (CNS2Table_ZOS table in groop)
			{
				foreach (CNS2Column_ZOS column in (IEnumerable<CNS2Column_ZOS>)table.Columns)
				{
					if (column.Connection.ServerVersion.Major >= 10)
					{
						if (column.RequiredAuxTable || column.Datatype.BaseTypeInd == DataTypeInd.RowId)
						{
							spanned = true;
							break;
						}
					}
				}

				if (spanned)
				{
					break;
				}
			}

			if (spanned)
			{
				sb.Append("\r\n\tSPANNED YES ");
				foreach (CNS2Table_ZOS table in groop)
				{
					sb.Append($"\r\n\tFROM TABLE {table.RealFullID.Owner}.{table.NameQuoted} (\r\n\t");
					// Auxiliary-table and ROWID columns are collected here so they are written
					// after all other columns.
					List<CNS2Column_ZOS> rowidList = new List<CNS2Column_ZOS>();
					foreach (CNS2Column_ZOS column in (IEnumerable<CNS2Column_ZOS>)table.Columns)
					{
						if (column.RequiredAuxTable || column.Datatype.BaseTypeInd == DataTypeInd.RowId)
						{
							rowidList.Add(column);
						}
						else
						{
							// Every column that is not long or row id is followed by a comma; the
							// last comma is removed when no long or row-id column follows it.
							sb.Append($"{ColumnListEntry(column)},\r\n\t");
						}
					}

					foreach (CNS2Column_ZOS column in rowidList)
					{
						// The separator is left off only for the entry whose quoted name matches
						// the last collected column.
						sb.Append($"{ColumnListEntry(column)}{(column.NameQuoted != rowidList.Last().NameQuoted ? ",\r\n\t" : "")}");
					}

					// Removes the four characters of the trailing ",\r\n\t". For example, "A CHAR
					// (5),\r\n\tB INTEGER,\r\n\t" becomes "A CHAR (5),\r\n\tB INTEGER".
					if (rowidList.Count == 0 && sb.ToString().EndsWith(",\r\n\t"))
					{
						sb.Length -= 4;
					}

					sb.Append("\r\n\t)");
				}

				// The spanned path returns here, so the FROM TABLE checks below never run for it.
				sb.Append(rootManager.PLSettings.GetOption(PlOptionIdx.DB2_ZOS_UnloadObjectsLevel) + "\r\n\r\n");
				return sb.ToString();
			}

			if (groop.Count() == 1)
			{
				var node = groop.FirstOrDefault();
				var tableNode = node as CNS2Table_ZOS;

				if (tableNode?.TablespaceImplicit == true)
				{
					/*If table is tablespace implicit no need to generate FROM TABLE*/
					sb.Append(rootManager.PLSettings.GetOption(PlOptionIdx.DB2_ZOS_UnloadObjectsLevel) + "\r\n\r\n");
					return sb.ToString();
				}
			}
			
			// When the group holds as many tables as the tablespace has, the statement unloads the
			// whole tablespace with no table list.
			if (groop.Count() == (groop.First() as CNS2Table_ZOS).TablesInTablespacesCount)
			{
				/*also if all tables selected for unload script -> unload whole tablespace ->
				  no need to generate FROM TABLE*/
				sb.Append(rootManager.PLSettings.GetOption(PlOptionIdx.DB2_ZOS_UnloadObjectsLevel) + "\r\n\r\n");
				return sb.ToString();
			}


			// Otherwise each table is named in its own FROM TABLE clause, without column lists.
			foreach (ICNSNode table in groop)
			{
				sb.Append($"\r\n\tFROM TABLE {table.RealFullID.Owner}.{table.NameQuoted}");
			}

			sb.Append(rootManager.PLSettings.GetOption(PlOptionIdx.DB2_ZOS_UnloadObjectsLevel) + "\r\n\r\n");
			return sb.ToString();
		}

		/// <summary>
		/// Maps a column's base type to its field text in the UNLOAD column list; any type not
		/// listed gives an empty string.
		/// </summary>
		private string ColumnListEntry(CNS2Column_ZOS column)
		{
			switch (column.Datatype.BaseTypeInd)
			{
				case DataTypeInd.Char:
				case DataTypeInd.Decimal:
				case DataTypeInd.Float:
					// The enum name is upper-cased and given the precision, so a Decimal with
					// precision 9 becomes "DECIMAL (9)".
					return $"{column.NameQuoted} {column.Datatype.BaseTypeInd.ToString().ToUpper()} ({column.Datatype.Precision})";
				case DataTypeInd.Byte:
				case DataTypeInd.SmallInt:
				case DataTypeInd.Integer:
				case DataTypeInd.BigInt:
				case DataTypeInd.Date:
				case DataTypeInd.Time:
				case DataTypeInd.DateTime:
				case DataTypeInd.RowId:
				case DataTypeInd.Real:
				case DataTypeInd.Double:
				case DataTypeInd.Binary:
				case DataTypeInd.Interval:
				case DataTypeInd.XML:
					return $"{column.NameQuoted} {column.Datatype.BaseTypeInd.ToString().ToUpper()}";
				case DataTypeInd.Timestamp:
					return $"{column.NameQuoted} TIMESTAMP WITH TIME ZONE EXTERNAL";
				case DataTypeInd.GraphicUse:
				case DataTypeInd.Graphic:
					return $"{column.NameQuoted} VARGRAPHIC ({column.Datatype.Precision})";
				case DataTypeInd.StringUse:
				case DataTypeInd.String:
					return $"{column.NameQuoted} VARCHAR ({column.Datatype.Precision})";
				case DataTypeInd.CLOB:
				case DataTypeInd.DBKey:
				case DataTypeInd.BLOB:
					return $"{column.NameQuoted} {column.Datatype.BaseTypeInd.ToString().ToUpper()} EXTERNAL";
				default:
					break;
			}

			return string.Empty;
		}

		public override string GenerateFinalScript()
		{
			var script = new StringBuilder();
			foreach (var groop in TreeForExport())
			{
				// The unload template settings are read again for each tablespace group.
				script.Append(ProcessZosDataExport(groop, (UtilTemplateSettings)RootManager.PLSettings.GetOption(PlOptionIdx.Zos_UnloadUtilityOptions)));
			}

			return script.ToString();
		}
		
		/// <summary>
		/// For ReverseMigrateData the second node of each pair is preferred; otherwise the first.
		/// Groups are keyed by the real tablespace, and nodes of any other item type fall under a
		/// null key.
		/// </summary>
		public ILookup<NodeId, ICNSNode> TreeForExport()
		{
			List<CNS2Table> tables = null;
			if (ActionType == ScriptActionType.ReverseMigrateData)
			{
				tables = Pairs.Select(p => p.NodeSecond ?? p.NodeFirst).OfType<CNS2Table>().ToList();
			}
			else
			{
				tables = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>().ToList();
			}

			Func<ICNSNode, NodeId> getTS = n =>
			{
				switch (n.ItemType)
				{
					case SQLObject.Table:
						return ((CNS2Table_ZOS)n).RealTablespace;
					default:
						return null;
				}
			};
			var treeOfTablespaces = tables.Select(t => new {TS = getTS(t), Node = (ICNSNode)t}).ToLookup(i => i.TS, i => i.Node);
			return treeOfTablespaces;
		}

		/// <summary>
		/// Indexes are always taken from the first node when present, whatever the action. Each
		/// index gets the tablespace of its table, found by FullID among the chosen tables. An
		/// index whose table is not among them goes under a null key.
		/// </summary>
		public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
		{
			List<CNS2Table> tables = null;
			if (ActionType == ScriptActionType.ReverseMigrateData)
			{
				tables = Pairs.Select(p => p.NodeSecond ?? p.NodeFirst).OfType<CNS2Table>().ToList();
			}
			else
			{
				tables = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>().ToList();
			}

			Func<ICNSNode, NodeId> getTS = n =>
			{
				switch (n.ItemType)
				{
					case SQLObject.Table:
						return ((CNS2Table)n).TablespaceId;
					case SQLObject.Index:
					{
						var index = (CNS2Index) n;
						var tab = tables.SingleOrDefault(t => t.FullID.Equals(index.Table));
						return tab?.TablespaceId;
					}
					default:
						return null;
				}
			};

			var indexes = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Index>();
			var treeOfTablespaces = tables.Select(t => new {TS = getTS(t), Node = (ICNSNode)t})
				.Concat(indexes.Select(i => new {TS = getTS(i), Node = (ICNSNode)i})).ToLookup(i => i.TS, i => i.Node);
			return treeOfTablespaces;
		}
	}
}
