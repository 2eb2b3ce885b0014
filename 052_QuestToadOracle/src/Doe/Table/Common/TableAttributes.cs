/*
 * Holds the editable definition of one table and turns it into DDL text: name, schema, columns,
 * constraints, and the physical, additional, partition, queue, external and data-copy attribute
 * objects. The constructor always loads the schema list from the connection. For any action other
 * than Create it also builds two baseline TableAttributes objects and detects the table type. For
 * Copy and CreateLike it goes further and reads the existing comment, columns, physical and
 * additional settings, constraints, and the external, cluster or queue details. Those values go
 * into this object, and copies go into the baselines. GetCreateSQL writes a full CREATE TABLE, or
 * a DBMS_AQADM block for queue tables, from the current state. GetAlterSQL compares the current
 * state with the baselines and writes only the statements for what differs; both generators save
 * constraint names before building and restore them afterwards.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Table.Queue;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Constraint;
using Quest.Toad.Oracle.Doe.Table.External;
using Quest.Toad.Oracle.Doe.Table.External.AccessParametersWizard;
using Quest.Toad.Oracle.Doe.Table.Additional;
using Quest.Toad.Oracle.Doe.Table.Data;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Doe.Table.Common
{
    /// <summary>
    /// Object which contains real attributes of table.  
    /// </summary>
    public sealed class TableAttributes
    {
        #region Fields and properties

        /// <summary>
        /// Raised by the parameterless notifyAboutChanges when TableName, SchemaName or TableType
        /// really changes. Also re-raised, with the child's own sender, through
        /// _attrChangedDelegate for columns and constraints built while loading.
        /// </summary>
        public event AttributesChangedEventHandler AttributesChanged;


        /// <summary>
        /// Set once by the constructor and read-only afterwards. It decides whether the existing
        /// table is read, whether loaded constraint names are blanked (CreateLike), and whether the
        /// data-transfer script is appended to the create script.
        /// </summary>
        private EnumActionType _createAction = EnumActionType.Create;

        private string _tableName = string.Empty;
        private string _schemaName = string.Empty;
        /// <summary>
        /// Starts empty, so getCreateSQL's length check writes no COMMENT ON TABLE unless a comment
        /// is loaded or set.
        /// </summary>
        private string _tableComment = "";

        /// <summary>
        /// Wraps the partition attributes. It is built with GetTableName and
        /// GetTableColumnsCollection as callbacks, so the partition code asks for the current name
        /// and columns whenever it needs them instead of keeping its own copy.
        /// </summary>
        private AttrPartitionParentObject _partitionParentAttr;

        /// <summary>
        /// Points at the two-argument notifyAboutChanges. Every AttrColumn and AttrConstraint
        /// created during loading receives it, so their changes surface as this object's
        /// AttributesChanged event.
        /// </summary>
        private AttributesChangedEventHandler _attrChangedDelegate = null;
        /// <summary>
        /// When set, TableColumnsList returns this delegate's list instead of _arrColumns.
        /// Validation, SQL generation and the column lookups then work on the externally supplied
        /// list, while ColumnList and quoting still use _arrColumns.
        /// </summary>
        private CreateColumnsListDelegate _attrCreateColumnListDelegate = null;

        /// <summary>
        /// The table's Trl. The constructor dereferences its Connection without a null check, and
        /// every metadata query in this class is built from its Location and Connection.
        /// </summary>
        Quest.Toad.Trl.ITrl _itrl;

        /// <summary>
        /// List of types of column-level constraints.
        /// </summary>
        private readonly string[] _constrTypes = new string[4] {"Check", "Foreign Key", "Primary Key", "Unique"};
        
        /// <summary>
        /// AttrColumn items. For Copy and CreateLike they are filled in database column order, with
        /// 1-based OriginalColumnIndex values that the alter logic uses to pair columns with the
        /// baseline.
        /// </summary>
        private ArrayList _arrColumns = new ArrayList();
        /// <summary>
        /// Shared instance that TableColumnsCollection clears and refills on every read.
        /// </summary>
        private ColumnObjectCollection _columnsCollection = new ColumnObjectCollection();
        /// <summary>
        /// Standard-segment physical attributes. The TableType setter pushes the type into it, and
        /// the IOT loading path may fill it from the overflow query instead of the table row.
        /// </summary>
        private AttrPhysical _attrPhysical;
        /// <summary>
        /// Physical attributes of the index-organized overflow segment. getCreateSQL writes them
        /// after the OVERFLOW keyword only when Overflow is set.
        /// </summary>
        private AttrPhysical _attrPhysicalOverflow;
        /// <summary> Temporary Physical Attributes That is Used in the Physical Attributes Window. 
        /// If a user chooses the 'OK' button in this window, the pointer of the _attrPhysical is changed.</summary>
        private AttrPhysical _attrPhysicalForEdit;
        /// <summary>
        /// Cache, logging, parallel, compression, monitoring, cluster and IOT options. Read from
        /// the table row on load and diffed by alterAdditionalAttrs.
        /// </summary>
        private AttrAdditional _attrAdditional;
        /// <summary>
        /// Subpartition template records. Only quoteObjectsOnOff touches them here.
        /// </summary>
        private AttrSubpartition _attrSubpartition;
        /// <summary>
        /// Queue-table settings. They are used only when TableType is AdvancedQueuing, by both the
        /// create block and alterQueue.
        /// </summary>
        private AttrQueue _attrQueue;
        /// <summary>
        /// External-table settings. Its DtLocations table drives the LOCATION clause in both create
        /// and alter text.
        /// </summary>
        private AttrExternal _attrExternal;
        /// <summary>
        /// Decides whether getCreateSQL appends a data-transfer script for CreateLike.
        /// </summary>
        private AttrIncludeData _attrIncludeData;

        /// <summary>
        /// AttrConstraint items, replaceable through TableConstraintList. In a baseline object this
        /// is the list that arrConstraintsOrig reads and writes.
        /// </summary>
        private ArrayList _arrConstraints = new ArrayList();
        /// <summary>
        /// Starts as a copy of the four type names. AvailableConstraintsTypes mutates it in place,
        /// so callers that kept the returned list see later changes.
        /// </summary>
        private readonly ArrayList _arrConstraintsTypes;//list of types, which uses in combo
        /// <summary>
        /// Schema names of the connection, each passed through SmartQuoteStr when the constructor
        /// fills it.
        /// </summary>
        private ArrayList _arrSchemas = new ArrayList();
        private ArrayList _arrFieldColumnExternal = new ArrayList();
        /// <summary>
        /// Plain storage behind ColumnIdCounter; nothing in this class changes it.
        /// </summary>
        private int _columnIDCounter = 0;
        private AttrColumn _curColumnAttr;

        private AttrConstraint _curConstraintAttr;


        /// <summary>
        /// Caller-owned list exposed through TextValuesList; this class only stores it.
        /// </summary>
        private ArrayList _textValuesList;
        /// <summary>
        /// Stays null until TableSpaceList is first read, then holds the first column of each
        /// TABLESPACES row.
        /// </summary>
        private ArrayList _tableSpaceList;

        //AlterData
        private TableEnumTableType _tableType;
        /// <summary>
        /// Baseline for columns and for physical and additional attributes. It exists only when
        /// CreateAction is not Create, so every alter path that reads it needs that condition.
        /// </summary>
        private TableAttributes _tableAttrsOriginal;
        /// <summary>
        /// Second baseline, reached through the private *Orig properties, holding the original
        /// constraints, comment, queue and external attributes.
        /// </summary>
        private TableAttributes _tableAttrsOriginal2;
        /// <summary>
        /// Incremented once per constraint loaded, so loaded constraints get ids 1, 2, 3 and so on.
        /// alterConstraints pairs current and original constraints by that id.
        /// </summary>
        private int _maxConstraintID = 0;
        /// <summary>
        /// File-description attributes created in the constructor with this object as owner;
        /// nothing else here reads them.
        /// </summary>
        private AttrFileDescription _attrFileDescription;
        /// <summary>
        /// Counter for GetNewColumnAttrID; the first id handed out is 1.
        /// </summary>
        private int _maxColumnAttrID = 0;



        /// <summary>
        /// Object reference of the table
        /// </summary>
        public Quest.Toad.Trl.ITrl ITrl
        {
            // All metadata queries are built from this Trl's Location and Connection.
            get { return this._itrl; }
        }
        public string TableComment
        {
            get { return _tableComment; }
            // Unlike TableName and SchemaName, changing the comment raises no AttributesChanged.
            set { _tableComment = value; }
        }
        /// <summary>
        /// What the user tries to achieve by the table creation/alteration: CreateTable or AlterTable
        /// </summary>
        public EnumActionType CreateAction
        {
            get { return this._createAction; }
        }

        /// <summary>
        /// Indicates whether we are creating a new table or altering an existing one.
        /// The value that is used in many places of TableAttributes.
        /// </summary>
        public bool NewTable
        {
            // True for Create, CreateLike and CopyTable. The Copy action is a separate value and
            // yields false.
            get { return this.CreateAction == EnumActionType.Create || this.CreateAction == EnumActionType.CreateLike || this.CreateAction == EnumActionType.CopyTable; }
        }

        /// <summary>
        /// Name of table
        /// </summary>
        public string TableName
        {
            get { return this._tableName; }
            set
            {
                // The ordinal comparison means a change in letter case alone still counts as a
                // change and notifies subscribers.
                if (this._tableName != value)
                {
                    this._tableName = value;
                    this.notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Table name.
        /// </summary>
        public string ObjectName
        {
            get { return TableName; }
        }

        /// <summary>
        /// Name of the schema
        /// </summary>
        public string SchemaName
        {
            get { return this._schemaName; }
            set
            {
                if (this._schemaName != value)
                {
                    this._schemaName = value;
                    this.notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// The name comes from the Trl, not from TableName, and is passed through SmartQuoteStr.
        /// Without a Trl the result is an empty string.
        /// </summary>
        public string TableNameFromTrl
        {
            get
            {
                string trlTableName = "";
                if (ITrl != null)
                {
                    trlTableName = SmartQuoteStr(ITrl.Name);
                }
                return trlTableName;
            }
        }

        /// <summary>
        /// The schema is parsed out of the Trl path with TrlParser, quoted with SmartQuoteStr, and
        /// empty when there is no Trl.
        /// </summary>
        public string SchemaNameFromTrl
        {
            get
            {
                string trlShemaName = "";
                if (ITrl != null)
                {
                    Quest.Toad.Trl.TrlParser tp = new Quest.Toad.Trl.TrlParser(ITrl);
                    trlShemaName = SmartQuoteStr(tp.Schema);
                }
                return trlShemaName;
            }
        }


        /// <summary>
        /// Name of table with schema
        /// I.e. "SchemaName.TableName"
        /// </summary>
        public string TableNameWithSchema
        {
            // Joins the stored fields as they are. After QuoteObjects both parts carry whatever
            // DoeUtils.QuoteSql produced, and every generated statement uses this text as the
            // table reference.
            get { return string.Format("{0}.{1}", this._schemaName, this._tableName); }
        }

        /// <summary>
        /// Type of table
        /// </summary>
        public TableEnumTableType TableType
        {
            get { return this._tableType; }
            set
            {
                // The guard skips both the push to _attrPhysical and the notification when the
                // value is unchanged.
                if (this._tableType != value)
                {
                    this._tableType = value;
                    // Keeps the standard physical attributes' TableType in step with the table.
                    // The overflow attributes are not updated here.
                    this._attrPhysical.TableType = this._tableType;
                    this.notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Counter number for constraints IDs
        /// </summary>
        public int MaxConstraintID
        {
            get { return this._maxConstraintID; }
            set { this._maxConstraintID = value; }
        }

        /// <summary>
        /// List of columns
        /// </summary>
        public ArrayList TableColumnsList
        {
            // Every lookup, validation and SQL builder goes through this property. When the
            // delegate is set they all see its list rather than _arrColumns.
            get
            {
                if (this._attrCreateColumnListDelegate != null)
                    return this._attrCreateColumnListDelegate();
                return this._arrColumns;
            }
        }

        public ArrayList ColumnList
        {
            get
            {
                // Always the internal list, even when a column-list delegate is installed. The
                // loading code adds to this list directly.
                return this._arrColumns;
            }
        }

        public ArrayList CurrentColumnList
        {
            get
            {
                // Returns a new empty list on every call, so anything added to it is lost.
                return new ArrayList();
            }
        }
        // The easiest way to represent columns in partitions wizard.
        public ColumnObjectCollection TableColumnsCollection
        {
            get
            {
                // Clearing and refilling the one shared collection means an earlier reference
                // returned by this property changes as well.
                this._columnsCollection.Clear();

                AttrColumn acol;
                foreach (object o in this.TableColumnsList)
                {
                    acol = (AttrColumn)o;
                    // Only the name and data type of each column are passed to the partition
                    // wizard.
                    this._columnsCollection.Add(new ColumnObject(acol.ColumnName, acol.DataType));
                }
                return this._columnsCollection;
            }
        }
        // The easiest way to represent columns in partitions wizard.
        public ColumnObjectCollection GetTableColumnsCollection()
        {
            // Method form required by the GetHostObjectColumnsCollection delegate handed to the
            // partition object in the constructor.
            return TableColumnsCollection;
        }

        public string GetTableName()
        {
            // Method form required by the GetHostObjectName delegate handed to the partition
            // object.
            return this.TableName;
        }

        public ArrayList TableExternalFieldList
        {
            get
            {
                return this._arrFieldColumnExternal;
            }            
        }

        /// <summary>
        /// List of columns(simple List)
        /// </summary>
        public ArrayList SimpleColumnList
        {
            get
            {
                // Builds a new list of each column's ToString text from TableColumnsList on every
                // read.
                ArrayList arr = new ArrayList();
                ArrayList arrCol = this.TableColumnsList;
                for (int i = 0; i < arrCol.Count; i++)
                {
                    arr.Add(arrCol[i].ToString());
                }
                return arr;
            }
        }

        /// <summary>
        /// List of schemas(of the database)
        /// </summary>
        public ArrayList ArrSchemas
        {
            get { return this._arrSchemas; }
        }

        public AttrPhysical TableAttrPhysical
        {
            get { return this._attrPhysical; }
            // The setter swaps the whole object. The TableType setter and quoteObjectsOnOff then
            // work on the new instance, while the baseline keeps the copy taken at load.
            set { this._attrPhysical = value; }
        }
        public AttrPhysical TableAttrPhysicalOverflow
        {
            get { return this._attrPhysicalOverflow; }
        }

        public AttrIncludeData TableAttrIncludeData
        {
            get { return this._attrIncludeData; }
        }

        /// <summary>
        /// Temporary Physical Attributes That is Used in the Physical Attributes Window. 
        /// If a user chooses the 'OK' button in this window, the pointer of the TableAttrPhysical is changed.
        /// </summary>
        public AttrPhysical TableAttrPhysicalForEdit
        {
            // May be null; quoteObjectsOnOff checks for that before touching its tablespace.
            get { return this._attrPhysicalForEdit; }
            set { this._attrPhysicalForEdit = value; }
        }

        public AttrAdditional TableAttrAdditional
        {
            get { return this._attrAdditional; }
            set { this._attrAdditional = value; }
        }

        public AttrPartition TableAttrPartition
        {
            // Read through the partition parent object, so quoting and create or alter generation
            // all reach the same partition data.
            get { return this._partitionParentAttr.AttrPartition; }            
        }

        public AttrSubpartition TableAttrSubpartition
        {
            get { return this._attrSubpartition; }
        }

        public AttrQueue TableAttrQueue
        {
            get {return this._attrQueue;}
            set {this._attrQueue = value;}
        }

        public AttrExternal TableAttrExternal
        {
            get { return this._attrExternal; }
            set {this._attrExternal = value;}
        }

        public AttrFileDescription AttrFileDescription
        {
            get { return this._attrFileDescription; }
            set { this._attrFileDescription = value; }
        }



        /// <summary>
        /// list of constraints
        /// </summary>
        public ArrayList TableConstraintList
        {
            get { return this._arrConstraints; }
            set { this._arrConstraints = value; }
        }
        /// <summary>
        /// Original(for Alter) Constraint List
        /// </summary>
        public ArrayList TableConstraintListOriginal
        {
            // Reads the second baseline, so it throws when CreateAction is Create and no baseline
            // exists.
            get { return arrConstraintsOrig; }
        }

        /// <summary>
        /// Returns list of available constraints. If any of constraintis is PK, list 
        /// will not contain this type of constraint.
        /// </summary>
        public ArrayList AvailableConstraintsTypes
        {
            get
            {
                // Recomputed on every read from the current constraints, so the list follows
                // additions and removals of primary keys.
                bool hasPK = CheckForPrimaryKey();
                bool containsPK = _arrConstraintsTypes.Contains(_constrTypes[2]);
                if (hasPK == true && containsPK == true)
                {
                    // A table can have only one primary key, so the option disappears once one
                    // exists. With Check, Foreign Key, Primary Key, Unique and a PK present, the
                    // list becomes Check, Foreign Key, Unique.
                    _arrConstraintsTypes.Remove(_constrTypes[2]);
                }
                else if (hasPK == false && containsPK == false)
                {
                    // Put back at index 2, between Foreign Key and Unique. That is its original
                    // slot, because no other entry is ever removed.
                    _arrConstraintsTypes.Insert(2, _constrTypes[2]);
                }
                return this._arrConstraintsTypes;
            }
        }

        /// <summary>
        /// An array of strings which represents 
        /// all types of constraints.
        /// </summary>
        public string[] ConstraintsTypes
        {
            get { return this._constrTypes; }
        }
        public string GetConstraintTypeName(TableEnumConstraintType constrType)
        {
            // Starts at Check, so None and any value not tested below also map to "Check".
            string result = _constrTypes[0];
            if (constrType == TableEnumConstraintType.ForeignKey)
            {
                result = _constrTypes[1];
            }
            else if (constrType == TableEnumConstraintType.PrimaryKey)
            {
                result = _constrTypes[2];
            }
            else if (constrType == TableEnumConstraintType.Unique)
            {
                result = _constrTypes[3];
            }
            return result;
        }

        /// <summary>
        /// If attributes change publish this delegate to notify
        /// </summary>
        public AttributesChangedEventHandler AttributesChangedDelegate
        {
            // The same delegate instance on every read; it is created once in the constructor.
            get { return this._attrChangedDelegate; }
        }

        public CreateColumnsListDelegate CreateNewColumnsListDelegate
        {
            get { return this._attrCreateColumnListDelegate; }
            set { this._attrCreateColumnListDelegate = value; }
        }

        [Browsable(false)]
        public AttrColumn CurColumnAttr
        {
            get { return this._curColumnAttr; }
            set { this._curColumnAttr = value; }
        }

        [Browsable(false)]
        internal bool HasPK
        {
            // Scans the constraint list each time it is read; nothing is cached.
            get { return CheckForPrimaryKey(); }
        }

        [Browsable(false)]
        public AttrConstraint CurConstraintAttr
        {
            get { return this._curConstraintAttr; }
            set { this._curConstraintAttr = value; }
        }

        /// <summary>
        /// For debug purposes
        /// </summary>
        [Browsable(false)]
        public string ToStringStr
        {
            // Debug-only string with no effect on any generated SQL.
            get { return this._toStringStr; }
            set { this._toStringStr = value; }
        }

        private string _toStringStr = "";

        [Browsable(false)]
        public ArrayList TextValuesList
        {
            get { return _textValuesList; }
            set { _textValuesList = value; }
        }

        public ArrayList TableSpaceList
        {
            get 
            {
                // Loaded lazily and at most once. If the query throws, the exception goes to
                // NotificationManager without a user prompt, and the list stays empty with no
                // retry.
                if (_tableSpaceList == null) 
                {
                    _tableSpaceList = new ArrayList();

                    try
                    {
                        // The TABLESPACES path is built under the connection's schema Trl
                        // location, not under the table's own location.
                        TablespacesTrl tst = new TablespacesTrl(ITrl.Connection.SchemaTrl.Location + "/TABLESPACES", ITrl.Connection);
                        if (tst.FastTable != null && tst.FastTable.Rows.Count > 0)
                        {
                            foreach (FastRow dr in tst.FastTable.Rows)
                            {
                                // Only the first column of each row is kept.
                                _tableSpaceList.Add(dr[0]);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        Quest.Toad.Notification.NotificationManager.Exception(this, Ex, false);
                    }
                }
                return this._tableSpaceList; 
            }
        }

        public int ColumnIdCounter
        {
            // Plain storage for callers; none of the generators read it.
            get { return this._columnIDCounter; }
            set { this._columnIDCounter = value; }
        }


        #endregion Fields and properties

        #region Alter functionality
        #region AlterData as properties

        private AttrQueue attrQueueOrig
        {
            // Proxies into the second baseline. Like the other *Orig properties it needs
            // _tableAttrsOriginal2, which exists only when CreateAction is not Create.
            get { return this._tableAttrsOriginal2.TableAttrQueue; }
            set { this._tableAttrsOriginal2.TableAttrQueue = value; }
        }
        private AttrExternal attrExternalOrig
        {
            get { return this._tableAttrsOriginal2.TableAttrExternal; }
            set { this._tableAttrsOriginal2.TableAttrExternal = value; }
        }
        private ArrayList arrConstraintsOrig
        {
            // Reads and writes the baseline's TableConstraintList. Adding to this list fills the
            // baseline's _arrConstraints.
            get { return this._tableAttrsOriginal2.TableConstraintList; }
            set { this._tableAttrsOriginal2.TableConstraintList = value; }
        }
        private string tableCommentOrig
        {
            // The baseline comment that getAlterSQL compares against to decide whether to emit
            // COMMENT ON TABLE.
            get { return this._tableAttrsOriginal2.TableComment; }
            set { this._tableAttrsOriginal2.TableComment = value; }
        }

        #endregion
        #endregion Alter functionality

        #region	Constructors

        /// <summary>
        /// Builds the child attribute objects first. It then loads schemas and, for non-Create
        /// actions, reads the existing table before quoting all names. Subscribers can only attach
        /// after the constructor returns, so TableName changes made here notify nobody.
        /// </summary>
        public TableAttributes(Quest.Toad.Trl.ITrl itrl, EnumActionType createAction)
        {
            // The action and Trl are stored first because the physical attributes and the
            // partition parent created below receive them.
            this._createAction = createAction;
            this._itrl = itrl;
            // Created before any AttrColumn or AttrConstraint so the loading code can pass it to
            // each of them.
            this._attrChangedDelegate = new AttributesChangedEventHandler(this.notifyAboutChanges);

            this._attrPhysical = new AttrPhysical(EnumPhysicalAttributeType.Standard, this._itrl, Quest.Toad.Db.ToadObjectType.ToadTable, createAction);
            this._attrPhysicalOverflow = new AttrPhysical(EnumPhysicalAttributeType.Overflow, this._itrl, Quest.Toad.Db.ToadObjectType.ToadTable, this.CreateAction);

            this._attrAdditional = new AttrAdditional(this);

            this._attrQueue = new AttrQueue(this);
            this._attrExternal = new AttrExternal(this);

            // A mutable copy of the constant type names; AvailableConstraintsTypes edits this
            // copy, never _constrTypes.
            this._arrConstraintsTypes = new ArrayList(_constrTypes);

            _attrFileDescription = new AttrFileDescription(this);

            _attrIncludeData = new AttrIncludeData(this);

            // The callbacks let the partition object read the table name and columns later, after
            // loading and user edits.
            _partitionParentAttr = new AttrPartitionParentObject(createAction, Quest.Toad.Db.ToadObjectType.ToadTable, new GetHostObjectName(GetTableName), new GetHostObjectColumnsCollection(GetTableColumnsCollection), _itrl);
            this._attrSubpartition = new AttrSubpartition();

            // Runs for every action, including the two baselines. It needs the connection's
            // SchemaTrl to be a SchemaListTrl, otherwise the cast below throws.
            ArrSchemas.Clear();
            SchemaListTrl stl = (SchemaListTrl)ITrl.Connection.SchemaTrl;
            foreach (FastRow dr in stl.FastTable.Rows)
            {
                ArrSchemas.Add(SmartQuoteStr(dr[0].ToString()));
            }

            /**************************if it's an 'ALTER' case*************************/
            if (this.CreateAction != EnumActionType.Create)
            {
                // Name comes from the Trl for every non-Create action. CreateLike clears it again
                // at the end of the constructor.
                this.TableName = this.ITrl.Name;
                // Both baselines are built with Create, so their own constructors skip this branch
                // and cannot recurse, though each still reads the schema list.
                this._tableAttrsOriginal = new TableAttributes(this.ITrl, EnumActionType.Create);
                this._tableAttrsOriginal2 = new TableAttributes(this.ITrl, EnumActionType.Create);

                TableTrl tt = null;
                Quest.Toad.Oracle.Trl.Indexes.IndexTrl it = null;
                TrlCollection arrC = null;
                // The Trl may be a table or an index Trl. When neither cast succeeds, arrC stays
                // null and no columns are loaded.
                tt = this.ITrl as TableTrl;
                it = this.ITrl as Quest.Toad.Oracle.Trl.Indexes.IndexTrl;
                if (it != null)
                {
                    arrC = it.GetColumnTrls();
                }
                if (tt != null)
                {
                    arrC = tt.GetColumnTrls();
                }


                // Per-column details are looked up from this one result set by column name with
                // getColumnInfo, not read from each ColumnTrl.
                TableColumnsInfoTrl tciTrl = new TableColumnsInfoTrl(this.ITrl.Location + "/TableColumnsInfoTrl", this.ITrl.Connection);

                object objRes;
                /*************************************Columns**********************************/
                if (this.CreateAction == EnumActionType.Copy || this.CreateAction == EnumActionType.CreateLike)
                {

                    // Only the first column of the first row is used as the table comment.
                    TableCommentTrl tc = new TableCommentTrl(this.ITrl.Location + "/TableCommentTrl", this.ITrl.Connection);
                    if (tc.FastTable != null && tc.FastTable.Rows.Count > 0)
                    {
                        object o = tc.FastTable.Rows[0][0];
                        if (o != null)
                        {
                            this.TableComment = o.ToString();
                        }
                    }
                    // Written into the second baseline so getAlterSQL emits COMMENT ON TABLE only
                    // when the comment is later edited.
                    this.tableCommentOrig = this.TableComment;


                    if (arrC != null)
                    {
                        for (int i = 0; i < arrC.Count; i++)
                        {
                            Quest.Toad.Oracle.Trl.ColumnTrl ct = (Quest.Toad.Oracle.Trl.ColumnTrl)arrC[i];
                            // Each column gets the forwarding delegate, so its later edits raise
                            // this object's AttributesChanged.
                            AttrColumn attrCol = new AttrColumn(this.AttributesChangedDelegate, this);
                            attrCol.ColumnName = ct.Name;
                            if (ct.Comment == null)
                            {
                                attrCol.Comment = string.Empty;
                            }
                            else
                            {
                                attrCol.Comment = ct.Comment;
                            }

                            // DATA_TYPE text may carry precision inside the name. getColumnInfo
                            // returns null when the column is missing from the details result.
                            objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "DATA_TYPE");
                            if (objRes != null)
                            {
                                // Strips digits and parentheses so the type name can be matched.
                                // "TIMESTAMP(6) WITH TIME ZONE" becomes "TIMESTAMP WITH TIME
                                // ZONE", and "INTERVAL DAY(2) TO SECOND(6)" becomes "INTERVAL DAY
                                // TO SECOND".
                                string ss = filterDigitAndParenthesis(objRes.ToString());
                                ColumnDataType cdt = new ColumnDataType(ss.Trim());
                                // For these five types the stripped name becomes DataType and the
                                // precisions are read as separate fields. Every other type keeps
                                // the raw DATA_TYPE text.
                                if (cdt.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP ||
                                    cdt.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__LOCAL__TIME__ZONE ||
                                    cdt.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__TIME__ZONE ||
                                    cdt.DataTypeEnum == EnumBuiltInDatatype.INTERVAL__DAY__TO__SECOND ||
                                    cdt.DataTypeEnum == EnumBuiltInDatatype.INTERVAL__YEAR__TO__MONTH)
                                {
                                    attrCol.DataType = ss.Trim();
                                    if (cdt.WithFsp)
                                    {
                                        // Fractional-second precision is stored in DATA_SCALE,
                                        // while year and day precision come from DATA_PRECISION.
                                        objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "DATA_SCALE");
                                        if (objRes != null)
                                        {
                                            attrCol.Fractional_seconds_precision = objRes.ToString();
                                        }
                                    }

                                    if (cdt.WithYearP)
                                    {
                                        objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "DATA_PRECISION");
                                        if (objRes != null)
                                            attrCol.Year_precision = objRes.ToString();
                                    }
                                    if (cdt.WithDayP)
                                    {
                                        objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "DATA_PRECISION");
                                        if (objRes != null)
                                            attrCol.Day_precision = objRes.ToString();
                                    }
                                }
                                else
                                {
                                    attrCol.DataType = objRes.ToString();
                                }

                            }

                            // Uses SmartDataType derived from the DataType just assigned, so this
                            // must stay after the data type is set.
                            attrCol.Length = this.GetColummLength(tciTrl.FastTable, attrCol.SmartDataType.DataTypeEnum, ct.Name);

                            // A missing precision becomes an empty string rather than null; the
                            // same holds for scale and default below.
                            objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "DATA_PRECISION");
                            if (objRes == null)
                                attrCol.Precision = string.Empty;
                            else
                                attrCol.Precision = objRes.ToString();


                            objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "DATA_SCALE");
                            if (objRes == null)
                                attrCol.Scale = string.Empty;
                            else
                                attrCol.Scale = objRes.ToString();

                            // Trailing newlines are removed from the default text, so "SYSDATE\n"
                            // is stored as "SYSDATE".
                            objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "DATA_DEFAULT");
                            if (objRes == null)
                                attrCol.DefaultValue = string.Empty;
                            else
                                attrCol.DefaultValue = objRes.ToString().TrimEnd('\n');

                            // Only the first letter counts. B means byte semantics, C means char
                            // semantics, and an empty or missing value or any other letter gives
                            // Default.
                            objRes = getColumnInfo(tciTrl.FastTable, ct.Name, "CHAR_USED");
                            if (objRes == null || objRes.ToString().Length < 1)
                                attrCol.ByteOrChar = TableEnumByteOrChar.Default;
                            else
                            {
                                string charUsed = objRes.ToString();
                                if (charUsed.ToUpper()[0] == 'B')
                                {
                                    attrCol.ByteOrChar = TableEnumByteOrChar.Byte;
                                }
                                else if (charUsed.ToUpper()[0] == 'C')
                                {
                                    attrCol.ByteOrChar = TableEnumByteOrChar.Char;
                                }
                                else
                                {
                                    attrCol.ByteOrChar = TableEnumByteOrChar.Default;
                                }
                            }

                            // The ColumnTrl's AllowNulls is inverted into the column's NotNull
                            // flag.
                            attrCol.NotNull = !ct.AllowNulls;
                            // A 1-based database position. The rename detection pairs current and
                            // original columns through it, and columns added later keep 0, which
                            // that detection ignores.
                            attrCol.OriginalColumnIndex = i + 1;
                            attrCol.AllowChangePosition = false;
                            // The live list keeps this object while the baseline gets a Copy, so
                            // editing the column never alters what it is compared with.
                            this.ColumnList.Add(attrCol);
                            this._tableAttrsOriginal.ColumnList.Add(attrCol.Copy());

                        }
                    }
                }

                string clusterName;
                // Detected for every non-Create action, not only Copy and CreateLike.
                this.TableType = GetTableType(ITrl, out clusterName);
                this.TableAttrAdditional.ClusterName = clusterName;
                // Set again because the TableType setter skips the push to physical attributes
                // when the detected type equals the field's current value.
                this.TableAttrPhysical.TableType = this.TableType;
                this.TableAttrPhysicalOverflow.TableType = this.TableType;
                // Physical, constraint and type-specific attributes are read only for Copy and
                // CreateLike.
                if (this.CreateAction == EnumActionType.Copy || this.CreateAction == EnumActionType.CreateLike)
                {
                    TablePhysicalInfoTrl prTrl = null;
                    // One result set used both for the table's own row and for any IOT overflow
                    // segment row.
                    prTrl = new TablePhysicalInfoTrl(this.ITrl.Location + "/TablePhysicalInfoTrl", this.ITrl.Connection);
                    /*********Physical attributes************/
                    if (this.TableType != TableEnumTableType.IndexOrganized)
                    {
                        // The table row is matched by trimmed, upper-cased name, and only the
                        // first match is used.
                        foreach (FastRow dr in prTrl.FastTable.Rows)
                        {
                            if (readField(dr, "TABLE_NAME", "").ToString().Trim().ToUpper() == this.TableName.Trim().ToUpper())
                            {
                                this.readPhysAttr(dr, this.TableAttrPhysical);
                                this.readAddAttr(dr, this.TableAttrAdditional);
                                break;
                            }
                        }
                        // Baseline copies; they are taken again after the IOT branch so both paths
                        // leave a baseline.
                        this._tableAttrsOriginal.TableAttrPhysical = this.TableAttrPhysical.Copy();
                        this._tableAttrsOriginal.TableAttrAdditional = this.TableAttrAdditional.Copy();
                    }
                    else if (this.TableType == TableEnumTableType.IndexOrganized)
                    {
                        // For an index-organized table, the first row whose name begins with
                        // SYS_IOT_OVER is taken as the overflow segment and marks the table as
                        // having overflow.
                        string overFlowName = "";
                        foreach (FastRow dr in prTrl.FastTable.Rows)
                        {
                            if (readField(dr, "TABLE_NAME", "").ToString().Trim().ToUpper().StartsWith("SYS_IOT_OVER"))
                            {
                                overFlowName = readField(dr, "TABLE_NAME", "").ToString().Trim();
                                this.TableAttrAdditional.Overflow = true;
                                break;
                            }
                        }
                        

                        if(!this.TableAttrAdditional.Overflow)
                        {
                            // Without an overflow segment, the table name itself is passed as the
                            // overflow name to the overflow query.
                            overFlowName = this.TableName;
                        }
                        TableOverflowPhysicalInfoTrl overflowTrl = new TableOverflowPhysicalInfoTrl(this.ITrl.Location + "/TableOverflowPhysicalInfoTrl", this.ITrl.Connection, this.TableName, overFlowName);
                        overflowTrl.InvalidateCache();
                        if (this.TableAttrAdditional.Overflow)
                        {
                            // With overflow, the first row of the overflow query supplies the main
                            // segment's physical attributes.
                            foreach (FastRow dr in overflowTrl.FastTable.Rows)
                            {
                                this.readPhysAttr(dr, this.TableAttrPhysical);


                                break;
                            }

                            // The SYS_IOT_OVER row from the physical-info query fills the overflow
                            // physical attributes.
                            foreach (FastRow dr in prTrl.FastTable.Rows)
                            {
                                if (readField(dr, "TABLE_NAME", "").ToString().Trim().ToUpper().StartsWith("SYS_IOT_OVER"))
                                {
                                    this.readPhysAttr(dr, this.TableAttrPhysicalOverflow);

                                    break;
                                }
                            }
                            
                            // No break here, so when several rows match the table name, the last
                            // one's additional attributes win.
                            foreach (FastRow dr in prTrl.FastTable.Rows)
                            {
                                if (readField(dr, "TABLE_NAME", "").ToString().Trim().ToUpper() == this.TableName.Trim().ToUpper())
                                {
                                    this.readAddAttr(dr, this.TableAttrAdditional);
                                  
                                }
                            }
                            // Logging and the IOT-only options come from the overflow query,
                            // overriding the value readAddAttr took from the table row.
                            foreach (FastRow dr in overflowTrl.FastTable.Rows)
                            {
                                this.TableAttrAdditional.Logging = this.parseToBool(readField(dr, "LOGGING", ""));                                
                                this.readAddAttr_IndexOrganized(dr, this.TableAttrAdditional);
                            }
                        }
                        else
                        {
                            // Without overflow, the first overflow-query row supplies physical and
                            // IOT options. The table row then adds the general options, which do
                            // not touch threshold, include column or key compression.
                            foreach (FastRow drr in overflowTrl.FastTable.Rows)
                            {
                                this.readPhysAttr(drr, this.TableAttrPhysical);
                                this.readAddAttr_IndexOrganized(drr, this.TableAttrAdditional);
                                
                                break;
                            }
                            
                            foreach (FastRow dr in prTrl.FastTable.Rows)
                            {
                                if (readField(dr, "TABLE_NAME", "").ToString().Trim().ToUpper() == this.TableName.Trim().ToUpper())
                                {
                                    this.readAddAttr(dr, this.TableAttrAdditional);
                                    break;
                                }
                            }
                        }
                    }
                    // Taken after whichever branch ran, so the baseline reflects the final loaded
                    // physical and additional attributes.
                    this._tableAttrsOriginal.TableAttrPhysical = this.TableAttrPhysical.Copy();
                    this._tableAttrsOriginal.TableAttrAdditional = this.TableAttrAdditional.Copy();

                    ShowTrl strl = null;
                    // arrC is reused to hold the Trl's child Trls, in which the constraints
                    // listing is looked for.
                    arrC = null;
                    if (it != null)
                    {
                        arrC = it.GetTrls();
                    }
                    if (tt != null)
                    {
                        arrC = tt.GetTrls();
                    }
                    if (arrC != null)
                    {
                        foreach (object o in arrC)
                        {
                            // strl is reset to null after each non-match, so it is null after the
                            // loop unless a child whose text ends in CONSTRAINTS was found.
                            strl = o as ShowTrl;
                            if (strl != null && strl.ToString().EndsWith("CONSTRAINTS"))
                            { break; }
                            strl = null;
                        }
                    }
                    if (strl != null && strl.FastTable != null && strl.FastTable.Rows != null && strl.FastTable.Rows.Count > 0)
                    {
                        foreach (FastRow dr in strl.FastTable.Rows)
                        {
                            // The constraint list Trl's schema is needed both to filter rows and
                            // to build each constraint's own Trl path.
                            Quest.Toad.Trl.TrlParser tp = new Quest.Toad.Trl.TrlParser(strl);
                            string objName = "";
                            objName = readField(dr, "CONSTRAINT_NAME", "").ToString();

                            // Rows without a schema or a constraint name are skipped.
                            if (tp.Schema != null && tp.Schema.Length > 0 && objName != null && objName.Length > 0)
                            {

                                TableEnumConstraintType constraintType = TableEnumConstraintType.None;
                                string trlConstraintType = readField(dr, "TYPE", "").ToString();
                                // TYPE letters map as follows: C to Check, U to Unique, R to
                                // ForeignKey. P is refined below. Any other letter leaves None,
                                // and the row is skipped.
                                if (trlConstraintType == "C")
                                {
                                    constraintType = TableEnumConstraintType.Check;
                                }
                                else if (trlConstraintType == "U")
                                {
                                    constraintType = TableEnumConstraintType.Unique;
                                }
                                else if (trlConstraintType == "P")
                                {
                                    // For a P row, CONSTRAINT_TYPE decides. If its first letter is
                                    // U the constraint is Unique, otherwise PrimaryKey. A missing
                                    // field defaults to "P".
                                    string ss = readField(dr, "CONSTRAINT_TYPE", "P").ToString();
                                    if (ss.Trim().ToUpper()[0] == 'U')
                                    {
                                        constraintType = TableEnumConstraintType.Unique;
                                    }
                                    else
                                    {
                                        constraintType = TableEnumConstraintType.PrimaryKey;
                                    }
                                }
                                else if (trlConstraintType == "R")
                                {
                                    constraintType = TableEnumConstraintType.ForeignKey;
                                }

                                if(constraintType != TableEnumConstraintType.None)
                                {

                                    // Ids run 1, 2, 3 in load order, and each id is shared with
                                    // the baseline copy added below.
                                    this.MaxConstraintID = this._maxConstraintID + 1;
                                    AttrConstraint attr = new AttrConstraint(
                                        constraintType, this.AttributesChangedDelegate, this, this.MaxConstraintID);

                                    attr.ConstraintName = readField(dr, "CONSTRAINT_NAME", "").ToString();
                                    attr.CheckConstraintText = readField(dr, "TEXT", "").ToString();
                                    // "NOT DEFERRABLE" gives false, "DEFERRABLE" gives true, and
                                    // an empty field gives false.
                                    attr.Deferrable = this.parseToBoolByNot(readField(dr, "DEFERRABLE", ""));
                                    // Only a DEFERRED value beginning with IMMEDIATE gives
                                    // InitiallyImmediate. Anything else, including empty, gives
                                    // InitiallyDeferred.
                                    if (readField(dr, "DEFERRED", "").ToString().Trim().ToUpper().StartsWith("IMMEDIATE"))
                                    {
                                        attr.DeferrableInitially = TableEnumDeferrableInitially.InitiallyImmediate;
                                    }
                                    else
                                    {
                                        attr.DeferrableInitially = TableEnumDeferrableInitially.InitiallyDeferred;
                                    }
                                    // STATUS beginning with E, as in ENABLED, means enabled;
                                    // anything else means disabled.
                                    attr.EnabledConstraint = this.parseEnableDisable(readField(dr, "STATUS", ""));
                                    if (readField(dr, "RELY", "").ToString().Trim().ToUpper().StartsWith("RELY"))
                                    {
                                        attr.Rely = true;
                                    }
                                    else
                                    {
                                        attr.Rely = false;
                                    }
                                    // "NOT VALIDATED" gives false, "VALIDATED" gives true, and
                                    // empty gives false.
                                    attr.Validate = this.parseToBoolByNot(readField(dr, "VALIDATED", ""));

                                    // Builds a Trl path of type CONSTRAINT for this schema and
                                    // constraint name. The columns and foreign-key queries below
                                    // hang off that path.
                                    Quest.Toad.Trl.TrlParser titp = new Quest.Toad.Trl.TrlParser(this._itrl);
                                    titp.Type = "CONSTRAINT";
                                    titp.Schema = tp.Schema;
                                    titp.DatabaseObject = objName;
                                    TableConstraintColumnsTrl tccTrl = new TableConstraintColumnsTrl(titp.ToString() + "/CONSTRAINTCOLUMNS", this._itrl.Connection);
                                    if (tccTrl.FastTable != null && tccTrl.FastTable.Rows != null && tccTrl.FastTable.Rows.Count > 0)
                                    {
                                        foreach (FastRow columnRow in tccTrl.FastTable.Rows)
                                        {
                                            string columnName = readField(columnRow, "COLUMN_NAME", "").ToString();
                                            // Each column is prefixed with ", ", so two columns
                                            // build ", ID, CODE". The next line then removes the
                                            // leading separator to give "ID, CODE".
                                            attr.DestinationColumnsList = attr.DestinationColumnsList + ", " + columnName;
                                        }
                                        attr.DestinationColumnsList = this.CutHeadIfEqual(attr.DestinationColumnsList, ", ");
                                    }

                                    if (constraintType == TableEnumConstraintType.ForeignKey)
                                    {
                                        TableForeignConstraintTrl tfcTrl = new TableForeignConstraintTrl(titp.ToString() + "/TableForeignConstraintTrl", this._itrl.Connection);
                                        if (tfcTrl.FastTable != null && tfcTrl.FastTable.Rows.Count > 0)
                                        {
                                            string columns = "";
                                            string schemaName = "";
                                            string tableName = "";
                                            int count = 0;
                                            // Referenced columns are joined in row order. Schema
                                            // and table are overwritten on each row, so the last
                                            // row's values are kept.
                                            foreach (FastRow referenceRow in tfcTrl.FastTable.Rows)
                                            {
                                                if (count == 0)
                                                {
                                                    columns = referenceRow["R_COLUMN_NAME"].ToString();
                                                }
                                                else
                                                {
                                                    columns = columns + ", " + referenceRow["R_COLUMN_NAME"].ToString();
                                                }
                                                schemaName = referenceRow["R_OWNER"].ToString();
                                                tableName = referenceRow["R_TABLE_NAME"].ToString();
                                                count++;
                                            }
                                            attr.ForeignReferencedSchemaName = schemaName;
                                            attr.ForeignReferencedTableName = tableName;
                                            attr.DestinationForeignColumnsList = columns;
                                        }
                                    }

                                    if (this.CreateAction == EnumActionType.CreateLike)
                                    {
                                        // CreateLike blanks the name so ToNameConstraints suggests
                                        // a fresh one when SQL is generated.
                                        attr.ConstraintName = "";
                                    }
                                    if (this.CreateAction == EnumActionType.Copy)
                                    {
                                        attr.NewAdded = false;
                                    }
                                    // The live list and the baseline get separate objects with the
                                    // same id, which is how alterConstraints pairs them.
                                    this.TableConstraintList.Add(attr);
                                    this.arrConstraintsOrig.Add(attr.Copy());
                                }
                            }
                        }
                    }
                    // After loading, the count equals the last id handed out, since ids ran from 1
                    // upward with one per added constraint. New constraints therefore continue the
                    // sequence.
                    this.MaxConstraintID = this.TableConstraintList.Count;


                    /******external organization attributes********/
                    if (this.TableType == TableEnumTableType.External)
                    {
                        // Both external queries are built before checking for rows; the locations
                        // result is stored as is.
                        TableExternalAttrTrl etTrl = new TableExternalAttrTrl(this.ITrl.Location + "/TableExternalAttrTrl", this.ITrl.Connection);
                        TableExternalLocationsTrl elTrl = new TableExternalLocationsTrl(this.ITrl.Location + "/TableExternalLocationsTrl", this.ITrl.Connection);
                        if (etTrl.FastTable != null && etTrl.FastTable.Rows != null && etTrl.FastTable.Rows.Count > 0)
                        {
                            FastRow dr = etTrl.FastTable.Rows[0];
                            // A missing TYPE_NAME counts as ORACLE_LOADER, and any other driver
                            // name maps to ORACLE_DATAPUMP.
                            if (readField(dr, "TYPE_NAME", "ORACLE_LOADER").ToString().ToUpper().Trim() ==
                                "ORACLE_LOADER")
                            {
                                this.TableAttrExternal.AccessDriverType = TableEnumAccessDriverType.ORACLE_LOADER;
                            }
                            else
                            {
                                this.TableAttrExternal.AccessDriverType = TableEnumAccessDriverType.ORACLE_DATAPUMP;
                            }
                            this.TableAttrExternal.DefaultDirectoryOwner = readField(dr, "DEFAULT_DIRECTORY_OWNER", "").ToString();
                            this.TableAttrExternal.DefaultDirectory = readField(dr, "DEFAULT_DIRECTORY_NAME", "").ToString();

                            // Starts as Unlimited and switches to Specified only when the text
                            // parses as an int. "UNLIMITED" stays Unlimited, while "50" becomes
                            // Specified with value 50.
                            string rejectLimit = readField(dr, "REJECT_LIMIT", "UNLIMITED").ToString().Trim().ToUpper();
                            this.TableAttrExternal.RejectLimit = TableEnumExternalRejectLimit.Unlimited;
                            int iOut = int.MinValue;
                            if (int.TryParse(rejectLimit, out iOut))
                            {
                                this.TableAttrExternal.RejectLimit = TableEnumExternalRejectLimit.Specified;
                                this.TableAttrExternal.RejectLimitValue = iOut;
                            }
                            this.TableAttrExternal.OpaqueFormatSpec = readField(dr, "ACCESS_PARAMETERS", "").ToString();
                            // The location rows are kept as a table, and externalLocationsDiffer
                            // later compares them row by row.
                            this.TableAttrExternal.DtLocations = elTrl.FastTable;
                        }
                        // Copied even when no external row was found, so the baseline then holds
                        // the default external settings.
                        this.attrExternalOrig = this.TableAttrExternal.Copy();
                    }
                    /******Clustered table attributes********/
                    if (this.TableType == TableEnumTableType.Clustered)
                    {
                        TableClusterColumnsTrl clTrl = new TableClusterColumnsTrl(this.ITrl.Location + "/ClusterColumnsTrl", this.ITrl.Connection);
                        // Cluster columns are built as ", A, B". Substring(2) removes the leading
                        // separator, and the length check leaves an empty string untouched.
                        this.TableAttrAdditional.ClusterColumnsList = "";
                        foreach (FastRow dr in clTrl.FastTable.Rows)
                        {
                            this.TableAttrAdditional.ClusterColumnsList = this.TableAttrAdditional.ClusterColumnsList + ", " + dr["COLUMN_NAME"].ToString();
                        }
                        if (this.TableAttrAdditional.ClusterColumnsList.Length > 1)
                        {
                            this.TableAttrAdditional.ClusterColumnsList = this.TableAttrAdditional.ClusterColumnsList.Substring(2);
                        }

                    }
                    /******Queue attributes********/
                    if (this.TableType == TableEnumTableType.AdvancedQueuing)
                    {
                        TableQueueAttrTrl qTrl = new TableQueueAttrTrl(this.ITrl.Location + "/TableQueueAttrTrl", this.ITrl.Connection);
                        if (qTrl.FastTable != null && qTrl.FastTable.Rows != null && qTrl.FastTable.Rows.Count > 0)
                        {
                            FastRow dr = qTrl.FastTable.Rows[0];
                            // Payload type is Raw only for TYPE "RAW"; every other value means an
                            // object payload.
                            if (readField(dr, "TYPE", "").ToString().Trim().ToUpper() == "RAW")
                                this.TableAttrQueue.Payloadtype = TableEnumPayloadtype.Raw;
                            else
                                this.TableAttrQueue.Payloadtype = TableEnumPayloadtype.Object;

                            // OBJECT_TYPE "SCOTT.MSG_T" gives schema SCOTT and type MSG_T. The
                            // default "." splits into two empty strings, so both stay empty.
                            string objectType = readField(dr, "OBJECT_TYPE", ".").ToString().Trim();
                            string[] objectArray = objectType.Split('.');
                            if (objectArray.Length == 0)
                            {
                                this.TableAttrQueue.PayloadtypeSchema = "";
                                this.TableAttrQueue.PayloadtypeType = "";
                            }
                            else if (objectArray.Length == 1)
                            {
                                this.TableAttrQueue.PayloadtypeSchema = objectArray[0];
                                this.TableAttrQueue.PayloadtypeType = "";
                            }
                            else
                            {
                                this.TableAttrQueue.PayloadtypeSchema = objectArray[0];
                                this.TableAttrQueue.PayloadtypeType = objectArray[1];
                            }


                            // Text starting with "10" maps to Oracle10 and "8.0" to Oracle8_0.
                            // Anything else maps to Oracle8_1.
                            string strCompatibility = readField(dr, "COMPATIBLE", "10.g").ToString().Trim();
                            if (strCompatibility.StartsWith("10"))
                            {
                                this.TableAttrQueue.Compatibility = TableEnumOracleCompatibilityVersion.Oracle10;
                            }
                            else if (strCompatibility.StartsWith("8.0"))
                            {
                                this.TableAttrQueue.Compatibility = TableEnumOracleCompatibilityVersion.Oracle8_0;
                            }
                            else
                            {
                                this.TableAttrQueue.Compatibility = TableEnumOracleCompatibilityVersion.Oracle8_1;
                            }

                            // "ENQUEUE_TIME" maps to ENQ_TIME, and longer text starting with it
                            // maps to "ENQ_TIME, PRIORITY". Any other non-empty value maps to
                            // PRIORITY, and empty maps to an empty sort list.
                            string strOrder = readField(dr, "SORT_ORDER", "ENQUEUE_TIME").ToString().Trim().ToUpper();
                            if (strOrder == "ENQUEUE_TIME")
                            {
                                this.TableAttrQueue.SortList = "ENQ_TIME";
                            }
                            else if (strOrder.StartsWith("ENQUEUE_TIME"))
                            {
                                this.TableAttrQueue.SortList = "ENQ_TIME, PRIORITY";
                            }
                            else if (strOrder.Length > 0)
                            {
                                this.TableAttrQueue.SortList = "PRIORITY";
                            }
                            else
                            {
                                this.TableAttrQueue.SortList = "";
                            }

                            // Only SINGLE means a single consumer; any other recipients value
                            // allows multiple consumers.
                            if (readField(dr, "RECIPIENTS", "SINGLE").ToString().Trim().ToUpper() == "SINGLE")
                            {
                                this.TableAttrQueue.AllowConsumers = false;
                            }
                            else
                            {
                                this.TableAttrQueue.AllowConsumers = true;
                            }
                            if (readField(dr, "MESSAGE_GROUPING", "NONE").ToString().Trim().ToUpper() == "NONE")
                            {
                                this.TableAttrQueue.AllowMessageGrouping = false;
                            }
                            else
                            {
                                this.TableAttrQueue.AllowMessageGrouping = true;
                            }

                            // Instances default to 0, and getCreateSQL writes the instance
                            // parameters only when either is positive.
                            this.TableAttrQueue.Secure = this.parseToBool(readField(dr, "SECURE", "NO"));
                            this.TableAttrQueue.PrimaryInstance = this.parseToInt(readField(dr, "PRIMARY_INSTANCE", "0"));
                            this.TableAttrQueue.SecondaryInstance = this.parseToInt(readField(dr, "SECONDARY_INSTANCE", "0"));

                            this.TableAttrQueue.TableComment = readField(dr, "USER_COMMENT", "").ToString().Trim();

                            // Always false after loading, so the create block writes AUTO_COMMIT
                            // FALSE unless the caller changes it.
                            this.TableAttrQueue.AutoCommit = false;
                        }
                        // Baseline for alterQueue, taken after all queue fields are filled.
                        this.attrQueueOrig = this._attrQueue.Copy();
                    }
                }
            }

            if (this.CreateAction == EnumActionType.CreateLike)
            {
                // Cleared only after loading, because loading matched rows by the original name.
                this.TableName = "";
            }

            if (this._tableAttrsOriginal != null)
            {
                // Baselines and the live object are quoted the same way, so the name comparisons
                // in the alter methods compare like with like.
                this._tableAttrsOriginal.QuoteObjects();
            }
            if (this._tableAttrsOriginal2 != null)
            {
                this._tableAttrsOriginal2.QuoteObjects();
            }
            this.QuoteObjects();
        }

        /// <summary>
        /// Try to determine the table type based on TRL
        /// </summary>
        /// <param name="trl">table</param>
        /// <returns>type of table</returns>
        internal static TableEnumTableType GetTableType(Quest.Toad.Trl.ITrl trl, out string clusterName)
        {
            // Precedence is External, then AdvancedQueuing, then the table row's flags: TEMPORARY
            // Y, then IOT or IOT_OVERFLOW, then a cluster name. No matching row leaves Standard.
            TableEnumTableType type = TableEnumTableType.Standard;
            clusterName = string.Empty;

            if (new TableIsExternalTrl(trl.Location + "/TableIsExternalTrl", trl.Connection).IsExternal)
            {
                type = TableEnumTableType.External;
            }
            else if (new TableIsQueueTrl(trl.Location + "/TableIsQueueTrl", trl.Connection).IsQueue)
            {
                type = TableEnumTableType.AdvancedQueuing;
            }
            else
            {
                TablePhysicalInfoTrl prTrl = null;
                prTrl = new TablePhysicalInfoTrl(trl.Location + "/TablePhysicalInfoTrl", trl.Connection);
                foreach (FastRow dr in prTrl.FastTable.Rows)
                {
                    // Name match is trimmed and case-insensitive. Every branch breaks, so only the
                    // first matching row is examined.
                    if (string.Compare(readField(dr, "TABLE_NAME", "").ToString().Trim(), trl.Name.Trim(), true) == 0)
                    {
                        string temporary = "";
                        string strClusterName = "";
                        string iotType = "";
                        temporary = DataRowFieldToString(dr, "TEMPORARY");
                        strClusterName = DataRowFieldToString(dr, "CLUSTER_NAME");
                        iotType = DataRowFieldToString(dr, "IOT_TYPE");
                        if (String.Compare(temporary, "Y", true) == 0)
                        {
                            type = TableEnumTableType.GlobalTemporary;
                            break;
                        }
                        else if (String.Compare(iotType, "IOT_OVERFLOW", true) == 0 || String.Compare(iotType, "IOT", true) == 0)
                        {
                            type = TableEnumTableType.IndexOrganized;
                            break;
                        }
                        else if (!string.IsNullOrEmpty(strClusterName))
                        {
                            type = TableEnumTableType.Clustered;
                            // Only a clustered result sets the out name; every other result
                            // returns an empty cluster name.
                            clusterName = strClusterName;
                            break;
                        }
                        else
                        {
                            break;
                        }

                    }
                }


            }
            return type;
        }
        #endregion
        #region Methods
        #region Retrieving attributes for Alter

        //just return get value of filed same name in datatable DT in index row, or null
        //in case value is ""(null) return ""(null)
        private static object getColumnInfo(FastTable DT, string columnName, string fieldName)
        {
            // Linear scan for the row whose trimmed COLUMN_NAME equals the given name, ignoring
            // case. Returns that row's field, or null when no row matches or the table is
            // unusable. A row whose lookup throws is skipped.
            object result = null;
            try
            {
                foreach (FastRow dr in DT.Rows)
                {
                    try
                    {
                        string rowColumnName = dr["COLUMN_NAME"].ToString();
                        if (String.Compare(rowColumnName.Trim(), columnName.Trim(), true) == 0)
                        {
                            result = (dr[fieldName]);
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        //return Length
        private string GetColummLength(FastTable DT, EnumBuiltInDatatype dataType, string columnName)
        {
            // Character types read NCHAR_LENGTH and all others read LENGTH. If getColumnInfo
            // returns null because the column is not found, the ToString call throws.
            string fieldName = "LENGTH";
            if (dataType == EnumBuiltInDatatype.NCHAR ||
                dataType == EnumBuiltInDatatype.NVARCHAR2 ||
                dataType == EnumBuiltInDatatype.NATIONAL__CHAR ||
                dataType == EnumBuiltInDatatype.NATIONAL__CHAR__VARYING ||
                dataType == EnumBuiltInDatatype.NATIONAL__CHARACTER ||
                dataType == EnumBuiltInDatatype.NATIONAL__CHARACTER__VARYING ||
                dataType == EnumBuiltInDatatype.NCHAR__VARYING ||
                dataType == EnumBuiltInDatatype.CHAR ||
                dataType == EnumBuiltInDatatype.VARCHAR2)
            {
                fieldName = "NCHAR_LENGTH";
            }
            return getColumnInfo(DT, columnName, fieldName).ToString();
        }

        private void readPhysAttr(FastRow DR, AttrPhysical attrPhysical)
        {
            // Numeric fields go through grepStringDefault, so a blank or non-numeric value becomes
            // the localized Default text instead of a number.
            attrPhysical.PctFree = this.grepStringDefault(readField(DR, "PCT_FREE", "").ToString());
            attrPhysical.PercentUsed = this.grepStringDefault(readField(DR, "PCT_USED", "").ToString());
            attrPhysical.InitialTrans = this.grepStringDefault(readField(DR, "INI_TRANS", "").ToString());
            attrPhysical.MaxTrans = this.grepStringDefault(readField(DR, "MAX_TRANS", "").ToString());
            // The tablespace name is copied raw and quoted later by QuoteObjects.
            attrPhysical.Tablespace = readField(DR, "TABLESPACE_NAME", "").ToString();
            attrPhysical.Logging = this.parseToBool(readField(DR, "LOGGING", ""));
            attrPhysical.Compress = this.parseEnableDisable(readField(DR, "COMPRESSION", ""));
            attrPhysical.StorageInitialExtent = this.grepStringDefault(readField(DR, "INITIAL_EXTENT", "").ToString());
            attrPhysical.StorageNextExtent = this.grepStringDefault(readField(DR, "NEXT_EXTENT", "").ToString());
            attrPhysical.StoragePctIncrease = this.grepStringDefault(readField(DR, "PCT_INCREASE", "").ToString());
            attrPhysical.StorageFreeLists = this.grepStringDefault(readField(DR, "FREELISTS", "").ToString());
            attrPhysical.StorageFreeGroups = this.grepStringDefault(readField(DR, "FREELIST_GROUPS", "").ToString());
            attrPhysical.StorageMinExtents = this.grepStringDefault(readField(DR, "MIN_EXTENTS", "").ToString());
            attrPhysical.StorageMaxExtents = this.grepStringDefault(readField(DR, "MAX_EXTENTS", "").ToString());

            // Only the first letter counts. K gives KEEP, R gives RECYCLE, and anything else,
            // including empty, gives DEFAULT.
            string strBufferPoll = readField(DR, "BUFFER_POOL", "").ToString();
            if (strBufferPoll.Trim().ToUpper().StartsWith("K"))
            {
                attrPhysical.StorageBufferPool = EnumStorageBufferPool.KEEP;
            }
            else if (strBufferPoll.Trim().ToUpper().StartsWith("R"))
            {
                attrPhysical.StorageBufferPool = EnumStorageBufferPool.RECYCLE;
            }
            else
            {
                attrPhysical.StorageBufferPool = EnumStorageBufferPool.DEFAULT;
            }

            //extents
            string valueResult;
            EnumStorageUnit unitEnum;
            // Extent sizes read as byte counts are rescaled. For example 65536 becomes 64
            // Kilobyte, while a Default text is kept unchanged with Kilobyte as unit.
            this.unitParse(out valueResult, out unitEnum, attrPhysical.StorageInitialExtent);
            attrPhysical.StorageInitialExtent = valueResult;
            attrPhysical.InitialExtentUnit = unitEnum;
            //next
            this.unitParse(out valueResult, out unitEnum, attrPhysical.StorageNextExtent);
            attrPhysical.StorageNextExtent = valueResult;
            attrPhysical.NextExtentUnit = unitEnum;
        }

        /// <summary>
        /// return value of field in specified data row
        /// in case value is ""(null) return ""(null)
        /// </summary>
        /// <param name="DR"></param>
        /// <param name="fieldName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private static object readField(FastRow DR, string fieldName, object defaultValue)
        {
            // A missing column makes the indexer throw, which leaves the default. A null value
            // also falls back to the default, so callers can call ToString safely.
            object result = defaultValue;
            try
            {
                result = DR[fieldName];
            }
            catch
            {
            }
            if (result == null)
                return defaultValue;
            else
                return result;

        }

        /// <summary>
        /// additional attributes
        /// </summary>
        /// <param name="DR"></param>
        /// <param name="attrAdd"></param>
        private void readAddAttr(FastRow DR, AttrAdditional attrAdd)
        {
            //cache
            attrAdd.Cache = this.parseToBool(readField(DR, "CACHE", ""));
            //cluster
            attrAdd.ClusterName = readField(DR, "CLUSTER_NAME", "").ToString();
            //compress
            string compression = readField(DR, "COMPRESSION", "").ToString().Trim();
            // Exact, case-sensitive match on ENABLED or DISABLED; any other text gives Default.
            if (compression.Equals("ENABLED"))
            {
                attrAdd.Compress = EnumCompression.Compress;
            }
            else if (compression.Equals("DISABLED"))
            {
                attrAdd.Compress = EnumCompression.NoCompress;
            }
            else
            {
                attrAdd.Compress = EnumCompression.Default;
            }

            // DEFAULT, in any case, means parallel with the "Default" degree. Otherwise the degree
            // is parsed: "4" gives Degree "4" and Parallel true, while "1" or unparsable text
            // gives Parallel false.
            string sDegree = this.parseToString(readField(DR, "DEGREE", "Default"));
            if (string.Compare(sDegree.Trim(), "DEFAULT", true) == 0)
            {
                attrAdd.Parallel = true;
                attrAdd.Degree = "Default";
            }
            else
            {
                attrAdd.Degree = this.parseToInt(sDegree).ToString();
                if (this.parseToInt(sDegree) < 2)
                {
                    attrAdd.Parallel = false;
                }
                else
                {
                    attrAdd.Parallel = true;
                }
            }
            //enable row movement
            attrAdd.EnableRowMovement = this.parseEnableDisable(readField(DR, "ROW_MOVEMENT", ""));
            //logging
            attrAdd.Logging = this.parseToBool(readField(DR, "LOGGING", ""));
            //monitoring
            if (this.parseToBool(readField(DR, "MONITORING", string.Empty)))
            {
                // MONITORING starting with Y or T gives Monitoring; anything else gives
                // NoMonitoring, never a default value.
                attrAdd.Monitoring = TableEnumMonitoring.Monitoring;
            }
            else
            {
                attrAdd.Monitoring = TableEnumMonitoring.NoMonitoring;
            }
            //RowDependencies
            attrAdd.RowDependencies = this.parseEnableDisableTriplicate(readField(DR, "DEPENDENCIES", ""));
        }

        private void readAddAttr_IndexOrganized(FastRow DR, AttrAdditional attrAdd)
        {
            //PCTTHRESHOLD
            attrAdd.ThresholdPct = this.parseToString(readField(DR, "PCT_THRESHOLD", ""));
            //INCLUDING               
            attrAdd.IncludeColumn = this.parseToString(readField(DR, "INCLUDE_COLUMN", ""));
            // INCLUDE_COLUMN holds a 1-based position. "3" selects the third column's name, while
            // empty or unparsable text becomes -1 - 1 = -2 and gives an empty name. Columns must
            // already be loaded.
            int n = this.parseToInt(attrAdd.IncludeColumn, -1) - 1;
            if (n >= 0 && n < this.TableColumnsList.Count)
            {
                AttrColumn ac = (AttrColumn)this.TableColumnsList[n];
                attrAdd.IncludeColumn = ac.ColumnName;
            }
            else
            {
                attrAdd.IncludeColumn = "";
            }
            //Key compression
            string ss = readField(DR, "COMPRESSION", "").ToString().Trim();
            // Case-insensitive ENABLED turns key compression on. PREFIX_LENGTH is kept as text for
            // the COMPRESS clause.
            attrAdd.KeyCompression = String.Compare(ss, "ENABLED", true) == 0;
            attrAdd.ColumnsForKeyCompression = this.parseToString(readField(DR, "PREFIX_LENGTH", ""));
        }


        #endregion Retrieving attributes for Alter		

        /// <summary>
        /// converting filed value to boolean
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private bool parseToBool(object o)
        {
            // True when the trimmed text starts with Y or T, so "YES", "Y" and "TRUE" count. "N",
            // empty and null give false.
            bool res = false;
            string fieldText = "";
            if (o != null)
                fieldText = o.ToString();
            if (fieldText != null && fieldText.Length > 0)
            {
                if (fieldText.Trim().ToUpper()[0] == 'Y' || fieldText.Trim().ToUpper()[0] == 'T')
                {
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// converting filed value to boolean by value == NOT
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private bool parseToBoolByNot(object o)
        {
            // Non-empty text not starting with NOT is true. Text starting with NOT is false, and
            // empty or null is false as well.
            bool res = false;
            string fieldText = "";
            if (o != null)
                fieldText = o.ToString();
            if (fieldText != null && fieldText.Trim().ToUpper().StartsWith("NOT"))
            {
                res = false;
            }
            else
            {
                res = true;
            }
            if (fieldText == null || fieldText.Length < 1)
            {
                res = false;
            }
            return res;
        }
        /// <summary>
        /// converting filed value to boolean
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private bool parseEnableDisable(object o)
        {
            // True only when the trimmed text starts with E, as in ENABLED; DISABLED, empty and
            // null give false.
            bool res = false;
            string fieldText = "";
            if (o != null)
                fieldText = o.ToString();
            if (fieldText != null && fieldText.Length > 0)
            {
                if (fieldText.Trim().ToUpper()[0] == 'E')
                {
                    res = true;
                }
            }
            return res;
        }
        private EnumBoolTriplicate parseEnableDisableTriplicate(object o)
        {
            // Only True or False ever come back; the third value of the enum is never produced
            // here.
            if (parseEnableDisable(o))
            {
                return EnumBoolTriplicate.True;
            }
            else
            {
                return EnumBoolTriplicate.False;
            }
        }

        private string parseToString(object o)
        {
            // Null becomes an empty string; everything else uses ToString.
            string res = "";
            if (o != null)
                res = o.ToString();
            return res;
        }



        /// <summary>
        /// Convert the given object to an Integer.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private int parseToInt(object o)
        {
            // Unparsable input gives 0.
            return parseToInt(o, 0);
        }

        /// <summary>
        /// Convert the given object to an Integer.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="defaultValue">The default value to use if the object cannot be converted</param>
        /// <returns></returns>
        private int parseToInt(object o, int defaultValue)
        {
            // Conversion and fallback are left entirely to DoeUtils.ConvertToInt.
            return DoeUtils.ConvertToInt(o, defaultValue);
        }

        /// <summary>
        /// return filtered data type
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string filterDigitAndParenthesis(string str)
        {
            // Removes every digit and both parentheses, keeping spaces. "NUMBER(10)" becomes
            // "NUMBER", and "TIMESTAMP(6)" becomes "TIMESTAMP".
            string s = str;
            s = s.Replace("0", "");
            s = s.Replace("1", "");
            s = s.Replace("2", "");
            s = s.Replace("3", "");
            s = s.Replace("4", "");
            s = s.Replace("5", "");
            s = s.Replace("6", "");
            s = s.Replace("7", "");
            s = s.Replace("8", "");
            s = s.Replace("9", "");
            s = s.Replace("(", "");
            s = s.Replace(")", "");

            return s;
        }

        /// <summary>
        /// notify subscribed modules about changes
        /// </summary>
        private void notifyAboutChanges()
        {
            if (this.AttributesChanged != null)
            {
                // The sender is always this object.
                this.AttributesChanged.Invoke(this, new EventArgs()); //Event call'.
            }
        }

        /// <summary>
        /// notify subscribed modules about changes
        /// </summary>
        private void notifyAboutChanges(object source, EventArgs arg)
        {
            if (this.AttributesChanged != null)
            {
                // Keeps the original sender and arguments, so subscribers can tell which column or
                // constraint changed.
                this.AttributesChanged.Invoke(source, arg); //Event call'.
            }
        }

        /// <summary>
        /// get the Great-Great...(get string without the length)
        /// </summary>
        /// <param name="DataTypeWithLength"></param>
        /// <returns></returns>
        private string getPureDataType(string DataTypeWithLength)
        {
            // Drops a trailing ")" and everything from the first "(". "VARCHAR2(30)" becomes
            // "VARCHAR2", and text without parentheses is only trimmed.
            string dataType = TableAttributes.CutTailIfEqual(DataTypeWithLength.Trim(), ")");
            if (dataType.Contains("("))
            {
                string[] strs = dataType.Split('(');
                dataType = strs[0];
            }
            return dataType;
        }
        /// <summary>
        /// get length of data type
        /// </summary>
        /// <param name="DataTypeWithLength"></param>
        /// <returns></returns>
        private string getLengthDataType(string DataTypeWithLength)
        {
            // Returns the text between the first "(" and the next ")". "NUMBER(10,2)" gives
            // "10,2". Text without "(" or with no closing ")" gives an empty string, since the
            // exception is swallowed.
            string res = "";
            try
            {
                if (DataTypeWithLength.Contains("("))
                {
                    string[] strs = DataTypeWithLength.Split('(');
                    string lengthPart = strs[1];
                    int index = lengthPart.IndexOf(")");
                    res = lengthPart.Substring(0, index);
                }
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// cut a tail (Tail) from string (Str) if it exist
        /// </summary>
        /// <param name="Str"></param>
        /// <param name="Tail"></param>
        /// <returns></returns>
        private static string CutTailIfEqual(string Str, string Tail)
        {
            string result = "";
            // The ending is matched case-insensitively and removed once.
            if (Str.ToUpper().EndsWith(Tail.ToUpper()))
            {
                result = Str.Substring(0, Str.Length - Tail.Length);
            }
            else
            {
                result = Str;
            }
            return result;
        }

        /// <summary>
        /// cut a head (Head) from string (Str) if it exist
        /// </summary>
        /// <param name="Str"></param>
        /// <param name="Head"></param>
        /// <returns></returns>
        private string CutHeadIfEqual(string Str, string Head)
        {
            // Case-insensitive prefix match removed once. ", A, B" with head ", " gives "A, B".
            if (Str.ToUpper().StartsWith(Head.ToUpper()))
            {
                return Str.Substring(Head.Length);
            }
            else
            {
                return Str;
            }
        }

        /// <summary>
        /// collapse repeated spaces and line breaks
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string Squeeze(string str)
        {
            // Strings of length 0 or 1 are returned unchanged. Otherwise the loop repeats until
            // nothing changes, so "a  \n\n b" ends as "a", a newline, then "b".
            if (str.Length <= 1)
                return str;

            string sNew = str.Trim().Replace("\r", "").Replace("\n", Environment.NewLine);
            string sOld = "";
            while (sNew != sOld)
            {
                sOld = sNew;
                sNew = sOld.Replace("  ", " ");
                sNew = sNew.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
                sNew = sNew.Replace(" " + Environment.NewLine, Environment.NewLine);
                sNew = sNew.Replace(Environment.NewLine + " ", Environment.NewLine);
            }
            return sNew;
        }
        private static string DataRowFieldToString(FastRow dr, string fieldName)
        {
            // A missing field or a null value makes the lookup throw, and the result is then an
            // empty string. Otherwise the value is trimmed.
            string fieldText = string.Empty;
            try
            {
                fieldText = dr[fieldName].ToString().Trim();
            }
            catch
            {
            }
            return fieldText;
        }

        /// <summary>
        /// return standard(Default) physical attr value or int value
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string grepStringDefault(string str)
        {
            // If DoeUtils.RemoveNonNumber leaves nothing, or the result does not convert to a
            // non-negative int, the localized Default text is returned. A value such as "10" comes
            // back as "10".
            string sDefault = Global.GetString("Default");
            string digits = DoeUtils.RemoveNonNumber(str.ToCharArray());
            if (string.IsNullOrEmpty(digits))
            {
                return sDefault;
            }
            else
            {
                int number = DoeUtils.ConvertToInt(digits, -1);
                if (number >= 0)
                    return number.ToString();
                else
                    return sDefault;
            }
        }


        /// <summary>
        /// parse given value to extents
        /// </summary>
        /// <param name="valueResult"></param>
        /// <param name="unitEnum"></param>
        /// <param name="valueIn"></param>
        private void unitParse(out string valueResult, out EnumStorageUnit unitEnum, string valueIn)
        {
            // Values below 1, including unparsable text, are returned unchanged with Kilobyte as
            // the unit.
            int nIn = DoeUtils.ConvertToInt(valueIn, -1);
            int nKb = 0;
            int nMb = 0;
            int nGb = 0;
            if (nIn < 1)
            {
                valueResult = valueIn;
                unitEnum = EnumStorageUnit.Kilobyte;
                return;
            }
            // Integer division, so 1536 bytes gives nKb 1, and the rest is dropped.
            nKb = nIn / 1024;
            nMb = nKb / 1024;
            nGb = nMb / 1024;

            valueResult = nKb.ToString();
            unitEnum = EnumStorageUnit.Kilobyte;

            // Megabytes are chosen only for whole multiples. 1048576 bytes gives nKb 1024 and nMb
            // 1, so the result is "1" Megabyte.
            if ((nKb % 1024 == 0) && (nMb > 0))
            {
                valueResult = nMb.ToString();
                unitEnum = EnumStorageUnit.Megabyte;
            }

            // Checked after the megabyte case so it can override it. 1073741824 bytes gives nMb
            // 1024 and nGb 1, so the result is "1" Gigabyte.
            if ((nMb % 1024 == 0) && (nGb > 0))
            {
                valueResult = nGb.ToString();
                unitEnum = EnumStorageUnit.Gigabyte;
            }
        }

        private bool CheckForPrimaryKey()
        {
            bool result = false;
            // Items that are not AttrConstraint are skipped through the as-cast rather than
            // throwing.
            for (int i = 0; i < this._arrConstraints.Count; i++)
            {
                AttrConstraint atrConstraint = this._arrConstraints[i] as AttrConstraint;
                if (atrConstraint != null && atrConstraint.TableConstraintType == TableEnumConstraintType.PrimaryKey)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Make constraints name suggested if user has not set constraint name.  
        /// </summary>
        public void ToNameConstraints()
        {
            // Every name is saved before any is replaced, so RestoreConstraintsNames can undo all
            // the suggestions after generation.
            foreach (AttrConstraint attr in TableConstraintList)
            {
                attr.SaveConstraintName();
            }


            foreach (AttrConstraint attr in TableConstraintList)
            {
                // Only blank names get a suggestion, including those blanked for CreateLike.
                if (string.IsNullOrEmpty(attr.ConstraintName.Trim()))
                {
                    ConstrainNameSuggestEditor.SuggestContraintName(attr);
                }
            }
        }

        /// <summary>
        /// Restore constraints name.  
        /// </summary>
        public void RestoreConstraintsNames()
        {
            // Called after SQL generation to undo the names ToNameConstraints filled in.
            foreach (AttrConstraint attr in TableConstraintList)
            {
                attr.RestoreConstraintName();
            }
        }

        public void RefreshPrKeyConstraint()
        {
            // Calls OnPropertiesUpdated on every primary key constraint; the cast requires each
            // item to be an AttrConstraint.
            for (int i = 0; i < _arrConstraints.Count; i++)
            {
                AttrConstraint constraint = (AttrConstraint)_arrConstraints[i];
                if (constraint.ConstraintTypeEnum == TableEnumConstraintType.PrimaryKey)
                {
                    constraint.OnPropertiesUpdated(this, null);
                }
            }
        }


        #endregion Methods		

        #region Квотирование объектов   +++++++++++++++++

        public void QuoteObjects()
        {
            // The constructor calls this on itself and on both baselines.
            this.quoteObjectsOnOff(true);
        }

        public void UnquoteObjects()
        {
            this.quoteObjectsOnOff(false);
        }

        /// <summary>
        /// One path serves quoting and unquoting. Column names come from _arrColumns, not
        /// TableColumnsList, and comma lists are handled item by item.
        /// </summary>
        private void quoteObjectsOnOff(bool onOff)
        {
            this._tableName = TableAttributes.quoteSqlOnOff(this._tableName, onOff);
            this._schemaName = TableAttributes.quoteSqlOnOff(this._schemaName, onOff);

            foreach (AttrColumn column in this._arrColumns)
            {
                column.ColumnName = TableAttributes.quoteSqlOnOff(column.ColumnName, onOff);
            }
            foreach (AttrConstraint constr in this._arrConstraints)
            {
                constr.ConstraintName = TableAttributes.quoteSqlOnOff(constr.ConstraintName, onOff);
                constr.DestinationColumnsList = TableAttributes.quoteSqlNamesListOnOff(constr.DestinationColumnsList, onOff);
                constr.DestinationForeignColumnsList = TableAttributes.quoteSqlNamesListOnOff(constr.DestinationForeignColumnsList, onOff);
                constr.ExceptionsIntoSchemaName = TableAttributes.quoteSqlOnOff(constr.ExceptionsIntoSchemaName, onOff);
                constr.ExceptionsIntoTableName = TableAttributes.quoteSqlOnOff(constr.ExceptionsIntoTableName, onOff);
                constr.ForeignReferencedSchemaName = TableAttributes.quoteSqlOnOff(constr.ForeignReferencedSchemaName, onOff);
            }


            // Partition records and their nested exchange, merge-split, hash-partition and
            // subpartition objects all have their names and tablespaces rewritten.
            foreach (AttrPartitionRecord rec in this.TableAttrPartition.PartitionsList)
            {
                rec.PartitionName = TableAttributes.quoteSqlOnOff(rec.PartitionName, onOff);
                rec.StoragePhysical.Tablespace = TableAttributes.quoteSqlOnOff(rec.StoragePhysical.Tablespace, onOff);
                if (rec.AttrPartitionExchange != null)
                {
                    rec.AttrPartitionExchange.ExceptionsIntoSchema = TableAttributes.quoteSqlOnOff(rec.AttrPartitionExchange.ExceptionsIntoSchema, onOff);
                    rec.AttrPartitionExchange.ExceptionsIntoTable = TableAttributes.quoteSqlOnOff(rec.AttrPartitionExchange.ExceptionsIntoTable, onOff);
                    rec.AttrPartitionExchange.WithTable = TableAttributes.quoteSqlOnOff(rec.AttrPartitionExchange.WithTable, onOff);
                }

                if (rec.AttrMergeSplit != null)
                {
                    rec.AttrMergeSplit.ResultMergePartitionName = TableAttributes.quoteSqlOnOff(rec.AttrMergeSplit.ResultMergePartitionName, onOff);
                }

                if (rec.NewHashPartition != null)
                {
                    rec.NewHashPartition.PartitionName = TableAttributes.quoteSqlOnOff(rec.NewHashPartition.PartitionName, onOff);
                    rec.NewHashPartition.TableSpace = TableAttributes.quoteSqlOnOff(rec.NewHashPartition.TableSpace, onOff);
                }

                foreach (AttrPartitionSubPartRecord sub in rec.PartitionSubPart.SubPartitionsList)
                {
                    sub.SubpartitionName = TableAttributes.quoteSqlOnOff(sub.SubpartitionName, onOff);
                    sub.TablespaceName = TableAttributes.quoteSqlOnOff(sub.TablespaceName, onOff);

                    if (sub.AttrExchange != null)
                    {
                        sub.AttrExchange.ExceptionsIntoSchema = TableAttributes.quoteSqlOnOff(sub.AttrExchange.ExceptionsIntoSchema, onOff);
                        sub.AttrExchange.ExceptionsIntoTable = TableAttributes.quoteSqlOnOff(sub.AttrExchange.ExceptionsIntoTable, onOff);
                        sub.AttrExchange.WithTable = TableAttributes.quoteSqlOnOff(sub.AttrExchange.WithTable, onOff);
                    }
                    if (sub.AttrMergeSplitDrop != null)
                    {
                        sub.AttrMergeSplitDrop.NewMergeSubpartitionName = TableAttributes.quoteSqlOnOff(sub.AttrMergeSplitDrop.NewMergeSubpartitionName, onOff);
                        sub.AttrMergeSplitDrop.NewSplitSubpartitionName = TableAttributes.quoteSqlOnOff(sub.AttrMergeSplitDrop.NewSplitSubpartitionName, onOff);
                        sub.AttrMergeSplitDrop.TableSpace = TableAttributes.quoteSqlOnOff(sub.AttrMergeSplitDrop.TableSpace, onOff);
                    }
                    if (sub.AttrSubPartitionAdd != null)
                    {
                        sub.AttrSubPartitionAdd.SubPartitionName = TableAttributes.quoteSqlOnOff(sub.AttrSubPartitionAdd.SubPartitionName, onOff);
                        sub.AttrSubPartitionAdd.TableSpace = TableAttributes.quoteSqlOnOff(sub.AttrSubPartitionAdd.TableSpace, onOff);
                    }
                }
            }

            this.TableAttrPhysical.Tablespace = TableAttributes.quoteSqlOnOff(this.TableAttrPhysical.Tablespace, onOff);
            // The edit copy of the physical attributes may not exist yet, so it is quoted only
            // when present.
            if (TableAttrPhysicalForEdit != null)
                this.TableAttrPhysicalForEdit.Tablespace = TableAttributes.quoteSqlOnOff(this.TableAttrPhysicalForEdit.Tablespace, onOff);
            this.TableAttrPhysicalOverflow.Tablespace = TableAttributes.quoteSqlOnOff(this.TableAttrPhysicalOverflow.Tablespace, onOff);

            // Partition and subpartition column lists are comma lists, so each name is quoted
            // separately.
            this.TableAttrPartition.PartitionColumns = TableAttributes.quoteSqlNamesListOnOff(this.TableAttrPartition.PartitionColumns, onOff);
            this.TableAttrPartition.SubpartitionColumns = TableAttributes.quoteSqlNamesListOnOff(this.TableAttrPartition.SubpartitionColumns, onOff);

            foreach (AttrSubpartitionRecord subRec in this.TableAttrSubpartition.SubpartitionRecordList)
            {
                subRec.SubPartSuffixName = TableAttributes.quoteSqlOnOff(subRec.SubPartSuffixName, onOff);
                subRec.TablespaceName = TableAttributes.quoteSqlOnOff(subRec.TablespaceName, onOff);
            }
        }

        #endregion Квотирование объектов   --------------

        #region Методы для поиска и выяснения ФАКТИЧЕСКОГО состояния таблицы и объектов таблицы (для проверки)
        /// <summary>
        /// find attr column by name
        /// </summary>
        public AttrColumn GetAttrColumnByColName(string columnName)
        {
            // Uses StrEqual, so the match ignores surrounding spaces and, for unquoted names,
            // letter case. Returns the first match, or null.
            AttrColumn attrCol = null;
            ArrayList arrL = this.TableColumnsList;
            for (int i = 0; i < arrL.Count; i++)
            {
                AttrColumn ac = (AttrColumn)arrL[i];
                if (TableAttributes.StrEqual(ac.ColumnName, columnName))
                {
                    attrCol = ac;
                    break;
                }
            }
            return attrCol;
        }

        /// <summary>
        /// find attr column by original index
        /// </summary>
        public AttrColumn GetAttrColumnByOriginalIndex(int originalIndex)
        {
            // New columns carry index 0. The rename logic checks for a positive index before
            // trusting this lookup.
            AttrColumn attrCol = null;
            ArrayList arrL = this.TableColumnsList;
            for (int i = 0; i < arrL.Count; i++)
            {
                AttrColumn ac = (AttrColumn)arrL[i];
                if (ac.OriginalColumnIndex == originalIndex)
                {
                    attrCol = ac;
                    break;
                }
            }
            return attrCol;
        }

        /// <summary>
        /// retun count of column attributes, whose fields are all not empty
        /// </summary>
        /// <returns></returns>
        public int CountColumnsReal()
        {
            // Counts columns whose name and DataTypeWithLength are both non-empty. Items that fail
            // the cast or throw are skipped.
            int i = 0;
            ArrayList arrL = this.TableColumnsList;
            if (arrL != null)
            {
                for (int j = 0; j < arrL.Count; j++)
                {
                    try
                    {
                        AttrColumn ac = (AttrColumn)arrL[j];
                        if (ac.ColumnName.Length > 0 && ac.DataTypeWithLength.Length > 0)
                        {
                            i++;
                        }
                    }
                    catch { }
                }
            }
            return i;
        }

        /// <summary>
        /// return the first column attr whose name dupicated in the list, or null if not found
        /// </summary>
        /// <returns></returns>
        public AttrColumn DuplColumnName()
        {
            // Compares trimmed names ignoring case but without removing quotes. For [A, B, a] the
            // outer pass at A finds the third entry and returns it.
            ArrayList arrL = this.TableColumnsList;
            if (arrL != null)
            {
                for (int i = 0; i < arrL.Count; i++)
                {
                    AttrColumn column = (AttrColumn)arrL[i];
                    for (int j = 0; j < arrL.Count; j++)
                    {
                        AttrColumn otherColumn = (AttrColumn)arrL[j];
                        if (i != j)
                        {
                            if (String.Compare(otherColumn.ColumnName.Trim(), column.ColumnName.Trim(), true) == 0)
                            {
                                return otherColumn;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// return the first column attr whose name is empty, or null if not found
        /// </summary>
        /// <returns></returns>
        public AttrColumn EmptyColumnNameFound()
        {
            // Checks ColumnName without a null check, so every column must have a non-null name.
            ArrayList arrL = this.TableColumnsList;
            if (arrL != null)
            {
                for (int i = 0; i < arrL.Count; i++)
                {
                    AttrColumn column = (AttrColumn)arrL[i];
                    if (string.IsNullOrEmpty(column.ColumnName.Trim()))
                    {
                        return column;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Parses each DataType with ColumnDataType and returns the first column it cannot
        /// recognize.
        /// </summary>
        public AttrColumn InvalidDataTypeFound()
        {
            ArrayList arrL = this.TableColumnsList;
            if (arrL != null)
            {
                for (int i = 0; i < arrL.Count; i++)
                {
                    AttrColumn col = (AttrColumn)arrL[i];
                    ColumnDataType cdt = new ColumnDataType(col.DataType);
                    if (cdt.DataTypeEnum == EnumBuiltInDatatype.Other)
                    {
                        return col;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only VARCHAR, VARCHAR2, NVARCHAR2 and RAW require a length; the first of those with an
        /// empty Length is returned.
        /// </summary>
        public AttrColumn InvalidDataTypeLengthFound()
        {
            ArrayList arrL = this.TableColumnsList;
            if (arrL != null)
            {
                for (int i = 0; i < arrL.Count; i++)
                {
                    AttrColumn col = (AttrColumn)arrL[i];
                    ColumnDataType cdt = new ColumnDataType(col.DataType);
                    if (
                        cdt.DataTypeEnum == EnumBuiltInDatatype.VARCHAR ||
                        cdt.DataTypeEnum == EnumBuiltInDatatype.VARCHAR2 ||
                        cdt.DataTypeEnum == EnumBuiltInDatatype.NVARCHAR2 ||
                        cdt.DataTypeEnum == EnumBuiltInDatatype.RAW
                        )
                    {
                        if (string.IsNullOrEmpty(col.Length))
                            return col;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// return the all tables list of the specified user
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ArrayList GetTablesList(string owner)
        {
            // Builds a TABLE Trl for the given owner and returns the first column of each row of
            // its table list.
            ArrayList arr = new ArrayList();
            TrlParser tp = new TrlParser(ITrl.Connection.TypeTrl);
            tp.Type = "TABLE";
            tp.Schema = owner;
            tp.DatabaseObject = "any";
            TableTrl tt = new TableTrl(tp.ToString(), this.ITrl.Connection, string.Empty);
            TableListTrl utl = new TableListTrl(tt.Location,tt.Connection);

            if (utl.FastTable != null)
            {
                foreach (FastRow dr in utl.FastTable.Rows)
                {
                    arr.Add(dr[0]);
                }
            }
            return arr;
        }

        /// <summary>
        /// return the all columns list of the specified table
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="schemaName"></param>
        /// <returns></returns>
        public ArrayList GetColumnsListForTable(string tableName, string schemaName)
        {
            // Builds a TABLE Trl for the given schema and table and returns the Name of each
            // ColumnTrl. A null collection gives an empty list.
            ArrayList arr = new ArrayList();
            TrlParser tp = new TrlParser(ITrl.Connection.TypeTrl);
            tp.Type = "TABLE";
            tp.Schema = schemaName;
            tp.DatabaseObject = tableName;
            TableTrl tt = new TableTrl(tp.ToString(), this.ITrl.Connection, string.Empty);
            TrlCollection arrC = tt.GetColumnTrls();
            if (arrC != null)
            {
                for (int i = 0; i < arrC.Count; i++)
                {
                    Quest.Toad.Oracle.Trl.ColumnTrl ct = (Quest.Toad.Oracle.Trl.ColumnTrl)arrC[i];
                    arr.Add(ct.Name);
                }
            }
            return arr;
        }
        #endregion методы для поиска и выяснения ФАКТИЧЕСКОГО состояния таблицы и объектов таблицы

        #region Методы для получения SQL-строк
        /// <summary>
        /// get create sql
        /// </summary>
        public string GetCreateSQL()
        {
            // Names are saved and suggested before generation and restored after it, and carriage
            // returns are stripped. On an exception the error is reported through
            // NotificationManager and an empty string is returned.
            string sql = "";
            try
            {
                this.ToNameConstraints();
                sql = getCreateSQL();
                this.RestoreConstraintsNames();
                sql = sql.Replace("\r", "");
            }
            catch (Exception e)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, e, true);
            }

            return sql;

        }

        private string getCreateSQL()
        {
            bool alterStorage = false;
            StringBuilder sBuilder = new StringBuilder();

            // Queue tables return a DBMS_AQADM.CREATE_QUEUE_TABLE block straight away, so none of
            // the table clauses below apply.
            if (this.TableType == TableEnumTableType.AdvancedQueuing)
            {
                sBuilder.Append("BEGIN\n");
                sBuilder.Append("DBMS_AQADM.CREATE_QUEUE_TABLE\n(\n");
                sBuilder.Append("QUEUE_TABLE           =>        '" + this.TableNameWithSchema + "'");
                sBuilder.Append(",\n");
                sBuilder.Append("QUEUE_PAYLOAD_TYPE    =>        '");
                if (this.TableAttrQueue.Payloadtype == TableEnumPayloadtype.Raw)
                {
                    sBuilder.Append("RAW");
                }
                else
                {
                    sBuilder.Append(TableAttrQueue.PayloadtypeSchema + "." + TableAttrQueue.PayloadtypeType);
                }
                sBuilder.Append("',\n");
                // The storage clause is written only when it is longer than five characters;
                // shorter text is treated as empty.
                string storageClause = createPhysicalAttributes(this._attrPhysical);
                if (storageClause != null && storageClause.Length > 5)
                {
                    sBuilder.Append("STORAGE_CLAUSE        =>        '");
                    sBuilder.Append(storageClause);
                    sBuilder.Append("',\n");
                }
                sBuilder.Append("SORT_LIST             =>        '");
                sBuilder.Append(this.TableAttrQueue.SortList);
                sBuilder.Append("',\n");
                sBuilder.Append("MULTIPLE_CONSUMERS    =>         ");
                if (this.TableAttrQueue.AllowConsumers)
                {
                    sBuilder.Append("TRUE");
                }
                else
                {
                    sBuilder.Append("FALSE");
                }
                sBuilder.Append(",\n");
                sBuilder.Append("MESSAGE_GROUPING      =>         ");
                if (this.TableAttrQueue.AllowMessageGrouping)
                {
                    sBuilder.Append("1");
                }
                else
                {
                    sBuilder.Append("0");
                }
                sBuilder.Append(",\n");
                sBuilder.Append("AUTO_COMMIT           =>         ");
                if (this.TableAttrQueue.AutoCommit)
                {
                    sBuilder.Append("TRUE");
                }
                else
                {
                    sBuilder.Append("FALSE");
                }
                sBuilder.Append(",\n");

                // The instance parameters are written as a pair when either one is positive.
                if (TableAttrQueue.PrimaryInstance > 0 || TableAttrQueue.SecondaryInstance > 0)
                {
                    sBuilder.Append("PRIMARY_INSTANCE      =>         ");
                    sBuilder.Append(TableAttrQueue.PrimaryInstance.ToString());
                    sBuilder.Append(",\n");
                    sBuilder.Append("SECONDARY_INSTANCE    =>         ");
                    sBuilder.Append(TableAttrQueue.SecondaryInstance.ToString());
                    sBuilder.Append(",\n");
                }

                // Default writes no COMPATIBLE parameter, and each other value writes its literal.
                if (TableAttrQueue.Compatibility != TableEnumOracleCompatibilityVersion.Default)
                {
                    sBuilder.Append("COMPATIBLE            =>        '");

                    if (TableAttrQueue.Compatibility == TableEnumOracleCompatibilityVersion.Oracle10)
                    {
                        sBuilder.Append("10.0");
                    }
                    if (TableAttrQueue.Compatibility == TableEnumOracleCompatibilityVersion.Oracle8_0)
                    {
                        sBuilder.Append("8.0");
                    }
                    if (TableAttrQueue.Compatibility == TableEnumOracleCompatibilityVersion.Oracle8_1)
                    {
                        sBuilder.Append("8.1");
                    }

                    sBuilder.Append("',\n");
                }

                sBuilder.Append("SECURE                =>         ");
                if (TableAttrQueue.Secure)
                {
                    // AppendLine adds Environment.NewLine here; GetCreateSQL later strips the
                    // carriage returns.
                    sBuilder.AppendLine("TRUE");
                }
                else
                {
                    sBuilder.Append("FALSE\n");
                }

                sBuilder.Append(");\n");
                sBuilder.Append("END;\n");
                sBuilder.Append("/\n");
                return sBuilder.ToString();
            }

            sBuilder.Append("CREATE");
            if (this.TableType == TableEnumTableType.GlobalTemporary)
            {
                sBuilder.Append(" GLOBAL TEMPORARY");
            }
            // Resulting head: "CREATE GLOBAL TEMPORARY TABLE schema.name" for temporary tables, or
            // "CREATE TABLE schema.name" otherwise.
            sBuilder.AppendLine(" TABLE " + this.TableNameWithSchema);
            sBuilder.AppendLine("(");

            ArrayList arrCol = this.TableColumnsList;
            // Only the last column goes without a trailing comma, because each constraint entry
            // appended after the columns starts with its own ",".
            for (int i = 0; i < arrCol.Count; i++)
            {
                AttrColumn atr = arrCol[i] as AttrColumn;
                if (atr != null)
                {
                    sBuilder.AppendFormat("{0} {1}", atr.ColumnName, atr.DataTypeWithLength);
                    if (!string.IsNullOrEmpty(atr.DefaultValue))
                        sBuilder.AppendFormat(" DEFAULT {0}", atr.DefaultValue);
                    // NOT NULL is left out for external tables.
                    if (atr.NotNull && TableType != TableEnumTableType.External)
                        sBuilder.Append(" NOT NULL");
                    if (i < arrCol.Count - 1)
                        sBuilder.AppendLine(",");
                }
            }
            // External tables get no inline constraints.
            if (this._arrConstraints.Count > 0 && TableType != TableEnumTableType.External) //constraint body
            {
                sBuilder.AppendLine(generateConstraintBody(this._arrConstraints));
            }

            sBuilder.AppendLine(")\n");
            // Schema and cluster names are upper-cased here, unlike the other names in the script.
            if (this.TableType == TableEnumTableType.Clustered)
            {
                sBuilder.AppendFormat("CLUSTER {0}.{1} ({2})\n", this.SchemaName.ToUpper(), this._attrAdditional.ClusterName.ToUpper(), this._attrAdditional.ClusterColumnsList);
            }
            // External tables finish in this branch and return early. Partition, logging, cache
            // and comment clauses are never written for them.
            if (TableType == TableEnumTableType.External)
            {
                sBuilder.AppendLine("ORGANIZATION EXTERNAL");
                sBuilder.Append("( TYPE ");
                if (this.TableAttrExternal.AccessDriverType == TableEnumAccessDriverType.ORACLE_LOADER)
                {
                    sBuilder.AppendLine("ORACLE_LOADER");
                }
                else
                {
                    sBuilder.AppendLine("ORACLE_DATAPUMP");
                }
                sBuilder.AppendLine("DEFAULT DIRECTORY " + DoeUtils.QuoteSql(this.TableAttrExternal.DefaultDirectory));
                // ORACLE_LOADER always writes its access parameters. ORACLE_DATAPUMP writes them
                // only when the subquery text is not blank.
                if (this.TableAttrExternal.AccessDriverType == TableEnumAccessDriverType.ORACLE_LOADER)
                {
                    sBuilder.AppendLine("ACCESS PARAMETERS (");
                    sBuilder.AppendLine(this.TableAttrExternal.OpaqueFormatSpec + ")");
                }
                else if (!string.IsNullOrEmpty(this.TableAttrExternal.DataPumpSubquery.Trim())) //ORACLE_DATAPUMP
                {
                    sBuilder.AppendLine("ACCESS PARAMETERS");
                    sBuilder.AppendLine("USING CLOB (");
                    sBuilder.AppendLine(this.TableAttrExternal.DataPumpSubquery + ")");
                }

                // Each location is written as DIR:'file' when a directory is present, with entries
                // joined by a comma and newline. Single quotes inside a location are doubled.
                sBuilder.Append("LOCATION (");
                int m = 0;
                if (TableAttrExternal.DtLocations != null)
                {
                    foreach (FastRow dr in TableAttrExternal.DtLocations.Rows)
                    {
                        m++;
                        if (m > 1) { sBuilder.AppendLine(","); }
                        string sDir = readField(dr, "DIRECTORY_NAME", "").ToString();
                        if (!string.IsNullOrEmpty(sDir.Trim()))
                            sBuilder.Append(DoeUtils.QuoteSql(sDir) + ":");
                        sBuilder.Append("'" + readField(dr, "LOCATION", "").ToString().Trim().Replace("'", "''") + "'");
                    }
                }
                sBuilder.AppendLine(")");
                sBuilder.AppendLine(")");
                if (this.TableAttrExternal.RejectLimit != TableEnumExternalRejectLimit.Default)
                {
                    sBuilder.Append("REJECT LIMIT ");
                    sBuilder.AppendLine(this.TableAttrExternal.RejectLimit == TableEnumExternalRejectLimit.Specified ? this.TableAttrExternal.RejectLimitValue.ToString() : "UNLIMITED");
                }
                // A Degree that converts to a positive int is written after PARALLEL. "Default"
                // converts to 0, which leaves a bare PARALLEL.
                if (this._attrAdditional.Parallel == true)
                {
                    int degree = DoeUtils.ConvertToInt(this._attrAdditional.Degree, 0);
                    sBuilder.Append("PARALLEL ");
                    if (degree > 0)
                        sBuilder.Append(degree.ToString());
                }
                else
                {
                    sBuilder.Append("NOPARALLEL");
                }
                sBuilder.AppendLine();
                return sBuilder.ToString() + ";";
            }
            // Temporary tables get no organization, physical or overflow clauses.
            if (this.TableType != TableEnumTableType.GlobalTemporary)
            {
                if (this.TableType == TableEnumTableType.IndexOrganized)
                {
                    sBuilder.AppendLine("ORGANIZATION INDEX");
                    if (this._attrAdditional.MappingTable == true)
                    {
                        sBuilder.AppendLine("MAPPING TABLE");
                    }
                    // PCTTHRESHOLD is written only for a positive value.
                    if (DoeUtils.ConvertToInt(this._attrAdditional.ThresholdPct, 0) > 0)
                    {
                        sBuilder.AppendLine("PCTTHRESHOLD " + DoeUtils.ConvertToInt(this._attrAdditional.ThresholdPct, 0).ToString());
                    }
                    if (this._attrAdditional.KeyCompression == true)
                    {
                        sBuilder.AppendLine("COMPRESS " + this._attrAdditional.ColumnsForKeyCompression.ToString());
                    }
                }
                // Same five-character threshold as the queue path.
                string physicalSql = createPhysicalAttributes(this._attrPhysical);
                if (physicalSql != null && physicalSql.Length > 5)
                {
                    sBuilder.AppendLine(physicalSql);
                }
                // INCLUDING, when set, comes before OVERFLOW, followed by the overflow segment's
                // physical attributes.
                if (this._attrAdditional.Overflow == true)
                {
                    if (this._attrAdditional.Overflow == true && !string.IsNullOrEmpty(this._attrAdditional.IncludeColumn))
                    {
                        sBuilder.AppendLine("INCLUDING " + this._attrAdditional.IncludeColumn);
                    }
                    sBuilder.AppendLine("OVERFLOW");
                    physicalSql = createPhysicalAttributes(this._attrPhysicalOverflow);
                    if (physicalSql != null && physicalSql.Length > 5)
                    {
                        sBuilder.AppendLine(physicalSql);
                    }
                }
            }
            //partition attributes
            //partition wizard
            sBuilder.Append(this.TableAttrPartition.GetCreateSQL());

            // Degree "Default" writes a bare PARALLEL, and any other degree text is written as is.
            if (this._attrAdditional.Parallel == true)
            {
                sBuilder.Append("PARALLEL ");
                if (this._attrAdditional.Degree != "Default") { sBuilder.Append(this._attrAdditional.Degree.ToString()); }
            }
            if (this.TableType == TableEnumTableType.GlobalTemporary)
            {
                sBuilder.AppendLine();
                // Any value other than DeleteRows writes PRESERVE ROWS.
                if (this._attrAdditional.OnCommit == TableEnumOnCommit.DeleteRows)
                {
                    sBuilder.Append("ON COMMIT DELETE ROWS");
                }
                else
                {
                    sBuilder.Append("ON COMMIT PRESERVE ROWS");
                }
            }

            // Only the two explicit values write a clause; any other value writes nothing.
            if (this._attrAdditional.Monitoring == TableEnumMonitoring.Monitoring)
            {
                sBuilder.AppendLine().AppendLine("MONITORING");
            }
            else if (this._attrAdditional.Monitoring == TableEnumMonitoring.NoMonitoring)
            {
                sBuilder.AppendLine().AppendLine("NOMONITORING");
            }

            if (this.TableType != TableEnumTableType.GlobalTemporary)
            {
                if (this.TableType != TableEnumTableType.Clustered)
                {
                    // LOGGING or NOLOGGING is written only for non-temporary, non-clustered tables
                    // without partitions.
                    if ((this.TableAttrPartition.PartitionsList == null || this.TableAttrPartition.PartitionsList.Count <= 0))
                    {
                        sBuilder.AppendLine();
                        if (this._attrAdditional.Logging == true)
                        {
                            sBuilder.AppendLine("LOGGING");
                        }
                        else
                        {
                            sBuilder.AppendLine("NOLOGGING");
                        }
                    }
                }
                // GetInScript decides whether the compression option belongs in the script at all;
                // a Default value writes nothing even when it does.
                if (this._attrAdditional.GetInScript("Compress", this._attrAdditional.Compress))
                {
                    if (this._attrAdditional.Compress == EnumCompression.Compress)
                    {
                        sBuilder.AppendLine();
                        sBuilder.Append("COMPRESS");
                    }
                    else if (this._attrAdditional.Compress == EnumCompression.NoCompress)
                    {
                        sBuilder.AppendLine();
                        sBuilder.Append("NOCOMPRESS");
                    }
                }
            }
            // CACHE or NOCACHE is written for every type except index-organized and clustered.
            if (this.TableType != TableEnumTableType.IndexOrganized && this.TableType != TableEnumTableType.Clustered)
            {
                sBuilder.AppendLine();
                if (this._attrAdditional.Cache == true)
                {
                    sBuilder.Append("CACHE");
                }
                else
                {
                    sBuilder.Append("NOCACHE");
                }
            }
            // As with Compress, GetInScript gates the clause, and only True or False produce text.
            if (this._attrAdditional.GetInScript("RowDependencies", this._attrAdditional.RowDependencies))
            {
                if (this._attrAdditional.RowDependencies == EnumBoolTriplicate.True)
                {
                    sBuilder.AppendLine("");
                    sBuilder.Append("ROWDEPENDENCIES");
                }
                else if (this._attrAdditional.RowDependencies == EnumBoolTriplicate.False)
                {
                    sBuilder.AppendLine("");
                    sBuilder.Append("NOROWDEPENDENCIES");
                }
            }
            // Row movement is written only when enabled, and never for temporary or
            // index-organized tables.
            if (this.TableType != TableEnumTableType.GlobalTemporary && this.TableType != TableEnumTableType.IndexOrganized && this._attrAdditional.EnableRowMovement == true)
            {
                sBuilder.AppendLine("");
                sBuilder.Append("ENABLE ROW MOVEMENT");
            }

            // Ends the CREATE statement; the comments and data transfer below are separate
            // statements.
            sBuilder.AppendLine(";");
            //table comment
            if (this.TableComment.Length > 0)
            {
                // Single quotes in the comment are doubled so the literal stays valid.
                sBuilder.AppendLine();
                sBuilder.AppendLine("COMMENT ON TABLE " + this.TableNameWithSchema + " IS '" + TableComment.Replace("'", "''") + "';");
            }

            sBuilder.AppendLine();
            // One COMMENT ON COLUMN for each column whose comment is non-empty.
            for (int i = 0; i < arrCol.Count; i++)
            {
                AttrColumn atrCol = arrCol[i] as AttrColumn;
                if (atrCol != null && atrCol.Comment.Length > 0)
                {
                    sBuilder.AppendLine(this.CreateComment(atrCol));
                }
            }
            if (alterStorage)
            {
                sBuilder.AppendLine();
                sBuilder.AppendFormat("ALTER TABLE {0} STORAGE ( FREELISTS -1 );\n", this.TableNameWithSchema);
            }

            // The data-transfer script is added only for CreateLike with IncludeData set.
            if (CreateAction == EnumActionType.CreateLike && this.TableAttrIncludeData.IncludeData)
            {
                string dataTransferSql = TableAttrIncludeData.GetSqlDataTransfer();
                if (!string.IsNullOrEmpty(dataTransferSql))
                {
                    sBuilder.AppendLine(dataTransferSql);
                }

            }
            // One leading newline is dropped. Then a single Replace pass runs, so three newlines
            // in a row become two. Only Environment.NewLine pairs collapse, not the bare "\n"
            // written by AppendFormat.
            string script = sBuilder.ToString();
            if (script.StartsWith(Environment.NewLine))
                script = script.Substring(Environment.NewLine.Length);
            script = script.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            script = script.Replace("\r", "");// hard fix for CRLF 
            return script;
        }

        private static void addConstraintOptions(StringBuilder sBuilder, AttrConstraint constraint)
        {
            // DEFERRABLE is written with its initial mode on a new line. Nothing is written when
            // Deferrable is false.
            if (constraint.Deferrable == true)
            {
                if (constraint.DeferrableInitially == TableEnumDeferrableInitially.InitiallyImmediate)
                {
                    sBuilder.AppendLine();
                    sBuilder.Append("DEFERRABLE INITIALLY IMMEDIATE");
                }
            }
            if (constraint.Deferrable == true)
            {
                if (constraint.DeferrableInitially == TableEnumDeferrableInitially.InitiallyDeferred)
                {
                    sBuilder.AppendLine();
                    sBuilder.Append("DEFERRABLE INITIALLY DEFERRED");
                }
            }
            if ((constraint.EnabledConstraint == true) && (constraint.Validate == true))
            {
                // EXCEPTIONS INTO is written only for enabled, validated constraints with a schema
                // or table set. Each part is wrapped in double quotes.
                if ((!string.IsNullOrEmpty(constraint.ExceptionsIntoSchemaName)) ||
                    (!string.IsNullOrEmpty(constraint.ExceptionsIntoTableName)))
                {
                    sBuilder.AppendLine();
                    sBuilder.Append("EXCEPTIONS INTO " + '"'.ToString() + constraint.ExceptionsIntoSchemaName + '"'.ToString() +
                        "." + '"'.ToString() + constraint.ExceptionsIntoTableName + '"'.ToString());
                }
            }
            // Disabled constraints get DISABLE. Enabled but unvalidated ones get ENABLE
            // NOVALIDATE, and enabled validated ones get nothing extra.
            if (constraint.EnabledConstraint == false)
            {
                sBuilder.Append(" DISABLE");
            }
            else
            {
                if (constraint.Validate == false)
                    sBuilder.Append(" ENABLE NOVALIDATE");
            }
        }
        /// <summary>
        /// Returns a part of the 'Create/Alter table' script with text which relates to the table physical attributes
        /// </summary>
        /// <param name="attrPh">AttrPhysical object</param>
        /// <returns></returns>
        public string CreatePhysicalAttributes(AttrPhysical attrPh)
        {
            // Public entry point that forwards to the static helper.
            return createPhysicalAttributes(attrPh);
        }

        private static string createPhysicalAttributes(AttrPhysical attrPh)
        {
            // The clause text comes entirely from AttrPhysical.GetCreateSql.
            return attrPh.GetCreateSql();
        }

        /// <summary>
        /// generate primary key body
        /// </summary>
        /// <returns></returns>
        private string generatePK()
        {
            // The loop stops at the first primary key, and the text is built from whichever
            // constraint it stopped on. An empty list gives an empty string.
            AttrConstraint attr = null;
            for (int i = 0; i < this._arrConstraints.Count; i++)
            {
                attr = this._arrConstraints[i] as AttrConstraint;
                if (attr.ConstraintTypeEnum == TableEnumConstraintType.PrimaryKey)
                    break;
            }
            if (attr == null)
                return "";

            StringBuilder sBuilder = new StringBuilder();
            sBuilder.AppendFormat("CONSTRAINT {0}\n", attr.ConstraintName);
            sBuilder.AppendFormat("PRIMARY KEY ({0})", attr.DestinationColumnsList);

            addConstraintOptions(sBuilder, attr);
            return sBuilder.ToString();
        }

        /// <summary>
        /// generate non primary key body
        /// </summary>
        /// <returns></returns>
        private string generateNonPK()
        {
            // Collects every non-primary-key constraint and turns them into ALTER TABLE ADD
            // statements.
            ArrayList listK = new ArrayList();
            for (int i = 0; i < this._arrConstraints.Count; i++)
            {
                AttrConstraint attr = this._arrConstraints[i] as AttrConstraint;
                if (attr.ConstraintTypeEnum != TableEnumConstraintType.PrimaryKey)
                    listK.Add(attr);
            }
            return generateConstraintTextAlter(listK);
        }

        /// <summary>
        /// generate constraints text
        /// </summary>
        /// <returns></returns>
        private string generateConstraintBody(ArrayList listK)
        {
            // Counts constraints by group first. Check, primary key and unique entries are then
            // written in list order, followed by foreign keys, each entry starting with "," so it
            // follows the last column.
            StringBuilder sBuilder = new StringBuilder();
            int nFK = 0;
            int notFK = 0;
            for (int i = 0; i < listK.Count; i++)
            {
                AttrConstraint at = listK[i] as AttrConstraint;
                if (at.TableConstraintType == TableEnumConstraintType.Check)
                {
                    notFK++;
                }
                if (at.TableConstraintType == TableEnumConstraintType.ForeignKey)
                {
                    nFK++;
                }
                if (at.TableConstraintType == TableEnumConstraintType.PrimaryKey)
                {
                    notFK++;
                }
                if (at.TableConstraintType == TableEnumConstraintType.Unique)
                {
                    notFK++;
                }
            }

            if (notFK > 0)
            {
                for (int i = 0; i < listK.Count; i++)
                {
                    AttrConstraint attr = listK[i] as AttrConstraint;
                    if (attr != null)
                    {
                        if (attr.TableConstraintType == TableEnumConstraintType.Check ||
                           attr.TableConstraintType == TableEnumConstraintType.PrimaryKey ||
                           attr.TableConstraintType == TableEnumConstraintType.Unique)
                        {
                            sBuilder.AppendLine(",");
                            sBuilder.AppendLine("CONSTRAINT " + attr.ConstraintName);
                            if (attr.TableConstraintType == TableEnumConstraintType.Unique)
                            {
                                sBuilder.AppendFormat("UNIQUE ({0})", attr.DestinationColumnsList);
                            }
                            else if (attr.TableConstraintType == TableEnumConstraintType.Check)
                            {
                                sBuilder.AppendFormat("CHECK ({0})", attr.CheckConstraintText);
                            }
                            else if (attr.TableConstraintType == TableEnumConstraintType.PrimaryKey)
                            {
                                sBuilder.AppendFormat("PRIMARY KEY ({0})", attr.DestinationColumnsList);
                            }

                            addConstraintOptions(sBuilder, attr);
                            // RELY is written only for check, primary key and unique constraints,
                            // not for foreign keys.
                            if (attr.Rely == true)
                            {
                                sBuilder.Append(" RELY");
                            }
                        }
                    }
                }
            }
            if (nFK > 0)
            {
                for (int i = 0; i < listK.Count; i++)
                {
                    AttrConstraint attr = listK[i] as AttrConstraint;
                    if (attr != null)

                        if (attr.TableConstraintType == TableEnumConstraintType.ForeignKey)
                        {
                            // Example result: ",", then "CONSTRAINT FK1", then "FOREIGN KEY
                            // (DEPT_ID)", then "REFERENCES HR.DEPT (ID)", plus any options.
                            sBuilder.AppendLine(",");
                            sBuilder.AppendFormat("CONSTRAINT {0}\n", attr.ConstraintName);
                            sBuilder.AppendFormat("FOREIGN KEY ({0})\n", attr.DestinationColumnsList);
                            sBuilder.AppendFormat("REFERENCES {0}.{1} ({2})", attr.ForeignReferencedSchemaName, attr.ForeignReferencedTableName, attr.DestinationForeignColumnsList);
                            addConstraintOptions(sBuilder, attr);
                        }
                }
                sBuilder.AppendLine();
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// get constraint text for alter
        /// </summary>
        /// <returns></returns>
        private string generateConstraintTextAlter(ArrayList listK)
        {
            // Writes one ALTER TABLE ADD statement for the check, primary key and unique
            // constraints, and a second one for foreign keys. Two checks give one statement with
            // both entries separated by a comma, closed by " );". RELY is not written here.
            StringBuilder sBuilder = new StringBuilder();
            int nFK = 0;
            int notFK = 0;
            int z = 0;
            for (int i = 0; i < listK.Count; i++)
            {
                AttrConstraint at = listK[i] as AttrConstraint;
                if (at.TableConstraintType == TableEnumConstraintType.Check)
                {
                    notFK++;
                }
                if (at.TableConstraintType == TableEnumConstraintType.ForeignKey)
                {
                    nFK++;
                }
                if (at.TableConstraintType == TableEnumConstraintType.PrimaryKey)
                {
                    notFK++;
                }
                if (at.TableConstraintType == TableEnumConstraintType.Unique)
                {
                    notFK++;
                }
            }

            if (notFK > 0)
            {
                sBuilder.AppendLine();
                sBuilder.AppendLine("ALTER TABLE " + this.TableNameWithSchema + " ADD (");
                for (int i = 0; i < listK.Count; i++)
                {
                    AttrConstraint attr = listK[i] as AttrConstraint;
                    if (attr != null)
                    {
                        if (attr.TableConstraintType == TableEnumConstraintType.Check ||
                            attr.TableConstraintType == TableEnumConstraintType.PrimaryKey ||
                            attr.TableConstraintType == TableEnumConstraintType.Unique)
                        {
                            z++;
                            // z numbers the entries within the current statement, so the comma
                            // goes between entries and never before the first.
                            if (z > 1) { sBuilder.AppendLine(","); }
                            sBuilder.AppendLine("CONSTRAINT " + attr.ConstraintName);
                            if (attr.TableConstraintType == TableEnumConstraintType.Unique)
                            {
                                sBuilder.AppendFormat("UNIQUE ({0})", attr.DestinationColumnsList);
                            }
                            if (attr.TableConstraintType == TableEnumConstraintType.Check)
                            {
                                sBuilder.AppendFormat("CHECK ({0})", attr.CheckConstraintText);
                            }
                            if (attr.TableConstraintType == TableEnumConstraintType.PrimaryKey)
                            {
                                sBuilder.AppendFormat("PRIMARY KEY ({0})", attr.DestinationColumnsList);
                            }
                            addConstraintOptions(sBuilder, attr);
                        }
                    }
                }
                sBuilder.AppendLine(" );");
            }
            if (nFK > 0)
            {
                // Reset so the foreign-key statement starts its own comma numbering.
                z = 0;
                sBuilder.AppendLine();
                sBuilder.AppendLine("ALTER TABLE " + this.TableNameWithSchema + " ADD (");
                for (int i = 0; i < listK.Count; i++)
                {
                    AttrConstraint attr = listK[i] as AttrConstraint;
                    if (attr != null)

                        if (attr.TableConstraintType == TableEnumConstraintType.ForeignKey)
                        {
                            z++;
                            if (z > 1) { sBuilder.AppendLine(","); }
                            sBuilder.AppendFormat("CONSTRAINT {0}\n", attr.ConstraintName);
                            sBuilder.AppendFormat("FOREIGN KEY ({0})\n", attr.DestinationColumnsList);
                            sBuilder.AppendFormat("REFERENCES {0}.{1} ({2})", attr.ForeignReferencedSchemaName, attr.ForeignReferencedTableName, attr.DestinationForeignColumnsList);
                            addConstraintOptions(sBuilder, attr);
                        }
                }
                sBuilder.AppendLine(" );");
            }
            return sBuilder.ToString();
        }
        
        private string QuoteDestinationColumnsList(string destColumns)
        {
            // Splits on commas, trims spaces, quotes each name with DoeUtils.QuoteSql, and joins
            // them with ", ". The trailing separator is trimmed off.
            string[] arr = destColumns.Split(new char[] { ',' });
            StringBuilder sB = new StringBuilder(string.Empty);
            for (int i = 0; i < arr.Length; i++)
            {
                string columnName = arr[i].TrimStart(new char[] { ' ' }).TrimEnd(new char[] { ' ' });
                sB.Append(Quest.Toad.Oracle.Doe.Utils.DoeUtils.QuoteSql(columnName)).Append(", ");
            }
            return sB.ToString().TrimEnd(new char[] { ' ', ',' });
        }

        /// <summary>
        /// get a new(next) column attr ID (therefore actually get maximal)
        /// </summary>
        /// <returns></returns>
        public int GetNewColumnAttrID()
        {
            // Pre-increment, so ids start at 1 and never repeat within this object.
            this._maxColumnAttrID++;
            return this._maxColumnAttrID;
        }

        /// <summary>
        /// used for pane content and if activate
        /// </summary>
        /// <returns></returns>
        public string GetAlterSQL()
        {
            // Same wrapping as GetCreateSQL: names are saved and suggested, the script is built,
            // names are restored, and carriage returns are stripped. Errors are reported and give
            // an empty string.
            string sql = "";
            try
            {
                this.ToNameConstraints();
                sql = getAlterSQL();
                this.RestoreConstraintsNames();
                sql = sql.Replace("\r", "");
            }
            catch (Exception e)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, e, true);
            }

            return sql;
        }

        private string getAlterSQL()
        {
            //for attributes differencing
            StringBuilder sBuilder = new StringBuilder();
            // Queue tables only get the queue procedure calls and physical changes.
            if (this.TableType == TableEnumTableType.AdvancedQueuing)
            {
                sBuilder.AppendLine(alterQueue());
                sBuilder.Append(alterPhysicalAttrs());
            }
            else
            {
                //columns
                sBuilder.AppendLine(alterColumns());

                //physical attributes
                if (this.TableType != TableEnumTableType.External)
                {
                    sBuilder.Append(alterPhysicalAttrs());
                }

                //additional(specific physical) attributes
                sBuilder.AppendLine(alterAdditionalAttrs());

                //constraints
                if (this.TableType != TableEnumTableType.External)
                {
                    sBuilder.AppendLine(alterConstraints());
                }

                if (this.TableType == TableEnumTableType.External)
                {
                    sBuilder.AppendLine(alterExternal());//external
                }
                //partition structure
                sBuilder.AppendLine(alterPartition());
                //comments
                if (this.TableComment != this.tableCommentOrig)
                {
                    sBuilder.AppendLine("COMMENT ON TABLE " + this.TableNameWithSchema + " IS '" + TableComment.Replace("'", "''") + "';");
                }
                if (this.TableType != TableEnumTableType.AdvancedQueuing)
                {
                    ArrayList arr = this.TableColumnsList;
                    for (int i = 0; i < arr.Count; i++)
                    {
                        bool changed = false;
                        AttrColumn atrCol = (AttrColumn)arr[i];
                        // Lookup is by exact current name. A renamed column has no match, so its
                        // comment is written whenever it is non-empty.
                        AttrColumn acOriginal = FindOriginalColumn(atrCol.ColumnName);
                        if (acOriginal == null)
                        {
                            changed = !string.IsNullOrEmpty(atrCol.Comment);
                        }
                        else
                        {
                            changed = (acOriginal.Comment != atrCol.Comment);
                        }
                        if (changed)
                        {
                            sBuilder.AppendLine(CreateComment(atrCol));
                        }
                    }
                }
            }
            string delFormat = Environment.NewLine + Environment.NewLine;
            string script = sBuilder.ToString();
            // Leading newlines are removed, and double newlines collapse repeatedly until none
            // remain.
            while (script.StartsWith(Environment.NewLine))
                script = script.Substring(Environment.NewLine.Length);
            while (script.Contains(delFormat))
                script = script.Replace(delFormat, Environment.NewLine);
            script = script.Replace("\r", "");
            
            // If only line breaks and spaces are left, the method returns an empty string so
            // callers can see that nothing changed.
            string t = script.Replace(Environment.NewLine, "").Trim();
            if (string.IsNullOrEmpty(t))
                return string.Empty;
            return script;
        }

        private AttrColumn FindOriginalColumn(string colName)
        {
            // Case-sensitive ordinal match on the stored names, unlike the StrEqual lookups.
            for (int i = 0; i < this._tableAttrsOriginal.TableColumnsList.Count; i++)
            {
                AttrColumn col = (AttrColumn)this._tableAttrsOriginal.TableColumnsList[i];
                if (col.ColumnName == colName)
                    return col;
            }
            return null;
        }

        private string CreateComment(AttrColumn aCol)
        {
            // Example: "COMMENT ON COLUMN HR.EMP.NAME IS 'Emp''s name';". Single quotes are
            // doubled.
            return string.Format("COMMENT ON COLUMN {0}.{1} IS '{2}';", this.TableNameWithSchema, aCol.ColumnName, aCol.Comment.Replace("'", "''"));
        }

        /// <summary>
        /// Runs the same rename detection as alterColumns. It returns the new names of renamed
        /// columns plus the names of columns with no baseline match. The flags on both lists are
        /// reset first.
        /// </summary>
        internal List<string> GetRenamedColumns()
        {
            List<string> renamedColumns = new List<string>();
            //ensure alter ops are re-set
            ArrayList arr = this.TableColumnsList;
            for (int i = 0; i < arr.Count; i++)
            {
                AttrColumn son = (AttrColumn)arr[i];
                son.RenamedColumn = false;
                son.AddedColumn = false;
                son.DeletedColumn = false;
            }

            ArrayList originalNames = new ArrayList();
            for (int i = 0; i < this._tableAttrsOriginal.ColumnList.Count; i++)
            {
                AttrColumn son = (AttrColumn)this._tableAttrsOriginal.ColumnList[i];
                originalNames.Add(son.ColumnName.Trim());
                son.RenamedColumn = false;
                son.AddedColumn = false;
                son.DeletedColumn = false;
            }

            //rename columns
            //i remember this messy approach: loop through son columns
            //while you havent done any changes, not going again
            //be sure if there have been any iterations without changoes
            //to mark the stop for electing new renames
            bool rename = true;
            // The loop repeats while a pass records a rename, plus one more pass after a pass that
            // found none.
            bool renameAfter = true; //pass one cycle after no changes detected
            do
            {
                if (!rename)
                    renameAfter = false;

                rename = false;
                for (int i = 0; i < arr.Count; i++)
                {
                    AttrColumn ac = (AttrColumn)arr[i];
                    AttrColumn acOriginal = this._tableAttrsOriginal.GetAttrColumnByOriginalIndex(ac.OriginalColumnIndex);

                    // A candidate is a column whose name differs from the baseline column at the
                    // same positive original index.
                    if (acOriginal != null && ac.RenamedColumn == false
                        && ac.OriginalColumnIndex > 0
                        && acOriginal.OriginalColumnIndex > 0
                        && ac.OriginalColumnIndex == acOriginal.OriginalColumnIndex
                        && TableAttributes.StrEqual(ac.ColumnName, acOriginal.ColumnName) == false)
                    {
                        bool renamed = false;
                        // While checking is active, a candidate whose new name is still held by an
                        // original column is deferred. Originals A, B renamed to B, C: pass 1
                        // defers A to B and accepts B to C; pass 2 then accepts A to B.
                        if (rename || renameAfter)
                        {
                            //list is changing, die when cant find exactly same fine gain avoiding seeking into accurancy of original colmumn name
                            for (int j = 0; j < originalNames.Count; j++)
                            {
                                if (originalNames.Contains(ac.ColumnName.Trim()))
                                    renamed = true;
                            }
                        }

                        if (!renamed)
                        {
                            rename = true;
                            renamedColumns.Add(ac.ColumnName);
                            ac.RenamedColumn = true;
                            acOriginal.RenamedColumn = true;
                            // originalNames tracks the names currently in use. Freeing the old
                            // name here can unblock a deferred rename on a later pass.
                            originalNames.Remove(acOriginal.ColumnName.Trim());
                            originalNames.Add(ac.ColumnName.Trim());
                        }
                    }
                }
            } while (rename || renameAfter);
            // Columns that were not renamed and have no baseline match by name are new, so they
            // are also reported.
            for (int i = 0; i < arr.Count; i++)
            {
                AttrColumn ac = (AttrColumn)arr[i];
                if (!ac.RenamedColumn)
                {
                    AttrColumn acOriginal = this._tableAttrsOriginal.GetAttrColumnByColName(ac.ColumnName);
                    if (acOriginal == null)
                        renamedColumns.Add(ac.ColumnName);
                }
            }
            return renamedColumns;
        }

        /// <summary>
        /// get columns text for alter
        /// using find for case of renamed column
        /// </summary>
        /// <returns></returns>
        private string alterColumns()
        {
            // Builds the column part of the alter script in this order: drops, renames, adds, then
            // modifications of unrenamed and of renamed columns.
            ArrayList arr = this.TableColumnsList;
            //ensure alter ops are re-set
            for (int i = 0; i < arr.Count; i++)
            {
                AttrColumn son = (AttrColumn)arr[i];
                son.RenamedColumn = false;
                son.AddedColumn = false;
                son.DeletedColumn = false;
            }
            ArrayList originalNames = new ArrayList();
            for (int i = 0; i < this._tableAttrsOriginal.ColumnList.Count; i++)
            {
                AttrColumn son = (AttrColumn)this._tableAttrsOriginal.ColumnList[i];
                originalNames.Add(son.ColumnName.Trim());
                son.RenamedColumn = false;
                son.AddedColumn = false;
                son.DeletedColumn = false;
            }

            StringBuilder alterScript = new StringBuilder();
            StringBuilder dropScript = new StringBuilder();
            StringBuilder renameScript = new StringBuilder();
            //rename columns
            //i remember this messy approach: loop through son columns
            //while you havent done any changes, not going again
            //be sure if there have been any iterations without changoes
            //to mark the stop for electing new renames
            bool rename = true;
            // Same rename passes as GetRenamedColumns, with the same deferral of names still in
            // use and the one extra pass after a pass that finds nothing.
            bool renameAfter = true; //pass one cycle after no changes detected
            do
            {
                if (!rename)
                    renameAfter = false;
                rename = false;
                for (int i = 0; i < arr.Count; i++)
                {
                    AttrColumn ac = (AttrColumn)arr[i];
                    AttrColumn acOriginal = this._tableAttrsOriginal.GetAttrColumnByOriginalIndex(ac.OriginalColumnIndex);
                    if (acOriginal != null && ac.RenamedColumn == false
                        && ac.OriginalColumnIndex > 0
                        && acOriginal.OriginalColumnIndex > 0
                        && ac.OriginalColumnIndex == acOriginal.OriginalColumnIndex
                        && TableAttributes.StrEqual(ac.ColumnName, acOriginal.ColumnName) == false)
                    {
                        bool renamed = false;
                        if (rename || renameAfter)
                        {
                            //list is changing, die when cant find exactly same fine gain avoiding seeking into accurancy of original colmumn name
                            for (int j = 0; j < originalNames.Count; j++)
                            {
                                if (originalNames.Contains(ac.ColumnName.Trim()))
                                    renamed = true;
                            }
                        }
                        if (!renamed)
                        {
                            rename = true;
                            ac.RenamedColumn = true;
                            acOriginal.RenamedColumn = true;


                            renameScript.AppendLine();
                            // The rename uses the baseline's trimmed name as the source. In the
                            // chain example, RENAME B TO C is written before RENAME A TO B.
                            renameScript.AppendFormat("ALTER TABLE {0} RENAME COLUMN {1} TO {2};", this.TableNameWithSchema, acOriginal.ColumnName.Trim(), ac.ColumnName);


                            originalNames.Remove(acOriginal.ColumnName.Trim());
                            originalNames.Add(ac.ColumnName.Trim());
                        }
                    }
                }
            } while (rename || renameAfter);
            // A baseline column that was neither renamed nor found by StrEqual in the current list
            // is dropped.
            for (int i = 0; i < this._tableAttrsOriginal.ColumnList.Count; i++)
            {
                AttrColumn acOriginal = (AttrColumn)this._tableAttrsOriginal.ColumnList[i];
                if (!acOriginal.RenamedColumn)
                {
                    AttrColumn ac = this.GetAttrColumnByColName(acOriginal.ColumnName);
                    if (ac == null)
                    {
                        //deleted columns
                        dropScript.AppendLine();
                        dropScript.AppendFormat("ALTER TABLE {0} DROP COLUMN {1};", this.TableNameWithSchema, acOriginal.ColumnName);
                        originalNames.Remove(acOriginal.ColumnName.Trim());
                    }
                }
            }
            // Drops are written before renames, and both before adds and modifies.
            alterScript.AppendLine(dropScript.ToString());
            alterScript.AppendLine(renameScript.ToString());

            // Current columns that were not renamed and have no baseline match become ADD
            // statements with type, default and NOT NULL.
            for (int i = 0; i < arr.Count; i++)
            {
                AttrColumn ac = (AttrColumn)arr[i];
                if (!ac.RenamedColumn)
                {
                    AttrColumn acOriginal = this._tableAttrsOriginal.GetAttrColumnByColName(ac.ColumnName);
                    if (acOriginal == null)
                    {
                        alterScript.AppendLine();
                        alterScript.AppendFormat("ALTER TABLE {0} ADD ({1} {2}", this.TableNameWithSchema, ac.ColumnName, ac.DataTypeWithLength);

                        if (!string.IsNullOrEmpty(ac.DefaultValue))
                            alterScript.AppendFormat(" DEFAULT {0}", ac.DefaultValue);
                        if (ac.NotNull)
                            alterScript.Append(" NOT NULL");
                        alterScript.Append(");");
                    }
                }
            }

            for (int i = 0; i < arr.Count; i++)
            {
                AttrColumn ac = (AttrColumn)arr[i];
                AttrColumn acOriginal = this._tableAttrsOriginal.GetAttrColumnByColName(ac.ColumnName);
                if (acOriginal != null && ac.RenamedColumn == false)
                {
                    // && binds tighter than ||, so a type or default change always counts, while a
                    // nullability change counts only for non-external tables.
                    if (ac.DataTypeWithLength != acOriginal.DataTypeWithLength ||
                        ac.DefaultValue != acOriginal.DefaultValue ||
                        ac.NotNull != acOriginal.NotNull && TableType != TableEnumTableType.External)
                    {
                        alterScript.AppendLine();
                        alterScript.AppendFormat("ALTER TABLE {0} MODIFY ({1}", this.TableNameWithSchema, ac.ColumnName);
                        if (ac.DataTypeWithLength != acOriginal.DataTypeWithLength)
                        {
                            alterScript.AppendFormat(" {0}", ac.DataTypeWithLength);
                        }

                        if (ac.DefaultValue != acOriginal.DefaultValue)
                        {
                            // The default is emitted whenever it differs. An emptied default
                            // is written as DEFAULT NULL.
                            alterScript.AppendFormat(" DEFAULT {0}", string.IsNullOrEmpty(ac.DefaultValue) ? "NULL" : ac.DefaultValue);
                        }

                        if (ac.NotNull != acOriginal.NotNull && TableType != TableEnumTableType.External)
                        {
                            if (ac.NotNull)
                                alterScript.Append(" NOT NULL");
                            else
                                alterScript.Append(" NULL");
                        }
                        alterScript.Append(");");
                    }
                }
            }


            // Renamed columns are compared with the baseline column at the same original index.
            // Type and nullability go in one MODIFY and the default in a separate one.
            for (int i = 0; i < arr.Count; i++)
            {
                AttrColumn ac = (AttrColumn)arr[i];
                if (ac.RenamedColumn)
                {
                    AttrColumn acOriginal = this._tableAttrsOriginal.GetAttrColumnByOriginalIndex(ac.OriginalColumnIndex);
                    if (acOriginal != null)
                    {
                        if (ac.DataTypeWithLength != acOriginal.DataTypeWithLength ||
                            ac.NotNull != acOriginal.NotNull && TableType != TableEnumTableType.External)
                        {
                            alterScript.AppendLine();
                            alterScript.Append("ALTER TABLE " + this.TableNameWithSchema + " MODIFY (" + ac.ColumnName + " ");
                            if (ac.DataTypeWithLength != acOriginal.DataTypeWithLength)
                            {
                                alterScript.Append(ac.DataTypeWithLength);
                            }
                            if (ac.NotNull != acOriginal.NotNull && TableType != TableEnumTableType.External)
                            {
                                if (ac.NotNull)
                                    alterScript.Append(" NOT NULL");
                                else
                                    alterScript.Append(" NULL");
                            }
                            alterScript.AppendLine(");");
                        }
                        if (ac.DefaultValue != acOriginal.DefaultValue)
                        {
                            alterScript.AppendLine();
                            alterScript.Append("ALTER TABLE " + this.TableNameWithSchema + " MODIFY (" + ac.ColumnName + " DEFAULT " + (string.IsNullOrEmpty(ac.DefaultValue) ? "NULL" : ac.DefaultValue) + ");");
                        }
                    }
                }
            }
            return alterScript.ToString();
        }

        /// <summary>
        /// get physical attrs text for alter
        /// </summary>
        /// <returns></returns>
        private string alterPhysicalAttrs()
        {
            StringBuilder sBuilder = new StringBuilder();

            // AttrPhysical.GetAlterSql produces only the clauses that differ. They are wrapped as
            // "ALTER TABLE name", a newline, the clauses, and ";".
            string alterSql = this.TableAttrPhysical.GetAlterSql(this._tableAttrsOriginal.TableAttrPhysical);
            if (!string.IsNullOrEmpty(alterSql))
                sBuilder.AppendFormat("ALTER TABLE {0}{1}{2};", this.TableNameWithSchema, Environment.NewLine, alterSql).Append(Environment.NewLine);

            //move tablespace
            if (this.TableAttrPhysical.Tablespace != this._tableAttrsOriginal.TableAttrPhysical.Tablespace)
            {
                // A tablespace change becomes its own MOVE TABLESPACE statement. The comparison is
                // ordinal, so a change in letter case alone also triggers it.
                sBuilder.AppendFormat("ALTER TABLE {0} MOVE TABLESPACE {1};", this.TableNameWithSchema, this.TableAttrPhysical.Tablespace).Append(Environment.NewLine);
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// get additional attrs text for alter
        /// </summary>
        /// <returns></returns>
        private string alterAdditionalAttrs()
        {
            StringBuilder sBuilder = new StringBuilder();
            StringBuilder alterClauses = new StringBuilder();//тела
            StringBuilder parallelScript = new StringBuilder();//сам ALters
            //PARALLEL тольков скобочки alter
            if (this._tableAttrsOriginal.TableAttrAdditional.Parallel != this.TableAttrAdditional.Parallel ||
                this._tableAttrsOriginal.TableAttrAdditional.Degree != this.TableAttrAdditional.Degree)
            {
                // A change in the parallel flag or the degree gives a separate ALTER TABLE with
                // PARALLEL [degree] or NOPARALLEL.
                parallelScript.AppendLine();
                parallelScript.Append("ALTER TABLE " + this.TableNameWithSchema + " ");
                if (this._attrAdditional.Parallel == true)
                {
                    parallelScript.Append("PARALLEL ");
                    if (this._attrAdditional.Degree != "Default") { parallelScript.Append(this._attrAdditional.Degree.ToString()); }
                }
                else
                {
                    parallelScript.Append("NOPARALLEL ");
                }
                parallelScript.AppendLine(";");
            }
            //ON COMMIT на тела
            if (this.TableType == TableEnumTableType.GlobalTemporary)
            {
                // ON COMMIT is compared only for temporary tables.
                if (this._tableAttrsOriginal.TableAttrAdditional.OnCommit != this.TableAttrAdditional.OnCommit)
                {
                    alterClauses.AppendLine();
                    if (this._attrAdditional.OnCommit == TableEnumOnCommit.DeleteRows)
                    {
                        alterClauses.Append("ON COMMIT DELETE ROWS");
                    }
                    else
                    {
                        alterClauses.Append("ON COMMIT PRESERVE ROWS");
                    }
                }
            }

            //MONITOnRING   на тела
            if (this._tableAttrsOriginal.TableAttrAdditional.Monitoring != this.TableAttrAdditional.Monitoring)
            {
                // MONITORING or NOMONITORING is written when the value changes to one of those
                // two.
                if (this._attrAdditional.Monitoring == TableEnumMonitoring.Monitoring)
                {
                    alterClauses.Append("MONITORING");
                }
                else if (this._attrAdditional.Monitoring == TableEnumMonitoring.NoMonitoring)
                {
                    alterClauses.Append("NOMONITORING");
                }
            }
            if (this.TableType != TableEnumTableType.GlobalTemporary)
            {
                //LOGGING      на тела
                if (this.TableType != TableEnumTableType.Clustered)
                {
                    // Logging follows the same conditions as in getCreateSQL: not temporary, not
                    // clustered, not partitioned.
                    if ((this.TableAttrPartition.PartitionsList == null || this.TableAttrPartition.PartitionsList.Count <= 0))
                    {
                        if (this._tableAttrsOriginal.TableAttrAdditional.Logging != this.TableAttrAdditional.Logging)
                        {
                            alterClauses.AppendLine();
                            if (this._attrAdditional.Logging == true)
                            {
                                alterClauses.AppendLine("LOGGING");
                            }
                            else
                            {
                                alterClauses.AppendLine("NOLOGGING");
                            }
                        }
                    }
                }
                //COMPRESS    на тела
                if (this._attrAdditional.GetInScript("Compress", this._attrAdditional.Compress))
                {
                    // Compression is diffed only when GetInScript includes it.
                    if (this._tableAttrsOriginal.TableAttrAdditional.Compress != this.TableAttrAdditional.Compress)
                    {
                        alterClauses.AppendLine();
                        if (this._attrAdditional.Compress == EnumCompression.Compress)
                        {
                            alterClauses.AppendLine();
                            alterClauses.Append("COMPRESS");
                        }
                        else if (this._attrAdditional.Compress == EnumCompression.NoCompress)
                        {
                            alterClauses.AppendLine();
                            alterClauses.Append("NOCOMPRESS");
                        }
                    }
                }
            }
            //CACHE,      на тела
            if (this.TableType != TableEnumTableType.IndexOrganized && this.TableType != TableEnumTableType.Clustered)
            {
                // CACHE is diffed for every type except index-organized and clustered.
                if (this._tableAttrsOriginal.TableAttrAdditional.Cache != this.TableAttrAdditional.Cache)
                {
                    alterClauses.AppendLine();
                    if (this._attrAdditional.Cache == true)
                    {
                        alterClauses.Append("CACHE");
                    }
                    else
                    {
                        alterClauses.Append("NOCACHE");
                    }
                }
            }

            if (this.TableType != TableEnumTableType.GlobalTemporary && this.TableType != TableEnumTableType.IndexOrganized)
            {
                //ENABLE ROW MOVEMENT  на тела
                if (this._tableAttrsOriginal.TableAttrAdditional.EnableRowMovement != this.TableAttrAdditional.EnableRowMovement)
                {
                    // Unlike create, a change in either direction is written, including DISABLE
                    // ROW MOVEMENT.
                    alterClauses.AppendLine("");
                    if (TableAttrAdditional.EnableRowMovement)
                    {
                        alterClauses.Append("ENABLE ROW MOVEMENT");
                    }
                    else
                    {
                        alterClauses.Append("DISABLE ROW MOVEMENT");
                    }
                }
            }

            // Both sections are written only when longer than five characters; the text before is
            // treated as empty.
            if (parallelScript.ToString().Length > 5) //если если что-то изменилось
            {
                sBuilder.AppendLine(parallelScript.ToString());
            }


            if (alterClauses.ToString().Length > 5) //если если что-то изменилось
            {
                // All collected clauses go into one ALTER TABLE statement.
                sBuilder.AppendLine();
                sBuilder.Append("ALTER TABLE " + this.TableNameWithSchema + " ");
                sBuilder.Append(alterClauses.ToString());
                sBuilder.AppendLine(";");
            }

            if (TableType == TableEnumTableType.IndexOrganized)
            {
                // For index-organized tables, threshold and include-column changes share a
                // separate ALTER TABLE statement.
                if (TableAttrAdditional.ThresholdPct != _tableAttrsOriginal.TableAttrAdditional.ThresholdPct ||
                    TableAttrAdditional.IncludeColumn != _tableAttrsOriginal.TableAttrAdditional.IncludeColumn)
                {
                    sBuilder.AppendLine();
                    sBuilder.Append("ALTER TABLE " + this.TableNameWithSchema + " ");
                    if (TableAttrAdditional.ThresholdPct != _tableAttrsOriginal.TableAttrAdditional.ThresholdPct)
                    {
                        sBuilder.Append(" PCTTHRESHOLD " + TableAttrAdditional.ThresholdPct);
                    }
                    if (TableAttrAdditional.IncludeColumn != _tableAttrsOriginal.TableAttrAdditional.IncludeColumn)
                    {
                        sBuilder.Append(" INCLUDING " + TableAttrAdditional.IncludeColumn);
                    }
                    sBuilder.AppendLine(";");
                }
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// get constraints text for alter
        /// </summary>
        /// <returns></returns>
        private string alterConstraints()
        {
            StringBuilder sBuilder = new StringBuilder();

            // An original constraint whose id has no match in the current list is dropped by its
            // original name.
            for (int i = 0; i < this.arrConstraintsOrig.Count; i++)
            {
                AttrConstraint attrOriginal = (AttrConstraint)this.arrConstraintsOrig[i];
                AttrConstraint attr = this.GetConstraintById(attrOriginal.id, this.TableConstraintList);
                if (attr == null)
                {
                    sBuilder.AppendLine();
                    sBuilder.AppendFormat("ALTER TABLE {0} DROP CONSTRAINT {1};", this.TableNameWithSchema, attrOriginal.ConstraintName);
                }
            }

            for (int i = 0; i < this.TableConstraintList.Count; i++)
            {
                AttrConstraint attr = (AttrConstraint)this.TableConstraintList[i];
                // Only name, enabled state, validation and RELY are compared for constraints
                // present in both lists.
                AttrConstraint attrOriginal = this.GetConstraintById(attr.id, this.arrConstraintsOrig);
                if (attrOriginal != null)
                {

                    // A rename is written only when StrEqual sees different names.
                    if (!TableAttributes.StrEqual(attrOriginal.ConstraintName, attr.ConstraintName))
                    {
                        sBuilder.AppendLine();
                        sBuilder.AppendFormat("ALTER TABLE {0} RENAME CONSTRAINT {1} TO {2};", this.TableNameWithSchema, attrOriginal.ConstraintName, attr.ConstraintName);
                    }
                    if ((attrOriginal.EnabledConstraint == true) && (attr.EnabledConstraint == false))
                    {
                        sBuilder.AppendLine();
                        sBuilder.AppendFormat("ALTER TABLE {0} MODIFY CONSTRAINT {1} DISABLE;", this.TableNameWithSchema, attr.ConstraintName);
                    }
                    // Re-enabling writes the current validation choice: ENABLE VALIDATE or ENABLE
                    // NOVALIDATE.
                    if ((attrOriginal.EnabledConstraint == false) && (attr.EnabledConstraint == true))
                    {
                        sBuilder.AppendLine();
                        sBuilder.AppendFormat("ALTER TABLE {0} MODIFY CONSTRAINT {1} ENABLE", this.TableNameWithSchema, attr.ConstraintName);
                        if (attr.Validate)
                        {
                            sBuilder.Append(" VALIDATE;");
                        }
                        else
                        {
                            sBuilder.Append(" NOVALIDATE;");
                        }
                    }
                    // Validation changes on their own are written only when the constraint stays
                    // enabled.
                    if ((attrOriginal.EnabledConstraint == true) && (attr.EnabledConstraint == true))
                    {
                        if ((attr.Validate == true) && (attrOriginal.Validate == false))
                        {
                            sBuilder.AppendLine();
                            sBuilder.AppendFormat("ALTER TABLE {0} MODIFY CONSTRAINT {1} VALIDATE;", this.TableNameWithSchema, attr.ConstraintName);
                        }
                        else if ((attr.Validate == false) && (attrOriginal.Validate == true))
                        {
                            sBuilder.AppendLine();
                            sBuilder.AppendFormat("ALTER TABLE {0} MODIFY CONSTRAINT {1} NOVALIDATE;", this.TableNameWithSchema, attr.ConstraintName);
                        }
                    }

                    if ((attrOriginal.Rely == true) && (attr.Rely == false))
                    {
                        sBuilder.AppendLine();
                        sBuilder.AppendFormat("ALTER TABLE {0} MODIFY CONSTRAINT {1} NORELY;", this.TableNameWithSchema, attr.ConstraintName);
                    }
                    if ((attrOriginal.Rely == false) && (attr.Rely == true))
                    {
                        sBuilder.AppendLine();
                        sBuilder.AppendFormat("ALTER TABLE {0} MODIFY CONSTRAINT {1} RELY;", this.TableNameWithSchema, attr.ConstraintName);
                    }

                }
            }

            //новые ENABLE			

            ArrayList newConstraints = new ArrayList();
            // Constraints whose id is not in the baseline are new, and generateConstraintTextAlter
            // writes ADD statements for them.
            for (int i = 0; i < this.TableConstraintList.Count; i++)
            {
                AttrConstraint attr = (AttrConstraint)this.TableConstraintList[i];
                AttrConstraint attrOriginal = this.GetConstraintById(attr.id, this.arrConstraintsOrig);
                if (attrOriginal == null)
                {
                    newConstraints.Add(attr);
                }
            }
            sBuilder.AppendLine(this.generateConstraintTextAlter(newConstraints));
            return sBuilder.ToString();
        }

        public AttrConstraint GetConstraintById(int id, ArrayList constraintArray)
        {
            AttrConstraint result = null;
            // Linear search returning the first constraint with the id, or null. The cast requires
            // each item to be an AttrConstraint.
            for (int i = 0; i < constraintArray.Count; i++)
            {
                AttrConstraint attrOriginal = (AttrConstraint)constraintArray[i];
                if (attrOriginal.id == id)
                {
                    result = attrOriginal;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// get external text for alter
        /// </summary>
        /// <returns></returns>
        private string alterExternal()
        {
            StringBuilder sBuilder = new StringBuilder();
            // When any location differs, the whole LOCATION list is rewritten, not just the
            // changed rows.
            if (this.externalLocationsDiffer() == true)
            {
                sBuilder.AppendLine();
                sBuilder.AppendLine("ALTER TABLE " + this.TableNameWithSchema);
                sBuilder.Append("LOCATION (");
                int n = 0;
                if (this.TableAttrExternal.DtLocations != null)
                {
                    foreach (FastRow dr in this.TableAttrExternal.DtLocations.Rows)
                    {
                        n++;
                        if (n > 1) { sBuilder.AppendLine(","); }
                        // Unlike create, the directory is always written and quoted here, even
                        // when it is empty.
                        sBuilder.Append(DoeUtils.QuoteSql(readField(dr, "DIRECTORY_NAME", "").ToString()) + ":'" + readField(dr, "LOCATION", "").ToString().Trim().Replace("'", "''") + "'");
                    }
                }
                sBuilder.AppendLine(");");
            }
            // Directory, reject limit and access parameters each get their own ALTER TABLE when
            // changed.
            if (this._attrExternal.DefaultDirectory != this.attrExternalOrig.DefaultDirectory)
            {
                sBuilder.Append("ALTER TABLE " + this.TableNameWithSchema);
                sBuilder.AppendLine(" DEFAULT DIRECTORY " + DoeUtils.QuoteSql(this._attrExternal.DefaultDirectory) + ";");
            }
            if ((this._attrExternal.RejectLimit != this.attrExternalOrig.RejectLimit) ||
                (this._attrExternal.RejectLimitValue != this.attrExternalOrig.RejectLimitValue))
            {
                sBuilder.Append("ALTER TABLE " + this.TableNameWithSchema);
                sBuilder.AppendLine(" REJECT LIMIT " + (this._attrExternal.RejectLimit == TableEnumExternalRejectLimit.Specified ? this._attrExternal.RejectLimitValue.ToString() : "UNLIMITED") + ";");
            }
            if (this._attrExternal.OpaqueFormatSpec != this.attrExternalOrig.OpaqueFormatSpec)
            {
                sBuilder.AppendLine("ALTER TABLE " + this.TableNameWithSchema);
                sBuilder.AppendLine("ACCESS PARAMETERS (" + this._attrExternal.OpaqueFormatSpec + ");");
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// return true if locations list changed
        /// </summary>
        /// <returns></returns>
        private bool externalLocationsDiffer()
        {
            // Null location tables are replaced with empty ones on both the live object and the
            // baseline, so the comparison never dereferences null.
            bool result = false;
            if (this._attrExternal.DtLocations == null)
                this._attrExternal.DtLocations = new FastTable();
            if (attrExternalOrig.DtLocations == null)
                attrExternalOrig.DtLocations = new FastTable();
            // A different row count counts as a change. Otherwise rows are compared by position,
            // so reordering the same locations also counts as a change.
            if (this._attrExternal.DtLocations.Rows.Count != attrExternalOrig.DtLocations.Rows.Count)
            {
                result = true;
            }
            else
            {
                for (int i = 0; i < this._attrExternal.DtLocations.Rows.Count; i++)
                {
                    FastRow dr = this._attrExternal.DtLocations.Rows[i];
                    FastRow drOrig = attrExternalOrig.DtLocations.Rows[i];
                    if (dr["LOCATION"].ToString() != drOrig["LOCATION"].ToString())
                        result = true;
                    if (dr["DIRECTORY_NAME"].ToString() != drOrig["DIRECTORY_NAME"].ToString())
                        result = true;
                    if (result == true)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// get queue text for alter
        /// </summary>
        /// <returns></returns>
        private string alterQueue()
        {
            StringBuilder sBuilder = new StringBuilder();
            // ALTER_QUEUE_TABLE is written when an instance number or the queue comment changes,
            // with only the changed parameters added after queue_table.
            if (this.TableAttrQueue.PrimaryInstance != attrQueueOrig.PrimaryInstance ||
                this.TableAttrQueue.SecondaryInstance != attrQueueOrig.SecondaryInstance ||
                this.TableAttrQueue.TableComment != attrQueueOrig.TableComment)
            {
                sBuilder.AppendLine("BEGIN");
                sBuilder.AppendLine("DBMS_AQADM.ALTER_QUEUE_TABLE");
                sBuilder.AppendLine("(");
                sBuilder.Append("queue_table   => '" + this.TableNameWithSchema + "'");
                if (this.TableAttrQueue.PrimaryInstance != attrQueueOrig.PrimaryInstance)
                {
                    sBuilder.AppendLine(",");
                    sBuilder.Append("primary_instance   => '" + this.TableAttrQueue.PrimaryInstance.ToString() + "'");
                }
                if (this.TableAttrQueue.SecondaryInstance != attrQueueOrig.SecondaryInstance)
                {
                    sBuilder.AppendLine(",");
                    sBuilder.Append("secondary_instance => '" + this.TableAttrQueue.SecondaryInstance.ToString() + "'");
                }
                if (this.TableAttrQueue.TableComment != this._tableAttrsOriginal.TableComment)
                {
                    sBuilder.AppendLine(",");
                    sBuilder.Append("comment            => '" + this.TableAttrQueue.TableComment.ToString().Replace("'", "''") + "'");
                }
                sBuilder.AppendLine(");");
                sBuilder.AppendLine("END;");
                sBuilder.AppendLine("/");
            }
            // MIGRATE_QUEUE_TABLE is written only when compatibility changes to a value other than
            // Default.
            if (this.TableAttrQueue.Compatibility != attrQueueOrig.Compatibility && this.TableAttrQueue.Compatibility != TableEnumOracleCompatibilityVersion.Default)
            {
                sBuilder.AppendLine("BEGIN");
                sBuilder.AppendLine("DBMS_AQADM.MIGRATE_QUEUE_TABLE");
                sBuilder.AppendLine("(");
                sBuilder.AppendLine("queue_table   => '" + this.TableNameWithSchema + "',");
                sBuilder.Append("compatible    => '");
                if (this.TableAttrQueue.Compatibility == TableEnumOracleCompatibilityVersion.Oracle10)
                {
                    sBuilder.Append("10.0");
                }
                if (this.TableAttrQueue.Compatibility == TableEnumOracleCompatibilityVersion.Oracle8_0)
                {
                    sBuilder.Append("8.0");
                }
                if (this.TableAttrQueue.Compatibility == TableEnumOracleCompatibilityVersion.Oracle8_1)
                {
                    sBuilder.Append("8.1");
                }
                sBuilder.AppendLine("'");
                sBuilder.AppendLine(");");
                sBuilder.AppendLine("END;");
                sBuilder.AppendLine("/");
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// get partition structure text for alter
        /// </summary>
        /// <returns></returns>
        private string alterPartition()
        {
            // Partition alter text comes from the partition attributes, given the object kind,
            // schema and table name.
            return this.TableAttrPartition.GetAlterSQL("TABLE", this.SchemaName, this.TableName);
        }

        /// <summary>
        /// same string without quotas and not case sensitive compare
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static bool StrEqual(string str1, string str2)
        {
            // Unquoted names are upper-cased, so "emp " and "EMP" match. Names wrapped in double
            // quotes go through DoeUtils.UnquoteSql instead and keep their case. Null input throws
            // on Trim.
            bool quoted1 = false;
            bool quoted2 = false;
            string newStr1 = str1.Trim();
            string newStr2 = str2.Trim();

            if (newStr1.StartsWith("\"") && newStr1.EndsWith("\""))
                quoted1 = true;
            if (newStr2.StartsWith("\"") && newStr2.EndsWith("\""))
                quoted2 = true;

            if (quoted1 == true)
            {
                newStr1 = DoeUtils.UnquoteSql(newStr1);
            }
            else
            {
                newStr1 = newStr1.ToUpper();
            }
            if (quoted2 == true)
            {
                newStr2 = DoeUtils.UnquoteSql(newStr2);
            }
            else
            {
                newStr2 = newStr2.ToUpper();
            }
            return newStr1 == newStr2;
        }


        /// <summary>
        /// get size in specifed unit
        /// </summary>
        /// <param name="size"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string ConvertSizeToString(int size, EnumStorageUnit unit)
        {
            // Gigabytes are written as megabytes. Size 2 in Gigabyte gives "2048M", 5 in Megabyte
            // gives "5M", and any other unit gives "5K".
            string res = "";
            int sizeMb = size * 1024;
            if (unit == EnumStorageUnit.Gigabyte)
            {
                res = sizeMb.ToString() + "M";
            }
            else if (unit == EnumStorageUnit.Megabyte)
            {
                res = size.ToString() + "M";
            }
            else
            {
                res = size.ToString() + "K";
            }
            return res;
        }

        /// <summary>
        /// quote name if needs
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string SmartQuoteStr(string str)
        {
            // Text already wrapped in double quotes, after trimming, is returned unchanged.
            // Anything else goes through DoeUtils.QuoteSql.
            if (str.Trim().StartsWith("\"") && str.Trim().EndsWith("\""))
            {
                return str;
            }
            return Quest.Toad.Oracle.Doe.Utils.DoeUtils.QuoteSql(str);
        }

        private static string quoteSqlOnOff(string str, bool onOff)
        {
            // true quotes with DoeUtils.QuoteSql, and false unquotes with DoeUtils.UnquoteSql.
            if (onOff == true)
                return DoeUtils.QuoteSql(str);
            else
                return DoeUtils.UnquoteSql(str);
        }
        private static string quoteSqlNamesListOnOff(string str, bool onOff)
        {
            // The list is split, each entry is quoted or unquoted, and the result is rejoined with
            // ", ". A null or empty list gives an empty string.
            ArrayList arr = TableAttributes.StrListToArray(str);
            for (int i = 0; i < arr.Count; i++)
            {
                if (arr[i] != null)
                {
                    arr[i] = quoteSqlOnOff(arr[i].ToString(), onOff);
                }
            }
            return TableAttributes.ArrayToStrList(arr);
        }
        /// <summary>
        /// parse string to array by delimiters ","
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static ArrayList StrListToArray(string source)
        {
            // Splits on commas and trims each item, keeping empty items. " a , b ,," gives "a",
            // "b", "", "". Null or empty input gives an empty list.
            ArrayList arr = new ArrayList();
            if (source != null && source.Length > 0)
            {
                string[] s_arr = source.Split(new char[] { ',' });
                if (s_arr != null && s_arr.Length != 0)
                {
                    for (int i = 0; i < s_arr.Length; i++)
                    {
                        arr.Add(s_arr[i].Trim());
                    }
                }
            }
            return arr;
        }
        /// <summary>
        /// united string with delimiters ","
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static string ArrayToStrList(ArrayList arr)
        {
            // Joins the items with ", ", writing null items as empty text. An empty or null list
            // gives an empty string.
            StringBuilder sB = new StringBuilder();
            if (arr != null)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    string itemText;
                    if (arr[i] != null)
                        itemText = arr[i].ToString();
                    else
                        itemText = string.Empty;
                    if (i == 0)
                    {
                        sB.Append(itemText);
                    }
                    else
                    {
                        sB.Append(", ").Append(itemText);
                    }
                }
            }
            return sB.ToString();
        }

        internal bool CheckAllConstraint()
        {
            // Returns false at the first constraint that fails CheckColumnsInConstrains, and true
            // for an empty list.
            foreach (AttrConstraint attrconst in _arrConstraints)
            {
                if(!attrconst.CheckColumnsInConstrains())
                {
                    return false;
                }
            }
            return true;
        }
    }
    #endregion Методы для получения SQL-строк
}
