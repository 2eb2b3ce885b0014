/*
 * Edits a DB2 LUW external table through a form that keeps its whole state in one
 * LuwExternalTableProperties object, shown in a property grid and a columns page.
 * MapOriginalCnsObjectToControls builds that object; for an existing table it fills it from the
 * original model node through GetTableInformation. MapControlsToTargetCnsObject later writes the
 * edited values back into a new target node. GetScript runs HasErrors first and builds the script
 * only when no error was found. The properties object and the rename map m_slRenamedColumns are
 * shared by these steps, and the columns page is refreshed from the same object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe.UIElements;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.ExtTable;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.DB2.Trl.TableGeneral;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.Table
{
	/// <summary>
	/// Most inherited page kinds (MDC, RCT, distribution, partitions, periods and the tablespace
	/// tab) are built by the designer code but hidden once the node has been mapped. Only the
	/// General and Columns pages and the SQL page stay in use.
	/// </summary>
	public sealed class ExternalTableEditorLUW : DB2DoeFormWithControllerSupport
	{
		/// <summary>
		/// Single editable state of the table and its columns, bound to the property grid. It is
		/// created anew in MapOriginalCnsObjectToControls and replaced wholesale by
		/// SetObjectProperties.
		/// </summary>
		private LuwExternalTableProperties m_tableProperties;
		/// <summary>
		/// Maps the model name of each renamed existing column (original to new) while altering. It
		/// stays null until the first rename is seen and is cleared at the start of every
		/// MapControlsToTargetCnsObject pass, so the map always reflects the current column list.
		/// </summary>
		private SortedList<string, string> m_slRenamedColumns;

		private System.ComponentModel.IContainer components;
		private Quest.Toad.Doe.Base.DoePageControl pgctlGeneral;
		private Quest.Toad.Doe.Base.DoePageControl pgctlColumns;
		private Quest.Toad.Doe.Base.DoePageControl pgctlMDC;
		private System.Windows.Forms.Panel topPanel;
		private SchemaListControl schemaListControl;
		private System.Windows.Forms.Label lblSchema;
		private DevExpress.XtraEditors.TextEdit txtName;
		private System.Windows.Forms.Label lblName;
		private System.Data.DataTable tableColumns;
		private System.Data.DataColumn dcName;
		private System.Data.DataColumn dcDataType;
		private System.Data.DataColumn dcLength;
		private System.Data.DataColumn dcScale;
		private System.Data.DataColumn dcNulls;
		private System.Data.DataColumn dcIdentity;
		private System.Data.DataColumn dcDefault;
		private System.Data.DataColumn dcComment;
		private System.Data.DataColumn dcColNo;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataTable tableKeys;
		private System.Data.DataColumn dataColumn21;
		private System.Data.DataColumn dataColumn22;
		private System.Data.DataColumn dataColumn23;
		private System.Data.DataTable dataTable1;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataColumn dataColumn8;
		private System.Data.DataColumn dataColumn9;
		private System.Data.DataColumn dataColumn10;
		private System.Data.DataColumn dataColumn11;
		private System.Data.DataColumn dataColumn12;
		private System.Data.DataColumn dataColumn13;
		private System.Data.DataTable dataTable2;
		private System.Data.DataColumn dataColumn14;
		private System.Data.DataColumn dataColumn15;
		private System.Data.DataColumn dataColumn16;
		private System.Data.DataTable dataTable3;
		private System.Data.DataColumn dataColumn17;
		private System.Data.DataColumn dataColumn18;
		private System.Data.DataColumn dataColumn19;
		private System.Data.DataColumn dataColumn20;
		private System.Data.DataColumn dataColumn24;
		private System.Data.DataColumn dataColumn25;
		private System.Data.DataColumn dataColumn26;
		private System.Data.DataColumn dataColumn27;
		private System.Data.DataColumn dataColumn28;
		private System.Data.DataColumn dataColumn29;
		private System.Data.DataColumn dataColumn30;
		private System.Data.DataTable dataTable4;
		private System.Data.DataColumn dataColumn31;
		private System.Data.DataColumn dataColumn32;
		private System.Data.DataColumn dataColumn33;
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGrid;
		private Quest.Toad.Doe.Base.DoePageControl pgctlRCT;
		private Quest.Toad.Doe.Base.DoePageControl pgctlPartitions;
		private DevExpress.XtraTab.XtraTabControl tabcontrolMain;
		private DevExpress.XtraTab.XtraTabPage tabpageGeneral;
		private DevExpress.XtraTab.XtraTabPage tabpageTablespace;
		private System.Windows.Forms.ContextMenuStrip menuTS;
		private System.Windows.Forms.ToolStripMenuItem mitmSelectAll;
		private System.Windows.Forms.ToolStripMenuItem mitmUnselectAll;
		private ExternalTableEditorColumnsPage tableEditorColumnsPage;
		private Quest.Toad.Doe.Base.DoePageControl pgctlDistribution;
		private Quest.Toad.Doe.Base.DoePageControl pgctlPeriods;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControlPeriods;

		/// <summary>
		/// Returns the current properties object; it is null until MapOriginalCnsObjectToControls
		/// or SetObjectProperties has run.
		/// </summary>
		internal LuwExternalTableProperties TableProperties
		{
			get { return m_tableProperties; }
		}

		/// <summary>
		/// Only stores the flag, which starts as true; this class never reads it itself.
		/// </summary>
		internal bool TrackSelectionChanging
		{
			get
			{
				return m_trackSelectionChanging;
			}
			set
			{
				m_trackSelectionChanging = value;
			}
		}

		/// <summary>
		/// Passes straight through to the columns page, so it is only usable after
		/// InitializeComponent has created that page.
		/// </summary>
		internal bool RemoveColumnButtonEnabled
		{
			get
			{
				return tableEditorColumnsPage.RemoveColumnButtonEnabled;
			}
			set
			{
				tableEditorColumnsPage.RemoveColumnButtonEnabled = value;
			}
		}

		bool m_trackSelectionChanging = true;

		/// <summary>
		/// InitializeComponent must run first, because the page controls used as ActivePage and the
		/// controls used later exist only after it.
		/// </summary>
		public ExternalTableEditorLUW()
		{
			InitializeComponent();
			// Binds the form's controller to external table Trl objects of the Table kind. Later
			// calls to Controller depend on this having run.
			base.InitController(typeof(ExtTableTrl), SQLObject.Table);
			base.ActivePage = this.pgctlGeneral;
			m_slRenamedColumns = null;

			base.DatabaseType = "External Table";
		}

		internal string GetSchemaForCreateStatement()
		{
			return schemaListControl.GetSchemaForCreateStatement();
		}
		
		/// <summary>
		/// Besides the designer components, this detaches the ActivePageChanged handler that
		/// InitializeComponent attaches and MapOriginalCnsObjectToControls re-attaches.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				this.ActivePageChanged -= EditorForm_ActivePageChanged;
			}

            base.Dispose(disposing);
		}

		/// <summary>
		/// Order matters here: the name must be set before GetTableInformation, which copies it
		/// into txtName when altering. The columns page is initialised before that call, which ends
		/// by binding its data source. The grid is bound only after the columns have been filled
		/// in.
		/// </summary>
		internal override void MapOriginalCnsObjectToControls()
		{
			CNS2Table_UDB m_cnsTable = Controller.GetOriginalNode<CNS2Table_UDB>();

			// Create mode keeps this empty name; for other modes it is overwritten from the parsed
			// Trl below.
			m_tableProperties = new LuwExternalTableProperties(Connection, IsAlter) { Name = string.Empty };

			if (!IsCreate)
			{
				// The editor's Trl is parsed into schema and object name; the schema goes straight
				// into the schema picker.
				TrlParser typeTrl = new TrlParser(this.Trl);
				schemaListControl.SchemaName = typeTrl.Schema;
				m_tableProperties.Name = typeTrl.DatabaseObject;
			}

			tableEditorColumnsPage.Initialize();

			// Create mode starts with no columns; alter and create-like load them from the
			// original node.
			if (!IsCreate)
				GetTableInformation(m_cnsTable);

			this.propertyGrid.SelectedObject = m_tableProperties;
			RegisterObject(m_tableProperties);

			this.tableEditorColumnsPage.InitColumnsEditor(IsAlter);

			// The handler is detached while the unused pages are hidden and reattached afterwards,
			// so hiding them does not run EditorForm_ActivePageChanged.
			ActivePageChanged -= EditorForm_ActivePageChanged;
			this.pgctlPartitions.ShowPage = false;
			this.tabpageTablespace.PageVisible = false;
			this.pgctlPeriods.ShowPage = false;
			this.pgctlMDC.ShowPage = false;
			this.pgctlRCT.ShowPage = false;
			this.pgctlDistribution.ShowPage = false;
			ActivePageChanged += EditorForm_ActivePageChanged;

			if (this.txtName.CanFocus)
				this.txtName.Focus();
		}

		/// <summary>
		/// Rebuilds the target node from scratch on each call. It sets the name, marks the node
		/// external and recreates every column from TableColumns in list order. It then clears the
		/// features this editor does not offer (periods, versioning, partitioning, dimensions,
		/// tablespace, comments), copies the external table options, and in alter mode applies
		/// renames and the drop-restrict option.
		/// </summary>
		internal override void MapControlsToTargetCnsObject()
		{
			// Both schema and table name go through NameToModel, so the node id uses model
			// spelling rather than the text typed in the controls.
			NodeId m_cnsTableName = NodeId.Create(
				NameToModel(schemaListControl.SchemaName),
				SQLObject.Schema,
				NameToModel(this.txtName.Text),
				SQLObject.Table,
				null);

			CNS2Table_UDB cnsImTab = Controller.CreateAddTargetNode<CNS2Table_UDB>(m_cnsTableName);

			// The node is always marked as an external table, and its qualifier is the
			// connection's default schema, not the chosen schema.
			cnsImTab.Type = CNS2Table.TypeInd.External;
			cnsImTab.Qualifier = Connection.DefaultSchema;
			CNS2Table_UDB origTable = Controller.GetOriginalNode<CNS2Table_UDB>();

			// reset col list in cnsTable
			cnsImTab.CollectionPack[SQLObject.Column].Clear();
			// The rename map is rebuilt from scratch below, so a column renamed back to its
			// original name drops out of it.
			if (m_slRenamedColumns != null)
			{
				m_slRenamedColumns.Clear();
			}

			cnsImTab.PartitionColumns.Clear();
			foreach (var col in this.m_tableProperties.TableColumns)
			{
				if (IsAlter)
				{
					// Only existing columns whose model name differs from their model original
					// name count as renamed; new columns are never recorded.
					if (!col.IsNewColumn && NameToModel(col.Name) != NameToModel(col.OriginalName))
					{
						if (m_slRenamedColumns == null)
							m_slRenamedColumns = new SortedList<string, string>();

						if (!m_slRenamedColumns.ContainsKey(col.OriginalName))
							m_slRenamedColumns.Add(NameToModel(col.OriginalName), NameToModel(col.Name));
					}
				}

				// When altering, each column is created under its original name (new columns fall
				// back to Name). The real renames happen at the end through RenameColumn, so
				// lookups against the original table still match.
				string targetColName;
				if (!IsAlter)
				{
					targetColName = col.Name;
				}
				else
				{
					targetColName = col.OriginalName ?? col.Name;
				}

				targetColName = NameToModel(targetColName);

				// The position passed is the column's index in TableColumns; for example, the
				// third column in the grid gets 2, and SeqNo below gets the same value.
				CNS2Column_UDB newColumn = (CNS2Column_UDB)cnsImTab.CreateColumn(targetColName, this.m_tableProperties.TableColumns.IndexOf(col));

				// For alter and create-like, any state the original node holds for this column is
				// copied first, so the assignments that follow override it.
				if (IsAlter || IsCreateLike)
				{
					// copy perm from old table
					if (origTable != null && origTable.Columns.ContainsKey(newColumn.RealFullID))
					{
						origTable.Columns[newColumn.FullID].CopyTo(newColumn);
					}
				}

				// col pos
				newColumn.SeqNo = this.m_tableProperties.TableColumns.IndexOf(col);

				// The type is set by kind. Standard types are mapped from their type name,
				// Referenced sets a reference with its custom schema and name plus an optional
				// scope table, UDDT becomes a distinct type, and every other kind is treated as
				// structured.
				if (col.ColDatatype == ColumnDatatypeEnum.Standard)
				{
					newColumn.Datatype.TypeInd = CNS2Datatype.SwitchType(col.DataType);
					// FOR BIT DATA is carried as a subtype on the datatype rather than as part of
					// the type name.
					newColumn.Datatype.Subtype = col.IsForBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;
				}
				else if (col.ColDatatype == ColumnDatatypeEnum.Referenced)
				{
					newColumn.Datatype.TypeInd = DataTypeInd.Reference;
					newColumn.Datatype.SetCustom(col.ReferencedTypeSchema.Parser.DatabaseObject,
					                             col.ReferencedTypeName.Parser.DatabaseObject);

					if (col.ScopeTable != null)
					{
						newColumn.ScopeTable = NodeId.Create(col.ScopeSchema, SQLObject.Schema, col.ScopeTable,
						                                     SQLObject.Table, null);
					}
				}
				else
				{
					string fitsOwner;
					string fitsName;
					if (col.ColDatatype == ColumnDatatypeEnum.UDDT)
					{
						newColumn.Datatype.TypeInd = DataTypeInd.Distinct;
						fitsOwner = col.DistinctTypeSchema.Name;
						fitsName = col.DistinctTypeName.Name;
					}
					else
					{
						newColumn.Datatype.TypeInd = DataTypeInd.Structured;
						fitsOwner = col.StructuredTypeSchema.Name;
						fitsName = col.StructuredTypeName.Name;
					}

					newColumn.Datatype.SetCustom(fitsOwner, fitsName);

					// Distinct types also need their base type, which is resolved by creating a
					// DistinctTypePropertyTrl for the chosen type and mapping its source data
					// type.
					if (newColumn.Datatype.TypeInd == DataTypeInd.Distinct)
					{
						DistinctTypePropertyTrl distinctTrl = new DistinctTypePropertyTrl(col.DistinctTypeName.ToString(), col.DatatypeTrl.Connection);
						newColumn.Datatype.BaseTypeInd = CNS2Datatype.SwitchType(distinctTrl.SourceDataType);
					}
				}

				newColumn.Logged = col.IsLogged;
				newColumn.Compact = col.IsCompact;

				// Plain scale and precision are copied first; the type switch below overrides them
				// where a type stores its size differently.
				newColumn.Datatype.Scale = col.Scale;
				newColumn.Datatype.Precision = col.Precision;

                #region Datatype mapping.
                // Precision means something different per type: LOBs store bytes, character and
                // graphic types store character units, and DECFLOAT is snapped to 16 or 34. From
                // V97 on, TIMESTAMP moves the fractional-second precision into Scale and stores
                // the derived column length as Precision.
                if (col.ColDatatype == ColumnDatatypeEnum.Standard)
				{
					switch (col.DataType)
					{
						case "BLOB":
						case "CLOB":
						case "DBCLOB":
							// want length in bytes for precision
							newColumn.Datatype.Precision = (int) col.GetLengthInBytes();
							break;
						case "CHARACTER":
						case "CHAR":
						case "VARCHAR":
						case "GRAPHIC":
						case "VARGRAPHIC":
							// want length in char units for precision
							newColumn.Datatype.Precision = (int) col.Length;
							break;
						case "DECFLOAT":
							// Only two DECFLOAT sizes exist here: a precision of 10 becomes 16,
							// and 20 becomes 34.
							newColumn.Datatype.Precision = col.Precision <= 16 ? 16 : 34;
							break;
						case "XML":
							newColumn.InlineLength = col.InlineLength;
							break;
						case "TIMESTAMP":
							if (Connection.Version >= Constants.Versions.V97)
							{
								newColumn.Datatype.Scale = col.Precision;
								newColumn.Datatype.Precision = col.GetTimestampColumnLength(col.Precision);
							}
							break;
					}

					// The string unit is converted by enum member name, so each
					// ColumnStringUnitEnum name must also exist in StringUnitInd; otherwise
					// Enum.Parse throws ArgumentException.
					if (col.StringAttributeSupported && newColumn.Datatype.IsStringUnitSupported)
					{
						CNS2Datatype.StringUnitInd unit =
							(CNS2Datatype.StringUnitInd)Enum.Parse(typeof(CNS2Datatype.StringUnitInd), col.StringUnitAttribute.ToString());
						newColumn.Datatype.StringUnit = unit;
					}
				}

				// For structured types the inline length is stored as the datatype precision;
				// every other type keeps it in InlineLength.
				if (col.SupportsInlineLength())
				{
					if (newColumn.Datatype.TypeInd == DataTypeInd.Structured)
					{
						newColumn.Datatype.Precision = col.InlineLength;
					}
					else
					{
						newColumn.InlineLength = col.InlineLength;
					}
				}

				// Datalink options are taken only when type options exist, and a previously copied
				// value is left as it is otherwise.
				if (col.TypeOptions != null)
				{
					// datalink options
					newColumn.DatalinkFeatures = col.TypeOptions.DataLinkOptions;
				}

				newColumn.NotNullable = col.IsNotNulls;

				newColumn.Logged = col.IsLogged;
				newColumn.Compact = col.IsCompact;

				// default
				if (col.IsDefault)
				{
					// default: DEFAULT keyword and the value is blank
					// not null: NOT NULL and the value is blank
					// system: DEAFULT keyword and the value is NULL
					if (col.IsNotNulls && col.ColumnDataEnum == ColumnDataEnum.SysDefault &&
						col.SystemDefault == ColumnSystemDefaultEnum.Null)
					{
						// Per the notes above, a NOT NULL column whose system default is NULL is
						// written with an empty default, meaning a DEFAULT clause with no value. A
						// null DataDefault means no default at all.
						newColumn.DataDefault = string.Empty;
					}
					else if (col.DefaultValue == null)
					{
						newColumn.DataDefault = string.Empty;
					}
					else
					{
						// The three user special registers are written as an empty default, while
						// any other system or user default keeps DefaultValue as typed.
						switch (col.SystemDefault)
						{
							case ColumnSystemDefaultEnum.CurrentUser:
							case ColumnSystemDefaultEnum.SessionUser:
							case ColumnSystemDefaultEnum.SystemUser:
								newColumn.DataDefault = string.Empty;
								break;
							default:
								newColumn.DataDefault = col.DefaultValue;
								break;
						}
					}
				}
				else
					newColumn.DataDefault = null;

				// IDENTITY
				newColumn.Identity = col.IsIdentity;
				// An identity column gets a fresh sequence that shares the column's datatype.
				// Numeric settings are stored as strings, and NO MINVALUE and NO MAXVALUE replace
				// the limits when set.
				if (col.IsIdentity)
				{
					// Identity columns are GENERATED ALWAYS unless the user chose BY DEFAULT.
					newColumn.GeneratedAlways = !col.IsGenerateByDefault;
					newColumn.IdSequence = new CNS2Sequence_UDB();
					newColumn.IdSequence.Datatype = newColumn.Datatype;
					newColumn.IdSequence.Start = Convert.ToString(col.StartWith);
					newColumn.IdSequence.Increment = Convert.ToString(col.Increment);
					newColumn.IdSequence.Cache = col.Cache;

					if (!col.NoMinValue)
					{
						newColumn.IdSequence.MinValue = Convert.ToString(col.MinValue);
					}
					else
					{
						newColumn.IdSequence.SetNoMinvalue();
					}

					if (!col.NoMaxValue)
					{
						newColumn.IdSequence.MaxValue = Convert.ToString(col.MaxValue);
					}
					else
					{
						newColumn.IdSequence.SetNoMaxvalue();
					}

					newColumn.IdSequence.Cycled = col.IsCycle;
					newColumn.IdSequence.Ordered = col.IsOrder;

					// RESTART only applies when altering; a restart without a value is written as
					// an empty string.
					if (IsAlter && col.IsRestart)
					{
						newColumn.IdSequence.Restart = ((col.RestartWith != null) ? col.RestartWith.ToString() : string.Empty);
					}

					// An identity column never carries a generation expression.
					newColumn.GenerationExpression = null;
				}
				else if (col.IsGenerated)
				{
					// ROW CHANGE TIMESTAMP
					newColumn.GeneratedAlways = (col.ColumnGeneratedType == ColumnGeneratedTypeEnum.GeneratedAlways);
					// Row-change timestamps depend on the server version. From V10 any choice goes
					// through the converter; from V95 up to V10 only "AS ROW CHANGE" is mapped,
					// and any other choice leaves GenerateType as it is.
					if (newColumn.Datatype.TypeInd == DataTypeInd.Timestamp)
					{
						if (Connection.Version >= Constants.Versions.V10)
						{
							newColumn.GenerateType = GenerateTypeStringListConverter.GetModelValue(col.RowChangeTimestamp);
						}
						else if (Connection.Version >= Constants.Versions.V95 && col.RowChangeTimestamp == "AS ROW CHANGE")
						{
							newColumn.GenerateType = CNS2Column.GenerateTypeInd.RowChangeTimestamp;
						}
					}

					// An expression is only written when no row-change option is chosen. It is
					// wrapped in AS ( ) unless it already starts with "AS (" in any case, so "a +
					// b" becomes "AS (a + b)" while "as (a + b)" is kept as typed.
					if ("None" == col.RowChangeTimestamp && !string.IsNullOrWhiteSpace(col.GeneratedAlwaysAs))
					{
						if (col.GeneratedAlwaysAs.StartsWith("AS (", true, null))
						{
							newColumn.GenerationExpression = col.GeneratedAlwaysAs;
						}
						else
						{
							newColumn.GenerationExpression = string.Format("AS ({0})", col.GeneratedAlwaysAs);
						}
					}
				}
				else
				{
					// A column that is neither identity nor generated has both generation settings
					// reset, clearing anything copied from the original table.
					newColumn.GenerationExpression = null;
					newColumn.GenerateType = CNS2Column.GenerateTypeInd.None;
				}

				// Hidden
				newColumn.Hidden = col.Hidden;

				// compresss
				newColumn.Compressed = false;

				// security label
				newColumn.SecLabel = null;

				// comments
				newColumn.Comments = null;

				// Existing columns in alter mode get the original column's permissions, found
				// under the name the column was created with, which is its original name.
				if (IsAlter && !col.IsNewColumn)
				{
					CNS2Column_UDB q = (CNS2Column_UDB)origTable.Columns[newColumn.Name];
					if (q != null)
					{
						q.CopyCollectionTo(
							q.Permissions, newColumn, newColumn.Permissions);
					}
				}
                #endregion
            }

			// temporal table
			cnsImTab.Periods.Clear();
			// This editor offers no periods or versioning, so any copied from the original are
			// dropped.
			cnsImTab.Versioning = null;

			// distribution and organization
			cnsImTab.PartitionColumns.Clear();
			// Partition columns are cleared again here after the loop, along with dimensions and
			// key-sequence columns, so the target never carries distribution or organisation
			// settings.
			cnsImTab.Dimensions.Clear();
			cnsImTab.KeySequenceOrganization.Columns.Clear();

			// table properties
			cnsImTab.Tablespace = null;
			// Tablespace and comments are always cleared for an external table.
			cnsImTab.Comments = null;
			cnsImTab.ExtTableBoolStyle = m_tableProperties.BoolStyle;
			cnsImTab.ExtTableFileName = m_tableProperties.DataFile;
			cnsImTab.ExtTableDateDelimiter = m_tableProperties.DateDelim;
			cnsImTab.ExtTableDateStyle = m_tableProperties.DateStyle;
			// Only Comma maps to ','; any other choice is written as '.'.
			cnsImTab.ExtTableDecimalDelimiter = m_tableProperties.DecimalDelim == LuwExternalTableProperties.DecimalDelimiterEnum.Comma
			                                    	? ','
			                                    	: '.';
			cnsImTab.ExtTableEncoding = m_tableProperties.Encoding;
			cnsImTab.ExtTableFieldDelimiter = m_tableProperties.FieldDelim;
			// Compression is true only for Gzip.
			cnsImTab.ExtTableIsCompress = m_tableProperties.IsCompressed == LuwExternalTableProperties.CompressEnum.Gzip;
			cnsImTab.ExtTableIsCRInString = m_tableProperties.IsCrInString == DefaultYesNoEnum.Yes;
			cnsImTab.ExtTableIsControlCharacters = m_tableProperties.IsCtrlChars == DefaultYesNoEnum.Yes;
			cnsImTab.ExtTableEscapeChar = m_tableProperties.EscapeChar;
			cnsImTab.ExtTableIsFillRecord = m_tableProperties.IsFillRecord == DefaultYesNoEnum.Yes;
			// Three-way mapping: Yes gives ON, Keep gives KEEP, and anything else gives OFF.
			cnsImTab.ExtTableIgnoreZero = (m_tableProperties.IgnoreZero == LuwExternalTableProperties.IgnoreZeroEnum.Yes)
			                              	? CNS2Table_UDB.ExtTableIgnoreZeroInd.ON
			                              	: ((m_tableProperties.IgnoreZero == LuwExternalTableProperties.IgnoreZeroEnum.Keep)
			                              	   	? CNS2Table_UDB.ExtTableIgnoreZeroInd.KEEP
			                              	   	: CNS2Table_UDB.ExtTableIgnoreZeroInd.OFF);
			cnsImTab.ExtTableIsIncludeHeader = m_tableProperties.IsIncludeHeader == DefaultYesNoEnum.Yes;
			cnsImTab.ExtTableIsIncludeZeroSeconds = m_tableProperties.IsIncludeZeroSeconds == DefaultYesNoEnum.Yes;
			cnsImTab.ExtTableIsTimeRoundNanos = m_tableProperties.IsTimeRoundNanos == DefaultYesNoEnum.Yes;
			cnsImTab.ExtTableIsTruncString = m_tableProperties.IsTruncString == DefaultYesNoEnum.Yes;
			cnsImTab.ExtTableLogPath = m_tableProperties.LogPath;
			cnsImTab.ExtTableMaxErrors = m_tableProperties.MaxError;
			cnsImTab.ExtTableMaxRows = m_tableProperties.MaxRows;
			cnsImTab.ExtTableNullValue = m_tableProperties.NullValue;
			// Single gives SINGLE, Double gives DOUBLE, and anything else gives NO.
			cnsImTab.ExtTableQuotedValue =
				(m_tableProperties.QuotedValue == LuwExternalTableProperties.QuotedValueEnum.Single)
					? CNS2Table_UDB.ExtTableQuotedValueInd.SINGLE
					: ((m_tableProperties.QuotedValue == LuwExternalTableProperties.QuotedValueEnum.Double)
					   	? CNS2Table_UDB.ExtTableQuotedValueInd.DOUBLE
					   	: CNS2Table_UDB.ExtTableQuotedValueInd.NO);
			// CR maps to a carriage return; any other choice maps to a line feed.
			cnsImTab.ExtTableRecordDelimiter =
				m_tableProperties.RecDelim == LuwExternalTableProperties.RecDelimEnum.CR ? '\r' : '\n';
			cnsImTab.ExtTableRemoteSource = m_tableProperties.RemoteSource;
			cnsImTab.ExtTableRequireQuotes = m_tableProperties.RequireQuotes == DefaultYesNoEnum.Yes;
			cnsImTab.ExtTableSkipRows = m_tableProperties.SkipRows;
			cnsImTab.ExtTableSocketBufSize = m_tableProperties.SocketBufSize;
			cnsImTab.ExtTableTimeDelimiter = m_tableProperties.TimeDelim;
			cnsImTab.ExtTableTimeStyle = m_tableProperties.TimeStyle;
			cnsImTab.ExtTableY2Base = m_tableProperties.Y2Base;
			// ASCII and Unicode map directly; any other CCSID choice leaves the encoding
			// unspecified.
			switch (m_tableProperties.CCSID)
			{
				case EncodingEnum.ASCII:
					cnsImTab.Encoding = DB2EncodingInd.ASCII;
					break;
				case EncodingEnum.Unicode:
					cnsImTab.Encoding = DB2EncodingInd.UNICODE;
					break;
				default:
					cnsImTab.Encoding = DB2EncodingInd.NOT_SPECIFIED;
					break;
			}

			// for create like, drop the constraints
			if (IsCreateLike)
			{
				cnsImTab.CollectionPack[SQLObject.Constraint].Clear();
			}

			if (IsAlter)
			{
				// Renames run only after every column exists under its original name. SortedList
				// visits them in key order of the original model names.
				if (m_slRenamedColumns != null)
				{
					foreach (var pair in m_slRenamedColumns)
					{
						cnsImTab.RenameColumn(pair.Key, pair.Value, true);
					}
				}
			}

			if (IsAlter)
			{
				// The drop-restrict option receives the recovery path when recovery scripts are
				// enabled in the settings, and null otherwise.
				Controller.SetOption(ScripterOptionInd.DROPRESTRICT, DB2Settings.Instance.GenerateRecoveryScript ? DB2Settings.Instance.RecoveryPath : null);
			}
		}

		/// <summary>
		/// Reverse of MapControlsToTargetCnsObject: copies the external table options from the
		/// model into m_tableProperties. It then builds one column properties object per model
		/// column, appends them in model order and finally rebinds the columns page.
		/// </summary>
		private void GetTableInformation(CNS2Table_UDB m_cnsTable)
		{
			m_tableProperties.BoolStyle = m_cnsTable.ExtTableBoolStyle;
			m_tableProperties.DataFile = m_cnsTable.ExtTableFileName;
			m_tableProperties.DateDelim = m_cnsTable.ExtTableDateDelimiter;
			m_tableProperties.DateStyle = m_cnsTable.ExtTableDateStyle;
			// A comma becomes Comma; any other character becomes Period.
			m_tableProperties.DecimalDelim = (m_cnsTable.ExtTableDecimalDelimiter == ',')
			                                 	? LuwExternalTableProperties.DecimalDelimiterEnum.Comma
			                                 	: LuwExternalTableProperties.DecimalDelimiterEnum.Period;
			m_tableProperties.Encoding = m_cnsTable.ExtTableEncoding;
			m_tableProperties.FieldDelim = m_cnsTable.ExtTableFieldDelimiter;
			m_tableProperties.IsCompressed = (m_cnsTable.ExtTableIsCompress)
			                                 	? LuwExternalTableProperties.CompressEnum.Gzip
			                                 	: LuwExternalTableProperties.CompressEnum.No;
			m_tableProperties.IsCrInString = m_cnsTable.ExtTableIsCRInString
			                                 	? DefaultYesNoEnum.Yes
			                                 	: DefaultYesNoEnum.No;
			m_tableProperties.IsCtrlChars = (m_cnsTable.ExtTableIsControlCharacters)
			                                	? DefaultYesNoEnum.Yes
			                                	: DefaultYesNoEnum.No;
			m_tableProperties.EscapeChar = m_cnsTable.ExtTableEscapeChar;
			m_tableProperties.IsFillRecord = m_cnsTable.ExtTableIsFillRecord
			                                 	? DefaultYesNoEnum.Yes
			                                 	: DefaultYesNoEnum.No;
			m_tableProperties.IgnoreZero = (m_cnsTable.ExtTableIgnoreZero == CNS2Table_UDB.ExtTableIgnoreZeroInd.ON)
			                               	? LuwExternalTableProperties.IgnoreZeroEnum.Yes
			                               	: LuwExternalTableProperties.IgnoreZeroEnum.No;
			m_tableProperties.IsIncludeHeader = (m_cnsTable.ExtTableIsIncludeHeader)
			                                    	? DefaultYesNoEnum.Yes
			                                    	: DefaultYesNoEnum.No;
			m_tableProperties.IsIncludeZeroSeconds = (m_cnsTable.ExtTableIsIncludeZeroSeconds)
			                                         	? DefaultYesNoEnum.Yes
			                                         	: DefaultYesNoEnum.No;
			m_tableProperties.IsTimeRoundNanos = m_cnsTable.ExtTableIsTimeRoundNanos
			                                     	? DefaultYesNoEnum.Yes
			                                     	: DefaultYesNoEnum.No;
			m_tableProperties.IsTruncString = m_cnsTable.ExtTableIsTruncString
			                                  	? DefaultYesNoEnum.Yes
			                                  	: DefaultYesNoEnum.No;
			m_tableProperties.LogPath = m_cnsTable.ExtTableLogPath;
			m_tableProperties.MaxError = m_cnsTable.ExtTableMaxErrors;
			m_tableProperties.MaxRows = m_cnsTable.ExtTableMaxRows;
			m_tableProperties.NullValue = m_cnsTable.ExtTableNullValue;
			m_tableProperties.QuotedValue = (m_cnsTable.ExtTableQuotedValue == CNS2Table_UDB.ExtTableQuotedValueInd.SINGLE)
			                                	? LuwExternalTableProperties.QuotedValueEnum.Single
			                                	: ((m_cnsTable.ExtTableQuotedValue == CNS2Table_UDB.ExtTableQuotedValueInd.DOUBLE)
			                                	   	? LuwExternalTableProperties.QuotedValueEnum.Double
			                                	   	: LuwExternalTableProperties.QuotedValueEnum.No);
			// A carriage return becomes CR; any other character becomes LF.
			m_tableProperties.RecDelim = (m_cnsTable.ExtTableRecordDelimiter == '\r')
			                             	? LuwExternalTableProperties.RecDelimEnum.CR
			                             	: LuwExternalTableProperties.RecDelimEnum.LF;
			m_tableProperties.RemoteSource = m_cnsTable.ExtTableRemoteSource;
			m_tableProperties.RequireQuotes = m_cnsTable.ExtTableRequireQuotes
			                                  	? DefaultYesNoEnum.Yes
			                                  	: DefaultYesNoEnum.No;
			m_tableProperties.SkipRows = m_cnsTable.ExtTableSkipRows;
			m_tableProperties.SocketBufSize = m_cnsTable.ExtTableSocketBufSize;
			m_tableProperties.TimeDelim = m_cnsTable.ExtTableTimeDelimiter;
			m_tableProperties.TimeStyle = m_cnsTable.ExtTableTimeStyle;
			m_tableProperties.Y2Base = m_cnsTable.ExtTableY2Base;
			switch (m_cnsTable.Encoding)
			{
				case DB2EncodingInd.ASCII:
					m_tableProperties.CCSID = EncodingEnum.ASCII;
					break;
				case DB2EncodingInd.UNICODE:
					m_tableProperties.CCSID = EncodingEnum.Unicode;
					break;
				default:
					m_tableProperties.CCSID = EncodingEnum.Default;
					break;
			}

			// Only alter shows the existing name; create-like starts with an empty name box.
			this.txtName.Text = IsAlter ? NameToUI(m_tableProperties.Name) : string.Empty;

			// The tablespace is matched by name among the listed Trls and stays null when none
			// matches.
			if (m_cnsTable.Tablespace != null)
				m_tableProperties.Tablespace =
					m_tableProperties.TablespaceList.GetTrls().FirstOrDefault(listTrl => listTrl.Name == m_cnsTable.Tablespace);

			// Keyed by each column's index in the table's partition column values, so entries come
			// out in partition key order.
			SortedList<int, LuwExternalTableColumnProperties> partitionColumnList = new SortedList<int, LuwExternalTableColumnProperties>();
			foreach (CNS2Column_UDB column in m_cnsTable.Columns)
			{
				string nameUi = NameToUI(column.Name);

				// In create-like every loaded column counts as new. In alter, existing columns
				// keep OriginalName equal to Name so that later renames can be detected.
				LuwExternalTableColumnProperties tableColumn =
					new LuwExternalTableColumnProperties(Connection, schemaListControl.SchemaName, IsAlter, false)
					{
						Name = nameUi,
						OriginalName = nameUi,
						IsNewColumn = !IsAlter,
						DataType = GetColPropDatatype(column.Datatype.TypeInd),
					};

				// Built-in type names come from enum names, and underscores are turned into
				// spaces, so a member named A_B shows as "A B".
				if (column.Datatype.TypeInd != DataTypeInd.Distinct &&
				    column.Datatype.TypeInd != DataTypeInd.Structured &&
				    column.Datatype.TypeInd != DataTypeInd.Reference)
				{
					tableColumn.DataType = tableColumn.DataType.Replace('_', ' ');
				}

				// A CHARACTER column with precision 32700 is shown as LONG VARCHAR.
				if (tableColumn.DataType == "CHARACTER" && column.Datatype.Precision == 32700)
				{
					tableColumn.DataType = "LONG VARCHAR";
				}

				// LastDatatype records the loaded type name before any edit.
				tableColumn.LastDatatype = tableColumn.DataType;

				// Custom types resolve their schema and type Trls by owner and name; the schema
				// and type properties are only set when the schema lookup found something.
				switch (column.Datatype.TypeInd)
				{
					case DataTypeInd.Distinct:
					case DataTypeInd.Structured:
					case DataTypeInd.Reference:
						string customOwner = column.Datatype.Custom.Owner;
						string customName = column.Datatype.Custom.Name;
						TabColumnTypeTrl distTrl;
						SchemaTrl crule;
						DistinctTypeTrl drule;

						switch (column.Datatype.TypeInd)
						{
							case DataTypeInd.Distinct:
								LuwTableProperties.FindDistinctTypeTrls(Connection, customOwner, customName, out distTrl,
								                                        out crule, out drule);
								tableColumn.DatatypeTrl = distTrl;
								if (crule != null)
								{
									tableColumn.DistinctTypeSchema = crule;
									tableColumn.DistinctTypeName = drule;
								}

								tableColumn.InlineLength = column.InlineLength;
								break;
							case DataTypeInd.Structured:
								StructuredTypeTrl structuredTypeTrl;
								m_tableProperties.FindStructuredTypeTrls(Connection, customOwner, customName,
								                                         out distTrl,out crule, out structuredTypeTrl);
								if (crule != null)
								{
									tableColumn.StructuredTypeSchema = crule;
									tableColumn.StructuredTypeName = structuredTypeTrl;
								}


								// A structured column's length is raised to its precision when the
								// precision is larger.
								long structLength = Convert.ToInt64(column.Datatype.Precision);
								if (structLength > tableColumn.Length)
								{
									tableColumn.Length = structLength;
								}

								break;
							case DataTypeInd.Reference:
								ReferencedTypeTrl reftype;
								m_tableProperties.FindReferencedTypeTrls(Connection, customOwner, customName,
								                                         out distTrl,out crule,  out reftype);

								if (crule != null)
								{
									tableColumn.ReferencedTypeSchema = crule;
									tableColumn.ReferencedTypeName = reftype;
								}

								if (column.ScopeTable == null)
								{
									tableColumn.ScopeTable = crule != null ? crule.Name : null;
									tableColumn.ScopeTable = null;
								}
								else
								{
									// The scope table is split into its owner and name.
									tableColumn.ScopeSchema = column.ScopeTable.Owner;
									tableColumn.ScopeTable = column.ScopeTable.Name;
								}
								break;
						}
					break;
				}

				// Length, Scale and Precision are copied from the model for every type, then
				// adjusted per type in the switch below.
				tableColumn.Length = column.Datatype.Precision;
				// The string unit is converted by enum name, so every StringUnitInd name must
				// exist in ColumnStringUnitEnum, or Enum.Parse throws.
				tableColumn.StringUnitAttribute = (ColumnStringUnitEnum)Enum.Parse(typeof(ColumnStringUnitEnum), column.Datatype.StringUnit.ToString());
				tableColumn.LastLength = tableColumn.Length;
				tableColumn.Scale = column.Datatype.Scale;
				tableColumn.Precision = column.Datatype.Precision;
				tableColumn.Hidden = column.Hidden;

				switch (tableColumn.DataType)
				{
					case "DECIMAL":
					case "DEC":
					case "NUMERIC":
					case "NUM":
						tableColumn.Precision = column.Datatype.Precision;
						break;
					case "DECFLOAT":
						tableColumn.Precision = column.Datatype.Precision;
						break;
					case "CLOB":
					case "BLOB":
					case "DBCLOB":
						// LOB sizes are always shown in bytes, matching the write side, which
						// stores LOB precision in bytes.
						tableColumn.LobUnit = SelectTypeControl.LOBUnits.Bytes;
						tableColumn.InlineLength = column.InlineLength;
						break;
					case "CHARACTER":
					case "CHAR":
					case "VARCHAR":
					case "LONG VARCHAR":
						switch (column.Datatype.Subtype)
						{
							case CNS2Datatype.SubtypeInd.FOR_BIT_DATA:
								tableColumn.IsForBitData = true;
								break;
							default:
								tableColumn.IsForBitData = false;
								break;
						}
						break;
					case "XML":
						tableColumn.InlineLength = column.InlineLength;
						break;
					case "TIMESTAMP":
						// Each generate type is shown as its display string; any other value
						// leaves RowChangeTimestamp unchanged.
						switch (column.GenerateType)
						{
							case CNS2Column.GenerateTypeInd.None:
								tableColumn.RowChangeTimestamp = "None";
								break;
							case CNS2Column.GenerateTypeInd.RowBegin:
								tableColumn.RowChangeTimestamp = "AS ROW BEGIN";
								break;
							case CNS2Column.GenerateTypeInd.RowEnd:
								tableColumn.RowChangeTimestamp = "AS ROW END";
								break;
							case CNS2Column.GenerateTypeInd.RowChangeTimestamp:
								tableColumn.RowChangeTimestamp = "AS ROW CHANGE";
								break;
							case CNS2Column.GenerateTypeInd.TransactionStartId:
								tableColumn.RowChangeTimestamp = "AS TRANSACTION START ID";
								break;
						}
						// Mirrors the write side: from V97 the TIMESTAMP(n) precision shown to the
						// user is read from Scale.
						if (Connection.Version >= Constants.Versions.V97)
						{
							// TIMESTAMP(n) = scale to create
							tableColumn.Precision = column.Datatype.Scale;
						}
						break;
				}

				tableColumn.IsNotNulls = column.NotNullable;

				// default
				if (column.DataDefault != null)
				{
					// Special registers are recognised in both underscore and space spellings, and
					// USER is treated as SESSION_USER.
					switch (column.DataDefault)
					{
						case "CURRENT_SCHEMA":
						case "CURRENT SCHEMA":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentSchema;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						case "CURRENT_DATE":
						case "CURRENT DATE":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentDate;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						case "CURRENT_TIME":
						case "CURRENT TIME":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTime;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						case "CURRENT_TIMESTAMP":
						case "CURRENT TIMESTAMP":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						case "CURRENT_USER":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentUser;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						case "SESSION_USER":
						case "USER":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.SessionUser;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						case "SYSTEM_USER":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.SystemUser;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						case "NULL":
							tableColumn.SystemDefault = ColumnSystemDefaultEnum.Null;
							tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
							break;
						default:
							// Any other non-empty text becomes a user default. An empty string
							// becomes a system default, with DATE, TIME and TIMESTAMP picking
							// their current-value register; other types leave SystemDefault as it
							// was.
							if (column.DataDefault.Length > 0)
							{
								tableColumn.ColumnDataEnum = ColumnDataEnum.UserDefault;
								tableColumn.DefaultValue = column.DataDefault;
							}
							else
							{
								tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
								switch (tableColumn.DataType)
								{
									case "DATE":
										tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentDate;
										break;
									case "TIME":
										tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTime;
										break;
									case "TIMESTAMP":
										tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
										break;
								}
							}
							break;
					}

					// DefaultValue ends up holding the raw model string in every branch, and
					// IsDefault is set whenever the model has any default, even an empty one.
					tableColumn.DefaultValue = column.DataDefault;
					tableColumn.IsDefault = true;
				}

				tableColumn.IsLogged = column.Logged;
				tableColumn.IsCompact = column.Compact;
				tableColumn.DefaultCompression = column.Compressed;
				tableColumn.Comment = column.Comments;

				// identity
				tableColumn.IsIdentity = column.Identity;

				if (tableColumn.IsIdentity)
				{
					tableColumn.ColumnDataEnum = ColumnDataEnum.Identity;
					// Start and increment use Convert, so non-numeric text throws, while a null
					// string converts to 0.
					tableColumn.StartWith = Convert.ToInt64(column.IdSequence.Start);
					tableColumn.Increment = Convert.ToInt32(column.IdSequence.Increment);

					// For DECIMAL identities, min and max are parsed with TryParse, so empty or
					// non-integer text becomes 0 instead of throwing; other types use
					// Convert.ToInt64.
					if (column.Datatype.TypeInd == DataTypeInd.Decimal)
					{
						long minVal;
						long.TryParse(column.IdSequence.MinValue, out minVal);
						long maxVal;
						long.TryParse(column.IdSequence.MaxValue, out maxVal);
						tableColumn.MaxValue = maxVal;
						tableColumn.MinValue = minVal;
					}
					else
					{
						tableColumn.MinValue = Convert.ToInt64(column.IdSequence.MinValue);
						tableColumn.MaxValue = Convert.ToInt64(column.IdSequence.MaxValue);
					}

					tableColumn.NoMinValue = column.IdSequence.IsNoMinValue();
					tableColumn.NoMaxValue = column.IdSequence.IsNoMaxValue();

					tableColumn.IsCycle = column.IdSequence.Cycled;
					tableColumn.Cache = column.IdSequence.Cache;
					// Cache values below 2 are shown as 0; for example, a cache of 1 becomes 0.
					if (tableColumn.Cache < 2)
					{
						tableColumn.Cache = 0;
					}

					tableColumn.IsOrder = column.IdSequence.Ordered;

					tableColumn.IsGenerateByDefault = !column.GeneratedAlways;
				}

				if (!tableColumn.IsIdentity)
				{
					// A non-identity column counts as generated if it is GENERATED ALWAYS or has
					// the row-change timestamp type.
					if ((column.GeneratedAlways && !column.Identity) || (column.GenerateType == CNS2Column.GenerateTypeInd.RowChangeTimestamp))
					{
						tableColumn.IsGenerated = true;

						// The stored expression is unwrapped for display, so "AS (a + b)" loses
						// "AS", is trimmed to "(a + b)" and then loses one leading and one
						// trailing parenthesis to give "a + b".
						if (column.GenerationExpression != null)
						{
							tableColumn.GeneratedAlwaysAs = column.GenerationExpression;

							if (tableColumn.GeneratedAlwaysAs.StartsWith("AS"))
							{
								tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Remove(0, 2);
							}

							tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Trim();

							if (tableColumn.GeneratedAlwaysAs.StartsWith("("))
							{
								tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Remove(0, 1);
							}

							if (tableColumn.GeneratedAlwaysAs.EndsWith(")"))
							{
								tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Remove(tableColumn.GeneratedAlwaysAs.Length - 1, 1);
							}
						}

						tableColumn.ColumnDataEnum = ColumnDataEnum.Generated;
						tableColumn.ColumnGeneratedType = column.GeneratedAlways ? ColumnGeneratedTypeEnum.GeneratedAlways : ColumnGeneratedTypeEnum.GeneratedByDefault;
					}
					else
					{
						tableColumn.IsGenerated = false;
					}
				}
				else
				{
					tableColumn.IsGenerated = false;
				}

				// Only the exact trimmed datalink string "UNNFFNN" sets file link control to Yes;
				// any other value gives No.
				if (column.DatalinkFeatures != null)
				{
					string dbLnkVals =
						column.DatalinkFeatures.Trim();
					DBTypeOptions dbTypeOptions =
						new DBTypeOptions(tableColumn.TypeSchema, tableColumn.DataType)
							{IsFileLinkControl = (dbLnkVals == "UNNFFNN") ? BoolOptionValues.Yes : BoolOptionValues.No};
					tableColumn.TypeOptions = dbTypeOptions;
				}

				// Partition columns are only collected when the table is not distributed by
				// replication.
				if (!m_cnsTable.DistributedByReplication)
				{
					if (m_cnsTable.PartitionColumns.Count > 0)
						if (m_cnsTable.PartitionColumns.ContainsValue(column.Name))
						{
							partitionColumnList.Add(m_cnsTable.PartitionColumns.Values.IndexOf(column.Name), tableColumn);
						}
				}

				m_tableProperties.TableColumns.Add(tableColumn);
			}

			// Create-like also prepares the loaded constraints, quoting their columns.
			if (IsCreateLike)
			{
				// Deal with non-standard constraint names
				PrepareTableForCreateLike_QuoteNonStdConstraints(m_cnsTable);
			}

			// The columns page is rebound only after every column has been added.
			this.tableEditorColumnsPage.InitColumnsDataSource();
		}

		/// <summary>
		/// Custom kinds get fixed placeholder labels. Array and Graphic have underscores replaced,
		/// and every other kind is its upper-case enum name, with underscores later replaced by the
		/// caller.
		/// </summary>
		private static string GetColPropDatatype(DataTypeInd _type)
		{
			switch (_type)
			{
				case DataTypeInd.Distinct:
					return "<User defined>";
				case DataTypeInd.Structured:
					return "<Structured type>";
				case DataTypeInd.Reference:
					return "<Referenced>";
				case DataTypeInd.Array:
				case DataTypeInd.Graphic:
					return _type.ToString().ToUpperInvariant().Replace("_", " ");
				default:
					return _type.ToString().ToUpperInvariant();
			}
		}

		/// <summary>
		/// The schema and name controls are registered as qualifier controls before base.Initialize
		/// runs; column drop options are shown only when altering.
		/// </summary>
		protected override void Initialize()
		{
			AddQualifierControl(QualifierTypeEnum.SchemaName, schemaListControl);
			AddQualifierControl(QualifierTypeEnum.ObjectName, txtName);

			base.Initialize();

			this.tableEditorColumnsPage.ShowColumnDropOptions = IsAlter;
		}

		/// <summary>
		/// Name and schema are pulled from the controls into the shared object before it is handed
		/// out, so the returned object reflects the current text.
		/// </summary>
		protected override object GetObjectProperties()
		{
			m_tableProperties.Name = txtName.Text;
			m_tableProperties.Schema = schemaListControl.SchemaName;
			return m_tableProperties;
		}

		/// <summary>
		/// The argument is cast with as, so a null or different object leaves m_tableProperties
		/// null and changes no control. The object is unregistered before the grid is rebound and
		/// registered again afterwards.
		/// </summary>
		protected override void SetObjectProperties(object properties)
		{
			m_tableProperties = properties as LuwExternalTableProperties;
			if (m_tableProperties != null)
			{
				m_tableProperties.Connection = Connection;
				txtName.Text = m_tableProperties.Name;
				schemaListControl.SchemaName = m_tableProperties.Schema;
				UnregisterObject(m_tableProperties);
				propertyGrid.SelectedObject = m_tableProperties;
				RegisterObject(m_tableProperties);
			}
		}

		/// <summary>
		/// Only pages whose first child is an ExternalTableEditorBasePage are notified.
		/// </summary>
		private void EditorForm_ActivePageChanged(object sender, EventArgs e)
		{
			if (ActivePage.Controls.Count > 0 && ActivePage.Controls[0] is ExternalTableEditorBasePage)
			{
				((ExternalTableEditorBasePage) ActivePage.Controls[0]).PageSelected();
			}
		}

		/// <summary>
		/// Every check runs and adds its own error, so several errors can be reported at once. Each
		/// error carries the page and control to show it on, and the data file error also names its
		/// grid row.
		/// </summary>
		protected override ScriptInfo HasErrors()
		{
			ScriptInfo res = new ScriptInfo();

			if (IsNullOrWhiteSpace(txtName.Text))
			{
				res.Errors.Add(new ScriptError(GlobalString.MissingName, Global.GetString("Please specify Table Name"),
				                               this.pgctlGeneral, this.txtName, null));
			}

			if (IsNullOrWhiteSpace(schemaListControl.SchemaName))
			{
				res.Errors.Add(new ScriptError(Global.GetString("Missing Schema"),
				               	Global.GetString("Please select Table Schema"), this.pgctlGeneral,
				                                   this.schemaListControl, null));
			}

			tableEditorColumnsPage.Validate(res, this.pgctlColumns);

			// The data file is checked on the properties object, not on a control, and the error
			// points at the DataFile row of the property grid.
			if (string.IsNullOrEmpty(m_tableProperties.DataFile))
			{
				res.Errors.Add(new ScriptError(Global.GetString("Missing data file name"),
				               Global.GetString("Please enter file mane."),
				                                   this.pgctlGeneral, this.propertyGrid, "DataFile"));
			}

			return res;
		}

		/// <summary>
		/// Script generation only happens when HasErrors found nothing; otherwise the returned info
		/// holds just the errors.
		/// </summary>
		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = HasErrors();

			// If we didn't report any errors, generate a script ...
			if (scriptInfo.Errors.Count == 0)
			{
				NotificationInfo curTRecord;
				if (!IsAlter)
				{
					// For a new table, a Trl is built from the connection's type Trl with type
					// EXTTABLE and the model forms of schema and name. Altering reuses the
					// editor's own Trl.
					TrlParser typeTrl = new TrlParser(Connection.TypeTrl);
					typeTrl.Type = "EXTTABLE";
					typeTrl.Schema = NameToModel(schemaListControl.SchemaName);
					typeTrl.DatabaseObject = NameToModel(txtName.Text);
					curTRecord = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Create,
					                                       new ExtTableTrl(typeTrl.Trl, Connection));
				}
				else
				{
					curTRecord = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Modify, this.Trl);
				}

				List<DoeScripterParam> optionList = new List<DoeScripterParam>();
				// The drop-restrict choice from the columns page is passed to the script
				// generator.
				optionList.Add(new DoeScripterParam(PlOptionIdx.ALTER_DROPS_RESTRICT, tableEditorColumnsPage.ColumnDropRestrict));

				curTRecord.Append(GenerateScript(optionList));
				scriptInfo.NotificationInfo.Add(curTRecord);
			}

			return scriptInfo;
		}

		internal static void PrepareTableForCreateLike_QuoteNonStdConstraints(CNS2NodeWithConstraints oNodeWConstrs)
		{
			// Each constraint is handled on its own; quoting its columns is delegated to
			// DBConstraint.
			foreach (CNS2Constraint oConstraint in oNodeWConstrs.Constraints)
			{
				try
				{
					// originally we tried to call RenameConstraint(), but
					// it failed because not all in-scope statements are listed as
					// references of the reference constraint: for example the partitioning
					// key is not. For this purpose it is better to simply omit renames
					// and just change the name in place
					oConstraint.Name = oConstraint.Name;
					DB.DBConstraint.PrepareConstraintForCreate_QuoteColumns(oConstraint);
				}
				catch (Exception)
				{
					// whatever happens with a particular constraint, move on to the next
					// some constraints may be out of scope
				}
			}
		}

		/// <summary>
		/// Only a property labelled "Cycle" has an effect, showing the tablespace tab when it is
		/// true; its value is cast to bool.
		/// </summary>
		void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			GridItem changedItem = e.ChangedItem;
			switch (changedItem.Label)
			{
				case "Cycle":
					bool cycle = (bool)changedItem.Value;
					this.tabpageTablespace.PageVisible = cycle;
					break;
			}
		}

		private void tabcontrolMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{
			// The newly selected tab's page is told it was selected, the same way
			// EditorForm_ActivePageChanged does for form pages.
			if (e.Page != null && e.Page.Controls.Count > 0 && e.Page.Controls[0] is ExternalTableEditorBasePage)
			{
				((ExternalTableEditorBasePage)e.Page.Controls[0]).PageSelected();
			} 
		}

		/// <summary>
		/// Trims the name and removes one pair of surrounding double quotes, collapsing doubled
		/// quotes inside. For example, "My""Tab" becomes My"Tab, a single quote character comes
		/// back unchanged because it is shorter than 2, and null returns null.
		/// </summary>
		internal static string UnquoteName(string _name)
		{
			string unquotedName = null;
			if (_name != null)
			{
				_name = _name.Trim();
				if (_name.StartsWith("\"") && _name.EndsWith("\"") && _name.Length >= 2)
				{
					unquotedName = _name.Substring(1, _name.Length - 2).Replace("\"\"", "\"");
				}
				else
				{
					unquotedName = _name;
				}
			}
			return unquotedName;
		}

		/// <summary>
		/// Designer setup: it creates the controls, wires the tab, property-grid and
		/// ActivePageChanged handlers, and registers the seven pages. General is placed last in the
		/// z-order calls so it sits on top.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalTableEditorLUW));
			this.menuTS = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mitmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mitmUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.pgctlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			this.tabcontrolMain = new DevExpress.XtraTab.XtraTabControl();
			this.tabpageGeneral = new DevExpress.XtraTab.XtraTabPage();
			this.propertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.tabpageTablespace = new DevExpress.XtraTab.XtraTabPage();
			this.topPanel = new System.Windows.Forms.Panel();
			this.schemaListControl = new SchemaListControl();
			this.lblSchema = new System.Windows.Forms.Label();
			this.txtName = new DevExpress.XtraEditors.TextEdit();
			this.lblName = new System.Windows.Forms.Label();
			this.pgctlColumns = new Quest.Toad.Doe.Base.DoePageControl();
			this.tableEditorColumnsPage = new ExternalTableEditorColumnsPage();
			this.pgctlMDC = new Quest.Toad.Doe.Base.DoePageControl();
			this.tableColumns = new System.Data.DataTable();
			this.dcName = new System.Data.DataColumn();
			this.dcDataType = new System.Data.DataColumn();
			this.dcLength = new System.Data.DataColumn();
			this.dcScale = new System.Data.DataColumn();
			this.dcNulls = new System.Data.DataColumn();
			this.dcIdentity = new System.Data.DataColumn();
			this.dcDefault = new System.Data.DataColumn();
			this.dcComment = new System.Data.DataColumn();
			this.dcColNo = new System.Data.DataColumn();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.tableKeys = new System.Data.DataTable();
			this.dataColumn21 = new System.Data.DataColumn();
			this.dataColumn22 = new System.Data.DataColumn();
			this.dataColumn23 = new System.Data.DataColumn();
			this.dataTable1 = new System.Data.DataTable();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dataColumn8 = new System.Data.DataColumn();
			this.dataColumn9 = new System.Data.DataColumn();
			this.dataColumn10 = new System.Data.DataColumn();
			this.dataColumn11 = new System.Data.DataColumn();
			this.dataColumn12 = new System.Data.DataColumn();
			this.dataColumn13 = new System.Data.DataColumn();
			this.dataTable2 = new System.Data.DataTable();
			this.dataColumn14 = new System.Data.DataColumn();
			this.dataColumn15 = new System.Data.DataColumn();
			this.dataColumn16 = new System.Data.DataColumn();
			this.dataTable3 = new System.Data.DataTable();
			this.dataColumn17 = new System.Data.DataColumn();
			this.dataColumn18 = new System.Data.DataColumn();
			this.dataColumn19 = new System.Data.DataColumn();
			this.dataColumn20 = new System.Data.DataColumn();
			this.dataColumn24 = new System.Data.DataColumn();
			this.dataColumn25 = new System.Data.DataColumn();
			this.dataColumn26 = new System.Data.DataColumn();
			this.dataColumn27 = new System.Data.DataColumn();
			this.dataColumn28 = new System.Data.DataColumn();
			this.dataColumn29 = new System.Data.DataColumn();
			this.dataColumn30 = new System.Data.DataColumn();
			this.dataTable4 = new System.Data.DataTable();
			this.dataColumn31 = new System.Data.DataColumn();
			this.dataColumn32 = new System.Data.DataColumn();
			this.dataColumn33 = new System.Data.DataColumn();
			this.pgctlRCT = new Quest.Toad.Doe.Base.DoePageControl();
			this.pgctlPartitions = new Quest.Toad.Doe.Base.DoePageControl();
			this.pgctlDistribution = new Quest.Toad.Doe.Base.DoePageControl();
			this.pgctlPeriods = new Quest.Toad.Doe.Base.DoePageControl();
			this.splitContainerControlPeriods = new DevExpress.XtraEditors.SplitContainerControl();
			this.menuTS.SuspendLayout();
			this.pgctlGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).BeginInit();
			this.tabcontrolMain.SuspendLayout();
			this.tabpageGeneral.SuspendLayout();
			this.topPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
			this.pgctlColumns.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tableColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tableKeys)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable4)).BeginInit();
			this.pgctlPeriods.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPeriods)).BeginInit();
			this.splitContainerControlPeriods.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, ((string[])(null)));
			// 
			// menuTS
			// 
			this.helpTopicProvider.SetHelpFile(this.menuTS, "");
			this.helpTopicProvider.SetHelpTopic(this.menuTS, "");
			this.menuTS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mitmSelectAll,
			this.mitmUnselectAll});
			this.menuTS.Name = "menuTS";
			resources.ApplyResources(this.menuTS, "menuTS");
			// 
			// mitmSelectAll
			// 
			this.mitmSelectAll.Name = "mitmSelectAll";
			resources.ApplyResources(this.mitmSelectAll, "mitmSelectAll");
			// 
			// mitmUnselectAll
			// 
			this.mitmUnselectAll.Name = "mitmUnselectAll";
			resources.ApplyResources(this.mitmUnselectAll, "mitmUnselectAll");
			// 
			// pgctlGeneral
			// 
			this.pgctlGeneral.Controls.Add(this.tabcontrolMain);
			this.pgctlGeneral.Controls.Add(this.topPanel);
			resources.ApplyResources(this.pgctlGeneral, "pgctlGeneral");
			this.helpTopicProvider.SetHelpFile(this.pgctlGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlGeneral, "");
			this.pgctlGeneral.ImageIndex = 44;
			this.pgctlGeneral.Name = "pgctlGeneral";
			this.pgctlGeneral.ShowLabel = false;
			this.pgctlGeneral.ShowPage = true;
			// 
			// tabcontrolMain
			// 
			resources.ApplyResources(this.tabcontrolMain, "tabcontrolMain");
			this.globalImageListManager.SetGlobalImages(this.tabcontrolMain, ((string[])(null)));
			this.helpTopicProvider.SetHelpFile(this.tabcontrolMain, "");
			this.helpTopicProvider.SetHelpTopic(this.tabcontrolMain, "");
			this.tabcontrolMain.Name = "tabcontrolMain";
			this.tabcontrolMain.SelectedTabPage = this.tabpageGeneral;
			this.tabcontrolMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.tabpageGeneral,
			this.tabpageTablespace});
			this.tabcontrolMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabcontrolMain_SelectedPageChanged);
			// 
			// tabpageGeneral
			// 
			this.tabpageGeneral.Controls.Add(this.propertyGrid);
			this.helpTopicProvider.SetHelpFile(this.tabpageGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.tabpageGeneral, "");
			this.tabpageGeneral.Name = "tabpageGeneral";
			resources.ApplyResources(this.tabpageGeneral, "tabpageGeneral");
			// 
			// propertyGrid
			// 
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			// 
			// tabpageTablespace
			// 
			this.helpTopicProvider.SetHelpFile(this.tabpageTablespace, "");
			this.helpTopicProvider.SetHelpTopic(this.tabpageTablespace, "");
			this.tabpageTablespace.Name = "tabpageTablespace";
			resources.ApplyResources(this.tabpageTablespace, "tabpageTablespace");
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.schemaListControl);
			this.topPanel.Controls.Add(this.lblSchema);
			this.topPanel.Controls.Add(this.txtName);
			this.topPanel.Controls.Add(this.lblName);
			resources.ApplyResources(this.topPanel, "topPanel");
			this.helpTopicProvider.SetHelpFile(this.topPanel, "");
			this.helpTopicProvider.SetHelpTopic(this.topPanel, "");
			this.topPanel.Name = "topPanel";
			this.topPanel.TabStop = true;
			// 
			// schemaListControl
			// 
			resources.ApplyResources(this.schemaListControl, "schemaListControl");
			this.schemaListControl.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
			this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
			this.schemaListControl.Name = "schemaListControl";
			this.schemaListControl.SchemaName = "";
			this.schemaListControl.ShowSystemSchemas = false;
			// 
			// lblSchema
			// 
			resources.ApplyResources(this.lblSchema, "lblSchema");
			this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
			this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
			this.lblSchema.Name = "lblSchema";
			this.lblSchema.TabStop = true;
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.helpTopicProvider.SetHelpFile(this.txtName, "");
			this.helpTopicProvider.SetHelpTopic(this.txtName, "");
			this.txtName.Name = "txtName";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.helpTopicProvider.SetHelpFile(this.lblName, "");
			this.helpTopicProvider.SetHelpTopic(this.lblName, "");
			this.lblName.Name = "lblName";
			this.lblName.TabStop = true;
			// 
			// pgctlColumns
			// 
			this.pgctlColumns.Controls.Add(this.tableEditorColumnsPage);
			resources.ApplyResources(this.pgctlColumns, "pgctlColumns");
			this.helpTopicProvider.SetHelpFile(this.pgctlColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlColumns, "");
			this.pgctlColumns.ImageIndex = 44;
			this.pgctlColumns.Name = "pgctlColumns";
			this.pgctlColumns.ShowLabel = false;
			this.pgctlColumns.ShowPage = true;
			// 
			// tableEditorColumnsPage
			// 
			resources.ApplyResources(this.tableEditorColumnsPage, "tableEditorColumnsPage");
			this.helpTopicProvider.SetHelpFile(this.tableEditorColumnsPage, "");
			this.helpTopicProvider.SetHelpTopic(this.tableEditorColumnsPage, "");
			this.tableEditorColumnsPage.Name = "tableEditorColumnsPage";
			// 
			// pgctlMDC
			// 
			resources.ApplyResources(this.pgctlMDC, "pgctlMDC");
			this.helpTopicProvider.SetHelpFile(this.pgctlMDC, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlMDC, "");
			this.pgctlMDC.ImageIndex = 44;
			this.pgctlMDC.Name = "pgctlMDC";
			this.pgctlMDC.ShowLabel = false;
			this.pgctlMDC.ShowPage = true;
			// 
			// tableColumns
			// 
			this.tableColumns.Columns.AddRange(new System.Data.DataColumn[] {
			this.dcName,
			this.dcDataType,
			this.dcLength,
			this.dcScale,
			this.dcNulls,
			this.dcIdentity,
			this.dcDefault,
			this.dcComment,
			this.dcColNo,
			this.dataColumn1,
			this.dataColumn2});
			this.tableColumns.TableName = "Columns";
			// 
			// dcName
			// 
			this.dcName.Caption = "Name";
			this.dcName.ColumnName = "ColName";
			this.dcName.MaxLength = 128;
			// 
			// dcDataType
			// 
			this.dcDataType.Caption = "Data Type";
			this.dcDataType.ColumnName = "TypeName";
			this.dcDataType.MaxLength = 18;
			// 
			// dcLength
			// 
			this.dcLength.ColumnName = "Length";
			this.dcLength.DataType = typeof(int);
			// 
			// dcScale
			// 
			this.dcScale.ColumnName = "Scale";
			this.dcScale.DataType = typeof(short);
			// 
			// dcNulls
			// 
			this.dcNulls.ColumnName = "Nulls";
			this.dcNulls.MaxLength = 1;
			// 
			// dcIdentity
			// 
			this.dcIdentity.ColumnName = "Identity";
			this.dcIdentity.MaxLength = 1;
			// 
			// dcDefault
			// 
			this.dcDefault.ColumnName = "Default";
			this.dcDefault.MaxLength = 254;
			// 
			// dcComment
			// 
			this.dcComment.ColumnName = "Remarks";
			this.dcComment.MaxLength = 254;
			// 
			// dcColNo
			// 
			this.dcColNo.AutoIncrement = true;
			this.dcColNo.ColumnName = "ColNo";
			this.dcColNo.DataType = typeof(short);
			// 
			// dataColumn1
			// 
			this.dataColumn1.Caption = "Lob Unit";
			this.dataColumn1.ColumnName = "LobUnit";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "System Default Compression";
			this.dataColumn2.ColumnName = "Compress";
			// 
			// tableKeys
			// 
			this.tableKeys.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn21,
			this.dataColumn22,
			this.dataColumn23});
			this.tableKeys.TableName = "Keys";
			// 
			// dataColumn21
			// 
			this.dataColumn21.Caption = "Constraint Name";
			this.dataColumn21.ColumnName = "KeyName";
			// 
			// dataColumn22
			// 
			this.dataColumn22.Caption = "Key Type";
			this.dataColumn22.ColumnName = "KeyType";
			// 
			// dataColumn23
			// 
			this.dataColumn23.ColumnName = "Columns";
			// 
			// dataTable1
			// 
			this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn3,
			this.dataColumn4,
			this.dataColumn5,
			this.dataColumn6,
			this.dataColumn7,
			this.dataColumn8,
			this.dataColumn9,
			this.dataColumn10,
			this.dataColumn11,
			this.dataColumn12,
			this.dataColumn13});
			this.dataTable1.TableName = "Columns";
			// 
			// dataColumn3
			// 
			this.dataColumn3.Caption = "Name";
			this.dataColumn3.ColumnName = "ColName";
			this.dataColumn3.MaxLength = 128;
			// 
			// dataColumn4
			// 
			this.dataColumn4.Caption = "Data Type";
			this.dataColumn4.ColumnName = "TypeName";
			this.dataColumn4.MaxLength = 18;
			// 
			// dataColumn5
			// 
			this.dataColumn5.ColumnName = "Length";
			this.dataColumn5.DataType = typeof(int);
			// 
			// dataColumn6
			// 
			this.dataColumn6.ColumnName = "Scale";
			this.dataColumn6.DataType = typeof(short);
			// 
			// dataColumn7
			// 
			this.dataColumn7.ColumnName = "Nulls";
			this.dataColumn7.MaxLength = 1;
			// 
			// dataColumn8
			// 
			this.dataColumn8.ColumnName = "Identity";
			this.dataColumn8.MaxLength = 1;
			// 
			// dataColumn9
			// 
			this.dataColumn9.ColumnName = "Default";
			this.dataColumn9.MaxLength = 254;
			// 
			// dataColumn10
			// 
			this.dataColumn10.ColumnName = "Remarks";
			this.dataColumn10.MaxLength = 254;
			// 
			// dataColumn11
			// 
			this.dataColumn11.AutoIncrement = true;
			this.dataColumn11.ColumnName = "ColNo";
			this.dataColumn11.DataType = typeof(short);
			// 
			// dataColumn12
			// 
			this.dataColumn12.Caption = "Lob Unit";
			this.dataColumn12.ColumnName = "LobUnit";
			// 
			// dataColumn13
			// 
			this.dataColumn13.Caption = "System Default Compression";
			this.dataColumn13.ColumnName = "Compress";
			// 
			// dataTable2
			// 
			this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn14,
			this.dataColumn15,
			this.dataColumn16});
			this.dataTable2.TableName = "Keys";
			// 
			// dataColumn14
			// 
			this.dataColumn14.Caption = "Constraint Name";
			this.dataColumn14.ColumnName = "KeyName";
			// 
			// dataColumn15
			// 
			this.dataColumn15.Caption = "Key Type";
			this.dataColumn15.ColumnName = "KeyType";
			// 
			// dataColumn16
			// 
			this.dataColumn16.ColumnName = "Columns";
			// 
			// dataTable3
			// 
			this.dataTable3.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn17,
			this.dataColumn18,
			this.dataColumn19,
			this.dataColumn20,
			this.dataColumn24,
			this.dataColumn25,
			this.dataColumn26,
			this.dataColumn27,
			this.dataColumn28,
			this.dataColumn29,
			this.dataColumn30});
			this.dataTable3.TableName = "Columns";
			// 
			// dataColumn17
			// 
			this.dataColumn17.Caption = "Name";
			this.dataColumn17.ColumnName = "ColName";
			this.dataColumn17.MaxLength = 128;
			// 
			// dataColumn18
			// 
			this.dataColumn18.Caption = "Data Type";
			this.dataColumn18.ColumnName = "TypeName";
			this.dataColumn18.MaxLength = 18;
			// 
			// dataColumn19
			// 
			this.dataColumn19.ColumnName = "Length";
			this.dataColumn19.DataType = typeof(int);
			// 
			// dataColumn20
			// 
			this.dataColumn20.ColumnName = "Scale";
			this.dataColumn20.DataType = typeof(short);
			// 
			// dataColumn24
			// 
			this.dataColumn24.ColumnName = "Nulls";
			this.dataColumn24.MaxLength = 1;
			// 
			// dataColumn25
			// 
			this.dataColumn25.ColumnName = "Identity";
			this.dataColumn25.MaxLength = 1;
			// 
			// dataColumn26
			// 
			this.dataColumn26.ColumnName = "Default";
			this.dataColumn26.MaxLength = 254;
			// 
			// dataColumn27
			// 
			this.dataColumn27.ColumnName = "Remarks";
			this.dataColumn27.MaxLength = 254;
			// 
			// dataColumn28
			// 
			this.dataColumn28.AutoIncrement = true;
			this.dataColumn28.ColumnName = "ColNo";
			this.dataColumn28.DataType = typeof(short);
			// 
			// dataColumn29
			// 
			this.dataColumn29.Caption = "Lob Unit";
			this.dataColumn29.ColumnName = "LobUnit";
			// 
			// dataColumn30
			// 
			this.dataColumn30.Caption = "System Default Compression";
			this.dataColumn30.ColumnName = "Compress";
			// 
			// dataTable4
			// 
			this.dataTable4.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn31,
			this.dataColumn32,
			this.dataColumn33});
			this.dataTable4.TableName = "Keys";
			// 
			// dataColumn31
			// 
			this.dataColumn31.Caption = "Constraint Name";
			this.dataColumn31.ColumnName = "KeyName";
			// 
			// dataColumn32
			// 
			this.dataColumn32.Caption = "Key Type";
			this.dataColumn32.ColumnName = "KeyType";
			// 
			// dataColumn33
			// 
			this.dataColumn33.ColumnName = "Columns";
			// 
			// pgctlRCT
			// 
			resources.ApplyResources(this.pgctlRCT, "pgctlRCT");
			this.helpTopicProvider.SetHelpFile(this.pgctlRCT, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlRCT, "");
			this.pgctlRCT.ImageIndex = 44;
			this.pgctlRCT.Name = "pgctlRCT";
			this.pgctlRCT.ShowLabel = false;
			this.pgctlRCT.ShowPage = true;
			// 
			// pgctlPartitions
			// 
			resources.ApplyResources(this.pgctlPartitions, "pgctlPartitions");
			this.helpTopicProvider.SetHelpFile(this.pgctlPartitions, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlPartitions, "");
			this.pgctlPartitions.ImageIndex = 44;
			this.pgctlPartitions.Name = "pgctlPartitions";
			this.pgctlPartitions.ShowLabel = false;
			this.pgctlPartitions.ShowPage = true;
			// 
			// pgctlDistribution
			// 
			resources.ApplyResources(this.pgctlDistribution, "pgctlDistribution");
			this.helpTopicProvider.SetHelpFile(this.pgctlDistribution, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlDistribution, "");
			this.pgctlDistribution.ImageIndex = 44;
			this.pgctlDistribution.Name = "pgctlDistribution";
			this.pgctlDistribution.ShowLabel = false;
			this.pgctlDistribution.ShowPage = true;
			// 
			// pgctlPeriods
			// 
			this.pgctlPeriods.Controls.Add(this.splitContainerControlPeriods);
			resources.ApplyResources(this.pgctlPeriods, "pgctlPeriods");
			this.helpTopicProvider.SetHelpFile(this.pgctlPeriods, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlPeriods, "");
			this.pgctlPeriods.ImageIndex = 44;
			this.pgctlPeriods.Name = "pgctlPeriods";
			this.pgctlPeriods.ShowLabel = false;
			this.pgctlPeriods.ShowPage = true;
			// 
			// splitContainerControlPeriods
			// 
			resources.ApplyResources(this.splitContainerControlPeriods, "splitContainerControlPeriods");
			this.globalImageListManager.SetGlobalImages(this.splitContainerControlPeriods, ((string[])(null)));
			this.helpTopicProvider.SetHelpFile(this.splitContainerControlPeriods, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainerControlPeriods, "");
			this.splitContainerControlPeriods.Horizontal = false;
			this.splitContainerControlPeriods.Name = "splitContainerControlPeriods";
			this.splitContainerControlPeriods.SplitterPosition = 154;
			// 
			// ExternalTableEditorLUW
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pgctlGeneral);
			this.Controls.Add(this.pgctlPeriods);
			this.Controls.Add(this.pgctlPartitions);
			this.Controls.Add(this.pgctlDistribution);
			this.Controls.Add(this.pgctlRCT);
			this.Controls.Add(this.pgctlMDC);
			this.Controls.Add(this.pgctlColumns);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.KeepMarqueeBar = true;
			this.Name = "ExternalTableEditorLUW";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
			this.pgctlGeneral,
			this.pgctlColumns,
			this.pgctlMDC,
			this.pgctlRCT,
			this.pgctlDistribution,
			this.pgctlPartitions,
			this.pgctlPeriods});
			this.ShowSqlPage = true;
			this.TopPanel = this.topPanel;
			this.ActivePageChanged += new System.EventHandler(this.EditorForm_ActivePageChanged);
			this.Controls.SetChildIndex(this.pgctlColumns, 0);
			this.Controls.SetChildIndex(this.pgctlMDC, 0);
			this.Controls.SetChildIndex(this.pgctlRCT, 0);
			this.Controls.SetChildIndex(this.pgctlDistribution, 0);
			this.Controls.SetChildIndex(this.pgctlPartitions, 0);
			this.Controls.SetChildIndex(this.pgctlPeriods, 0);
			this.Controls.SetChildIndex(this.pgctlGeneral, 0);
			this.menuTS.ResumeLayout(false);
			this.pgctlGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).EndInit();
			this.tabcontrolMain.ResumeLayout(false);
			this.tabpageGeneral.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
			this.pgctlColumns.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tableColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tableKeys)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable4)).EndInit();
			this.pgctlPeriods.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPeriods)).EndInit();
			this.splitContainerControlPeriods.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
