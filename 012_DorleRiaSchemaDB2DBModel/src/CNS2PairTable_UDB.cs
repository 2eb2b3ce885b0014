/*
 * Generates DB2 (UDB) SQL scripts for one pair of compared tables: CREATE with all storage and
 * organization options, REFRESH for materialized query tables, in-place ALTER, and DROP.
 * RecreateNeedToAlter decides whether ScriptAlterTable can issue ALTER statements or must rebuild
 * the table, in which case data is carried over through a temporary copy and INSERT ... SELECT.
 * ScriptCreateTable and SettingUpUtiliyDirection set the m_LoadOrImport and m_AlwaysUseLoad flags
 * read through LoadOrImport and AlwaysUseLoad, so those properties reflect the most recent scan.
 * _dataCaptureTemporaryDisabled carries state between EnsureDataCaptureNone and the table-property
 * step later in the same ScriptAlterTable run. ScriptReorg keeps a counter shared through a ref
 * parameter so that repeated column changes do not each emit a REORG.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.CSharp;
using System.CodeDom;
using System.CodeDom.Compiler;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Table pair for DB2 LUW. Source and target tables are resolved through GetSource and
	/// GetTarget with a direction flag, so the same pair can be scripted either way.
	/// </summary>
	public class CNS2PairTable_UDB : CNS2PairTable
	{
		/// <summary>
		/// Set in SettingUpUtiliyDirection for identity columns and set again whenever key-sequence
		/// organization exists. Cleared for identity columns in ScriptCreateTable, for long or LOB
		/// columns, and for typed tables. Read through AlwaysUseLoad.
		/// </summary>
		private bool m_AlwaysUseLoad;
		/// <summary>
		/// Backs ScriptReorgOnly. When true, ScriptAlterTable returns only the REORG statement and
		/// skips all other work.
		/// </summary>
		private bool m_bScriptReorgOnly;
		/// <summary>
		/// Set by EnsureDataCaptureNone after it emits DATA CAPTURE NONE ahead of a nullability
		/// change. The property step of ScriptAlterTable then restores the target's capture mode
		/// and resets the flag to false.
		/// </summary>
		private bool _dataCaptureTemporaryDisabled;
		/// <summary>
		/// Starts true and is cleared whenever a long or LOB-like column is found.
		/// ScriptCreateTable sets it back to true before its source and target scans.
		/// </summary>
		private bool m_LoadOrImport = true;
		/// <summary>
		/// ScriptSETINTEGRITY turns these names into SQL by replacing underscores with spaces. For
		/// example, IMMEDIATE_CHECKED_FORCE_GENERATED becomes "IMMEDIATE CHECKED FORCE GENERATED".
		/// </summary>
		private enum IntegrityInd
		{
			OFF,
			IMMEDIATE_CHECKED,
			IMMEDIATE_CHECKED_FORCE_GENERATED
		}
		private enum ScriptThrow
		{
			Alter,
			Create,
			Drop,
			DDL,
			None
		}
		/// <summary>
		/// Clears m_AlterIdentityColumn and ActivateMaskPermission first, so values left by an
		/// earlier call do not survive when there is no target. ScriptCreateTable then fills them
		/// again. Permissions are appended only outside DDL-only generation.
		/// </summary>
		protected override string ScriptCreate_UDB(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			m_AlterIdentityColumn = null;
			ActivateMaskPermission = null;
			CNS2Table oTableTarget = GetTarget(iSB.Direction);
			if (oTableTarget == null)
			{
				return string.Empty;
			}
			ScriptCreateTable(iSB);
			if (iSB.GenerationMode != ScriptGenerationMode.DDL)
			{
				ScriptPermissions(iSB, true, false);
			}
			return iSB.BuiltScript;
		}
		/// <summary>
		/// Acts only on base tables. If any column has one of the six long or LOB types, identity
		/// columns are left alone. Otherwise every identity column is marked DoNotIgnoreIdentity,
		/// and m_AlwaysUseLoad and IndentyColumns are set. A missing target or another table type
		/// leaves all state unchanged.
		/// </summary>
		internal override void SettingUpUtiliyDirection(bool Direction)
		{
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(Direction);
			if (oTableTarget == null)
			{
				return;
			}
			CNS2Table.TypeInd typeTab = oTableTarget.Type;
			bool bNeedCheck = false;
			if (typeTab == CNS2Table.TypeInd.Base)
			{
				// The six types checked here are LongGraphic, Clob, DbClob, Blob, LongVarBin and
				// LongVarChar. The same set appears in CheckTableForInvalidColumns and in the
				// column loop of ScriptCreateTable. The source and target scans inside
				// ScriptCreateTable leave out LongGraphic.
				if (oTableTarget.Columns.Cast<CNS2Column_UDB>().Any((CNS2Column_UDB oColumn) => oColumn.Datatype.TypeInd == DataTypeInd.LongGraphic || oColumn.Datatype.TypeInd == DataTypeInd.Clob || oColumn.Datatype.TypeInd == DataTypeInd.DbClob || oColumn.Datatype.TypeInd == DataTypeInd.Blob || oColumn.Datatype.TypeInd == DataTypeInd.LongVarBin || oColumn.Datatype.TypeInd == DataTypeInd.LongVarChar))
				{
					bNeedCheck = true;
				}
				foreach (CNS2Column_UDB oColumn2 in oTableTarget.Columns)
				{
					if (oColumn2.IsIdentity && !bNeedCheck)
					{
						oColumn2.DoNotIgnoreIdentity = true;
						m_AlwaysUseLoad = true;
						IndentyColumns = true;
					}
				}
			}
		}
		/// <summary>
		/// Clears m_LoadOrImport when the target has any of the six long or LOB types. It never
		/// sets the flag back to true, so only a later ScriptCreateTable scan can restore it.
		/// </summary>
		public void CheckTableForInvalidColumns(bool bDirection)
		{
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(bDirection);
			if (oTableTarget != null && oTableTarget.Columns.Cast<CNS2Column_UDB>().Any((CNS2Column_UDB oColumn) => oColumn.Datatype.TypeInd == DataTypeInd.LongGraphic || oColumn.Datatype.TypeInd == DataTypeInd.Clob || oColumn.Datatype.TypeInd == DataTypeInd.DbClob || oColumn.Datatype.TypeInd == DataTypeInd.Blob || oColumn.Datatype.TypeInd == DataTypeInd.LongVarBin || oColumn.Datatype.TypeInd == DataTypeInd.LongVarChar))
			{
				m_LoadOrImport = false;
			}
		}
		/// <summary>
		/// Builds the full CREATE script for the target: a header by table type, then the column
		/// list or body, then storage and organization options, follow-up ALTER and SET INTEGRITY
		/// statements, comments, and the audit policy. Most fragments are appended under a named
		/// block key (a BlockInd name, "c{SeqNo}" for columns, "d{n}" for dimensions) rather than
		/// as plain text.
		/// </summary>
		internal override string ScriptCreateTable(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(iSB.Direction);
			if (oTableTarget == null)
			{
				return string.Empty;
			}
			bool DDLOnly = iSB.GenerationMode == ScriptGenerationMode.DDL;
			ArrayList MetaDataColumnCache = new ArrayList();
			CNS2Table_UDB oTableSource = (CNS2Table_UDB)GetSource(iSB.Direction);
			// Loading is enabled only for non-DDL generation with a source table present. Every
			// "use source setting" option below depends on this flag, because those options read
			// their values from oTableSource.
			bool bLoadingIsEnabled = !DDLOnly && oTableSource != null;
			string sSchemaName = oTableTarget.FullID.SchemaName;
			DorleRia.Schema.Common.PlInterfaces.ICNSVersion targetVersion = ActualTargetServerVersion(iSB);
			bool bForeignKeysLoaded = false;
			string sTargetName = null;
			// The MaskedTableName modifier replaces the quoted table name. ScriptAlterTable uses
			// it to create a table under a temporary name, or to recreate the original under its
			// own quoted name.
			if (iSB.IsModifierPresent(ScriptModifier.MaskedTableName))
			{
				sTargetName = iSB.GetModifier(ScriptModifier.MaskedTableName).ToString();
			}
			string tableName = sTargetName ?? oTableTarget.NameQuoted;
			bool bIgnoreConstraints = iSB.IsModifierPresent(ScriptModifier.IgnoreIntegrityConstraints);
			bool bScriptForeignKeyDefs = iSB.IsModifierPresent(ScriptModifier.ScriptForeignKeys);
			CNS2Table.TypeInd eTableType = oTableTarget.Type;
			// A typed table scripted under a masked name with IgnoreIntegrityConstraints is
			// emitted as a plain base table. In that case every option after the column list is
			// skipped; the else branch near the end only closes the statement.
			bool bScriptAsBase = sTargetName != null && eTableType == CNS2Table.TypeInd.Typed && bIgnoreConstraints;
			if (bScriptAsBase)
			{
				eTableType = CNS2Table.TypeInd.Base;
			}
			switch (eTableType)
			{
			case CNS2Table.TypeInd.Base:
				// Warns when the table has data and will be dropped and recreated, and some column
				// pair would reject NULLs that the old data may contain. Such a pair is either a
				// NodeSecond column that allows nulls, paired with a NOT NULL NodeFirst column or
				// with none, or a NodeFirst-only NOT NULL column that has no default.
				if (oTableTarget.HasData && oTableSource != null && WillDropped && Columns.Cast<CNS2PairColumn>().Any((CNS2PairColumn p) => (p.NodeSecond == null || !p.NodeSecond.NotNullable) && (p.NodeFirst == null || p.NodeFirst.NotNullable) && (p.NodeSecond != null || p.NodeFirst.DataDefault == null)))
				{
					iSB.AppendLine("-- Warning the following statement needs to be modified before execution to handle non-nullable columns");
				}
				iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE TABLE {0}.{1} (\r\n", (object)Quote(sSchemaName), (object)tableName);
				break;
			case CNS2Table.TypeInd.GlobalTemporary:
				iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE GLOBAL TEMPORARY TABLE {0}.{1} (\r\n", (object)Quote(sSchemaName), (object)tableName);
				break;
			case CNS2Table.TypeInd.Staging:
				// Staging tables get no opening parenthesis here; their column names are printed
				// later by PrintColumNamesList, followed by the FOR ... PROPAGATE IMMEDIATE
				// clause.
				iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE TABLE {0}.{1} ", (object)Quote(sSchemaName), (object)tableName);
				break;
			case CNS2Table.TypeInd.Query:
				if (WillCreated && WillDropped)
				{
					iSB.AppendLine("-- Warning: MQ Table create script may contain dropped or renamed columns and may require user modification");
				}
				// Materialized query tables get "SUMMARY " before TABLE when Summary is set. The
				// AS (...) body is added in the second switch.
				iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE {0}TABLE {1}.{2}", (object)(oTableTarget.Summary ? "SUMMARY " : string.Empty), (object)Quote(sSchemaName), (object)tableName);
				break;
			// Typed tables have no column list. They get OF rowtype, UNDER supertable INHERIT
			// SELECT PRIVILEGES and HIERARCHY, each only when that name is non-null, and a REF IS
			// clause is added later.
			case CNS2Table.TypeInd.Typed:
				iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE TABLE {0}.{1}", (object)Quote(sSchemaName), (object)tableName);
				if (oTableTarget.RowType.Name != null)
				{
					iSB.AppendFormat(BlockInd.RowType.ToString(), " OF {0}", (object)oTableTarget.RowType.ScriptFullName(sSchemaName, GetQuotingType()));
				}
				if (oTableTarget.Super.Name != null)
				{
					iSB.AppendFormat(BlockInd.Under.ToString(), "\r\n  UNDER {0} INHERIT SELECT PRIVILEGES", (object)oTableTarget.Super.ScriptFullName(sSchemaName, GetQuotingType()));
				}
				if (oTableTarget.Hierarchy.Name != null)
				{
					iSB.AppendFormat(BlockInd.Hierarchy.ToString(), "\r\n  HIERARCHY {0}", (object)oTableTarget.Hierarchy.ScriptFullName(sSchemaName, GetQuotingType()));
				}
				break;
			case CNS2Table.TypeInd.External:
				iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE EXTERNAL TABLE {0}.{1} (\r\n", (object)Quote(sSchemaName), (object)tableName);
				break;
			}
			bool bHasBeforeInsertTrigger = false;
			switch (eTableType)
			{
			case CNS2Table.TypeInd.Base:
			case CNS2Table.TypeInd.GlobalTemporary:
			case CNS2Table.TypeInd.External:
			{
				// Each column definition is rendered into this copy, not into iSB. GetQuotes then
				// inspects its built text to record whether the column name was written quoted.
				IScriptBuilder sbColumnCreate = iSB.CopyProperties();
				sbColumnCreate.BuildMode = ScriptBuildMode.Blocks;
				// Recreated on every call. It collects the identity and generation ALTERs that are
				// held back from the CREATE, plus any RESTART WITH statement.
				m_AlterIdentityColumn = new ScriptBuilder();
				if (oTableTarget != null)
				{
					// The identity and hard-type analysis runs only when the target already has
					// data, or when data will be restored: the source generates DML, the manage
					// mode is Creating or Revert, and RESTORE_DATA is on.
					if (oTableTarget.HasData || (oTableSource != null && oTableSource.ShouldGenerateDml && (RootManager.ManageMode == ManageModeInd.Creating || RootManager.ManageMode == ManageModeInd.Revert) && RootManager.PLSettings.GetBoolean(PlOptionIdx.RESTORE_DATA)))
					{
						if (!bForeignKeysLoaded)
						{
							bool bIdentityColumnInSource = false;
							bool bHardColumnTypeInSource = false;
							CNS2Column_UDB oColumnIdentity = null;
							// Reset before scanning, so a flag cleared by an earlier call does not
							// carry into this table.
							m_LoadOrImport = true;
							if (oTableSource != null)
							{
								foreach (CNS2Column_UDB oColumnSource in oTableSource.Columns)
								{
									// In the source scan a hard-typed column is never recorded as
									// identity, because of the else-if. Both flags clear only once
									// both kinds have been seen. For example, source columns (ID
									// identity, DOC CLOB) set both markers by the second column,
									// so m_LoadOrImport and m_AlwaysUseLoad become false.
									if (oColumnSource.Datatype.TypeInd == DataTypeInd.Clob || oColumnSource.Datatype.TypeInd == DataTypeInd.DbClob || oColumnSource.Datatype.TypeInd == DataTypeInd.Blob || oColumnSource.Datatype.TypeInd == DataTypeInd.LongVarBin || oColumnSource.Datatype.TypeInd == DataTypeInd.LongVarChar)
									{
										bHardColumnTypeInSource = true;
									}
									else if (oColumnSource.Identity)
									{
										bIdentityColumnInSource = true;
										oColumnIdentity = oColumnSource;
									}
									if (bHardColumnTypeInSource && bIdentityColumnInSource)
									{
										m_LoadOrImport = false;
										m_AlwaysUseLoad = false;
									}
								}
							}
							bool bIdentityColumnInTarget = false;
							bool bHardColumnTypeInTarget = false;
							CNS2Column_UDB oExIdentityColumn = null;
							if (oTableTarget != null)
							{
								foreach (CNS2Column_UDB oColumnTarget in oTableTarget.Columns)
								{
									// In the target scan one hard-typed column is enough to clear
									// both flags. The last non-hard identity column seen is kept
									// in oExIdentityColumn.
									if (oColumnTarget.Datatype.TypeInd == DataTypeInd.Clob || oColumnTarget.Datatype.TypeInd == DataTypeInd.DbClob || oColumnTarget.Datatype.TypeInd == DataTypeInd.Blob || oColumnTarget.Datatype.TypeInd == DataTypeInd.LongVarBin || oColumnTarget.Datatype.TypeInd == DataTypeInd.LongVarChar)
									{
										bHardColumnTypeInTarget = true;
									}
									else if (oColumnTarget.Identity)
									{
										bIdentityColumnInTarget = true;
										oExIdentityColumn = oColumnTarget;
									}
									if (bHardColumnTypeInTarget)
									{
										m_LoadOrImport = false;
										m_AlwaysUseLoad = false;
									}
								}
							}
							// An identity clause is kept in the CREATE when both sides have an
							// identity column, or when only the target has one in Creating,
							// Through or Revert mode. The pair is looked up by the source identity
							// name first, falling back to the target's name, or the other way
							// round when the source has none.
							if ((bIdentityColumnInTarget && bIdentityColumnInSource) || (bIdentityColumnInTarget && (RootManager.ManageMode == ManageModeInd.Creating || RootManager.ManageMode == ManageModeInd.Through || RootManager.ManageMode == ManageModeInd.Revert)))
							{
								if (!bForeignKeysLoaded)
								{
									CNS2PairColumn pcIdentityCol = null;
									if (bIdentityColumnInSource)
									{
										pcIdentityCol = (CNS2PairColumn)base.Columns[oColumnIdentity.RealFullID.Name];
										if (pcIdentityCol == null && oExIdentityColumn != null)
										{
											pcIdentityCol = (CNS2PairColumn)base.Columns[oExIdentityColumn.RealFullID.Name];
										}
									}
									else
									{
										pcIdentityCol = (CNS2PairColumn)base.Columns[oExIdentityColumn.RealFullID.Name];
										if (pcIdentityCol == null && oColumnIdentity != null)
										{
											pcIdentityCol = (CNS2PairColumn)base.Columns[oColumnIdentity.RealFullID.Name];
										}
									}
									pcIdentityCol.DoNotScriptIdent = false;
								}
							}
						}
					}
				}
				string sIdentityUpdate = null;
				IScriptBuilder sbCreateIdentColumns = null;
				bool bScriptAsXMLType = false;
				// Columns are written in target order. The separator is written before every
				// column whose SeqNo is above 0, so a list starting at SeqNo 0 gets no leading
				// comma. Each definition is stored under the block key "c{SeqNo}".
				foreach (CNS2Column_UDB oColumnTarget2 in oTableTarget.Columns)
				{
					CNS2PairColumn pairColumn = (CNS2PairColumn)base.Columns[oColumnTarget2.RealFullID.Name];
					if (pairColumn != null)
					{
						// When NeedScriptAfterData is set, a GENERATED ALWAYS column is marked
						// DoNotScriptIdent. Its generation clause is then left out of the CREATE
						// and written through m_AlterIdentityColumn via AlterIdentityScript
						// instead.
						pairColumn.DoNotScriptIdent = NeedScriptAfterData && oColumnTarget2.GeneratedAlways;
						if (oColumnTarget2.SeqNo > 0)
						{
							iSB.Append(",\r\n");
						}
						iSB.Append($"c{oColumnTarget2.SeqNo}", $"  {pairColumn.ScriptCreate(sbColumnCreate)}");
						// Creates sbCreateIdentColumns with its "ALTER TABLE name" prefix only on
						// first use. Every later deferred column appends its clause to that same
						// single statement.
						Action action = delegate
						{
							if (sbCreateIdentColumns != null)
							{
								return;
							}
							sbCreateIdentColumns = new ScriptBuilder();
							sbCreateIdentColumns.Append("ALTER TABLE " + Quote(oTableTarget.FullID));
						};
						if (NeedScriptAfterData)
						{
							if (oColumnTarget2.Identity || oColumnTarget2.GenerationExpression != null || oColumnTarget2.GenerateType != CNS2Column.GenerateTypeInd.None)
							{
								if (oColumnTarget2.GenerationExpression != null)
								{
									// A generation expression among the deferred columns causes
									// the combined ALTER to be wrapped in SET INTEGRITY ... OFF
									// and SET INTEGRITY ... IMMEDIATE CHECKED.
									bScriptAsXMLType = true;
								}
								if (pairColumn.DoNotScriptIdent)
								{
									action();
									sbCreateIdentColumns.Append(pairColumn.AlterIdentityScript);
								}
								if (pairColumn.StartIdentity.HasValue)
								{
									// Only one RESTART WITH statement is kept. A later column with
									// StartIdentity overwrites the text built for an earlier one.
									sIdentityUpdate = $"ALTER TABLE {Quote(sSchemaName)}.{Quote(oTableTarget.Name)}{Environment.NewLine}  ALTER COLUMN {Quote(oColumnTarget2.Name)} RESTART WITH {pairColumn.StartIdentity}{StatementDelimiter}";
								}
							}
						}
						if (oColumnTarget2.Datatype.TypeInd == DataTypeInd.LongGraphic || oColumnTarget2.Datatype.TypeInd == DataTypeInd.Clob || oColumnTarget2.Datatype.TypeInd == DataTypeInd.DbClob || oColumnTarget2.Datatype.TypeInd == DataTypeInd.Blob || oColumnTarget2.Datatype.TypeInd == DataTypeInd.LongVarBin || oColumnTarget2.Datatype.TypeInd == DataTypeInd.LongVarChar)
						{
							m_LoadOrImport = false;
						}
						if (oColumnTarget2.IsIdentity)
						{
							m_AlwaysUseLoad = false;
							IndentyColumns = true;
						}
						IsQuotedColumn isQC = default(IsQuotedColumn);
						isQC.NameColumn = oColumnTarget2.Name;
						isQC.IsQuoted = CNSTextHelper.GetQuotes(oColumnTarget2.Name, sbColumnCreate.BuiltScript);
						MetaDataColumnCache.Add(isQC);
						// With key-sequence organization this runs for each column after the
						// identity check above. So whenever at least one column is paired,
						// m_AlwaysUseLoad ends true and m_LoadOrImport ends false for the table.
						if (oTableTarget.KeySequenceOrganization.IsExists)
						{
							m_AlwaysUseLoad = true;
							m_LoadOrImport = false;
							IndentyColumns = true;
							if (oTableTarget.KeySequenceOrganization.Columns.ContainsKey(isQC.NameColumn))
							{
								oColumnTarget2.IsInSeq = true;
							}
						}
						// Only the second character of DatalinkFeatures is examined. The resulting
						// flag suppresses NOT LOGGED INITIALLY further down.
						if (!bHasBeforeInsertTrigger && oColumnTarget2.Datatype.TypeInd == DataTypeInd.Datalink && oColumnTarget2.DatalinkFeatures != null && oColumnTarget2.DatalinkFeatures.Length > 1 && oColumnTarget2.DatalinkFeatures[1] == 'F')
						{
							bHasBeforeInsertTrigger = true;
						}
					}
				}
				// If a deferred ALTER exists, periods are added to it as ADD clauses. Otherwise
				// each period goes into the column list after a comma.
				if (sbCreateIdentColumns != null)
				{
					foreach (CNS2Table.Period period in oTableTarget.Periods)
					{
						sbCreateIdentColumns.AppendFormat("PERIOD " + period.Name, "\r\n  ADD " + period.Script());
					}
					if (bScriptAsXMLType)
					{
						m_AlterIdentityColumn.Append("SET INTEGRITY FOR " + CNSTextHelper.QuoteDouble(oTableTarget.FullID) + " OFF" + StatementDelimiter);
					}
					m_AlterIdentityColumn.Append(sbCreateIdentColumns);
					m_AlterIdentityColumn.Append(StatementDelimiter);
					if (bScriptAsXMLType)
					{
						m_AlterIdentityColumn.Append("SET INTEGRITY FOR " + CNSTextHelper.QuoteDouble(oTableTarget.FullID) + " IMMEDIATE CHECKED" + StatementDelimiter);
					}
				}
				else
				{
					foreach (CNS2Table.Period period in oTableTarget.Periods)
					{
						iSB.Append(",\r\n");
						iSB.AppendFormat("PERIOD " + period.Name, "  " + period.Script());
					}
				}
				if (!string.IsNullOrEmpty(sIdentityUpdate))
				{
					m_AlterIdentityColumn.Append(sIdentityUpdate);
				}
				// Closes the column list for base, global temporary and external tables. Options
				// that follow are appended after "  ) ".
				iSB.Append(BlockInd.ColDefinitionEnd.ToString(), "\r\n  ) ");
				break;
			}
			case CNS2Table.TypeInd.Staging:
				if (oTableTarget.Columns.Count > 0)
				{
					iSB.AppendFormat(BlockInd.TableColumnList.ToString(), "\r\n{0}", (object)PrintColumNamesList(iSB));
				}
				iSB.AppendFormat(BlockInd.Staging.ToString(), "\r\n  FOR {0}.{1} PROPAGATE IMMEDIATE", (object)Quote(oTableTarget.StagingBaseTable.SchemaName), (object)Quote(oTableTarget.StagingBaseTable.Name));
				break;
			// The query body is placed inside AS ( ... ). It is closed with DATA INITIALLY
			// DEFERRED unless WithNoData is set, in which case only the parenthesis is written.
			case CNS2Table.TypeInd.Query:
			{
				if (oTableTarget.Columns.Count > 0)
				{
					iSB.AppendFormat(BlockInd.TableColumnList.ToString(), "\r\n{0}", (object)PrintColumNamesList(iSB));
				}
				string sMQTSrc = oTableTarget.Body;
				iSB.Append(BlockInd.As.ToString(), "\r\nAS  (\r\n");
				iSB.Append(BlockInd.MqtBody.ToString(), sMQTSrc);
				iSB.Append(BlockInd.DataInitiallyDeferred.ToString(), oTableTarget.WithNoData ? "\r\n)" : "\r\n) DATA INITIALLY DEFERRED");
				break;
			}
			// Typed tables always clear both loading flags. The REF IS ... USER GENERATED clause
			// is written only when this table declares its own OID column and does not inherit it.
			case CNS2Table.TypeInd.Typed:
				m_AlwaysUseLoad = false;
				m_LoadOrImport = false;
				if (oTableTarget.OidColumn != null && !oTableTarget.OidColumn.Inherited)
				{
					iSB.Append("c0", $"( REF IS {oTableTarget.OidColumn.NameQuoted} USER GENERATED ) ");
				}
				break;
			}
			if (!bScriptAsBase)
			{
				if (eTableType == CNS2Table.TypeInd.Query)
				{
					ScriptMqtParms(iSB, bAlter: false);
					if (oTableTarget.DistributedByReplication)
					{
						// DB2 9 and later uses DISTRIBUTE BY REPLICATION; older targets get
						// REPLICATED.
						iSB.Append(BlockInd.DistributedByReplication.ToString(), (targetVersion.Major >= 9) ? "\r\n  DISTRIBUTE BY REPLICATION" : "\r\n  REPLICATED");
					}
				}
				if (eTableType == CNS2Table.TypeInd.GlobalTemporary)
				{
					// Global temporary tables always get ON COMMIT PRESERVE or DELETE ROWS. They
					// then get either LOGGED or NOT LOGGED ON ROLLBACK with PRESERVE or DELETE
					// ROWS.
					iSB.Append(BlockInd.PreserveOnCommit.ToString(), "\r\n  ON COMMIT " + (oTableTarget.PreserveOnCommit ? "PRESERVE" : "DELETE") + " ROWS");
					iSB.Append(BlockInd.PreserveOnRollback.ToString(), oTableTarget.Logged ? "\r\n  LOGGED" : ("\r\n  NOT LOGGED ON ROLLBACK " + (oTableTarget.PreserveOnRollback ? "PRESERVE" : "DELETE") + " ROWS"));
				}
				// Storage and organization options are skipped for external tables and for tables
				// created WITH NO DATA.
				if (eTableType != CNS2Table.TypeInd.External && !oTableTarget.WithNoData)
				{
					if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_SCRIPT_TABLESPACE))
					{
						// Tablespaces come from the source only when loading is enabled and
						// UDB_USE_SOURCE_TABLESPACE is set. A named tablespace wins. Otherwise any
						// cycled REGULAR tablespaces are listed, with [NO] CYCLE taken from the
						// target's Cycled flag even when the tablespaces come from the source.
						bool bIsRecreate = bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_TABLESPACE);
						CNS2Table_UDB obTabSpace = bIsRecreate ? oTableSource : oTableTarget;
						string sTmp = obTabSpace.Tablespace;
						if (sTmp != null)
						{
							iSB.Append(BlockInd.Tablespace.ToString(), "\r\n  IN " + Quote(sTmp));
						}
						else if (obTabSpace.Partitioning.CycledTablespacesExists(CNS2Tablespace.TypeInd.REGULAR))
						{
							iSB.Append(BlockInd.Tablespace.ToString(), "\r\n  IN " + obTabSpace.Partitioning.GetCycledTablespaces(CNS2Tablespace.TypeInd.REGULAR));
							iSB.Append(BlockInd.Cycled.ToString(), $" {((!oTableTarget.Cycled) ? "NO" : string.Empty)} CYCLE");
						}
						sTmp = obTabSpace.TablespaceIndex;
						if (sTmp != null)
						{
							iSB.Append(BlockInd.TablespaceIndex.ToString(), "\r\n  INDEX IN " + Quote(sTmp));
						}
						sTmp = obTabSpace.TablespaceLong;
						if (sTmp != null)
						{
							iSB.Append(BlockInd.TablespaceLong.ToString(), "\r\n  LONG IN " + Quote(sTmp));
						}
						else if (obTabSpace.Partitioning.CycledTablespacesExists(CNS2Tablespace.TypeInd.LOB))
						{
							iSB.Append(BlockInd.TablespaceLong.ToString(), "\r\n LONG IN " + obTabSpace.Partitioning.GetCycledTablespaces(CNS2Tablespace.TypeInd.LOB));
							iSB.Append(BlockInd.Cycled.ToString(), $" {((!oTableTarget.Cycled) ? "NO" : string.Empty)} CYCLE");
						}
					}
					if (oTableTarget.SecPolicy != null && targetVersion.Major >= 9)
					{
						iSB.AppendFormat(BlockInd.SecPolicy.ToString(), "\r\n  SECURITY POLICY {0}", (object)Quote(oTableTarget.SecPolicy));
					}
					if ((eTableType == CNS2Table.TypeInd.Base || eTableType == CNS2Table.TypeInd.Query) && oTableTarget.Partitioning.IsExists)
					{
						iSB.Append(BlockInd.Patitioning.ToString(), oTableTarget.Partitioning.Print(2, GetQuotingType(), iSB, RootManager.PLSettings));
					}
					if (oTableTarget.PartitionColumns.Count > 0)
					{
						// Partition column names are quoted and joined with ", ". For columns A
						// and B on DB2 9 or later this yields DISTRIBUTE BY HASH (A, B) with each
						// name quoted; older targets get PARTITIONING KEY (...) USING HASHING.
						string Columns = string.Concat(oTableTarget.PartitionColumns.Values.Select(Quote).JoinEnum(", ").ToArray());
						iSB.AppendFormat(BlockInd.PatitioningKey.ToString(), (targetVersion.Major >= 9) ? "\r\n  DISTRIBUTE BY HASH ({0}) " : "\r\n  PARTITIONING KEY ({0}) USING HASHING", (object)Columns);
					}
					// obTabOptions is picked again before each option group, each time under its
					// own setting. UDB_USE_SOURCE_FOR_RECREATE covers compression, PCTFREE, APPEND
					// and VOLATILE; SET_RESTRICT_ON_DROP, UDB_APPLY_SOURCE_ENCODING,
					// UDB_USE_SOURCE_LOGGING and UDB_DYNAMIC_DATA_CAPTURE cover the rest.
					CNS2Table_UDB obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE)) ? oTableSource : oTableTarget);
					if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_COMPRESS_ONLY_DATA))
					{
						// Row compression needs a target of 9.0 or later. Version 9.x gets plain
						// COMPRESS YES. On 10.0 or later any mode other than Static is written as
						// ADAPTIVE. UDB_COMPRESS_ONLY_DATA suppresses all of this but not VALUE
						// COMPRESSION.
						if (obTabOptions.RowCompression && targetVersion.CompareTo(CNSVersion.V9_0) >= 0)
						{
							if (targetVersion.CompareTo(CNSVersion.V10_0) >= 0)
							{
								CNS2Table_UDB.RowCompressionModeInd eCompressionType = obTabOptions.RowCompressionMode;
								if (eCompressionType == CNS2Table_UDB.RowCompressionModeInd.Static)
								{
									iSB.Append(BlockInd.RowCompression.ToString(), "\r\n  COMPRESS YES STATIC");
								}
								else
								{
									iSB.Append(BlockInd.RowCompression.ToString(), "\r\n  COMPRESS YES ADAPTIVE");
								}
							}
							else
							{
								iSB.Append(BlockInd.RowCompression.ToString(), "\r\n  COMPRESS YES");
							}
						}
					}
					if (obTabOptions.ValueCompression)
					{
						iSB.Append(BlockInd.ValueCompression.ToString(), "\r\n  VALUE COMPRESSION");
					}
					// Compares the version string of the execution server, not targetVersion. It
					// decides the "ROW USING" wording and whether the column or row organization
					// clause is written.
					bool bIsV105Orh = RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") >= 0;
					// Only one organization is written, in this order: key sequence, then
					// multidimensional clustering when dimensions exist, then insert time on DB2
					// 10 or later, then column or row organization on 10.5 or later for
					// non-temporary tables.
					if (oTableTarget.KeySequenceOrganization.IsExists)
					{
						iSB.Append(BlockInd.KeySequence_Header.ToString(), "\r\n");
						oTableTarget.KeySequenceOrganization.Print(2, iSB, GetQuotingType());
						obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE)) ? oTableSource : oTableTarget);
						if (obTabOptions.PCTFree >= 0)
						{
							iSB.Append(BlockInd.KeySequence_PCTFree.ToString(), "\r\n  PCTFREE " + obTabOptions.PCTFree);
						}
					}
					else if (oTableTarget.ClusteredStatus == CNS2Table_UDB.TableClusteredInd.Dimension && oTableTarget.Dimensions.Count > 0)
					{
						iSB.Append(BlockInd.DimensionsBegin.ToString(), "\r\n  ORGANIZE BY ");
						if (bIsV105Orh)
						{
							iSB.Append("ROW USING ");
						}
						iSB.Append("DIMENSIONS (\r\n");
						// Dimensions are printed from the last index down to the first, and a
						// dimension with several columns is wrapped in parentheses. For Values
						// [[A],[B,C]], index 1 gives "    ( B, C ), " under key d0, and index 0
						// gives "    A" under key d1, with each name quoted.
						for (int iDimIdx = oTableTarget.Dimensions.Count - 1; iDimIdx >= 0; iDimIdx--)
						{
							List<string> slDims = oTableTarget.Dimensions.Values[iDimIdx];
							string sRes = string.Empty;
							for (int iDimJdx = 0; iDimJdx < slDims.Count; iDimJdx++)
							{
								sRes += Quote(slDims[iDimJdx]);
								if (iDimJdx < slDims.Count - 1)
								{
									sRes += ", ";
								}
							}
							if (slDims.Count > 1)
							{
								sRes = "( " + sRes + " )";
							}
							if (iDimIdx > 0)
							{
								sRes += ", ";
							}
							sRes = "    " + sRes + "\r\n";
							iSB.Append("d" + (oTableTarget.Dimensions.Count - 1 - iDimIdx), sRes);
						}
						iSB.Append(BlockInd.DimensionsEnd.ToString(), "    )");
					}
					else if (targetVersion.Major >= 10 && oTableTarget.ClusteredStatus == CNS2Table_UDB.TableClusteredInd.InsertTime)
					{
						iSB.Append(BlockInd.OrganizeByInsertTime.ToString(), "\r\n  ORGANIZE BY " + (bIsV105Orh ? "ROW USING " : "") + "INSERT TIME");
					}
					else if (bIsV105Orh && eTableType != CNS2Table.TypeInd.GlobalTemporary)
					{
						if (oTableTarget.TableOrg == CNS2Table_UDB.TableOrgInd.Column)
						{
							iSB.Append("\r\n  ORGANIZE BY COLUMN");
						}
						else if (oTableTarget.TableOrg == CNS2Table_UDB.TableOrgInd.Row)
						{
							iSB.Append("\r\n  ORGANIZE BY ROW");
						}
					}
					obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.SET_RESTRICT_ON_DROP)) ? oTableSource : oTableTarget);
					if (obTabOptions.RestrictedDrop)
					{
						iSB.Append(BlockInd.Restrict.ToString(), "\r\n  WITH RESTRICT ON DROP");
					}
					if (targetVersion.Major >= 9 && (eTableType == CNS2Table.TypeInd.Base || eTableType == CNS2Table.TypeInd.GlobalTemporary))
					{
						obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_APPLY_SOURCE_ENCODING)) ? oTableSource : oTableTarget);
						// An Encoding of 0 means no CCSID clause is written.
						if (obTabOptions.Encoding != 0)
						{
							iSB.AppendFormat(BlockInd.Encoding.ToString(), "\r\n  CCSID {0}", (object)obTabOptions.Encoding);
						}
					}
					obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_LOGGING)) ? oTableSource : oTableTarget);
					if (obTabOptions.NotLoggedInitially && !bHasBeforeInsertTrigger)
					{
						iSB.Append(BlockInd.Logging.ToString(), "\r\n  NOT LOGGED INITIALLY");
					}
				}
				// Table options from ScriptOptions go on their own line and only when the text is
				// non-empty.
				string sOpt = ScriptOptions(iSB, 2);
				if (sOpt != string.Empty)
				{
					iSB.Append(BlockInd.Options.ToString(), "\r\n" + sOpt);
				}
				// External tables get a USING ( ... ) clause that lists every external-table
				// option from the target, mostly as ON/OFF switches or quoted delimiters.
				if (eTableType == CNS2Table.TypeInd.External)
				{
					StringBuilder sbTabOptionsExTab = new StringBuilder();
					sbTabOptionsExTab.Append($"\r\n  DELIMITER '{oTableTarget.ExtTableFieldDelimiter}'");
					sbTabOptionsExTab.Append($"\r\n  DATAOBJECT '{oTableTarget.ExtTableFileName}'");
					string sTmpResult;
					switch (oTableTarget.ExtTableBoolStyle)
					{
					case CNS2Table_UDB.ExtTableBoolStyleInd.Y_N:
						sTmpResult = "Y_N";
						break;
					case CNS2Table_UDB.ExtTableBoolStyleInd.T_F:
						sTmpResult = "T_F";
						break;
					default:
						// Any boolean style other than Y_N and T_F is written as 1_0.
						sTmpResult = "1_0";
						break;
					}
					sbTabOptionsExTab.Append($"\r\n  BOOLSTYLE {sTmpResult}");
					sbTabOptionsExTab.Append($"\r\n  COMPRESS {((!oTableTarget.ExtTableIsCompress) ? "NO" : "GZIP")}");
					sbTabOptionsExTab.Append($"\r\n  CRINSTRING {((!oTableTarget.ExtTableIsCRInString) ? "OFF" : "ON")}");
					sbTabOptionsExTab.Append($"\r\n  CTRLCHARS {((!oTableTarget.ExtTableIsControlCharacters) ? "OFF" : "ON")}");
					sbTabOptionsExTab.Append($"\r\n  DATEDELIM '{oTableTarget.ExtTableDateDelimiter}'");
					sbTabOptionsExTab.Append($"\r\n  DATESTYLE {oTableTarget.ExtTableDateStyle}");
					sbTabOptionsExTab.Append($"\r\n  DECIMALDELIM '{oTableTarget.ExtTableDecimalDelimiter}'");
					sbTabOptionsExTab.Append($"\r\n  ENCODING {oTableTarget.ExtTableEncoding}");
					// A NUL escape character is written as empty quotes, ESCAPECHAR ''.
					sTmpResult = ((oTableTarget.ExtTableEscapeChar == '\0') ? string.Empty : oTableTarget.ExtTableEscapeChar.ToString());
					sbTabOptionsExTab.Append($"\r\n  ESCAPECHAR '{sTmpResult}'");
					sbTabOptionsExTab.Append($"\r\n  FILLRECORD {((!oTableTarget.ExtTableIsFillRecord) ? "OFF" : "ON")}");
					sbTabOptionsExTab.Append($"\r\n  IGNOREZERO {oTableTarget.ExtTableIgnoreZero}");
					sbTabOptionsExTab.Append($"\r\n  INCLUDEHEADER {((!oTableTarget.ExtTableIsIncludeHeader) ? "OFF" : "ON")}");
					sbTabOptionsExTab.Append($"\r\n  INCLUDEZEROSECONDS {((!oTableTarget.ExtTableIsIncludeZeroSeconds) ? "OFF" : "ON")}");
					if (!string.IsNullOrEmpty(oTableTarget.ExtTableLogPath))
					{
						sbTabOptionsExTab.Append($"\r\n  LOGDIR '{oTableTarget.ExtTableLogPath}'");
					}
					sbTabOptionsExTab.Append($"\r\n  MAXERRORS {oTableTarget.ExtTableMaxErrors}");
					sbTabOptionsExTab.Append($"\r\n  MAXROWS {oTableTarget.ExtTableMaxRows}");
					sbTabOptionsExTab.Append($"\r\n  NULLVALUE '{oTableTarget.ExtTableNullValue}'");
					sbTabOptionsExTab.Append($"\r\n  QUOTEDVALUE {oTableTarget.ExtTableQuotedValue}");
					// The record delimiter is escaped through ToLiteral, so a newline character is
					// written as the two characters backslash and n inside the quotes.
					sbTabOptionsExTab.Append($"\r\n  RECORDDELIM '{ToLiteral(oTableTarget.ExtTableRecordDelimiter.ToString())}'");
					sbTabOptionsExTab.Append($"\r\n  REMOTESOURCE {oTableTarget.ExtTableRemoteSource}");
					sbTabOptionsExTab.Append($"\r\n  REQUIREQUOTES {((!oTableTarget.ExtTableRequireQuotes) ? "OFF" : "ON")}");
					sbTabOptionsExTab.Append($"\r\n  SKIPROWS {oTableTarget.ExtTableSkipRows}");
					sbTabOptionsExTab.Append($"\r\n  SOCKETBUFSIZE {oTableTarget.ExtTableSocketBufSize}");
					sbTabOptionsExTab.Append($"\r\n  TIMEDELIM '{oTableTarget.ExtTableTimeDelimiter}'");
					sbTabOptionsExTab.Append($"\r\n  TIMEROUNDNANOS {((!oTableTarget.ExtTableIsTimeRoundNanos) ? "OFF" : "ON")}");
					CNS2Table_UDB.ExtTableTimeStyleInd extTableTimeStyle = oTableTarget.ExtTableTimeStyle;
					sTmpResult = ((extTableTimeStyle != CNS2Table_UDB.ExtTableTimeStyleInd.TIME_STYLE_12) ? "24HOUR" : "12HOUR");
					sbTabOptionsExTab.Append($"\r\n  TIMESTYLE {sTmpResult}");
					sbTabOptionsExTab.Append($"\r\n  TRUNCSTRING {((!oTableTarget.ExtTableIsTruncString) ? "OFF" : "ON")}");
					sbTabOptionsExTab.Append($"\r\n  Y2BASE {oTableTarget.ExtTableY2Base}");
					iSB.Append(BlockInd.ExternalTable.ToString(), $"\r\n  USING ({sbTabOptionsExTab.ToString()}\r\n)");
				}
				// The checkpoint after the statement delimiter marks where the later Rollback
				// returns if the attribute ALTER turns out empty.
				iSB.Append(BlockInd.TabOptEnd.ToString(), StatementDelimiter);
				iSB.Checkpoint();
				if (eTableType == CNS2Table.TypeInd.Query && oTableTarget.Maintenance != CNS2Table.MaintenanceInd.REPLICATION)
				{
					// Materialized query tables not maintained by replication get SET INTEGRITY
					// right after creation. User-maintained ones get "ALL IMMEDIATE UNCHECKED";
					// others get "IMMEDIATE CHECKED".
					iSB.AppendFormat(BlockInd.SetIntegrity.ToString(), "SET INTEGRITY FOR {0}.{1} {2}IMMEDIATE {3}CHECKED{4}", (object)Quote(sSchemaName), (object)tableName, (object)((oTableTarget.Maintenance == CNS2Table.MaintenanceInd.USER) ? "ALL " : string.Empty), (object)((oTableTarget.Maintenance == CNS2Table.MaintenanceInd.USER) ? "UN" : string.Empty), (object)StatementDelimiter);
				}
				iSB.Checkpoint();
				// Table attributes follow the CREATE for base and query tables, except when only
				// foreign keys are scripted or the table is column-organized. For a base table all
				// clauses share one ALTER TABLE, separated by line breaks. For a query table
				// (bNeed2Add) each clause becomes its own ALTER TABLE statement.
				if (!bScriptForeignKeyDefs && oTableTarget.TableOrg != CNS2Table_UDB.TableOrgInd.Column && (eTableType == CNS2Table.TypeInd.Base || eTableType == CNS2Table.TypeInd.Query))
				{
					bool bNeed2Add = oTableTarget.Type == CNS2Table.TypeInd.Query;
					if (!bNeed2Add)
					{
						iSB.Append(BlockInd.AlterBegin.ToString(), $"ALTER TABLE {Quote(sSchemaName)}.{tableName}\r\n");
					}
					string sTblName = (bNeed2Add ? $"ALTER TABLE {Quote(sSchemaName)}.{tableName}\r\n" : string.Empty);
					string sStatementDelimiter = (bNeed2Add ? StatementDelimiter : "\r\n");
					int nVolatileStatementEnd = iSB.Length;
					CNS2Table_UDB obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_DYNAMIC_DATA_CAPTURE)) ? oTableSource : oTableTarget);
					switch (obTabOptions.DataCapture)
					{
					case CNS2Table.DataCaptureInd.None:
						// With SCRIPT_ONLY_REORG_COMMANDS, clauses that restate defaults are left
						// out: DATA CAPTURE NONE, PCTFREE 0, LOCKSIZE TABLE, APPEND OFF and NOT
						// VOLATILE.
						if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SCRIPT_ONLY_REORG_COMMANDS))
						{
							iSB.Append(BlockInd.DataCapture.ToString(), sTblName + "  DATA CAPTURE NONE" + sStatementDelimiter);
						}
						break;
					case CNS2Table.DataCaptureInd.Changes:
						iSB.Append(BlockInd.DataCapture.ToString(), sTblName + "  DATA CAPTURE CHANGES" + sStatementDelimiter);
						break;
					case CNS2Table.DataCaptureInd.Changes_IncludeLongvar:
						iSB.Append(BlockInd.DataCapture.ToString(), sTblName + "  DATA CAPTURE CHANGES INCLUDE LONGVAR COLUMNS" + sStatementDelimiter);
						break;
					}
					if (!oTableTarget.KeySequenceOrganization.IsExists)
					{
						obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE)) ? oTableSource : oTableTarget);
						if (obTabOptions.PCTFree >= 0 && (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SCRIPT_ONLY_REORG_COMMANDS) || obTabOptions.PCTFree != 0))
						{
							iSB.Append(BlockInd.PCTFree.ToString(), sTblName + "  PCTFREE " + obTabOptions.PCTFree + sStatementDelimiter);
						}
					}
					// The lock size depends on three cases. Without loading, the target's lock
					// size is used, with BLOCKINSERT replaced by ROW before version 9. With
					// loading but without UDB_USE_SOURCE_LOCKSIZE, the target's is used, with a
					// pre-9 BLOCKINSERT replaced by the source's. With UDB_USE_SOURCE_LOCKSIZE,
					// the source's is used unless it is BLOCKINSERT and the target has no
					// dimensions.
					CNS2Table_UDB.LockSizeInd eLockSize = ((!bLoadingIsEnabled) ? ((oTableTarget.LockSize == CNS2Table_UDB.LockSizeInd.BLOCKINSERT && targetVersion.Major < 9) ? CNS2Table_UDB.LockSizeInd.ROW : oTableTarget.LockSize) : ((!RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_LOCKSIZE)) ? ((oTableTarget.LockSize == CNS2Table_UDB.LockSizeInd.BLOCKINSERT && targetVersion.Major < 9) ? oTableSource.LockSize : oTableTarget.LockSize) : ((oTableSource.LockSize == CNS2Table_UDB.LockSizeInd.BLOCKINSERT && oTableTarget.Dimensions.Count == 0) ? oTableTarget.LockSize : oTableSource.LockSize)));
					if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SCRIPT_ONLY_REORG_COMMANDS) || eLockSize != CNS2Table_UDB.LockSizeInd.TABLE)
					{
						iSB.Append(BlockInd.LockSize.ToString(), $"{sTblName}  LOCKSIZE {eLockSize.ToString().ToUpperInvariant()}{sStatementDelimiter}");
					}
					if (!oTableTarget.KeySequenceOrganization.IsExists)
					{
						obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE)) ? oTableSource : oTableTarget);
						if (obTabOptions.Append_ON)
						{
							iSB.Append(BlockInd.AppendMode.ToString(), sTblName + "  APPEND ON" + sStatementDelimiter);
						}
						else if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SCRIPT_ONLY_REORG_COMMANDS))
						{
							iSB.Append(BlockInd.AppendMode.ToString(), sTblName + "  APPEND OFF" + sStatementDelimiter);
						}
					}
					obTabOptions = ((bLoadingIsEnabled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE)) ? oTableSource : oTableTarget);
					if (obTabOptions.Volatile)
					{
						iSB.Append(BlockInd.Volatile.ToString(), sTblName + "  VOLATILE" + (bNeed2Add ? StatementDelimiter : string.Empty));
					}
					else if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SCRIPT_ONLY_REORG_COMMANDS))
					{
						iSB.Append(BlockInd.Volatile.ToString(), sTblName + "  NOT VOLATILE" + (bNeed2Add ? StatementDelimiter : string.Empty));
					}
					// If nothing was appended after the header, Rollback returns to the checkpoint
					// taken before it, which drops the lone "ALTER TABLE" line for base tables.
					if (nVolatileStatementEnd == iSB.Length)
					{
						iSB.Rollback();
					}
					else if (!bNeed2Add)
					{
						iSB.Append(BlockInd.AlterEnd.ToString(), StatementDelimiter);
					}
				}
				// SCOPE clauses for reference columns are skipped only when both
				// IgnoreIntegrityConstraints and ScriptCreate modifiers are present.
				if (!iSB.IsModifierPresent(ScriptModifier.IgnoreIntegrityConstraints) || !iSB.IsModifierPresent(ScriptModifier.ScriptCreate))
				{
					foreach (CNS2Column_UDB oColumn in oTableTarget.Columns)
					{
						if (oColumn.Datatype.TypeInd == DataTypeInd.Reference && oColumn.ScopeTable != null)
						{
							iSB.Append(oColumn.Name + "_scope", $"ALTER TABLE {Quote(sSchemaName)}.{tableName}\r\n  ALTER COLUMN {oColumn.NameQuoted} ADD SCOPE {Quote(oColumn.ScopeTable)}" + StatementDelimiter);
						}
					}
				}
				if (!bScriptForeignKeyDefs)
				{
					iSB.Append(BlockInd.Comments.ToString(), PrintComment(iSB));
					ScriptCreateColumnsComments(iSB, bLoadingIsEnabled, tableName, MetaDataColumnCache);
				}
				// Query and staging tables in normal or check-pending status that have data and
				// are system-maintained get SET INTEGRITY ... IMMEDIATE CHECKED.
				if ((eTableType == CNS2Table.TypeInd.Query || eTableType == CNS2Table.TypeInd.Staging) && (oTableTarget.TableStatus == CNS2Table_UDB.TableStatusInd.Normal || oTableTarget.TableStatus == CNS2Table_UDB.TableStatusInd.CheckPending) && !oTableTarget.WithNoData && oTableTarget.Maintenance != CNS2Table.MaintenanceInd.USER && oTableTarget.Maintenance != CNS2Table.MaintenanceInd.REPLICATION)
				{
					ScriptSETINTEGRITY(iSB, oTableTarget, sSchemaName, IntegrityInd.IMMEDIATE_CHECKED);
				}
				if (oTableTarget.IsMaskEnabled || oTableTarget.IsRowPermissionEnabled)
				{
					// The activation statement for column masks and row permissions is stored in
					// ActivateMaskPermission rather than appended to this script.
					ActivateMaskPermission = "ALTER TABLE " + Quote(sSchemaName) + "." + tableName + (oTableTarget.IsMaskEnabled ? "\r\n  ACTIVATE COLUMN ACCESS CONTROL" : null) + (oTableTarget.IsRowPermissionEnabled ? "\r\n  ACTIVATE ROW ACCESS CONTROL" : null) + StatementDelimiter;
				}
			}
			else
			{
				iSB.Append(BlockInd.TabOptEnd.ToString(), StatementDelimiter);
			}
			iSB.Checkpoint();
			// The audit policy is attached in every branch, including the masked typed-as-base
			// case.
			if (!string.IsNullOrEmpty(oTableTarget.AuditPolicy))
			{
				iSB.AppendFormat(null, "AUDIT TABLE {0}.{1} USING POLICY {2}{3}", Quote(sSchemaName), tableName, Quote(oTableTarget.AuditPolicy), StatementDelimiter);
			}
			return iSB.BuiltScript;
		}
		/// <summary>
		/// Emits REFRESH TABLE ... NOT INCREMENTAL only for a system-maintained query table that is
		/// not REFRESH IMMEDIATE. Any other table type, including a typed table scripted as base,
		/// yields an empty script.
		/// </summary>
		protected override string ScriptRefreshTable(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(iSB.Direction);
			if (oTableTarget == null)
			{
				return string.Empty;
			}
			string sSchemaName = oTableTarget.FullID.SchemaName;
			string sTargetName = null;
			if (iSB.IsModifierPresent(ScriptModifier.MaskedTableName))
			{
				sTargetName = iSB.GetModifier(ScriptModifier.MaskedTableName).ToString();
			}
			string tableName = sTargetName ?? oTableTarget.NameQuoted;
			bool bIgnoreConstraints = iSB.IsModifierPresent(ScriptModifier.IgnoreIntegrityConstraints);
			CNS2Table.TypeInd eTableType = oTableTarget.Type;
			bool bScriptAsBase = sTargetName != null && eTableType == CNS2Table.TypeInd.Typed && bIgnoreConstraints;
			if (bScriptAsBase)
			{
				eTableType = CNS2Table.TypeInd.Base;
			}
			if (eTableType == CNS2Table.TypeInd.Query && !oTableTarget.RefreshImmediate && oTableTarget.Maintenance == CNS2Table.MaintenanceInd.SYSTEM)
			{
				iSB.Append("REFRESH_TABLE", $"REFRESH TABLE {Quote(sSchemaName)}.{tableName} NOT INCREMENTAL" + StatementDelimiter);
			}
			return iSB.BuiltScript;
		}
		public bool ScriptReorgOnly
		{
			get
			{
				return m_bScriptReorgOnly;
			}
			set
			{
				m_bScriptReorgOnly = value;
			}
		}

		/// <summary>
		/// Returns an empty script unless both nodes exist. It either rebuilds the table,
		/// preserving data through a temporary copy, or emits in-place ALTERs for columns, table
		/// properties, periods, partitions, access control and audit policy, with REORG statements
		/// where the changes need them.
		/// </summary>
		protected override string ScriptAlterTable(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			bool bReorgRequired = false;
			NeedsDataBackUp = false;
			if (NodeFirst == null || NodeSecond == null)
			{
				return string.Empty;
			}
			CNS2Table_UDB oTableSource = (CNS2Table_UDB)GetSource(iSB.Direction);
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(iSB.Direction);
			string sSchemaName = oTableTarget.FullID.SchemaName;
			// In reorg-only mode the counter starts at 0, so ScriptReorg emits its REORG unless
			// ActivateNoLogging differs between the two tables.
			if (ScriptReorgOnly)
			{
				int nReorgCmdRecommendations = 0;
				ScriptReorg(iSB, ref nReorgCmdRecommendations, ref sSchemaName);
				return iSB.BuiltScript;
			}
			bool bImportIsNeeded = iSB.IsModifierPresent(ScriptModifier.ScriptForeignKeys);
			bool bForeignKeysLoaded = iSB.IsModifierPresent(ScriptModifier.AlterThroughReimport);
			DorleRia.Schema.Common.PlInterfaces.ICNSVersion sourceVersion = GetSourceServerVersion(iSB.SchemaDirection);
			// Rebuilding is chosen when NodeSecond needs recreating to NodeFirst, when drop or
			// create modifiers are present, or when RecreateNeedToAlter says so. Query tables, and
			// runs without RESTORE_DATA or with ALLOW_DDL_SCRIPT, go straight to
			// ScriptAlterThroughRecreation.
			if (((CNSNode)NodeSecond).NeedRecreateTo(NodeFirst) || iSB.IsModifierPresent(ScriptModifier.ScriptDrop) || iSB.IsModifierPresent(ScriptModifier.ScriptCreate) || RecreateNeedToAlter(iSB.Direction))
			{
				if (oTableTarget.Type == CNS2Table.TypeInd.Query)
				{
					return ScriptAlterThroughRecreation(iSB);
				}
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.RESTORE_DATA) || RootManager.PLSettings.GetBoolean(PlOptionIdx.ALLOW_DDL_SCRIPT))
				{
					return ScriptAlterThroughRecreation(iSB);
				}
				GetFieldsAndValues(iSB, out var sFieldLst, out var sValuesLst);
				bool bUseMetaCopy = true;
				bool bNeedLoadData = oTableSource.Type == CNS2Table.TypeInd.Staging || oTableTarget.Type == CNS2Table.TypeInd.Staging;
				// Data is carried over only when there is a field list, neither side is a staging
				// table, data preservation is allowed, and one side generates DML. Otherwise the
				// final ScriptAlterThroughRecreation is used.
				if (!string.IsNullOrEmpty(sFieldLst) && !bNeedLoadData && !DisableDataPreservation)
				{
					if (oTableSource.ShouldGenerateDml || oTableTarget.ShouldGenerateDml)
					{
						// The temporary table name is cached in m_sTempTableNameCache, so repeated
						// generation for this pair reuses the same name.
						if (m_sTempTableNameCache == null)
						{
							m_sTempTableNameCache = GenerateTempName(oTableSource.Name);
						}
						string sTempTableNameQuoted = Quote(m_sTempTableNameCache);
						// The build mode switches to Script for the whole rebuild and is restored
						// in the finally block, even if scripting throws.
						iSB.SetNewBuildMode(ScriptBuildMode.Script);
						try
						{
							// The else branch is taken when the table has datalink columns,
							// key-sequence organization, a generation expression, or when
							// UDB_BACKUP_OFFLINE is off. The first branch therefore runs only with
							// offline backup on and none of those features.
							bool bNeedWLDL = IsDataLinkExists(oTableTarget) || oTableTarget.KeySequenceOrganization.IsExists;
							if (oTableTarget.KeySequenceOrganization.IsExists)
							{
								bUseMetaCopy = false;
							}
							if (!bNeedWLDL && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_BACKUP_OFFLINE))
							{
								bNeedWLDL = true;
							}
							if (!bNeedWLDL)
							{
								foreach (CNS2Column_UDB oColumn in oTableTarget.Columns)
								{
									if (!string.IsNullOrEmpty(oColumn.GenerationExpression))
									{
										bNeedWLDL = true;
										break;
									}
								}
							}
							bool scriptPartitioningCreateCurrent;
							if (!bNeedWLDL)
							{
								// Identity columns in this path drop and recreate the table
								// directly. Data backup is requested instead of the metadata copy.
								if (oTableTarget.Columns.Cast<CNS2Column_UDB>().Any((CNS2Column_UDB c) => c.IsIdentity))
								{
									if (oTableTarget.ShouldGenerateDml)
									{
										NeedsDataBackUp = true;
									}
									bUseMetaCopy = false;
									ScriptDrop(iSB);
									ScriptCreateTable(iSB);
								}
								// Metadata copy: create the new layout under the temporary name,
								// copy rows into it with INSERT ... SELECT, drop the original,
								// then rename the copy. With bForeignKeysLoaded the table is
								// created under its own name and rows come back from the temporary
								// table.
								if (bUseMetaCopy)
								{
									if (bForeignKeysLoaded)
									{
										ScriptCreateTable(iSB);
									}
									else
									{
										scriptPartitioningCreateCurrent = false;
										if (oTableTarget != null && oTableTarget.ShouldGenerateDml)
										{
											scriptPartitioningCreateCurrent = true;
										}
										if (!scriptPartitioningCreateCurrent && oTableSource != null && oTableSource.ShouldGenerateDml)
										{
											scriptPartitioningCreateCurrent = true;
										}
										if (scriptPartitioningCreateCurrent)
										{
											iSB.SetModifier(ScriptModifier.MaskedTableName, sTempTableNameQuoted);
										}
										else
										{
											bUseMetaCopy = false;
										}
										try
										{
											ScriptCreateTable(iSB);
										}
										finally
										{
											iSB.ClearModifier(ScriptModifier.MaskedTableName);
										}
									}
									iSB.Checkpoint();
								}
								// With SRV_NEW_OSMISA, ACTIVATE NOT LOGGED INITIALLY is issued on
								// the table about to receive the rows: the temporary copy, or with
								// bForeignKeysLoaded the real table.
								if (RootManager.PLSettings.GetBoolean(PlOptionIdx.SRV_NEW_OSMISA))
								{
									iSB.Append($"ALTER TABLE {Quote(sSchemaName)}.{(((bForeignKeysLoaded || bUseMetaCopy) ? sTempTableNameQuoted : oTableTarget.NameQuoted))}\r\n  ACTIVATE NOT LOGGED INITIALLY {(oTableTarget.WithEmptyTable ? " WITH EMPTY TABLE" : "")}");
									iSB.Append(StatementDelimiter);
								}
								iSB.Checkpoint();
								if (bUseMetaCopy)
								{
									IScriptBuilder scriptBuilder = iSB;
									string format = "INSERT INTO {0}.{1}( {2} )\r\nSELECT {3}\r\nFROM {0}.{4}";
									// With field list "A, B" and value list "A, B", this yields
									// INSERT INTO S.TMP( A, B ) SELECT A, B FROM S.T. The two
									// table slots swap when bForeignKeysLoaded is set.
									object[] array = new object[5]
									{
										Quote(sSchemaName),
										bForeignKeysLoaded ? oTableTarget.NameQuoted : sTempTableNameQuoted,
										sFieldLst,
										sValuesLst,
										null
									};
									array[4] = (bForeignKeysLoaded ? sTempTableNameQuoted : oTableTarget.NameQuoted);
									scriptBuilder.Append(string.Format(format, array));
									iSB.Append(StatementDelimiter);
									iSB.Checkpoint();
								}
								if (bForeignKeysLoaded)
								{
									ScriptDropTable(iSB, sTempTableNameQuoted);
								}
								else if (bUseMetaCopy)
								{
									ScriptDrop(iSB);
								}
								iSB.Checkpoint();
								// The rename is skipped when an import is needed or when rows went
								// back into the real table, because the temporary name is then not
								// the final table.
								if (!bImportIsNeeded && !bForeignKeysLoaded && bUseMetaCopy && !string.IsNullOrEmpty(sTempTableNameQuoted))
								{
									iSB.Append(string.Format("RENAME TABLE {0} TO {1}", Quote(sSchemaName) + "." + sTempTableNameQuoted, oTableTarget.NameQuoted));
									iSB.Append(StatementDelimiter);
								}
								iSB.Checkpoint();
							}
							else
							{
								// The else branch always generates a fresh temporary name rather
								// than using the cached one. An incomplete source only adds a
								// message, and no data is copied.
								sTempTableNameQuoted = Quote(GenerateTempName(oTableSource.Name));
								if (!bForeignKeysLoaded)
								{
									if (!oTableSource.IsComplete())
									{
										iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_NoDataRestoreForInvalidTables, Quote(sSchemaName), oTableSource.NameQuoted));
									}
									else
									{
										if (oTableTarget.Columns.Cast<CNS2Column_UDB>().Any((CNS2Column_UDB c) => c.IsIdentity))
										{
											if (oTableTarget.ShouldGenerateDml)
											{
												NeedsDataBackUp = true;
											}
											bUseMetaCopy = false;
											ScriptDrop(iSB);
										}
										if (bUseMetaCopy)
										{
											// Only with offline backup is a temporary copy created
											// and filled. Otherwise NeedsDataBackUp is set so the
											// data is saved outside this script.
											if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_BACKUP_OFFLINE))
											{
												if (bForeignKeysLoaded)
												{
													ScriptCreateTable(iSB);
												}
												else
												{
													bool scriptPartitioningMasked = false;
													if (oTableTarget != null && oTableTarget.ShouldGenerateDml)
													{
														scriptPartitioningMasked = true;
													}
													if (!scriptPartitioningMasked && oTableSource != null && oTableSource.ShouldGenerateDml)
													{
														scriptPartitioningMasked = true;
													}
													if (scriptPartitioningMasked)
													{
														iSB.SetModifier(ScriptModifier.MaskedTableName, sTempTableNameQuoted);
													}
													try
													{
														ScriptCreateTable(iSB);
													}
													finally
													{
														iSB.ClearModifier(ScriptModifier.MaskedTableName);
													}
												}
												iSB.Checkpoint();
												if (RootManager.PLSettings.GetBoolean(PlOptionIdx.SRV_NEW_OSMISA))
												{
													iSB.Append(string.Format("ALTER TABLE {0}.{1}\r\n  ACTIVATE NOT LOGGED INITIALLY{2}", Quote(sSchemaName), sTempTableNameQuoted, (oTableSource.WithEmptyTable ? " WITH EMPTY TABLE" : "")));
													iSB.Append(StatementDelimiter);
												}
												iSB.Checkpoint();
											}
											if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_BACKUP_OFFLINE) && bUseMetaCopy)
											{
												iSB.AppendFormat(null, "INSERT INTO {0}.{1}( {2} )\r\nSELECT {3}\r\nFROM {0}.{4}", Quote(sSchemaName), sTempTableNameQuoted, sFieldLst, sValuesLst, oTableSource.NameQuoted);
												iSB.Append(StatementDelimiter);
												iSB.Checkpoint();
											}
											else
											{
												NeedsDataBackUp = true;
											}
										}
									}
									// The original table is dropped before it is recreated under
									// its own name, unless rows are being restored into an
									// existing table (bForeignKeysLoaded).
									if ((bUseMetaCopy || oTableTarget.KeySequenceOrganization.IsExists) && !bForeignKeysLoaded)
									{
										ScriptDropTable(iSB, oTableTarget.NameQuoted);
										iSB.Checkpoint();
									}
								}
								if (!bImportIsNeeded)
								{
									if (bForeignKeysLoaded && bUseMetaCopy)
									{
										ScriptCreateTable(iSB);
									}
									else
									{
										// Setting MaskedTableName to the table's own quoted name
										// makes ScriptCreateTable use that exact text for the
										// table name.
										if (bUseMetaCopy)
										{
											iSB.SetModifier(ScriptModifier.MaskedTableName, oTableTarget.NameQuoted);
										}
										try
										{
											ScriptCreateTable(iSB);
										}
										finally
										{
											iSB.ClearModifier(ScriptModifier.MaskedTableName);
										}
									}
									iSB.Checkpoint();
									if (RootManager.PLSettings.GetBoolean(PlOptionIdx.SRV_NEW_OSMISA))
									{
										iSB.Append(string.Format("ALTER TABLE {0}\r\n  ACTIVATE NOT LOGGED INITIALLY{1}", oTableSource.ScriptFullName(sSchemaName), (oTableTarget.WithEmptyTable ? " WITH EMPTY TABLE" : "")));
										iSB.Append(StatementDelimiter);
									}
									iSB.Checkpoint();
									if (!oTableSource.IsComplete())
									{
										iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_NoDataRestoreForInvalidTables, Quote(sSchemaName), oTableSource.NameQuoted));
									}
									else
									{
										if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_BACKUP_OFFLINE) & bUseMetaCopy)
										{
											IScriptBuilder scriptBuilder2 = iSB;
											string format2 = "INSERT INTO {0}.{1}( {2} )\r\nSELECT {3}\r\nFROM {0}.{4}";
											object[] array2 = new object[5]
											{
												Quote(sSchemaName),
												oTableTarget.NameQuoted,
												sFieldLst,
												sValuesLst,
												bForeignKeysLoaded ? oTableTarget.NameQuoted : sTempTableNameQuoted
											};
											scriptBuilder2.Append(string.Format(format2, array2));
											iSB.Append(StatementDelimiter);
										}
										iSB.Checkpoint();
									}
									if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_BACKUP_OFFLINE) & bUseMetaCopy)
									{
										ScriptDropTable(iSB, sTempTableNameQuoted);
										iSB.Checkpoint();
									}
								}
							}
							// After a rebuild, constraints, table permissions and column
							// permissions are recreated unless the ScriptCreate modifier is
							// present. Foreign keys are left out in ForeignKeys generation mode.
							if (!iSB.IsModifierPresent(ScriptModifier.ScriptCreate))
							{
								foreach (CNSPair oPair in Constraints)
								{
									if (oPair.ItemType != SQLObject.FOREIGN_KEY || iSB.GenerationMode != ScriptGenerationMode.ForeignKeys)
									{
										oPair.ScriptCreate(iSB);
									}
								}
								foreach (CNSPair oPair2 in Permissions)
								{
									oPair2.ScriptCreate(iSB);
								}
								foreach (CNSPair oPair3 in Columns)
								{
									foreach (CNSPair oPair4 in oPair3.Permissions)
									{
										oPair4.ScriptCreate(iSB);
									}
								}
							}
						}
						finally
						{
							iSB.RestoreOldBuildMode();
						}
						return iSB.BuiltScript;
					}
				}
				return ScriptAlterThroughRecreation(iSB);
			}
			// A rotating counter for ScriptReorg. A REORG is written only when the counter is 0,
			// and each call moves it through 1 and 2 back to 0. So the 1st, 4th and 7th column
			// changes that need a reorg emit one, and the others do not.
			int nBackupAlterBlocksLimit = 0;
			string sAlterPrefix = $"ALTER TABLE {oTableSource.ScriptFullName(sSchemaName)}\r\n";
			bool bNeed2DropKeySequence = false;
			// Three side builders. isCheckpointIndentity gathers DROP IDENTITY, DROP EXPRESSION
			// and DROP DEFAULT and is appended first. sbColAlter gathers adds and alters.
			// isConsDropIndexesCommands gathers column drops, which come before the alters only
			// when the table is converted to a materialized query table.
			IScriptBuilder isCheckpointIndentity = iSB.CopyProperties();
			IScriptBuilder sbColAlter = iSB.CopyProperties();
			IScriptBuilder isConsDropIndexesCommands = iSB.CopyProperties();
			if (oTableTarget.Type == CNS2Table.TypeInd.Query && oTableSource.Type != CNS2Table.TypeInd.Query)
			{
				ScriptRegisters(iSB, oTableTarget.Qualifier);
			}
			if (!string.IsNullOrEmpty(oTableTarget.SecPolicy) && oTableSource.SecPolicy != oTableTarget.SecPolicy)
			{
				iSB.AppendFormat(null, "{0}  ADD SECURITY POLICY {1}{2}", sAlterPrefix, Quote(oTableTarget.SecPolicy), StatementDelimiter);
			}
			// The partition key counts as changed when the column counts differ, or when some
			// position, after mapping renames, names a different target column or one with a
			// strictly different datatype. The old key is dropped here and the new one added near
			// the end.
			bool bPartitionsWillChange = false;
			if (oTableSource.PartitionColumns.Count != oTableTarget.PartitionColumns.Count)
			{
				bPartitionsWillChange = true;
			}
			else
			{
				for (int i = 0; i < oTableSource.PartitionColumns.Count; i++)
				{
					string strSCName = oTableSource.PartitionColumns.Values[i];
					string strTargetColName = ((oTableTarget.RenamedColumns != null && oTableTarget.RenamedColumns.ContainsKey(strSCName)) ? oTableTarget.RenamedColumns[strSCName] : strSCName);
					if (!oTableTarget.PartitionColumns.ContainsValue(strTargetColName) || oTableTarget.PartitionColumns.Values[i] != strTargetColName || !((CNS2Column)oTableSource.Columns[strSCName]).Datatype.IsEquals(((CNS2Column)oTableTarget.Columns[strTargetColName]).Datatype, null, bStrictMode: true))
					{
						bPartitionsWillChange = true;
						break;
					}
				}
			}
			if (bPartitionsWillChange && oTableSource.PartitionColumns.Count > 0)
			{
				string sPartitioningKeyType = "DISTRIBUTION";
				if (GetSourceServerVersion(iSB.Direction).Major < 9)
				{
					sPartitioningKeyType = "PARTITIONING KEY";
				}
				iSB.Append($"ALTER TABLE {oTableSource.ScriptFullName(sSchemaName)}{Environment.NewLine}  DROP {sPartitioningKeyType}{StatementDelimiter}");
			}
			if (oTableTarget.Type != CNS2Table.TypeInd.Query || oTableSource.Type != CNS2Table.TypeInd.Query)
			{
				IScriptBuilder sbColumnCreate = iSB.CopyProperties();
				// Renames are emitted first, so every later statement can refer to the target
				// column names.
				List<RenamedColsPairs> lRenamedCols = CNS2PairTable.GetRenamedColumns(NodeSecond, NodeFirst, Columns, iSB.Direction);
				if (lRenamedCols.Count > 0)
				{
					foreach (RenamedColsPairs oRenamedColsTemp in lRenamedCols)
					{
						iSB.AppendFormat(null, "{0}  RENAME COLUMN {1} TO {2}{3}", sAlterPrefix, Quote(oRenamedColsTemp.sourceColName), Quote(oRenamedColsTemp.targetColName), StatementDelimiter);
					}
				}
				List<string> colToHaveBeenDropped = null;
				// Sort key. Pairs without NodeFirst go last (int.MaxValue). A column hidden in
				// NodeFirst but not in NodeSecond sorts after all others as SeqNo+32767. A column
				// visible in NodeFirst but hidden in NodeSecond sorts before all others as
				// -32768-SeqNo. For example, SeqNo 2 becoming hidden gets 32769, and SeqNo 3
				// becoming visible gets -32771.
				foreach (CNS2PairColumn oPairColumnOrder in Columns.OrderBy(delegate(DorleRia.Schema.Common.PlInterfaces.ICNSPair p)
				{
					if (p == null || p.NodeFirst == null)
					{
						return int.MaxValue;
					}
					if (p.NodeFirst != null)
					{
						CNS2Column_UDB columnFirst = (CNS2Column_UDB)p.NodeFirst;
						CNS2Column_UDB columnSecond = p.NodeSecond as CNS2Column_UDB;
						if (columnFirst.Hidden)
						{
							if (columnSecond == null || !columnSecond.Hidden)
							{
								return columnFirst.SeqNo + 32767;
							}
						}
						else if (columnSecond != null && columnSecond.Hidden)
						{
							return -32768 - columnFirst.SeqNo;
						}
					}
					return ((CNS2Column)p.NodeFirst).SeqNo;
				}))
				{
					CNS2Column_UDB oColumnSource = (CNS2Column_UDB)oPairColumnOrder.NodeSecond;
					CNS2Column_UDB oColumnTarget = (CNS2Column_UDB)oPairColumnOrder.NodeFirst;
					if (oColumnSource == null)
					{
						// A new column that is the target of a rename was already handled by
						// RENAME COLUMN and is skipped.
						if (lRenamedCols.Where((RenamedColsPairs o) => o.targetColName == oColumnTarget.Name).Count() > 0)
						{
							continue;
						}
						sbColAlter.Append($"{sAlterPrefix}  ADD COLUMN {oPairColumnOrder.ScriptCreate(sbColumnCreate)}");
						if (oColumnTarget.ScopeTable != null)
						{
							sbColAlter.Append($" SCOPE {CNSTextHelper.QuoteDouble(oColumnTarget.ScopeTable)}");
						}
						sbColAlter.Append(StatementDelimiter);
						// A new GENERATED ALWAYS column that is not an identity needs the table
						// under SET INTEGRITY OFF, then FORCE GENERATED, around the alters.
						if (!bNeed2DropKeySequence && !oColumnTarget.Identity && oColumnTarget.GeneratedAlways)
						{
							bNeed2DropKeySequence = true;
						}
					}
					else if (oColumnTarget != null)
					{
						if ((oColumnSource.Name != oColumnTarget.Name || oColumnSource.NeedAlterTo(oColumnTarget)) && lRenamedCols.Where((RenamedColsPairs o) => o.sourceColName == oColumnSource.Name).Count() <= 0)
						{
							if (oTableTarget.RenamedColumns != null && oTableTarget.RenamedColumns.Count > 0 && oTableTarget.RenamedColumns.ContainsKey(oColumnSource.Name))
							{
								iSB.AppendFormat(null, "{0}  RENAME COLUMN {1} TO {2}{3}", sAlterPrefix, Quote(oColumnSource.Name), Quote(oColumnTarget.Name), StatementDelimiter);
							}
							string sColumnAlterPrefix = $"{sAlterPrefix}  ALTER COLUMN {oColumnTarget.NameQuoted}";
							// A datatype change is written as SET DATA TYPE only when the cast is
							// implicit; other cast modes add nothing here. When the cast needs a
							// reorg, COMMIT and a REORG are added.
							if (!AreDatatypesEqual(oColumnSource.Datatype, oColumnTarget.Datatype, iSB.Direction))
							{
								bool bNeedReOrg;
								if (oPairColumnOrder.CastMode(iSB.Direction, out bNeedReOrg) == DB2TypeCastingInd.Implicitly)
								{
									sbColAlter.AppendFormat(null, "{0} SET DATA TYPE {1}{2}", sColumnAlterPrefix, oColumnTarget.Datatype.Definition(sSchemaName, GetQuotingType()), StatementDelimiter);
									if (bNeedReOrg)
									{
										sbColAlter.Append("COMMIT" + StatementDelimiter);
										ScriptReorg(sbColAlter, ref nBackupAlterBlocksLimit, ref sSchemaName);
										bReorgRequired = true;
									}
								}
							}
							if ((DorleRia.Schema.Common.Pl.CNSVersion)GetSourceServerVersion(iSB.Direction) >= DorleRia.Schema.Common.Pl.CNSVersion.V9_7 && oColumnTarget.CanColumnContainInlineLength() && oColumnSource.InlineLength != oColumnTarget.InlineLength)
							{
								sbColAlter.AppendFormat(null, "{0} SET INLINE LENGTH {1}{2}", sColumnAlterPrefix, oColumnTarget.InlineLength, StatementDelimiter);
								// When the inline length grows and the source generates DML, an
								// UPDATE assigning the column to itself is added after the SET
								// INLINE LENGTH.
								if (oColumnTarget.CanColumnContainInlineLength() && oColumnSource.InlineLength < oColumnTarget.InlineLength && oTableSource.ShouldGenerateDml)
								{
									sbColAlter.AppendFormat(null, "UPDATE {0} SET {1} = {2} {3}", Quote(oColumnTarget.Parent.FullID), Quote(oColumnTarget.Name), Quote(oColumnTarget.Name), StatementDelimiter);
								}
							}
							// On DB2 9 and later a nullability change runs in this order: fill
							// NULLs with the target default (when one exists and data is
							// preserved), turn data capture off once, SET or DROP NOT NULL,
							// COMMIT, and REORG.
							if (GetSourceServerVersion(iSB.Direction).Major >= 9 && oColumnSource.NotNullable != oColumnTarget.NotNullable)
							{
								if (oColumnTarget.DataDefault != null && !DisableDataPreservation)
								{
									string sTargetName = $"UPDATE {oTableSource.ScriptFullName(sSchemaName)}\r\n";
									sbColAlter.AppendFormat(null, "{0}  SET {1} = ", sTargetName, oColumnSource.NameQuoted);
									string sDefaultValue = null;
									CNS2PairColumn.ScriptDataDefaultValue_UDB(sbColAlter, oColumnTarget, ref sDefaultValue);
									// An empty-string default is written as the keyword DEFAULT.
									sbColAlter.Append((oColumnTarget.DataDefault == string.Empty) ? "DEFAULT" : oColumnTarget.DataDefault);
									sbColAlter.AppendFormat(null, "\r\n  WHERE {0} IS NULL", oColumnSource.NameQuoted);
									sbColAlter.Append(StatementDelimiter);
								}
								EnsureDataCaptureNone(sbColAlter, oTableSource.DataCapture, sAlterPrefix);
								sbColAlter.AppendFormat(null, "{0}  {1} NOT NULL{2}", sColumnAlterPrefix, oColumnTarget.NotNullable ? "SET" : "DROP", StatementDelimiter);
								sbColAlter.Append("COMMIT" + StatementDelimiter);
								ScriptReorg(sbColAlter, ref nBackupAlterBlocksLimit, ref sSchemaName);
								bReorgRequired = true;
							}
							if (oColumnSource.GenerationExpression != oColumnTarget.GenerationExpression || oColumnSource.GenerateType != oColumnTarget.GenerateType || oColumnSource.GeneratedAlways != oColumnTarget.GeneratedAlways)
							{
								// On source version 10 and later, a change away from a non-None
								// generate type first drops the old generation.
								if (oColumnSource.GenerateType != oColumnTarget.GenerateType && oColumnSource.GenerateType != CNS2Column.GenerateTypeInd.None && oColumnSource.Connection.ServerVersion.Major >= 10)
								{
									sbColAlter.AppendFormat(null, "{0} DROP GENERATED{1}", sColumnAlterPrefix, StatementDelimiter);
								}
								if (oColumnSource.GenerationExpression == null)
								{
									if (oColumnTarget.GenerationExpression != null)
									{
										sbColAlter.AppendFormat(null, "{0} SET GENERATED {1} {2}{3}", sColumnAlterPrefix, oColumnTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT", oColumnTarget.GenerationExpression, StatementDelimiter);
										bNeed2DropKeySequence = true;
									}
								}
								else if (oColumnTarget.GenerationExpression != null)
								{
									if (oColumnTarget.GenerationExpression != oColumnSource.GenerationExpression)
									{
										sbColAlter.AppendFormat(null, "{0} SET EXPRESSION {1}{2}", sColumnAlterPrefix, oColumnTarget.GenerationExpression, StatementDelimiter);
										bNeed2DropKeySequence = true;
									}
									if (oColumnSource.GeneratedAlways != oColumnTarget.GeneratedAlways)
									{
										sbColAlter.AppendFormat(null, "{0} SET GENERATED {1}{2}", sColumnAlterPrefix, oColumnTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT", StatementDelimiter);
									}
								}
								else
								{
									// An expression removed from the target is dropped through
									// isCheckpointIndentity, so the drop comes before all other
									// column alters.
									isCheckpointIndentity.AppendFormat(null, "{0} DROP EXPRESSION{1}", sColumnAlterPrefix, StatementDelimiter);
								}
								int nSourceMajor = GetSourceServerVersion(iSB.Direction).Major;
								if (nSourceMajor >= 9)
								{
									if (oColumnTarget.GenerateType == CNS2Column.GenerateTypeInd.RowChangeTimestamp && oColumnSource.GeneratedAlways != oColumnTarget.GeneratedAlways)
									{
										sbColAlter.AppendFormat(null, "{0} SET GENERATED {1} FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP{2}", sColumnAlterPrefix, oColumnTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT", StatementDelimiter);
										bNeed2DropKeySequence = true;
									}
									else if (nSourceMajor >= 10 && oColumnTarget.GenerateType != CNS2Column.GenerateTypeInd.None)
									{
										sbColAlter.AppendFormat(null, "{0} SET GENERATED {1} ", sColumnAlterPrefix, oColumnTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT");
										if (oColumnTarget.GeneratedAlways)
										{
											bNeed2DropKeySequence = true;
										}
										switch (oColumnTarget.GenerateType)
										{
										case CNS2Column.GenerateTypeInd.RowBegin:
											sbColAlter.Append("AS ROW BEGIN");
											break;
										case CNS2Column.GenerateTypeInd.RowEnd:
											sbColAlter.Append("AS ROW END");
											break;
										case CNS2Column.GenerateTypeInd.TransactionStartId:
											sbColAlter.Append("AS TRANSACTION START ID");
											break;
										}
										sbColAlter.Append(StatementDelimiter);
									}
								}
							}
							// Identity handling. A column becoming identity gets SET GENERATED
							// with identity options and a RESTART WITH from IdSequence.Restart, or
							// from StartIdentity when the target has data. An identity on both
							// sides gets only the changed sequence parameters. A lost identity
							// gets DROP IDENTITY in the first builder.
							if (!oColumnSource.Identity)
							{
								if (oColumnTarget.Identity)
								{
									sbColAlter.AppendFormat(null, "{0} SET GENERATED {1}", sColumnAlterPrefix, oColumnTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT");
									CNS2PairColumn.ScriptColumnIdentity(sbColAlter, oColumnTarget.IdSequence);
									sbColAlter.Append(StatementDelimiter);
									string sRestartWith = oColumnTarget.IdSequence.Restart;
									if (string.IsNullOrEmpty(sRestartWith) && oTableTarget.HasData)
									{
										sRestartWith = oColumnTarget.StartIdentity.ToString();
									}
									if (!string.IsNullOrEmpty(sRestartWith))
									{
										sbColAlter.AppendFormat(null, "ALTER TABLE {0}.{1}{2}  ALTER COLUMN {3} RESTART WITH {4}{5}", CNSTextHelper.QuoteDouble(sSchemaName), CNSTextHelper.QuoteDouble(oTableTarget.Name), Environment.NewLine, CNSTextHelper.QuoteDouble(oColumnTarget.Name), sRestartWith, StatementDelimiter);
									}
								}
							}
							else if (oColumnTarget.Identity)
							{
								if (!oColumnSource.IdSequence.IsEquals(oColumnTarget.IdSequence, RootManager.Mapper, iSB.Direction))
								{
									// The checkpoint lets Rollback remove the ALTER COLUMN prefix
									// when ScriptAlterParms reports that no parameter changed.
									sbColAlter.Checkpoint();
									sbColAlter.Append(sColumnAlterPrefix);
									if (!CNS2PairSequence.ScriptAlterParms(sbColAlter, oColumnSource.IdSequence, oColumnTarget.IdSequence, true))
									{
										sbColAlter.Rollback();
									}
									else
									{
										sbColAlter.Append(StatementDelimiter);
									}
								}
								if (oColumnSource.GeneratedAlways != oColumnTarget.GeneratedAlways)
								{
									sbColAlter.AppendFormat(null, "{0} SET GENERATED {1}{2}", sColumnAlterPrefix, oColumnTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT", StatementDelimiter);
								}
							}
							else
							{
								isCheckpointIndentity.AppendFormat(null, "{0} DROP IDENTITY{1}", sColumnAlterPrefix, StatementDelimiter);
							}
							if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_COMPRESS_ONLY_DATA) && oColumnSource.Compressed != oColumnTarget.Compressed)
							{
								sbColAlter.AppendFormat(null, "{0} COMPRESS {1}{2}", sColumnAlterPrefix, oColumnTarget.Compressed ? "SYSTEM DEFAULT" : "OFF", StatementDelimiter);
							}
							if (oColumnSource.ScopeTable == null && oColumnTarget.ScopeTable != null)
							{
								sbColAlter.AppendFormat(null, "{0} ADD SCOPE {1}{2}", sColumnAlterPrefix, CNSTextHelper.QuoteDouble(oColumnTarget.ScopeTable), StatementDelimiter);
							}
							// For LONG GRAPHIC columns a precision difference is written as SET
							// INLINE LENGTH with the target precision.
							if (oColumnSource.Datatype.TypeInd == DataTypeInd.LongGraphic && oColumnTarget.Datatype.TypeInd == DataTypeInd.LongGraphic && oColumnSource.Datatype.Precision != oColumnTarget.Datatype.Precision)
							{
								sbColAlter.AppendFormat(null, "{0} SET INLINE LENGTH {1}{2}", sColumnAlterPrefix, oColumnTarget.Datatype.Precision, StatementDelimiter);
							}
							if (CNS2PairColumn.CheckDataDefaultNonEqual_UDB(oColumnSource, oColumnTarget))
							{
								if (oColumnTarget.DataDefault == null)
								{
									isCheckpointIndentity.AppendFormat(null, "{0} DROP DEFAULT{1}", sColumnAlterPrefix, StatementDelimiter);
								}
								else
								{
									sbColAlter.AppendFormat(null, "{0} SET", sColumnAlterPrefix);
									CNS2PairColumn.ScriptDataDefault_UDB(sbColAlter, oColumnTarget);
									sbColAlter.Append(StatementDelimiter);
								}
							}
							if (oColumnSource.SecLabel != oColumnTarget.SecLabel)
							{
								if (oColumnTarget.SecLabel == null)
								{
									sbColAlter.AppendFormat(null, "{0} DROP COLUMN SECURITY{1}", sColumnAlterPrefix, StatementDelimiter);
								}
								else
								{
									sbColAlter.AppendFormat(null, "{0} SECURED WITH {1}{2}", sColumnAlterPrefix, Quote(oColumnTarget.SecLabel), StatementDelimiter);
								}
							}
							if (oColumnSource.Hidden != oColumnTarget.Hidden && oColumnSource.Connection.ServerVersion.Major >= 10)
							{
								sbColAlter.AppendFormat(null, "{0} SET {1} HIDDEN{2}", sColumnAlterPrefix, oColumnTarget.Hidden ? "IMPLICITLY" : "NOT", StatementDelimiter);
							}
						}
					}
					else if (sourceVersion.Major >= 9)
					{
						if (sourceVersion.Minor < 7)
						{
							if (lRenamedCols.Where((RenamedColsPairs o) => o.sourceColName == oColumnSource.Name).Count() > 0)
							{
								continue;
							}
							isConsDropIndexesCommands.AppendFormat(null, "{0}  DROP COLUMN {1} {2}{3}", sAlterPrefix, oColumnSource.NameQuoted, RootManager.PLSettings.GetBoolean(PlOptionIdx.ALTER_DROPS_RESTRICT) ? "RESTRICT" : "CASCADE", StatementDelimiter);
							isConsDropIndexesCommands.Append("COMMIT" + StatementDelimiter);
							ScriptReorg(isConsDropIndexesCommands, ref nBackupAlterBlocksLimit, ref sSchemaName);
							bReorgRequired = true;
							isConsDropIndexesCommands.Checkpoint();
						}
						else
						{
							if (colToHaveBeenDropped == null)
							{
								colToHaveBeenDropped = new List<string>();
							}
							colToHaveBeenDropped.Add(oColumnSource.NameQuoted);
						}
					}
				}
				if (colToHaveBeenDropped != null)
				{
					// Two gathered columns A and B give one "ALTER TABLE ..." with "  DROP COLUMN
					// A CASCADE" and "  DROP COLUMN B CASCADE" on separate lines, then the
					// delimiter and COMMIT. RESTRICT replaces CASCADE under ALTER_DROPS_RESTRICT.
					StringBuilder sb1 = new StringBuilder(sAlterPrefix, 256);
					foreach (string colQuoted in colToHaveBeenDropped)
					{
						sb1.AppendFormat("  DROP COLUMN {0} {1}{2}", colQuoted, RootManager.PLSettings.GetBoolean(PlOptionIdx.ALTER_DROPS_RESTRICT) ? "RESTRICT" : "CASCADE", Environment.NewLine);
					}
					sb1.AppendFormat("{0}{1}{1}", StatementDelimiter, Environment.NewLine);
					isConsDropIndexesCommands.AppendFormat(null, sb1.ToString());
					isConsDropIndexesCommands.Append("COMMIT" + StatementDelimiter);
					bReorgRequired = true;
				}
				if (nBackupAlterBlocksLimit != 0)
				{
					bReorgRequired = true;
				}
			}
			iSB.Append(isCheckpointIndentity);
			bool IsMaterializedQueryTable = false;
			// A query table becoming base gets DROP MATERIALIZED QUERY. A base table becoming a
			// query table gets drops, then alters, then a reorg, then ADD MATERIALIZED QUERY with
			// its parameters, and SET INTEGRITY when its status is normal.
			if (oTableTarget.Type == CNS2Table.TypeInd.Base)
			{
				if (oTableSource.Type == CNS2Table.TypeInd.Query)
				{
					iSB.Append($"{sAlterPrefix}  DROP MATERIALIZED QUERY{StatementDelimiter}");
				}
			}
			else if (oTableTarget.Type == CNS2Table.TypeInd.Query && oTableSource.Type == CNS2Table.TypeInd.Base)
			{
				if (bNeed2DropKeySequence)
				{
					ScriptSETINTEGRITY(iSB, oTableSource, sSchemaName, IntegrityInd.OFF);
				}
				iSB.Append(isConsDropIndexesCommands);
				iSB.Append(sbColAlter);
				IsMaterializedQueryTable = true;
				// The counter is 1 right after ScriptReorg emitted a REORG, so this check avoids a
				// second REORG directly after it.
				if (nBackupAlterBlocksLimit != 1 && bReorgRequired)
				{
					nBackupAlterBlocksLimit = 0;
					ScriptReorg(iSB, ref nBackupAlterBlocksLimit, ref sSchemaName);
					bReorgRequired = true;
				}
				iSB.AppendFormat(null, "{0}  ADD MATERIALIZED QUERY (\r\n{1}\r\n) DATA INITIALLY DEFERRED", sAlterPrefix, oTableTarget.Body);
				ScriptMqtParms(iSB, bAlter: false);
				iSB.Append(StatementDelimiter);
				if (oTableTarget.TableStatus == CNS2Table_UDB.TableStatusInd.Normal)
				{
					ScriptSETINTEGRITY(iSB, oTableSource, sSchemaName, IntegrityInd.IMMEDIATE_CHECKED);
				}
			}
			// Otherwise, when generated columns changed, the alters are wrapped in SET INTEGRITY
			// OFF and SET INTEGRITY IMMEDIATE CHECKED FORCE GENERATED.
			if (!IsMaterializedQueryTable)
			{
				if (bNeed2DropKeySequence)
				{
					ScriptSETINTEGRITY(iSB, oTableSource, sSchemaName, IntegrityInd.OFF);
				}
				iSB.Append(sbColAlter);
				iSB.Append(isConsDropIndexesCommands);
				if (bNeed2DropKeySequence)
				{
					ScriptSETINTEGRITY(iSB, oTableSource, sSchemaName, IntegrityInd.IMMEDIATE_CHECKED_FORCE_GENERATED);
				}
			}
			if (!string.IsNullOrEmpty(oTableSource.SecPolicy) && string.IsNullOrEmpty(oTableTarget.SecPolicy))
			{
				iSB.AppendFormat(null, "{0}  DROP SECURITY POLICY{1}", sAlterPrefix, StatementDelimiter);
			}
			// For query tables each property becomes its own ALTER TABLE statement. For other
			// tables the properties are collected after line breaks and emitted as one ALTER TABLE
			// below.
			bool bIsQuery = oTableTarget.Type == CNS2Table.TypeInd.Query;
			string sTablePrefix = (bIsQuery ? sAlterPrefix : "\r\n");
			string sStatementDelimiter = (bIsQuery ? StatementDelimiter : string.Empty);
			StringBuilder sbTabProps = new StringBuilder();
			if (oTableSource.PCTFree != oTableTarget.PCTFree && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE))
			{
				// A negative target PCTFREE is written as PCTFREE 0.
				if (oTableTarget.PCTFree >= 0)
				{
					sbTabProps.Append(sTablePrefix + "  PCTFREE " + oTableTarget.PCTFree + sStatementDelimiter);
				}
				else
				{
					sbTabProps.Append(sTablePrefix + "  PCTFREE 0" + sStatementDelimiter);
				}
			}
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_COMPRESS_ONLY_DATA))
			{
				// Row compression on 9.x can only switch COMPRESS YES or NO. On 10 or later, a
				// change of compression mode is written as ADAPTIVE, STATIC or NO.
				if (oTableSource.RowCompression != oTableTarget.RowCompression && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE) && oTableTarget.Connection.ServerVersion.Major >= 9 && oTableTarget.Connection.ServerVersion.Major < 10)
				{
					if (oTableTarget.RowCompression)
					{
						sbTabProps.Append(sTablePrefix + "  COMPRESS YES" + sStatementDelimiter);
					}
					else
					{
						sbTabProps.Append(sTablePrefix + "  COMPRESS NO" + sStatementDelimiter);
					}
				}
				else if (oTableSource.RowCompressionMode != oTableTarget.RowCompressionMode && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE) && oTableTarget.Connection.ServerVersion.Major >= 10)
				{
					switch (oTableTarget.RowCompressionMode)
					{
					case CNS2Table_UDB.RowCompressionModeInd.Adaptive:
						sbTabProps.Append(sTablePrefix + "  COMPRESS YES ADAPTIVE" + sStatementDelimiter);
						break;
					case CNS2Table_UDB.RowCompressionModeInd.Static:
						sbTabProps.Append(sTablePrefix + "  COMPRESS YES STATIC" + sStatementDelimiter);
						break;
					case CNS2Table_UDB.RowCompressionModeInd.None:
						sbTabProps.Append(sTablePrefix + "  COMPRESS NO" + sStatementDelimiter);
						break;
					}
				}
			}
			if (oTableSource.ValueCompression != oTableTarget.ValueCompression && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE))
			{
				if (oTableTarget.ValueCompression)
				{
					sbTabProps.Append(sTablePrefix + "  ACTIVATE VALUE COMPRESSION" + sStatementDelimiter);
				}
				else
				{
					sbTabProps.Append(sTablePrefix + "  DEACTIVATE VALUE COMPRESSION" + sStatementDelimiter);
				}
			}
			// If EnsureDataCaptureNone turned capture off, the target mode is restored unless it
			// is None. Otherwise a mode difference is written only when dynamic data capture is
			// off. For example, a CHANGES table that had a NOT NULL change gets NONE before it and
			// CHANGES again here. The flag is then cleared.
			if (!_dataCaptureTemporaryDisabled || (_dataCaptureTemporaryDisabled && oTableTarget.DataCapture != CNS2Table.DataCaptureInd.None))
			{
				if (_dataCaptureTemporaryDisabled || (oTableSource.DataCapture != oTableTarget.DataCapture && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_DYNAMIC_DATA_CAPTURE)))
				{
					sbTabProps.Append(AlterTableDataCapture(oTableTarget.DataCapture, sTablePrefix, sStatementDelimiter));
				}
			}
			_dataCaptureTemporaryDisabled = false;
			string sPeriodCommands = null;
			if (oTableTarget.Connection.ServerVersion.CompareTo("10.0") >= 0 && oTableSource.Connection.ServerVersion.CompareTo("10.0") >= 0)
			{
				// Periods are paired by name on version 10 and later, keeping those present on one
				// side only or needing recreation. A changed period is dropped within the property
				// ALTER and re-added in a separate statement afterwards, so the drop runs first.
				foreach (var periodPair in from p in DorleRia.Schema.Common.Pl.PairCollector.CollectPairs<CNS2Table.Period, string, System.Tuple<CNS2Table.Period, CNS2Table.Period>>(oTableTarget.Periods, oTableSource.Periods, (Func<CNS2Table.Period, string>) (p => p.Name), (Func<CNS2Table.Period, CNS2Table.Period, System.Tuple<CNS2Table.Period, CNS2Table.Period>>) ((p1, p2) => System.Tuple.Create<CNS2Table.Period, CNS2Table.Period>(p1, p2)))
																where p.Item1 == null ^ p.Item2 == null || p.Item1.NeedRecreateTo(p.Item2)
																select p)
				{
					if (periodPair.Item2 != null)
					{
						sbTabProps.Append("\r\n  DROP PERIOD " + periodPair.Item2.Name);
					}
					if (periodPair.Item1 != null)
					{
						if (periodPair.Item2 != null)
						{
							sPeriodCommands += sAlterPrefix + "  ADD " + periodPair.Item1.Script() + StatementDelimiter;
						}
						else
						{
							sbTabProps.Append("\r\n  ADD " + periodPair.Item1.Script());
						}
					}
				}
			}
			if (oTableSource.LockSize != oTableTarget.LockSize && !IgnoreLockSize())
			{
				sbTabProps.Append(string.Format("{0}  LOCKSIZE {1}{2}", sTablePrefix, oTableTarget.LockSize.ToString().ToUpperInvariant(), sStatementDelimiter));
			}
			if (oTableSource.Append_ON != oTableTarget.Append_ON && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE))
			{
				if (oTableTarget.Append_ON)
				{
					sbTabProps.Append(sTablePrefix + "  APPEND ON" + sStatementDelimiter);
				}
				else
				{
					sbTabProps.Append(sTablePrefix + "  APPEND OFF" + sStatementDelimiter);
				}
			}
			if (oTableSource.Volatile != oTableTarget.Volatile && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE))
			{
				if (oTableTarget.Volatile)
				{
					sbTabProps.Append(sTablePrefix + "  VOLATILE" + sStatementDelimiter);
				}
				else
				{
					sbTabProps.Append(sTablePrefix + "  NOT VOLATILE" + sStatementDelimiter);
				}
			}
			if (oTableTarget.RestrictedDrop != oTableSource.RestrictedDrop && !RootManager.PLSettings.GetBoolean(PlOptionIdx.SET_RESTRICT_ON_DROP))
			{
				if (oTableTarget.RestrictedDrop)
				{
					sbTabProps.Append(sTablePrefix + "  ADD RESTRICT ON DROP" + sStatementDelimiter);
				}
				else
				{
					sbTabProps.Append(sTablePrefix + "  DROP RESTRICT ON DROP" + sStatementDelimiter);
				}
			}
			if (sbTabProps.Length > 0)
			{
				if (bIsQuery)
				{
					iSB.Append(sbTabProps.ToString());
				}
				else
				{
					iSB.AppendFormat(null, "ALTER TABLE {0} {1}{2}", oTableSource.ScriptFullName(sSchemaName), sbTabProps.ToString(), StatementDelimiter);
				}
			}
			if (!string.IsNullOrEmpty(sPeriodCommands))
			{
				iSB.Append(sPeriodCommands);
			}
			if (oTableTarget.ActivateNoLogging)
			{
				iSB.Append(string.Format("ALTER TABLE {0}\r\n  ACTIVATE NOT LOGGED INITIALLY {1}", oTableSource.ScriptFullName(sSchemaName), (oTableTarget.WithEmptyTable ? " WITH EMPTY TABLE" : "")));
				iSB.Append(StatementDelimiter);
			}
			string autoReguralisationCommandSB = iSB.BuiltScript;
			// A reorg is scheduled at the end only if the script built so far is non-empty.
			bReorgRequired &= !string.IsNullOrEmpty(autoReguralisationCommandSB);
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IGNORE_COMMENTS))
			{
				if (oTableSource.Comments != oTableTarget.Comments)
				{
					iSB.Append(PrintComment(iSB));
				}
				string sColumnComments = PrintAlterColumnsComments(iSB);
				if (sColumnComments != string.Empty)
				{
					iSB.Append(sColumnComments);
				}
			}
			// Only partitions whose key is absent from the source are added. In Revert and
			// Creating modes the ADD PARTITION text is built from the source table object,
			// otherwise from the target.
			if (!oTableSource.Partitioning.IsEquals(oTableTarget.Partitioning, null))
			{
				SortedList<int, CNS2Table_UDB.TabPartitioning.TabPartition> pmSource = oTableSource.Partitioning.Partitions;
				SortedList<int, CNS2Table_UDB.TabPartitioning.TabPartition> pmTarget = oTableTarget.Partitioning.Partitions;
				foreach (int index in oTableTarget.Partitioning.Partitions.Keys)
				{
					CNS2Table_UDB.TabPartitioning.TabPartition partPart = pmTarget.Values[index];
					if (pmSource.ContainsKey(index))
					{
						continue;
					}
					switch (RootManager.ManageMode)
					{
					case ManageModeInd.Revert:
					case ManageModeInd.Creating:
						iSB.Append(oTableSource.ScriptAddPartition(partPart.Name, partPart.LowInclusive, partPart.LowValue, partPart.HighInclusive, partPart.HighValue, partPart.Tablespace, (partPart.TablespaceLob != (NodeId)null) ? partPart.TablespaceLob.Name : string.Empty));
						break;
					default:
						iSB.Append(oTableTarget.ScriptAddPartition(partPart.Name, partPart.LowInclusive, partPart.LowValue, partPart.HighInclusive, partPart.HighValue, partPart.Tablespace, (partPart.TablespaceLob != (NodeId)null) ? partPart.TablespaceLob.Name : string.Empty));
						break;
					}
					iSB.Append(StatementDelimiter);
				}
			}
			if (bPartitionsWillChange && oTableTarget.PartitionColumns.Count > 0)
			{
				StringBuilder sPKStr = new StringBuilder();
				// Renamed columns are written as stored; all other partition key columns are
				// quoted. The trailing comma is trimmed before the statement is built.
				foreach (string strPKCol in oTableTarget.PartitionColumns.Values)
				{
					DorleRia.Schema.Common.PlInterfaces.ICNSPair pair = base.Columns[strPKCol];
					bool IsColumnRenamed = pair.NodeSecond != null && pair.NodeFirst != null && pair.NodeSecond.RealFullID.Name != pair.NodeFirst.RealFullID.Name;
					sPKStr.Append(IsColumnRenamed ? strPKCol : Quote(strPKCol));
					sPKStr.Append(", ");
				}
				CNSTextHelper.TrimEndCommas(sPKStr);
				if (GetSourceServerVersion(iSB.Direction).Major >= 9)
				{
					iSB.AppendFormat(BlockInd.PatitioningKey.ToString(), "ALTER TABLE {0}\r\n  ADD DISTRIBUTE BY HASH ( {1} ){2}", oTableSource.ScriptFullName(sSchemaName), sPKStr, StatementDelimiter);
				}
				else
				{
					iSB.AppendFormat(BlockInd.PatitioningKey.ToString(), "ALTER TABLE {0}\r\n  ADD PARTITIONING KEY ( {1} ) USING HASHING{2}", oTableSource.ScriptFullName(sSchemaName), sPKStr, StatementDelimiter);
				}
			}
			bool bAlterColumnAccessControl = oTableTarget.IsMaskEnabled != oTableSource.IsMaskEnabled;
			bool bAlterRowAccessControl = oTableTarget.IsRowPermissionEnabled != oTableSource.IsRowPermissionEnabled;
			if (bAlterColumnAccessControl | bAlterRowAccessControl)
			{
				iSB.Append("ALTER TABLE " + Quote(oTableTarget.FullID));
				if (bAlterColumnAccessControl)
				{
					// "DE" is prepended when the feature is being turned off, giving DEACTIVATE
					// instead of ACTIVATE.
					iSB.Append("\r\n  " + (oTableTarget.IsMaskEnabled ? "" : "DE") + "ACTIVATE COLUMN ACCESS CONTROL");
				}
				if (bAlterRowAccessControl)
				{
					iSB.Append("\r\n  " + (oTableTarget.IsRowPermissionEnabled ? "" : "DE") + "ACTIVATE ROW ACCESS CONTROL");
				}
				iSB.Append(StatementDelimiter);
			}
			if (!string.IsNullOrEmpty(oTableSource.AuditPolicy) && string.IsNullOrEmpty(oTableTarget.AuditPolicy))
			{
				iSB.AppendFormat(null, "AUDIT TABLE {0} REMOVE POLICY{1}", Quote(oTableTarget.FullID), StatementDelimiter);
			}
			if (string.IsNullOrEmpty(oTableSource.AuditPolicy) && !string.IsNullOrEmpty(oTableTarget.AuditPolicy))
			{
				iSB.AppendFormat(null, "AUDIT TABLE {0} USING POLICY {1}{2}", Quote(oTableTarget.FullID), Quote(oTableTarget.AuditPolicy), StatementDelimiter);
			}
			// A changed audit policy is written as REMOVE POLICY followed by USING POLICY.
			if (oTableSource.AuditPolicy != oTableTarget.AuditPolicy && !string.IsNullOrEmpty(oTableSource.AuditPolicy) && !string.IsNullOrEmpty(oTableTarget.AuditPolicy))
			{
				iSB.AppendFormat(null, "AUDIT TABLE {0} REMOVE POLICY{1}", Quote(oTableTarget.FullID), StatementDelimiter);
				iSB.AppendFormat(null, "AUDIT TABLE {0} USING POLICY {1}{2}", Quote(oTableTarget.FullID), Quote(oTableTarget.AuditPolicy), StatementDelimiter);
			}
			ScriptPermissions(iSB, true, true);
			// Adds one final REORG unless the last ScriptReorg call just emitted one, which leaves
			// the counter at 1.
			if (nBackupAlterBlocksLimit != 1 && bReorgRequired)
			{
				nBackupAlterBlocksLimit = 0;
				ScriptReorg(iSB, ref nBackupAlterBlocksLimit, ref sSchemaName);
			}
			return iSB.BuiltScript;
		}
		/// <summary>
		/// Writes DATA CAPTURE NONE at most once until ScriptAlterTable clears the flag. Nothing is
		/// written when capture is already None or UDB_DYNAMIC_DATA_CAPTURE is on.
		/// </summary>
		private void EnsureDataCaptureNone(IScriptBuilder sb, CNS2Table.DataCaptureInd currentDataCapture, string alterPrefix)
		{
			if (currentDataCapture != CNS2Table.DataCaptureInd.None && !_dataCaptureTemporaryDisabled && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_DYNAMIC_DATA_CAPTURE))
			{
				_dataCaptureTemporaryDisabled = true;
				sb.Append(AlterTableDataCapture(CNS2Table.DataCaptureInd.None, alterPrefix, StatementDelimiter));
			}
		}
		/// <summary>
		/// Provides the command to alter the data capture on the table
		/// </summary>
		private static string AlterTableDataCapture(CNS2Table.DataCaptureInd dataCapture, string sAlterPrefix, string sAlterPostfix)
		{
			switch (dataCapture)
			{
			case CNS2Table.DataCaptureInd.None:
				return sAlterPrefix + "  DATA CAPTURE NONE" + sAlterPostfix;
			case CNS2Table.DataCaptureInd.Changes:
				return sAlterPrefix + "  DATA CAPTURE CHANGES" + sAlterPostfix;
			case CNS2Table.DataCaptureInd.Changes_IncludeLongvar:
				return sAlterPrefix + "  DATA CAPTURE CHANGES INCLUDE LONGVAR COLUMNS" + sAlterPostfix;
			// Any other enum value throws InvalidOperationException with the value in its message.
			default:
				throw new System.InvalidOperationException("Unexpected:" + dataCapture.ToString());
			}
		}
		/// <summary>
		/// Emits REORG only when the shared counter is a multiple of 3, then advances it modulo 3.
		/// If ActivateNoLogging differs between the tables, it returns before advancing, so the
		/// counter stays unchanged. Base partitioned source tables get ALLOW NO ACCESS.
		/// </summary>
		private void ScriptReorg(IScriptBuilder iSB, ref int nReorgCmdRecommendations, ref string sSchemaName)
		{
			if (nReorgCmdRecommendations % 3 == 0)
			{
				CNS2Table_UDB oTableSource = (CNS2Table_UDB)GetSource(iSB.Direction);
				CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(iSB.Direction);
				if (oTableSource.ActivateNoLogging != oTableTarget.ActivateNoLogging)
				{
					return;
				}
				bool isCreate = oTableSource.Type == CNS2Table.TypeInd.Base && oTableSource.Partitioning.IsExists;
				iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForReorg);
				iSB.AppendFormat(null, "REORG TABLE {0}{1}{2}", oTableSource.ScriptFullName(sSchemaName), isCreate ? " ALLOW NO ACCESS" : "", StatementDelimiter);
			}
			nReorgCmdRecommendations = (nReorgCmdRecommendations + 1) % 3;
		}
		/// <summary>
		/// The schema name comes from NodeSecond's parent schema. A null temporary name means the
		/// source table's own quoted name. RESTRICT ON DROP is removed first, and DROP TABLE
		/// HIERARCHY is used when the drop options ask for it.
		/// </summary>
		protected override string ScriptDropTable(IScriptBuilder iSB, string sTempTableNameQuoted)
		{
			iSB.InitBuilder();
			DorleRia.Schema.Common.PlInterfaces.ICNSNode oTableSource = GetSource(iSB.Direction);
			if (oTableSource == null || oTableSource.ParentSchema == null)
			{
				return string.Empty;
			}
			string sSchemaName = NodeSecond.ParentSchema.Name;
			if (((CNS2Table)oTableSource).RestrictedDrop)
			{
				iSB.Append(string.Format("ALTER TABLE {0}.{1} DROP RESTRICT ON DROP", Quote(sSchemaName), sTempTableNameQuoted ?? oTableSource.NameQuoted));
				iSB.Append(StatementDelimiter);
			}
			if (NodeDropOptionsExtensions.GetDropOptions(oTableSource as CNS2Table_UDB)?.Hierarchy ?? false)
			{
				iSB.AppendFormat(null, "DROP TABLE HIERARCHY {0}.{1}", Quote(sSchemaName), sTempTableNameQuoted ?? oTableSource.NameQuoted);
			}
			else
			{
				iSB.AppendFormat(null, "DROP TABLE {0}.{1}", Quote(sSchemaName), sTempTableNameQuoted ?? oTableSource.NameQuoted);
			}
			iSB.Append(StatementDelimiter);
			if (((CNS2Table)oTableSource).Type == CNS2Table.TypeInd.Query)
			{
				iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesZOS);
			}
			return iSB.BuiltScript;
		}
		/// <summary>
		/// A null table writes nothing. Otherwise it writes SET INTEGRITY FOR table with the enum
		/// name, underscores replaced by spaces.
		/// </summary>
		private void ScriptSETINTEGRITY(IScriptBuilder iSB, CNS2Table_UDB oTable, string sSchemaName, CNS2PairTable_UDB.IntegrityInd indIntegrity)
		{
			if (oTable != null)
			{
				iSB.AppendFormat(null, "SET INTEGRITY FOR {0} {1}{2}", oTable.ScriptFullName(sSchemaName), indIntegrity.ToString().Replace('_', ' '), StatementDelimiter);
			}
		}

        /// <summary>
        /// Uses the C# code generator to render the string as a C# literal and strips the
        /// surrounding quotes, so control characters come out as escape sequences. Results of two
        /// characters or fewer, such as "" for an empty string, return empty.
        /// </summary>
        private string ToLiteral(string s)
        {
            using (var stringWriter = new System.IO.StringWriter())
            {
                using (var provider = new CSharpCodeProvider())
                {
                    var primitive = new System.CodeDom.CodePrimitiveExpression(s);
                    provider.GenerateCodeFromExpression(primitive, stringWriter, null);

                    var quotedString = stringWriter.ToString();
                    if (quotedString.Length > 2)
                    {
                        return quotedString.Substring(1, quotedString.Length - 2);
                    }
                    return string.Empty;
                }
            }
        }
        protected override bool CheckData() => false;
		/// <summary>
		/// Reports a difference only when tablespaces are scripted and source tablespaces are not
		/// reused, comparing TablespaceId. Either table missing or not UDB gives false.
		/// </summary>
		internal override bool AreTablespacesDifferent(bool bDirection)
		{
			if (!(GetSource(bDirection) is CNS2Table_UDB oTableSource))
			{
				return false;
			}
			if (!(GetTarget(bDirection) is CNS2Table_UDB oTableTarget))
			{
				return false;
			}
			ICNSRootManager rootManager = RootManager;
			return rootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_SCRIPT_TABLESPACE) && !rootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_TABLESPACE) && oTableSource.TablespaceId != oTableTarget.TablespaceId;
		}
		/// <summary>
		/// True only for a major-version pair of 8 and 9 in either order. Both versions are read
		/// with direction true.
		/// </summary>
		private bool Versions8and9()
		{
			int nSourceMajor = GetSourceServerVersion(true).Major;
			int nTargetMajor = GetTargetServerVersion(true).Major;
			if (nSourceMajor != 8 || nTargetMajor != 9)
			{
				if (nSourceMajor == 9)
				{
					return nTargetMajor == 8;
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// Uses NodeFirst and NodeSecond directly, whatever the direction. A missing table counts
		/// as different. Dimensions are compared by index, then column by column.
		/// </summary>
		private bool AreDimensionsDifferent()
		{
			CNS2Table_UDB oTableSource = (CNS2Table_UDB)NodeFirst;
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)NodeSecond;
			if (oTableSource == null || oTableTarget == null)
			{
				return true;
			}
			if (oTableSource.Dimensions.Count != oTableTarget.Dimensions.Count)
			{
				return true;
			}
			for (int iDimIdx = 0; iDimIdx < oTableSource.Dimensions.Count; iDimIdx++)
			{
				List<string> slDimsSource = oTableSource.Dimensions.Values[iDimIdx];
				List<string> slDimsTarget = oTableTarget.Dimensions.Values[iDimIdx];
				if (slDimsSource.Count != slDimsTarget.Count)
				{
					return true;
				}
				for (int iDimJdx = 0; iDimJdx < slDimsSource.Count; iDimJdx++)
				{
					if (slDimsSource[iDimJdx] != slDimsTarget[iDimJdx])
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// A Cycled difference counts only when tablespaces are scripted and the versions are not
		/// the 8 and 9 pair.
		/// </summary>
		private bool AreCycledAttributeDifferent()
		{
			CNS2Table_UDB oTableSource = (CNS2Table_UDB)NodeFirst;
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)NodeSecond;
			if (oTableSource.Cycled != oTableTarget.Cycled && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_SCRIPT_TABLESPACE) && !Versions8and9())
			{
				return true;
			}
			return false;
		}
		private bool AreDistributedByReplicationAttributeDifferent()
		{
			CNS2Table_UDB oTableSource = (CNS2Table_UDB)NodeFirst;
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)NodeSecond;
			if (oTableSource.DistributedByReplication != oTableTarget.DistributedByReplication && RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_SCRIPT_TABLESPACE))
			{
				return true;
			}
			return false;
		}
		public override bool RecreateNeedToAlter(bool bDirection)
		{
			if (base.RecreateNeedToAlter(bDirection))
			{
				return true;
			}
			// As in the base: a differing table that needs no recreation is examined column by column (MayBeEqual).
			switch (GetCompareStatus() == CompareStatus.Different && !NodeSecond.NeedRecreateTo(NodeFirst) ? CompareStatus.MayBeEqual : CompareStatus)
			{
			case CompareStatus.DifferentType:
			case CompareStatus.Different:
			case CompareStatus.DifferentName:
				return true;
			case CompareStatus.Equal:
				return false;
			case CompareStatus.MayBeEqual:
			{
				// Gives the table-level reasons first: tablespace, logging (unless the source
				// setting is used), and key-sequence organization. Then the per-column checks
				// follow.
				CNS2Table_UDB oTableSource = (CNS2Table_UDB)GetSource(bDirection);
				CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(bDirection);
				if (AreTablespacesDifferent(bDirection))
				{
					return true;
				}
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_LOGGING) && oTableSource.NotLoggedInitially != oTableTarget.NotLoggedInitially)
				{
					return true;
				}
				if (!oTableSource.KeySequenceOrganization.IsEquals(oTableTarget.KeySequenceOrganization, null))
				{
					return true;
				}
				bool bSecLabelColumnExists = false;
				bool bColumnsExists = false;
				bool bNeedReOrgTable = false;
				// nValuesColsCount counts source CLOB columns and sNumOfMatViewOnly counts dropped
				// CLOB columns. Before 9.7, any drop alongside a CLOB forces a rebuild. From 9.7,
				// dropping some but not all CLOB columns does. For example, dropping 1 of 3 gives
				// 0<1<3, which is true; dropping all 3 does not.
				short numOfColsToDrop = 0;
				short sNumOfMatViewOnly = 0;
				short nValuesColsCount = 0;
				foreach (CNS2PairColumn oPair in Columns)
				{
					CNS2Column_UDB sourceColumn = (CNS2Column_UDB)oPair.GetSource(bDirection);
					CNS2Column_UDB targetColumn = (CNS2Column_UDB)oPair.GetTarget(bDirection);
					if (sourceColumn != null && sourceColumn.Datatype.TypeInd == DataTypeInd.Clob)
					{
						nValuesColsCount++;
					}
					// Dropping a column forces a rebuild before version 9, and on 9 or later when
					// it is XML, when the table is key-sequence organized, or when it is a CLOB
					// before 9.7.
					if (targetColumn == null)
					{
						numOfColsToDrop++;
						if (GetSourceServerVersion(bDirection).Major >= 9)
						{
							if (sourceColumn.Datatype.TypeInd == DataTypeInd.Xml)
							{
								return true;
							}
							if (oTableSource.KeySequenceOrganization.IsExists)
							{
								return true;
							}
							if (sourceColumn.Datatype.TypeInd == DataTypeInd.Clob)
							{
								sNumOfMatViewOnly++;
								if ((DorleRia.Schema.Common.Pl.CNSVersion)GetSourceServerVersion(bDirection) < DorleRia.Schema.Common.Pl.CNSVersion.V9_7)
								{
									return true;
								}
							}
						}
						else
						{
							return true;
						}
					}
					else if (sourceColumn == null)
					{
						// Adding a column forces a rebuild for key-sequence or typed tables, for
						// NOT NULL columns without a default, and for identity columns.
						if (oTableTarget.KeySequenceOrganization.IsExists)
						{
							return true;
						}
						if (NodeSecond.Type == CNS2Table.TypeInd.Typed)
						{
							return true;
						}
						if (targetColumn.NotNullable && targetColumn.DataDefault == null)
						{
							return true;
						}
						if (targetColumn.Identity)
						{
							return true;
						}
					}
					else
					{
						if (oPair.RecreateNeedToAlter(bDirection))
						{
							return true;
						}
						if (sourceColumn.Datatype.TypeInd == DataTypeInd.Reference && sourceColumn.ScopeTable != null && !object.Equals(sourceColumn.ScopeTable, targetColumn.ScopeTable))
						{
							return true;
						}
						if (sourceColumn.Datatype.TypeInd == DataTypeInd.Clob && !bNeedReOrgTable && oPair.GetCompareStatus() != CompareStatus.Equal)
						{
							// The reorg flag from CastMode is taken from the first changed CLOB
							// pair only. When it is set, the loop below finds that CLOB column and
							// returns true.
							oPair.CastMode(bDirection, out bNeedReOrgTable);
						}
						if (sourceColumn.Datatype.TypeInd == DataTypeInd.Xml)
						{
							bSecLabelColumnExists = true;
						}
						bColumnsExists = true;
					}
				}
				if (GetSourceServerVersion(bDirection).CompareTo((DorleRia.Schema.Common.PlInterfaces.ICNSVersion)DorleRia.Schema.Common.Pl.CNSVersion.V9_7) < 0)
				{
					if (numOfColsToDrop > 0 && nValuesColsCount > 0)
					{
						return true;
					}
				}
				else if (sNumOfMatViewOnly > 0 && sNumOfMatViewOnly < nValuesColsCount)
				{
					return true;
				}
				foreach (CNS2PairColumn oPair2 in Columns)
				{
					CNS2Column_UDB sourceColumn2 = (CNS2Column_UDB)oPair2.GetSource(bDirection);
					if ((sourceColumn2 != null && sourceColumn2.Datatype.TypeInd == DataTypeInd.Clob) & bNeedReOrgTable)
					{
						return true;
					}
				}
				// A table with no column present on both sides is always rebuilt.
				if (!bColumnsExists)
				{
					return true;
				}
				if (Columns.GetCompareStatus() != CompareStatus.Equal && RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") >= 0 && oTableTarget.TableOrg == CNS2Table_UDB.TableOrgInd.Column)
				{
					return true;
				}
				if (RecreationNeedToChangeColumnOrder(bDirection))
				{
					return true;
				}
				if (bSecLabelColumnExists && oTableSource.SecPolicy != oTableTarget.SecPolicy)
				{
					return true;
				}
				if (oTableSource.KeySequenceOrganization.IsExists && ((oTableSource.PCTFree != oTableTarget.PCTFree && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE)) || (oTableSource.Append_ON != oTableTarget.Append_ON && !RootManager.PLSettings.GetBoolean(PlOptionIdx.UDB_USE_SOURCE_FOR_RECREATE))))
				{
					return true;
				}
				if (!oTableSource.Partitioning.IsEquals(oTableTarget.Partitioning, null))
				{
					// A partition list that shrinks, or that appears where none existed, forces a
					// rebuild. Partitions at the same index must match in name, bounds,
					// inclusiveness and tablespace.
					if (oTableSource.Partitioning.Partitions.Count > oTableTarget.Partitioning.Partitions.Count)
					{
						return true;
					}
					if (oTableSource.Partitioning.Partitions.Count == 0 && oTableTarget.Partitioning.Partitions.Count > 0)
					{
						return true;
					}
					for (int iPartIdx = 0; iPartIdx < oTableSource.Partitioning.Partitions.Count; iPartIdx++)
					{
						if (!oTableTarget.Partitioning.Partitions.Keys.Contains(iPartIdx))
						{
							continue;
						}
						CNS2Table_UDB.TabPartitioning.TabPartition source = oTableSource.Partitioning.Partitions.Values[iPartIdx];
						CNS2Table_UDB.TabPartitioning.TabPartition target = oTableTarget.Partitioning.Partitions.Values[iPartIdx];
						if (source.Name != target.Name || source.LowValue != target.LowValue || source.LowInclusive != target.LowInclusive || source.HighValue != target.HighValue || source.HighInclusive != target.HighInclusive)
						{
							return true;
						}
						if (!string.IsNullOrEmpty(source.Tablespace) || !string.IsNullOrEmpty(target.Tablespace))
						{
							NodeId TSIDs = source.ITablespace;
							NodeId TSIDt = target.ITablespace;
							if (TSIDs != TSIDt)
							{
								return true;
							}
						}
					}
				}
				if (AreDimensionsDifferent())
				{
					return true;
				}
				if (!BaseAndQuery() && (oTableSource.Optimized != oTableTarget.Optimized || oTableSource.Maintenance != oTableTarget.Maintenance))
				{
					return true;
				}
				if (AreCycledAttributeDifferent())
				{
					return true;
				}
				if (oTableSource.StagingBaseTable != oTableTarget.StagingBaseTable)
				{
					return true;
				}
				if (oTableSource.ClusteredStatus != oTableTarget.ClusteredStatus)
				{
					return true;
				}
				return false;
			}
			default:
				return true;
			}
		}
		/// <summary>
		/// Returns true when the source columns are not numbered 0, 1, 2, ... without gaps. For
		/// example, sequence 0, 1, 3 fails at 3 because nPos is 1, not 2. Negative SeqNo values are
		/// skipped on version 9 and later. Staging or query tables on either side always return
		/// true once the columns differ.
		/// </summary>
		public override bool RecreationNeedToChangeColumnOrder(bool bDirection)
		{
			if (RootManager.PLSettings.GetBoolean(PlOptionIdx.PROCESS_ONLY_META))
			{
				return false;
			}
			if (Columns.GetCompareStatus() == CompareStatus.Equal)
			{
				return false;
			}
			CNS2Table oTableSource = GetSource(bDirection);
			CNS2Table oTableTarget = GetTarget(bDirection);
			if (oTableSource.Type == CNS2Table.TypeInd.Staging || oTableSource.Type == CNS2Table.TypeInd.Query || oTableTarget.Type == CNS2Table.TypeInd.Staging || oTableTarget.Type == CNS2Table.TypeInd.Query)
			{
				return true;
			}
			int nPos = -1;
			int serverMajor = GetSourceServerVersion(bDirection).Major;
			foreach (CNS2Column oColumn in oTableSource.Columns)
			{
				int iSeq = oColumn.SeqNo;
				if (iSeq >= 0 || serverMajor < 9)
				{
					if (nPos != iSeq - 1)
					{
						return true;
					}
					nPos++;
				}
			}
			return false;
		}
		/// <summary>
		/// True as soon as one column has the Datalink type; an empty column list gives false.
		/// </summary>
		private static bool IsDataLinkExists(CNS2Table_UDB oTableTarget)
		{
			foreach (CNS2Column_UDB oColumn in oTableTarget.Columns)
			{
				if (oColumn.Datatype.TypeInd == DataTypeInd.Datalink)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Adds a "will be dropped" message when only the source exists, and a partitioning message
		/// for a partitioned target moving from version 8 to 9 or later. Exceptions while building
		/// either message are swallowed, so the other messages are still returned.
		/// </summary>
		protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
		{
			base.AddSyncMessages(bDirection, lMessages);
			CNS2Table_UDB oTableSource = (CNS2Table_UDB)GetSource(bDirection);
			CNS2Table_UDB oTableTarget = (CNS2Table_UDB)GetTarget(bDirection);
			try
			{
				if (oTableTarget == null && oTableSource != null)
				{
					lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Table_WillBeDropped, new string[2]
					{
						oTableSource.ParentSchema.Name.TrimEnd(),
						oTableSource.Name
					}));
				}
			}
			catch (Exception)
			{
			}
			if (oTableTarget != null && oTableTarget.Partitioning.IsExists && GetSourceServerVersion(bDirection) != null && GetSourceServerVersion(bDirection).Major == 8 && GetTargetServerVersion(bDirection) != null && GetTargetServerVersion(bDirection).Major >= 9)
			{
				try
				{
					lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.PartitioningIsNotSupported, new string[2]
					{
						oTableTarget.ParentSchema.Name.TrimEnd(),
						oTableTarget.Name
					}));
				}
				catch (Exception)
				{
				}
			}
		}
		/// <summary>
		/// Always reports false, and the setter discards the value.
		/// </summary>
		public override bool ReorgNeeded
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		public override bool RunStatsNeeded
		{
			get
			{
				// Replication-maintained tables never need statistics; NodeFirst is checked in
				// preference to NodeSecond.
				if ((NodeFirst ?? NodeSecond) is CNS2Table_UDB oTable && oTable.Maintenance == CNS2Table.MaintenanceInd.REPLICATION)
				{
					return false;
				}
				return base.RunStatsNeeded;
			}
		}
		private static void CheckTablespace_NotExistsInSource(ICollection<ICNSSyncMessage> lMessages, CNS2Table_UDB oTarget, CNS2Database oDbSource, NodeId iTSID)
		{
			// A null tablespace id adds nothing. Otherwise a message is added when the source
			// database has no node with that id.
			if (!(iTSID == null) && oDbSource.FindNode(iTSID) == null)
			{
				lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Tablespace_NotExistsInSource, new string[3]
				{
					oTarget.ParentSchema.Name.TrimEnd(),
					oTarget.Name,
					iTSID.ToString()
				}));
			}
		}
		/// <summary>
		/// Requires a rebind when the table is rebuilt, when any column keeps its place but changes
		/// precision, or when a new image or text-based column carries a non-empty default.
		/// </summary>
		public override bool NeedsRebind(bool bDirection)
		{
			if (RecreateNeedToAlter(bDirection))
			{
				return true;
			}
			foreach (CNS2PairColumn pair in Columns)
			{
				CNS2Column_UDB oColumnTarget = (CNS2Column_UDB)pair.GetTarget(bDirection);
				CNS2Column_UDB oColumnSource = (CNS2Column_UDB)pair.GetSource(bDirection);
				if (oColumnSource != null && oColumnTarget != null && oColumnSource.Datatype.Precision != oColumnTarget.Datatype.Precision)
				{
					return true;
				}
				if (oColumnSource == null && oColumnTarget != null && (oColumnTarget.Datatype.BaseTypeInd == DataTypeInd.Image || oColumnTarget.Datatype.BaseTypeInd == DataTypeInd.Text || oColumnTarget.Datatype.BaseTypeInd == DataTypeInd.VarCharText || oColumnTarget.Datatype.BaseTypeInd == DataTypeInd.NVarCharText || oColumnTarget.Datatype.BaseTypeInd == DataTypeInd.NTextText) && !string.IsNullOrEmpty(oColumnTarget.DataDefault))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// These expose the flags from the most recent SettingUpUtiliyDirection,
		/// CheckTableForInvalidColumns or ScriptCreateTable call.
		/// </summary>
		public bool LoadOrImport => m_LoadOrImport;
		public bool AlwaysUseLoad => m_AlwaysUseLoad;
	}
}
