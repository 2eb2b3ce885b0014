/*
 * Builds a DB2 LUW script of LOAD CLIENT statements that reload previously exported table data,
 * one statement per table. TreeOfObjectsForUtilitie groups the tables and indexes from the pairs
 * by tablespace id. GenerateFinalScript walks each group, and ProcessLoadDataExport emits a
 * statement for every table, skipping indexes. Each statement's file name and column list come
 * from the table's preserve or migrate export data, chosen by ActionType. The remaining clauses
 * come from TemplateSettings and the PL settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2Utility;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
	sealed class LoadLuwUtil : LuwUtilitieModel<ILookup<NodeId, ICNSNode>>
	{
		public LoadLuwUtil(IList<ICNSPair> pairs, ScriptActionType action)
			: base(pairs, action)
		{
			System.Diagnostics.Trace.TraceInformation("Load LUW utilitie");
		}

		public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
		{
			// Each pair contributes its first node, or its second when the first is null, and only
			// table nodes are kept; this list also resolves index owners.
			List<CNS2Table> tables = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>().ToList();
			// Returns a table's own tablespace id, or an index's owning table's id when that table
			// is among the pairs; otherwise it returns null.
			Func<ICNSNode, NodeId> getTS = n =>
			{
				switch (n.ItemType)
				{
					case SQLObject.Table:
						return ((CNS2Table)n).TablespaceId;
					case SQLObject.Index:
						CNS2Index index = (CNS2Index)n;
						// SingleOrDefault throws if two listed tables share the index's table
						// FullID.
						CNS2Table table = tables.SingleOrDefault(t => t.FullID.Equals(index.Table));
						if (table != null)
						{
							return table.TablespaceId;
						}
						break;
				}
				return null;
			};

			var indexes = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Index>();
			// Tables are listed before indexes, so within each tablespace group the tables come
			// first.
			var treeData = tables.Select(t => new { TS = getTS(t), Node = (ICNSNode)t }).Concat(indexes.Select(i => new { TS = getTS(i), Node = (ICNSNode)i }));
			// A lookup accepts a null key, so nodes without a tablespace id still form a group and
			// are processed.
			return treeData.ToLookup(i => i.TS, i => i.Node);
		}

		public override string GenerateFinalScript()
		{
			StringBuilder script = new StringBuilder();
			// Groups are visited in the order their keys first appear.
			foreach (var tablespacecontent in TreeOfObjectsForUtilitie())
			{ script.Append(ProcessLoadDataExport(tablespacecontent)); }

			return script.ToString();
		}

		private StringBuilder ProcessLoadDataExport(IEnumerable<ICNSNode> tables)
		{
			StringBuilder sb = new StringBuilder();
			foreach (ICNSNode node in tables)
			{
				// Indexes are grouped only for placement, and no statement is generated for them.
				if (node is CNS2Index) continue;
				sb.Append(ProcessLoadDataExport(node));
			}
			return sb;
		}

		private StringBuilder ProcessLoadDataExport(ICNSNode node)
		{
			StringBuilder sb = new StringBuilder();

			string schema = node.ParentSchema.NameQuoted;
			string tableName = node.NameQuoted;

			CNS2Table_UDB table = node as CNS2Table_UDB;
			if (table == null)
			{
				Trace.TraceError("Table is null");
				// Any table node that is not a UDB table stops the whole script with an exception.
				throw new NullReferenceException();
			}

			string dataDir = TemplateSettings.ExportDataDirectory;
			string fileName = string.Empty;

			if (string.IsNullOrEmpty(table.ExportFileNamePreserve) && string.IsNullOrEmpty(table.ExportFileNameMigrate))
			{
				// When neither export name is set, the unload runs first; if the chosen name is
				// still empty afterward, the ArgumentException below is thrown.
				RootManager.UnloadMigrateData(true, true);
			}

			if (ActionType == ScriptActionType.PreserveData)
			{
				fileName = table.ExportFileNamePreserve;
			}
			else
			{
				fileName = table.ExportFileNameMigrate;
			}

			if (string.IsNullOrEmpty(fileName))
			{
				Trace.TraceError("File name is empty");
				throw new ArgumentException();
			}

			TableColumnsOptions tableDef = FillColumnsOptions(node);

			sb.Append("LOAD CLIENT FROM ");

			sb.Append(string.Format("'{0}'", fileName));
			// DEL is used when the extension for the column options' file type equals DelFile, and
			// IXF otherwise.
			sb.Append(string.Format("\r\n\tOF {0}", string.Compare(FileExtension(FileType(tableDef)), DelFile) == 0 ? "DEL" : "IXF"));

			if (tableDef.IsLobColumn)
			{
				// dataDir was read from ExportDataDirectory, so the replace puts the %DATA_PATH%
				// placeholder in its place.
				sb.Append(string.Format("\r\n\tLOBS FROM '{0}'", dataDir.Replace(TemplateSettings.ExportDataDirectory, "%DATA_PATH%")));
			}

			if (tableDef.IsXmlColumn)
			{
				sb.Append(string.Format("\r\n\tXML FROM '{0}'", dataDir.Replace(TemplateSettings.ExportDataDirectory, "%DATA_PATH%")));
			}

			// A reference comparison finds the pair that supplied this node, and First throws if
			// there is none.
			var pair = (CNS2PairTable_UDB)Pairs.First(p => (object)(p.NodeFirst ?? p.NodeSecond) == (object)table);
			// The override modifiers are added only for pairs not marked WillCreated.
			if (!pair.WillCreated)
			{
				bool hasIndentityMod = table.Columns.Cast<CNS2Column_UDB>().Any(c => c.IsIdentity);
				bool hasGeneratedMod = table.Columns.Cast<CNS2Column_UDB>().Any(c => !string.IsNullOrEmpty(c.GenerationExpression));
				if ((hasIndentityMod || hasGeneratedMod))
				{
					sb.Append("\r\n\tMODIFIED BY");
					if (hasIndentityMod) sb.Append("\r\n\tIDENTITYOVERRIDE");
					if (hasGeneratedMod) sb.Append("\r\n\tGENERATEDOVERRIDE");
				}
			}

			string columns = string.Empty;
			IList<string> columnsInData = null;
			if (ActionType == ScriptActionType.PreserveData && table.ColumnsInExportForPreserve != null)
			{
				columnsInData = table.ColumnsInExportForPreserve;
			}
			else if (ActionType == ScriptActionType.MigrateData && table.ColumnsInExportForMigrate != null)
			{
				columnsInData = table.ColumnsInExportForMigrate;
			}


			if (columnsInData != null)
			{
				// Output order follows the export list, names must match the quoted name exactly,
				// and unmatched names are dropped. For example, the list ("A","C") over columns A,
				// B, C gives "\r\n\t(A,\r\n\tC" before the closing parenthesis.
				foreach (var column in columnsInData)
				{
					foreach (ICNSNode col in table.Columns)
					{
						if (string.Compare(col.NameQuoted, column) == 0)
						{
							columns = string.IsNullOrEmpty(columns) ? string.Format("\r\n\t({0}", col.NameQuoted) : string.Format("{0},\r\n\t{1}", columns, col.NameQuoted);
						}
					}
				}
			}

			if (string.IsNullOrEmpty(columns))
			{
				// With no matching columns, the table gets only this comment line instead of a
				// LOAD statement.
				return new StringBuilder().Append("-- There no any columns to load data\r\n\r\n");
			}
			columns += ")";

			if (TemplateSettings.UseIxfFormat)
			{
				// The same column list appears both after METHOD N and after the target table.
				sb.Append(string.Format("\r\n\tMETHOD N {0}", columns));
			}


			// The option value is unboxed to bool, so a value of another type throws.
			if ((bool)RootManager.PLSettings.GetOption(PlOptionIdx.Option_ReplaceData))
			{
				sb.Append(string.Format("{0} REPLACE INTO {1}.{2}\t{3}", Environment.NewLine, schema, tableName, columns));
			}
			else
			{
				sb.Append(string.Format("{0} INSERT INTO {1}.{2}\t{3}", Environment.NewLine, schema, tableName, columns));
			}

			// A COPY clause is added only for a standard backup, and LogNotNeeded adds
			// NONRECOVERABLE; any other backup type adds neither.
			if (TemplateSettings.BackupType == UtilTemplateSettings.BackupTypeEnum.StandardBackup)
			{
				switch (TemplateSettings.OutputMedia)
				{
					case UtilTemplateSettings.OutputMediaEnum.LOCAL:
						sb.Append(string.Format("\r\n\tCOPY YES\r\n\tTO '{0}'", TemplateSettings.DirPath));
						break;
					case UtilTemplateSettings.OutputMediaEnum.TSM:
						sb.Append("\r\n\tCOPY YES\r\n\tUSE TSM");
						sb.Append(string.Format("\r\n\tOPEN {0} SESSIONS", TemplateSettings.NumSessions));
						break;
					case UtilTemplateSettings.OutputMediaEnum.LOAD:
						sb.Append(string.Format("\r\n\tCOPY YES\r\n\tLOAD '{0}'", TemplateSettings.DirPath));
						sb.Append(string.Format("\r\n\tOPEN {0} SESSIONS", TemplateSettings.NumSessions));
						break;
				}
			}
			else if (TemplateSettings.BackupType == UtilTemplateSettings.BackupTypeEnum.LogNotNeeded)
			{
				sb.Append("\r\n\tNONRECOVERABLE");
			}

			sb.Append("\r\nINDEXING MODE REBUILD\r\nALLOW NO ACCESS");

			// Ending each statement with the delimiter lets the per-table statements be joined
			// directly.
			sb.Append(RootManager.StatementDelimiter);

			return sb;
		}
	}
}
