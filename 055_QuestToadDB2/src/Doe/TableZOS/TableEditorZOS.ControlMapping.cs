/*
 * Copies the editor's table properties and grid contents onto a z/OS table schema node, which the
 * controller then uses as the target for create, create-like or alter scripting.
 * MapControlsToTargetCnsObject fetches the original node and creates a target node keyed by schema
 * and table name. It then fills, in sequence, the database and tablespace, archiving, table
 * options, columns, hash key, temporal periods and partitioning. Column renames are gathered into
 * m_slRenamedColumns during the column loop and applied to the target only after every column
 * exists. In alter mode it ends by pushing utility options from the shared z/OS settings into the
 * controller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;

namespace Quest.Toad.DB2.Doe.TableZOS
{
	public sealed partial class TableEditorZOS : DB2DoeFormWithControllerSupport
	{
		/// <summary>
		/// Rebuilds the target from the current UI state on every call. Columns, periods,
		/// versioning and partitioning are cleared before refilling, so repeated calls do not pile
		/// up entries.
		/// </summary>
		internal override void MapControlsToTargetCnsObject()
		{
			CNS2Table_ZOS original = Controller.GetOriginalNode<CNS2Table_ZOS>();
			// The node id follows the schema / Tablespace / table / Table path, with both names
			// normalized through NameToModel.
			CNS2Table_ZOS target = Controller.CreateAddTargetNode<CNS2Table_ZOS>(NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.Tablespace, NameToModel(tbName.Text), SQLObject.Table));

			if (IsCreateLike)
			{
				// In create-like mode the tablespace children and the clone base table name are
				// dropped, so the new definition does not inherit them.
				target.CollectionPack[SQLObject.Tablespace].Clear();
				target.CloneBaseTableName = null;
			}

			if (IsCreate || IsCreateLike)
			{
				// The function path lists the system schemas and then the connection's default
				// schema, quoted by DB2TrlParser.SingleQuote.
				target.Qualifier = Connection.DefaultSchema;
				target.FuncPath = "SYSIBM, SYSFUN, SYSPROC, " +
                    DB2TrlParser.SingleQuote(Connection.DefaultSchema);
			}

			// A picker object named "(none)" or with an empty name counts as no database chosen.
			if (_tableProps.TrlDatabase != null && _tableProps.TrlDatabase.Name != "(none)" && _tableProps.TrlDatabase.Name != "")
			{
				// DatabaseImplicit is cleared only when the chosen database differs from the
				// parser's database object; otherwise the existing flag is kept.
				if (target.TablespaceDB != _tableProps.TrlDatabase.Parser.DatabaseObject)
				{
					target.DatabaseImplicit = false;
				}

				target.TablespaceDB = _tableProps.TrlDatabase.Name;
			}
			else
			{
				// Without a picker object, blank or "(none)" text makes the database implicit. Any
				// other text leaves TablespaceDB as it was.
				if (string.IsNullOrEmpty(_tableProps.Database) || _tableProps.Database == "(none)")
				{
					target.TablespaceDB = null;
					target.DatabaseImplicit = true;
				}
			}

			if (_tableProps.TrlTablespace != null && _tableProps.TrlTablespace.Name != "(none)" && _tableProps.TrlTablespace.Name != "")
			{
				// Keeping the original's tablespace keeps its implicit flag, while picking another
				// one makes it explicit. In create mode original is null, so the else branch
				// applies.
				if (original != null && original.Tablespace == _tableProps.TrlTablespace.Name)
				{
					target.TablespaceImplicit = original.TablespaceImplicit;
				}
				else
				{
					target.TablespaceImplicit = false;
				}

				target.Tablespace = _tableProps.TrlTablespace.Name;
			}
			else
			{
				// Only a blank or "(none)" name clears the tablespace, but the tablespace is
				// marked implicit in either case.
				if (string.IsNullOrEmpty(_tableProps.Tablespace) || _tableProps.Tablespace == "(none)")
				{
					target.Tablespace = null;
				}

				target.TablespaceImplicit = true;
			}

			// Archiving needs the flag plus both a creator and a table chosen. Otherwise an empty
			// TabArchivation replaces any previous setting.
			if (_tableProps.IsArchivationEnabled && _tableProps.TrlArchiveCreator != null && _tableProps.TrlArchiveCreator.Name != "(none)" && _tableProps.TrlArchivationTable != null && _tableProps.TrlArchivationTable.Name != "(none)")
			{
				target.Archivation = new CNS2Table_ZOS.TabArchivation(_tableProps.TrlArchiveCreator.Name, _tableProps.TrlArchivationTable.Name);
			}
			else
			{
				target.Archivation = new CNS2Table_ZOS.TabArchivation();
			}

			// These tablespace options are copied only on version 10 or later with an implicit
			// tablespace. Otherwise the target keeps its prior values.
			if (Connection.Version.Major >= 10 && target.TablespaceImplicit)
			{
				target.Logged = _tableProps.Logged;
				target.Compress = _tableProps.Compress;
				target.TrackMod = _tableProps.TrackMod;
				target.MemberCluster = _tableProps.MemberCluster;
				target.Bufferpool = _tableProps.BufferPool;
			}
			target.ObjId = _tableProps.OBID;

			// Any page numbering value other than Relative or Absolute maps to NONE.
			switch (_tableProps.PageNum)
			{
				case PageNumEnum.Relative:
					target.PageNum = CNS2Table_ZOS.PageNumInd.RELATIVE;
					break;
				case PageNumEnum.Absolute:
					target.PageNum = CNS2Table_ZOS.PageNumInd.ABSOLUTE;
					break;
				default:
					target.PageNum = CNS2Table_ZOS.PageNumInd.NONE;
					break;
			}

			// The accelerator-only type is set only when an accelerator name is present; otherwise
			// Type is left untouched.
			if (_tableProps.IsAcceleratorOnly && !string.IsNullOrEmpty(_tableProps.Accelerator))
			{
				target.Type = CNS2Table.TypeInd.AcceleratorOnly;
				target.AcceleratorName = _tableProps.Accelerator;
			}

			// An audit value outside the three listed cases leaves Auditing unchanged. Data
			// capture below works the same way for values other than None and Changes.
			switch (_tableProps.AuditEnum)
			{
				case AuditingEnum.None:
					target.Auditing = CNS2Table_ZOS.AuditingInd.NONE;
					break;
				case AuditingEnum.Any:
					target.Auditing = CNS2Table_ZOS.AuditingInd.ALL;
					break;
				case AuditingEnum.Changes:
					target.Auditing = CNS2Table_ZOS.AuditingInd.CHANGES;
					break;
			}

			if (_tableProps.DataEnum == DataCaptureEnum.None)
			{
				target.DataCapture = CNS2Table.DataCaptureInd.None;
			}
			else if (_tableProps.DataEnum == DataCaptureEnum.Changes)
			{
				target.DataCapture = CNS2Table.DataCaptureInd.Changes;
			}

            target.RestrictedDrop = _tableProps.RestrictDrop;
            // An unlisted CCSID choice maps to DB2EncodingInd.NONE.
            switch (_tableProps.CCSID)
			{
				case EncodingEnum.Ascii:
					target.Encoding = DB2EncodingInd.Ascii;
					break;
				case EncodingEnum.Ebcdic:
					target.Encoding = DB2EncodingInd.EBCDIC;
					break;
				case EncodingEnum.Unicode:
					target.Encoding = DB2EncodingInd.Unicode;
					break;
				default:
					target.Encoding = DB2EncodingInd.NONE;
					break;
			}

			target.Volatile = _tableProps.IsVolatile;

			// Cardinality is only carried over for volatile tables.
			if (_tableProps.IsVolatile && _tableProps.Cardinality)
			{
				target.Cardinality = _tableProps.Cardinality;
			}

			target.Append = _tableProps.Append;

			// A null edit routine, validation routine, comment or label leaves the target's
			// current value in place.
			if (_tableProps.EditRoutine != null)
			{
				target.EditProc = _tableProps.EditRoutine;
			}

			if (_tableProps.ValidationRoutine != null)
			{
				target.ValidProc = _tableProps.ValidationRoutine;
			}

			if (_tableProps.Comment != null)
			{
				target.Comments = _tableProps.Comment;
			}
			if (_tableProps.Label != null)
			{
				target.Label = _tableProps.Label;
			}

			// The column list and the rename map are emptied, so both reflect only this pass.
			target.Columns.Clear();
			if (m_slRenamedColumns != null)
			{
				m_slRenamedColumns.Clear();
			}

			CNS2Column_ZOS col;
			foreach (ZosTableColumnProperties column in _tableProps.Columns)
			{
				// In alter mode each column is created under its original name so it lines up with
				// the existing column. The new name is applied later through RenameColumn.
				string orgn = column.Name;
				if (IsAlter)
				{
					orgn = column.OriginalName ?? column.Name;
				}

				// Renames are recorded only for existing columns whose normalized name changed,
				// keyed by the normalized original name.
				if (IsAlter && column.IsExisting && NameToModel(column.Name) != NameToModel(column.OriginalName))
				{
					if (m_slRenamedColumns == null)
					{
						m_slRenamedColumns = new SortedList<string, string>();
					}

					if (!m_slRenamedColumns.ContainsKey(column.OriginalName))
					{
						m_slRenamedColumns.Add(NameToModel(column.OriginalName), NameToModel(column.Name));
					}
				}

				// The column position is the 1-based index in the editor's column list.
				col = (CNS2Column_ZOS)target.CreateColumn(NameToModel(orgn), _tableProps.Columns.IndexOf(column) + 1);

				col.Datatype.TypeInd = BaseColumnProperties_ZOS.SetScriptDatatype(column.DatatypeTrl.Name);
				col.Datatype.Subtype = CNS2Datatype.SubtypeInd.NONE;
				switch (col.Datatype.TypeInd)
				{
					case DataTypeInd.Decimal:
						col.Datatype.Precision = column.Precision;
						col.Datatype.Scale = column.Scale;
						break;
					case DataTypeInd.BLOB:
					case DataTypeInd.Clob:
					case DataTypeInd.DBCLOB:
						lobColumns = true;
						switch (column.LOBUnitEnum)
						{
							case LOBSizeTypeEnum.Bytes:
								col.Datatype.Precision = column.Length;
								break;
							case LOBSizeTypeEnum.Kilobytes:
								// LOB sizes are converted to bytes. Megabytes and gigabytes
								// multiply as long and clamp to int.MaxValue, e.g. 2 MB gives
								// 2097152, while 4 GB gives 4294967296, which clamps to
								// 2147483647.
								col.Datatype.Precision = column.Length * 1024;
								break;
							case LOBSizeTypeEnum.Megabytes:
								col.Datatype.Precision = (int)Math.Min(column.Length * 1048576L, int.MaxValue);
								break;
							case LOBSizeTypeEnum.Gigabytes:
								col.Datatype.Precision = (int)Math.Min(column.Length * 1073741824L, int.MaxValue);
								break;
						}
						// From V10 the LOB inline length is stored in Scale.
						if (Connection.Version >= Constants.Versions.V10)
						{
							col.Datatype.Scale = column.InlineLength;
						}
						break;
					case DataTypeInd.RowId:
						// ROWID columns are generated always unless the user chose generated by
						// default.
						col.GeneratedAlways = !column.DefaultAlways;
						col.Datatype.Precision = column.Length;
						break;
					case DataTypeInd.DistinctType:
						col.Datatype.SetCustom(column.DistinctTypeSchema.Name, column.DistinctType.Name);
						var distinctTypeTrl = column.DistinctType as Quest.Toad.DB2.Trl.DistinctType.DistinctTypeTrl;
						if (distinctTypeTrl != null)
						{
							// A distinct type whose source type ID is one of these three values
							// also sets the lobColumns field.
							if (distinctTypeTrl.SourceTypeID == 0x194
								|| distinctTypeTrl.SourceTypeID == 0x198
								|| distinctTypeTrl.SourceTypeID == 0x19C)
							{
								lobColumns = true;
							}
						}
						break;
					case DataTypeInd.DecFloat:
						// Before V10 DECFLOAT is fixed at 10 and 6. From V10 the column's length
						// goes to precision and its precision goes to scale.
						col.Datatype.Precision = 10;
						col.Datatype.Scale = 6;
						if (Connection.Version >= Constants.Versions.V10)
						{
							col.Datatype.Precision = column.Length;
							col.Datatype.Scale = column.Precision;
						}
						break;
					case DataTypeInd.Xml:
						col.Datatype.Precision = column.Precision;
						break;
					default:
						col.Datatype.Precision = column.Length;
						break;
				}

				// Subtypes apply only to character-like types and CLOB; every other type gets
				// NONE.
				if (col.Datatype.TypeInd == DataTypeInd.Character || col.Datatype.TypeInd == DataTypeInd.VarChar || col.Datatype.TypeInd == DataTypeInd.VarChar
					|| col.Datatype.TypeInd == DataTypeInd.LONG_VARCHAR || col.Datatype.TypeInd == DataTypeInd.Clob)
				{
					switch (column.SubType)
					{
						case TabColSubTypeEnum.Bit:
							col.Datatype.Subtype = CNS2Datatype.SubtypeInd.FOR_BIT_DATA;
							break;
						case TabColSubTypeEnum.Mixed:
							col.Datatype.Subtype = CNS2Datatype.SubtypeInd.FOR_MIXED_DATA;
							break;
						case TabColSubTypeEnum.SBCS:
							col.Datatype.Subtype = CNS2Datatype.SubtypeInd.FOR_SBCS_DATA;
							break;
						case TabColSubTypeEnum.CCSID_1200:
							col.Datatype.Subtype = CNS2Datatype.SubtypeInd.CCSID_1200;
							break;
						case TabColSubTypeEnum.CCSID_1208:
							col.Datatype.Subtype = CNS2Datatype.SubtypeInd.CCSID_1208;
							break;
						default:
							// With no explicit subtype, CHAR and VARCHAR default to SBCS data,
							// while LONG VARCHAR and CLOB get NONE.
							if (col.Datatype.TypeInd == DataTypeInd.Character || col.Datatype.TypeInd == DataTypeInd.VarChar)
							{
								col.Datatype.Subtype = CNS2Datatype.SubtypeInd.FOR_SBCS_DATA;
								break;
							}
							col.Datatype.Subtype = CNS2Datatype.SubtypeInd.NONE;
							break;
					}
				}
				else
				{
					col.Datatype.Subtype = CNS2Datatype.SubtypeInd.NONE;
				}
				col.NotNullable = column.IsNotNulls;
				col.Identity = false;
				// Default is reset first, so a constant default sets only DataDefault and leaves
				// Default at None.
				col.Default = CNS2Column_ZOS.DefaultInd.None;

				switch (column.EnumDflt)
				{
					case TabColDfltEnum.None:
						col.Default = CNS2Column_ZOS.DefaultInd.None;
						break;
					case TabColDfltEnum.Default:
						switch (column.EnumDfltVal)
						{
							case TabColDfltValEnum.NULL:
								col.Default = CNS2Column_ZOS.DefaultInd.NULL;
								break;
							case TabColDfltValEnum.NONE:
								col.Default = CNS2Column_ZOS.DefaultInd.Undefined;
								break;
							case TabColDfltValEnum.Current_SQLID:
								col.Default = CNS2Column_ZOS.DefaultInd.CURRENT_SQLID;
								break;
							case TabColDfltValEnum.User:
								col.Default = CNS2Column_ZOS.DefaultInd.USER;
								break;
							case TabColDfltValEnum.SessionUser:
								col.Default = CNS2Column_ZOS.DefaultInd.SESSION_USER;
								break;
							case TabColDfltValEnum.Const:
								col.DataDefault = column.DefaultValue;
								break;
							default:
								col.Default = CNS2Column_ZOS.DefaultInd.Undefined;
								break;
						}
						break;
					case TabColDfltEnum.FieldProc:
						// The field procedure text is the procedure name with its parameter text
						// appended directly.
						col.FieldProc = column.ProcName;
						if (!string.IsNullOrEmpty(column.ProcParms))
						{
							col.FieldProc += column.ProcParms;
						}

						switch (column.EnumDfltVal)
						{
							case TabColDfltValEnum.NULL:
								col.Default = CNS2Column_ZOS.DefaultInd.NULL;
								break;
							case TabColDfltValEnum.NONE:
								col.Default = CNS2Column_ZOS.DefaultInd.Undefined;
								break;
							case TabColDfltValEnum.Current_SQLID:
								col.Default = CNS2Column_ZOS.DefaultInd.CURRENT_SQLID;
								break;
							case TabColDfltValEnum.User:
								col.Default = CNS2Column_ZOS.DefaultInd.USER;
								break;
							case TabColDfltValEnum.SessionUser:
								col.Default = CNS2Column_ZOS.DefaultInd.SESSION_USER;
								break;
							case TabColDfltValEnum.Const:
								col.DataDefault = column.DefaultValue;
								break;
							default:
								col.Default = CNS2Column_ZOS.DefaultInd.Undefined;
								break;
						}
						break;
					// A security label column has no default and is flagged with AsSecurityLabel.
					case TabColDfltEnum.SecurityLabel:
						col.Default = CNS2Column_ZOS.DefaultInd.None;
						col.AsSecurityLabel = true;
						break;
				}

				// Identity settings are built only for generated columns whose type is exactly "AS
				// IDENTITY".
				if (column.EnumDflt == TabColDfltEnum.Gerenated && column.GeneratedType == "AS IDENTITY")
				{
					col.Identity = true;
					col.GeneratedAlways = !column.DefaultAlways;
					col.IdSequence = new CNS2Sequence_ZOS();
					col.IdSequence.Start = column.StartWith.ToString();
					col.IdSequence.Increment = column.IncrementBy.ToString();
					col.IdSequence.Datatype = col.Datatype;
					if (column.Cache)
					{
						col.IdSequence.Cache = column.CacheValue;
					}
					else
					{
						// A cache of 0 is written when caching is switched off.
						col.IdSequence.Cache = 0;
					}
					// When the no-limit flag is set, the minimum or maximum is marked as none
					// instead of being copied.
					if (!column.NoMinimumValue)
					{
						col.IdSequence.MinValue = column.MinVal.ToString();
					}
					else
					{
						col.IdSequence.SetNoMinvalue();
					}
					if (!column.NoMaximumValue)
					{
						col.IdSequence.MaxValue = column.MaxVal.ToString();
					}
					else
					{
						col.IdSequence.SetNoMaxvalue();
					}

					col.IdSequence.Cycled = column.Cycle;
					col.IdSequence.Ordered = column.Order;
					// A restart value is only scripted when altering an existing table.
					if (IsAlter)
					{
						if (column.Restart)
						{
							col.IdSequence.Restart = column.RestartValue.ToString();
						}
					}
				}
				if (!string.IsNullOrEmpty(column.Comment))
				{
					col.Comments = column.Comment;
				}
				if (!string.IsNullOrEmpty(column.Label))
				{
					col.Label = column.Label;
				}

				col.Hidden = column.Hidden;

				// The generated-always flag, generate type and generation expression are set for
				// every column. The converters turn the editor strings into model values.
				col.GeneratedAlways = !column.DefaultAlways;
				col.GenerateType = ZosTableColumnProperties.GenerateTypeStringListConverter.GetModelValue(column.GeneratedType);
				col.GenExpression = ZosTableColumnProperties.GenerateExpressionStringConverter.GetModelValue(column.GeneratedExpression);

				if (Connection.Version.Major >= 10 && _tableProps.IsHashOrganized)
				{
					// The hash key sequence is the 1-based position in _hashKeyCols, e.g. the
					// second listed key column gets 2.
					if (_hashKeyCols.Contains(col.Name))
					{
						col.HashKeyColSeq = (short)(_hashKeyCols.IndexOf(col.Name) + 1);
					}
				}

				// Existing columns take over the original column's permissions, so altering does
				// not lose grants. The lookup uses col.Name, which is the original name here.
				if (IsAlter && column.IsExisting)
				{
					CNS2Column_ZOS colOrginal = (CNS2Column_ZOS)original.Columns[col.Name];
					if (colOrginal != null)
					{
						colOrginal.CopyCollectionTo(colOrginal.Permissions, col, col.Permissions);
					}
				}
			}
			if (Connection.Version.Major >= 10 && _tableProps.IsHashOrganized)
			{
				if (_hashKeyCols.Count > 0)
				{
					if (!string.IsNullOrEmpty(textEditHashSpace.Text))
					{
						// The hash space text ends in a one-letter size marker and the rest is the
						// number, e.g. "64G" gives 64 with marker G.
						target.HashSpace = new DorleRia.Schema.DB2.DBModel.SizeExt(Int64.Parse(textEditHashSpace.Text.Substring(0, textEditHashSpace.Text.Length - 1)), (SizeMarkerInd)Enum.Parse(typeof(SizeMarkerInd), textEditHashSpace.Text.Substring(textEditHashSpace.Text.Length - 1)));
					}
				}
			}

            // Periods and versioning are rebuilt from scratch on each call.
            target.Periods.Clear();
            target.Versioning = null;

            if (_tableProps.IsTemporal)
            {
                foreach (TablePeriodProperties period in _tableProps.Periods)
                {
                    var perc = new CNS2Table.Period();
					// Inclusive is copied from the editor only when it is already non-null. The
					// step above ensures this for BUSINESS_TIME on versions above V11; other
					// periods keep what Period initializes.
					if (Connection.Version > Constants.Versions.V11 && period.Name == "BUSINESS_TIME")
					{
						perc.Inclusive = false;
					}
                    perc.Parent = target;
                    perc.Name = period.Name;
                    // Begin and end column ids are nested under the table's full ID.
                    perc.BeginColName = NodeId.Create(target.FullID, NodeId.Create(NameToModel(period.BeginColumn), SQLObject.Column));
                    perc.EndColName = NodeId.Create(target.FullID, NodeId.Create(NameToModel(period.EndColumn), SQLObject.Column));
					if(perc.Inclusive != null)
					{
						perc.Inclusive = period.Inclusive;
					}
                    target.Periods.Add(perc);
                    if (period.IsSystemPeriod)
                    {
                        if (!String.IsNullOrEmpty(period.HistoryTableName))
                        {
                            // A system period with a history table adds a versioning collection
                            // and node that points at that history table.
                            target.CollectionPack.Add(SQLObject.TableVersioning, new NodeCollection());
                            var verid = NodeId.Create(target.FullID, NodeId.Create(target.Name, SQLObject.TableVersioning));
                            var versioning = Controller.CreateAddNode<CNS2Table.CNS2Versioning>(verid);
                            target.Versioning = versioning;
                            versioning.Parent = target;
                            versioning.HistoryTable = NodeId.Create(period.HistoryTableSchema, SQLObject.Tablespace, period.HistoryTableName, SQLObject.Table);
                        }
                    }
                }
            }

            // Range partitioning comes from the partition grid, while partition-by-growth tables
            // take the else branch.
            if (_tableProps.IsPartitioned && !_tableProps.IsPartitionedBySize)
            {
                System.Data.DataTable dt = partitionControl.DataTable;

                target.Partitioning.Clear();

                int index;
                // Partitioning key columns are added only from the first row. Later rows only
                // contribute their limit values.
                bool first = true;

                short partindex = 0;

                foreach (DataRow row in dt.Rows)
				{
					short columnindex  = 0;
					string sValue = "";

                    // Each partition's column values come from the child rows and are joined with
                    // commas in column order.
                    foreach (DataRow rowcolumn in row.GetChildRows("Partitions_Columns_FK"))
                    {
						if (first)
						{
							target.Partitioning.AddColumn((int)(columnindex = (short)(columnindex + 1)), NameToModel(rowcolumn["COLUMN"].ToString()),
								rowcolumn["ORDER"].ToString() == "DESC");
						}
						else
						{
							columnindex = (short)(columnindex + 1);
						}

						if (sValue.Length > 0)
						{
							sValue = sValue + ",";
						}
						sValue = sValue + rowcolumn["VALUE"].ToString();
                    }

					sValue = CNSTextHelper.TrimEndCommas(sValue);
					// After trailing commas are trimmed, empty values become MAXVALUE. The loop is
					// needed because Replace skips overlaps, e.g. "10,,,20" becomes
					// "10,MAXVALUE,,20" and then "10,MAXVALUE,MAXVALUE,20".
					while(sValue.Contains(",,"))
					{
						sValue = sValue.Replace(",,", ",MAXVALUE,");
					}

					// A per-partition hash space uses the same number-plus-marker format as the
					// table-level hash space.
					if(Connection.Version.Major >= 10 && partitionControl.HashSpaceColVisible && !String.IsNullOrEmpty(row["HashSpace"] as string))
					{
						String hs = (String)row["HashSpace"];
						SizeMarkerInd smi = (SizeMarkerInd)Enum.Parse(typeof(SizeMarkerInd), hs.Substring(hs.Length - 1));
						// Partitions are numbered from 1 in grid row order.
						target.Partitioning.AddPartition(
							index = (short)(++partindex),
							sValue, new DorleRia.Schema.DB2.DBModel.SizeExt(Int64.Parse(hs.Substring(0, hs.Length - 1)), smi));
					}
					else
					{

						target.Partitioning.AddPartition(
							index = (short)(++partindex),
							sValue);
					}
					first = false;
				}
            }
            else
            {
                target.Partitioning.Clear();
                // The data set size is the growth size in gigabytes.
                target.DSSize = new DorleRia.Schema.DB2.DBModel.SizeExt(_tableProps.TsPartitionGrowthSize, SizeMarkerInd.G);
                // The tablespace type switches to GROWTH only from Undefined with a positive size,
                // and reverts to Undefined when partition-by-size is turned off.
                if (target.TablespaceType == CNS2Tablespace.TypeInd.Undefined && _tableProps.TsPartitionGrowthSize > 0 && _tableProps.IsPartitionedBySize)
                {
                    target.TablespaceType = CNS2Tablespace.TypeInd.GROWTH;
                }
                else if (target.TablespaceType == CNS2Tablespace.TypeInd.GROWTH && !_tableProps.IsPartitionedBySize)
                {
                    target.TablespaceType = CNS2Tablespace.TypeInd.Undefined;
                }
            }

			//Renaming of constraints...
			if (IsAlter && m_slRenamedColumns != null)
			{
				// Renames run after all columns are built, so every original name already exists
				// on the target.
				foreach (var pair in m_slRenamedColumns)
				{
					target.RenameColumn(pair.Key, pair.Value, true);
				}
			}

			// Utility setting for script generator
			if (IsAlter)
			{
				// UseTempTables is written into the shared settings instance before that instance
				// is handed to the controller.
				DB2Settings.Instance.ZOSSettings.AllUtilSettings.UseTempTables = base.UseTempTables;
				Controller.SetOption(ScripterOptionInd.AllUtilSettings, DB2Settings.Instance.ZOSSettings.AllUtilSettings);
				Controller.SetOption(ScripterOptionInd.DropTemporaryTablesInLastScript, base.UseTempTables);

				Controller.SetOption(ScripterOptionInd.AddRunstatsUtility, DB2Settings.Instance.ZOSSettings.RunstatsSettings.EnableRunstats);
				Controller.SetOption(ScripterOptionInd.OnlyCollectIndexStatistics, DB2Settings.Instance.ZOSSettings.RunstatsSettings.AlwaysCollectIndexStatistics);

				Controller.SetOption(ScripterOptionInd.AddCheckDataUtility, DB2Settings.Instance.ZOSSettings.CheckDataSettings.EnableCheckData);

				Controller.SetOption(ScripterOptionInd.AddReorgUtility, true); // always reorg the table
				Controller.SetOption(ScripterOptionInd.UseReorgType, DB2Settings.Instance.ZOSSettings.AllUtilSettings.UseReorg);
				Controller.SetOption(ScripterOptionInd.ReorgIndex, DB2Settings.Instance.ZOSSettings.ReorgSettingsZOS.EnableCopyB4Reorg);
				// RecoverPath is null when recovery script generation is disabled.
				Controller.SetOption(ScripterOptionInd.RecoverPath, DB2Settings.Instance.GenerateRecoveryScript ? DB2Settings.Instance.RecoveryPath : null);
			}
		}
    }
}
