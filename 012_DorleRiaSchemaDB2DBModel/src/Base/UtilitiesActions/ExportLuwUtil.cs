/*
 * Produces DB2 LUW EXPORT statements, one for each table in Pairs. TreeOfObjectsForUtilitie groups
 * tables and indexes by tablespace id, and GenerateFinalScript walks each group, skips indexes and
 * writes one statement per table. Each statement also writes the chosen data file, message file
 * and column order back onto the table node, into the Preserve fields for UtilitiesExportSchema
 * and the Migrate fields otherwise. File names get a random suffix that is retried until no such
 * file exists in the export directory, and the directory is created if it is missing. Template
 * settings must be present, or generation throws.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;
using System.Diagnostics;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    /// <summary>
    /// The lookup type argument is keyed by tablespace id and holds the table and index nodes of
    /// that tablespace.
    /// </summary>
    internal sealed class ExportLuwUtil: LuwUtilitieModel<ILookup<NodeId, ICNSNode>>
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pairs">List of the nodes to generate script</param>
        /// <param name="actionType">Type of the utilities</param>
        public ExportLuwUtil(IList<ICNSPair> pairs, ScriptActionType actionType) : base(pairs, actionType)
        {
            Trace.TraceInformation("Export LUW utilitie");
        }

        /// <summary>
        /// For UDB table pairs with both nodes set, copies the Preserve file names and column list
        /// from the second node to the first, so both sides of the pair hold the same export data.
        /// </summary>
        private void NormalizePairs()
        {
            // The Where filter keeps only CNS2PairTable items, so the typed foreach cast does not
            // fail.
            foreach (CNS2PairTable pair in Pairs.Where(p => p is CNS2PairTable))
            {
                if (pair is CNS2PairTable_UDB && pair.NodeFirst != null && pair.NodeSecond != null)
                {
                    (pair.NodeFirst as CNS2Table_UDB).ExportFileNamePreserve = (pair.NodeSecond as CNS2Table_UDB).ExportFileNamePreserve;
                    (pair.NodeFirst as CNS2Table_UDB).MessageFilePreserve = (pair.NodeSecond as CNS2Table_UDB).MessageFilePreserve;
                    (pair.NodeFirst as CNS2Table_UDB).ColumnsInExportForPreserve =
                        (pair.NodeSecond as CNS2Table_UDB).ColumnsInExportForPreserve;
                }
            }
        }

        /// <summary>
        /// Generates script for LUW database
        /// </summary>
        /// <returns>string</returns>
        public override string GenerateFinalScript()
        {
            StringBuilder result = new StringBuilder();
            // Each grouping holds the nodes of one tablespace, and a null key collects indexes
            // whose table was not found.
            foreach (var tablespaceGroup in TreeOfObjectsForUtilitie())
            {
                result.Append(ProcessLuwDataExport(tablespaceGroup));
            }
            // This runs after the loop because the loop is what fills the Preserve fields that it
            // copies.
            NormalizePairs();
            return result.ToString();
        }

        /// <summary>
        /// Take all tables in a Node collection and encapsulate it in ILookup collection
        /// </summary>
        /// <returns>ILookup object</returns>
        public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
        {
            List<CNS2Table> tables;
            if (ActionType == ScriptActionType.UtilitiesExportSchema)
            {
                // Schema export prefers the second node of each pair, and the other actions prefer
                // the first.
                tables = Pairs.Select(p => p.NodeSecond ?? p.NodeFirst).OfType<CNS2Table>().ToList();
            }
            else
            {
                tables = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>().ToList();
            }

            // Maps a table to its own TablespaceId and an index to the tablespace of the table in
            // `tables` whose FullID equals the index's Table; other item types and unmatched
            // indexes give null. SingleOrDefault throws if two tables share that FullID.
            Func<ICNSNode, NodeId> getTS = n =>
            {
                switch (n.ItemType)
                {
                    case SQLObject.Table: return (n as CNS2Table).TablespaceId;
                    case SQLObject.Index:
                        var i = n as CNS2Index;
                        var table = tables.SingleOrDefault(t => t.FullID.Equals(i.Table));
                        if (table != null)
                        {
                            return table.TablespaceId;
                        }
                        else
                        {
                            return null;
                        }
                    default:
                        return null;
                }
            };
            // Indexes always prefer the first node, whatever the action type, and are matched
            // against the tables chosen above.
            IEnumerable<CNS2Index> indexes = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Index>();

            var tablesWithKey = tables.Select(t => new {TS = getTS(t), Node = t as ICNSNode});
            var indexesWithKey = indexes.Select(i => new { TS = getTS(i), Node = i as ICNSNode});

            // ToLookup accepts null keys. Example: tables A and B in tablespace TS1 plus an index
            // on A give one group TS1 holding A, B and the index.
            return tablesWithKey.Concat(indexesWithKey).ToLookup(i => i.TS, i => i.Node); 
        }

        /// <summary>
        /// Function that'll returns string for Linux database
        /// </summary>
        /// <param name="tables">Tablespaces grouped in ILookup</param>
        /// <returns>string</returns>
        private StringBuilder ProcessLuwDataExport(IEnumerable<ICNSNode> tables)
        {
            StringBuilder result = new StringBuilder(String.Empty);
            foreach (ICNSNode node in tables)
            {
                // Indexes get no EXPORT statement. A null node passes this check and makes the
                // single-node overload throw.
                if (node != null && node.ItemType == SQLObject.Index)
                {
                    continue;
                }
                result.Append(ProcessLuwDataExport(node));
            }
            return result;
        }

        /// <summary>
        /// Function that'll returns string for Linux database
        /// </summary>
        /// <param name="node">table for processing</param>
        /// <returns>string</returns>
        private StringBuilder ProcessLuwDataExport(ICNSNode node)
        {
            if (node == null)
            {
                throw new NullReferenceException("Table is null");
            }

            // if null, then error - dont contain settings for utilitie appl.
            if (TemplateSettings == null)
            {
                throw new NullReferenceException("Settings for utilites are null");
            }

            // Return string
            StringBuilder result = new StringBuilder();

            // The quoted names go into the SELECT clause, and the raw names below are used to
            // build file names.
            string schemaName = $"\"{(node.RealFullID).Owner}\"";
            string objectName = $"\"{(node.RealFullID).Name}\"";
            
            string schemaNameSecond = (node.RealFullID).Owner;
            string objectNameSecond = (node.RealFullID).Name;

            
            // The column flags decide the file type (IXF or DEL) and whether LOBS TO and XML TO
            // clauses are added.
            TableColumnsOptions options = FillColumnsOptions(node);

            string file = FormatFileName(schemaNameSecond, objectNameSecond, false, options);

            string path = TemplateSettings.ExportDataDirectory;

            // Later steps write through this reference, so a node that is not a CNS2Table_UDB
            // fails there.
            CNS2Table_UDB table = node as CNS2Table_UDB;
            
            // Adding \ in end of string
            if (!path.EndsWith("\\"))
            {
                // Example: an export directory "C:\data" becomes "C:\data\", and the replacement
                // below turns it into "%DATA_PATH%\" in the LOBS and XML clauses.
                path += "\\";
            }      
            
            result.Append(String.Format("EXPORT TO '{0}'", file));
            // OF DEL is written only when FileType returns the DEL export type, whose extension is
            // "del"; every other type gives IXF.
            result.Append(String.Format("\r\n\tOF {0}", (String.Compare(FileExtension(FileType(options)), DelFile) == 0) ? "DEL" : "IXF"));

            // Save file path in compare items
            if (ActionType == ScriptActionType.UtilitiesExportSchema)
            {
                // The Preserve fields are the ones NormalizePairs later copies to the first node
                // of each pair.
                table.ExportFileNamePreserve = file;
            }
            else
            {
                table.ExportFileNameMigrate = file;    
            }
            
            // Does table contain Lob column
            if (options.IsLobColumn)
            {
                result.Append(String.Format("\r\n\tLOBS TO '{0}'", path.Replace(TemplateSettings.ExportDataDirectory, "%DATA_PATH%")));
            }
            if (options.IsXmlColumn)
            {
                result.Append(String.Format("\r\n\tXML TO '{0}'", path.Replace(TemplateSettings.ExportDataDirectory, "%DATA_PATH%")));
            }

            // If need to save errors in file
            if (TemplateSettings.ImportMessagesToFile)
            {
                // For message file use same path
                string messagerFile = FormatFileName(schemaNameSecond, objectNameSecond, true, options);
                // The message file uses the same naming as the data file, plus a _MESSAGE suffix
                // and the txt extension.
                result.Append(String.Format("\r\n\tMESSAGES '{0}'", messagerFile));
                
                // Save file path in compare items
                if (ActionType == ScriptActionType.UtilitiesExportSchema)
                {
                    table.MessageFilePreserve = messagerFile;
                }
                else
                {
                    table.MessageFileMigrate = messagerFile;    
                }
            }

            // Writing column order in export script. With this order also create table statement
            string collectionOfColumns = String.Empty;
            List<string> columnsInTableOrder = new List<string>();
            foreach (ICNSNode column in table.Columns)
            {
                // Joins the quoted column names in table order with ", ", so columns A and B give
                // "A", "B".
                collectionOfColumns = String.IsNullOrEmpty(collectionOfColumns) ? String.Format("{0}", column.NameQuoted) : String.Format("{0}, {1}", collectionOfColumns, column.NameQuoted);
                columnsInTableOrder.Add(column.NameQuoted);
            }

            // Save file path in compare items
            if (ActionType == ScriptActionType.UtilitiesExportSchema)
            {
                table.ColumnsInExportForPreserve = columnsInTableOrder;
            }
            else
            {
                table.ColumnsInExportForMigrate = columnsInTableOrder;
            }

            // Example result: EXPORT TO '%DATA_PATH%\S_T_42.ixf' OF IXF, then SELECT "A", "B" FROM
            // "S"."T", followed by the root manager's statement delimiter.
            result.Append(String.Format("\r\n\tSELECT {0} FROM {1}.{2}", collectionOfColumns, schemaName, objectName));
            result.Append(RootManager.StatementDelimiter);

            return result;
        }

        /// <summary>
        /// Returns name of the file with correct extension
        /// </summary>
        /// <param name="schemaName">schema</param>
        /// <param name="objectName">table object name</param>
        /// <param name="isMessage">whether message file or not</param>
        /// <param name="options">options of the table columns</param>
        /// <returns>string</returns>
        private string FormatFileName(string schemaName, string objectName, bool isMessage, TableColumnsOptions options)
        {
            // Builds the file name from schema, table, a random number and the extension, checks
            // that name for existence in the real export directory, and returns it with the
            // %DATA_PATH% prefix instead of the directory.
            string path = string.Empty;
            string dir = TemplateSettings.ExportDataDirectory;

            if (dir == null)
            {
                Trace.TraceError("Path to utilities direcotory is null");
                throw new NullReferenceException();
            }

            if (!dir.EndsWith("\\"))
            {
                dir += "\\";
            }
            // Make path correct
            dir = GetCorrectString(dir, Path.GetInvalidPathChars());

            // Make correct dir
            if (!Directory.Exists(dir))
            {
                Trace.TraceInformation($"Path doesn't '{dir}' exist, creating...");
                // Creates the export directory on disk as a side effect of naming a file.
                Directory.CreateDirectory(dir);
            }

            int rnd;
            string fileName;
            // Get random naming while file already exist
            do
            {
                // Draws a new number on each pass until no file with that name exists. Example:
                // schema S, table T, number 42 and the EXPORT type give "S_T_42.ixf", returned as
                // "%DATA_PATH%\S_T_42.ixf".
                rnd = RandomGen.GetRandom();
                fileName = String.Format("{0}_{1}_{2}{3}.{4}", schemaName, objectName, rnd, isMessage ? "_MESSAGE" : string.Empty, isMessage ? FileExtension(ExportTypeMessage) : FileExtension(FileType(options)));
                // Make name of the file correct
                fileName = GetCorrectString(fileName, Path.GetInvalidFileNameChars());
            } while (File.Exists(String.Format("{0}{1}", dir, fileName)));

            // Default directory for db2looc utilities
            path = String.Format("{0}\\{1}", PathVar, fileName);

            return path;
        }

        #region Common

        /// <summary>
        /// Replace all uncorrect symbols in string
        /// </summary>
        /// <param name="linkToFileSystem">string for correcting</param>
        /// <param name="invalidCharacters">uncorrect characters</param>
        /// <returns></returns>
        private string GetCorrectString(string linkToFileSystem, char[] invalidCharacters)
        {
            // Replaces every character from the given set with '$', so a name that holds one of
            // Path.GetInvalidFileNameChars still gives a usable file name.
            foreach (char invalidChar in invalidCharacters)
            {
                if (linkToFileSystem.Contains(invalidChar))
                {
                    linkToFileSystem = linkToFileSystem.Replace(invalidChar, '$');
                }
            }
            return linkToFileSystem;
        }

        #endregion
    }
}
