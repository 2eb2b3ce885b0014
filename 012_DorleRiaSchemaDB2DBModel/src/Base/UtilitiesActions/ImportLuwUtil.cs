/*
 * Builds a DB2 script of IMPORT commands that load previously exported table data back into tables
 * named by the schema pairs. TreeOfObjectsForUtilitie groups the pairs' tables and indexes by
 * tablespace, and GenerateFinalScript walks those groups in order. For each table it writes one
 * IMPORT statement. The statement's file name, column lists and options come from the table's
 * export data, the action type (CreateBank or Migrate) and TemplateSettings. Indexes are grouped
 * alongside tables but never produce statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using DorleRia.Schema.Common.PlInterfaces;


namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    /// <summary>
    /// The lookup type argument is the tablespace-to-nodes grouping returned by
    /// TreeOfObjectsForUtilitie and consumed by GenerateFinalScript.
    /// </summary>
    internal sealed class ImportLuwUtil : LuwUtilitieModel<ILookup<NodeId, ICNSNode>>
    {
        #region constructor

        public ImportLuwUtil(IList<ICNSPair> pairs, ScriptActionType action) : base(pairs, action) 
        {
            Trace.TraceInformation("Import LUW utilitie");
        }

        #endregion

        #region public methods

        /// <summary>
        /// Statements come out group by group, and a lookup enumerates its groups in the order
        /// their keys first appeared, so tables in one tablespace stay together.
        /// </summary>
        public override string GenerateFinalScript()
        {
            var sb = new StringBuilder();

            foreach (var arrangementTablespace in TreeOfObjectsForUtilitie())
            {
                sb.Append(ProcessImportDataExport(arrangementTablespace));
            }
            return sb.ToString();
        }

        public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
        {
            // Each pair contributes its first node, or its second when the first is null; only
            // CNS2Table nodes are kept here.
            var tables = Pairs.Select(p => (p.NodeFirst ?? p.NodeSecond)).OfType<CNS2Table>().ToList();

            Func<ICNSNode, NodeId> getTS = (n) =>
                {
                    switch (n.ItemType)
                    {
                        case SQLObject.TABLE: return ((CNS2Table)n).TablespaceId;
                        // An index takes the tablespace of the listed table whose FullID equals
                        // the index's Table. It gets null when no listed table matches, and
                        // SingleOrDefault throws if more than one matches.
                        case SQLObject.INDEX:
                            CNS2Index i = (CNS2Index)n;
                            var tb = tables.SingleOrDefault(t => t.FullID.Equals(i.Table));
                            return tb != null ? tb.TablespaceId : null;
                        default: return null;
                    }
                };

            IEnumerable<CNS2Index> indexes = Pairs.Select(p => (p.NodeFirst ?? p.NodeSecond)).OfType<CNS2Index>();

            // ToLookup accepts a null key, so tables without a tablespace and indexes without a
            // listed table end up together in a single null-keyed group instead of being dropped.
            var tbsTree = tables.Select(t => new { TS = getTS(t), Node = (ICNSNode)t })
               .Concat(
                    indexes.Select(i => new { TS = getTS(i), Node = (ICNSNode)i })
                ).ToLookup(i => i.TS, i => i.Node);

            return tbsTree;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Skips index nodes, so each group yields one statement per table, concatenated in group
        /// order.
        /// </summary>
        private StringBuilder ProcessImportDataExport(IEnumerable<ICNSNode> tables)
        {
            var stms = new StringBuilder();
            foreach (var node in tables.Where(n => n.ItemType != SQLObject.INDEX))
            {
                stms.Append(ProcessImportDataExport(node));
            }
            return stms;
        }

        private StringBuilder ProcessImportDataExport(ICNSNode node)
        {
            var stm = new StringBuilder();
            string SchemaName = node.ParentSchema.NameQuoted;
            string TableName = node.NameQuoted;

            // A non-index node that is not a CNS2Table_UDB is logged and stops the whole script
            // with NullReferenceException.
            var table = node as CNS2Table_UDB;

            if (table == null)
            {
                Trace.TraceError("Table is null");
                throw new NullReferenceException();
            }

            string DataDirectory = TemplateSettings.ExportDataDirectory;

            string dataExportFileName = string.Empty;

            // When neither export file name is set, RootManager.UnloadMigrateData(true, true) is
            // called before the name is chosen. If the name chosen below is still empty,
            // ArgumentException is thrown.
            if (string.IsNullOrEmpty(table.ExportFileNamePreserve) && string.IsNullOrEmpty(table.ExportFileNameMigrate))
                RootManager.UnloadMigrateData(true, true);

            // CreateBank reads the preserve export file; every other action reads the migrate
            // file.
            if (ActionType == ScriptActionType.CreateBank)
                dataExportFileName = table.ExportFileNamePreserve;
            else
                dataExportFileName = table.ExportFileNameMigrate;
            if (string.IsNullOrEmpty(dataExportFileName))
            {
                Trace.TraceError("File name is empty");
                throw new ArgumentException();
            }

            TableColumnsOptions ExportOptions = FillColumnsOptions(node);


            stm.Append("IMPORT FROM ");
            stm.Append(String.Format("'{0}'", dataExportFileName));

            string fileType = FileType(ExportOptions);
            // DEL is written only when the extension of the options' file type equals DelFile
            // exactly; any other value gives IXF.
            stm.Append(string.Format("\r\n\tOF {0}", string.Compare(FileExtension(fileType), DelFile) == 0 ? "DEL" : "IXF"));

            // DataDirectory holds ExportDataDirectory itself, so the LOBS and XML clauses write
            // the placeholder %DATA_PATH% in place of that path.
            if (ExportOptions.IsLobColumn)
                stm.Append(string.Format("\r\n\tLOBS FROM '{0}'", DataDirectory.Replace(TemplateSettings.ExportDataDirectory, "%DATA_PATH%")));

            if (ExportOptions.IsXmlColumn)
                stm.Append(string.Format("\r\n\tXML FROM '{0}'", DataDirectory.Replace(TemplateSettings.ExportDataDirectory, "%DATA_PATH%")));

            // MODIFIED BY is only written when at least one modifier follows: COMPOUND is skipped
            // for tables with identity, XML, hidden or generated columns, so the clause is written
            // only when the length-check option is set.
            if (TemplateSettings.ImportIgnoreColLengthChecking)
            {
                stm.Append("\r\n\tMODIFIED BY ");
                if (!ExportOptions.IsIdentityColumn && !ExportOptions.IsXmlColumn && !ExportOptions.IsHiddenColumn && !ExportOptions.IsGeneratedColumn)
                {
                    stm.Append("COMPOUND=");
                    // Values outside 1..100 fall back to 5. For example, ImportCompound 20 gives
                    // COMPOUND=20, while 0 or 250 gives COMPOUND=5.
                    string compound = TemplateSettings.ImportCompound >= 1 && TemplateSettings.ImportCompound <= 100
                                                                        ? TemplateSettings.ImportCompound.ToString() : "5";
                    stm.Append(compound);
                }
                if (TemplateSettings.ImportIgnoreColLengthChecking)
                {
                    stm.Append("\r\n\tNOCHECKLENGTHS");
                    // FORCEIN is appended once for each pair whose first node is this table and
                    // whose second node has a system-typed BIT column.
                    foreach (ICNSPair pair in Pairs)
                    {
                        if (pair.NodeFirst != null && pair.NodeFirst.Equals(node) && pair.NodeSecond != null)
                        {
                            var table_ud = pair.NodeSecond as CNS2Table_UDB;
                            if (table_ud.Columns.Cast<CNS2Column>().Any(c => (int)c.Datatype.TypeInd == (int)DataTypeInd.SYSTYPE && c.Datatype.Subtype == CNS2Datatype.SubtypeInd.BIT))
                                stm.Append(" FORCEIN");
                        }
                    }
                }
            }


            string columns, columnsN;
            columns = string.Empty;
            columnsN = string.Empty;
            // Two lists are built: columns feeds METHOD N and columnsN feeds the INSERT/REPLACE
            // target list. A column found in neither the table nor origTable's RenamedColumns is
            // left out of both.
            if (ActionType == ScriptActionType.CreateBank && table.ColumnsInExportForPreserve != null)
            {
                CNS2Table_UDB origTable = null;
                foreach (ICNSPair pair in Pairs)
                {
                    if (pair.NodeFirst != null && pair.NodeFirst.Equals(node) && pair.NodeSecond != null)
                    {
                        // The lookup of renamed columns is read from this pair's first node, which
                        // equals the current table.
                        origTable = pair.NodeFirst as CNS2Table_UDB;
                        break;
                    }
                }
                string colName;
                //columns
                foreach (string column in table.ColumnsInExportForPreserve)
                {
                    colName = string.Empty;

                    foreach (ICNSNode ac in table.Columns)
                    {
                        if (string.Compare(ac.NameQuoted, column) == 0)
                        {
                            colName = ac.NameQuoted;
                            break;
                        }
                    }

                    // Example: with preserve list ["A","B"], where Columns holds only "A" and
                    // RenamedColumns maps "B" to "C", this pass keeps "B". The pass below uses
                    // "C", giving METHOD N (A, B) and INSERT INTO … (A, C).
                    if (string.IsNullOrEmpty(colName))
                    {
                        //колонка назначения может быть переименована
                        colName = NewColName(origTable, column);
                        if (!string.IsNullOrEmpty(colName))
                            colName = column;
                    }


                    if (!string.IsNullOrEmpty(colName))
                    {
                        columns = string.IsNullOrEmpty(columns)
                                      ? string.Format("\r\n\t({0}", colName)
                                      : string.Format("{0},\r\n\t{1}", columns, colName);
                    }
                }

                foreach (string column in table.ColumnsInExportForPreserve)
                {
                    colName = string.Empty;

                    foreach (ICNSNode ac in table.Columns)
                    {
                        if (string.Compare(ac.NameQuoted, column) == 0)
                        {
                            colName = ac.NameQuoted;
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(colName))
                    {
                        //колонка назначения может быть переименована
                        colName = NewColName(origTable, column);
                    }

                    if (!string.IsNullOrEmpty(colName))
                    {
                        //columns_n
                        columnsN = string.IsNullOrEmpty(columnsN)
                                       ? string.Format("\r\n\t({0}", colName)
                                       : string.Format("{0},\r\n\t{1}", columnsN, colName);
                    }
                }
            }
            else if (ActionType == ScriptActionType.Migrate && table.ColumnsInExportForMigrate != null)
            {
                // Nested matching appends a column each time its name appears in the migrate list.
                // The same list then serves both METHOD N and the target column list.
                if (table.ColumnsInExportForMigrate != null)
                {
                    foreach (var column in table.ColumnsInExportForMigrate)
                    {
                        foreach (ICNSNode ac in table.Columns)
                        {
                            if (string.Compare(ac.NameQuoted, column) == 0)
                            {
                                columns = string.IsNullOrEmpty(columns)
                                              ? string.Format("\r\n\t({0}", ac.NameQuoted)
                                              : string.Format("{0},\r\n\t{1}", columns, ac.NameQuoted);
                            }
                        }
                    }
                }
                columnsN = columns;
            }

            //если колонок нет
            if (string.IsNullOrEmpty(columns))
                return new StringBuilder().Append(String.Format("-- There not any columns to import data{0}{0}", Environment.NewLine));


            // Each list was opened with "(" by its first entry, so closing here completes it.
            columns += ")";
            columnsN += ")";

            stm.Append(string.Format("\r\n\tMETHOD N {0}", columns));


            // A negative commit count is written as 0.
            if (TemplateSettings.ImportCommitCount < 0)
                stm.Append(string.Format("\r\n\tCOMMITCOUNT {0}", 0));
            else
                stm.Append(string.Format("\r\n\tCOMMITCOUNT {0}", TemplateSettings.ImportCommitCount));

            // The MESSAGES file is always the table's preserve message file, whichever action
            // runs.
            if (TemplateSettings.ImportMessagesToFile)
                stm.Append(string.Format("\r\n\tMESSAGES '{0}'", table.MessageFilePreserve));

            // Whether REPLACE or INSERT is used comes from a global PL option, not from the action
            // type.
            if ((bool)RootManager.PLSettings.GetOption(PlOptionIdx.CreatemReplaceTabElements))
                stm.Append(string.Format("{0}  REPLACE INTO {1}.{2}", Environment.NewLine, SchemaName, TableName));
            else
                stm.Append(string.Format("{0}  INSERT INTO {1}.{2}", Environment.NewLine, SchemaName, TableName));

            stm.Append(columnsN);
            // Each statement ends with RootManager's delimiter so consecutive statements can be
            // concatenated directly.
            stm.Append(RootManager.StatementDelimiter);
            return stm;
        }

        /// <summary>
        /// Returns the renamed name for origColumn. It returns an empty string when targetTable or
        /// its RenamedColumns is null, when the map is empty, or when it lacks the key.
        /// </summary>
        private string NewColName(CNS2Table targetTable, string origColumn)
        {
            string colName = string.Empty;
            if (targetTable != null && targetTable.RenamedColumns != null && targetTable.RenamedColumns.Count > 0 &&
                targetTable.RenamedColumns.ContainsKey(origColumn))
                colName = targetTable.RenamedColumns[origColumn];
            return colName;
        }

        #endregion
    }
}
