/*
 * Builds DB2 index scripts for a pair of compared index nodes (NodeFirst and NodeSecond) and
 * decides which utility follow-ups (REORG, RUNSTATS, REBUILD) a change calls for. Create and alter
 * are split between the CNS2Index_UDB and CNS2Index_ZOS node forms, chosen by the runtime type of
 * the target. The ZOS alter path first asks RecreateNeedToAlter and falls back to base recreation,
 * otherwise it emits ALTER INDEX clauses and sets ReorgNeeded or node RebuildNeeded flags that the
 * utility properties read later. The create and alter methods start with iSB.InitBuilder, tag each
 * clause with a BlockInd name, and return iSB.BuiltScript, so the builder carries state across the
 * calls made within one script.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;
using CommonPl = DorleRia.Schema.Common.Pl.CommonPLHelper;
using db2 = DorleRia.Schema.DB2.DBModel.Base;
using System.Diagnostics.CodeAnalysis;
using DorleRia.Schema.Common.Pl;
using Resources = DorleRia.Schema.DB2.DBModel.Properties.Resources;

#endregion

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Index pair that scripts DDL and also serves the runstats, reorg and rebuild script
	/// interfaces; GetSource and GetTarget take a direction flag that picks which node plays which
	/// role.
	/// </summary>
	public class CNS2PairIndex : CNS2TopPair<CNS2Index, CNSPair>, IScriptRunStats, IScriptReorg, IScriptRebuild
	{
		public CNS2PairIndex()
		{
		}
		/// <summary>
		/// Block keys: each value's ToString() is passed as the first argument to iSB.Append or
		/// AppendFormat, so every clause of a generated statement is stored under a named block;
		/// the underlying int values follow declaration order.
		/// </summary>
		enum BlockInd
			:
			int
		{
			SetSQLID,
			SetSchema,
			Header,
			DefinitionTab,
			DefinitionCols,
			XMLPatternZOS,
			XMLDataTypeZOS,
			IncludeColumns,
			DefinitionColsInclude,
			Tablespace,
			Partitioned,
			ZeroPartition,
			Define,
			Cluster,
			Padded,
			BeginPartitionsDefs,
			EndPartitionsDefs,
			Bufferpool,
			CloseRule,
			Defer,
			Extension,
			XMLPattern,
			XMLDataType,
			PCTfree,
			PCTfreeL2,
			MinPCTused,
			ReverseScans,
			CompressX,
			NullKeys,
			SpecificationOnly,
			PgSplit,
			CollectStats,
			PieceSize,
			Copy,
			End,
			Comment,
			ResetSQLID,
			ResetSchema,
			InvalidValues,
			NotPartitioned,
		}

		/// <summary>
		/// Returns false at once for a DB2_UDB root, true when the pair is not a DDL mismatch or
		/// needs recreation, and otherwise rechecks the properties itself. Trace: status
		/// DDL_Mismatch, no recreation, every property equal and remarks different gives false;
		/// with equal remarks as well it gives true.
		/// </summary>
		internal  bool IsRunstatsPossible(bool bDirection)
		{
			if(RootManager.DBType == DBInd.DB2_UDB)
				return false;
			if (GetCompareStatus() != CompareStatus.DDL_Mismatch)
				return true;

			if (RecreateNeedToAlter(bDirection))
				return true;

			CompareStatus action = CompareStatus.OK;
			CNS2Index source = NodeFirst;
			CNS2Index target = NodeSecond;

			// A swap between PRIMARY and UNIQUE is not a mismatch in either direction; any other
			// type change is.
			if(source.Type!=target.Type)
			{
				if(!(source.Type == CNS2Index.TypeInd.PRIMARY && target.Type==CNS2Index.TypeInd.UNIQUE))
				{
					if (!(source.Type == CNS2Index.TypeInd.UNIQUE && target.Type == CNS2Index.TypeInd.PRIMARY))
						action = CompareStatus.DDL_Mismatch;
				}
			}
			if ((!source.Table.Equals(target.Table) || source.Clustering != target.Clustering))
				action = CompareStatus.DDL_Mismatch;

			if (source.IndexedColumns.Count != target.IndexedColumns.Count)
				action = CompareStatus.DDL_Mismatch;
			// Columns are compared position by position, so the same columns in a different order
			// count as a mismatch.
			for (int i = 0; i < source.IndexedColumns.Count; i++)
			{
				if (source.IndexedColumns[i].IsEquals(target.IndexedColumns[i]) == false)
					action = CompareStatus.DDL_Mismatch;
			}

			
			// From here on both nodes must be CNS2Index_ZOS; the cast throws InvalidCastException
			// for any other node type.
			var sourceXml = (CNS2Index_ZOS) NodeFirst;
			var targetXml = (CNS2Index_ZOS) NodeSecond;
			// The zero partition carries the attributes only when a side has no explicit
			// partitions, so it is compared only in that case.
			if (sourceXml.Partitions.Count == 0 || targetXml.Partitions.Count == 0)
			{
				if(!sourceXml.ZeroPartition.IsEquals(targetXml.ZeroPartition))
					action = CompareStatus.DDL_Mismatch;
			}
			if (sourceXml.IndexType != targetXml.IndexType ||
			    sourceXml.Padded != targetXml.Padded ||
			    sourceXml.Defined != targetXml.Defined ||
			    sourceXml.BufferPool != targetXml.BufferPool ||
			    sourceXml.CloseRule != targetXml.CloseRule ||
			    sourceXml.Defer != targetXml.Defer ||
			    sourceXml.PieceSize != targetXml.PieceSize ||
			    sourceXml.CanCopy != targetXml.CanCopy ||
			    sourceXml.Compress != targetXml.Compress ||
			    sourceXml.Regenerate != targetXml.Regenerate ||
			    sourceXml.Order != targetXml.Order ||
			    sourceXml.XMLTypeZOS != targetXml.XMLTypeZOS ||
			    sourceXml.XMLPatternZOS != targetXml.XMLPatternZOS)
				action = CompareStatus.DDL_Mismatch;
			
			if (sourceXml.Partitions.Count != targetXml.Partitions.Count)
				action = CompareStatus.DDL_Mismatch;
			else
			{
				for (int i = 0; i < sourceXml.Partitions.Count; i++)
					if (sourceXml.Partitions[i].IsEquals(targetXml.Partitions[i]) == false)
						action = CompareStatus.DDL_Mismatch;
			}
	
			// When no structural property differs, a difference in remarks alone makes runstats
			// not possible and the method returns false.
			if (action == CompareStatus.OK) //if status not changed, test other properties
			{
				if (NonEqualRemarks())
					return false;
			}

			return true;
		}

		/// <summary>
		/// Builds CREATE INDEX for the UDB target and returns an empty string when the direction
		/// has no target. Clauses are appended in a fixed order: header, table, key columns,
		/// INCLUDE, storage and XML options (skipped for SPECIFICATION ONLY), page split, collect
		/// statistics, delimiter, comment and permissions.
		/// </summary>
		protected override string ScriptCreate_UDB(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			CNS2Index_UDB source = (CNS2Index_UDB)GetSource(iSB.Direction);
			CNS2Index_UDB oIndexTarget = (CNS2Index_UDB)GetTarget(iSB.Direction);
			ICNSVersion iVersionTrue = ActualTargetServerVersion(iSB);
			if (oIndexTarget == null)
				return string.Empty;
			string schema = oIndexTarget.FullID.SchemaName;
			// Each key column becomes its text plus an order suffix. Key expressions are kept
			// verbatim; in Project mode plain names go through GetQuotedRenamedColumnName so a
			// renamed table column is scripted under its new name. The suffix is dropped when an
			// extension is set. Example: column C1 with Desc order and no extension gives C1 DESC,
			// quoted by Quote.
			IEnumerable<string> strIxColNames =
				oIndexTarget.IndexedColumns.Select(c =>
												   String.Format("{0}{1}",
																 c.IsKeyExpression
																	 ? c.Name
																	 : RootManager.ManageMode == ManageModeInd.Project
																		   ? GetQuotedRenamedColumnName(oIndexTarget.GetTableId(), c.Name, iSB.Direction)
																		   : Quote(c.Name),
																 string.IsNullOrEmpty(oIndexTarget.Extension.Name)
																	 ? c.Order == CNS2Index.OrderInd.Asc ? " ASC"
																	   : (c.Order == CNS2Index.OrderInd.Desc
																			  ? " DESC"
																			  : (c.Order == CNS2Index.OrderInd.Random ? " RANDOM" : string.Empty))
																	 : string.Empty
													   ));
			// For WITHOUT OVERLAPS the last two key columns are replaced by the period clause.
			// Example: four columns A, B, C, D give includeCount - 2 = 2, so TakeWhile keeps A and
			// B and the list becomes A, B, BUSINESS_TIME WITHOUT OVERLAPS.
			if (oIndexTarget.WithoutOverlaps)
			{
				var includeCount = oIndexTarget.IndexedColumns.Count;
				strIxColNames = strIxColNames.TakeWhile((c, i) => i < includeCount - 2).Concat("BUSINESS_TIME WITHOUT OVERLAPS");
			}
			StringBuilder sbIndexedColumns = new StringBuilder();
			foreach (string strCol in strIxColNames.JoinEnum(", "))
				sbIndexedColumns.Append(strCol);
			string strTableSchema = oIndexTarget.Table.Owner;
			// Enforcing indexes get a warning comment line in its own block ahead of the CREATE
			// statement.
			if (oIndexTarget.Enforcing)
				iSB.AppendFormat("Warning", @"--This is system required index" + Environment.NewLine);


			// Only NONUNIQUE omits the keyword; UNIQUE, PRIMARY and any other type all emit
			// UNIQUE.
			iSB.AppendFormat(BlockInd.Header.ToString(), @"CREATE {0}INDEX {1}" + Environment.NewLine, (oIndexTarget.Type == CNS2Index.TypeInd.NONUNIQUE ? string.Empty : @"UNIQUE "),
							 oIndexTarget.ScriptFullName(schema));

			// The ON clause qualifies the table with the table owner, not with the index schema
			// used in the header.
			NodeId schemaId = NodeId.Create(strTableSchema, SQLObject.NODE_SCHEMA);
			iSB.AppendFormat(BlockInd.DefinitionTab.ToString(), @"  ON {0}.{1}" + Environment.NewLine, Quote(schemaId.Name), Quote((oIndexTarget.Table.Name)));
			iSB.AppendFormat(BlockInd.DefinitionCols.ToString(), @"    ( {0} )" + Environment.NewLine, sbIndexedColumns);
			if (oIndexTarget.IncludedColumns.Count > 0)
			{
				iSB.AppendFormat(BlockInd.DefinitionColsInclude.ToString(), @"  INCLUDE ( {0} )" + Environment.NewLine, oIndexTarget.IncludedColumns.Select(
					col => col.IsKeyExpression
							   ? col.Name
							   : RootManager.ManageMode == ManageModeInd.Project
									 ? GetQuotedRenamedColumnName(oIndexTarget.GetTableId(), col.Name, iSB.Direction)
									 : Quote(col.Name)
					).Aggregate((col1, col2) => col1 + ", " + col2));
			}
			if (oIndexTarget.SpecificationOnly == false)
			{
				// Source storage values may be reused only when a source exists and the old object
				// is not dropped first.
				bool bUseSource = iSB.GenerationMode != ScriptGenerationMode.Drop_old_first && source != null;
				if (RootManager.PLSettings.GetBoolean(PlOptionIdx.GenerateTablespaceClause))
				{
					bool doNotDestructive = RootManager.PLSettings.GetBoolean(PlOptionIdx.DestructTablesAndIndexesIfNeces);
					// The source node supplies the space names only when it is usable and the
					// DestructTablesAndIndexesIfNeces option is on; otherwise the target does.
					CNS2Index_UDB curIx = bUseSource && doNotDestructive ? source : oIndexTarget;
					// From V9_7 on a partitioned table always gets an explicit PARTITIONED or NOT
					// PARTITIONED, both written under the NotPartitioned block.
					if ((CNSVersion)iVersionTrue >= CNSVersion.V9_7 && oIndexTarget.TablePartitioned)
					{
						if (!oIndexTarget.IxPartitioned)
							iSB.AppendFormat(BlockInd.NotPartitioned.ToString(), @"  NOT PARTITIONED" + Environment.NewLine);
						else
							iSB.AppendFormat(BlockInd.NotPartitioned.ToString(), @"  PARTITIONED" + Environment.NewLine);
					}
					// An IN clause is written only for a non-partitioned index on a partitioned
					// table while the destruct option is off. The index space wins over the table
					// space, SYSCATSPACE is never written, and the name goes through the mapper so
					// a mapped space is scripted under its mapped name.
					if (oIndexTarget.TablePartitioned && !oIndexTarget.IxPartitioned && !doNotDestructive)
					{
						string tbspcName;
						if (!String.IsNullOrEmpty(curIx.Indexspace))
							tbspcName = curIx.Indexspace;
						else
							tbspcName = curIx.Tablespace;
						if (!String.IsNullOrEmpty(tbspcName) && tbspcName != @"SYSCATSPACE")
							iSB.AppendFormat(BlockInd.Tablespace.ToString(), @"  IN {0}" + Environment.NewLine, Quote(RootManager.Mapper.GetMappedOrEqual(NodeId.Create(tbspcName, SQLObject.NODE_DB_TABLESPACE), null)));
					}
				}
				if (oIndexTarget.Clustering)
					iSB.Append(BlockInd.Cluster.ToString(), @"  CLUSTER" + Environment.NewLine);
				// EXTEND USING is written whenever the extension has a name; its arguments are
				// appended in parentheses only when ExtensionArgs is not null.
				if (oIndexTarget.Extension.Name != null)
					iSB.Append(BlockInd.Extension.ToString(), String.Format(@"  EXTEND USING {0}{1}" + Environment.NewLine, oIndexTarget.Extension.ScriptFullName(schema, GetQuotingType()),
																 oIndexTarget.ExtensionArgs != null ? (@" (" + oIndexTarget.ExtensionArgs + ")") : string.Empty));
				var strPattern = oIndexTarget.XMLPattern;
				if (!string.IsNullOrEmpty(strPattern))
				{
					// In Project mode the pattern is dropped when the first key column exists on
					// the table and its datatype is not XML. Any exception during this lookup,
					// including an empty key column list, is swallowed and leaves the pattern
					// enabled.
					var allowedToGenerateXmlPattern = true;
					if (RootManager.ManageMode == ManageModeInd.Project)
					{
						try
						{
							var table = oIndexTarget.ParentDatabase.FindNode(oIndexTarget.GetTableId()) as CNS2Table_UDB;
							if (table != null)
							{
								var colId = oIndexTarget.IndexedColumns[0];
								ICNSNode column = null;
								var columnNodeId = NodeId.Create(table.FullID, colId.Name,
								                                 SQLObject.TABLE_COLUMN);
								if (table.Columns.ContainsKey(columnNodeId))
								{
									column = table.Columns[columnNodeId];
								}
								if (column != null && column is CNS2Column &&
								    ((CNS2Column) column).Datatype.TypeInd != DataTypeInd.XML_)
								{
									allowedToGenerateXmlPattern = false;
								}
							}
						}
						catch
						{
						}
					}
					if (allowedToGenerateXmlPattern)
					{
						iSB.AppendFormat(BlockInd.XMLPattern.ToString(), @"  GENERATE KEY USING XMLPATTERN {0}" + Environment.NewLine, strPattern.QuoteSingle());
						// The SQL type name comes from the enum name, upper-cased with underscores
						// turned into spaces; VARCHAR_ becomes VARCHAR followed by a space, so a
						// precision of 50 reads VARCHAR (50).
						iSB.AppendFormat(BlockInd.XMLDataType.ToString(), @"  AS SQL {0}", oIndexTarget.XMLType.TypeInd.ToString().ToUpperInvariant().Replace('_', ' '));
						// Only VARCHAR takes an extra part: HASHED when hashing is set, otherwise
						// its precision.
						if (oIndexTarget.XMLType.TypeInd == DataTypeInd.VARCHAR_)
						{
							if (oIndexTarget.XMLHashed)
								iSB.Append(BlockInd.XMLDataType.ToString(), " HASHED");
							else
								iSB.AppendFormat(BlockInd.XMLDataType.ToString(), "({0})", oIndexTarget.XMLType.Precision);
						}
						// The INVALID VALUES clause is written from V9_5 on; REJECT or IGNORE
						// follows the model flag.
						if ((CNSVersion)iVersionTrue >= CNSVersion.V9_5)
							iSB.AppendFormat(BlockInd.InvalidValues.ToString(), @" {0} INVALID VALUES", oIndexTarget.TypeModelIsRejectInvalidValues ? "REJECT" : "IGNORE");
						iSB.Append(BlockInd.XMLDataType.ToString(), Environment.NewLine);
					}
				}
				// PCTFREE is left out when the value is 10 or -1; a value of 20 writes PCTFREE 20.
				if (oIndexTarget.FreeSpaceAllowed != 10 && oIndexTarget.FreeSpaceAllowed != -1)
					iSB.Append(BlockInd.PCTfree.ToString(), (@"  PCTFREE " + oIndexTarget.FreeSpaceAllowed) + Environment.NewLine);
				// LEVEL2 PCTFREE and MINPCTUSED appear only for positive values, so zero or
				// negative values write nothing.
				if (oIndexTarget.FreeSpaceAllowedLevel2 > 0)
					iSB.Append(BlockInd.PCTfreeL2.ToString(), (@"  LEVEL2 PCTFREE " + oIndexTarget.FreeSpaceAllowedLevel2) + Environment.NewLine);
				if (oIndexTarget.OnlineReorgThreshold > 0)
					iSB.Append(BlockInd.MinPCTused.ToString(), (@"  MINPCTUSED " + oIndexTarget.OnlineReorgThreshold) + Environment.NewLine);
				// The reverse scan clause is always written and ends without a newline, which is
				// why each later clause starts with Environment.NewLine.
				if (oIndexTarget.AllowReverseScans)
					iSB.Append(BlockInd.ReverseScans.ToString(), @"  ALLOW REVERSE SCANS");
				else
					iSB.Append(BlockInd.ReverseScans.ToString(), @"  DISALLOW REVERSE SCANS");
				if ((CNSVersion)iVersionTrue >= CNSVersion.V9_7)
				{
					if (RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotGenerateCompress) == false)
					{
						if (oIndexTarget.Compress)
							iSB.Append(BlockInd.CompressX.ToString(), Environment.NewLine + @"  COMPRESS YES");
						else
							iSB.Append(BlockInd.CompressX.ToString(), Environment.NewLine + @"  COMPRESS NO");
					}
				}
				// The null keys clause checks the version of ServerForExecute against 10.5, not
				// the target version used elsewhere, and is appended without a block key.
				if (RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") >= 0)
				{
					if (oIndexTarget.NullKeys)
					{
						iSB.Append("\r\n  INCLUDE NULL KEYS");
					}
					else
					{
						iSB.Append("\r\n  EXCLUDE NULL KEYS");
					}
				}
			}
			else
				iSB.Append(BlockInd.SpecificationOnly.ToString(), @"  SPECIFICATION ONLY");
			// PAGE SPLIT appears only for values other than NONE and SYMMETRIC, printed with the
			// enum name as is.
			if (oIndexTarget.PageSplitting != CNS2Index_UDB.PgSplitInd.NONE && oIndexTarget.PageSplitting != CNS2Index_UDB.PgSplitInd.SYMMETRIC)
				iSB.AppendFormat(BlockInd.PgSplit.ToString(), Environment.NewLine + @"  PAGE SPLIT {0}", oIndexTarget.PageSplitting.ToString());
			if (RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotGenerateCollectStats) == false)
			{
				// Only Basic, Detailed and DetailedUsingSamples write a clause; any other value,
				// such as NONE, writes nothing.
				switch (oIndexTarget.CollectStats)
				{
					case CNS2Index_UDB.CollectInd.Basic:
						iSB.Append(BlockInd.CollectStats.ToString(), Environment.NewLine + @"  COLLECT STATISTICS");
						break;
					case CNS2Index_UDB.CollectInd.Detailed:
						iSB.Append(BlockInd.CollectStats.ToString(), Environment.NewLine + @"  COLLECT DETAILED STATISTICS");
						break;
					case CNS2Index_UDB.CollectInd.DetailedUsingSamples:
						iSB.Append(BlockInd.CollectStats.ToString(), Environment.NewLine + @"  COLLECT SAMPLED DETAILED STATISTICS");
						break;
				}
			}
			iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
			iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
			// Permissions are skipped in drop-old-first mode.
			if (iSB.GenerationMode != ScriptGenerationMode.Drop_old_first)
				ScriptPermissions(iSB, true, false);
			return iSB.BuiltScript;
		}

		/// <summary>
		/// Builds CREATE INDEX for the ZOS target; RealObjectName and RealParentName modifiers,
		/// when present, override the index and table names.
		/// </summary>
		protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			CNS2Index_ZOS oIndexTarget = (CNS2Index_ZOS)GetTarget(iSB.Direction);
			CNS2Index_ZOS source = (CNS2Index_ZOS)GetSource(iSB.Direction);
			if (oIndexTarget == null)
				return string.Empty;
			var schema = oIndexTarget.FullID.SchemaName;
			var iVersionTrue = ActualTargetServerVersion(iSB);
			string strTableSchema = oIndexTarget.Table.Owner;
			string strName = Quote(iSB.IsModifierPresent(ScriptModifier.RealObjectName)
									   ? iSB.GetModifier(ScriptModifier.RealObjectName).ToString()
									   : oIndexTarget.Name);
			string strTableName = Quote(iSB.IsModifierPresent(ScriptModifier.RealParentName)
											? iSB.GetModifier(ScriptModifier.RealParentName).ToString()
											: oIndexTarget.Table.Name);
			string strUnique;
			// UNIQUE_WHERE_NOT_NULL has its own keyword, while PRIMARY is scripted as plain
			// UNIQUE.
			switch (oIndexTarget.Type)
			{
				case CNS2Index.TypeInd.UNIQUE_WHERE_NOT_NULL:
					strUnique = "UNIQUE WHERE NOT NULL ";
					break;
				case CNS2Index.TypeInd.UNIQUE:
				case CNS2Index.TypeInd.PRIMARY:
					strUnique = "UNIQUE ";
					break;
				default:
					strUnique = string.Empty;
					break;
			}
			iSB.AppendFormat(BlockInd.Header.ToString(), @"CREATE {0}INDEX {1}.{2}" + Environment.NewLine, strUnique, Quote(schema), strName);
			NodeId schemaId = NodeId.Create(strTableSchema, SQLObject.NODE_SCHEMA);
			iSB.AppendFormat(BlockInd.DefinitionTab.ToString(), "  ON {0}.{1}" + Environment.NewLine, Quote(schemaId.Name), strTableName);
			// for all indexes except auxilary indexes on XML columns indexed columns present
			if (!oIndexTarget.OnAuxilaryTable)
			{
				// One StringBuilder is shared by every column and cleared at the start of each
				// call. The lazy sequence is enumerated twice, by Any() and by ToArray(), so the
				// lambda runs again, and the reset keeps the second run from adding to the first.
				var sbColNames = new StringBuilder();
				IEnumerable<CNS2Index.IndexedColumn> indexedColumns = oIndexTarget.IndexedColumns;

				// WITHOUT OVERLAPS drops the last two key columns here; the period clause is added
				// after the names are built.
				if (oIndexTarget.WithoutOverlaps)
				{
					indexedColumns =
						indexedColumns.TakeWhile((c, i) => i < oIndexTarget.IndexedColumns.Count - 2);
				}
				IEnumerable<string> enStrColNames = indexedColumns.Select(oIndexedColumn =>
																			{
																				sbColNames.Length = 0;
																				if (RootManager.ManageMode == ManageModeInd.Project)
																				{
																					if (!oIndexedColumn.IsKeyExpression)
																					{
																						var columnName =
																							GetQuotedRenamedColumnName
																								(oIndexTarget.GetTableId(), oIndexedColumn.Name, iSB.Direction);
																						sbColNames.Append(columnName);
																					}
																					else
																					{
                                                                                        // In Project mode a key expression is rewritten with
                                                                                        // the table pair's column renames. Each old name is
                                                                                        // replaced wherever it stands alone, optionally in
                                                                                        // double quotes, and not inside a longer word.
                                                                                        // Example: a rename of A to B turns UPPER(A) into
                                                                                        // UPPER(B) but leaves AB untouched. Without a table
                                                                                        // pair or any rename, the expression is kept as is.
                                                                                        bool done = false;
																						var tableComp = FindPair(oIndexTarget.GetTableId()) as ICNS2PairWithColumns;
																						if (tableComp != null)
																						{
																							var ren = tableComp.GetRenamedColumns(iSB.Direction,true);

																							if (ren != null && ren.Count>0)
																							{
																								var expr = oIndexedColumn.Name;
																								foreach (var colIdPair in ren)
																								{
																									expr =
																										Regex.Replace(expr,
																													  String.Format(@"(?<![\w\d_])""?{0}""?(?![\w\d_])", colIdPair.Key),
																													  colIdPair.Value,
																													  RegexOptions.IgnoreCase);
																								}
																							
																								sbColNames.Append(expr);
																								done = true;
																							}
																						}
                                                                                        if (!done)
																							sbColNames.Append(oIndexedColumn.Name);
																					}
																				}
																				else
																				{
																					sbColNames.Append(oIndexedColumn.IsKeyExpression
																										  ? oIndexedColumn.Name
																										  : Quote(oIndexedColumn.Name));
																				}
																				var colOrder = CNS2Index.OrderIndToString(oIndexedColumn.Order);
																				// Because && binds tighter than ||, the suffix is
																				// dropped for RANDOM only below major version 9, but
																				// for every column whenever an XML pattern is set.
																				if (oIndexedColumn.Order == CNS2Index.OrderInd.Random && iVersionTrue.Major < 9 || !string.IsNullOrEmpty(oIndexTarget.XMLPatternZOS))
																					colOrder = string.Empty;
																				sbColNames.Append(colOrder.Length > 0 ? " " + colOrder : string.Empty);
																				return sbColNames.ToString();
																			});
				if (oIndexTarget.WithoutOverlaps)
				{
					enStrColNames = enStrColNames.Concat("BUSINESS_TIME WITHOUT OVERLAPS");
				}
				// Auxiliary indexes with no key columns get no column list; otherwise the names
				// are joined with a comma and an indented new line.
				if (enStrColNames.Any())
				{
					iSB.AppendFormat(BlockInd.DefinitionCols.ToString(), @"    ( {0} )" + Environment.NewLine,
					                 string.Join(",\r\n      ", enStrColNames.ToArray()));
				}
			}

			// XMLPATTERN is supported since ZOS V9 
			if (iVersionTrue.Major >= 9)
			{
				var strPattern = oIndexTarget.XMLPatternZOS;
				if (!string.IsNullOrEmpty(strPattern))
				{
					iSB.AppendFormat(BlockInd.XMLPatternZOS.ToString(), @"  GENERATE KEY USING XMLPATTERN {0}" + Environment.NewLine, strPattern.QuoteSingle());
					iSB.AppendFormat(BlockInd.XMLDataTypeZOS.ToString(), @"  AS SQL {0}", oIndexTarget.XMLTypeZOS.TypeInd.ToString().ToUpperInvariant().Replace('_', ' '));
					if (oIndexTarget.XMLTypeZOS.TypeInd == DataTypeInd.VARCHAR_)
						iSB.AppendFormat(BlockInd.XMLDataTypeZOS.ToString(), " ({0})", oIndexTarget.XMLTypeZOS.Precision);
					iSB.Append(BlockInd.XMLDataTypeZOS.ToString(), Environment.NewLine);
				}
			}

			// INCLUDING is supported since ZOS V10
			if (iVersionTrue.Major >= 10)
			{
				if (oIndexTarget.IncludedColumns.Count > 0)
				{
					iSB.AppendFormat(BlockInd.DefinitionColsInclude.ToString(), @"  INCLUDE ( {0} )" + Environment.NewLine, oIndexTarget.IncludedColumns.Select(
						col => col.IsKeyExpression
								   ? col.Name
								   : RootManager.ManageMode == ManageModeInd.Project
										 ? GetQuotedRenamedColumnName(oIndexTarget.GetTableId(), col.Name, iSB.Direction)
										 : Quote(col.Name)
						).Aggregate((col1, col2) => col1 + ", " + col2));
				}
			}

			// A CLUSTER-type index without partitions writes the zero partition's physical
			// attributes. When the index is dropped and recreated with a source present and
			// DoNotChangeSpaceAttributes on, the source's primary and secondary quantities are
			// passed so the recreated index keeps its space sizes.
			if (oIndexTarget.IndexType == CNS2Index_ZOS.IndexTypeInd.CLUSTER && oIndexTarget.Partitions.Count == 0)
			{
				string space = string.Empty;
				if (oIndexTarget.ZeroPartition.PhysAttrs != null)
				{
					int? prim = null;
					int? sec = null;
					if (WillCreated && WillDropped && source != null && RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotChangeSpaceAttributes))
					{
						prim = source.ZeroPartition.PhysAttrs.PrimarySpaceQty;
						sec = source.ZeroPartition.PhysAttrs.SecondarySpaceQty;
					}
					space = oIndexTarget.ZeroPartition.PhysAttrs.Print(2, GetQuotingType(), false, false, oIndexTarget.ParentDatabase.Mapper, true, null, true, prim, sec);
				}
				if (space.Length > 0)
					iSB.Append(BlockInd.ZeroPartition.ToString(), space + Environment.NewLine);
                
			}

			// DEFINE and, further down, CLOSE and COPY are always written with YES or NO.
			iSB.AppendFormat(BlockInd.Define.ToString(), "  DEFINE {0}" + Environment.NewLine, oIndexTarget.Defined ? "YES" : "NO");
            
			if (iVersionTrue.Major >= 9)
			{
				if (RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotGenerateCompress) == false)
					iSB.AppendFormat(BlockInd.CompressX.ToString(), "  COMPRESS {0}" + Environment.NewLine, oIndexTarget.Compress ? "YES" : "NO");
			}
			// Null keys apply from major version 11 on and are not written for indexes on an
			// auxiliary table.
			if (iVersionTrue.Major >= 11 && !oIndexTarget.OnAuxilaryTable)
				iSB.AppendFormat(BlockInd.NullKeys.ToString(),
					oIndexTarget.NullKeys ? "  INCLUDE NULL KEYS" + Environment.NewLine : "  EXCLUDE NULL KEYS" + Environment.NewLine);
			if (!oIndexTarget.OnAuxilaryTable)
				iSB.AppendFormat(BlockInd.Cluster.ToString(), @"  {0}CLUSTER" + Environment.NewLine, oIndexTarget.Clustering ? string.Empty : "NOT ");
			// A Padded value of DEFAULT writes nothing; only an explicit choice writes PADDED or
			// NOT PADDED.
			if (oIndexTarget.Padded != CNS2Index_ZOS.PaddedInd.DEFAULT)
				iSB.AppendFormat(BlockInd.Padded.ToString(), @"  {0}PADDED" + Environment.NewLine, oIndexTarget.Padded == CNS2Index_ZOS.PaddedInd.PADDED ? string.Empty : "NOT ");
			// PARTITIONED is written for a CLUSTER-type index that has partitions and for the
			// Partitioned and DataPartitionedSecondary types; without partitions the zero
			// partition's common attributes follow.
			if ((oIndexTarget.IndexType == CNS2Index_ZOS.IndexTypeInd.CLUSTER && oIndexTarget.Partitions.Count > 0) ||
				oIndexTarget.IndexType == CNS2Index_ZOS.IndexTypeInd.Partitioned || oIndexTarget.IndexType == CNS2Index_ZOS.IndexTypeInd.DataPartitionedSecondary)
			{
				iSB.Append(BlockInd.Partitioned.ToString(), @"  PARTITIONED" + Environment.NewLine);
				if (oIndexTarget.Partitions.Count == 0)
				{
					iSB.Append(BlockInd.ZeroPartition.ToString(), oIndexTarget.ZeroPartition.PrintCommon(6, GetQuotingType(), oIndexTarget.ParentDatabase.Mapper));
				}
				else if (oIndexTarget.Partitions.Count > 0)
				{
					// A single partition numbered 0 stands for the whole index, so no PARTITION BY
					// list is written for it.
					if (oIndexTarget.Partitions.Count != 1 || oIndexTarget.Partitions[0].PartitionNum != 0)
					{
						iSB.Append(BlockInd.BeginPartitionsDefs.ToString(), "  PARTITION BY (" + Environment.NewLine);
						for (int i = 0; i < oIndexTarget.Partitions.Count; i++)
						{
							CNS2Index_ZOS.IdxPartition part = oIndexTarget.Partitions[i];
							// Each partition's text goes under its own block key p0, p1 and so on,
							// taken from its position in the list.
							string number = "p" + i;
							iSB.AppendFormat(number, @"    PARTITION {0}", part.PartitionNum);
							// ENDING AT is written only for the Partitioned type and only when the
							// partition has a limit key; MINVALUE below major version 9 throws
							// instead of writing a statement.
							if (oIndexTarget.IndexType == CNS2Index_ZOS.IndexTypeInd.Partitioned)
							{
								if (!String.IsNullOrEmpty(part.LimitKey))
								{
									if (iVersionTrue.Major < 9 && part.LimitKey == "MINVALUE")
										throw new ApplicationException("Logical error: cannot be a MINVALUE partiotion at zOS near 9 version index");
									string vals = FormatLimitKey(part.LimitKey);
									iSB.AppendFormat(number, @" ENDING AT ({0})", vals);
								}
							}
							iSB.Append(number, Environment.NewLine + part.PrintCommon(6, GetQuotingType(), oIndexTarget.ParentDatabase.Mapper));
							// Partitions are separated by commas, so the last one ends without a
							// comma before the closing parenthesis.
							if (i < oIndexTarget.Partitions.Count - 1)
								iSB.Append(number, "," + Environment.NewLine);
						}
						iSB.Append(BlockInd.EndPartitionsDefs.ToString(), @" )" + Environment.NewLine);
					}
				}
			}
			if (oIndexTarget.BufferPool != null && !string.IsNullOrEmpty(oIndexTarget.BufferPool))
				iSB.AppendFormat(BlockInd.Bufferpool.ToString(), @"  BUFFERPOOL {0}" + Environment.NewLine, oIndexTarget.BufferPool);

			iSB.AppendFormat(BlockInd.CloseRule.ToString(), @"  CLOSE {0}" + Environment.NewLine, oIndexTarget.CloseRule ? "YES" : "NO");

			// DEFER YES is forced when the DisableIndexStatisticalRecollection option is on, even
			// for an index that does not defer; nothing is written otherwise.
			if (oIndexTarget.Defer || RootManager.PLSettings.GetBoolean(PlOptionIdx.DisableIndexStatisticalRecollection))
				iSB.Append(BlockInd.Defer.ToString(), @"  DEFER YES" + Environment.NewLine);
			// The size is multiplied by 1024 as a long before formatting, so large values cannot
			// overflow int arithmetic.
			if (oIndexTarget.PieceSize > 0)
				iSB.AppendFormat(BlockInd.PieceSize.ToString(), @"  PIECESIZE {0}" + Environment.NewLine, CNSTextHelper.IntToKbMbGb(oIndexTarget.PieceSize * 1024L, true));
			iSB.AppendFormat(BlockInd.Copy.ToString(), @"  COPY {0}", oIndexTarget.CanCopy ? "YES" : "NO");
			iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
			iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
			if (iSB.GenerationMode != ScriptGenerationMode.Drop_old_first)
				ScriptPermissions(iSB, true, false);
			return iSB.BuiltScript;
		}

		#region Drop
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "[Triage:Four Dots][Alex Reviewer] 12/18/2016")]
		public override string ScriptDrop(IScriptBuilder iSB)
		{
            // ZOS sources always use the base drop. A UDB source that is not user defined produces
            // no DROP at all, and every other case, including a missing source, goes to the base
            // drop.
            if (GetSource(iSB.Direction) is CNS2Index_ZOS)
				return base.ScriptDrop(iSB);

            if (GetSource(iSB.Direction) is CNS2Index_UDB source && source.UserDefined == false)
				return string.Empty;

			return base.ScriptDrop(iSB);
		}
		#endregion

        /// <summary>
        /// Returns empty without a target; every target that is not CNS2Index_UDB takes the ZOS
        /// path.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			if (GetTarget(iSB.Direction) == null)
				return string.Empty;
			if (GetTarget(iSB.Direction) is CNS2Index_UDB)
				return ScriptAlter_UDB(iSB);
			else
				return ScriptAlter_ZOS(iSB);
		}

		/// <summary>
		/// For UDB only a compression change is altered in place, from V9_7 on and unless
		/// DoNotGenerateCompress is set; the statement names the index by its source name, and
		/// remarks and permissions follow.
		/// </summary>
		private string ScriptAlter_UDB(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			if (NodeFirst == null && NodeSecond == null)
				return string.Empty;
			CNS2Index_UDB source = (CNS2Index_UDB)GetSource(iSB.Direction);
			CNS2Index_UDB target = (CNS2Index_UDB)GetTarget(iSB.Direction);
			var iVersionTrue = ActualTargetServerVersion(iSB);

			if ((CNSVersion)iVersionTrue >= CNSVersion.V9_7)
			{
				if (RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotGenerateCompress) == false && source.Compress != target.Compress)
				{
                    iSB.Append($"ALTER INDEX {source.ScriptFullName()}");
					string strCompress = "NO";
					if (target.Compress)
						strCompress = "YES";
					iSB.Append($"{Environment.NewLine} COMPRESS {strCompress}");
					iSB.Append(StatementDelimiter);
				}
			}

			if (NonEqualRemarks())
				iSB.Append("remarks", PrintComment(iSB));
			ScriptPermissions(iSB, true, true);
			return iSB.BuiltScript;
		}

		/// <summary>
		/// Recreates the index when the pair is a DDL mismatch, when ForceRecreate is set, or when
		/// AlterableOptionsMayInfluenceOnly is on; otherwise returns empty. Dependencies are
		/// ignored and Drop build mode is set for the duration, and the finally block restores both
		/// even when scripting throws.
		/// </summary>
		protected override string ScriptAlterThroughRecreation(IScriptBuilder iSB)
		{
			if ((GetCompareStatus() == CompareStatus.DDL_Mismatch) ||
				iSB.IsModifierPresent(ScriptModifier.ForceRecreate) ||
				RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterableOptionsMayInfluenceOnly))
			{
				iSB.InitBuilder();
				iSB.SetModifier(ScriptModifier.IgnoreDependencies);
				iSB.SetNewBuildMode(ScriptBuildMode.Drop);
				try
				{
					// A COMMIT between drop and create is needed for a both-UDB pair whose source
					// server is 8.2.2 or older and whose table has only this one index.
					// Short-circuit && keeps the UDB cast from running until BothUDB is confirmed.
					bool lUsed1 = this.GetSourceServerVersion(iSB.Direction).CompareTo(new CNSVersion(8, 2, 2)) <= 0 &&
								 this.PairServType == CNSPair.PairServerTypeInd.BothUDB &&
								 ((CNS2Index_UDB)this.GetSource(iSB.Direction)).CountIndexInTable == 1;
					// The drop is scripted only in Project mode; a checkpoint is then taken before
					// the create.
					if (RootManager.ManageMode == ManageModeInd.Project)
						ScriptDrop(iSB);

					iSB.Checkpoint();
					if (lUsed1)
					{
						iSB.Append("COMMIT" + StatementDelimiter);
						iSB.AddMessage(Resources.PrintSQL_ContainsCommitForIndexUDB);
					}
					ScriptCreate(iSB);

					return iSB.BuiltScript;
				}
				finally
				{
					iSB.RestoreOldBuildMode();
					iSB.ClearModifier(ScriptModifier.IgnoreDependencies);
				}
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Create index alter script for ZOS
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "[Triage:Four Dots][Alex Reviewer] 12/18/2016")]
		private string ScriptAlter_ZOS(IScriptBuilder iSB)
		{
			// Alters a ZOS index in place: extra trailing key columns first, then one ALTER INDEX
			// of changed options gathered in a separate builder, then include columns, remarks and
			// permissions. When recreation is needed the base alter handles the whole change
			// instead.
			if (RecreateNeedToAlter(iSB.Direction))
			{
				return base.ScriptAlter(iSB);
			}
			iSB.InitBuilder();
			if (this.NodeFirst == null && NodeSecond == null)
			{
				return string.Empty;
			}
			var source = (CNS2Index_ZOS)this.GetSource(iSB.Direction);
			var target = (CNS2Index_ZOS)this.GetTarget(iSB.Direction);

			// Each extra trailing target column becomes its own ALTER INDEX ... ADD COLUMN.
			// Example: source (A, B) and target (A, B, C, D) give two statements, for C and then
			// D; RANDOM order is dropped below source version 9.
			if (target.IndexedColumns.Count > source.IndexedColumns.Count)
			{
				for (var length = source.IndexedColumns.Count; length < target.IndexedColumns.Count; ++length)
				{
                    var indexedColumn = target.IndexedColumns[length];
                    iSB.Append($"ALTER INDEX {source.ScriptFullName()}");
					var colOrder = CNS2Index.OrderIndToString(indexedColumn.Order);
					if (indexedColumn.Order == CNS2Index.OrderInd.Random && this.GetSourceServerVersion(iSB.SchemaDirection).Major < 9)
						colOrder = string.Empty;
					iSB.AppendFormat(null, "\r\n  ADD COLUMN( {0} {1})", Quote(indexedColumn.Name), colOrder.Length > 0 ? " " + colOrder : string.Empty);
					iSB.Append(StatementDelimiter);
				}
			}

			// Option clauses are collected in a separate builder after a checkpoint, so they can
			// be added to iSB only if at least one clause was produced; otherwise the checkpoint
			// is rolled back.
			var checkpoint = iSB.Checkpoint();
			var scriptBuilder = new ScriptBuilder(iSB.Direction);
			// lUsed marks a change that needs the index space stopped and started around the ALTER
			// (BUFFERPOOL or space attributes), and any marks that at least one clause was
			// written.
			var lUsed = false;
			var any = false;

            scriptBuilder.Append($"ALTER INDEX {source.ScriptFullName()}");

            if (this.GetSourceServerVersion(scriptBuilder.SchemaDirection).Major >= 9 && target.Regenerate != source.Regenerate)
			{
				scriptBuilder.Append($"{Environment.NewLine} REGENERATE");
				any = true;
			}

			if (target.BufferPool != source.BufferPool)
			{
				scriptBuilder.Append(string.Format("{0}  BUFFERPOOL {1}", Environment.NewLine, Quote(target.BufferPool)));
				any = true;
				lUsed = true;
			}
			if (target.CloseRule != source.CloseRule)
			{
				scriptBuilder.Append(string.Format("{0}  CLOSE {1}", Environment.NewLine, target.CloseRule ? "YES" : "NO"));
				any = true;
			}
			if (target.CanCopy != source.CanCopy)
			{
				scriptBuilder.Append(string.Format("{0}  COPY {1}", Environment.NewLine, target.CanCopy ? "YES" : "NO"));
				any = true;
			}
			// A PIECESIZE change marks a rebuild on the target node in Project mode and on the
			// source node otherwise.
			if (target.PieceSize != source.PieceSize)
			{
				scriptBuilder.AppendFormat(null, Environment.NewLine + "  PIECESIZE {0}", CNSTextHelper.IntToKbMbGb(target.PieceSize * 1024L, true));
				any = true;
				if (RootManager.ManageMode == ManageModeInd.Project)
					target.RebuildNeeded = true;
				else
					source.RebuildNeeded = true;
			}
			// Without partitions, the zero partition's attribute differences are scripted.
			// FREEPAGE, PCTFREE or SECQTY in that text set ReorgNeeded, and USING, ERASE, SECQTY
			// or PRIQTY set lUsed: splitting on those words gives more than one piece only when
			// one occurs, so text with PRIQTY 720 splits in two.
			if (target.Partitions.Count == 0)
			{
				var partitionAttributes = source.ZeroPartition.PrintAlter(target.ZeroPartition, 2, GetQuotingType(), RootManager.Mapper, !scriptBuilder.SchemaDirection);
				if (!string.IsNullOrEmpty(partitionAttributes))
				{
					if (partitionAttributes.Split(new[] { "USING", "ERASE", "SECQTY", "PRIQTY", }, StringSplitOptions.None).Length > 1)
						lUsed = true;
					scriptBuilder.Append(Environment.NewLine + partitionAttributes);
					any = true;
					if (partitionAttributes.Contains("FREEPAGE") || partitionAttributes.Contains("PCTFREE") || partitionAttributes.Contains("SECQTY"))
						ReorgNeeded = true;
				}
				// A clustering change always sets ReorgNeeded, both with and without partitions.
				if (target.Clustering != source.Clustering)
				{
					scriptBuilder.Append(string.Format(Environment.NewLine + "  {0}CLUSTER", target.Clustering ? string.Empty : "NOT "));
					any = true;
					this.ReorgNeeded = true;
				}
				if (target.Padded != source.Padded)
				{
					scriptBuilder.Append($"\r\n  {((target.Padded == CNS2Index_ZOS.PaddedInd.PADDED) ? string.Empty : "NOT ")}PADDED");
					any = true;
				}
			}
			else
			{
				if (target.Clustering != source.Clustering)
				{
					scriptBuilder.Append($"\r\n  {((target.Clustering) ? string.Empty : "NOT ")}CLUSTER");
					any = true;
					this.ReorgNeeded = true;
				}
				if (target.Padded != source.Padded)
				{
					scriptBuilder.Append($"\r\n  {((target.Padded == CNS2Index_ZOS.PaddedInd.PADDED) ? string.Empty : "NOT ")}PADDED");
					any = true;
					if (RootManager.ManageMode == ManageModeInd.Project)
						target.RebuildNeeded = true;
					else
						source.RebuildNeeded = true;
				}
				// A partition count change cannot be altered and throws; for a DDL_Mismatch pair
				// RecreateNeedToAlter already returns true on this difference, which sends the
				// pair to recreation at the top of this method.
				if (source.Partitions.Count != target.Partitions.Count)
				{
					throw new ApplicationException("Logic error - cannot ALTER index dimensions count.");
				}
				for (int i = 0; i < source.Partitions.Count; i++)
				{
					var srcPartition = source.Partitions[i];
					var tgtPartition = target.Partitions[i];

					// A partition gets an ALTER PARTITION entry when its attributes or its limit
					// key differ. The number is its list position plus one, not PartitionNum, so
					// the first entry is ALTER PARTITION 1, and a null target limit key is written
					// as MAXVALUE.
					var partitionAttributes = srcPartition.PrintAlter(tgtPartition, 4, this.GetQuotingType(), RootManager.Mapper, !scriptBuilder.SchemaDirection);
					if (!String.IsNullOrEmpty(partitionAttributes) || !CNSTextHelper.StringsEqual(srcPartition.LimitKey, tgtPartition.LimitKey))
					{
						scriptBuilder.Append($"\r\n  ALTER PARTITION {(i + 1)}");
						if (!CNSTextHelper.StringsEqual(srcPartition.LimitKey, tgtPartition.LimitKey))
						{
							if (GetSourceServerVersion(scriptBuilder.SchemaDirection).Major < 9 && tgtPartition.LimitKey == "MINVALUE")
								throw new ApplicationException("Logical error: cannot be MINVALUE in index partition at zOS near 9 ver");
							scriptBuilder.Append(String.Format(" ENDING AT ({0})", FormatLimitKey(tgtPartition.LimitKey ?? "MAXVALUE")));
						}
						if (!String.IsNullOrEmpty(partitionAttributes))
						{
							if (partitionAttributes.Split(new string[] { "USING", "ERASE", "SECQTY", "PRIQTY", }, StringSplitOptions.None).Length > 1)
								lUsed = true;
							scriptBuilder.Append(Environment.NewLine + partitionAttributes);
						}
						any = true;
					}
				}
			}

            if (this.GetSourceServerVersion(scriptBuilder.SchemaDirection).Major >= 9 && RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotGenerateCompress) == false)
			{
				if (target.Compress != source.Compress)
				{
					scriptBuilder.Append(string.Format("{0}  COMPRESS {1}", Environment.NewLine, target.Compress ? "YES" : "NO"));
					any = true;

					if (RootManager.ManageMode == ManageModeInd.Project)
						target.RebuildNeeded = true;
					else
						source.RebuildNeeded = true;
				}
			}
            // Included columns are matched by name, and each target include missing from the
            // source becomes ADD INCLUDE COLUMN with its own delimiter. Trace: with an earlier
            // COMPRESS clause and two new includes X and Y, X closes the pending ALTER with a
            // delimiter and starts a new ALTER INDEX; Y starts another ALTER INDEX without an
            // extra delimiter. Without earlier clauses, X follows the opening ALTER INDEX
            // directly.
            bool lUsed2 = false;
			if (this.NodeFirst.Connection.ServerVersion.Major >= 10 && this.NodeSecond.Connection.ServerVersion.Major >= 10)
			{
				foreach (var indexedColumn in target.IncludedColumns)
				{
					var lUsed3 = false;
					foreach (var indexedColumn2 in source.IncludedColumns)
					{
						if (indexedColumn.Name == indexedColumn2.Name)
							lUsed3 = true;
					}
					if (!lUsed3)
					{
						if (any)
							scriptBuilder.AppendFormat(CNS2PairIndex.BlockInd.DefinitionColsInclude.ToString(), "{0}ALTER INDEX {1}", lUsed2 ? string.Empty : StatementDelimiter, source.ScriptFullName());
						scriptBuilder.AppendFormat(
							 CNS2PairIndex.BlockInd.DefinitionColsInclude.ToString(), "\n  ADD INCLUDE COLUMN ({0}){1}", indexedColumn.Name, StatementDelimiter);
						lUsed2 = true;
						any = true;
					}
				}
			}
			// The closing delimiter is added only when no include statement was written, since
			// each of those already ends with one.
			if (!lUsed2)
				scriptBuilder.Append(StatementDelimiter);
			if (!any)
			{
				iSB.Checkpoint();
				iSB.Rollback(checkpoint);
			}
			else
			{
				// A change that stops the space is wrapped as COMMIT and -STOP DATABASE, the ALTER
				// statements, then COMMIT and -START DATABASE, all using the source's index space
				// and its database.
				if (lUsed)
				{
					iSB.Append($"COMMIT{StatementDelimiter}");
					iSB.AddMessage(Resources.PrintSQL_ContainsCommitForIndexUDB);
					iSB.AppendFormat("STOP DATABASE", "-STOP DATABASE ({0}) SPACENAM ({1}){2}", source.IndexspaceDB, source.Indexspace, StatementDelimiter);
				}
				iSB.Append(scriptBuilder);
				if (RootManager.ManageMode != ManageModeInd.Project)
				{
					if (source.RebuildNeeded)
						source.RebuildNeeded = true;
				}
				if (lUsed)
				{
					iSB.Append($"COMMIT{StatementDelimiter}");
					iSB.AppendFormat("START DATABASE", "-START DATABASE ({0}) SPACENAM ({1}){2}", source.IndexspaceDB, source.Indexspace, StatementDelimiter);
				}
			}
			// Remarks and permissions are appended even when no option clause was kept.
			if (this.NonEqualRemarks())
				iSB.Append(this.PrintComment(iSB));
			this.ScriptPermissions(iSB, true, true);
			return iSB.BuiltScript;
		}

		/// <summary>
		/// Formats a partition limit key for ENDING AT, on the mainframe create and alter paths.
		/// </summary>
		private static string FormatLimitKey(string limitKey)
		{
			// Each match is a single-quoted literal (doubled quotes allowed, leading spaces
			// included) or a run of text without commas or quotes. After trimming, quoted
			// literals, MAXVALUE, MINVALUE, empty text and anything double.TryParse accepts in the
			// current culture are kept; other text is wrapped in quotes. Example: 10, ABC, 'x,y'
			// becomes 10, 'ABC', 'x,y'.
			return string.Join(", ", Regex.Matches(limitKey, @"\s*'(''|[^'])*'|[^',]+", RegexOptions.Singleline).Cast<Match>().Select(m =>
			{
				string text = m.Value.Trim();
				if (text.Length == 0 || text[0] == '\'' || text == "MAXVALUE" || text == "MINVALUE")
					return text;
				double dummy;
				if (!double.TryParse(text, out dummy))
					return "'" + text + "'";
				return text;
			}).ToArray());
		}

		/// <summary>
		/// REORG text comes from the utility wrapper for this pair alone, using the target state
		/// only. Failures are traced and returned as SQL comment lines rather than thrown; one
		/// exact message is returned alone, any other as its message and stack trace.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper.ReorgTb(System.Collections.Generic.List`1<DorleRia.Schema.Common.PlInterfaces.ICNSPair>,System.Boolean,DorleRia.Schema.DB2.DBModel.Base.ToadDB2UtilityWrapper+ServerModeInd)", Justification = "[Triage:Four Dots][Alex Reviewer] 12/18/2016")]
		public string ScriptReorg()
		{
			string strOut = string.Empty;
			try
			{
				strOut = db2.ToadDB2UtilityWrapper.ReorgTb(new List<ICNSPair> { this },
														   true,
														   db2.ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly);
			}
			catch (Exception exc)
			{
				Trace.TraceError("Exception occured while scripting REORG for tablespace");
				Trace.TraceError("{0}\r\nStackstack:\r\n{1}", exc.Message, exc.StackTrace);
				if (String.Compare(exc.Message, "Template repository is not installed on server. Please install QUEST.QCTEMPLATE_REPO200.") == 0)
					return "--Template repository is not installed on server. Please install QUEST.QCTEMPLATE_REPO200.";
				return
					string.Format("--Exception occured while scripting REORG for tablespace.\r\n--{0}\r\n--Stackstack:\r\n{1}",
								  exc.Message, exc.StackTrace);
			}
			return strOut;
		}

        /// <summary>
        /// Uses direction false and is true only when both nodes exist and the target has more key
        /// columns than the source.
        /// </summary>
        public bool ColumnAdded
		{
			get
			{
				var target = GetTarget(false);
				var source = GetSource(false);
				return target != null && source != null && target.IndexedColumns.Count > source.IndexedColumns.Count;
			}
		}
        
        /// <summary>
        /// Set by the ZOS alter when a clustering or space attribute change calls for a reorg.
        /// </summary>
        private bool _reorgNeed;

		/// <summary>
		/// The order of checks matters: an added key column suppresses reorg even when the flag is
		/// set, the flag then forces it, and otherwise a reorg applies only to an altered pair
		/// whose second node reports NeedReorgTo the first. The setter only stores the flag.
		/// </summary>
		public bool ReorgNeeded
		{
			get
			{
				if (ColumnAdded)
					return false;
				if (_reorgNeed)
					return true;
				if (WillAltered == false)
					return false;
				return this.NodeSecond.NeedReorgTo(this.NodeFirst);
			}
			set { _reorgNeed = value; }
		}
		/// <summary>
		/// When both servers are major version 10 or later and the target has more include columns,
		/// a RUNSTATS INDEX statement is built directly from the target id; otherwise the utility
		/// wrapper builds it from the target state.
		/// </summary>
		public string ScriptRunStats()
		{
			if (NodeFirst != null && NodeSecond != null &&
				NodeFirst.Connection.ServerVersion.Major >= 10 && NodeSecond.Connection.ServerVersion.Major >= 10)
			{
				var source = GetSource(false);
				var target = GetTarget(false);
				if (target.IncludedColumns.Count > source.IncludedColumns.Count)
				{
					return string.Format("RUNSTATS INDEX \n  ({0})\n  SHRLEVEL REFERENCE\n  REPORT NO\n  UPDATE ALL\n  HISTORY NONE{1}", target.FullID, StatementDelimiter);
				}
			}
			return
				db2.ToadDB2UtilityWrapper.Runstats(
				new List<ICNSPair> { this },
				true,
				db2.ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly);
		}
        
        /// <summary>
        /// Checks run in priority order: a deferred ZOS node on either side means no runstats, even
        /// over the UDB_400 option; that option then forces runstats; more include columns on
        /// version 10 servers force them too. A created or altered UDB pair needs them only when
        /// its source, or else its target, collects no statistics, and a source with SPECIFICATION
        /// ONLY never does.
        /// </summary>
        public bool RunStatsNeeded
		{
			get
			{
				if (NodeFirst != null &&
					NodeFirst is CNS2Index_ZOS && (NodeFirst as CNS2Index_ZOS).Defer)
				{
					return false;
				}
				if (NodeSecond != null &&
					NodeSecond is CNS2Index_ZOS && (NodeSecond as CNS2Index_ZOS).Defer)
				{
					return false;
				}
				if (((NodeFirst != null && NodeFirst.DBType == DBInd.UDB_400) ||
					 (NodeSecond != null && NodeSecond.DBType == DBInd.UDB_400)) &&
					RootManager.PLSettings.GetBoolean(PlOptionIdx.IncludeUdb400RunstatsStatements))
					return true;
				if (NodeFirst != null && NodeSecond != null &&
					NodeFirst.Connection.ServerVersion.Major >= 10 && NodeSecond.Connection.ServerVersion.Major >= 10)
				{
					var source = GetSource(false);
					var target = GetTarget(false);
					if (target.IncludedColumns.Count > source.IncludedColumns.Count)
					{
						return true;
					}
				}
				if (WillCreated || WillAltered)
				{
					if (NodeFirst != null && NodeFirst.DBType == DBInd.DB2_UDB ||
						NodeSecond != null && NodeSecond.DBType == DBInd.DB2_UDB)
					{
						CNS2Index_UDB source = (CNS2Index_UDB)GetSource(true);
						CNS2Index_UDB target = (CNS2Index_UDB)GetTarget(true);
						if (source != null)
						{
							if (source.CollectStats == CNS2Index_UDB.CollectInd.NONE && source.SpecificationOnly == false)
								return true;
							else
								return false;
						}
						else if (target != null)
						{
							if (target.CollectStats == CNS2Index_UDB.CollectInd.NONE)
								return true;
							else
								return false;
						}
					}
				}
				// For a newly created index, runstats apply when the node is not ZOS or has no
				// tablespace id, and otherwise follow whether its tablespace is implicit; a
				// tablespace that cannot be found gives false.
				if (WillCreated)
				{
					var oIndex = (NodeFirst ?? NodeSecond) as CNS2Index_ZOS;
					if (oIndex == null)
						return true;
					NodeId id = oIndex.TablespaceId;
					if (id == null)
						return true;
					CNS2Tablespace_ZOS tbsp = oIndex.ParentDatabase.FindNode(id) as CNS2Tablespace_ZOS;
					if (tbsp != null)
						return tbsp.Implicit;
				}
				return false;
			}
		}
        
        /// <summary>
        /// Permissions are listed with this pair only when they are not compared in dependent
        /// objects; references in both directions are always added. The items list must implement
        /// IList for these casts.
        /// </summary>
        public override ICNSItemsList GetItems()
		{
			ICNSItemsList items = base.GetItems();
			if (RootManager.PLSettings.GetBoolean(PlOptionIdx.ComparePermissionsInDependentObjects) == false)
				((IList)items).Add(Permissions);
			((IList)items).Add(ReferencesTo);
			((IList)items).Add(ReferencedBy);
			return items;
		}
        
        public override SQLObject ItemType
		{
			get { return SQLObject.NODE_TABLE_INDEX; }
		}
        
        /// <summary>
        /// Returns true for any server type pair other than both UDB or both ZOS and for any status
        /// other than OK or DDL_Mismatch. On a mismatch, lists the differences that cannot be
        /// altered in place. The UDB branch reads NodeFirst and NodeSecond directly, while the ZOS
        /// branch honours bDirection.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DorleRia.Schema.Common.Pl.CNSPair.GetCompareStatusCurrentOnly", Justification = "[Triage:Four Dots][BReviewer] 2/1/2017")]
		public override bool RecreateNeedToAlter(bool bDirection)
		{
			switch (PairServType)
			{
				case PairServerTypeInd.BothUDB:
					{
						switch (GetCompareStatusCurrentOnly())
						{
							case CompareStatus.OK:
								return false;
							case CompareStatus.DDL_Mismatch:
								CNS2Index_UDB source = (CNS2Index_UDB)NodeFirst;
								CNS2Index_UDB target = (CNS2Index_UDB)NodeSecond;
								if (source.Type != target.Type)
								{
									if (!(source.Type == CNS2Index.TypeInd.PRIMARY && target.Type == CNS2Index.TypeInd.UNIQUE))
									{
										if (!(source.Type == CNS2Index.TypeInd.UNIQUE && target.Type == CNS2Index.TypeInd.PRIMARY))
											return true;
									}
								}
								if (!source.Table.Equals(target.Table) ||
									source.Clustering != target.Clustering)
									return true;
								if (source.IndexedColumns.Count != target.IndexedColumns.Count)
									return true;
								// Key columns are compared with IsEquals by position, and included
								// columns with Equals, after their counts match.
								if (source.IndexedColumns.Where((t, i) => !t.IsEquals(target.IndexedColumns[i])).Any())
									return true;
								if (source.IncludedColumns.Count != target.IncludedColumns.Count)
									return true;
								if (source.IncludedColumns.Where((t, i) => !Equals(t, target.IncludedColumns[i])).Any())
									return true;
								if (source.SpecificationOnly != target.SpecificationOnly ||
									source.TypeModelIsRejectInvalidValues != target.TypeModelIsRejectInvalidValues ||
									source.FreeSpaceAllowed != target.FreeSpaceAllowed ||
									source.FreeSpaceAllowedLevel2 != target.FreeSpaceAllowedLevel2 ||
									source.OnlineReorgThreshold != target.OnlineReorgThreshold ||
									source.AllowReverseScans != target.AllowReverseScans ||
									source.CollectStats != target.CollectStats ||
									source.PageSplitting != target.PageSplitting ||
									!CommonPl.ICNSComparableEquals(source.Extension, target.Extension, null) ||
									source.ExtensionArgs != target.ExtensionArgs
									)
									return true;
								// From V9_7 a tablespace difference forces recreation only when
								// the target names a tablespace; older targets always check.
								// SPECIFICATION ONLY targets skip the check.
								if (!target.SpecificationOnly)
								{
									if (target.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
									{
										if (target.Tablespace != null && AreTablespacesDifferent(true))
										{
											return true;
										}
									}
									else
									{
										if (AreTablespacesDifferent(true))
										{
											return true;
										}
									}
								}
								if (source.IxPartitioned != target.IxPartitioned)
									return true;
								return false;
							default:
								break;
						}
						break;
					}
				case PairServerTypeInd.BothZOS:
					{
						switch (GetCompareStatusCurrentOnly())
						{
							case CompareStatus.OK:
								return false;
							case CompareStatus.DDL_Mismatch:
								var source = (CNS2Index_ZOS)GetSource(bDirection);
								var target = (CNS2Index_ZOS)GetTarget(bDirection);
								if (source.IndexType != target.IndexType)
									return true;
								if (source.XMLPatternZOS != target.XMLPatternZOS ||
									CNS2DatatypeExt.Compare(source.XMLTypeZOS, target.XMLTypeZOS, RootManager.Mapper) == false)
									return true;
								if (source.Type != target.Type)
								{
									if (!(source.Type == CNS2Index.TypeInd.PRIMARY && target.Type == CNS2Index.TypeInd.UNIQUE))
									{
										if (!(source.Type == CNS2Index.TypeInd.UNIQUE && target.Type == CNS2Index.TypeInd.PRIMARY))
											return true;
									}
								}

                                if (!source.Table.Equals(target.Table))
									return true;
								// Extra target columns can be added in place only for a
								// CLUSTER-type index, and then the source columns must match the
								// target's leading columns. The XOR catches an empty side: source
								// with no columns and a CLUSTER target with three passes the count
								// check but is recreated here.
								if (source.IndexedColumns.Count > target.IndexedColumns.Count)
									return true;
								if (source.IndexedColumns.Count < target.IndexedColumns.Count && target.IndexType != CNS2Index_ZOS.IndexTypeInd.CLUSTER)
									return true;
								if ((source.IndexedColumns.Count == 0) ^ (target.IndexedColumns.Count == 0))
									return true;
								for (int i = 0; i < source.IndexedColumns.Count; i++)
								{
									if (source.IndexedColumns[i].IsEquals(target.IndexedColumns[i]) == false)
										return true;
								}
								if (source.Defined != target.Defined)
									return true;
								if (source.Defer != target.Defer)
									return true;
								// Null keys are compared only when both servers are major version
								// 11 or later.
								if (this.NodeFirst.Connection.ServerVersion.Major >= 11 && this.NodeSecond.Connection.ServerVersion.Major >= 11)
								{
									if (source.NullKeys != target.NullKeys)
										return true;
								}
								if (source.Partitions.Count != target.Partitions.Count)
									return true;
								// Each partition pair decides for itself whether its differences
								// need recreation.
								for (int i = 0; i < source.Partitions.Count; i++)
								{
									if (source.Partitions[i].RecreateNeedToAlter(target.Partitions[i]))
										return true;
								}
								return false;
						}
						break;
					}
			}
			return true;
		}
        
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
		{
			base.AddSyncMessages(bDirection, lMessages);
			// Adds the message about references to another schema after the base messages.
			AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
		}
        /// <summary>
        /// Reports a difference only for two UDB nodes while GenerateTablespaceClause is on and
        /// DestructTablesAndIndexesIfNeces is off. A partitioned target compares index space ids
        /// first, then the tablespace ids are compared; ids that are equal or mapped to each other
        /// count as the same.
        /// </summary>
        internal bool AreTablespacesDifferent(bool bDirection)
		{
			var src = GetSource(bDirection) as CNS2Index_UDB;
			if (src != null)
			{
				var tgt = GetTarget(bDirection) as CNS2Index_UDB;
				if (tgt != null)
				{
					var m = RootManager;
					if (m.PLSettings.GetBoolean(PlOptionIdx.GenerateTablespaceClause) && !m.PLSettings.GetBoolean(PlOptionIdx.DestructTablesAndIndexesIfNeces))
					{
						if (tgt.TablePartitioned && !m.Mapper.AreMappedOrEqual(src.GetIndexspaceID(), tgt.GetIndexspaceID(), null))
						{
							return true;
						}
						if (!m.Mapper.AreMappedOrEqual(src.TablespaceId, tgt.TablespaceId, null))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A rebuild applies only when both nodes have the same key columns by name, in any order;
		/// then it applies when the target has more include columns, or for ZOS nodes with
		/// differing PIECESIZE when the pair is altered. Example: source (A, B) and target (B, A)
		/// plus one new include gives true.
		/// </summary>
		public bool RebuildNeeded
		{
			get
			{
				if (this.NodeFirst != null && this.NodeSecond != null)
				{
					var sourceIndex = this.GetSource(false);
					var targetIndex = this.GetTarget(false);
					if (sourceIndex.IndexedColumns.Count != targetIndex.IndexedColumns.Count)
					{
						return false;
					}
					foreach (var includeCol in targetIndex.IndexedColumns)
					{
						bool found = false;
						foreach (var extCol in sourceIndex.IndexedColumns)
						{
							if (includeCol.Name == extCol.Name)
							{
								found = true;
							}
						}
						if (!found)
						{
							return false;
						}
					}
					if (targetIndex.IncludedColumns.Count > sourceIndex.IncludedColumns.Count)
					{
						return true;
					}
					if (sourceIndex is CNS2Index_ZOS && targetIndex is CNS2Index_ZOS)
					{
						if (((CNS2Index_ZOS)sourceIndex).PieceSize != ((CNS2Index_ZOS)targetIndex).PieceSize && WillAltered)
						{
							return true;
						}
					}
				}
				return false;
			}
		}
		/// <summary>
		/// REBUILD text comes from the utility wrapper using both source and target state, and only
		/// when both nodes exist; otherwise empty. Failures are traced and returned as comment
		/// lines.
		/// </summary>
		public string ScriptRebuild()
		{
			var strOut = string.Empty;
			if (NodeFirst != null && NodeSecond != null)
			{
				try
				{
					strOut = db2.ToadDB2UtilityWrapper.Rebuild(this, true, db2.ToadDB2UtilityWrapper.ServerModeInd.UseSourceAndTargetState);
				}
				catch (Exception exc)
				{
					Trace.TraceError("Exception occured while scripting REBUILD INDEX utility statement");
					Trace.TraceError("{0}\r\nStacktrace:\r\n{1}", exc.Message, exc.StackTrace);
					return
						string.Format("--Exception occured while scripting REBUILD INDEX utitlity statement.\r\n--{0}\r\n--Stacktrace:\r\n{1}",
									  exc.Message, exc.StackTrace);
				}
			}
			return strOut;
		}
    }
}
