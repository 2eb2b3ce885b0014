/*
 * Generates DB2 for z/OS LOAD utility control text for the tables in a list of compared object
 * pairs. TreeOfObjectsForUtilitie groups tables and indexes by tablespace id, and
 * GenerateFinalScript calls ProcessZosDataLoad once per group. ProcessZosDataLoad writes the
 * input, sort work, error, map and discard template text, then the LOAD DATA options, then one
 * INTO TABLE block per table through ProcessTableLoad, ProcessInsert and FormatColumn. ActionType
 * decides which side of each pair is the source table and which side is the load target; the
 * target is used for column renames and TRUNCATE. A template counter passed by ref through every
 * template call numbers the DD names in the order they are generated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad;
using Quest.Toad.DB2Utility;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    /// <summary>
    /// Builds LOAD scripts from the pair list and action type held by the base class. The lookup
    /// type parameter is the tablespace grouping that TreeOfObjectsForUtilitie returns.
    /// </summary>
    sealed class LoadZosUtil : CommonZosUtil<ILookup<NodeId, ICNSNode>>
    {
        public LoadZosUtil(IList<ICNSPair> pairs, ScriptActionType action)
            : base(pairs, action)
        {
            System.Diagnostics.Trace.TraceInformation("Import z/OS utilitie");
        }

        /// <summary>
        /// Builds one complete LOAD statement for a tablespace group, ending with the statement
        /// delimiter. It returns null when the group holds no z/OS table, for example a group of
        /// indexes only, so the group adds nothing to the final script.
        /// </summary>
        private string ProcessZosDataLoad(IGrouping<NodeId, ICNSNode> group)
        {
            if (!group.OfType<CNS2Table_ZOS>().Any())
                return null;

            var sb = new StringBuilder();

            // Without the template settings option, a single comment line is returned in place of
            // the script.
            var template = (UtilTemplateSettings)RootManager.PLSettings.GetOption(PlOptionIdx.Db2EPTemplate);
            if (template == null)
            {
                sb.Append("-- Can't load settings for LOAD");
                return sb.ToString();
            }
            bool hasPart = false;
            var firstTable = group.OfType<CNS2Table_ZOS>().First();
            // In SchemaFull mode the template container is keyed by the first table's
            // RealTablespace, with the flag passed along. Otherwise it is keyed by the group's
            // tablespace id.
            var changeFlag = ActionType == ScriptActionType.SchemaFull;
            var ts = changeFlag ? firstTable.RealTablespace : group.Key;
            TemplateContaner cont = TemplateContaner.GetOrCreate(RootManager, changeFlag, ts);
            var inTemplate = cont.Template;
            bool doParallelIn = false;
            string inddnstr = inTemplate.ProcessINDDN();
            // Per-partition input is used only when the template does not force a sequential load
            // and the INDDN text contains an "&PA" placeholder.
            doParallelIn = (!inTemplate.NeedSeqLoad && inddnstr.Contains("&PA"));
            int templCount = inTemplate.Counter;
            // Only partitioned tables are visited here. In parallel mode each partition gets its
            // own INDDN text, with "&PART." and "&PA." replaced by the five-digit partition
            // number; index 2 gives "00003". After each append, the next INDDN text and counter
            // are fetched from the template.
            foreach (var table in group.OfType<CNS2Table_ZOS>().Select(table => new { table, part = table.Partitioning.Partitions.Count > 0 }).Where(a => a.part).Select(a => a.table))
            {
                hasPart = true;
                if (doParallelIn)
                {
                    for (int i = 0; table.Partitioning.Partitions.Count > i; i++)
                    {
                        string tmpInddnstr = inddnstr.Replace("&PART.", (i + 1).ToString("00000"));
                        tmpInddnstr = tmpInddnstr.Replace("&PA.", (i + 1).ToString("00000"));
                        sb.Append(tmpInddnstr);
                        inddnstr = inTemplate.ProcessINDDN();
                        templCount = inTemplate.Counter;
                    }
                }
            }
            // If no per-partition text was written, because no table is partitioned or input is
            // not parallel, the single INDDN text is used. The counter is raised by one to cover
            // it.
            if (sb.Length == 0)
            {
                sb.Append(string.Format("{0}", inddnstr));
                templCount++;
            }

            // SORTIN
            var sortin = new LightTemplate(RootManager);
            // SORTIN and SORTOUT each advance templCount. Their DdName values are read later for
            // the WORKDDN option.
            var sortinstr = sortin.ProcessTemplate(RootManager, group.Key, template.LOAD_SORTIN_Template, Db2ZosTemplateInfo.SYSUT1, ref templCount);
            sb.Append(sortinstr);

            // SORTOUT
            var sortout = new LightTemplate(RootManager);
            var sortoutstr = sortout.ProcessTemplate(RootManager, group.Key, template.LOAD_SORTOUT_Template, Db2ZosTemplateInfo.SORTOUT, ref templCount);
            sb.Append(sortoutstr);

            // The error, map and discard templates are created here, so the option section below
            // can read each DdName under the same setting that produced its text.
            var error = new LightTemplate(RootManager);
            var map = new LightTemplate(RootManager);
            var discard = new LightTemplate(RootManager);
            if (template.LOAD_SaveErrors)
            {
                var errorstr = error.ProcessTemplate(RootManager, group.Key, template.LOAD_Error_Template, Db2ZosTemplateInfo.ERRDDN, ref templCount);
                sb.Append(errorstr);
            }
            if (template.LOAD_SaveMapErrors)
            {
                var mapstr = map.ProcessTemplate(RootManager, group.Key, template.LOAD_Map_Template, Db2ZosTemplateInfo.MAPDDN, ref templCount);
                sb.Append(mapstr);
            }
            bool doParallelDisc = false;
            // discTemplCount keeps the counter value from just before the discard template is
            // processed. ProcessTableLoad numbers per-partition DISCARDDN names from it.
            int discTemplCount = 0;
            if (template.LOAD_SaveDiscard)
            {
                discTemplCount = templCount;
                var discountstr = discard.ProcessTemplate(RootManager, group.Key, template.LOAD_Discard_Template, Db2ZosTemplateInfo.DISCARDDN, ref templCount);
                // Discard text is split per partition only when it carries an "&PA" placeholder
                // and the input is already split per partition.
                doParallelDisc = discountstr.Contains("&PA") && doParallelIn;
                bool hasDisc = false;
                foreach (var table in group.OfType<CNS2Table_ZOS>().Select(table => new { table, part = table.Partitioning.Partitions.Count > 0 }).Where(a => a.part).Select(a => a.table))
                {
                    if (doParallelDisc)
                    {
                        hasDisc = true;
                        for (int i = 0; table.Partitioning.Partitions.Count > i; i++)
                        {
                            string tmpDiscountstr = discountstr.Replace("&PART.", (i + 1).ToString("00000"));
                            tmpDiscountstr = tmpDiscountstr.Replace("&PA.", (i + 1).ToString("00000"));
                            sb.Append(tmpDiscountstr);
                            discountstr = discard.ProcessTemplate(RootManager, group.Key, template.LOAD_Discard_Template, Db2ZosTemplateInfo.DISCARDDN, ref templCount);
                        }
                    }
                }
                // When no per-partition discard text was written, the single discard text is
                // appended once.
                if (!hasDisc)
                {
                    sb.Append(discountstr);
                }
            }

            // LOAD cmd
            sb.Append("LOAD DATA\r\n");
            // The statement-level INDDN is written only when input is not split per partition. In
            // split mode each PART clause names its own input DD.
            if (!hasPart || (hasPart && !doParallelIn))
            {
                sb.Append(string.Format("\tINDDN {0}\r\n", inTemplate.InDDN));
            }
            // The UseRESUMENO option chooses between RESUME NO REPLACE and RESUME YES.
            sb.Append(RootManager.PLSettings.GetBoolean(PlOptionIdx.UseRESUMENO)
                ? "\tRESUME NO REPLACE\r\n"
                : "\tRESUME YES\r\n");
            // With LOG NO and SetCopyPending, the line ends after LOG NO. Without SetCopyPending,
            // " NOCOPYPEND" is appended with no line break, so the WORKDDN text continues on that
            // line.
            sb.Append(template.LOAD_Log ? "\tLOG YES\r\n" : string.Format("\tLOG NO{0}", template.LOAD_SetCopyPending ? "\r\n" : " NOCOPYPEND"));
            sb.Append(string.Format("\tWORKDDN({0},{1})\r\n", sortin.DdName, sortout.DdName));
            // A sequential load forces SORTKEYS 0. Otherwise SORTKEYS is written only with
            // SortIXParallel, and it takes the NumSortWork value.
            if (inTemplate.NeedSeqLoad)
            {
                sb.Append(string.Format("\tSORTKEYS 0\r\n"));
            }
            else if (template.LOAD_SortIXParallel)
            {
                sb.Append(string.Format("\tSORTKEYS {0}\r\n", template.LOAD_NumSortWork));
            }
            if (template.LOAD_SaveErrors)
            {
                sb.Append(string.Format("\tERRDDN {0}\r\n", error.DdName));
            }
            if (template.LOAD_SaveMapErrors)
            {
                sb.Append(string.Format("\tMAPDDN {0}\r\n", map.DdName));
            }
            if (template.LOAD_SaveDiscard)
            {
                if (!hasPart || (hasPart && !doParallelIn))
                {
                    sb.Append(string.Format("\tDISCARDDN {0}\r\n", discard.DdName));
                }
            }
            if (!String.IsNullOrEmpty(template.LOAD_SortDEVT))
            {
                sb.Append(string.Format("\tSORTDEVT {0}\r\n", template.LOAD_SortDEVT));
            }
            // SORTNUM is written only for a positive NumSortWork.
            if (template.LOAD_NumSortWork > 0)
            {
                sb.Append(string.Format("\tSORTNUM {0}\r\n", template.LOAD_NumSortWork));
            }
            // The encoding comes from the first table in the group. When its enum value is
            // nonzero, the enum's name is written as an option line.
            var tbl2007 = group.OfType<CNS2Table_ZOS>().FirstOrDefault();
            if (tbl2007 != null)
            {
                if ((int)tbl2007.Encoding != 0)
                {
                    sb.Append(String.Format("\t{0}\r\n", tbl2007.Encoding));
                }
            }

            // This flag is shared by all tables in the group. Once it is set, later tables are not
            // checked, so at most one IDENTITYOVERRIDE line is written per LOAD statement. The
            // flag is also set when a table's pair will be created, which ends checking without
            // writing the line.
            bool hasIdentityColumn = false;
            foreach (var node in group.OfType<CNS2Table_ZOS>())
            {
                var str = String.Empty;
                var table = (CNS2Table_ZOS)node;
                #region create IDENTITYOVERRIDE
                if (!hasIdentityColumn)
                {
                    foreach (var column in table.Columns)
                    {
                        if (hasIdentityColumn)
                            break;

                        if (((CNS2Column_ZOS)column).IsIdentity && !hasIdentityColumn)
                        {
                            var valueForOverride = false;
                            // For reverse and full scripts the pair is matched on its first node,
                            // falling back to the second; other actions match the other way round.
                            // Only the first matching pair is examined, because each loop ends
                            // with break.
                            if (ActionType == ScriptActionType.CreateReverseScript || ActionType == ScriptActionType.SchemaFull)
                                foreach (var pair in Pairs.Where(cnsPair => (cnsPair.NodeFirst ?? cnsPair.NodeSecond).Equals(table)))
                                {
                                    var t = pair as CNS2PairTable_ZOS;
                                    if (t.WillCreated)
                                    {
                                        hasIdentityColumn = true;
                                        break;
                                    }
                                    for (var i = 0; i < t.Columns.Count; i++)
                                    {
                                        if ((t.Columns[i].NodeFirst ?? pair.NodeSecond).Equals(column))
                                        {
                                            // The override is wanted when the identity column's
                                            // pair will not be created, meaning the column already
                                            // exists. If several column pairs match, the last
                                            // match decides.
                                            valueForOverride = !t.Columns[i].WillCreated;
                                        }
                                    }
                                    break;
                                }
                            else
                                foreach (var pair in Pairs.Where(cnsPair => (cnsPair.NodeSecond ?? cnsPair.NodeFirst).Equals(table)))
                                {
                                    var t = pair as CNS2PairTable_ZOS;
                                    if (t.WillCreated)
                                    {
                                        hasIdentityColumn = true;
                                        break;
                                    }
                                    for (var i = 0; i < t.Columns.Count; i++)
                                    {
                                        if ((t.Columns[i].NodeSecond ?? t.NodeSecond).Equals(column))
                                        {
                                            valueForOverride = !t.Columns[i].WillCreated;
                                        }
                                    }
                                    break;
                                }
                            if (valueForOverride)
                            {
                                str = String.Format("\tIDENTITYOVERRIDE\r\n");
                                hasIdentityColumn = true;
                            }
                        }
                    }
                }
                #endregion
                // The IDENTITYOVERRIDE line, when present, goes directly before that table's INTO
                // TABLE text.
                if (String.IsNullOrWhiteSpace(str))
                {
                    sb.Append(ProcessTableLoad(node, doParallelIn, doParallelDisc, discTemplCount));
                }
                else
                {
                    sb.Append(String.Format("{0}{1}", str, ProcessTableLoad(node, doParallelIn, doParallelDisc, discTemplCount)));
                }
            }
            sb.Append(RootManager.StatementDelimiter);
            return sb.ToString();
        }

        /// <summary>
        /// Emits one INTO TABLE block per partition, numbered from 1, when the table is partitioned
        /// and input is split per partition. Otherwise it emits a single block with partition 0,
        /// meaning no PART clause. The discard number rises by one per partition; with three
        /// partitions and a start of 5 the blocks use 5, 6 and 7. The number is passed by value, so
        /// every table in the group starts from the same value.
        /// </summary>
        private string ProcessTableLoad(ICNSNode tableNode, bool doParallelIn, bool doParallelDisc, int discTemplCount)
        {
            var sb = new StringBuilder();
            var table = (CNS2Table_ZOS)tableNode;
            var hasPartitions = table.Partitioning.Partitions.Count > 0;
            if (hasPartitions && doParallelIn)
            {
                for (int parts = 0; table.Partitioning.Partitions.Count > parts; parts++)
                {
                    sb.Append(parts == 0
                        ? ProcessInsert(table, parts + 1, doParallelDisc, discTemplCount)
                        : String.Format("\r\n{0}", ProcessInsert(table, parts + 1, doParallelDisc, discTemplCount)));
                    discTemplCount++;
                }
            }
            else
            {
                sb.Append(ProcessInsert(table, 0, false, 0));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds one INTO TABLE block: optional FORMAT SPANNED YES, the target table, an optional
        /// PART clause with its DD names, the WHEN record filter and the field list.
        /// </summary>
        private string ProcessInsert(CNS2Table_ZOS table, int partition, bool doParallelDisc, int discTemplCount)
        {
            var sb = new StringBuilder();
            var isSpannedYes = false;
            foreach (CNS2Column_ZOS col in table.Columns)
            {
                // Spanned format is chosen as soon as any column on a server with major version 10
                // or later needs an auxiliary table or is a ROWID.
                if (col.Connection.ServerVersion.Major >= 10)
                {
                    if (col.RequiredAuxTable || col.Datatype.BaseTypeInd == DataTypeInd.ROWID)
                    {

                        isSpannedYes = true;
                        break;
                    }
                }
            }
            if (isSpannedYes)
            {
                sb.Append("\tFORMAT SPANNED YES\r\n");
            }
            // Partition 0 writes no PART clause. Partition n writes PART n and an input DD name
            // ending in n + 1, so partition 2 is paired with suffix 3. In split discard mode,
            // DISCARDDN uses the number supplied by ProcessTableLoad.
            if (partition == 0)
            {
                sb.Append(String.Format("\tINTO TABLE ({0}.{1})\r\n\tIGNOREFIELDS YES\r\n",
                        table.ParentSchema.NameQuoted, table.NameQuoted));
            }
            else if (!doParallelDisc)
            {
                sb.Append(String.Format("\tINTO TABLE ({0}.{1})\r\n\tIGNOREFIELDS YES\r\n\tPART {2}\r\n\tINDDN TOAD{3}\r\n", 
                        table.ParentSchema.NameQuoted, table.NameQuoted, partition, partition + 1));
            }
            else
            {
                sb.Append(String.Format("\tINTO TABLE ({0}.{1})\r\n\tIGNOREFIELDS YES\r\n\tPART {2}\r\n\tINDDN TOAD{3}\r\n\tDISCARDDN TOAD{4}\r\n", 
                        table.ParentSchema.NameQuoted, table.NameQuoted, partition, partition + 1, discTemplCount));
            }
            // Only records whose first two bytes equal the table's ObjId in hex are loaded. The
            // hex is left-padded to four digits, so ObjId 26 becomes "001A". HEADER_RSVRD then
            // consumes those two bytes as a CHAR(2) field.
            string hex = string.Format("{0:X}", table.ObjId).PadLeft(4, '0');
            sb.Append(String.Format("\tWHEN (00001:00002 = X'{0}')", hex));
            sb.Append("\r\n (HEADER_RSVRD POSITION(*) CHAR(2),\r\n");
            // The load table is the opposite side of the first pair that matches this table,
            // chosen by action type as in the identity check. It stays null when no pair matches,
            // and then no rename or truncation applies.
            CNS2Table loadTable = null;
            if (ActionType == ScriptActionType.CreateReverseScript || ActionType == ScriptActionType.SchemaFull)
            {
                foreach (var p in Pairs.Where(cnsPair => (cnsPair.NodeFirst ?? cnsPair.NodeSecond).Equals(table)))
                {
                    loadTable = p.NodeSecond as CNS2Table;
                    break;
                }
            }
            else
            {
                foreach (var p in Pairs.Where(cnsPair => (cnsPair.NodeSecond ?? cnsPair.NodeFirst).Equals(table)))
                {
                    loadTable = p.NodeFirst as CNS2Table;
                    break;
                }
            }
            // In spanned format, ordinary columns are written first, each followed by a comma.
            // Aux-table and ROWID columns are moved to the end, and the list is closed after the
            // last of them by comparing quoted names. No load-table column is passed here, so no
            // TRUNCATE is added in this branch.
            if (isSpannedYes)
            {
                var exceptionColumns = new List<CNS2Column_ZOS>();
                foreach (CNS2Column_ZOS column in table.Columns)
                {
                    if (column.RequiredAuxTable || column.Datatype.BaseTypeInd == DataTypeInd.ROWID)
                    {
                        exceptionColumns.Add(column);
                    }
                    else
                    {
                        var newColName = RenamedColumn(loadTable, column);
                        sb.Append(String.Format("{0},\r\n", FormatColumn(table, column, newColName, column.SeqNo)));
                    }
                }
                foreach (var column in exceptionColumns)
                {
                    var newColName = RenamedColumn(loadTable, column);
                    sb.Append(String.Format("{0}{1}", FormatColumn(table, column, newColName, column.SeqNo), column.NameQuoted != exceptionColumns.Last().NameQuoted ? ",\r\n" : ")"));
                }
            }
            else
            {
                // The list is closed when a column's SeqNo is not less than the column count; with
                // four columns numbered 1 to 4, the fourth gets ")". The load table's column with
                // the same FullID, if any, is passed on for the truncation check.
                foreach (CNS2Column_ZOS column in table.Columns)
                {

                    var newColName = RenamedColumn(loadTable, column);
                    var newColumn = (loadTable != null && loadTable.Columns.ContainsKey(column.FullID)) 
                                        ? loadTable.Columns[column.FullID] as CNS2Column_ZOS
                                        : null;
                    sb.Append(String.Format("{0}{1}", FormatColumn(table, column, newColName, column.SeqNo, newColumn), column.SeqNo < table.Columns.Count ? ",\r\n" : ")"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns one field line. The field name is DSN_ROWID for a generated-always timestamp,
        /// the column's own quoted name when no rename exists, and otherwise the quoted new name.
        /// The type text depends on the base type, and " MIXED" is added for the MIXED subtype in
        /// every case except DECIMAL and ROWID.
        /// </summary>
        private String FormatColumn(CNS2Table_ZOS tableZos, CNS2Column_ZOS column, String newColName, int seq, CNS2Column_ZOS newColumn = null)
        {
            String datatype;
            string quotedColumn = string.Empty;
            if (column.Datatype.BaseTypeInd == DataTypeInd.TIMESTAMP && column.GeneratedAlways == true)
            {
                quotedColumn = "DSN_ROWID";
            }
            else if (newColName == string.Empty)
            {
                quotedColumn = column.NameQuoted;
            }
            else
            {
                quotedColumn = CNSTextHelper.Quote(newColName, true);
            }
            switch (column.Datatype.BaseTypeInd)
            {
                case DataTypeInd.DECIMAL:
                    datatype = string.Format("POSITION(*) DEC");
                    break;
                case DataTypeInd.ROWID:
                    datatype = string.Format("POSITION(*) ROWID");
                    break;
                case DataTypeInd.CHAR:
                    datatype = string.Format("POSITION(*) {0}{1}", DataTypeInd.CHAR.ToString().ToUpper(),
                                             column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                 ? " MIXED"
                                                 : string.Empty);
                    break;
                case DataTypeInd.FLOAT:
                    datatype = string.Format("POSITION(*) FLOAT(53){0}", column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                             ? " MIXED"
                                                                             : string.Empty);
                    break;
                case DataTypeInd.TIMESTAMP:
                    datatype = string.Format("POSITION(*) TIMESTAMP WITH TIME ZONE EXTERNAL{0}", column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                                                ? " MIXED"
                                                                                                : string.Empty);
                    break;
                case DataTypeInd.INT:
                    datatype = string.Format("POSITION(*) {0}{1}", "INT", column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                              ? " MIXED"
                                                                              : string.Empty);
                    break;
                case DataTypeInd.BOOL:
                    datatype = string.Format("POSITION(*) {0}{1}", "BOOL", column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                              ? " MIXED"
                                                                              : string.Empty);
                    break;
                case DataTypeInd.GRAPHIC:
                    // GRAPHIC is written as CHAR followed by its precision in parentheses;
                    // precision 10 gives "POSITION(*) CHAR (10)".
                    datatype = string.Format("POSITION(*) {0}{1} ({2})", "CHAR", column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                              ? " MIXED"
                                                                              : string.Empty, column.Datatype.Precision);
                    break;
                case DataTypeInd.VARGRAPHIC:
                    datatype = string.Format("POSITION(*) {0}{1}", "VARGRAPHIC", column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                              ? " MIXED"
                                                                              : string.Empty);
                    break;
                case DataTypeInd.VARCHAR:
                    datatype = string.Format("POSITION(*) {0}{1}", "VARCHAR", column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                              ? " MIXED"
                                                                              : string.Empty);
                    break;
                // LOB types are written as EXTERNAL with no POSITION clause.
                case DataTypeInd.BLOB:
                case DataTypeInd.DBCLOB:
                case DataTypeInd.CLOB:
                    datatype = string.Format("{0}{1} EXTERNAL", column.Datatype.BaseTypeInd.ToString().ToUpper(), column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                ? " MIXED"
                                                                : string.Empty);
                    break;
                case DataTypeInd.XML:
                    datatype = string.Format("{0} POSITION(*) {1}{2}", column.Datatype.BaseTypeInd.ToString().ToUpper(), column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                        ? " MIXED"
                                                                        : string.Empty, column.Datatype.Precision);
                    break;
                default:
                    datatype = string.Format("{0} POSITION(*){1}", column.Datatype.BaseTypeInd.ToString().ToUpper(), column.Datatype.Subtype == CNS2Datatype.SubtypeInd.MIXED
                                                                     ? " MIXED"
                                                                     : string.Empty);
                    break;

            }
            // TRUNCATE is added only when a load-table column exists and TrucateDatatype reports a
            // shrinking character, graphic or LOB type.
            if (newColumn != null && TrucateDatatype(column.Datatype, newColumn.Datatype))
            {
                datatype += " TRUNCATE";
            }
            // A nullable column is preceded by a one-byte indicator field named from seq, so seq 3
            // gives NULL_3. The column then gets NULLIF when the Default enum value is 0 and
            // DEFAULTIF otherwise, both testing that indicator against X'FF'.
            if (!column.NotNullable)
            {
                var nullIndicator = string.Format("NULL_{0}", seq);
                if ((int)column.Default == 0)
                {
                    return string.Format("\t{0} POSITION(*) CHAR(1),\r\n\t{1} {2}\r\n\t\tNULLIF({3})=X'FF'", nullIndicator, quotedColumn, datatype, nullIndicator);
                }
                else
                {
                    return string.Format("\t{0} POSITION(*) CHAR(1),\r\n\t{1} {2}\r\n\t\tDEFAULTIF({3})=X'FF'", nullIndicator, quotedColumn, datatype, nullIndicator);
                }
            }
            return string.Format("\t{0} {1}", quotedColumn, datatype);
        }

        /// <summary>
        /// Returns true only when the new precision is smaller and the original base type is one of
        /// the seven character, graphic or LOB types listed. VARCHAR(100) to VARCHAR(50) gives
        /// true; DECIMAL, or an equal or larger precision, gives false.
        /// </summary>
        private Boolean TrucateDatatype(CNS2Datatype datatype, CNS2Datatype newDatatype)
        {
            if (newDatatype.Precision < datatype.Precision)
            {
                switch (datatype.BaseTypeInd)
                {
                    case DataTypeInd.CHAR:
                    case DataTypeInd.VARCHAR:
                    case DataTypeInd.BLOB:
                    case DataTypeInd.CLOB:
                    case DataTypeInd.DBCLOB:
                    case DataTypeInd.GRAPHIC:
                    case DataTypeInd.VARGRAPHIC:
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the column's new name in the load table's rename map by the original Name. It
        /// returns an empty string when there is no load table, the map is null or empty, or the
        /// map has no entry, and FormatColumn then keeps the original quoted name.
        /// </summary>
        private String RenamedColumn(CNS2Table loadTable, CNS2Column_ZOS origColumn)
        {
            var newColumn = string.Empty;
            if (loadTable != null && loadTable.RenamedColumns != null && loadTable.RenamedColumns.Count > 0)
            {
                if (loadTable.RenamedColumns.ContainsKey(origColumn.Name))
                {
                    newColumn = loadTable.RenamedColumns[origColumn.Name];
                }
            }
            return newColumn;
        }

        /// <summary>
        /// Appends the LOAD statement of each tablespace group in lookup order. A null result from
        /// a group appends nothing.
        /// </summary>
        public override string GenerateFinalScript()
        {
            var sb = new StringBuilder();
            foreach (var bigTablespacegroup in TreeOfObjectsForUtilitie())
            {
                sb.Append(ProcessZosDataLoad(bigTablespacegroup));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Groups tables and indexes by tablespace id. Tables come from the pair side chosen by
        /// ActionType, while indexes always come from the first node, falling back to the second.
        /// </summary>
        public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
        {
            List<CNS2Table> tables = null;

            if (ActionType == ScriptActionType.CreateReverseScript || ActionType == ScriptActionType.SchemaFull)
            {
                tables = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>().ToList();
            }
            else
            {
                tables = Pairs.Select(p => p.NodeSecond ?? p.NodeFirst).OfType<CNS2Table>().ToList();
            }

            // A table maps to its own TablespaceId. An index maps to the tablespace of the chosen
            // table whose FullID equals the index's Table, and to null if none matches.
            // SingleOrDefault throws if more than one table matches, and any other object type
            // maps to null.
            Func<ICNSNode, NodeId> getTS = n =>
            {
                switch (n.ItemType)
                {
                    case SQLObject.TABLE:
                        return ((CNS2Table)n).TablespaceId;
                    case SQLObject.INDEX:
                        var index = (CNS2Index)n;
                        var table = tables.SingleOrDefault(t => t.FullID.Equals(index.Table));
                        return table != null ? table.TablespaceId : null;
                    default:
                        return null;
                }
            };
            var indicies = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Index>();
            // Tables are placed before indexes in each group, and a null tablespace id forms its
            // own group. ProcessZosDataLoad reads only the tables, through OfType.
            return tables.Select(t => new { TS = getTS(t), Node = (ICNSNode)t })
                .Concat(indicies.Select(i => new { TS = getTS(i), Node = (ICNSNode)i }))
                .ToLookup(i => i.TS, i => i.Node);
        }
    }
}
