/*
 * Generates DB2 for z/OS DDL for one compared pair of tables. It produces CREATE scripts, in-place
 * ALTER scripts, drop-and-recreate scripts with data copied through a temporary table, and DROP
 * scripts, and it answers the recreate, reorg, runstats and rebind questions that choose between
 * them. The create, alter and recreate paths all call ScriptCreateTable, which writes the CREATE
 * statement into named blocks of an IScriptBuilder. Callers steer it with builder modifiers, such
 * as a temporary table name, a target tablespace or an aux base table name, that they set before
 * the call and clear in finally blocks. Auxiliary LOB tables that reference the target table are
 * gathered into AuxSet objects, cached in m_listAUXSetsTarget, and scripted around the base table
 * so they follow it through temporary copies and recreation. Some results reach later steps
 * through fields such as m_ExtractionData, m_AlterIdentityColumn, ActivateMaskPermission and the
 * reorg flags rather than through the returned text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Resolves its two tables through GetSource and GetTarget with the builder's Direction, so the
	/// same code scripts either way, and casts both nodes to CNS2Table_ZOS.
	/// </summary>
	public class CNS2PairTable_ZOS : CNS2PairTable
	{
        /// <summary>
        /// Holds the generated tablespace name that the last ScriptCreate_ZOS call used for a
        /// partitioned table, or an empty string when none was used; each ScriptCreate_ZOS call
        /// resets it first.
        /// </summary>
        string m_bNewTSNameUsedInScriptCreate = string.Empty;
        /// <summary>
        /// Holds the tablespace name generated in ScriptAlterTable when a table moves from a
        /// non-partitioned to a partitioned tablespace on the same server. The later
        /// ScriptCreateTable call receives it as DestinationTabspc, and AfterSourceObjectRecreation
        /// copies it from a replacement pair.
        /// </summary>
        private string m_sNewSpaceName;

        public string NewTSNameUsedInScriptCreate { get { return m_bNewTSNameUsedInScriptCreate; } }

		/// <summary>
		/// Builds the full create script. For an explicit partitioned tablespace on the same
		/// server, it creates the tablespace under a generated name and the table inside it as one
		/// unit; in all other cases it creates the table directly. Permissions follow, and in
		/// CreateTempObjects mode the auxiliary tables are created after the base table. Returns an
		/// empty string when the target is not a z/OS table.
		/// </summary>
		protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			// ScriptCreateTable fills both fields for later steps, so they are cleared here to
			// keep values from an earlier call out of this script.
			m_AlterIdentityColumn=null;
			ActivateMaskPermission=null;
            m_bNewTSNameUsedInScriptCreate = string.Empty;

			CNS2Table_ZOS oTable=GetTarget(iSB.Direction) as CNS2Table_ZOS; 
			if (oTable==null)
			{return string.Empty;}

			bool bCreatedAtomically = false;
            if(iSB.GenerationMode != ScriptGenerationMode.TakeSnapshotTemplate)
            {
				// On the same server, aux or partitioned tables whose tablespaces are not mapped
				// to each other keep their own tablespace, and this flag blocks the combined
				// creation below.
				bool bTablespacesIgnored = AreTablespacesIgnoredBecauseOfAuxOrPartitionedAtSameServer();
				if (RootManager.AreServersEqual || RootManager.ManageMode == ManageModeInd.LoadData) {
					// Only an explicit partitioned tablespace gets combined tablespace-plus-table
					// creation; CheckCopy and LoadData modes fall through to default creation.
					if (oTable.TablespacePartitioned && !oTable.TablespaceImplicit && 
	                    RootManager.ManageMode != ManageModeInd.CheckCopy &&
	                    RootManager.ManageMode != ManageModeInd.LoadData && !bTablespacesIgnored) {
						CNS2PairDatabase oDB=GetParent(SQLObject.QuestDatabase) as CNS2PairDatabase;
						if (oDB!=null) {
							ICNSPair oTablespace  = oDB.FindPair(oTable.TablespaceId);
							if (oTablespace!=null) {
	                            // In CheckVerifyAfterCopy mode the tablespace must also exist on
	                            // the source side; in every other mode any tablespace pair that is
	                            // found qualifies.
	                            if (RootManager.ManageMode != ManageModeInd.CheckVerifyAfterCopy || oTablespace.GetSource(iSB.Direction) != null)
	                            {
	                                // The generated name is TS plus six random characters, so the
	                                // new tablespace can sit beside the existing one on the same
	                                // server. It is stored so callers can read it through
	                                // NewTSNameUsedInScriptCreate.
	                                string sNewSpaceName = RootManager.ManageMode == ManageModeInd.LoadData ? null : AuxSet.GenerateTempSpaceName();
	                                m_bNewTSNameUsedInScriptCreate = sNewSpaceName;
	                                try
	                                {
	                                    if (sNewSpaceName != null)
	                                    {
	                                        // The tablespace pair creates its tablespace under the
	                                        // DestinationTable name. The finally block removes the
	                                        // modifier even when scripting throws, so the name
	                                        // never reaches the table script.
	                                        iSB.SetModifier(ScriptModifier.DestinationTable, sNewSpaceName);
	                                    }
	                                    oTablespace.ScriptCreate(iSB);
	                                }
	                                finally
	                                {
	                                    iSB.ClearModifier(ScriptModifier.DestinationTable);
	                                }
	                                // The table is scripted into a builder made by CopyProperties,
	                                // so the DestinationTabspc modifier that carries the new
	                                // tablespace name stays off iSB. The copy's text is appended
	                                // to iSB afterwards.
	                                IScriptBuilder s=iSB.CopyProperties();
	                                try
	                                {
	                                    if (sNewSpaceName != null)
	                                    {
	                                        s.SetModifier(ScriptModifier.DestinationTabspc, sNewSpaceName);
	                                    }
	                                    ScriptCreateTable(s);
	                                    bCreatedAtomically = true;
	                                }
	                                finally
	                                {
	                                    s.ClearModifier(ScriptModifier.DestinationTabspc);
	                                }
	                                iSB.Append(s);
	                            }
							}
						}
					}
				}
			}

			// Default creation covers snapshot templates, other manage modes, non-partitioned or
			// implicit tablespaces, and a missing database or tablespace pair.
			if (!bCreatedAtomically) {
				// Default table creation
				ScriptCreateTable(iSB);
			}

			// Permissions are scripted after the table so that the grants name an object that
			// already exists in the script.
			ScriptPermissions(iSB,true,false);
            if (iSB.GenerationMode == ScriptGenerationMode.CreateTempObjects)
            {
                // Inside this block the mode is CreateTempObjects, so the first test always holds
                // and the flag reduces to whether a source table exists.
                bool isMultiNodeCloneCreate = iSB.GenerationMode != ScriptGenerationMode.TakeSnapshotTemplate && GetSource(iSB.Direction) != null;
                bool otherAuxTablesExistInMigrationSet = false;
                // Only a table with no source, on the same server, that needs recreation in
                // MigratingFull or Undefined mode makes the aux sets create their tablespace under
                // a temporary name.
                if (!isMultiNodeCloneCreate && RootManager.AreServersEqual && RecreateNeedToAlter(iSB.Direction))
                {
                    if (RootManager.ManageMode == ManageModeInd.MigratingFull || RootManager.ManageMode == ManageModeInd.Undefined)
                        otherAuxTablesExistInMigrationSet = true;
                }

                // Each auxiliary table that references the target is created, with its tablespace
                // and index, after the base table exists.
                List<AuxSet> auxSets = AssembleAuxSetsTarget(iSB.Direction);
                foreach (AuxSet set in auxSets)
                {
                    set.ScriptCreateTargetObjects(iSB, otherAuxTablesExistInMigrationSet, null);
                }
            }
			return iSB.BuiltScript;
		}

		
		/// <summary>
		/// Writes one CREATE statement for the target table, or ALTER ... ADD CLONE for a clone,
		/// followed by partition alters, archive statements, comments and labels. Outside SubQuery
		/// build mode the builder is reset first; in SubQuery mode the text is added to what the
		/// caller has built. Modifiers it reads: DestinationTable renames the table,
		/// TempTableCreation suppresses partitioning, DB2FKLegacyMode suppresses OBID, and
		/// AuxTableName replaces the aux base table name.
		/// </summary>
		internal override string ScriptCreateTable(IScriptBuilder iSB)
		{
			if (iSB.BuildMode!=ScriptBuildMode.SubQuery)
				iSB.InitBuilder (); 

			CNS2Table_ZOS oTable=GetTarget(iSB.Direction) as CNS2Table_ZOS;
			if (oTable==null)
			{return string.Empty;}

			bool bCreateAsSnapshot = iSB.GenerationMode==ScriptGenerationMode.TakeSnapshotTemplate;
			CNS2Table_ZOS oTableSource = GetSource(iSB.Direction) as CNS2Table_ZOS; 
			// True only when a real table exists on the other side. Options guarded by an
			// AlterBasedOn setting then take their value from that existing table.
			bool bTargetSchemaExists = !bCreateAsSnapshot && oTableSource!=null;

            bool bAlteringPartitions = false;
			ArrayList ar_real_columns_name=new ArrayList();
			string sSchema=oTable.FullID.SchemaName;
			// A DestinationTable name replaces the table name but keeps the schema. For example,
			// with DestinationTable TMP1 the header reads CREATE TABLE schema.TMP1, quoted in the
			// configured style.
			string sTempName=iSB.IsModifierPresent(ScriptModifier.DestinationTable)?iSB.GetModifier(ScriptModifier.DestinationTable).ToString() :null;
			string sQuotedTableName=sTempName==null?oTable.NameQuoted:Quote(sTempName);
            CNS2Table.TypeInd tableType = oTable.Type;
			ICNSVersion iActualTargetServerVersion = ActualTargetServerVersion(iSB);

            switch (tableType)
			{
                case CNS2Table.TypeInd.Base:
                case CNS2Table.TypeInd.AcceleratorOnly:
                    // The warning is written only when the table has data, has a source and will
                    // be dropped, since only then do existing rows meet the new column
                    // definitions.
                    if(oTable.HasData && oTableSource != null && WillDropped)
                    {
                        // A column pair counts when its NodeSecond column is nullable or absent
                        // and its NodeFirst column is NOT NULL or absent. An exception is a
                        // NodeSecond-absent column that has a data default, which does not count.
                        // For example, NodeFirst NOT NULL with NodeSecond nullable counts, while a
                        // NodeFirst-only NOT NULL column with default 0 does not.
                        bool hasNotNullColums = Columns.Cast<CNS2PairColumn>().Any(p => {
                            CNS2Column s = p.NodeFirst; CNS2Column t = p.NodeSecond;
                            if ((t != null && t.NotNullable) || (s != null && !s.NotNullable))
                            {
                                return false;
                            }
                            return t != null || s.DataDefault == null;
                        });
                        if (hasNotNullColums)
                        {
                            iSB.AppendLine("-- Warning the following statement needs to be modified before execution to handle non-nullable columns");
                        }
                    }
					// Base and accelerator-only tables share the plain CREATE TABLE header. The
					// parenthesis opened here is closed after the columns by the ColDefinitionEnd
					// block.
					iSB.Append(BlockInd.Header.ToString(),string.Format("CREATE TABLE {0}.{1} (\r\n",Quote(sSchema),sQuotedTableName));
					break;            					
                case CNS2Table.TypeInd.GlobalTemporary:
                    iSB.Append(BlockInd.Header.ToString(), string.Format("CREATE GLOBAL TEMPORARY TABLE {0}.{1} (\r\n", Quote(sSchema), sQuotedTableName));
					break;
                case CNS2Table.TypeInd.Auxilary:
                    // Aux tables have no column list; the options switch appends their STORES
                    // clause later.
                    iSB.Append(BlockInd.Header.ToString(), string.Format("CREATE AUX TABLE {0}.{1} ", Quote(sSchema), sQuotedTableName));
					break;
                case CNS2Table.TypeInd.Query:
                    // A materialized query table becomes CREATE SUMMARY TABLE when Summary is set;
                    // the second switch adds the column list and the AS body.
                    iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE {0}TABLE {1}.{2}",
						oTable.Summary ? "SUMMARY " : string.Empty, Quote(sSchema), sQuotedTableName);
					break;
                case CNS2Table.TypeInd.Clone: //CLONE TABLES
					// A clone is created by altering its base table. No column list, partitioning,
					// IN clause or options apply, so the method returns right after the comments
					// and labels.
					iSB.Append(BlockInd.Header.ToString(), "ALTER TABLE " + Quote(sSchema) + "." + Quote(oTable.CloneBaseTableName) + " ADD CLONE " + sQuotedTableName+StatementDelimiter);
					iSB.Checkpoint();
					iSB.Append(BlockInd.Comments.ToString(),PrintComment(iSB));
					iSB.Append(BlockInd.Label.ToString(),PrintLabel(iSB));
					iSB.Checkpoint();
					return iSB.BuiltScript; 
			}

            switch(tableType)
			{                
                case CNS2Table.TypeInd.Base:
                case CNS2Table.TypeInd.GlobalTemporary:
                case CNS2Table.TypeInd.AcceleratorOnly:
					//PRINT COLUMNS
                    IScriptBuilder oSBCols = iSB.CopyProperties();
                    // Each column pair scripts into oSBCols, a property copy of iSB set to Execute
                    // mode. The returned text is gathered in colDefs instead of being appended to
                    // iSB directly.
                    oSBCols.BuildMode = ScriptBuildMode.Execute;
                    bool hasIdentity = false;
					// With a source table, a data backup and identity handling are flagged once
					// any identity column has been seen, in MigratingFull mode when the target
					// generates DML. Because hasIdentity stays true, every later column repeats
					// the same assignments.
					if (oTableSource!=null)
					{
                        foreach (CNS2Column_ZOS zCol in oTableSource.Columns)
                        {
                            if (zCol.IsIdentity) hasIdentity = true;
                            if (oTable != null && hasIdentity && oTable.ShouldGenerateDml && RootManager.ManageMode == ManageModeInd.MigratingFull)
                            {
                                NeedsDataBackUp = true;
                                IndentyColumns = true;
                            }
                        }
					}
					else
					{
						// Without a source table, only the copy-check modes look for identity
						// columns in the target.
						if (oTableSource == null && oTable != null)
						{
							if (oTable.RootManager.ManageMode == ManageModeInd.CheckCopy || oTable.RootManager.ManageMode == ManageModeInd.CheckVerifyAfterCopy)
							{
								if (oTable.Columns.Cast<CNS2Column_ZOS>().Any(c => c.IsIdentity))
								{
									hasIdentity = true;
									if (oTable.ShouldGenerateDml)
									{
										NeedsDataBackUp = true;
									}
								}
							}
						}
					}

                    Dictionary<string,string> colDefs = new Dictionary<string,string>();
					foreach (ICNSNode node in oTable.Columns) {
						CNS2Column_ZOS oColumn = (CNS2Column_ZOS) node;
						// Hidden row-change timestamp columns are left out of the column list;
						// every other column is scripted.
						if (oColumn.Datatype.TypeInd != DataTypeInd.TIMESTAMP_ROW || !oColumn.Hidden)
						{
							// Finds the column pair whose FullID name equals the column's
							// RealFullID name.
							CNS2PairColumn oColPair = Columns.Cast<CNS2PairColumn>().FirstOrDefault(p => p.FullID.Name == oColumn.RealFullID.Name);
							// When NeedScriptAfterData is set, the generation clause is left out
							// for identity columns and, from server version 10, for row-begin,
							// row-end and transaction-start-id columns. That clause is then
							// written later through m_AlterIdentityColumn.
							oColPair.DoNotScriptIdent = NeedScriptAfterData && (oColumn.Identity || (oColumn.Connection.ServerVersion.Major >= 10 && (oColumn.GenerateType == CNS2Column.GenerateTypeInd.RowBegin || oColumn.GenerateType == CNS2Column.GenerateTypeInd.RowEnd || oColumn.GenerateType == CNS2Column.GenerateTypeInd.TransactionStartId)));
							// Keys are c plus SeqNo, which keeps them apart from period keys of
							// the form PERIOD name. Two columns with the same SeqNo make
							// Dictionary.Add throw ArgumentException.
							colDefs.Add("c" + oColumn.SeqNo, string.Format("{0}", "  " + oColPair.ScriptCreate(oSBCols)));
							if (oColPair.DoNotScriptIdent)
							{
								// m_AlterIdentityColumn is created on first need and collects one
								// ALTER TABLE statement per deferred column, with the schema and
								// table name passed through CNSTextHelper.QuoteDouble.
								if (m_AlterIdentityColumn == null) { m_AlterIdentityColumn = new ScriptBuilder(); }
								if (!string.IsNullOrEmpty(oColPair.AlterIdentityScript))
								{
									m_AlterIdentityColumn.AppendFormat(null, "ALTER TABLE {0}.{1}{2}{3}{4}", CNSTextHelper.QuoteDouble(sSchema), CNSTextHelper.QuoteDouble(oTable.Name), Environment.NewLine, oColPair.AlterIdentityScript, StatementDelimiter);
								}
							}

							// Collect column to be used in create statement: [Column Name not Quoted] [IsQuoted]
							CNS2PairTable.IsQuotedColumn qoute = new CNS2PairTable.IsQuotedColumn();
							// Stores the unquoted name and, through GetQuotes on the column script
							// just built, whether it was quoted. ScriptCreateColumnsComments later
							// uses this list.
							qoute.NameColumn = oColumn.Name;
							qoute.IsQuoted = CNSTextHelper.GetQuotes(oColumn.Name, oSBCols.BuiltScript);
							ar_real_columns_name.Add(qoute);
						}
					}

					// Period definitions join the same list as the columns, so the same separator
					// sits between them.
					foreach (CNS2Table.Period p in oTable.Periods)
					{
						colDefs.Add("PERIOD " + p.Name, "  " + p.Script());						
					}

					// JoinEnum receives a pair with a null key and a comma plus line break as the
					// separator between definitions, so the last definition has no trailing comma.
					var colDefsb = new KeyValuePair<string, string>(null, ",\r\n");
					foreach (KeyValuePair<string, string> colDef in colDefs.JoinEnum(colDefsb))
					{
						iSB.Append(colDef.Key, colDef.Value);
					}

					// Closes the parenthesis opened in the CREATE header.
					iSB.Append(BlockInd.ColDefinitionEnd.ToString(), "\r\n  )");
					break;
				case CNS2Table.TypeInd.Query:
					//PRINT COLUMNS
					if  (oTable.Columns.Count>0)
						iSB.AppendFormat(BlockInd.TableColumnList.ToString(),"\r\n{0}",PrintColumNamesList(iSB));
					string body=oTable.Body;
					iSB.Append(BlockInd.As.ToString(),"\r\nAS  (\r\n");
					//replace long names in the object body
					iSB.Append(BlockInd.MqtBody.ToString(),this.ConvertNamesInText(ref body,!iSB.SchemaDirection, SQLObject.Query));
					// WithNoData closes the body with a bare parenthesis; otherwise DATA INITIALLY
					// DEFERRED follows it.
					if (oTable.WithNoData)
						iSB.Append(BlockInd.DataInitiallyDeferred.ToString(),"\r\n)");
					else
						iSB.Append(BlockInd.DataInitiallyDeferred.ToString(),"\r\n) DATA INITIALLY DEFERRED");
					break;
			}
            if (tableType == CNS2Table.TypeInd.Query) {
				// Refresh and maintenance parameters of the query table follow the body. The
				// create path passes false here, while the MQT alter path passes true.
				ScriptMqtParms(iSB,false);
			}
			// Accelerator-only tables get neither partitioning nor PARTITION BY SIZE.
			if (oTable.Type!=CNS2Table.TypeInd.AcceleratorOnly)
			{
				if (tableType==CNS2Table.TypeInd.Base || tableType==CNS2Table.TypeInd.AcceleratorOnly)
				{
					CNS2Table_ZOS.TabPartitioning partitioning = oTable.Partitioning;
					// Only in the forward direction can a user-defined partitioning on the
					// NodeFirst tablespace replace the table's own partitioning. The tablespace
					// pair is looked up through the root pair, cast to CNS2PairDatabase.
					if (iSB.Direction)
					{
						NodeId id = oTable.TablespaceId;
						if (id != null)
						{
							CNS2PairTablespace pair = (CNS2PairTablespace)((CNS2PairDatabase)RootManager.GetRootPair()).FindPair(id);
							if (pair != null)
							{
								CNS2Tablespace_ZOS zos = (CNS2Tablespace_ZOS)pair.NodeFirst;
								if (zos != null)
								{
									if (zos.UserDefinedTablePartitioning != null)
									{
										partitioning = zos.UserDefinedTablePartitioning;
									}
								}
							}
						}
					}
					// Partitioning is printed only for table-controlled partitioning that exists,
					// and never for temporary copies scripted under TempTableCreation.
					if (!oTable.IndexControlledPartitioning && partitioning.IsExists && !iSB.IsModifierPresent(ScriptModifier.TempTableCreation)) 
					{
						// bAlteringPartitions stays true only in MigratingFull mode with an
						// existing target table whose every existing partition number is still
						// present in the new table; every other case clears it.
						bAlteringPartitions = true;
						if (bTargetSchemaExists && RootManager.ManageMode == ManageModeInd.MigratingFull)
						{
							foreach (int id in oTableSource.Partitioning.Partitions.Keys)
							{
								if (!oTable.Partitioning.Partitions.ContainsKey(id))
								{
									bAlteringPartitions = false;
									break;
								}
							}
						}
						else
						{ bAlteringPartitions = false; }
						// with clob/xml columns cannot specify larger PIECESIZE values
						foreach (CNS2PairColumn p1 in this.Columns)
						{
							CNS2Column_ZOS targetColumn = (CNS2Column_ZOS)p1.GetTarget(iSB.Direction);
							// The LOB and XML check runs in MigratingFull mode or when Direction
							// is false. Then any BLOB, CLOB, DBCLOB or XML target column clears
							// the flag.
							if (RootManager.ManageMode == ManageModeInd.MigratingFull || iSB.Direction == false)
							{
								if (targetColumn != null)
								{
									if (targetColumn.Datatype.TypeInd == DataTypeInd.BLOB || targetColumn.Datatype.TypeInd == DataTypeInd.CLOB || targetColumn.Datatype.TypeInd == DataTypeInd.DBCLOB || targetColumn.Datatype.TypeInd == DataTypeInd.XML)
									{
										bAlteringPartitions = false;
										break;
									}
								}
							}
						}
						// Partition details come from the existing table when it will only be
						// altered, unless that table has no partitions and the new one has some.
						// For example, a source with zero partitions and a target with four uses
						// the target.
						CNS2Table_ZOS partitionsSource = (bTargetSchemaExists && WillAltered) ? oTableSource : oTable;
						// ensure to take property partitions data if any
						if (oTableSource != null && oTable != null)
						{
							if (oTableSource.Partitioning == null || oTableSource.Partitioning.Partitions.Count == 0)
							{
								if (oTable.Partitioning != null && oTable.Partitioning.Partitions.Count > 0)
								{
									partitionsSource = oTable;
								}
							}
						}
						// The chosen table becomes the parent of the partitioning, and each
						// partition is re-parented to that partitioning before printing. The
						// column types are taken from oTable, so the current column names resolve.
						partitioning.SetParent(partitionsSource);
						foreach (CNS2Table_ZOS.TabPartitioning.TabPartition p in partitioning.Partitions.Values)
						{
							p.Parent = partitioning;
						}
						partitioning.PartColumnsDataTypes = GetColsDataTypes(oTable);
						// The partitioning clause is printed with an indent of 2 and the
						// configured quoting style.
						iSB.Append(BlockInd.Patitioning.ToString(), partitioning.Print(2, GetQuotingType()));
					}
				}

				// On version 9 or later of the actual target server, a partition-by-growth
				// tablespace gets PARTITION BY SIZE EVERY with the table's DSSize.
				if (iActualTargetServerVersion.Major >= 9 && oTable.Type != CNS2Table.TypeInd.AcceleratorOnly && oTable.TablespaceType == CNS2Tablespace.TypeInd.GROWTH)
				{
					iSB.AppendFormat(null, "\r\n  PARTITION BY SIZE EVERY {0}", oTable.DSSize);
				}
			}

			if (RootManager.ServerForExecute.Connection.ServerVersion.Major >= 10 && oTable.Type != CNS2Table.TypeInd.AcceleratorOnly) {
				// Hash key columns are those with a positive HashKeyColSeq, ordered by it. For
				// example, A with sequence 2 and B with sequence 1 give ORGANIZE BY HASH UNIQUE
				// (B, A), each name quoted.
				string[] hashColumns = oTable.Columns
					.Cast<CNS2Column_ZOS>()
					.Where(c => c.HashKeyColSeq > 0)
					.OrderBy(c => c.HashKeyColSeq)
					.Select(c => Quote(c.Name))
					.ToArray();
				if (hashColumns.Any()) {
					iSB.AppendFormat(null, "\r\n  ORGANIZE BY HASH UNIQUE ({0})", string.Join(", ", hashColumns));
					// HASH SPACE is added only for a positive value; a null or zero value leaves
					// the clause out.
					if (oTable.HashSpace != null && oTable.HashSpace.Value.Value > 0) {
						iSB.AppendFormat(null, " HASH SPACE {0}", oTable.HashSpace.Value);
					}
				}
			}

			//RESTRICT ON DROP
			CNS2Table_ZOS oOptionsTable;
			// RESTRICT ON DROP follows the existing table when AlterBasedOnRestrictedDrop is set
			// and that table exists, so the create keeps the current setting; otherwise the new
			// table decides. oOptionsTable is chosen the same way, each with its own setting,
			// before every later option group.
			if (bTargetSchemaExists && RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnRestrictedDrop))
			{
				oOptionsTable = oTableSource;
			}
			else
			{ oOptionsTable = oTable; }

			if (oOptionsTable.RestrictedDrop) {
				iSB.Append(BlockInd.Restrict.ToString(),"\r\n  WITH RESTRICT ON DROP");
			}
			//IN DATABASE
			//IN TABLESPACE
			if (oOptionsTable.Type != CNS2Table.TypeInd.AcceleratorOnly) {
				// The IN clause is written only when CreateDatabaseAndTablespace is on or the
				// table forces its tablespace, and only for base, query and aux tables.
				if (RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateDatabaseAndTablespace) || oTable.ForceIncludeTablespace)
				{
					if (tableType == CNS2Table.TypeInd.Base ||
						tableType == CNS2Table.TypeInd.Query ||
						tableType == CNS2Table.TypeInd.Auxilary)
					{
						// With UseSourceTableOrIndexOptions, the placement comes from the source
						// table, or from the target when there is no source.
						if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UseSourceTableOrIndexOptions))
							oOptionsTable = oTable;
						else
						{
							oOptionsTable = oTableSource ?? oTable;
						}

						NodeId oTableTablespaceID = oOptionsTable.TablespaceId;
						NodeId oTableDatabaseID   = oOptionsTable.GetDatabaseID();

                        // Because && binds tighter than ||, aux tables always take the IN
                        // tablespace branch, while other tables need an explicit tablespace id. An
                        // implicit tablespace inside an explicit database gives IN DATABASE, and
                        // any other case prints no IN clause.
                        if ( (oTableTablespaceID!=null) && !oOptionsTable.TablespaceImplicit || (tableType==CNS2Table.TypeInd.Auxilary)) {
                            iSB.Append(BlockInd.Tablespace.ToString(),"\r\n  IN " + Quote(oTableTablespaceID));
                        }
                        else if (oTableDatabaseID  != null && oOptionsTable.TablespaceImplicit && !oOptionsTable.DatabaseImplicit) {
                            iSB.Append(BlockInd.Tablespace.ToString(),"\r\n  IN DATABASE " + Quote(oTableDatabaseID));
                        }
					}
				}
			}
			// On servers above version 11, an accelerator name adds IN ACCELERATOR with the name
			// unquoted.
			if (RootManager.ServerForExecute.Connection.ServerVersion.Major > 11 && !string.IsNullOrEmpty(oOptionsTable.AcceleratorName))
			{
				iSB.Append("\r\n  IN ACCELERATOR " + oOptionsTable.AcceleratorName);
			}
            switch (tableType)
			{
				case CNS2Table.TypeInd.Base:
				case CNS2Table.TypeInd.AcceleratorOnly:
					// EDITPROC and VALIDPROC both follow AlterBasedOnValidProc; null, empty or
					// blank names print nothing.
					if( bTargetSchemaExists && RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnValidProc)) 
						oOptionsTable = oTableSource;
					else
					{ oOptionsTable = oTable; }

					if (oOptionsTable.Type != CNS2Table.TypeInd.AcceleratorOnly) {
						if(oOptionsTable.EditProc!=null && oOptionsTable.EditProc.TrimEnd()!=string.Empty)
							iSB.Append(BlockInd.EditProc.ToString(),"\r\n  EDITPROC "+Quote(oOptionsTable.EditProc));

						if(oOptionsTable.ValidProc!=null && oOptionsTable.ValidProc.TrimEnd()!=string.Empty)
							iSB.Append(BlockInd.ValidProc.ToString(),"\r\n  VALIDPROC "+Quote(oOptionsTable.ValidProc));
					}

					if (bTargetSchemaExists && RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnAuditing))
						oOptionsTable = oTableSource;
					else
					{ oOptionsTable = oTable; }

					if (oOptionsTable.Type != CNS2Table.TypeInd.AcceleratorOnly) {
						// Auditing is printed through its enum ToString, so the member name
						// becomes the AUDIT keyword.
						iSB.Append(BlockInd.Audit.ToString(), "\r\n  AUDIT " + oOptionsTable.Auditing.ToString());
					}
					// PAGENUM is printed on servers above version 11 only when it is nonzero.
					if (RootManager.ServerForExecute.Connection.ServerVersion.Major > 11 && oOptionsTable.PageNum != 0)
					{
						iSB.Append("\r\n  PAGENUM " + oOptionsTable.PageNum.ToString());
					}
					// OBID is left out under DB2FKLegacyMode, which PrepareTempTableCreation sets,
					// so a temporary copy is created without the original's object id. OBID also
					// needs CreateOBID and a positive ObjId.
					if (!iSB.IsModifierPresent(ScriptModifier.DB2FKLegacyMode) && RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateOBID))
					{
						if (bTargetSchemaExists && RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnObid))
							oOptionsTable = oTableSource;
						else
						{ oOptionsTable = oTable; }

						if(oOptionsTable.ObjId>0)
                            iSB.Append(BlockInd.ObjId.ToString(),"\r\n  OBID "+oOptionsTable.ObjId.ToString());
					}

					// DATA CAPTURE follows the existing table when CreateDataCapture is set and
					// that table exists. The enum name is uppercased, so Changes becomes CHANGES.
					if (bTargetSchemaExists && RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateDataCapture))
						oOptionsTable = oTableSource;
					else
					{ oOptionsTable = oTable; }

					if (oOptionsTable.Type != CNS2Table.TypeInd.AcceleratorOnly) {
						iSB.Append(BlockInd.DataCaptureCreate.ToString(), "\r\n  DATA CAPTURE " + oOptionsTable.DataCapture.ToString().ToUpperInvariant());
					}

					// The table chosen for VOLATILE also decides CARDINALITY, which is appended
					// after VOLATILE with no line break.
					if (bTargetSchemaExists && RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterAsVolatile))
						oOptionsTable = oTableSource;
					else
					{ oOptionsTable = oTable; }

					if (oOptionsTable.Type != CNS2Table.TypeInd.AcceleratorOnly) {
						iSB.Append(BlockInd.VolatileCreate.ToString(), string.Format("\r\n  {0}VOLATILE",oOptionsTable.Volatile?string.Empty:"NOT "));
					}

					if (oOptionsTable.Cardinality) {
						iSB.Append(BlockInd.Cardinality.ToString(),"  CARDINALITY");
					}
					// On version 10 or later, a table in an implicit tablespace carries the
					// tablespace attributes itself: LOGGED, COMPRESS, BUFFERPOOL, MEMBER CLUSTER
					// and TRACKMOD. COMPRESS is left out when it is null or when
					// DoNotGenerateObjectOptions2 is set.
					if (RootManager.ServerForExecute.Connection.ServerVersion.Major >= 10 && oOptionsTable.Type != CNS2Table.TypeInd.AcceleratorOnly && oOptionsTable.TablespaceImplicit) {
						iSB.Append(BlockInd.LoggedCreate.ToString(), string.Format("\r\n  {0}LOGGED",oOptionsTable.Logged?string.Empty:"NOT "));

						if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotGenerateObjectOptions2))
						{
							if (oOptionsTable.Compress != null)
								iSB.Append(BlockInd.LoggedCreate.ToString(), string.Format("\r\n  COMPRESS {0}", oOptionsTable.Compress == true ? "YES" : "NO"));
						}

						if (oOptionsTable.Bufferpool != null)
							iSB.Append(BlockInd.Bufferpool.ToString(), string.Format("\r\n  BUFFERPOOL {0}", Quote(oOptionsTable.Bufferpool)));

						if (oOptionsTable.MemberCluster)
							iSB.Append(BlockInd.MemberCluster.ToString(), "\r\n  MEMBER CLUSTER");
						iSB.Append(BlockInd.TrackMod.ToString(),string.Format("\r\n  TRACKMOD {0}", oOptionsTable.TrackMod? "YES" : "NO"));
					} //implicit tablespace

					// APPEND YES or NO needs version 9 or later of the actual target server and is
					// never written for accelerator-only tables.
					if (iActualTargetServerVersion.Major >= 9 && oOptionsTable.Type != CNS2Table.TypeInd.AcceleratorOnly) {
						iSB.AppendFormat(BlockInd.AppendProcessing.ToString(), "{0}  APPEND {1}", Environment.NewLine, oOptionsTable.Append ? "YES":"NO");
					}
					break;
				case CNS2Table.TypeInd.Auxilary:
					// ScriptCreateTargetObjects sets AuxTableName when the base table exists under
					// a temporary name, so that STORES names the copy.
					string auxBaseTableName = iSB.IsModifierPresent(ScriptModifier.AuxTableName)
							? ((string)iSB.GetModifier(ScriptModifier.AuxTableName))
							: oTable.AuxBaseTable.Name;

					// For example, AuxPartition 2 gives STORES schema.BASE COLUMN DOC PART 2; a
					// value of zero or below leaves PART out.
					iSB.Append(BlockInd.Auxilary.ToString(),
						string.Format("\r\n  STORES {0}.{1} COLUMN {2}{3}",
						Quote(sSchema),
						Quote(auxBaseTableName),
						Quote(oTable.AuxColName),
						oTable.AuxPartition > 0 ? " PART " + oTable.AuxPartition : string.Empty));
					break;
			}

			// CCSID is written for implicit tablespaces and global temporary tables, and only when
			// Encoding is nonzero.
			if (tableType == CNS2Table.TypeInd.Base || tableType == CNS2Table.TypeInd.GlobalTemporary || tableType == CNS2Table.TypeInd.AcceleratorOnly) {
				if (bTargetSchemaExists && RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnEncoding))
					oOptionsTable = oTableSource;
				else
				{ oOptionsTable = oTable; }

				if (oOptionsTable.TablespaceImplicit || tableType == CNS2Table.TypeInd.GlobalTemporary) {
					if (oOptionsTable.Encoding != 0) {
						// For a global temporary table, the CCSID clause follows the closing
						// parenthesis on the same line.
						if (tableType != CNS2Table.TypeInd.GlobalTemporary)
						{
							iSB.Append(BlockInd.Encoding.ToString(), "\r\n");
						}
						iSB.Append(BlockInd.Encoding.ToString(),"  CCSID " + oOptionsTable.Encoding.ToString());
					} 
				} 
			}
			// Extra options from ScriptOptions, indented by 2, go on a new line; an empty result
			// adds nothing.
			string opts = ScriptOptions(iSB, 2);
			if (opts != string.Empty) {
				iSB.Append(BlockInd.Options.ToString(), "\r\n" + opts);
			}
			// The statement delimiter ends the CREATE statement; everything appended after it is a
			// separate statement.
			iSB.Append(BlockInd.TabOptEnd.ToString(),StatementDelimiter);
			if (bAlteringPartitions && !bTargetSchemaExists && !oTableSource.Partitioning.IsEquals(oTable.Partitioning, null))
			{
				SortedList<int, CNS2Table_ZOS.TabPartitioning.TabPartition> oListSource = oTableSource.Partitioning.Partitions;
				SortedList<int, CNS2Table_ZOS.TabPartitioning.TabPartition> oListTarget = oTable.Partitioning.Partitions;

				//use new name for columns
				oTable.Partitioning.PartColumnsDataTypes = GetColsDataTypes(oTable);
				foreach (CNS2Table_ZOS.TabPartitioning.TabPartition k in oListTarget.Values)
					k.Parent = oTable.Partitioning;

				foreach (int k in oTable.Partitioning.Partitions.Keys)
				{
					if (!oListSource.ContainsKey(k))
					{
						iSB.Append(string.Format("ALTER TABLE {0} \r\n  ADD PARTITION ENDING AT ({1})",
							oTableSource.ScriptFullName(sSchema), oListTarget[k].LimitKey) + StatementDelimiter);
					}
					if (oListSource.ContainsKey(k) && !CommonPLHelper.ICNSComparableEquals(oListSource[k], oListTarget[k], null))
					{
						iSB.Append(string.Format("ALTER TABLE {0} \r\n  ALTER PARTITION {1} ENDING AT ({2})",
							oTableSource.ScriptFullName(sSchema), k, oListTarget[k].LimitKey) + StatementDelimiter);
					}
				}
			}

			iSB.Checkpoint();
			// Activating access control is not appended here. The statement is stored in
			// ActivateMaskPermission, holding one ACTIVATE line for each enabled control, or null
			// when neither control is enabled.
			if (oTable.IsMaskEnabled || oTable.IsRowPermissionEnabled)
			{
				ActivateMaskPermission = "ALTER TABLE " + Quote(sSchema) + "." + sQuotedTableName
					+ (oTable.IsMaskEnabled ? "\r\n  ACTIVATE COLUMN ACCESS CONTROL" : null)
					+ (oTable.IsRowPermissionEnabled ? "\r\n  ACTIVATE ROW ACCESS CONTROL" : null)
					+ StatementDelimiter;
			}
			else
			{ ActivateMaskPermission = null; }

			// On version 11 or later, an enabled archive gets its own ALTER TABLE after the
			// create.
			if (oTable.Connection.ServerVersion.Major >= 11 && oTable.Archivation.IsArchiveEnabled)
			{
				iSB.Append(
					"ALTER TABLE " + Quote(sSchema) + "." + sQuotedTableName + "\r\n " + oTable.Archivation.Print() + StatementDelimiter
				);
			}

			// Table and column comments come before table and column labels, each taken from the
			// tables chosen inside the helper methods.
			iSB.Append(BlockInd.Comments.ToString(),PrintComment(iSB));
            ScriptCreateColumnsComments(iSB, bTargetSchemaExists, sQuotedTableName, ar_real_columns_name);

			iSB.Append(BlockInd.Label.ToString(),PrintLabel(iSB));
            ScriptCreateColumnsLabels(iSB, bTargetSchemaExists, sQuotedTableName);
			iSB.Checkpoint();
			return iSB.BuiltScript;
		}

		/// <summary>
		/// Returns the base data type of each partitioning column, in partitioning-column order. A
		/// name not found among the columns is looked up in RenamedColumns to get the current name,
		/// so the table is expected to hold every partitioning column under its old or new name.
		/// </summary>
		private static List<DataTypeInd> GetColsDataTypes(CNS2Table_ZOS oTableTarget)
		{
			List<DataTypeInd> ret = new List<DataTypeInd>() ;
			foreach (CNS2Table_ZOS.TabPartitioning.TabPartColumn col in oTableTarget.Partitioning.Columns.Values)
			{
				CNS2Column column = (CNS2Column)oTableTarget.Columns[col.Name];
				if (column == null)
				{
					string s = oTableTarget.RenamedColumns[col.Name];
					column = (CNS2Column) oTableTarget.Columns[s];
				}
				ret.Add(column.Datatype.BaseTypeInd);
			}
			return ret;
		}

		/// <summary>
		/// z/OS tables get no refresh script; the override always returns an empty string.
		/// </summary>
		protected override string ScriptRefreshTable(IScriptBuilder iSB)
		{
			return string.Empty;
		}

		/// <summary>
		/// Calls the full overload and asks for the table's own database when the two tables
		/// differ.
		/// </summary>
		public NodeId GetDatabaseIDTrue(CNS2Table_ZOS oTableTrue, CNS2Table_ZOS oTableTarget, bool bDirection)
		{
			return GetDatabaseIDTrue(oTableTrue, oTableTarget, bDirection, true);
		}

		/// <summary>
		/// When both arguments are the same object, returns the table's database id passed through
		/// the mapper, which gives the mapped id or the same id. Otherwise returns the table's own
		/// database id, or null when bReturnTableDatabaseDB is false.
		/// </summary>
		public NodeId GetDatabaseIDTrue(CNS2Table_ZOS oTableTrue, CNS2Table_ZOS oTableTarget, bool bDirection, bool bReturnTableDatabaseDB)
		{
			NodeId ret = null;
			if (oTableTrue == oTableTarget)
			{
				ret = base.RootManager.Mapper.GetMappedOrEqual(oTableTrue.GetDatabaseID(), null);
			}
			else if (bReturnTableDatabaseDB)
				ret = oTableTrue.GetDatabaseID();
			return ret;
		}

		/// <summary>
		/// Scripts the synchronisation of an aux table by working through its base table, or hands
		/// every other case to the base class.
		/// </summary>
		public override void ScriptDDLSynch(IScriptBuilder iSB)
		{
			CNS2Table_ZOS oSource=GetSource(iSB.Direction) as CNS2Table_ZOS;
			CNS2Table_ZOS oTarget=GetTarget(iSB.Direction) as CNS2Table_ZOS;

			// An altered aux table on either side is not altered alone. The work goes to its base
			// table pair under RecreateRecursion, and the finally block clears that modifier even
			// when scripting throws.
			if (this.CompareStatus == CompareStatus.Alter && (oSource.Type==CNS2Table.TypeInd.Auxilary || oTarget.Type==CNS2Table.TypeInd.Auxilary))
			{
				CNS2PairDatabase oDB=GetParent(SQLObject.QuestDatabase) as CNS2PairDatabase;
				if (oDB!=null)
				{
					NodeId oBaseNodeId = oSource.GetAuxBaseTableID();
					if (oBaseNodeId!=null)
					{
						ICNSPair oBasePair = oDB.FindPair( oBaseNodeId );
						if (oBasePair!=null)
						{
							iSB.SetModifier(ScriptModifier.RecreateRecursion);
							try
							{
								oBasePair.ScriptAlter(iSB); //will recreate all tables with dependences
							}
							finally
							{
								iSB.ClearModifier(ScriptModifier.RecreateRecursion);
							}

							return;
						}
					}
				}

				// When no database pair, base id or base pair is found, only this table is dropped
				// and recreated.
				ScriptAlterThroughRecreation(iSB);
			}
			else
			{
				base.ScriptDDLSynch(iSB);
			}
		}

		/// <summary>
		/// Sets or clears, as a group, the five modifiers for scripting a temporary copy:
		/// suppressed definitions and constraints, legacy foreign-key mode (which also leaves out
		/// OBID), TempTableCreation (which leaves out partitioning and aux PART), and the copy's
		/// name. Calls must come in pairs, with the clearing call in a finally block, because the
		/// same builder carries on with later statements.
		/// </summary>
		private static void PrepareTempTableCreation(IScriptBuilder iSB, string sTempTableName, bool bSet)
		{
			if (bSet)
			{
				iSB.SetModifier(ScriptModifier.SuppressDefinitions);
				iSB.SetModifier(ScriptModifier.SuppressConstraints);
				iSB.SetModifier(ScriptModifier.DB2FKLegacyMode);
				iSB.SetModifier(ScriptModifier.TempTableCreation);
				iSB.SetModifier(ScriptModifier.DestinationTable,sTempTableName);
			}
			else
			{
				iSB.ClearModifier(ScriptModifier.SuppressDefinitions);
				iSB.ClearModifier(ScriptModifier.SuppressConstraints);
				iSB.ClearModifier(ScriptModifier.DB2FKLegacyMode);
				iSB.ClearModifier(ScriptModifier.TempTableCreation);
				iSB.ClearModifier(ScriptModifier.DestinationTable);
			}
		}


		/// <summary>
		/// Decides how ScriptAlterTable copies data during a recreate. False means one pass: create
		/// the new definition under a temporary name, copy the rows, drop the original and rename
		/// the copy. True means two passes: copy to a temporary table, drop, recreate under the
		/// real name and fill it back. The checks run in order, and once one answers true the rest
		/// cannot change it.
		/// </summary>
		protected bool IsDoubleRecreationNeededToAlter(IScriptBuilder iSB)
		{
			bool ret = false;
			CNS2Table_ZOS oTableSource = GetSource(iSB.Direction) as CNS2Table_ZOS;
			CNS2Table_ZOS oTargetTable = GetTarget(iSB.Direction) as CNS2Table_ZOS;
			bool bProcessSourceOnly = iSB.IsModifierPresent(ScriptModifier.DBAlignToSource);

			if (m_listAUXSetsTarget == null)
			{
				// With DBAlignToSource, the aux sets are collected from the opposite direction.
				// The list is cached in the field and reused until ScriptAlterTable clears it.
				m_listAUXSetsTarget = AssembleAuxSetsTarget( bProcessSourceOnly ? !iSB.Direction : iSB.Direction);
			}

			// Existing aux tables force two passes when the call comes from snapshot mode or runs
			// under AlterThroughRecreateOnly.
			bool bOtherTablesUseAux = (m_listAUXSetsTarget.Count > 0) && oTableSource.RequiredAuxTable;
			bool bCalledFromDBTables = iSB.IsModifierPresent(ScriptModifier.TakeSnapshotMode);
			bool baux = iSB.IsModifierPresent(ScriptModifier.AlterThroughRecreateOnly);
			bool DataPreservationEnabled = RootManager.PLSettings.GetBoolean(PlOptionIdx.EnableD2ReallocationOfTables);

			if (bOtherTablesUseAux && (bCalledFromDBTables || baux))
			{ ret = true; }

			// Without EnableD2ReallocationOfTables the two-pass path is always chosen.
			if (!ret && !DataPreservationEnabled)
			{ ret = true; }

			// When the OBID is kept (AlterBasedOnObid off, CreateOBID on and equal ids on both
			// sides), the table must be recreated under its own name to keep that object id.
			if (!ret)
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnObid))
					if (RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateOBID))
						if (oTableSource.ObjId == oTargetTable.ObjId)
						{ ret = true; }

			// While the table stays in the same tablespace, existing partitioning forces two
			// passes. So does an explicit tablespace under CreateDatabaseAndTablespace: the
			// source's when source options are used, or otherwise the target's when it is also
			// partitioned.
			if (!ret)
				if (!AreTablespacesDifferent(iSB.Direction))
				{
					if (oTargetTable.Partitioning.IsExists)
					{ ret = true; }
					if (RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateDatabaseAndTablespace))
					{
						if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UseSourceTableOrIndexOptions))
						{
							if (!oTableSource.TablespaceImplicit)
							{ ret = true; }
						}
						else
						{
							if (!oTargetTable.TablespaceImplicit && oTargetTable.TablespacePartitioned)
							{ ret = true; }
						}
					}
				}

			// A target LOB column whose aux table already exists on the other side forces two
			// passes. Only the first such column is examined, and an empty source aux list ends
			// the check early.
			if (!ret && m_listAUXSetsTarget.Count > 0)
			{
				List<AuxSet> auxsets_source = null;

				foreach (CNS2Column_ZOS column in oTargetTable.Columns)
				{
					if (!column.RequiredAuxTable)
						continue;

					if (auxsets_source == null)
					{
						auxsets_source = AssembleAuxSetsTarget(!iSB.Direction, true);
						if (auxsets_source.Count == 0)
							break; // no aux tables yet created - we can use regular drop table script
					}

					foreach (AuxSet set in m_listAUXSetsTarget)
						if (auxsets_source.Contains(set))
						{
							ret = true;
							break;
						}
					break;
				}
			}

			// Index-controlled partitioning on either side, or a move from a non-partitioned to a
			// partitioned tablespace, forces two passes.
			if (!ret)
			{
				if (oTableSource.IndexControlledPartitioning || (oTargetTable.IndexControlledPartitioning
					 || (!oTableSource.TablespacePartitioned && oTargetTable.TablespacePartitioned))) {
					ret = true;
				}
			}

			if (!ret && (bCalledFromDBTables || baux))
			{ ret = true; }

			return ret;
		}

		/// <summary>
		/// Produces the script that turns the existing table into the new definition. When the
		/// tables cannot be altered in place, it either hands off to ScriptAlterThroughRecreation
		/// or, with data preservation, builds a recreate that copies rows through a temporary
		/// table. Otherwise it writes ALTER statements for table type, columns, periods,
		/// attributes, hashing, partitions, comments, labels, access control, archiving and aux
		/// tables. Returns an empty string unless both nodes are present.
		/// </summary>
		protected override string ScriptAlterTable(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			// The reset keeps a flag from an earlier call out of this script; the recreate
			// branches set it again when rows cannot be copied inside the script.
			NeedsDataBackUp = false;
			if (this.NodeFirst == null || this.NodeSecond == null)
			{ return string.Empty; }

			CNS2Table_ZOS oTableSource = GetSource(iSB.Direction) as CNS2Table_ZOS;
			CNS2Table_ZOS oTableTarget = GetTarget(iSB.Direction) as CNS2Table_ZOS;
			bool bProcessSourceOnly = iSB.IsModifierPresent(ScriptModifier.DBAlignToSource);

			if (m_listAUXSetsTarget == null)
			{
				m_listAUXSetsTarget = AssembleAuxSetsTarget( bProcessSourceOnly ? !iSB.Direction : iSB.Direction);
			}
			bool bDataPreservationEnabled = RootManager.PLSettings.GetBoolean(PlOptionIdx.EnableD2ReallocationOfTables);
			// Identity columns in a MigratingFull target that generates DML turn data preservation
			// off, which sends the recreate to the else branch without any copy.
			if (oTableTarget != null && oTableTarget.ShouldGenerateDml && RootManager.ManageMode == ManageModeInd.MigratingFull)
			{
				if (oTableTarget.Columns.Cast<CNS2Column_ZOS>().Any(c => c.IsIdentity))
				{
					bDataPreservationEnabled = false;
				}
			}
			bool bCalledFromDBTables = iSB.IsModifierPresent(ScriptModifier.TakeSnapshotMode);
			// Alternative altering skips the temporary copy and the drop in the two-pass path;
			// index-controlled partitioning on the target disables it.
			bool bAlternativeAltering = 
				iSB.IsModifierPresent(ScriptModifier.AlterThroughRecreateOnly) &&
					!oTableTarget.IndexControlledPartitioning;
			// Holds the target table's schema name, which qualifies every table name in the
			// statements below.
			string SourceSchemaName = oTableTarget.FullID.SchemaName;

			if (((CNSNode)NodeSecond).NeedRecreateTo(NodeFirst) ||  iSB.IsModifierPresent(ScriptModifier.RecreateRecursion) ||
				iSB.IsModifierPresent(ScriptModifier.DBAlignToSource))
			{
				// Query tables, aux tables, runs with DisableDInNonDB2Mode off, and tables where
				// neither side generates DML are dropped and recreated without any data copy.
				if (oTableTarget.Type == CNS2Table.TypeInd.Query)
					return ScriptAlterThroughRecreation(iSB);
				if (oTableTarget.Type == CNS2Table.TypeInd.Auxilary)
					return ScriptAlterThroughRecreation(iSB);
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DisableDInNonDB2Mode))
					return ScriptAlterThroughRecreation(iSB);
				if (!oTableSource.ShouldGenerateDml && !oTableTarget.ShouldGenerateDml)
					return ScriptAlterThroughRecreation(iSB);

				string sCol;
				string sVal;
				// sCol and sVal receive the INSERT column list and the matching SELECT expressions
				// that every copy statement below uses.
				GetFieldsAndValues(iSB, out sCol, out sVal);

				// Data preservation needs reallocation enabled, DisableDataPreservation off, DML
				// on the target and SchemaCopyDropFirst off. In any other case, the else branch
				// clears the aux cache and recreates without copying.
				if (bDataPreservationEnabled && !DisableDataPreservation && oTableTarget.ShouldGenerateDml && !RootManager.PLSettings.GetBoolean(PlOptionIdx.SchemaCopyDropFirst))
				{
					//TABLE CHANGES THAT NEED RECREATE//
					if (m_sTempTableNameCache == null)
					{
						// The temporary name is generated once and cached on the pair, so the
						// create, copy and drop statements, and any later call, all use the same
						// name.
						m_sTempTableNameCache = GenerateTempName(oTableSource.Name);
					}

					string sQuaotedTableName = Quote(m_sTempTableNameCache);

					// SubQuery mode keeps the nested ScriptCreateTable calls from resetting the
					// builder; RestoreOldBuildMode in the outer finally undoes it.
					iSB.SetNewBuildMode(ScriptBuildMode.SubQuery);

					try
					{
						bool tempTableCreated = IsDoubleRecreationNeededToAlter(iSB);
						if(!tempTableCreated)
						{										
							try
							{
								if (bDataPreservationEnabled)
								{
									iSB.SetModifier(ScriptModifier.DestinationTable, m_sTempTableNameCache);
								}
								ScriptCreateTable(iSB);
							}
							finally
							{
								iSB.ClearModifier(ScriptModifier.DestinationTable);
							}
							
							iSB.Checkpoint();
							//create temp here
							iSB.SetModifier(ScriptModifier.AuxTableName, m_sTempTableNameCache);
							try
							{
								foreach (AuxSet set in m_listAUXSetsTarget)
								{
									set.ScriptCreateTargetObjects(iSB, false, m_sTempTableNameCache);
								}
							}
							finally
							{
								iSB.ClearModifier(ScriptModifier.AuxTableName);
							}
							// An invalid source table gets a message instead of a copy, and query
							// or staging sources are not copied either; the drop and rename still
							// follow.
							if (!oTableSource.IsComplete())
							{
								iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_NoDataRestoreForInvalidTables, Quote(SourceSchemaName), oTableSource.NameQuoted));
							}
							else if (oTableSource.Type != CNS2Table.TypeInd.Query && oTableSource.Type != CNS2Table.TypeInd.Staging)
							{
								iSB.AppendFormat(null, "INSERT INTO {0}.{1}( {2} )\r\nSELECT {3}\r\nFROM {0}.{4}", Quote(SourceSchemaName), sQuaotedTableName, sCol, sVal, oTableSource.NameQuoted);
								iSB.Append(StatementDelimiter);
							}
							else
							{
								iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_DataFromMQTWontBeRestored, Quote(SourceSchemaName), oTableSource.NameQuoted));
							}
							iSB.Checkpoint();

							ScriptDropTable(iSB, oTableTarget.NameQuoted, false);
							iSB.Checkpoint();

							// The old table is dropped above, so the temporary table can take
							// over the original name.
							iSB.Append(string.Format("RENAME TABLE {0} TO {1}", Quote(SourceSchemaName) + "." + sQuaotedTableName, oTableTarget.NameQuoted));
							iSB.Append(StatementDelimiter);
							iSB.Checkpoint();
						}
						else
						{
							// Two passes. The first half, skipped under alternative altering,
							// moves the rows into a temporary copy and drops the original.
							if (!bAlternativeAltering)
							{
								m_sNewSpaceName = null;
								if (bDataPreservationEnabled)
								{
									// The grouped modifiers create the copy without definitions,
									// constraints, partitioning or OBID.
									PrepareTempTableCreation(iSB, m_sTempTableNameCache, true);
									try
									{
										ScriptCreateTable(iSB);
									}
									finally
									{
										PrepareTempTableCreation(iSB, "", false);
									}
									// create temp tables.
									iSB.Checkpoint();

									// Temporary aux tablespaces, aux tables and indexes are
									// created for the copy. Under TempTableCreation, aux sets with
									// AuxPartition above 1 are skipped.
									try
									{
										iSB.SetModifier(ScriptModifier.TempTableCreation);
										foreach (AuxSet set in m_listAUXSetsTarget)
										{
											set.ScriptCreateTempObjects(iSB, RootManager,
												StatementDelimiter, SourceSchemaName, sQuaotedTableName);
										}
									}
									finally
									{
										iSB.ClearModifier(ScriptModifier.TempTableCreation);
									}
								}

								// copy data
								if (!oTableSource.IsComplete())
								{
									iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_NoDataRestoreForInvalidTables, Quote(SourceSchemaName), oTableSource.NameQuoted));
								}
								else if (bDataPreservationEnabled)
								{
									iSB.Append(string.Format("INSERT INTO {0}.{1}( {2} )\r\nSELECT {3}\r\nFROM {0}.{4}", Quote(SourceSchemaName), sQuaotedTableName, sCol, sVal, oTableSource.NameQuoted));
									iSB.Append(StatementDelimiter);
								}
								else
								{
									// Without data preservation, the rows are not copied inside
									// the script and a separate backup is requested instead.
									NeedsDataBackUp = true;										
								}
								iSB.Checkpoint();

								ScriptDropTable(iSB, oTableTarget.NameQuoted, false);
								iSB.Checkpoint();
							}

							// In snapshot mode the COMMIT, the tablespace handling and the
							// recreation are left out.
							if (!bCalledFromDBTables)
							{
								// The COMMIT separates the drops from the tablespace and table
								// creation that follow, and the message records that the script
								// contains one.
								iSB.Append("");
								iSB.Append("COMMIT");
								iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesZOS);
								iSB.Append(StatementDelimiter);
								iSB.Checkpoint();

								CNS2PairDatabase oParentDatabase = (CNS2PairDatabase)GetParent(SQLObject.QuestDatabase);
								// The tablespace step depends on which side is partitioned. When
								// both are, the target tablespace is recreated, under the source's
								// name and database when tablespaces are ignored. When only the
								// target is, a fresh tablespace name is generated on the same
								// server. When only the source is, the source tablespace is
								// restored.
								if (oTableTarget.TablespacePartitioned || oTableSource.TablespacePartitioned)
								{
									if (oParentDatabase != null)
									{
										ICNSPair oPairTablespaceTarget = oParentDatabase.FindPair(oTableTarget.TablespaceId);
										ICNSPair oPairTablespaceSource = oParentDatabase.FindPair(oTableSource.TablespaceId);
										if (oPairTablespaceTarget != null && oPairTablespaceSource != null)
										{
											IScriptBuilder sbSpace = iSB.CopyProperties();
											bool bTablespacesIgnored = AreTablespacesIgnoredBecauseOfAuxOrPartitionedAtSameServer();
											bool bNewSpaceNeeded = RootManager.AreServersEqual && !bTablespacesIgnored;
											if (oTableTarget.TablespacePartitioned && oTableSource.TablespacePartitioned)
											{
												try
												{
													if (bTablespacesIgnored)
													{
														sbSpace.SetModifier(ScriptModifier.DestinationTable, oTableSource.Tablespace);
														sbSpace.SetModifier(ScriptModifier.DestinationDatabase, oTableSource.TablespaceDB);
													}
													oPairTablespaceTarget.ScriptCreate(sbSpace);
													iSB.Append(sbSpace);
												}
												finally
												{
													if (bTablespacesIgnored)
													{
														sbSpace.ClearModifier(ScriptModifier.DestinationTable);
														sbSpace.ClearModifier(ScriptModifier.DestinationDatabase);
													}
												}
											}
											if (oTableTarget.TablespacePartitioned && !oTableSource.TablespacePartitioned)
											{
												try
												{
													if (bNewSpaceNeeded)
													{
														// The generated name is kept in m_sNewSpaceName so
														// that the table created below is placed in that
														// tablespace.
														m_sNewSpaceName = AuxSet.GenerateTempSpaceName();
														iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_NewTablespaceForTargetTableZOS, oTableTarget.NameQuoted, m_sNewSpaceName));
														sbSpace.SetModifier(ScriptModifier.DestinationTable, m_sNewSpaceName);
													}
													oPairTablespaceTarget.ScriptCreate(sbSpace);
													iSB.Append(sbSpace);
												}
												finally
												{
													if (!string.IsNullOrEmpty(m_sNewSpaceName))
													{
														sbSpace.ClearModifier(ScriptModifier.DestinationTable);
													}
												}
											}
											if (!oTableTarget.TablespacePartitioned && oTableSource.TablespacePartitioned)
											{
												oPairTablespaceSource.ScriptRestoreSource(sbSpace);
												iSB.Append(sbSpace);
											}
										}
										else if (!oTableSource.TablespaceImplicit && oTableSource.TablespacePartitioned)
										{
											ICNSPair oPairTablespace = oParentDatabase.FindPair(oTableSource.TablespaceId);
											if (oPairTablespace != null)
											{
												oPairTablespace.ScriptRestoreSource(iSB);
											}
										}
									}
								}
								iSB.Checkpoint();

								try
								{
									// DestinationTabspc is set only when a new tablespace was
									// generated above; otherwise the table keeps its own
									// placement.
									if (!string.IsNullOrEmpty(m_sNewSpaceName))
									{
										iSB.SetModifier(ScriptModifier.DestinationTabspc, m_sNewSpaceName);
									}
									ScriptCreateTable(iSB);
								}
								finally
								{
									if (!string.IsNullOrEmpty(m_sNewSpaceName))
									{
										iSB.ClearModifier(ScriptModifier.DestinationTabspc);
									}
								}
								iSB.Checkpoint();

								// The aux objects are recreated in their final form, against the
								// table's real name.
								foreach (AuxSet set in m_listAUXSetsTarget)
								{
									set.ScriptCreateTargetObjects(iSB, false, null);
								}

								// The copy back from the temporary table is stored in
								// m_ExtractionData rather than appended to iSB. An empty column
								// list skips it, and an invalid source gets only a message.
								if (!string.IsNullOrEmpty(sCol))
								{
									if (!oTableSource.IsComplete())
									{
										iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_NoDataRestoreForInvalidTables, Quote(SourceSchemaName), oTableSource.NameQuoted));
									}
									else if (bDataPreservationEnabled)
									{
										m_ExtractionData = new ScriptBuilder(iSB.Direction);
										m_ExtractionData.BuildMode = ScriptBuildMode.SubQuery;
										m_ExtractionData.Append(string.Format("INSERT INTO {0}.{1}( {2} )\r\nSELECT {3}\r\nFROM {0}.{4}", Quote(SourceSchemaName), oTableTarget.NameQuoted, sCol, sVal, sQuaotedTableName));
										m_ExtractionData.Append(StatementDelimiter);
									}
									else
									{
										NeedsDataBackUp = true;
									}
									iSB.Checkpoint();
								}

								// The drop of the temporary table and the drops of the temporary
								// aux tablespaces are also stored in m_ExtractionData, after the
								// copy back. TempTableCreation applies the same AuxPartition skip
								// as the creates, so each create is matched by a drop.
								if (bDataPreservationEnabled)
								{
									try
									{
										if (m_ExtractionData == null)
										{
											m_ExtractionData = new ScriptBuilder(iSB.Direction);
										}
										m_ExtractionData.SetModifier(ScriptModifier.TempTableCreation);
										// Passing false keeps the tablespace restore that
										// ScriptDropTable can add out of the temporary-table drop.
										ScriptDropTable(m_ExtractionData, sQuaotedTableName, false);
									}
									finally
									{
										m_ExtractionData.ClearModifier(ScriptModifier.TempTableCreation);
									}
									iSB.Checkpoint();

									try
									{
										m_ExtractionData.SetModifier(ScriptModifier.TempTableCreation);
										foreach (AuxSet set in m_listAUXSetsTarget)
										{
											set.ScriptDropTempSpace(m_ExtractionData, RootManager, StatementDelimiter);
										}
									}
									finally
									{
										m_ExtractionData.ClearModifier(ScriptModifier.TempTableCreation);
									}
								}
							}
						}

						// Constraints and permissions are recreated unless DBAlignToSource limits
						// the run to the source side.
						if (!bProcessSourceOnly)
						{
							foreach (CNSPair oPair in Constraints)
							{
								ICNSNode oGenericCNSNode = oPair.GetTarget(iSB.Direction);
								if (oGenericCNSNode != null)
								{
									// Referential constraints are left out in CreateTempObjects
									// mode, and the primary and unique keys of base tables are
									// never scripted here.
									if (iSB.GenerationMode != ScriptGenerationMode.CreateTempObjects || oGenericCNSNode.ItemType != SQLObject.DB2ReferentialConstraint)
										if (oTableTarget.Type != CNS2Table.TypeInd.Base || (oGenericCNSNode.ItemType != SQLObject.DB2PrimaryKey && oGenericCNSNode.ItemType != SQLObject.DB2UniqueKey))
											oPair.ScriptCreate(iSB);
								}
							}

							foreach (CNSPair oPair in Permissions)
								oPair.ScriptCreate(iSB);

							foreach (CNSPair oPair in Columns)
								foreach (CNSPair oPair2 in oPair.Permissions)
									oPair2.ScriptCreate(iSB);
						}
					}
					finally
					{
						iSB.RestoreOldBuildMode();
					}
				}
				else
				{ //data preservation not possible or disabled
					// The aux cache is cleared before the drop-and-create path so that no list
					// from this call survives it.
					m_listAUXSetsTarget = null;
					return ScriptAlterThroughRecreation(iSB);
				}
			}
			else
			{ //ALTERS
				//TABLE CHANGES THAT DOES NOT NEED RECREATE
				string AlterHeader = string.Format("ALTER TABLE {0}\r\n", oTableSource.ScriptFullName(SourceSchemaName));
				// A base table that was a query table drops its query; a base table becoming a
				// query table adds one with DATA INITIALLY DEFERRED. A query table that stays one
				// gets ALTER QUERY SET only when ScriptMqtParms produced text.
				switch (oTableTarget.Type)
				{
					case CNS2Table.TypeInd.Base:
						if (oTableSource.Type == CNS2Table.TypeInd.Query)
						{
							iSB.Append(string.Format("{0}  DROP MATERIALIZED QUERY{1}", AlterHeader, StatementDelimiter));
						}
						break;
					case CNS2Table.TypeInd.Query:
						if (oTableSource.Type == CNS2Table.TypeInd.Base)
						{//CHANGE TYPE OF TABLE
							iSB.Append(string.Format("{0}  ADD MATERIALIZED QUERY (\r\n{1}\r\n) DATA INITIALLY DEFERRED", AlterHeader, oTableTarget.Body));
							ScriptMqtParms(iSB, false);
							iSB.Append(StatementDelimiter);
						}
						else if (oTableSource.Type == CNS2Table.TypeInd.Query)
						{//ALTER MQT
							IScriptBuilder oSBMqtParms = iSB.CopyProperties();
							ScriptMqtParms(oSBMqtParms, true);
							if (oSBMqtParms.BuiltScript != string.Empty)
								iSB.Append(string.Format("{0} ALTER QUERY SET {1}{2}", AlterHeader, oSBMqtParms.BuiltScript, StatementDelimiter));
						}
						break;
				}//switch table type
				//check for columns changes
				if (oTableTarget.Type != CNS2Table.TypeInd.Query)
				{
					// Added columns script through sb_cols_add. Drops collect in sb_cols_drop and
					// are appended only after every add and alter.
					IScriptBuilder sb_cols_add = iSB.CopyProperties();
					IScriptBuilder sb_cols_drop = iSB.CopyProperties();
					bool ezos_reorg_needed = false;
					// Renames found by GetRenamedColumns are written first, so the later ALTER
					// COLUMN statements can use the new names.
					List<RenamedColsPairs> renamedcolList = GetRenamedColumns(NodeSecond, NodeFirst, Columns, iSB.Direction);
					if (renamedcolList.Count > 0)
					{
						foreach (RenamedColsPairs pair in renamedcolList)
						{
							iSB.AppendFormat(null, "{0}  RENAME COLUMN {1} TO {2}{3}", AlterHeader, Quote(pair.sourceColName), Quote(pair.targetColName), StatementDelimiter);
						}
					}

					// Pairs are processed in NodeFirst SeqNo order, and pairs without a NodeFirst
					// column sort last through int.MaxValue.
					foreach (CNS2PairColumn cp in Columns.OrderBy(p => p != null && p.NodeFirst != null ? ((CNS2Column) p.NodeFirst).SeqNo : int.MaxValue))
					{
						CompareStatus columnStatus = cp.GetCompareStatus();
						if (columnStatus == CompareStatus.First || columnStatus == CompareStatus.Equivalent)
						{ continue; }

						CNS2Column_ZOS oColumnSource = cp.GetSource(iSB.Direction) as CNS2Column_ZOS;
						CNS2Column_ZOS oColumnTarget = cp.GetTarget(iSB.Direction) as CNS2Column_ZOS;
						// A column missing from the source is added unless it is the new name of a
						// column that was already renamed above.
						if (oColumnSource == null)
						{
							if (renamedcolList.Count(o => o.targetColName == oColumnTarget.Name) <= 0)
							{
								iSB.AppendFormat(null, "{0}  ADD COLUMN {1}{2}", AlterHeader, cp.ScriptCreate(sb_cols_add), StatementDelimiter);
							}
						}
						else
						{
							if (oColumnTarget != null)
							{
								// A rename known only through the table's RenamedColumns map, and
								// not already written above, is scripted here.
								if (oTableTarget.RenamedColumns != null && oTableTarget.RenamedColumns.Count > 0 && oTableTarget.RenamedColumns.ContainsKey(oColumnSource.Name))
								{
									// this is already handled
									if (renamedcolList.Count(o => o.sourceColName == oColumnSource.Name) > 0)
									{ continue; }
									iSB.AppendFormat(null, "{0}  RENAME COLUMN {1} TO {2}{3}", AlterHeader, oColumnSource.NameQuoted, oColumnTarget.NameQuoted, StatementDelimiter);
								}
								string HeadAlterC = string.Format("{0}  ALTER COLUMN {1}", AlterHeader, oColumnTarget.NameQuoted);
								// SET DATA TYPE is used only when the cast mode is implicit, and a
								// type change also marks the table for REORG.
								if ((!AreDatatypesEqual(oColumnSource.Datatype, oColumnTarget.Datatype, iSB.Direction)) && cp.CastMode(iSB.Direction) == DB2TypeCastingInd.Implicitly)
								{
									iSB.AppendFormat(null, "{0} SET DATA TYPE {1}{2}", HeadAlterC, oColumnTarget.Datatype.ShortDefinition(SourceSchemaName,GetQuotingType()), StatementDelimiter);
									ezos_reorg_needed = true;
								}
								// Inline length changes need LOB-capable columns of the same type
								// on version 10 or later. For example, a scale going from 100 to
								// 200 gives SET INLINE LENGTH 200.
								if (oColumnTarget.CanColumnContainInlineLength() && oColumnSource.CanColumnContainInlineLength() &&
									oTableTarget.Type != CNS2Table.TypeInd.AcceleratorOnly &&
									oColumnTarget.Connection.ServerVersion.CompareTo(CNSVersion.V10_0) >= 0 &&
									oColumnSource.Datatype.Scale != oColumnTarget.Datatype.Scale &&
									oColumnSource.Datatype.TypeInd == oColumnTarget.Datatype.TypeInd)
								{
									iSB.AppendFormat(null, "{0} SET INLINE LENGTH {1}{2}", HeadAlterC, oColumnTarget.Datatype.Scale, StatementDelimiter);
								}
								// GENERATED ALWAYS or BY DEFAULT is switched only for row-change
								// timestamp or identity columns on tables that are not
								// accelerator-only.
								if (oColumnTarget.Datatype.TypeInd == DataTypeInd.TIMESTAMP_ROW || oColumnTarget.Identity)
								{
									if (oColumnSource.GeneratedAlways != oColumnTarget.GeneratedAlways && oTableTarget.Type != CNS2Table.TypeInd.AcceleratorOnly)
									{
										iSB.AppendFormat(null, "{0} SET GENERATED {1}{2}", HeadAlterC, oColumnTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT", StatementDelimiter);
									}
								}

								// The header is appended after a checkpoint. If ScriptAlterParms
								// writes no identity parameters, Rollback returns to that
								// checkpoint and removes the bare header.
								if (oColumnTarget.Identity && 
									!oColumnSource.IdSequence.IsEquals(oColumnTarget.IdSequence,RootManager.Mapper, iSB.Direction))
								{
									iSB.Checkpoint();
									iSB.Append(HeadAlterC);
									if (!CNS2PairSequence.ScriptAlterParms(iSB, oColumnSource.IdSequence, oColumnTarget.IdSequence, true))
									{
										iSB.Rollback();
									}
									else
									{
										iSB.Append(StatementDelimiter);
									}
								}

								// Defaults are altered only when the actual target server is
								// version 9 or later.
								if (ActualTargetServerVersion(iSB).Major >= 9)
								{
									bool needDropDefault = false;
									//Alter column default drop\ set
									if (oColumnSource.Default != oColumnTarget.Default || (oColumnSource.DataDefault != oColumnTarget.DataDefault))
									{
										string newDef;
										switch (oColumnTarget.Default)
										{
											case CNS2Column_ZOS.DefaultInd.Undefined:
											case CNS2Column_ZOS.DefaultInd.None:
											case CNS2Column_ZOS.DefaultInd.NULL: // Both none and undefined mean drop default
												// When the target has no default, a NOT NULL source
												// column drops its default unless it had none, and a
												// nullable source column drops it unless it had none
												// or NULL. For example, nullable with default 5
												// gives DROP DEFAULT, while nullable with default
												// NULL does not.
												if (oColumnSource.NotNullable)
												{
													if(oColumnSource.Default != CNS2Column_ZOS.DefaultInd.None)
														needDropDefault = true;
												}
												else if (oColumnSource.Default != CNS2Column_ZOS.DefaultInd.None && oColumnSource.Default != CNS2Column_ZOS.DefaultInd.NULL)
													needDropDefault = true;
			
												if (needDropDefault)
												{
													iSB.AppendFormat(null, "{0} DROP DEFAULT{1}", HeadAlterC, StatementDelimiter);

													// Dropping the default of a column added after its
													// table was created sets ReorgNeededBeforeAlter.
													if (oColumnSource.CreatedTS > oTableSource.CreatedTS)
													{
														ReorgNeededBeforeAlter = true;
													}
												}
												else
													if (oColumnSource.Default == CNS2Column_ZOS.DefaultInd.NULL || oColumnTarget.Default == CNS2Column_ZOS.DefaultInd.Undefined)
												{
													iSB.AppendFormat(null, "{0} SET DEFAULT {1}", HeadAlterC, StatementDelimiter);
												}
												break;
											case CNS2Column_ZOS.DefaultInd.DataDefaultValue: // Set the default to an explicit value
												newDef = string.Empty;
												if (oColumnTarget.Default != CNS2Column_ZOS.DefaultInd.NULL)
													newDef = oColumnTarget.DataDefault;

												// Numeric types take the value as written, and every
												// other type gets it in single quotes with
												// apostrophes doubled, so O'K becomes 'O''K'. A null
												// DataDefault writes nothing.
												if (oColumnTarget.DataDefault != null)
													switch (oColumnTarget.Datatype.BaseTypeInd)
													{
														case DataTypeInd.BIGINT:
														case DataTypeInd.DECIMAL:
														case DataTypeInd.DECFLOAT:
														case DataTypeInd.DOUBLE:
														case DataTypeInd.INTEGER:
														case DataTypeInd.NUMERIC:
														case DataTypeInd.SMALLINT:
														case DataTypeInd.MONEY:
															iSB.AppendFormat(null, "{0} SET DEFAULT {1}{2}", HeadAlterC, newDef, StatementDelimiter);
															break;
														default:
															iSB.AppendFormat(null, "{0} SET DEFAULT '{1}{2}", HeadAlterC, newDef.Replace("'", "''") + "'", StatementDelimiter);
															break;
													}
												break;
											case CNS2Column_ZOS.DefaultInd.CURRENT_SQLID:
											case CNS2Column_ZOS.DefaultInd.USER:
												// The enum name, with underscores turned into
												// spaces, is used as the default, so CURRENT_SQLID
												// becomes CURRENT SQLID.
												iSB.AppendFormat(null, "{0} SET DEFAULT {1}{2}", HeadAlterC, oColumnTarget.Default.ToString().Replace("_", " "), StatementDelimiter);
												break;
											default:
												break;
										}
									}											
								}
							} // Column in target table
							else
							{
								// Columns are dropped only on servers of version 11 or later, and
								// only when they were not renamed; each drop uses RESTRICT.
								if (RootManager.ServerForExecute.Connection.ServerVersion.Major >= 11 &&
									renamedcolList.Count(o => o.sourceColName == oColumnSource.Name) <= 0)
								{
									sb_cols_drop.AppendFormat(null, "{0} DROP COLUMN {1} {2}{3}", AlterHeader, oColumnSource.NameQuoted, "RESTRICT", StatementDelimiter);
									sb_cols_drop.Checkpoint();
								}
							}
						}
					}
					// Dropped columns also need a REORG, so a COMMIT and ScriptReorg follow the
					// type changes and the drops.
					if (sb_cols_drop.Length > 0)
					{
						ezos_reorg_needed = true;
						iSB.Append(sb_cols_drop);
					}
					if (ezos_reorg_needed)
					{
						iSB.Append("COMMIT" + StatementDelimiter);
						iSB.Append(ScriptReorg());
					}

					// Periods are paired by name, with p1 from the target and p2 from the source.
					// A period missing from the target is dropped and a new one is added; one that
					// needs recreation is first dropped and then added.
					foreach (var period in PairCollector.CollectPairs(oTableTarget.Periods, oTableSource.Periods, p => p.Name, (p1, p2) => new { p1, p2 }))
					{
						if(period.p1 == null || period.p2 != null && period.p2.NeedRecreateTo(period.p1))
						{
							iSB.Append(AlterHeader + "  DROP PERIOD " + Quote(period.p2.Name) + StatementDelimiter);
						}
						if(period.p2 == null || period.p1 != null && period.p2.NeedRecreateTo(period.p1))
						{
							iSB.Append(AlterHeader + "  ADD " + period.p1.Script() + StatementDelimiter);
						}
					}
				}
				// attribute changes
				StringBuilder sbAlter = new StringBuilder();
				bool withOutAlterTable = false;

				if (oTableTarget.Type == CNS2Table.TypeInd.Query)
				{
					withOutAlterTable = true;
				}
				// A query table gets a separate ALTER TABLE for each attribute, with the header as
				// prefix and the delimiter as suffix. Other tables join the changes with line
				// breaks into one ALTER TABLE built after the checks, for example ALTER TABLE S.T
				// followed by VOLATILE and AUDIT lines and one delimiter.
				string prefix = withOutAlterTable ? AlterHeader : "\r\n";
				string suffix = withOutAlterTable ? StatementDelimiter : string.Empty;

				// Each attribute is altered only when it differs and its controlling option is
				// off; with that option on, the create path keeps the existing value instead.
				if (oTableSource.DataCapture != oTableTarget.DataCapture && !RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateDataCapture))
				{
					switch (oTableTarget.DataCapture)
					{
						case CNS2Table_ZOS.DataCaptureInd.None:
							sbAlter.Append(prefix + "  DATA CAPTURE NONE" + suffix);
							break;
						case CNS2Table_ZOS.DataCaptureInd.Changes:
							sbAlter.Append(prefix + "  DATA CAPTURE CHANGES" + suffix);
							break;
					}
				}

				if (oTableSource.Volatile != oTableTarget.Volatile && !RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterAsVolatile))
				{
					if (oTableTarget.Volatile)
					{
						sbAlter.Append(prefix + "  VOLATILE" + suffix);
					}
					else
					{
						sbAlter.Append(prefix + "  NOT VOLATILE" + suffix);
					}
				}

				if (oTableSource.RestrictedDrop != oTableTarget.RestrictedDrop && !RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnRestrictedDrop))
				{
					if (oTableTarget.RestrictedDrop)
					{
						sbAlter.Append(prefix + "  ADD RESTRICT ON DROP" + suffix);
					}
					else
					{
						sbAlter.Append(prefix + "  DROP RESTRICT ON DROP" + suffix);
					}
				}

				if (oTableTarget.Append != oTableSource.Append && ActualTargetServerVersion(iSB).Major >= 9 )
				{
					if (oTableTarget.Append)
					{
						sbAlter.Append(prefix + "  APPEND YES" + suffix);
					}
					else
					{
						sbAlter.Append(prefix + "  APPEND NO" + suffix);
					}
				}

				if (oTableSource.ValidProc != oTableTarget.ValidProc && !RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnValidProc))
				{
					// A null or blank target VALIDPROC is removed with VALIDPROC NULL.
					if (oTableTarget.ValidProc == null || oTableTarget.ValidProc.Trim() == string.Empty)
					{
						sbAlter.Append(prefix + "  VALIDPROC NULL" + suffix);
					}
					else
					{
						sbAlter.Append(prefix + "  VALIDPROC " + Quote(oTableTarget.ValidProc) + suffix);
					}
				}

				if (oTableSource.Auditing != oTableTarget.Auditing && !RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnAuditing))
				{
					sbAlter.Append(prefix + "  AUDIT " + oTableTarget.Auditing.ToString() + suffix);
				}

				// PAGENUM changes only on servers above version 11, and never to zero.
				if (RootManager.ServerForExecute.Connection.ServerVersion.Major > 11 && oTableTarget.PageNum != 0 && oTableTarget.PageNum != oTableSource.PageNum)
				{
					sbAlter.Append(prefix + "  PAGENUM " + oTableTarget.PageNum.ToString() + suffix);
				}
				if (sbAlter.Length > 0)
				{
					if (withOutAlterTable)
					{
						iSB.Append(sbAlter.ToString());
					}
					else
					{ iSB.Append(string.Format("ALTER TABLE {0} {1}", oTableSource.ScriptFullName(SourceSchemaName), sbAlter) + StatementDelimiter); }
				}

				// hash organization
				if (RootManager.ServerForExecute.Connection.ServerVersion.Major >= 10)
				{
					// Columns are paired by HashKeyColSeq, and a slot present on one side only, or
					// holding different names, changes the key. For example, A at sequence 1 in
					// the source and B at sequence 1 in the target drop the old organization, if
					// any, then COMMIT, and add the new one.
					if (PairCollector.CollectPairs(oTableSource.Columns.Cast<CNS2Column_ZOS>(), oTableTarget.Columns.Cast<CNS2Column_ZOS>(), c => c.HashKeyColSeq
					, (c1, c2) => new { c1, c2 }).Any(c => c.c1 == null || c.c2 == null || c.c1.Name != c.c2.Name))
					{
						if (oTableSource.Columns.Cast<CNS2Column_ZOS>().Any(c => c.HashKeyColSeq > 0))
						{
							iSB.Append(string.Format("ALTER TABLE {0} DROP ORGANIZATION", oTableSource.ScriptFullName(SourceSchemaName)) + StatementDelimiter);
							iSB.Append("COMMIT" + StatementDelimiter);
						}
						string[] hashColumns = oTableTarget.Columns
							.Cast<CNS2Column_ZOS>()
							.Where(c => c.HashKeyColSeq > 0)
							.OrderBy(c => c.HashKeyColSeq)
							.Select(c => Quote(c.Name))
							.ToArray();
						if (hashColumns.Any())
						{
							iSB.AppendFormat(null, "ALTER TABLE {0} ADD ORGANIZE BY HASH UNIQUE ({1})", oTableSource.ScriptFullName(SourceSchemaName), string.Join(", ", hashColumns));
							if (oTableTarget.HashSpace != null && oTableTarget.HashSpace.Value.Value > 0)
							{
								iSB.AppendFormat(null, " HASH SPACE {0}", oTableTarget.HashSpace.Value);
							}
							iSB.Append(StatementDelimiter);
						}
					}
				}

				//ZOS Partitions
				if (!oTableSource.Partitioning.IsEquals(oTableTarget.Partitioning, null))
				{
					// Both tables take their partition column types from oTableTarget.Columns. A
					// partition column that does not exist in the target, such as a renamed one,
					// takes its type from its own table.
					Action<CNS2Table_ZOS> prepareTableForPartitionProcessing = t =>
					{
						t.Partitioning.PartColumnsDataTypes = t.Partitioning.Columns
							.Values.Cast<CNS2Table_ZOS.TabPartitioning.TabPartColumn>()
							.Select(column => ((CNS2Column)oTableTarget.Columns[column.Name] ?? (CNS2Column)t.Columns[column.Name]).Datatype.BaseTypeInd)
						.ToList();
					};
					// Both tables are prepared before AlterPartitions, which reads the partitions
					// straight from NodeFirst and NodeSecond.
					prepareTableForPartitionProcessing(oTableSource);
					prepareTableForPartitionProcessing(oTableTarget);
					AlterPartitions(iSB);
				}

				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipCommentsForTablesAndColumns))
				{
					// Comments and labels are altered only where they differ, unless the matching
					// skip option is set.
					if (oTableSource.Comments != oTableTarget.Comments)
						iSB.Append(PrintComment(iSB));
					string comments = PrintAlterColumnsComments(iSB);
					if (comments != string.Empty)
					{
						iSB.Append(comments);
					}
				}
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipLabelsForTablesAndColumns))
				{
					if (oTableSource.Label != oTableTarget.Label)
						iSB.Append(PrintLabel(iSB));
					string labels = PrintAlterColumnsLabels(iSB);
					if (labels != string.Empty)
					{
						iSB.Append(labels);
					}
				}
				// Access control is switched only where it differs, with DE prefixed to ACTIVATE
				// when the target turns it off.
				bool diffMask = !(oTableTarget.IsMaskEnabled == oTableSource.IsMaskEnabled);
				bool diffRowPerm = !(oTableTarget.IsRowPermissionEnabled == oTableSource.IsRowPermissionEnabled);
				if(diffMask || diffRowPerm)
				{
					iSB.Append("ALTER TABLE " + Quote(oTableTarget.FullID) )  ;
					if(diffMask) 
					{
						iSB.Append("\r\n  " + (oTableTarget.IsMaskEnabled ? "" : "DE") + "ACTIVATE COLUMN ACCESS CONTROL" );
					}
					if(diffRowPerm)
					{
						iSB.Append("\r\n  " + (oTableTarget.IsRowPermissionEnabled ? "" : "DE") + "ACTIVATE ROW ACCESS CONTROL") ;
					}
					iSB.Append( StatementDelimiter) ;

				}
				ScriptPermissions(iSB, true, true);

				if (RootManager.ServerForExecute.Connection.ServerVersion.Major >= 11 )
				{
					// owners differ and each archive table, if any, belongs to the owner of its table
					bool bRestoreDefVal = oTableSource.RealFullID.Owner != oTableTarget.RealFullID.Owner &&
						(!oTableSource.Archivation.IsArchiveEnabled || oTableSource.RealFullID.Owner == oTableSource.Archivation.ArchiveTableCreator) &&
						(!oTableTarget.Archivation.IsArchiveEnabled || oTableTarget.RealFullID.Owner == oTableTarget.Archivation.ArchiveTableCreator);

					// diffArch is computed with bRestoreDefVal, the owner condition worked out
					// just above.
					bool diffArch = !oTableTarget.Archivation.IsEquals(oTableSource.Archivation, bRestoreDefVal);

					if (diffArch)
					{
						CNS2Table_ZOS.TabArchivation archiveTabName = oTableTarget.Archivation;
						bool bDiffArchiveTableCreator = oTableSource.Archivation.ArchiveTableCreator != oTableTarget.Archivation.ArchiveTableCreator;
						bool bDiffArchiveTable = oTableSource.Archivation.ArchiveTable != oTableTarget.Archivation.ArchiveTable;

						// if archive enabled on target and source
						if (oTableTarget.Archivation.IsArchiveEnabled && oTableSource.Archivation.IsArchiveEnabled)
						{
							// and different archive tables or different creators
							if (bDiffArchiveTable ||
								(bDiffArchiveTableCreator && !bRestoreDefVal))
							{
								CNS2Table_ZOS.TabArchivation disabledArchive = new CNS2Table_ZOS.TabArchivation();

								iSB.Append("ALTER TABLE " + Quote(oTableSource.FullID));

								//Disable archive
								iSB.Append("\r\n  " + disabledArchive.Print());
								iSB.Append(StatementDelimiter);
							}
						}
						// When the creators differ in the restorable way, the archive table keeps
						// its name but is set up under the source owner.
						if (bDiffArchiveTableCreator && bRestoreDefVal && !string.IsNullOrEmpty(oTableTarget.Archivation.ArchiveTable))
						{
							archiveTabName = new CNS2Table_ZOS.TabArchivation(oTableSource.RealFullID.Owner,
								oTableTarget.Archivation.ArchiveTable);
						}

						iSB.Append("ALTER TABLE " + Quote(oTableSource.FullID));

						iSB.Append("\r\n  " + archiveTabName.Print());
						iSB.Append(StatementDelimiter);
					}
				}
				// Each aux table follows its own compare status: an altered one is altered and a
				// new one is created.
				foreach(AuxSet set in m_listAUXSetsTarget)
				{
					if(set.Table.GetCompareStatus() == CompareStatus.Alter)
					{
						set.Table.ScriptAlter(iSB);
					}
					else if(set.Table.GetCompareStatus() == CompareStatus.Create)
					{
						set.Table.ScriptCreate(iSB);
					}
				}
			}// ALTERS WITHOUT RECREATE

			// The cache is cleared after each call except in snapshot mode, so the next call
			// assembles the aux sets again.
			if (!bCalledFromDBTables)
			{
				m_listAUXSetsTarget = null;
			}

			return iSB.BuiltScript;
		}

		/// <summary>
		/// Lazily built list of aux sets for the target table, shared by
		/// IsDoubleRecreationNeededToAlter and ScriptAlterTable within one call.
		/// </summary>
		List<CNS2PairTable_ZOS.AuxSet> m_listAUXSetsTarget = null;

		/// <summary>
		/// Assembles complete sets, with space and index, for the given direction.
		/// </summary>
		private List<AuxSet> AssembleAuxSetsTarget(bool bDirection)
		{
			return AssembleAuxSetsTarget(bDirection, false);
		}

		/// <summary>
		/// Returns an empty list when there is no parent database pair or no target table. The sets
		/// keep the order of the target table's References.
		/// </summary>
		private List<AuxSet> AssembleAuxSetsTarget(bool bDirection, bool bAuxTablesOnly)
		{
			List<AuxSet> elements = new List<AuxSet>();
			CNS2PairDatabase oParentDatabase = (CNS2PairDatabase)GetParent(SQLObject.QuestDatabase);

			if (oParentDatabase == null)
			{ return elements; }

			CNS2Table_ZOS oTableTarget = (CNS2Table_ZOS)GetTarget(bDirection);

			if(oTableTarget == null)
				return elements;
			
			foreach (ICNSNode node in oTableTarget.References)
			{
				try
				{
					// Only referenced tables that resolve to a pair in the same database and are
					// aux tables on the target side become sets.
					if (node.ItemType != SQLObject.Table) continue;

					ICNSPair oTmpPair = oParentDatabase.FindPair(node.FullID);
					if (oTmpPair == null) continue;

					CNS2Table_ZOS oAuxTable = oTmpPair.GetTarget(bDirection) as CNS2Table_ZOS;
					if (oAuxTable == null) continue;

					if (oAuxTable.Type != CNS2Table.TypeInd.Auxilary) continue;

					AuxSet set = new AuxSet();
					set.Table = oTmpPair;
									
					// With bAuxTablesOnly, Space, SpaceID and Index stay unset, which is enough
					// because those sets are compared only by Table.
					if (!bAuxTablesOnly)
					{
						NodeId spaceid = oAuxTable.TablespaceId;
						set.SpaceID = spaceid;
						set.Space = oParentDatabase.FindPair(spaceid);

						// Index is the first referencing index that is defined on the aux table;
						// the loop stops there.
						foreach (ICNSNode referencingNode in oAuxTable.ReferencedBy)
						{
							if (referencingNode.ItemType == SQLObject.DB2Index)
							{
								ICNSPair oTmpPairIndex2 = oParentDatabase.FindPair(referencingNode.FullID);
								if (oTmpPairIndex2 != null)
								{
									CNS2Index_ZOS zosIndex = (CNS2Index_ZOS)oTmpPairIndex2.GetTarget(bDirection);

									if (zosIndex != null)
									{
										if (zosIndex.OnAuxilaryTable)
										{
											set.Index = oTmpPairIndex2;
											break;
										}
									}
								}
							}
							
						}
					}
					elements.Add(set);
				}
				catch (Exception ex)
				{
					RootManager.PLLogger.LogError("Error assembling auxiliary set");
					RootManager.PLLogger.LogException(ex);
				}
			}
			return elements;
		}

		/// <summary>
		/// Groups one auxiliary table pair with its tablespace and aux index. Temporary names are
		/// generated once per instance, so the instance that created temporary objects must also be
		/// the one that drops them.
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("AuxSet: {Table} / {Index} / {Space}")]
		class AuxSet
		{
			public ICNSPair Table;
			public ICNSPair Index;
			public NodeId SpaceID;
			public ICNSPair Space;

			private string m_sTempSpaceName;
			private string m_sTempAuxTableName;
			private string m_sTempIndexName;
			private string m_sTargetSpaceNameNew;

			/// <summary>
			/// Gives an eight-character name: TS followed by six random characters.
			/// </summary>
			internal static string GenerateTempSpaceName()
			{
				return "TS" + CNSTextHelper.GenerateRandomChars(6);
			}

			/// <summary>
			/// Runs only on the first call, because all four names are filled together.
			/// </summary>
			private void GenerateTempNames()
			{
				if (m_sTempSpaceName == null)
				{
					m_sTempSpaceName = GenerateTempSpaceName();
					m_sTempAuxTableName = "TAB_" + CNSTextHelper.GenerateRandomChars(6);
					m_sTempIndexName = "IDX_" + CNSTextHelper.GenerateRandomChars(6);
                    m_sTargetSpaceNameNew = GenerateTempSpaceName();
                }
			}

			// OUT:
			// CREATE LOB TABLESPACE <space> IN <database>
			// CREATE AUX TABLE <aux table> STORES <base table> COLUMN <column>
			// CREATE INDEX <index> ON <aux table>
			public void ScriptCreateTempObjects(IScriptBuilder iSB, ICNSRootManager iRootMngr, string StatementDelimiter, string sSchemaName, string sQuBaseTabTempName)
			{
				GenerateTempNames();

				CNS2Table_ZOS oColT = (CNS2Table_ZOS)Table.GetTarget(iSB.Direction);
				// Under TempTableCreation, only sets whose AuxPartition is 1 or below are created
				// and PART is left out, matching the temporary base table, which is created
				// without partitioning.
				if (iSB.IsModifierPresent(ScriptModifier.TempTableCreation) && oColT.AuxPartition > 1)
					return;

				// The quoting style comes from the SQLQuotesStyle setting, since AuxSet has no
				// Quote method of its own.
				QuotingTypeInd qt = (QuotingTypeInd) iRootMngr.PLSettings.GetOption(PlOptionIdx.SQLQuotesStyle);
				IScriptBuilder db2ScriptBuilder = iSB.CopyProperties();
				db2ScriptBuilder.BuildMode = ScriptBuildMode.Execute;

				if (SpaceID != null)
				{
					iSB.AppendFormat(null,"CREATE LOB TABLESPACE {1} IN {0}{2}",
                        CNS2Node.QuoteName(SpaceID.Owner, qt),
                        CNS2Node.QuoteName(m_sTempSpaceName,qt),
						StatementDelimiter);
					iSB.Checkpoint();
				}

				// The aux table is created in the base table owner's schema and stores the
				// temporary base table copy. For example, with AuxPartition 3 outside temp mode it
				// ends in PART 3.
				iSB.AppendFormat(null,"CREATE AUX TABLE {0}.{1}\r\n  IN {2}.{3} STORES {4}.{5} COLUMN {6}{7}{8}",
                    CNS2Node.QuoteName(oColT.AuxBaseTable.Owner, qt),
                    CNS2Node.QuoteName(m_sTempAuxTableName,qt),
                    CNS2Node.QuoteName(SpaceID.Owner, qt),
                    CNS2Node.QuoteName(m_sTempSpaceName,qt),
                    CNS2Node.QuoteName(oColT.AuxBaseTable.Owner,qt), 
					sQuBaseTabTempName,
                    CNS2Node.QuoteName(oColT.AuxColName,qt), 
                    iSB.IsModifierPresent(ScriptModifier.TempTableCreation) ? string.Empty : string.Format(" PART {0}",oColT.AuxPartition), 
                    StatementDelimiter);
				iSB.Checkpoint();

				if (Index != null)
				{
					CNS2Index_ZOS oIndexT = (CNS2Index_ZOS)Index.GetTarget(iSB.Direction);
					
					iSB.AppendFormat(null,"CREATE INDEX {0}.{1} ON {2}.{3}{4}",
                        CNS2Node.QuoteName(oIndexT.Table.Owner, qt),
                        CNS2Node.QuoteName(m_sTempIndexName,qt),
                        CNS2Node.QuoteName(sSchemaName, qt),
                        m_sTempAuxTableName,
						StatementDelimiter);
					iSB.Checkpoint();
				}
			}

			/// <summary>
			/// Creates the aux table for the real or temporary base table, preceded by its
			/// tablespace when needed and followed by its index. Each object is scripted on iSBDB2,
			/// a property copy of iSB in Execute mode, and appended to iSB with a checkpoint.
			/// </summary>
			public void ScriptCreateTargetObjects(IScriptBuilder iSB, bool bGenerateTempSpace, string sTempTableName)
			{
				GenerateTempNames();

				IScriptBuilder iSBDB2 = iSB.CopyProperties();
				iSBDB2.BuildMode = ScriptBuildMode.Execute;
				bool printedSpace = false;
                bool otherTablesUsingSrcTableSpace = false;
				if (Space != null)
				{
					CNS2RootManager crm = (CNS2RootManager)((IHasRootManager)Table).RootManager;

                    // On different servers, with a source space present and mode Undefined or
                    // CheckVerifyAfterCopy, the source tablespace stays in use, so the target
                    // space is created under m_sTargetSpaceNameNew.
                    if (!bGenerateTempSpace && !crm.AreServersEqual && Space.GetSource(iSB.Direction) != null)
                    {
                        if (crm.ManageMode == ManageModeInd.Undefined || crm.ManageMode == ManageModeInd.CheckVerifyAfterCopy)
                        {
                            otherTablesUsingSrcTableSpace = true;
                        }
                    }

					// a mapped source space is handled by its own migration
					ICNSNode oSpaceSource = Space.GetSource(!iSBDB2.Direction);
					if (oSpaceSource != null && !crm.Mapper.HasMapping(oSpaceSource.FullID, null))
					{
	                    // A temporary or renamed space is always created; otherwise it is created
	                    // only when the target side has no space.
	                    bool createSrcTableSpc = bGenerateTempSpace || otherTablesUsingSrcTableSpace;

	                    if (createSrcTableSpc || Space.GetTarget(iSBDB2.Direction) == null)
						{
							if (bGenerateTempSpace)
								iSBDB2.SetModifier(ScriptModifier.DestinationTable,m_sTempSpaceName);
							else if (otherTablesUsingSrcTableSpace)
	                            iSBDB2.SetModifier(ScriptModifier.DestinationTable,m_sTargetSpaceNameNew);
							try
							{
								Space.ScriptCreate(iSBDB2);
								printedSpace = true;
								iSB.Append(iSBDB2);
								iSB.Checkpoint();
							}
							finally
							{
								// The modifier is cleared only when it was set, that is, when a
								// temporary or renamed space was requested.
								if (createSrcTableSpc)
									iSBDB2.ClearModifier(ScriptModifier.DestinationTable);
							}
						}
						else if (Space.GetCompareStatus() == CompareStatus.Alter && Space.RecreateNeedToAlter(iSB.Direction))
						{
							Space.ScriptDrop(iSB);
							Space.ScriptCreate(iSB);
						}
					}
				}

				// When a space was created under a generated name, the aux table is placed in it
				// through DestinationTabspc.
				if (printedSpace)
				{
					if (bGenerateTempSpace)
						iSBDB2.SetModifier(ScriptModifier.DestinationTabspc, m_sTempSpaceName);
					else if (otherTablesUsingSrcTableSpace)
                        iSBDB2.SetModifier(ScriptModifier.DestinationTabspc, m_sTargetSpaceNameNew);
				}

				// A temporary base table name reaches ScriptCreateTable as AuxTableName, which
				// changes the STORES clause.
				if (sTempTableName != null)
					iSBDB2.SetModifier(ScriptModifier.AuxTableName, sTempTableName);
				try
				{
					((CNS2PairTable_ZOS)Table).ScriptCreateTable(iSBDB2);
					iSB.Append(iSBDB2);
					iSB.Checkpoint();
				}
				finally
				{
					if (printedSpace)
						iSBDB2.ClearModifier(ScriptModifier.DestinationTabspc);
					if (sTempTableName != null)
						iSBDB2.ClearModifier(ScriptModifier.AuxTableName);
				}

				// The aux index is scripted last, after its table exists.
				if (Index != null)
				{
					Index.ScriptCreate(iSBDB2);
					iSB.Append(iSBDB2);
					iSB.Checkpoint();
				}

			}


			// OUT:
			// DROP TABLESPACE <database>.<space>;
			public void ScriptDropTempSpace(IScriptBuilder iSB, ICNSRootManager iRootMngr, string StatementDelimiter)
			{
				CNS2Table_ZOS oColT = (CNS2Table_ZOS)Table.GetTarget(iSB.Direction);
				if (iSB.IsModifierPresent(ScriptModifier.TempTableCreation) && oColT.AuxPartition > 1)
					return;

				QuotingTypeInd qt = (QuotingTypeInd)iRootMngr.PLSettings.GetOption(PlOptionIdx.SQLQuotesStyle);
				iSB.AppendFormat(null,"DROP TABLESPACE {0}.{1}{2}", CNS2Node.QuoteName(SpaceID.Owner,qt), 
					CNS2Node.QuoteName(m_sTempSpaceName,qt), StatementDelimiter);
				iSB.Checkpoint();
			}


			/// <summary>
			/// Two sets are equal when they hold the same Table reference, which is what
			/// List.Contains relies on in IsDoubleRecreationNeededToAlter.
			/// </summary>
			public override bool Equals(object obj)
			{
				AuxSet a = obj as AuxSet;

				if (a == null)
					return false;

				return a.Table == Table;
			}

			/// <summary>
			/// Hashes Table alone to stay consistent with Equals; a null Table hashes to 0.
			/// </summary>
			public override int GetHashCode()
			{
				return Table == null ? 0 : Table.GetHashCode();
			}				
		}

		/// <summary>
		/// The override drops the table and also restores its tablespace when the conditions in the
		/// private overload allow it.
		/// </summary>
		protected override string ScriptDropTable(IScriptBuilder iSB, string sTempTableNameQuoted)
		{
            return ScriptDropTable(iSB, sTempTableNameQuoted, true);
		}

		/// <summary>
		/// Drops and recreates the table when it is altered, under RecreateRecursion, or with
		/// SchemaCopyDropFirst; in every other case it returns an empty string. A COMMIT with a
		/// message separates the drop from the create. SubQuery mode makes the nested calls add to
		/// one script, and the finally block restores the mode and clears AlternativeAltering.
		/// </summary>
		protected override string ScriptAlterThroughRecreation(IScriptBuilder iSB)
		{
			string ret = string.Empty;

			if (this.GetCompareStatus() == CompareStatus.Alter || iSB.IsModifierPresent(ScriptModifier.RecreateRecursion) ||
			    RootManager.PLSettings.GetBoolean(PlOptionIdx.SchemaCopyDropFirst))
			{
				iSB.InitBuilder();
				iSB.SetModifier(ScriptModifier.AlternativeAltering);
				iSB.SetNewBuildMode(ScriptBuildMode.SubQuery);
				try
				{
                    ScriptDrop(iSB);
					iSB.Checkpoint();
					iSB.Append("COMMIT");
					iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesZOS);
					iSB.Append(StatementDelimiter);
					iSB.Checkpoint();

					ScriptCreate(iSB);
					ret = iSB.BuiltScript;
				}
				finally
				{
					iSB.RestoreOldBuildMode();
					iSB.ClearModifier(ScriptModifier.AlternativeAltering);
				}
			}
			else
			{ return string.Empty; }

			return ret;
		}

		/// <summary>
		/// Drops the source table, optionally under a replacement quoted name, and may restore its
		/// tablespace afterwards. Returns an empty string when there is no source table or it has
		/// no parent schema.
		/// </summary>
		private string ScriptDropTable(IScriptBuilder iSB, string sOverrideTableNameQuoted, bool bRestoreTablespace)
		{
			iSB.InitBuilder();

			CNS2Table_ZOS oTableSource = GetSource(iSB.Direction) as CNS2Table_ZOS;
			CNS2Table_ZOS oTableTarget = GetTarget(iSB.Direction) as CNS2Table_ZOS;

			if (oTableSource == null || oTableSource.ParentSchema == null)
			{ return string.Empty; }

			// The schema comes from NodeSecond's owner, whatever the Direction.
			string SchemaName = this.NodeSecond.FullID.Owner;

			// A clone is removed from its base table with DROP CLONE, and nothing else is
			// scripted.
			if (oTableSource.Type == CNS2Table.TypeInd.Clone)
			{
				iSB.Append(string.Format("ALTER TABLE {0}.{1} DROP CLONE", Quote(SchemaName), Quote(oTableSource.CloneBaseTableName)));
				iSB.Append(StatementDelimiter);
				return iSB.BuiltScript;
			}

			// A table with RESTRICT ON DROP cannot be dropped while the restriction is in place,
			// so the ALTER that removes it comes first.
			if (oTableSource.RestrictedDrop)
			{
				iSB.Append(string.Format("ALTER TABLE {0}.{1} DROP RESTRICT ON DROP", Quote(SchemaName), sOverrideTableNameQuoted ?? oTableSource.NameQuoted));
				iSB.Append(StatementDelimiter);
			}
			// sOverrideTableNameQuoted is already quoted and replaces the table name, for example
			// when dropping a temporary copy.
			iSB.AppendFormat(null, "DROP TABLE {0}.{1}", Quote(SchemaName), sOverrideTableNameQuoted ?? oTableSource.NameQuoted);
			iSB.Append(StatementDelimiter);
			if(oTableSource.Type == CNS2Table.TypeInd.Query)
			{
				iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesZOS);
			}

			// The tablespace step runs only when requested, for an explicit partitioned source
			// tablespace, and outside CheckCopy and LoadData modes.
			bool isComplexCondition = bRestoreTablespace &&
				   		   !oTableSource.TablespaceImplicit &&
				   			oTableSource.TablespacePartitioned;
			if(isComplexCondition)
			{
				isComplexCondition =RootManager.ManageMode != ManageModeInd.CheckCopy &&
				   					RootManager.ManageMode != ManageModeInd.LoadData;
			}
			
			if (isComplexCondition) {
				CNS2PairDatabase oParentDatabase	= (CNS2PairDatabase) GetParent(SQLObject.QuestDatabase);
                // In CheckVerifyAfterCopy mode, the tablespace comes from the target table's id;
                // otherwise it comes from the source's.
                ICNSPair         oPairTablespace    = (RootManager.ManageMode==ManageModeInd.CheckVerifyAfterCopy) ? oParentDatabase.FindPair(oTableTarget.TablespaceId)
                                                                                                                   : oParentDatabase.FindPair(oTableSource.TablespaceId) ;
                if  (oPairTablespace != null) {
					iSB.SetNewBuildMode(ScriptBuildMode.SubQuery);
					try
					{
						iSB.Append("COMMIT");
	                    iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesZOS);
						iSB.Append(StatementDelimiter);
						iSB.Checkpoint();

						bool isTableInMigratingState = (RootManager.ManageMode == ManageModeInd.CheckVerifyAfterCopy) && RootManager.IsItemSelectedForMigration(oPairTablespace.GetTarget(iSB.Direction).FullID);

						// A changed or migrating tablespace is recreated, but only if it exists on
						// the source side; an unchanged one is restored to its source definition.
						if (isTableInMigratingState 
							|| oPairTablespace.GetCompareStatus() != CompareStatus.Equivalent)
						{
							if (oPairTablespace.GetSource(iSB.Direction) != null)		
							{
								oPairTablespace.ScriptCreate(iSB);
							}
						}
						else
						{
							oPairTablespace.ScriptRestoreSource(iSB);
						}
					}
					finally
					{
						iSB.RestoreOldBuildMode();
					}
				}
			}

			return iSB.BuiltScript;
		}

		/// <summary>
		/// Writes one LABEL ON statement for every column with a label. When recreating with
		/// SkipLabelsForTablesAndColumns set, labels come from the source and columns absent from
		/// the target are skipped; otherwise they come from the target. For example, two labelled
		/// columns give LABEL ON S.T ( C1 IS 'x', C2 IS 'y' ) with the trailing comma trimmed.
		/// </summary>
		private void ScriptCreateColumnsLabels(IScriptBuilder iSB, bool bAlterThroughRecreate, string sTableNameQu)
		{
			CNS2Table sourceTable, targetTable = GetTarget(iSB.Direction);
			bool removeMissingColumns;
			if (bAlterThroughRecreate && RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipLabelsForTablesAndColumns))
			{
				removeMissingColumns = true;
				sourceTable = GetSource(iSB.Direction);
			}
			else
			{
				removeMissingColumns = false;
				sourceTable = GetTarget(iSB.Direction);
			}
			StringBuilder sbAlter = new StringBuilder();
			foreach (CNS2Column_ZOS col in sourceTable.Columns)
			{
				if (removeMissingColumns && targetTable.Columns[col.Name] == null)
				{ continue; }
				if (!string.IsNullOrEmpty(col.Label))
				{
					sbAlter.AppendFormat("\r\n\t{0} IS '{1}',", col.NameQuoted, col.Label.Replace("'", "''"));
				}
			}
			if (sbAlter.Length > 0)
			{
				iSB.Append(BlockInd.ColumnsLabels.ToString(), string.Format("LABEL ON {0}.{1} ( {2} )",
					Quote(targetTable.FullID.SchemaName), sTableNameQu, sbAlter.ToString().TrimEnd(new char[] { ',' })) + StatementDelimiter);
			}
		}

        /// <summary>
        /// Takes over the aux set cache and the generated tablespace name from the pair that
        /// replaced this one's source object.
        /// </summary>
        protected override void AfterSourceObjectRecreation(CNSPair oTmpPair)
        {
            base.AfterSourceObjectRecreation(oTmpPair);
            CNS2PairTable_ZOS pair = oTmpPair as CNS2PairTable_ZOS;

            m_listAUXSetsTarget = pair.m_listAUXSetsTarget;
            m_sNewSpaceName = pair.m_sNewSpaceName;
        }

		/// <summary>
		/// Returns true when either table is missing. When either tablespace is explicit, the ids
		/// are compared only under CreateDatabaseAndTablespace without
		/// UseSourceTableOrIndexOptions, or when a table forces its tablespace. When both
		/// tablespaces are implicit, only the databases are compared through the mapper.
		/// </summary>
		internal override bool AreTablespacesDifferent(bool bDirection)
		{
			CNS2Table_ZOS  oTableS = GetSource(bDirection) as CNS2Table_ZOS;
			CNS2Table_ZOS  oTableT = GetTarget(bDirection) as CNS2Table_ZOS;
			if (oTableS == null || oTableT == null)
				return true;

			ICNSMapper     oMapper = RootManager.Mapper;
			NodeId         nDbS      = oTableS.GetDatabaseID();
			NodeId 	       nDbT      = oTableT.GetDatabaseID();
			
			if (!oTableS.TablespaceImplicit || !oTableT.TablespaceImplicit)
			{
				if ((RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateDatabaseAndTablespace) && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UseSourceTableOrIndexOptions))
					|| oTableS.ForceIncludeTablespace || oTableT.ForceIncludeTablespace)
				{
					NodeId nTsS = oTableS.TablespaceId;
					NodeId nTsT = oTableT.TablespaceId;
					// Both ids null count as the same, and a source id with no target id counts as
					// different.
					if (nTsS==null && nTsT==null) return false;
					if (nTsS!=null && nTsT == null) {return true;}

					NodeId targetTablespaceId = nTsT;

					NodeId nmappedObj = null;
					if(targetTablespaceId!=null) 
					{
						// The database and tablespace names are mapped separately and then
						// rebuilt. For example, target DB1.TS1 with DB1 mapped to DB2 gives
						// DB2.TS1, which is compared with the source id.
						NodeId parent = NodeId.Create(targetTablespaceId.Parent.Name,SQLObject.Database,null);
						NodeId current = NodeId.Create(targetTablespaceId.Current.Name,SQLObject.Tablespace,null);
						nmappedObj = NodeId.Create(NodeId.Create(oMapper.GetMappedOrEqual(parent, null).Name,SQLObject.Database,null),NodeId.Create(oMapper.GetMappedOrEqual(current, null).Name,SQLObject.Tablespace,null));
					}

					// A difference is ignored when
					// AreTablespacesIgnoredBecauseOfAuxOrPartitionedAtSameServer holds.
					if(!Equals(nTsS, nmappedObj) && !AreTablespacesIgnoredBecauseOfAuxOrPartitionedAtSameServer()) {return true;}
				}
			} else if (!oMapper.AreMappedOrEqual(nDbS, nDbT, null)) {return true;}

			return false;
		}

		/// <summary>
		/// True when both tables exist on the same server, are both aux or both partitioned, and
		/// their tablespace ids are not mapped to each other.
		/// </summary>
		private bool AreTablespacesIgnoredBecauseOfAuxOrPartitionedAtSameServer()
		{
			CNS2Table_ZOS tS = (CNS2Table_ZOS)NodeFirst;
			CNS2Table_ZOS  tT = (CNS2Table_ZOS)NodeSecond;

			bool bothTablesUseTablespaceWithNoTargetMap =
				((tS != null && tT != null) && // both tables initialized
				((tS.Type == CNS2Table.TypeInd.Auxilary && tT.Type == CNS2Table.TypeInd.Auxilary) || (tS.TablespacePartitioned && tT.TablespacePartitioned)) &&
				(RootManager.AreServersEqual));

			if(bothTablesUseTablespaceWithNoTargetMap && !RootManager.Mapper.AreMapped(tS.TablespaceId, tT.TablespaceId, null))
			{ 
				return true;
			}

			return false;
		}

		//Alters requires the recreation (NeedToRecreate)
		public override bool RecreateNeedToAlter(bool bDirection)
		{
			if(base.RecreateNeedToAlter(bDirection))
			{ 	return true; }

			CompareStatus status = GetCompareStatus();
			switch(status)
			{
				case CompareStatus.Equivalent:
					return false;
				case CompareStatus.Create:
				case CompareStatus.First:
				case CompareStatus.Second:
					return true;
				case CompareStatus.Alter:
					CNS2Table_ZOS oTableS = GetSource(bDirection) as CNS2Table_ZOS;
					CNS2Table_ZOS oTableT = GetTarget(bDirection) as CNS2Table_ZOS;
					if(!RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnValidProc))
					{
						if(oTableS.EditProc!=oTableT.EditProc){
							return true;
						}
					}
				
					if(!RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterBasedOnObid))
					{
						if (RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateOBID))
						{
							// Negative ObjIds are skipped, so only two known ids that differ force
							// recreation.
							if(oTableS.ObjId>=0 && oTableT.ObjId>=0 && oTableS.ObjId!=oTableT.ObjId )
							{	return true;}
						}
					}
	
					if(AreTablespacesDifferent(bDirection))
					{ return true; }

					//check columns
					foreach (CNS2PairColumn cp in Columns)
					{
						CNS2Column_ZOS oColumnS = cp.GetSource(bDirection) as CNS2Column_ZOS;
						CNS2Column_ZOS oColumnT = cp.GetTarget(bDirection) as CNS2Column_ZOS;

						// A column missing from the target forces recreation here, although the
						// in-place path can drop columns on version 11 or later.
						if (oColumnT == null)
						{
							return true;
						}
				
						if(oColumnS==null)
						{ 
							// a new non nullable column without default cannot be added
							if (oColumnT.NotNullable && oColumnT.Default == CNS2Column_ZOS.DefaultInd.None)
							{
								return true;
							}
							continue;
						}					

						if (cp.RecreateNeedToAlter(bDirection))
						{				
							return true;
						}

						// A change of column position forces recreation unless
						// SkipColumnSequenceNumber is set.
						if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipColumnSequenceNumber) && oColumnS.SeqNo!=oColumnT.SeqNo)
						{											
							return true;
						}
					}

					// Changed partitioning needs recreation when partitions disappear, or when a
					// LOB or XML column is involved. Which side is checked depends on the manage
					// mode and Direction.
					if (!oTableS.Partitioning.IsEquals(oTableT.Partitioning, null))
					{
						if (RootManager.ManageMode == ManageModeInd.MigratingFull || bDirection == false)
						{
							foreach (int partsource in oTableS.Partitioning.Partitions.Keys)
							{
								if (!oTableT.Partitioning.Partitions.ContainsKey(partsource))
								{
									return true;
								}
							}
						}
						if (RootManager.ManageMode == ManageModeInd.Undefined && bDirection)
						{
							foreach (int parttarget in oTableT.Partitioning.Partitions.Keys)
							{
								if (!oTableS.Partitioning.Partitions.ContainsKey(parttarget))
								{
									return true;
								}
							}
						}
						// with clob/xml columns cannot specify larger PIECESIZE values
						foreach (CNS2PairColumn p in this.Columns)
						{
							CNS2Column_ZOS sourceColumn = (CNS2Column_ZOS)p.GetSource(bDirection);
							CNS2Column_ZOS targetColumn = (CNS2Column_ZOS)p.GetTarget(bDirection);

							if (RootManager.ManageMode == ManageModeInd.MigratingFull || bDirection == false)
							{
								if (targetColumn != null)
								{
									if (targetColumn.Datatype.TypeInd == DataTypeInd.BLOB || targetColumn.Datatype.TypeInd == DataTypeInd.CLOB
										|| targetColumn.Datatype.TypeInd == DataTypeInd.DBCLOB || targetColumn.Datatype.TypeInd == DataTypeInd.XML)
									{
										return true;
									}
								}
							}
							if (RootManager.ManageMode == ManageModeInd.Undefined && bDirection)
							{
								if (sourceColumn != null)
								{
									if (sourceColumn.Datatype.TypeInd == DataTypeInd.BLOB || sourceColumn.Datatype.TypeInd == DataTypeInd.CLOB
										|| sourceColumn.Datatype.TypeInd == DataTypeInd.DBCLOB || sourceColumn.Datatype.TypeInd == DataTypeInd.XML)
									{
										return true;
									}
								}
							}
						}
					}

					// Any change of aux base table, aux column, aux partition, tablespace type or
					// DSSize forces recreation.
					if ((oTableS.AuxBaseTable != null && !oTableS.AuxBaseTable.Equals(oTableT.AuxBaseTable)) ||
						(oTableS.AuxColName != null && oTableS.AuxColName != oTableT.AuxColName))
					{ return true; }					
				
					if (oTableS.AuxPartition != oTableT.AuxPartition )
					{ return true; }					
				
					if (oTableS.TablespaceType != oTableT.TablespaceType || !oTableS.DSSize.Equals(oTableT.DSSize))
					{ return true; }
				
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// Reorg flag set from outside through ReorgNeeded; the getter combines it with
		/// CheckNeedReorg.
		/// </summary>
		private bool _reorgNeed;

		/// <summary>
		/// Returns true exactly when NodeSecond exists, generates DML and has an identity column.
		/// </summary>
		private bool CheckNeedReorg()
		{
			CNS2Table_ZOS thisFirst = NodeFirst as CNS2Table_ZOS;
			CNS2Table_ZOS thisSecond = NodeSecond as CNS2Table_ZOS;

			if (thisSecond != null) 
			{
				bool existIdentityColumnInSource = false;
				bool existIdentityColumnInTarget = false;
				if (thisFirst != null)
				{
					if (thisFirst.Columns.Cast<CNS2Column_ZOS>().Any(c => c.IsIdentity))
					{
						existIdentityColumnInSource = true;
					}
				}
				if (thisSecond.ShouldGenerateDml)
				{
					if (thisSecond.Columns.Cast<CNS2Column_ZOS>().Any(c => c.IsIdentity))
					{
						existIdentityColumnInTarget = true;
					}
				}

				if (existIdentityColumnInTarget || existIdentityColumnInTarget && existIdentityColumnInSource)
				{
					return true;
				}
			}
			return false;
		}

		public override bool ReorgNeeded
		{
			get
			{
				// A reorg is reported when it was set explicitly or when CheckNeedReorg detects
				// one.
				return _reorgNeed || CheckNeedReorg();
			}
			set { _reorgNeed = value; }
		}

        public bool ReorgNeededBeforeAlter
        {
            get { return m_NeedReorgBeforeAlter; }
            set { m_NeedReorgBeforeAlter = value; }
        }

        /// <summary>
        /// Set by ScriptAlterTable when a default is dropped from a column added after its table
        /// was created.
        /// </summary>
        private bool m_NeedReorgBeforeAlter = false;
		/// <summary>
		/// Runstats are requested only when there is no table or its tablespace is explicit, and
		/// also when the base class asks for them.
		/// </summary>
		public override bool RunStatsNeeded
		{
			get
			{
				CNS2Table_ZOS oTable = (NodeFirst ?? NodeSecond) as CNS2Table_ZOS;
				return (oTable == null || !oTable.TablespaceImplicit) && base.RunStatsNeeded;
			}
		}

		/// <summary>
		/// Data is checked only for pairs whose compare status is not Equivalent.
		/// </summary>
		protected override bool CheckData()
		{
			return (GetCompareStatus() != CompareStatus.Equivalent);
		}

		/// <summary>
		/// A rebind is needed after a recreate or an audit change, when a column's precision
		/// changes, or when a new integer, smallint, bigint, decfloat or decimal column has a data
		/// default. In the loop, oCol_ZOS_S holds the target column and oCol_ZOS_T the source
		/// column.
		/// </summary>
		public override bool NeedsRebind(bool bDirection)
		{
			if (RecreateNeedToAlter(bDirection))
				return true;
			CNS2Table_ZOS oTableT = (CNS2Table_ZOS)GetTarget(bDirection);
			CNS2Table_ZOS oTableS = (CNS2Table_ZOS)GetSource(bDirection);

			if (oTableT.Auditing != oTableS.Auditing)
				return true;

			foreach (CNS2PairColumn cpc in this.Columns)
			{
				CNS2Column_ZOS oCol_ZOS_S = (CNS2Column_ZOS)cpc.GetTarget(bDirection);
				CNS2Column_ZOS oCol_ZOS_T = (CNS2Column_ZOS)cpc.GetSource(bDirection);

				if (oCol_ZOS_T != null && oCol_ZOS_S != null && oCol_ZOS_T.Datatype.Precision != oCol_ZOS_S.Datatype.Precision)
					return true;

				if (oCol_ZOS_T == null && oCol_ZOS_S != null)
					if (oCol_ZOS_S.Datatype.BaseTypeInd == DataTypeInd.INTEGER
						|| oCol_ZOS_S.Datatype.BaseTypeInd == DataTypeInd.SMALLINT
						|| oCol_ZOS_S.Datatype.BaseTypeInd == DataTypeInd.BIGINT
						|| oCol_ZOS_S.Datatype.BaseTypeInd == DataTypeInd.DECFLOAT
						|| oCol_ZOS_S.Datatype.BaseTypeInd == DataTypeInd.DEC)
						if (!string.IsNullOrEmpty(oCol_ZOS_S.DataDefault))
							return true;
			}
			return false;
		}

        /// <summary>
        /// Does nothing for z/OS tables.
        /// </summary>
        internal override void SettingUpUtiliyDirection(bool Direction)
        {
        }

		/// <summary>
		/// Alters partition limit keys and hash spaces so that the NodeSecond partitions match
		/// those of NodeFirst, pairing the partitions by position. Extra NodeFirst partitions are
		/// added at the end. If NodeSecond has more partitions, an exception is thrown, since
		/// partitions are never dropped here.
		/// </summary>
		void AlterPartitions(IScriptBuilder sb)
		{
			IEnumerator<CNS2Table_ZOS.TabPartitioning.TabPartition> path1 = ((CNS2Table_ZOS)NodeFirst).Partitioning.Partitions.Values.GetEnumerator();
			IEnumerator<CNS2Table_ZOS.TabPartitioning.TabPartition> path2 = ((CNS2Table_ZOS)NodeSecond).Partitioning.Partitions.Values.GetEnumerator();

			Func<string> alterPartitionLimitKey = () =>
				string.Format("ALTER TABLE {0} \r\n  ALTER PARTITION {1} ENDING AT ({2}){3}",
					Quote(NodeFirst.FullID), path1.Current.PartNum, path1.Current.LimitKey, StatementDelimiter);
			Func<string> alterPartitionHashSpace = () =>
				string.Format("ALTER TABLE {0} \r\n  ALTER PARTITION {1} HASH SPACE {2}{3}",
					Quote(NodeFirst.FullID), path1.Current.PartNum, path1.Current.HashSpace, StatementDelimiter);

			Regex partitionLimitKeyPattern = new Regex(CNS2Table_ZOS.TabPartitioning.TabPartition.PartitionLimitKeyPattern, RegexOptions.Compiled);
			// Quoted strings, MINVALUE and MAXVALUE stay strings, and every other matched token is
			// parsed as a decimal. A token that is none of these makes decimal.Parse throw.
			Func<string, IEnumerable<IComparable>> parseLimitKey = limitKey => partitionLimitKeyPattern.Matches(limitKey).Cast<Match>()
				.Select(m => m.Value[0] == '\'' || m.Value == "MINVALUE" || m.Value == "MAXVALUE"
					? (IComparable) m.Value
					: decimal.Parse(m.Value));
			// Compares limit keys value by value. MAXVALUE is above and MINVALUE below everything,
			// and a null value counts as MINVALUE. When all shared values are equal, the longer
			// key is greater. For example, 'A', 100 against 'A', MAXVALUE gives -1.
			Func<IEnumerable<IComparable>, IEnumerable<IComparable>, int> compareLimitKey = (limitKey1, limitKey2) =>
			{
				IEnumerator<IComparable> key1 = limitKey1.GetEnumerator();
				IEnumerator<IComparable> key2 = limitKey2.GetEnumerator();
				bool next1, next2;
				// The non-short-circuit & advances both enumerators on every pass, so after the
				// loop next1 and next2 show which key still had values.
				while ((next1 = key1.MoveNext()) & (next2 = key2.MoveNext()))
				{
					IComparable value1 = key1.Current ?? "MINVALUE";
					IComparable value2 = key2.Current ?? "MINVALUE";
					if (!Equals(value1, value2))
					{
						if (Equals(value1, "MAXVALUE") || Equals(value2, "MINVALUE")) return +1;
						if (Equals(value2, "MAXVALUE") || Equals(value1, "MINVALUE")) return -1;
						int c = value1.CompareTo(value2);
						if (c != 0) return c;
					}
				}
				if (next1) return +1;
				if (next2) return -1;
				return 0;
			};

			Stack<string> hashSpaceBeforeAlteringPartitions = new Stack<string>();
			// A lower new limit is written at once, in ascending partition order. A higher one is
			// pushed and written after the loop in reverse order, so raised limits go from the
			// last partition back to the first and each stays below the next partition's already
			// raised limit.
			while (path2.MoveNext())
			{
				if (!path1.MoveNext())
				{
					throw new Exception("Partition cannot be dropped");
				}
				switch (compareLimitKey(parseLimitKey(path1.Current.LimitKey), parseLimitKey(path2.Current.LimitKey)))
				{
					case -1:
						sb.Append(alterPartitionLimitKey());
						if (path1.Current.HashSpace.HasValue && !Equals(path1.Current.HashSpace, path2.Current.HashSpace))
						{
							sb.Append(alterPartitionHashSpace());
						}
						break;
					case +1:
						if (path1.Current.HashSpace.HasValue && !Equals(path1.Current.HashSpace, path2.Current.HashSpace))
						{
							// The hash space change is pushed before its limit change, so it is
							// popped and written after it.
							hashSpaceBeforeAlteringPartitions.Push(alterPartitionHashSpace());
						}
						hashSpaceBeforeAlteringPartitions.Push(alterPartitionLimitKey());
						break;
					default:
						if (path1.Current.HashSpace.HasValue && !Equals(path1.Current.HashSpace, path2.Current.HashSpace))
						{
							sb.Append(alterPartitionHashSpace());
						}
						break;
				}
			}
			while (hashSpaceBeforeAlteringPartitions.Count > 0)
			{
				sb.Append(hashSpaceBeforeAlteringPartitions.Pop());
			}
			// Remaining NodeFirst partitions are added with their limit keys, and a positive hash
			// space is set right after each addition.
			while (path1.MoveNext())
			{
				sb.Append(string.Format("ALTER TABLE {0} \r\n  ADD PARTITION ENDING AT ({1}){2}",
					Quote(NodeFirst.FullID), path1.Current.LimitKey, StatementDelimiter));
				if (path1.Current.HashSpace.HasValue)
				{
					if (path1.Current.HashSpace.Value.Value > 0)
					{
						sb.Append(alterPartitionHashSpace());
					}
				}
			}
		}
	}
}
