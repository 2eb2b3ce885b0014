/*
 * Fills a DB2 z/OS table editor form from a catalog table model and hands its edited property
 * object back to the base form. SetObjectProperties stores a TablePropertiesZOS in the shared
 * _tableProps field and binds it to the property grid and the columns grid, and
 * GetObjectProperties returns that same instance after copying in the selected schema.
 * SetTableInfo reads a CNS2Table_ZOS into _tableProps and the form controls in stages: database
 * and tablespace, archiving, owner, columns, hash keys, periods, partitions and the remaining
 * table options. SetTableInfo dereferences _tableProps without a null check, so a properties
 * object must already be set when it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.DB2.Doe.DistinctType;
using Quest.Toad.DB2.Doe.Sequence;
using Quest.Toad.DB2.Doe.Table;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.QualifiedName;
using Quest.Toad.DB2.Trl.Sequence;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.Doe.Base;
using Quest.Toad.Exceptions;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Trl.QualifiedName;
using Quest.Toad.DB2Utility;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    /// <summary>
    /// Table editor zOS
    /// </summary>
    public sealed partial class TableEditorZOS : DB2DoeFormWithControllerSupport
    {
        #region Initialization
        /// <summary>
        /// Registers the schema list and the name box as the schema and object-name qualifier
        /// controls ahead of the base initialization, then attaches help to the five tab pages.
        /// </summary>
        protected override void Initialize()
        {
            AddQualifierControl(QualifierTypeEnum.SchemaName, schemaListControl);
            AddQualifierControl(QualifierTypeEnum.ObjectName, tbName);

            base.Initialize();

            // All five pages share one help file, and each page gets its own topic id below.
            helpTopicProvider.SetHelpFile(pageGeneral, "TS90.chm");
            helpTopicProvider.SetHelpFile(pageColumns, "TS90.chm");
            helpTopicProvider.SetHelpFile(pagePartitions, "TS90.chm");
            helpTopicProvider.SetHelpFile(pageHashDataOrg, "TS90.chm");
            helpTopicProvider.SetHelpFile(pagePeriods, "TS90.chm");

            helpTopicProvider.SetHelpTopic(pageGeneral, "103");
            helpTopicProvider.SetHelpTopic(pageColumns, "101");
            helpTopicProvider.SetHelpTopic(pagePartitions, "118");
            helpTopicProvider.SetHelpTopic(pageHashDataOrg, "168");
            helpTopicProvider.SetHelpTopic(pagePeriods, "166");
        }
        #endregion

        /// <summary>
        /// Fills in the connection only when none is set, but always overwrites Creator with the
        /// schema currently chosen in the schema list. Schema edits made in the control therefore
        /// reach the returned object, which is the stored instance itself.
        /// </summary>
        protected override object GetObjectProperties()
        {
            if (_tableProps.Connection == null)
            {
                _tableProps.Connection = Connection;
            }
            _tableProps.Creator = this.schemaListControl.SchemaName;
            return _tableProps;
        }

        /// <summary>
        /// With the as cast, any object that is not a TablePropertiesZOS leaves _tableProps null
        /// and skips all binding below.
        /// </summary>
        protected override void SetObjectProperties(object properties)
        {
            _tableProps = properties as TablePropertiesZOS;
            if (_tableProps != null)
            {
                // Unlike GetObjectProperties, this always replaces the connection with the form's
                // own.
                _tableProps.Connection = Connection;
                schemaListControl.SchemaName = _tableProps.Creator;

                // Rebuilds the database and tablespace Trl objects from the stored names.
                _tableProps.SetDatabaseTrl(_tableProps.Database);
                _tableProps.SetTablespaceTrl(_tableProps.Tablespace);

                // The unregister, grid assignment and register sequence lets the same instance be
                // set more than once while being registered only once.
                this.UnregisterObject(_tableProps);
                propertyGrid.SelectedObject = _tableProps;
                RegisterObject(_tableProps);

                // SetTableInfo later adds column entries to this same Columns list, so the grid
                // shows them.
                gridColumns.DataSource = _tableProps.Columns;
            }
        }

        /// <summary>
        /// Copies one catalog table model into _tableProps and the form's controls. Columns and
        /// periods are appended to the existing lists without clearing them first.
        /// </summary>
        private void SetTableInfo(CNS2Table_ZOS cnsTable)
        {
            tbName.Text = DB2BaseDoeForm.NameToUI(cnsTable.Name);

            #region Database
            // An implicit tablespace whose database and tablespace names are both known is added
            // to the tablespace list, so it can be selected.
            if (cnsTable.TablespaceImplicit && !string.IsNullOrEmpty(cnsTable.TablespaceDB) && !string.IsNullOrEmpty(cnsTable.Tablespace))
            {
                _tableProps.SetTablespaceListWithImplicit(cnsTable.TablespaceDB, cnsTable.Tablespace);
            }
            // On create or create-like with an implicit tablespace, both names are cleared.
            // Otherwise Trl paths are built under the connection's type location. For example,
            // TablespaceDB "DB1" and Tablespace "TS1" give Location +
            // "TABLES/TABLESPACES/DB1/TS1".
            if (!IsAlter && TablespaceIsImplicit())
            {
                _tableProps.Database = _tableProps.Tablespace = string.Empty;
            }
            else
            {

                _tableProps.TrlDatabase = new BaseTrl(
                    Connection.TypeTrl.Location + "DATABASE/QUEST_SCHEMA_PLACE_HOLDER/" + cnsTable.TablespaceDB,
                    Connection);
                _tableProps.TrlTablespace = new BaseTrl(
                    Connection.TypeTrl.Location + "TABLES/TABLESPACES/" + cnsTable.TablespaceDB + "/" + cnsTable.Tablespace,
                    Connection);

                // The resolved Trl names are kept in OldDatabase and OldTS, next to the tablespace
                // name taken from the model.
                OldDatabase = _tableProps.TrlDatabase.Name;
                OldTS = _tableProps.TrlTablespace.Name;
                _tableProps.Tablespace = cnsTable.Tablespace;
            }

            // Archive settings are read only when archiving is enabled. Each list is searched for
            // the first Trl whose name equals the model's creator or table. If nothing matches,
            // the corresponding Trl property keeps its previous value.
            if (cnsTable.Archivation.IsArchiveEnabled)
            {
                _tableProps.IsArchivationEnabled = cnsTable.Archivation.IsArchiveEnabled;
                foreach (ITrl iTrl in _tableProps.ArchiveCreatorList.GetTrls())
                {
                    if (iTrl.Name == cnsTable.Archivation.ArchiveTableCreator)
                    {
                        _tableProps.TrlArchiveCreator = iTrl;
                        break;
                    }
                }

                foreach (ITrl iTrl in _tableProps.TablesList.GetTrls())
                {
                    if (iTrl.Name == cnsTable.Archivation.ArchiveTable)
                    {
                        _tableProps.TrlArchivationTable = iTrl;
                        break;
                    }
                }
            }

            // Storage options are copied only for version 10 or later with an implicit tablespace.
            // Compress is nullable and is copied only when it has a value.
            if (Connection.Version.Major >= 10 && TablespaceIsImplicit())
            {
                _tableProps.Logged = cnsTable.Logged;
                if (cnsTable.Compress != null)
                    _tableProps.Compress = (bool)cnsTable.Compress;
                _tableProps.TrackMod = cnsTable.TrackMod;
                _tableProps.MemberCluster = cnsTable.MemberCluster;
                _tableProps.BufferPool = cnsTable.Bufferpool;
            }

            // This runs in every case. Even when the implicit branch above cleared Database, it
            // ends up holding the model's TablespaceDB, while Tablespace stays empty.
            _tableProps.Database = cnsTable.TablespaceDB;
            #endregion
            #region 0. General
            // On alter or create-like, the creator comes from the parent object's name and the
            // schema list shows the owner from FullID.
            if (!IsCreate)
            {
                _tableProps.Creator = ((INamedObject)cnsTable.Parent).Name;
                schemaListControl.SchemaName = cnsTable.FullID.Owner;
            }
            #endregion
            #region 1. Columns
            // Hash key columns are keyed by their sequence number, so they come out in key order.
            // For example, entries (2,"B") and (1,"A") yield A, B. Because SortedList.Add throws
            // on a duplicate key, two columns with the same sequence number raise an exception.
            SortedList<short, string> hashkeys = new SortedList<short, string>();
            foreach (CNS2Column_ZOS col in cnsTable.Columns)
            {
                string datatype;

                // Each catalog column gets a fresh properties object that carries the schema in
                // model form, the alter flag and a back reference to the table properties.
                ZosTableColumnProperties cp = new ZosTableColumnProperties(NameToModel(schemaListControl.SchemaName), IsAlter, false, _tableProps);
                cp.Name = NameToUI(col.Name);
                cp.OriginalName = cp.Name;

                // The type name starts as the enum name. The switch rewrites only the types whose
                // enum name differs from the entry in the type list. Float with precision 4
                // becomes "Real", and any other precision, such as 8, becomes "Double".
                datatype = col.Datatype.TypeInd.ToString();
                switch (col.Datatype.TypeInd)
                {
                    case DataTypeInd.Float:
                        if (col.Datatype.Precision == 4)
                        {
                            datatype = "Real";
                        }
                        else
                        {
                            datatype = "Double";
                        }
                        break;
                    case DataTypeInd.LONG_VARCHAR:
                        datatype = "Long Varchar";
                        break;
                    case DataTypeInd.LONG_VARGRAPHIC:
                        datatype = "Long Vargraphic";
                        break;
                    case DataTypeInd.DistinctType:
                        datatype = "Distinct Type";
                        break;
                    case DataTypeInd.TIMESTAMP_TZ:
                        datatype = "Timestamp With Time Zone";
                        break;
                }
                cp.DatatypeTrl = (TabColumnTypeTrl)TabColumnTypeListTrl.GetTabColumnTypeTrl(datatype, Connection);

                // Each type family stores its size in different catalog fields, so this switch
                // copies them into the matching column properties.
                switch (col.Datatype.TypeInd)
                {
                    // Decimal keeps precision and scale and forces Length to 0.
                    case DataTypeInd.Decimal:
                        cp.Precision = (col.Datatype.Precision);
                        cp.Scale = (col.Datatype.Scale);
                        cp.Length = (0);
                        break;
                    case DataTypeInd.DecFloat:
                        cp.Precision = (col.Datatype.Precision);
                        break;
                    #region Larges Objects
                    case DataTypeInd.BLOB:
                    case DataTypeInd.CLOB:
                    case DataTypeInd.DBCLOB:

                        // For LOBs, Precision holds the length, and ConvertLength returns text
                        // that may end in a unit letter. A non-digit last character is split off
                        // as the unit: "500K" gives Length 500 and Kilobytes. A letter other than
                        // K, M or G leaves LOBUnitEnum unchanged. An all-digit result such as
                        // "350" is taken whole as a byte count.
                        int bi = col.Datatype.Precision;
                        string slen = CNSTextHelper.ConvertLength(bi.ToString());

                        string strUnitsEnum = string.Empty;
                        bool bResult = int.TryParse(slen.Substring(slen.Length - 1, 1), out int _);
                        if (!bResult)
                        {   //Case 500k, 350m - have units letter
                            cp.Length = Convert.ToInt32(slen.Substring(0, slen.Length - 1));
                            strUnitsEnum = slen.Substring(slen.Length - 1, 1);
                            switch (strUnitsEnum)
                            {
                                case "K":
                                    cp.LOBUnitEnum = LOBSizeTypeEnum.Kilobytes;
                                    break;
                                case "M":
                                    cp.LOBUnitEnum = LOBSizeTypeEnum.Megabytes;
                                    break;
                                case "G":
                                    cp.LOBUnitEnum = LOBSizeTypeEnum.Gigabytes;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        { //Just a simple number with any units - 350
                            cp.Length = Convert.ToInt32(slen.Substring(0, slen.Length));
                            cp.LOBUnitEnum = LOBSizeTypeEnum.Bytes;
                        }
                        // Inline length is read from Scale only for version 10 or later.
                        if (Connection.Version >= Constants.Versions.V10)
                        {
                            cp.InlineLength = col.Datatype.Scale;
                        }
                        break;
                    #endregion
                    // For timestamps the fields are crossed: the fractional precision comes from
                    // Scale and the length from Precision.
                    case DataTypeInd.TIMESTAMP:
                    case DataTypeInd.TIMESTAMP_TZ:
                        cp.Precision = col.Datatype.Scale;
                        cp.Length = col.Datatype.Precision;
                        break;
                    case DataTypeInd.DistinctType:
                        string owner = string.Empty;
                        // the DB2 model object adds a trailing space to the name.
                        owner = col.Datatype.Custom.Owner.TrimEnd();
                        string name = col.Datatype.Custom.Name.TrimEnd();
                        Quest.Toad.DB2.Trl.Schema.SchemaTrl schemaTrl;
                        DB2.Trl.DistinctType.DistinctTypeTrl distType;
                        // Looks up the data type, schema and distinct type Trls, replacing the
                        // generic "Distinct Type" Trl set above. The schema and type are assigned
                        // only when a schema Trl was found.
                        BaseColumnProperties_ZOS.FindDatatypeTrls(Connection, owner, name, cp.Available, out var datatypeTrl, out schemaTrl, out distType);
                        cp.DatatypeTrl = datatypeTrl;
                        if (schemaTrl != null)
                        {
                            cp.DistinctTypeSchema = schemaTrl;
                            cp.DistinctType = distType;
                        }
                        break;
                    default:
                        // Any other type takes its length straight from Precision, so a CHAR(10)
                        // column gets Length 10.
                        cp.Length = col.Datatype.Precision;
                        break;
                }
                // Recorded after the switch, so it holds whatever Length the branch set: 0 for
                // Decimal, or the untouched initial value for DecFloat and distinct types.
                cp.OrigLength = cp.Length;
                cp.IsNotNulls = col.NotNullable;

                // Subtypes not listed here map to None.
                switch (col.Datatype.Subtype)
                {
                    case CNS2Datatype.SubtypeInd.FOR_BIT_DATA:
                        cp.SubType = TabColSubTypeEnum.Bit;
                        break;
                    case CNS2Datatype.SubtypeInd.FOR_MIXED_DATA:
                        cp.SubType = TabColSubTypeEnum.Mixed;
                        break;
                    case CNS2Datatype.SubtypeInd.FOR_SBCS_DATA:
                        cp.SubType = TabColSubTypeEnum.SBCS;
                        break;
                    case CNS2Datatype.SubtypeInd.CCSID_1200:
                        cp.SubType = TabColSubTypeEnum.CCSID_1200;
                        break;
                    case CNS2Datatype.SubtypeInd.CCSID_1208:
                        cp.SubType = TabColSubTypeEnum.CCSID_1208;
                        break;
                    default:
                        cp.SubType = TabColSubTypeEnum.None;
                        break;
                }
                // DefaultAlways is the inverse of the catalog's GeneratedAlways flag.
                cp.DefaultAlways = !col.GeneratedAlways;
                // Identity columns take their sequence settings. Convert.ToInt32 throws an
                // OverflowException when the start or increment lies outside the Int32 range.
                if (col.Identity)
                {
                    cp.EnumDflt = TabColDfltEnum.Gerenated;
                    cp.GeneratedType = "AS IDENTITY";
                    cp.StartWith = Convert.ToInt32(col.IdSequence.Start);
                    cp.IncrementBy = Convert.ToInt32(col.IdSequence.Increment);
                    // Cache is switched on only for a positive cache size. A value of 0 leaves
                    // Cache and CacheValue unchanged.
                    if (col.IdSequence.Cache > 0)
                    {
                        cp.Cache = true;
                        cp.CacheValue = col.IdSequence.Cache;
                    }
                    // For non-decimal identities the bounds are converted directly and throw if
                    // the text does not fit an Int64. For decimals, TryParse leaves MinVal or
                    // MaxVal unchanged when a bound such as a 31-digit value is too large.
                    if (col.Datatype.TypeInd != DataTypeInd.Decimal)
                    {
                        cp.MinVal = Convert.ToInt64(col.IdSequence.MinValue);
                        cp.MaxVal = Convert.ToInt64(col.IdSequence.MaxValue);
                    }
                    else//Tadpole-10509
                    {
                        if (Int64.TryParse(col.IdSequence.MinValue, out long minVal))
                            cp.MinVal = minVal;
                        if (Int64.TryParse(col.IdSequence.MaxValue, out long maxVal))
                            cp.MaxVal = maxVal;
                    }
                    // The no-minimum and no-maximum flags come from the sequence object,
                    // separately from the numeric bounds.
                    cp.NoMinimumValue = col.IdSequence.IsNoMinValue();
                    cp.NoMaximumValue = col.IdSequence.IsNoMaxValue();
                    cp.Cycle = col.IdSequence.Cycled;
                    cp.Order = col.IdSequence.Ordered;
                }
                else
                {
                    // Non-identity columns map the catalog default kind. None and Undefined both
                    // give NONE as the value but differ in EnumDflt. Any DefaultInd not listed
                    // leaves both properties unchanged.
                    switch (col.Default)
                    {
                        case CNS2Column_ZOS.DefaultInd.None:
                            cp.EnumDflt = TabColDfltEnum.None;
                            cp.EnumDfltVal = TabColDfltValEnum.NONE;
                            break;
                        case CNS2Column_ZOS.DefaultInd.NULL:
                            cp.EnumDflt = TabColDfltEnum.Default;
                            cp.EnumDfltVal = TabColDfltValEnum.NULL;
                            break;
                        case CNS2Column_ZOS.DefaultInd.Undefined:
                            cp.EnumDflt = TabColDfltEnum.Default;
                            cp.EnumDfltVal = TabColDfltValEnum.NONE;
                            break;
                        case CNS2Column_ZOS.DefaultInd.CURRENT_SQLID:
                            cp.EnumDflt = TabColDfltEnum.Default;
                            cp.EnumDfltVal = TabColDfltValEnum.Current_SQLID;
                            break;
                        case CNS2Column_ZOS.DefaultInd.USER:
                            cp.EnumDflt = TabColDfltEnum.Default;
                            cp.EnumDfltVal = TabColDfltValEnum.User;
                            break;
                        case CNS2Column_ZOS.DefaultInd.SESSION_USER:
                            cp.EnumDflt = TabColDfltEnum.Default;
                            cp.EnumDfltVal = TabColDfltValEnum.SessionUser;
                            break;
                        case CNS2Column_ZOS.DefaultInd.DataDefaultValue:
                            cp.EnumDflt = TabColDfltEnum.Default;
                            cp.EnumDfltVal = TabColDfltValEnum.Const;
                            cp.DefaultValue = col.DataDefault;
                            break;
                    }
                }

                // A security label overrides whichever EnumDflt was set above, including Gerenated
                // for identity columns.
                if (col.AsSecurityLabel)
                {
                    cp.EnumDflt = TabColDfltEnum.SecurityLabel;
                }

                cp.Comment = col.Comments;
                cp.Label = col.Label;
                cp.Hidden = col.Hidden;
                // The generation kind is inspected only for non-identity columns. Any value other
                // than "None" then overrides the default kind with Gerenated. The final precedence
                // is field procedure first, then non-identity generation, then security label,
                // then identity or plain default.
                if (cp.GeneratedType != "AS IDENTITY")
                {
                    switch (col.GenerateType)
                    {
                        case CNS2Column_ZOS.GenerateTypeInd.RowBegin:
                            cp.GeneratedType = "AS ROW BEGIN";
                            break;
                        case CNS2Column_ZOS.GenerateTypeInd.RowEnd:
                            cp.GeneratedType = "AS ROW END";
                            break;
                        case CNS2Column_ZOS.GenerateTypeInd.RowChangeTimestamp:
                            cp.GeneratedType = "AS ROW CHANGE";
                            break;
                        case CNS2Column_ZOS.GenerateTypeInd.TransactionStartId:
                            cp.GeneratedType = "AS TRANSACTION START ID";
                            break;
                        case CNS2Column_ZOS.GenerateTypeInd.NonDeterministicExpression:
                            cp.GeneratedType = "AS expression";
                            cp.GeneratedExpression = col.GetGeneratedExpression();
                            break;
                        default:
                            cp.GeneratedType = "None";
                            break;
                    }

                    if (cp.GeneratedType != "None")
                    {
                        cp.EnumDflt = TabColDfltEnum.Gerenated;
                    }
                }

                // The column is added and subscribed before Initializing is cleared, so the
                // assignments above are made while it is still initializing. The grid is rebound
                // on every iteration.
                _tableProps.Columns.Add(cp);
                cp.CommonUpdated += ColumnPropertiesUpdated;
                gridColumns.DataSource = _tableProps.Columns;
                cp.Initializing = false;
                // Keeps the upper-cased type name that was used for the lookup, for example
                // "Double" becomes "DOUBLE".
                cp.LastDatatype = datatype.ToUpperInvariant();

                // A field procedure overrides every EnumDflt choice made above.
                if (!string.IsNullOrEmpty(col.FieldProc))
                {
                    cp.EnumDflt = TabColDfltEnum.FieldProc;
                    cp.ProcName = col.FieldProc;
                }

                RegisterObject(cp);
                // Only columns with a positive hash key sequence are collected, and their names
                // are stored in model form, not the UI form.
                if (col.HashKeyColSeq > 0)
                {
                    hashkeys.Add(col.HashKeyColSeq, col.Name);
                }
            }
            // The hash key list is rebuilt on each call from the sorted values.
            _hashKeyCols = new BindingList<string>(new List<string>(hashkeys.Values));

            if (_hashKeyCols.Count > 0)
            {
                // The chained assignment sets all three flags to true: the hash page becomes
                // visible, the table is marked hash organized, and the hash space column of the
                // partition control is shown.
                this.pageHashDataOrg.ShowPage = _tableProps.IsHashOrganized = this.partitionControl.HashSpaceColVisible = true;
                textEditHashSpace.Text = cnsTable.HashSpace.Value.ToString();
                UpdateButtonsState();
            }

            // With at least one column, the focused row is shown in the column property grid. The
            // data type editor is loaded only if its combo box is still empty.
            if (cnsTable.Columns.Count > 0)
            {
                columnPropertyGrid.SelectedObject = gridviewColumns.GetRow(gridviewColumns.FocusedRowHandle);
                gridColumns.RefreshDataSource();
                if (repositoryComboBoxDataType.Items.Count == 0)
                {
                    ReloadDataTypesEditor();
                }
            }
            #endregion

            #region 2. Temporal primary structures
            // Each catalog period becomes a TablePeriodProperties. The periods page and IsTemporal
            // follow whether any period exists.
            foreach (CNS2Table.Period period in cnsTable.Periods)
            {
                _tableProps.Periods.Add(new TablePeriodProperties(period, _tableProps, IsAlter));
            }
            gridControlPeriods.DataSource = _tableProps.Periods;
            this.pagePeriods.ShowPage = _tableProps.IsTemporal = _tableProps.Periods.Count > 0;
            DisablePeriodButtons();
            TablePeriodProperties periodPropsForSysTime = _tableProps.Periods.FirstOrDefault(periodProps => periodProps.IsSystemPeriod);
            //not checking Period.CurrentTBInd because, DB2 allows to create system period on system temporal tables
            if (cnsTable.Versioning != null && periodPropsForSysTime != null)
            {
                // The history table is attached only to the first system period, and only when
                // versioning is defined.
                periodPropsForSysTime.HistoryTableSchema = cnsTable.Versioning.HistoryTable.Owner;
                periodPropsForSysTime.HistoryTableName = cnsTable.Versioning.HistoryTable.Name;
            }
            #endregion

            #region 3. Tablespace / Partitions / Partitions by size
            // Partition rows are copied into a three-column table. Rows are added with the number
            // and limit key only, so HashSpace stays empty unless the version is 10 or later and
            // the partition has a value.
            _tableProps.IsIxControlledPartition = cnsTable.IndexControlledPartitioning;
            if (cnsTable.Partitioning.Partitions.Count > 0)
            {
                _tableProps.IsPartitioned = true;
                // The count is narrowed to short for TSParts, and the full count is kept in
                // m_origpartcount.
                _tableProps.TSParts = (short)cnsTable.Partitioning.Partitions.Count;
                m_origpartcount = cnsTable.Partitioning.Partitions.Count;
                DataTable dt = new DataTable();
                dt.Columns.Add("PARTNO");
                dt.Columns.Add("VALUES");
                dt.Columns.Add("HashSpace");
                foreach (CNS2Table_ZOS.TabPartitioning.TabPartition partition in cnsTable.Partitioning.Partitions.Values)
                {
                    DataRow nr = dt.Rows.Add(partition.PartNum, partition.LimitKey);
                    if (Connection.Version.Major >= 10)
                    {
                        if (partition.HashSpace != null)
                        {
                            nr["HashSpace"] = partition.HashSpace.Value.ToString();
                        }
                    }
                }
                DataTable partitioning = new DataTable();
                partitioning.Columns.Add("NAME");
                partitioning.Columns.Add("ORDER");
                foreach (CNS2Table_ZOS.TabPartitioning.TabPartColumn iCol in cnsTable.Partitioning.Columns.Values)
                {
                    // Partition columns are matched by converting each UI column name back to
                    // model form. A partition column with no matching column properties raises a
                    // BaseException.
                    ZosTableColumnProperties cp = _tableProps.Columns.FirstOrDefault(cp1 => NameToModel(cp1.Name) == iCol.Name);
                    if (cp == null)
                        throw new BaseException("Cannot locate partitioed column.");
                    cp.UseInParts = true;
                    string col = cp.Name;
                    string order;
                    if (iCol.Descended)
                    {
                        cp.PartColOrder = PartColumnOrderEnum.DESC;
                        order = "DESC";
                    }
                    else
                    {
                        cp.PartColOrder = PartColumnOrderEnum.ASC;
                        order = "ASC";
                    }
                    partitioning.Rows.Add(col, order);
                }
                // Passes both the partition rows and the ordered partition key columns to the
                // partition control in one call.
                partitionControl.InsertData(dt, partitioning);
            }
            #endregion

            if (IsCreateLike)
            {
                // For create-like, the model is passed to the LUW editor's constraint-quoting
                // helper before the remaining properties are copied.
                TableEditorLUW.PrepareTableForCreateLike_QuoteNonStdConstraints(cnsTable);
            }

            #region 4. Prepare rest of properities.
            _tableProps.Comment = cnsTable.Comments;
            _tableProps.Label = cnsTable.Label;
            _tableProps.ValidationRoutine = cnsTable.ValidProc;
            _tableProps.EditRoutine = cnsTable.EditProc;

            // On create-like the object id is reset to 0, so the source table's OBID is not
            // carried over.
            if (IsCreateLike)
            {
                _tableProps.OBID = 0;
            }
            else
            {
                _tableProps.OBID = cnsTable.ObjId;
            }

            _tableProps.IsVolatile = cnsTable.Volatile;
            _tableProps.Cardinality = cnsTable.Cardinality;
            _tableProps.Append = cnsTable.Append;
            _tableProps.RestrictDrop = cnsTable.RestrictedDrop;

            // ALL maps to Any, CHANGES to Changes, and every other auditing value to None.
            switch (cnsTable.Auditing)
            {
                case CNS2Table_ZOS.AuditingInd.ALL:
                    _tableProps.AuditEnum = AuditingEnum.Any;
                    break;
                case CNS2Table_ZOS.AuditingInd.CHANGES:
                    _tableProps.AuditEnum = AuditingEnum.Changes;
                    break;
                default:
                    _tableProps.AuditEnum = AuditingEnum.None;
                    break;
            }

            switch (cnsTable.PageNum)
            {
                case CNS2Table_ZOS.PageNumInd.RELATIVE:
                    _tableProps.PageNum = PageNumEnum.Relative;
                    break;
                case CNS2Table_ZOS.PageNumInd.ABSOLUTE:
                    _tableProps.PageNum = PageNumEnum.Absolute;
                    break;
                default:
                    _tableProps.PageNum = PageNumEnum.None;
                    break;
            }

            // IsAcceleratorOnly and Accelerator are only ever set here, never cleared, so existing
            // values remain when the model lacks them.
            if (cnsTable.Type == CNS2Table.TypeInd.AcceleratorOnly)
            {
                _tableProps.IsAcceleratorOnly = true;
            }

            if (!string.IsNullOrEmpty(cnsTable.AcceleratorName))
            {
                _tableProps.Accelerator = cnsTable.AcceleratorName;
            }

            // Only Changes is carried over for data capture, and anything else becomes None.
            switch (cnsTable.DataCapture)
            {
                case CNS2Table.DataCaptureInd.Changes:
                    _tableProps.DataEnum = DataCaptureEnum.Changes;
                    break;
                default:
                    _tableProps.DataEnum = DataCaptureEnum.None;
                    break;
            }

            // Encodings other than ASCII, EBCDIC and Unicode map to None.
            switch (cnsTable.Encoding)
            {
                case DB2EncodingInd.ASCII:
                    _tableProps.CCSID = EncodingEnum.Ascii;
                    break;
                case DB2EncodingInd.EBCDIC:
                    _tableProps.CCSID = EncodingEnum.Ebcdic;
                    break;
                case DB2EncodingInd.UNICODE:
                    _tableProps.CCSID = EncodingEnum.Unicode;
                    break;
                default:
                    _tableProps.CCSID = EncodingEnum.None;
                    break;
            }
            #region segmented, partitioned
            // A positive DSSize or a growth tablespace marks the table as partitioned by size,
            // even when no partitions were read above. For example, DSSize 4 sets
            // TsPartitionGrowthSize to 4.
            if (cnsTable.DSSize.Value > 0 || cnsTable.TablespaceType == CNS2Tablespace.TypeInd.GROWTH)
            {
                _tableProps.IsPartitioned = true;
                _tableProps.IsPartitionedBySize = true;
                _tableProps.TsPartitionGrowthSize = (int)cnsTable.DSSize.Value;
            }
            #endregion

            #endregion
        }



    }
}
