/*
 * Generates DB2 SQL that copies a table's rows into a temporary table and later copies them back
 * into the table's new definition. Create sets the single shared instance, which is read through
 * Instance. Export writes a CREATE TABLE in a temporary schema followed by an INSERT … SELECT from
 * the source table. Import writes an INSERT into the target table that reads from the temporary
 * table, then drops that table and any LOB tablespaces. Export and Import find the same temporary
 * table name because both look it up by table id in _dictNames, and Import reads the LOB placement
 * that Export recorded in _lobInTableDb. GetScript emits the final DROPs for the temporary objects
 * and clears the shared instance, so it belongs after the last Import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using ColumnPair = System.Tuple<DorleRia.Schema.DB2.DBModel.CNS2Column, DorleRia.Schema.DB2.DBModel.CNS2Column>;

namespace DorleRia.Schema.DB2.DBModel
{
    public class TempData : IScriptAction
    {
        #region Fields
        /// <summary>
        /// Null until Create runs and set back to null by GetScript, so Instance and AddType fail
        /// outside that window.
        /// </summary>
        static TempData _instance;

        /// <summary>
        /// Each table id gets one temporary name for the life of the instance, which lets Import
        /// reach the table that Export created.
        /// </summary>
        readonly IDictionary<NodeId, string> _dictNames = new Dictionary<NodeId, string>();
        /// <summary>
        /// Maps old column names to new ones; Import replaces it with the target table's map, which
        /// may be null.
        /// </summary>
        IDictionary<string, string> _renamedColumns = new Dictionary<string, string>();

        readonly ICNSRootManager _rm;
        string _delimeter;
        string _tempSchema;
        string _tempDb;

        readonly IDictionary<NodeId, ICNSPair> _dictTypes = new Dictionary<NodeId, ICNSPair>();
        /// <summary>
        /// Tables whose LOB tablespaces were created inside the table's own database, so Import can
        /// qualify their DROP with that database.
        /// </summary>
        readonly ISet<NodeId> _lobInTableDb = new HashSet<NodeId>();
        #endregion
        #region Init
        public static TempData Instance { get { return _instance; } }

        public static void Create(ICNSRootManager rm)
        {
            _instance = new TempData(rm);
        }

        public static void AddType(ICNSPair pairType)
        {
            // Dictionary.Add throws when a pair with the same FullID has already been added.
            Instance._dictTypes.Add(pairType.FullID, pairType);
        }

        TempData(ICNSRootManager rm)
        {
            _rm = rm;
        }

        /// <summary>
        /// Read from settings once and cached; the statement terminator is followed by a blank line
        /// between statements.
        /// </summary>
        string Delimeter { get { return _delimeter ?? (_delimeter = _rm.PLSettings.GetOption(PlOptionIdx.DDL_DELIMETER) + "\r\n\r\n"); } }

        /// <summary>
        /// Generated once per instance, so every temporary table of a run shares one schema.
        /// </summary>
        string TempSchema { get { return _tempSchema ?? (_tempSchema = "TMP_" + CNSTextHelper.GenerateRandomChars(5)); } }

        /// <summary>
        /// Stays null until an export needs a temporary tablespace; a non-null value also tells
        /// later exports and GetScript that one exists.
        /// </summary>
        string TempTS { get; set; }

        string TempDb { get { return _tempDb ?? (_tempDb = CNSTextHelper.GenerateRandomChars(5)); } }

        static string GenerateTempName(string sName)
        {
            // For owner S and table T the result is "TMP_S_T_" followed by five random characters;
            // Export and Import both rely on that five-character random tail.
            return $"TMP_{sName}_{CNSTextHelper.GenerateRandomChars(5)}";
        }

        string GetTempName(NodeId id)
        {
            if( !_dictNames.ContainsKey(id) )
            {
                _dictNames.Add(id, GenerateTempName($"{id.Owner}_{id.Name}"));
            }

            return _dictNames[id];
        }

        void CreateTempTS(IScriptBuilder iSB)
        {
            TempTS = "TMP" + CNSTextHelper.GenerateRandomChars(5);
            // Runs at most once per instance, because Export only calls it while TempTS is null.
            iSB.Append("CREATE TABLESPACE " + Q(TempTS) + Delimeter);
        }
        #endregion

        string AfterRename(string name)
        {
            // A name absent from the map, or any name when no map is set, is returned unchanged.
            if(_renamedColumns == null || !_renamedColumns.ContainsKey(name))
            {
                return name;
            }

            return _renamedColumns[name];
        }

        string BeforeRename(string name)
        {
            if(_renamedColumns == null)
            {
                return name;
            }

            // Reverse lookup from new name to old name. SingleOrDefault throws if two old names
            // map to the same new name, and when there is no match the default pair's null Key
            // makes the method fall back to the given name.
            return _renamedColumns.SingleOrDefault(p => p.Value == name).Key ?? name;
        }

        #region Export
        public string Export(CNS2Table table)
        {
            var sb = new ScriptBuilder();
            Export(table, sb);
            return sb.ToString();
        }

        public void Export(CNS2Table table, IScriptBuilder iSB)
        {
            var tableTS = Q(table.TablespaceId);
            // Q returns null for a null id, so a table without a tablespace, or one whose
            // tablespace is scheduled to be dropped, is placed in the temporary tablespace.
            var useTempTS = tableTS == null || ((ICNSPairsContainer)_rm.GetRootPair()).FindPair(table.TablespaceId)?.WillDropped == true;
            if(!useTempTS)
            {
                var cnsTable_ZOS = table as CNS2Table_ZOS;
                if(cnsTable_ZOS != null)
                {
                    // z/OS tables in implicit or partitioned tablespaces also go to the temporary
                    // tablespace.
                    if(cnsTable_ZOS.TablespaceImplicit || cnsTable_ZOS.TablespacePartitioned)
                    {
                        useTempTS = true;
                    }
                }
            }

            if(useTempTS)
            {
                if(TempTS == null)
                {
                    CreateTempTS(iSB);
                }

                tableTS = Q(TempTS);
            }

            // Registers the temporary name so that a later Import for the same id reads from this
            // table.
            var strTemp = GetTempName(table.FullID);
            var tableSQL = Q(TempSchema) + "." + Q(strTemp);

            iSB.Append("CREATE TABLE " + tableSQL);

            var enumColumns = table.Columns.Cast<CNS2Column>();
            // Column definitions come from the flattened, unquoted expansion, with each name
            // quoted afterwards, so they line up one to one with the SELECT list built below.
            var columns = enumColumns.SelectMany(c => ExpandColumn(c, false)).Select(p => Q(p.Key) + " " + p.Value.ShortDefinition(null, QuotingTypeInd.ON)).ToArray();

            iSB.Append("(" + string.Join(", ", columns) + ")");
            iSB.Append(" IN " + tableTS);

            iSB.Append(Delimeter);

            if (table is CNS2Table_ZOS)
            {
                // Create aux tables for LOB columns ONLY if REQUIRED
                var lobColumns = table.Columns.Cast<CNS2Column_ZOS>().Where(c => c.RequiredAuxTable);

                foreach (var lobColumn in lobColumns)
                {
                    // The name is the random five-character tail plus SeqNo padded to three
                    // digits, so SeqNo 7 ends in "007"; Import rebuilds the same name to drop it.
                    var lobTableSpace = Q(strTemp.Substring(strTemp.Length - 5) + lobColumn.SeqNo.ToString("000"));
                    iSB.Append("CREATE LOB TABLESPACE " + lobTableSpace);
                    // Without a temporary tablespace, the LOB tablespace is created in the
                    // database that holds the table's tablespace, and the table is recorded so the
                    // DROP can be qualified the same way.
                    if (TempTS == null)
                    {
                        _lobInTableDb.Add(table.FullID);
                        iSB.Append(" IN " + Q(table.TablespaceId.Parent));
                    }

                    iSB.Append(Delimeter);

                    var auxTableName = Q(TempSchema) + "." + Q(strTemp + "_" + lobColumn.Name);
                    iSB.Append("CREATE AUX TABLE " + auxTableName + " IN ");
                    if (TempTS == null)
                    {
                        iSB.Append(Q(table.TablespaceId.Parent) + ".");
                    }
                    iSB.Append(lobTableSpace + " STORES " + tableSQL + " COLUMN " + Q(lobColumn.Name) + Delimeter);

                    iSB.Append("CREATE INDEX " + auxTableName + " ON " + auxTableName + Delimeter);
                }
            }

            if (table.IsMaskEnabled || table.IsRowPermissionEnabled)
            {
                // Column and row access control on the source table is deactivated before the
                // copy, but only when the server's major version is 10 or higher.
                if (_rm.ServerForExecute.Connection.ServerVersion.Major >= 10)
                {
                    iSB.Append("ALTER TABLE ");
                    iSB.Append(Q(table.FullID));
                    if (table.IsMaskEnabled)
                    {
                        iSB.Append("\r\n  DEACTIVATE COLUMN ACCESS CONTROL");
                    }
                    if (table.IsRowPermissionEnabled)
                    {
                        iSB.Append("\r\n  DEACTIVATE ROW ACCESS CONTROL");
                    }

                    iSB.Append(Delimeter);
                }
            }

            // The quoted expansion gives the SELECT list: UDT values are cast to their source
            // type, row type fields are flattened, and XML columns are left out, matching the
            // CREATE column list in order and count.
            columns = enumColumns.SelectMany(c => ExpandColumn(c, true)).Select(p => p.Key).ToArray();
            iSB.Append("INSERT INTO " + tableSQL + " SELECT " + string.Join(", ", columns) + " FROM " + Q(table.RealFullID) + Delimeter);
        }

        IEnumerable<KeyValuePair<string, CNS2Datatype>> ExpandColumn(CNS2Column column, bool useQuoting)
        {
            return ExpandColumn(column, useQuoting, null);
        }

        /// <summary>
        /// Flattens one column into (name, type) pairs. With useQuoting false the pairs serve as
        /// column definitions; with useQuoting true they serve as SELECT expressions. Only types
        /// that are scheduled to be dropped are rewritten.
        /// </summary>
        IEnumerable<KeyValuePair<string, CNS2Datatype>> ExpandColumn(CNS2Column column, bool useQuoting, string prefix)
        {
            var type = column.Datatype;
            NodeId typeID;
            ICNSPair cnsPair;
            switch(type.TypeInd)
            {
                case DataTypeInd.DISTINCT:
                    // Only definitions change here: a distinct type that will be dropped becomes
                    // its base type, while the SELECT side falls through and reads the column as
                    // it is.
                    if(!useQuoting)
                    {
                        typeID = type.Custom;
                        cnsPair = ((ICNSPairsContainer)_rm.GetRootPair()).FindPair(typeID);
                        if(cnsPair?.WillDropped == true)
                        {
                            var newType = type.Clone();
                            newType.TypeInd = newType.BaseTypeInd;

                            return Enumerable.Repeat(new KeyValuePair<string, CNS2Datatype>(prefix + column.Name, newType), 1);
                        }
                    }
                    break;
                case DataTypeInd.UDT:
                    typeID = type.Custom;
                    cnsPair = ((ICNSPairsContainer)_rm.GetRootPair()).FindPair(typeID);
                    if(cnsPair?.WillDropped == true)
                    {
                        var typeSQL = (CNS2StructuredType_UDB)cnsPair.NodeSecond;

                        // On the SELECT side the value is cast to the structured type's source
                        // type; on the definition side only the plain name is kept.
                        var strColumn = useQuoting ? "CAST(" + prefix + Q(column.Name) + " AS " + typeSQL.SourceType.ShortDefinition(null, QuotingTypeInd.ON) + ")" : prefix + column.Name;

                        return Enumerable.Repeat(new KeyValuePair<string, CNS2Datatype>(strColumn, typeSQL.SourceType), 1);
                    }

                    break;
                case DataTypeInd.ROWTYPE:
                    var prettiID = type.Custom;
                    var cnsPairStructured = (CNS2PairStructuredType)((ICNSPairsContainer)_rm.GetRootPair()).FindPair(prettiID);
                    if(cnsPairStructured?.WillDropped == true)
                    {
                        var rowTypeSQL = cnsPairStructured.NodeSecond;

                        // The prefix adds "..", so a row type column R with fields X and Y expands
                        // to R..X and R..Y, and nested row types add further segments.
                        prefix += (useQuoting ? Q(column.Name) : column.Name) + "..";
                        return rowTypeSQL.Columns.Cast<CNS2Column>().SelectMany(c => ExpandColumn(c, useQuoting, prefix));
                    }
                    break;
                case DataTypeInd.XML:
                    // XML columns are dropped from both lists, and Import excludes them as well.
                    return Enumerable.Empty<KeyValuePair<string, CNS2Datatype>>();
            }

            var strColumnName = prefix + (useQuoting ? Q(column.Name) : column.Name);
            return Enumerable.Repeat(new KeyValuePair<string, CNS2Datatype>(strColumnName, type), 1);
        }
        #endregion

        #region Import
        public string Import(CNS2Table from, CNS2Table to)
        {
            var sb = new ScriptBuilder();
            Import(from, to, sb);
            return sb.ToString();
        }

        public void Import(CNS2Table from, CNS2Table to, IScriptBuilder iSB)
        {
            // This map also drives every AfterRename and BeforeRename call made during this
            // import.
            _renamedColumns = to.RenamedColumns;
            // ReSharper disable ConvertMethodToExtensionMethod
            var info = (from c in @from.Columns.Cast<CNS2Column>()
                       where c.Datatype.TypeInd != DataTypeInd.XML
                       join c2 in to.Columns.Cast<CNS2Column>().Where(c => !(c is CNS2Column_UDB) || (c.GenerateType != CNS2Column.GenerateTypeInd.RowChangeTimestamp)) on AfterRename(c.Name) equals c2.Name
                       select new ColumnPair(c, c2)).ToList();

            string strTemp = GetTempName(from.FullID);
            string tableSQL = Q(TempSchema) + "." + Q(strTemp);

            // When no column matches, the INSERT is skipped but the temporary table is still
            // dropped.
            if (info.Any())
            {
                iSB.Append("INSERT INTO " + Q(to.FullID) + " (");

                // A target name that BeforeRename maps back to a different name is written without
                // quoting; every other name is quoted.
                var colNamesSQL = info.Select(c => _renamedColumns == null || BeforeRename(c.Item2.Name) == c.Item2.Name ? Q(c.Item2.Name) : c.Item2.Name).ToArray();
                iSB.Append(string.Join(", ", colNamesSQL));
                iSB.Append(") SELECT ");

                // Maps each flattened temporary-table column name to its stored type; ToDictionary
                // throws if two expansions produce the same key.
                var dictTypes = info.SelectMany(c => ExpandColumn(c.Item1, false)).ToDictionary(p => p.Key, p => p.Value);
                var valuesSQL = info.Select(c => CollapseColumn(c.Item2, dictTypes)).ToArray();
                iSB.Append(string.Join(", ", valuesSQL));

                iSB.Append(" FROM " + tableSQL + Delimeter);
            }

            iSB.Append("DROP TABLE " + tableSQL + Delimeter);

            if (from is CNS2Table_ZOS)
            {
                // Drop tablespaces of LOB columns
                var lobColumns = from.Columns.Cast<CNS2Column_ZOS>().Where(c => c.RequiredAuxTable);
                foreach (var lobColumn in lobColumns)
                {
                    var lobTableSpace = Q(strTemp.Substring(strTemp.Length - 5) + lobColumn.SeqNo.ToString("000"));
                    iSB.Append("DROP TABLESPACE ");
                    // Qualified with the database only when Export created the LOB tablespace
                    // there.
                    if (_lobInTableDb.Contains(from.FullID))
                    {
                        iSB.Append(Q(from.TablespaceId.Parent) + ".");
                    }
                    iSB.Append(lobTableSpace + Delimeter);
                }
            }
        }

        string CollapseColumn(CNS2Column column, Dictionary<string, CNS2Datatype> dictTypes)
        {
            return CollapseColumn(column, dictTypes, null);
        }

        /// <summary>
        /// Builds the value expression for one target column from the temporary table: a
        /// constructor chain for row types, a typed NULL when there is no source column, the column
        /// itself when the types match, and otherwise a UDT function call or a CAST.
        /// </summary>
        string CollapseColumn(CNS2Column column, Dictionary<string, CNS2Datatype> dictTypes, string prefix)
        {
            CNS2Datatype type = column.Datatype;
            switch(type.TypeInd)
            {
                case DataTypeInd.ROWTYPE:
                    var prettiID = type.Custom;
                    var cnsPairStructured = (CNS2PairStructuredType)((ICNSPairsContainer)_rm.GetRootPair()).FindPair(prettiID);
                    if(cnsPairStructured?.WillDropped == true)
                    {
                        var rowTypeSQL = cnsPairStructured.NodeFirst ?? cnsPairStructured.NodeSecond;
                        // For row type column R with fields X and Y this yields the quoted type id
                        // followed by ..X(…)..Y(…), where each argument is collapsed from the
                        // temporary column R..X or R..Y.
                        var strConstructors = rowTypeSQL.Columns.Cast<CNS2Column>().Select(c => ".." + Q(c.Name) + "(" + CollapseColumn(c, dictTypes, prefix + column.Name + "..") + ")").ToArray();
                        return Q(rowTypeSQL.FullID) + string.Join("", strConstructors);
                    }

                    break;
            }

            // Maps the target name back to its source name, which is the name the temporary table
            // used.
            var strColumn = BeforeRename(prefix + column.Name);
            if (!dictTypes.ContainsKey(strColumn))
            {
                // A target column with no source column is filled with NULL cast to its type.
                return "CAST(NULL AS " + type.ShortDefinition(null, QuotingTypeInd.ON) + ")";
            }

            // Matching types are copied directly, and so is GRAPHIC when the executing server is
            // DB2 for z/OS.
            if (CNS2DatatypeExt.Compare(dictTypes[strColumn], type, null) || (type.TypeInd == DataTypeInd.GRAPHIC && _rm.ServerForExecute.DBType == DBInd.DB2ZOS))
            {
                return Q(strColumn);
            }

            if (type.TypeInd == DataTypeInd.UDT)
            {
                // A UDT value is rebuilt by calling the function named after the type's custom id.
                return CNSTextHelper.QuoteDouble(type.Custom) + "(" + Q(strColumn) + ")";
            }

            return "CAST(" + Q(strColumn) + " AS " + type.ShortDefinition(null, QuotingTypeInd.ON) + ")";

        }

        #endregion
        #region IScriptAction Members

        public ICNSPair Pair { get { return null; } }

        public IList<string> GetScript()
        {
            var sb = new ScriptBuilder(true);
            // The schema is dropped only if it was generated and the database type is DB2CMAP.
            if (_tempSchema != null && _rm.DBType == DBInd.DB2CMAP)
            {
                sb.Append("DROP SCHEMA " + Q(TempSchema) + " RESTRICT" + Delimeter);
            }

            if (TempTS != null)
            {
                sb.Append("DROP TABLESPACE " + Q(TempTS) + Delimeter);
            }

            if (_tempDb != null)
            {
                sb.Append("DROP DATABASE " + Q(TempDb) + Delimeter);
            }

            // Clears the shared instance, so Create has to run again before any further use.
            _instance = null;

            return sb.BuiltScriptList;
        }

        public IEnumerable<string> Messages { get { yield break; } }

        public ScriptActionType ActionType { get { return ScriptActionType.General; } }
        #endregion

        string Q(string value)
        {
            // Quoting depends on whether the SQL_KEYWORDS_REPLACE_CASE option equals ON, and the
            // option is read again on every call.
            var useQuote = object.Equals(_rm.PLSettings.GetOption(PlOptionIdx.SQL_KEYWORDS_REPLACE_CASE), QuotingTypeInd.ON);
            return CNSTextHelper.Quote(value, useQuote);
        }

        string Q(NodeId id)
        {
            if (id == null)
            {
                // The null result is what Export checks to detect a table that has no tablespace.
                return null;
            }

            var useQuote = object.Equals(_rm.PLSettings.GetOption(PlOptionIdx.SQL_KEYWORDS_REPLACE_CASE), QuotingTypeInd.ON);
            return CNSTextHelper.Quote(id, useQuote);
        }
    }
}
