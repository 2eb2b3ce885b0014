/*
 * Builds Oracle partitioning DDL for a table or index from a list of partition records, and
 * exposes the partitioning settings to a property grid. Setters for columns, type, naming mode and
 * quantity raise a properties-updated notification when they accept a new value, while
 * PropertyFilter and ForceReadOnly hide or lock grid rows according to the current type and mode.
 * GetCreateSQL assembles the PARTITION BY clause and hands hash-by-quantity, user-named hash and
 * subpartition bodies to private helpers; GetCreateIndexSQL reuses it for GLOBAL indexes or builds
 * its own LOCAL list. GetAlterSQL compares each record with its original record, and the parent's
 * subpartition template with its saved copy, and emits ALTER statements in a fixed section order.
 * Static helpers handle identifier quoting, Oracle-style name comparison and comma-separated
 * lists.
 */
#region Imports

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Index;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Oracle.Doe.Partitions.Enums;


#endregion Imports

namespace Quest.Toad.Oracle.Doe.Partitions
{
    /// <summary>
    /// Contains oracle partioning tasks
    /// </summary>
    public sealed class AttrPartition : GlobalizedObject
    {
        #region Constants & Variables

        /// <summary>
        /// Supplies the table's column list for the column editors and the shared subpartition
        /// template used by GetCreateSQL and GetAlterSQL; those members read it directly, so it
        /// must be set before they run, and Copy hands the same parent to the new object.
        /// </summary>
        private AttrPartitionParentObject _parentAttrs;
        /// <summary>
        /// Column text as returned by the column editor, inserted verbatim between parentheses
        /// after PARTITION BY; the subpartition column text works the same way, and while it is
        /// empty GetCreateSQL writes no SUBPARTITION BY section at all.
        /// </summary>
        private string _partitionColumns = string.Empty;
        private string _subpartitionColumns = string.Empty;

        // Parameters of the task:
        private int _quantity;
        /// <summary>
        /// With Hash partitioning, SystemNamed makes GetCreateSQL emit a bare "PARTITIONS n"
        /// clause, while UserNamed lists each partition by name.
        /// </summary>
        private EnumPartitionNameGenerationMode _nameGenerationMode = EnumPartitionNameGenerationMode.SystemNamed;
        /// <summary>
        /// Selects RANGE, HASH or LIST in the generated DDL and drives which grid rows are visible;
        /// a value outside those three is written as " ?" by GetCreateSQL.
        /// </summary>
        private EnumPartitionType _partitionsType;
        private EnumSubPartitionType _subPartitionsType = EnumSubPartitionType.Hash;

        /// <summary>
        /// Holds AttrPartitionRecord items; the foreach loops in this class cast each element to
        /// that type, and every record carries the flags and OriginalPartRecord that GetAlterSQL
        /// compares against.
        /// </summary>
        private ArrayList _partitionsList;
        /// <summary>
        /// This class only creates this list and exposes it through PartitionsListOrig; it never
        /// adds to or reads from it itself.
        /// </summary>
        private ArrayList _partitionsListOrig;

        #endregion Constants & Variables

        #region Constructors

        /// <summary>
        /// Starts with two empty lists and the default field values; the parent is stored exactly
        /// as given.
        /// </summary>
        public AttrPartition(AttrPartitionParentObject parentAttrs)
        {
            _parentAttrs = parentAttrs;
            _partitionsList = new ArrayList();
            _partitionsListOrig = new ArrayList();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Makes a shallow copy: the new object shares the same partition list instance, so adding,
        /// removing or editing records is seen by both, while the copy's PartitionsListOrig is the
        /// fresh empty list from the constructor. Fields are assigned directly, so no change
        /// notification fires and the Quantity confirmation dialog is not shown.
        /// </summary>
        public AttrPartition Copy() {
          AttrPartition ap = new AttrPartition(this.ParentAttributes);
          ap._nameGenerationMode = this._nameGenerationMode;
          ap._partitionColumns = this._partitionColumns;
          ap._partitionsList = this._partitionsList;
          ap._partitionsType = this._partitionsType;
          ap._quantity = this._quantity;
          ap._subpartitionColumns = this._subpartitionColumns;
          ap._subPartitionsType = this._subPartitionsType;
          return ap;
        }

        [Browsable(false)]
        public AttrPartitionParentObject ParentAttributes
        {
            get { return _parentAttrs; }
        }

        /// <summary>
        /// Unlike the other setters below, this one neither compares the old and new values nor
        /// raises a properties-updated notification.
        /// </summary>
        [Browsable(false)]
        public EnumSubPartitionType SubPartitionsType
        {
            get { return _subPartitionsType; }
            set
            {
                _subPartitionsType = value;
            }
        }

        /// <summary>
        /// Columns by wich table is partitioned.
        /// </summary>
        [Browsable(false)]
        public string PartitionColumns
        {
            get { return _partitionColumns; }
            set
            {
                // Only a real change notifies, so re-assigning the same text (for example when the
                // editor closes without edits) does not call OnPropertiesUpdated.
                if (_partitionColumns != value)
                {
                    _partitionColumns = value;
                    notifyAboutChanges();
                }
            }
        }

        [Browsable(false)]
        public int SubpartitionsCounter
        {
            // Sums the explicitly listed subpartitions of every partition; a partition whose list
            // is null adds nothing, and hash subpartitions given only by Quantity count as zero.
            // Example: three partitions with 2, null and 4 records give 6. GetAlterSQL uses this
            // total to choose between MOVE PARTITION and MODIFY DEFAULT ATTRIBUTES.
            get 
            {
                int value = 0;
                foreach (AttrPartitionRecord part in this._partitionsList)
                {
                    // PartitionSubPart itself is dereferenced without a check, so each record is
                    // expected to carry one.
                    if (part.PartitionSubPart.SubPartitionsList != null)
                    {
                        value = value + part.PartitionSubPart.SubPartitionsList.Count;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Columns by wich table is partitioned browsable.
        /// </summary>
        [PropertyOrder(10)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Partition Columns")]
        [Editor(typeof (ColumnEnrolmentEditor), typeof (UITypeEditor))]
        public EditorData PartitionColumnsBrowsable
        {
          get {
                // Builds a new EditorData on every read, holding the current column text, every
                // table column as a string and the localized titles for the two-list selection
                // editor; edits come back through the setter.
                ArrayList srcList = new ArrayList();
                EditorData ed = new EditorData(this.PartitionColumns);
                ed.ObjectValue = this.PartitionColumns;
                // We need a list of (full) column names from the table
                foreach (ColumnObject column in this._parentAttrs.ParentObjectColumnsList) {
                  srcList.Add(column.ToString());
                }
                ed.ValuesList = srcList;
                ed.CommonTitle = Global.GetString("Select columns");
                ed.Title1 = Global.GetString("Source columns:");
                ed.Title2 = Global.GetString("Destination columns:");
                return ed;
            }
            set
            {
                // Stores the string form of the editor result through PartitionColumns, so the
                // notification fires only when the text actually changed.
                this.PartitionColumns = value.ToString();
            }
        }


        /// <summary>
        /// Columns by wich subpartitions is partitioned.
        /// </summary>
        [Browsable(false)]
        public string SubpartitionColumns
        {
            get { return _subpartitionColumns; }
            set
            {
                if (_subpartitionColumns != value)
                {
                    _subpartitionColumns = value;
                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Visible only while PartitionsType is Range, as decided in calculatePropertyVisible.
        /// </summary>
        [PropertyOrder(20)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Subpartition Columns")]
        [Editor(typeof (ColumnEnrolmentEditor), typeof (UITypeEditor))]
        public EditorData SubpartitionColumnsBrowsable
        {
          get {
                ArrayList srcList = new ArrayList();
                EditorData ed = new EditorData(this.SubpartitionColumns);
                ed.ObjectValue = this.SubpartitionColumns;
                // We need a list of column names from the table
                foreach (ColumnObject column in this._parentAttrs.ParentObjectColumnsList) {
                  // Unlike the partition column editor, this list holds the ColumnObject instances
                  // themselves rather than their string forms.
                  srcList.Add(column);
                }
                ed.ValuesList = srcList;
                ed.CommonTitle = Global.GetString("Select columns");
                ed.Title1 = Global.GetString("Source columns:");
                ed.Title2 = Global.GetString("Destination columns:");
                return ed;
            }
            set
            {
                // Routed through SubpartitionColumns so that an unchanged value raises no
                // notification.
                this.SubpartitionColumns = value.ToString();
            }
        }


        /// <summary>
        /// Partition Type
        /// </summary>
        [PropertyOrder(30)]
        [GlobalizedCategory("Options")]
        [GlobalizedName("Partition Type")]
        public EnumPartitionType PartitionsType
        {
            get { return _partitionsType; }
            set
            {
                // Changing the type also changes which rows PropertyFilter reports as visible;
                // visibility is recomputed on each query, and the notification is the only signal
                // raised here.
                if (_partitionsType != value)
                {
                    _partitionsType = value;
                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Name Generation Mode
        /// </summary>
        [PropertyOrder(40)]
        [GlobalizedCategory("Options")]
        [GlobalizedName("Name generation mode")]
        public EnumPartitionNameGenerationMode NameGenerationMode
        {
            get { return _nameGenerationMode; }
            set
            {
                if (_nameGenerationMode != value)
                {
                    _nameGenerationMode = value;
                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Quantity
        /// </summary>
        [PropertyOrder(50)]
        [GlobalizedCategory("Options")]
        [GlobalizedName("Quantity")]
        public int Quantity
        {
            get { return _quantity; }
            set
            {
              // Starts as Yes so that values at or below BrowserSettings.Instance.WarnCount are
              // accepted without a prompt. Above it a Yes/No confirmation is shown, and only Yes
              // or OK stores the value; any other answer keeps the old quantity and raises
              // nothing. Example: WarnCount 100 and value 500 show the dialog, and No leaves
              // Quantity unchanged.
              DialogResult result = DialogResult.Yes;
              if (value > BrowserSettings.Instance.WarnCount)
              {
                result = ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.GetString("Confirm"),
                  Global.GetString("You have entered a bulk of partitions. It can lead to high loading of a database server and unstable work of the application because of high expenditure of memory. Do You want to continue?"));
              }
              // There is no equality check and no lower bound here, so re-entering the same number
              // notifies again and zero or negative values are stored as given.
              if (DialogResult.Yes == result || DialogResult.OK == result) 
              {
                _quantity = value;
                notifyAboutChanges();
              }
            }
        }

        [Browsable(false)]
        public ArrayList PartitionsList
        {
            // Returns the live list, not a copy, so callers add and edit partition records through
            // it directly.
            get { return _partitionsList; }
        }

        [Browsable(false)]
        public ArrayList PartitionsListOrig
        {
          get { return _partitionsListOrig; }
        }

        #endregion Properties
        #region Methods

        private void notifyAboutChanges()
        {
            // Passes null as the event arguments; listeners only learn that something changed, not
            // which property.
            OnPropertiesUpdated(this, null);
        }

        /// <summary>
        /// Maps a property name to its grid visibility: Quantity needs Hash with SystemNamed
        /// naming, NameGenerationMode needs Hash, the subpartition column editor needs Range, and
        /// any other name is visible. The names are matched as plain strings, so renaming a
        /// property without updating this switch leaves it always visible.
        /// </summary>
        private bool calculatePropertyVisible(string propertyName)
        {
            bool visible = true;

            switch (propertyName)
            {
                case "SubpartitionColumnsBrowsable":
                    visible = (PartitionsType == EnumPartitionType.Range);
                    break;
                case "HashPartitionType":
                    visible = (PartitionsType == EnumPartitionType.Hash);
                    break;
                case "Quantity":
                    visible = ((PartitionsType == EnumPartitionType.Hash) && (NameGenerationMode == EnumPartitionNameGenerationMode.SystemNamed));
                    break;
                case "NameGenerationMode":
                    visible = (PartitionsType == EnumPartitionType.Hash);
                    break;
                default:
                    visible = true;
                    break;
            }

            return visible;
        }

        /// <summary>
        /// return the SQL from created table for DDL command.
        /// </summary>
        public string GetCreateSQL() {
          // hasSubPart records whether any partition produced subpartition text; together with the
          // template record count it decides whether a SUBPARTITION BY header is written.
          bool hasSubPart = false;
          StringBuilder allTextPartition = new StringBuilder();
          EnumSubPartitionType subPartitionsType = EnumSubPartitionType.Hash;
          // A null or empty partition list produces an empty result, with no PARTITION BY clause
          // at all, even for hash partitioning by quantity, which therefore needs at least one
          // record in the list.
          if (this.PartitionsList != null && this.PartitionsList.Count > 0) {
              StringBuilder textPartition = new StringBuilder();
              // The header and column list go into allTextPartition, while the partition bodies
              // are collected separately in textPartition so that a SUBPARTITION BY section can be
              // placed between them at the end.
              allTextPartition.Append("PARTITION BY");
              if (PartitionsType == EnumPartitionType.Range)  {
                  allTextPartition.Append(" RANGE");
              } else if (PartitionsType == EnumPartitionType.Hash) {
                  allTextPartition.Append(" HASH");
              } else if (PartitionsType == EnumPartitionType.List) {
                  allTextPartition.Append(" LIST");
              } else {
                  allTextPartition.Append(" ?");
              }
              allTextPartition.AppendLine(" (" + PartitionColumns + ")");
              // Both hash modes return here: no per-partition loop, no subpartition section and no
              // final newline cleanup. Example: columns "ID", Quantity 4 and tablespaces TS1 and
              // TS2 give "PARTITION BY HASH (ID)", then "PARTITIONS 4", then "STORE IN ( TS1, TS2
              // )".
              if (PartitionsType == EnumPartitionType.Hash && NameGenerationMode == EnumPartitionNameGenerationMode.SystemNamed) {
                  return allTextPartition.AppendLine(this.CreateHashPartitionByQuantity()).ToString();
              } else if (PartitionsType == EnumPartitionType.Hash && NameGenerationMode == EnumPartitionNameGenerationMode.UserNamed) {
                return allTextPartition.AppendLine(this.CreateUserNamedHashPartition()).ToString();;
              }
              // From here on only Range, List or an unrecognised type remains, and each partition
              // gets its own PARTITION line inside one pair of parentheses.
              textPartition.AppendLine("(");
              for (int i = 0; i < this.PartitionsList.Count; i++) {
                  // Before partition i is appended, the previous text is normalized so that it
                  // ends in exactly one "\n"; inserting at Length - 1 then puts the comma just
                  // before that newline. Example: "PARTITION P1 VALUES LESS THAN ( 10 ) \n"
                  // becomes "... ( 10 ) ,\n".
                  if (i > 0) {
                      // Add a comma to end of previous Range partition
                      string workStr = RemoveUnnecessaryNewlines(textPartition.ToString());
                      textPartition.Remove(0, textPartition.Length);
                      textPartition.Append(workStr).Insert((textPartition.Length - 1), ",");
                  }
                  // The list is expected to hold only AttrPartitionRecord items; the properties of
                  // the cast result are used directly below.
                  AttrPartitionRecord partition = this.PartitionsList[i] as AttrPartitionRecord;
                  // Example output line: name P1 with bound 100 under Range gives "PARTITION P1
                  // VALUES LESS THAN ( 100 ) "; under List the keyword is just VALUES, and for any
                  // other type it is left empty.
                  string partitionType = string.Empty;
                  if (PartitionsType == EnumPartitionType.Range) {
                      partitionType = "VALUES LESS THAN";
                  }
                  else if (PartitionsType == EnumPartitionType.List) {
                      partitionType = "VALUES";
                  }
                  textPartition.AppendLine(string.Format("PARTITION {0} {1} ( {2} ) ",
                      partition.PartitionName, partitionType, partition.UpperBound));
                  if (PartitionsType != EnumPartitionType.Hash) {
                      // STORAGE: --------------------------------
                      string storageStr = partition.StoragePhysical.GetCreateSql();
                      // Storage text of five characters or fewer is treated as empty and not
                      // written.
                      if (storageStr != null && storageStr.Length > 5) {
                          textPartition.AppendLine(storageStr);
                      }
                  }
                  // Two subpartition forms are produced. A system-named hash subpartition with a
                  // positive Quantity and no explicit records gives "SUBPARTITIONS n"; otherwise
                  // any explicit records are rendered by CreateHashSubPartition or, for every
                  // non-hash type, by CreateListSubPartition. Zero quantity with no records adds
                  // nothing.
                  if (partition.PartitionSubPart.SubPartitionsType == EnumSubPartitionType.Hash &&
                      partition.PartitionSubPart.NameGenerationMode == EnumPartitionNameGenerationMode.SystemNamed &&
                      (partition.PartitionSubPart.SubPartitionsList==null || partition.PartitionSubPart.SubPartitionsList.Count<1) && 
                      partition.PartitionSubPart.Quantity > 0) {
                      textPartition.AppendLine(string.Format("SUBPARTITIONS {0}", partition.PartitionSubPart.Quantity.ToString()));
                      hasSubPart = true;
                      subPartitionsType = partition.PartitionSubPart.SubPartitionsType;
                  }
                  else if (partition.PartitionSubPart.SubPartitionsList != null
                      && partition.PartitionSubPart.SubPartitionsList.Count > 0) {
                      string sqlSubPart = string.Empty;
                      if (partition.PartitionSubPart.SubPartitionsType == EnumSubPartitionType.Hash)  {
                          sqlSubPart = this.CreateHashSubPartition(partition.PartitionSubPart);
                          subPartitionsType = partition.PartitionSubPart.SubPartitionsType;
                      }
                      else {
                          sqlSubPart = this.CreateListSubPartition(partition.PartitionSubPart);
                      }
                      // A helper returns an empty string when no record qualifies (for example
                      // when every name is blank), and in that case hasSubPart is not set.
                      if (sqlSubPart.Length > 0) {
                          hasSubPart = true;
                          textPartition.AppendLine(sqlSubPart.TrimEnd());
                      }
                  }
              }
              // The SUBPARTITION BY section needs subpartition columns, plus either some partition
              // that produced subpartition text or a non-empty parent template. Its HASH or LIST
              // keyword comes from the parent template, not from the individual partitions, and it
              // is appended before the partition bodies.
              if (this.SubpartitionColumns.Length > 0) {
                  // Present subpartition information
                  if ( hasSubPart || this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count>0 ) {
                      // Present subpartition template or extended definition of additional specifed subpartitons
                      Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartition subTemplate = this._parentAttrs.AttrSubPartitionTemplate;
                      allTextPartition.Append("SUBPARTITION BY");
                      if (subTemplate.SubPartitionsType == EnumSubPartitionType.Hash) {
                          allTextPartition.Append(" HASH");
                      }
                      else  {
                          allTextPartition.Append(" LIST");
                      }
                      allTextPartition.AppendLine(" (" + SubpartitionColumns + ")");
                      // Example template text: "SUBPARTITION TEMPLATE", then "(SUBPARTITION A
                      // VALUES ( 1 ) TABLESPACE T1," and "SUBPARTITION B)". VALUES is written only
                      // for a List template, and both SubPartValue and TablespaceName are trimmed,
                      // so they must not be null.
                      if (subTemplate.SubpartitionRecordList.Count>0) {
                          allTextPartition.AppendLine("SUBPARTITION TEMPLATE");
                          allTextPartition.Append("(");
                          for (int i = 0; i < subTemplate.SubpartitionRecordList.Count; i++) {
                              Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord sub = ((Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord)(subTemplate.SubpartitionRecordList[i]));
                              if ( i>0 ) {
                                  allTextPartition.AppendLine(",");
                              }
                              allTextPartition.Append(string.Format("SUBPARTITION {0}", sub.SubPartSuffixName));
                              if (!string.IsNullOrEmpty(sub.SubPartValue.Trim()) && subTemplate.SubPartitionsType == EnumSubPartitionType.List) {
                                  allTextPartition.Append(string.Format(" VALUES ( {0} )", sub.SubPartValue.Trim()));
                              }
                              if (!string.IsNullOrEmpty(sub.TablespaceName.Trim())) {
                                  allTextPartition.Append(string.Format(" TABLESPACE {0}", sub.TablespaceName.Trim()));
                              }
                          }
                          allTextPartition.AppendLine(")");
                      }
                  }
              }
              // One trailing newline is cut from the bodies so that the closing parenthesis, which
              // AppendLine puts on the next line, does not leave a blank line before it.
              allTextPartition.AppendLine(CutTailIfEqual(textPartition.ToString(), Environment.NewLine));
              allTextPartition.AppendLine(")");
          }
          hasSubPart = false;
          // The result is returned with every carriage return removed and doubled line feeds
          // collapsed, so it uses bare "\n" line ends.
          return RemoveUnnecessaryNewlines(allTextPartition.ToString());
        }

        /// <summary>
        /// Global prefixes the full table clause from GetCreateSQL with "GLOBAL" (the uppercased
        /// enum name) and a trailing "\n". Local builds its own list of partition names without
        /// bounds, and any other value of the enum returns an empty string.
        /// </summary>
        public string GetCreateIndexSQL(IndexPartitionEnum indexPartition)
        {
            if (indexPartition == IndexPartitionEnum.Global)
            {
                return string.Format("{0} {1}\n", indexPartition.ToString().ToUpper(), GetCreateSQL());
            }
            else if (indexPartition == IndexPartitionEnum.Local)
            {
                StringBuilder allTextPartition = new StringBuilder();
                if (this.PartitionsList != null && this.PartitionsList.Count > 0) {
                    StringBuilder textPartition = new StringBuilder();
                    allTextPartition.Append("LOCAL ");
                    // A system-named hash index returns "LOCAL " followed by the PARTITIONS and
                    // STORE IN text, with no partition list.
                    if (PartitionsType == EnumPartitionType.Hash && NameGenerationMode == EnumPartitionNameGenerationMode.SystemNamed) {
                        return allTextPartition.AppendLine(this.CreateHashPartitionByQuantity()).ToString();
                    }
                    // Partitions are listed by name only; their bounds follow the table's
                    // partitioning, so only storage and subpartitions are added.
                    textPartition.AppendLine("(");
                    for (int i = 0; i < this.PartitionsList.Count; i++) {
                        if (i > 0) {
                            // Same comma technique as in GetCreateSQL: the previous text is
                            // normalized to end in "\n" and the comma is inserted just before it.
                            string workStr = RemoveUnnecessaryNewlines(textPartition.ToString());
                            textPartition.Remove(0, textPartition.Length);
                            textPartition.Append(workStr).Insert((textPartition.Length - 1), ",");
                        }
                        AttrPartitionRecord partition = this.PartitionsList[i] as AttrPartitionRecord;
                        if (partition != null)  {
                            textPartition.AppendLine(string.Format("PARTITION {0}", partition.PartitionName));
                        }
                        // STORAGE: --------------------------------
                        string storageStr = partition.StoragePhysical.GetCreateSql();
                        if (storageStr != null && storageStr.Length > 5){
                            textPartition.AppendLine(storageStr);
                        }
                        // Explicit subpartitions are always rendered through
                        // CreateListSubPartition here, whatever their type.
                        if (partition.PartitionSubPart.SubPartitionsList != null
                            && partition.PartitionSubPart.SubPartitionsList.Count > 0) {
                            string sqlSubPart = this.CreateListSubPartition(partition.PartitionSubPart);
                            if (sqlSubPart.Length > 0) {
                                textPartition.AppendLine(sqlSubPart.TrimEnd());
                            }
                        }
                    }
                    allTextPartition.AppendLine(CutTailIfEqual(textPartition.ToString(), Environment.NewLine));
                    allTextPartition.AppendLine(")");
                }
                // Returns an empty string when the partition list is empty, after the same newline
                // cleanup as the table clause.
                return RemoveUnnecessaryNewlines(allTextPartition.ToString());
            }

            return string.Empty;
        }

        private string CreateSubPartitionsTemplateByQuantity(Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartition subpartTemplate)
        {
            StringBuilder sb = new StringBuilder(string.Empty, 40);
            string storeIn = string.Empty;
            StringBuilder tablespaceList = new StringBuilder();
            int subPartitionTablespaceCounter = 0;
            ArrayList subPartitions = subpartTemplate.SubpartitionRecordList;
            for (int i = 0; i < subPartitions.Count; i++)
            {
                Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord subpartitionTableSpaceName =
                    subPartitions[i] as Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord;
                if (subpartitionTableSpaceName != null && !string.IsNullOrEmpty(subpartitionTableSpaceName.TablespaceName.Trim()))
                {
                    subPartitionTablespaceCounter = subPartitionTablespaceCounter + 1;
                    if (subPartitionTablespaceCounter > 1)
                    {
                        tablespaceList.Append(", ");
                    }
                    tablespaceList.Append(subpartitionTableSpaceName.TablespaceName.Trim());
                }
            }
            storeIn = tablespaceList.ToString().ToString();
            if (storeIn.Length > 1)
            {
                storeIn = string.Format("STORE IN ( {0} )", storeIn);
            }
            sb.AppendLine(string.Format("PARTITIONS {0}", subpartTemplate.Quantity));
            sb.Append(storeIn);
            return sb.ToString();
        }

        /// <summary>
        /// Joins the trimmed, non-blank tablespace names of the records with ", " into a STORE IN
        /// clause and writes "PARTITIONS" with Quantity on the line before it. The number of
        /// records does not have to match Quantity. Example: records with TS1, blank and TS2 and
        /// Quantity 4 give "PARTITIONS 4" followed by "STORE IN ( TS1, TS2 )"; without tablespaces
        /// only the PARTITIONS line is returned.
        /// </summary>
        private string CreateHashPartitionByQuantity()
        {
            StringBuilder sb = new StringBuilder(string.Empty, 40);
            string storeIn = string.Empty;
            int subPartitionTablespaceCounter = 0;
            StringBuilder tablespaceList = new StringBuilder();
            for (int i = 0; i < this.PartitionsList.Count; i++)
            {
                AttrPartitionRecord subPart = this.PartitionsList[i] as AttrPartitionRecord;
                // TablespaceName is trimmed before the check, so every record must have a non-null
                // value.
                if (subPart != null && !string.IsNullOrEmpty(subPart.TablespaceName.Trim()))
                {
                    subPartitionTablespaceCounter = subPartitionTablespaceCounter + 1;
                    if (subPartitionTablespaceCounter > 1)
                    {
                        tablespaceList.Append(", ");
                    }
                    tablespaceList.Append(subPart.TablespaceName.Trim());
                }
            }
            storeIn = tablespaceList.ToString();
            if (storeIn.Length > 1) {
                storeIn = string.Format("STORE IN ( {0} )", storeIn);
            }
            sb.AppendLine(string.Format("PARTITIONS {0}", this.Quantity));
            sb.Append(storeIn);
            return sb.ToString();
        }


        /// <summary>
        /// Writes one PARTITION entry per record in list order, separated by ",\n", using "\n" line
        /// ends rather than Environment.NewLine. A blank name gives a bare PARTITION keyword. The
        /// TABLESPACE line is written only when the record's TablespaceName is non-blank, but its
        /// value is taken from StoragePhysical.Tablespace. Example: P1 on TS1 and P2 without one
        /// give "(\nPARTITION P1\nTABLESPACE TS1,\nPARTITION P2\n)\n".
        /// </summary>
        private string CreateUserNamedHashPartition()  {
            StringBuilder partitionClause = new StringBuilder(string.Empty, 40);
            partitionClause.Append("(\n");
            for (int i = 0; i < this.PartitionsList.Count; i++) {
                AttrPartitionRecord subPart = this.PartitionsList[i] as AttrPartitionRecord;
                if (subPart != null) {
                    if (!string.IsNullOrEmpty(subPart.PartitionName.Trim())) {
                        partitionClause.Append(string.Format("PARTITION {0}", subPart.PartitionName));
                    }
                    else {
                        partitionClause.Append(string.Format("PARTITION"));
                    }
                    if (!string.IsNullOrEmpty(subPart.TablespaceName.Trim())) {
                        partitionClause.Append(string.Format("\nTABLESPACE {0}", subPart.StoragePhysical.Tablespace));
                    }
                    // A comma follows every record except the last, and the last one is followed
                    // by a plain newline.
                    if (this.PartitionsList.Count > 1 && i<(this.PartitionsList.Count-1)) {
                        partitionClause.Append(",\n");
                    }
                    else if (i == (this.PartitionsList.Count - 1)) {
                        partitionClause.Append("\n");
                    }
                }
            }
            partitionClause.Append(")\n");
            return partitionClause.ToString();
        }

        /// <summary>
        /// Has two modes. System-named: counts the records that have a tablespace, lets a positive
        /// Quantity replace that count, and writes "SUBPARTITIONS n" plus a STORE IN list joined by
        /// commas without spaces; a final count of zero returns an empty string. Example: Quantity
        /// 0 with TS1 and TS2 gives "SUBPARTITIONS 2" and " STORE IN ( TS1,TS2 )". User-named:
        /// lists the named subpartitions inside parentheses.
        /// </summary>
        private string CreateHashSubPartition(AttrPartitionSubPart subPartOfPartition) {
          StringBuilder storageStr = new StringBuilder(string.Empty, 60);
          if (subPartOfPartition.NameGenerationMode == EnumPartitionNameGenerationMode.SystemNamed) {
              StringBuilder tablespaceList = new StringBuilder();
              int subPartitionTablespaceCounter = 0;
              for (int i = 0; i < subPartOfPartition.SubPartitionsList.Count; i++) {
                  AttrPartitionSubPartRecord subPartitionTableSpaceName = subPartOfPartition.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                  if (subPartitionTableSpaceName != null && !string.IsNullOrEmpty(subPartitionTableSpaceName.TablespaceName.Trim())) {
                      subPartitionTablespaceCounter = subPartitionTablespaceCounter + 1;
                      if (subPartitionTablespaceCounter > 1) {
                          tablespaceList.Append(",");
                      }
                      tablespaceList.Append(subPartitionTableSpaceName.TablespaceName.Trim());
                  }
              }
              // Quantity takes precedence over the number of tablespaces, so Quantity 8 with two
              // tablespaces still gives SUBPARTITIONS 8, spread over those two.
              if (subPartOfPartition.Quantity > 0) {
                  subPartitionTablespaceCounter = subPartOfPartition.Quantity;
              }
              string storeIn = tablespaceList.ToString();
              if (!string.IsNullOrEmpty(storeIn))  {
                  storeIn = string.Format(" STORE IN ( {0} )", storeIn);
              }
              if (subPartitionTablespaceCounter>0) {
                  storageStr.AppendLine(string.Format("SUBPARTITIONS {0}", subPartitionTablespaceCounter.ToString()));
                  // When no tablespaces were given, this writes an empty line; GetCreateSQL trims
                  // trailing whitespace from the result anyway.
                  storageStr.AppendLine(storeIn);
              }
          }
          else {
              // The first pass only checks whether any record has a non-blank name, so a list with
              // all names blank returns an empty string instead of an empty "()".
              int subPartitionValuesCounter = 0;
              for (int i = 0; i < subPartOfPartition.SubPartitionsList.Count; i++) {
                  AttrPartitionSubPartRecord subPartitionTableSpaceName = subPartOfPartition.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                  if (!string.IsNullOrEmpty(subPartitionTableSpaceName.SubpartitionName.Trim())) {
                      subPartitionValuesCounter = subPartitionValuesCounter + 1;
                  }
              }
              if (subPartitionValuesCounter > 0) {
                  subPartitionValuesCounter = 0;
                  storageStr.Append("(");
                  // Records with a blank name are skipped in this second pass, and the separator
                  // counter counts only emitted entries, so no leading or doubled commas appear.
                  for (int i = 0; i < subPartOfPartition.SubPartitionsList.Count; i++) {
                      AttrPartitionSubPartRecord subPart = subPartOfPartition.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                      if (!string.IsNullOrEmpty(subPart.SubpartitionName.Trim())) {
                          subPartitionValuesCounter = subPartitionValuesCounter + 1;
                          if (subPartitionValuesCounter > 1) {
                              storageStr.AppendLine(",");
                          }
                          storageStr.Append(string.Format("SUBPARTITION {0}", subPart.SubpartitionName.Trim()));
                          if (!string.IsNullOrEmpty(subPart.TablespaceName.Trim())) {
                              storageStr.Append(string.Format(" TABLESPACE {0}", subPart.TablespaceName.Trim()));
                          }
                      }
                  }
                  storageStr.Append(")");
              }
          }
          return storageStr.ToString();
        }

        /// <summary>
        /// Uses the same two passes as the user-named hash form but adds "VALUES ( ... )" when the
        /// record has a value list, and puts the closing parenthesis on its own line. Example: S1
        /// with 'A' on T1 and S2 with 'B' give "(SUBPARTITION S1 VALUES ( 'A' ) TABLESPACE T1,"
        /// then "SUBPARTITION S2 VALUES ( 'B' )" then ")".
        /// </summary>
        private string CreateListSubPartition(AttrPartitionSubPart subPartOfPartition) {
            StringBuilder storageStr = new StringBuilder(string.Empty, 60);
            int subPartitionValuesCounter = 0;
            for (int i = 0; i < subPartOfPartition.SubPartitionsList.Count; i++) {
                AttrPartitionSubPartRecord subPartitionTableSpaceName = subPartOfPartition.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                // Only the name decides whether a record is emitted; a record with values but no
                // name is dropped from the output.
                if (!string.IsNullOrEmpty(subPartitionTableSpaceName.SubpartitionName.Trim())) {
                    subPartitionValuesCounter = subPartitionValuesCounter + 1;
                }
            }
            if (subPartitionValuesCounter > 0) {
                subPartitionValuesCounter = 0;
                storageStr.Append("(");
                for (int i = 0; i < subPartOfPartition.SubPartitionsList.Count; i++) {
                    AttrPartitionSubPartRecord subPart = subPartOfPartition.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                    if (!string.IsNullOrEmpty(subPart.SubpartitionName.Trim())) {
                        subPartitionValuesCounter = subPartitionValuesCounter + 1;
                        if (subPartitionValuesCounter > 1) {
                            storageStr.AppendLine(",");
                        }
                        storageStr.Append(string.Format("SUBPARTITION {0}", subPart.SubpartitionName.Trim()));
                        if (!string.IsNullOrEmpty(subPart.ValueList.Trim())) {
                            storageStr.Append(string.Format(" VALUES ( {0} )", subPart.ValueList.Trim()));
                        }
                        if (!string.IsNullOrEmpty(subPart.TablespaceName.Trim())) {
                            storageStr.Append(string.Format(" TABLESPACE {0}", subPart.TablespaceName.Trim()));
                        }
                    }
                }
                storageStr.AppendLine();
                storageStr.Append(")");
            }
            return storageStr.ToString();
        }

        /// <summary>
        /// return the SQL from created table for Alter command.
        /// </summary>
        public string GetAlterSQL(string objectType, string schema, string objectName) {
          // Every statement starts with this prefix on its own line, with schema and object name
          // passed through DoeUtils.QuoteSql and the object type inserted verbatim. The sections
          // run in a fixed order: drop, rename, storage, deallocate/allocate, exchange, merge,
          // split, add, template, then the subpartition drop, rename, move/values, exchange, merge
          // and split. Renames come before the statements that address partitions by their current
          // names.
          StringBuilder textAll = new StringBuilder();
          String textAlter = string.Format("ALTER {0} {1}.{2}", objectType,
              DoeUtils.QuoteSql(schema), DoeUtils.QuoteSql(objectName));

          #region 1-: - DROP PARTITION
          // A dropped partition stays in the list; only its IsDropped flag drives this statement.
          foreach (AttrPartitionRecord part in this._partitionsList) {
              if (part.IsDropped) {
                  textAll.AppendLine(textAlter);
                  textAll.AppendFormat("DROP PARTITION {0}", part.PartitionName);
                  textAll.AppendLine(";");
              }
          }
          #endregion

          #region 2-: - RENAME PARTITION
          // Records without an OriginalPartRecord, such as newly added partitions, are skipped.
          // Names are compared with StrEqual, so unquoted "p1" and "P1" count as the same name and
          // produce no rename.
          for (int i = 0; i < this._partitionsList.Count; i++) {
              AttrPartitionRecord partAct = this._partitionsList[i] as AttrPartitionRecord;
              AttrPartitionRecord partOrig = partAct.OriginalPartRecord;
              if (partAct != null && partOrig != null && !StrEqual(partAct.PartitionName, partOrig.PartitionName)) {
                  textAll.AppendLine(textAlter);
                  textAll.AppendFormat("RENAME PARTITION {0} TO {1}", partOrig.PartitionName, partAct.PartitionName);
                  textAll.AppendLine(";");
              }
          }
          #endregion

          #region 3-: - UPDATE BLOCK STORAGE CLAUSE
          // If there ARE subpartitions, at the partition level the block_storage_clause can be updated but
          // the movement of segments separately inside one partition cannot be demonstated.
          // If there are NO subpartitions, Toad executes the sequence:
          //   either: ALTER TABLE <<TableName>> MODIFY DEFAULT ATTRIBUTES FOR PARTITION <<PartitionName>> <<block_storage_clause>>
          //   or:     ALTER TABLE <<TableName>> MOVE PARTITION <<PartitionName>> <<block_storage_clause>>
          int sqbCounter = SubpartitionsCounter;
          // sqbCounter is taken once for the whole table, so if any partition has listed
          // subpartitions, every storage change uses MODIFY DEFAULT ATTRIBUTES instead of MOVE
          // PARTITION.
          for (int i = 0; i < this._partitionsList.Count; i++) {
              AttrPartitionRecord partAct = this._partitionsList[i] as AttrPartitionRecord;
              AttrPartitionRecord partOrig = partAct.OriginalPartRecord;
              // Only partitions whose physical storage differs from their original record get a
              // statement in this section.
              if (partAct != null && partOrig != null && partAct.StoragePhysical.NotEqual(partAct.OriginalPartRecord.StoragePhysical)) {
              String alterFormat = "";
              string storageSql = partAct.StoragePhysical.GetCreateSql();
              String tablespaceClause = "TABLESPACE " + partAct.StoragePhysical.Tablespace; // Under some conditions it must be added before storageSql
              if (this.PartitionsType == EnumPartitionType.Range || this.PartitionsType == EnumPartitionType.List) {
                  if (sqbCounter < 1) {
                      alterFormat = "{0} MOVE PARTITION {1}";
                  } else {
                      alterFormat = "{0} MODIFY DEFAULT ATTRIBUTES FOR PARTITION {1}";
                  }
              } else if (this.PartitionsType == EnumPartitionType.Hash && sqbCounter < 1) {
                  alterFormat = "{0} MOVE PARTITION {1}";
                  storageSql = tablespaceClause;
                  tablespaceClause = "";
              } else {
                  alterFormat = "{0} MODIFY DEFAULT ATTRIBUTES FOR PARTITION {1}";
              }
              textAll.AppendFormat(alterFormat, textAlter, partAct.PartitionName);
              textAll.AppendLine();
              // The tablespace line is added only when the storage text does not already contain
              // that exact "TABLESPACE name" string.
              if (!string.IsNullOrEmpty(tablespaceClause) && !storageSql.Contains(tablespaceClause)) {
                  // Add tablspace if it is not added in storageStr
                  textAll.AppendLine(tablespaceClause);
              }
              if (!string.IsNullOrEmpty(storageSql)) {
                  textAll.AppendLine(storageSql);
              }
            }
          }
          #endregion

          #region 4-: - DEALLOCATE UNUSED
          // Partitions with IsAdded set are skipped because they are created only later, in the
          // ADD PARTITION section, so modifying them here would address a partition that does not
          // exist yet.
          foreach (AttrPartitionRecord part in this._partitionsList) {
                  if (!part.IsAdded && part.AlterAllocateOptions != null) {
                      // Deallocate unused
                      if (part.AlterAllocateOptions.DeallocateUnusedSpace) {
                          textAll.AppendLine(textAlter);
                          textAll.AppendFormat("MODIFY PARTITION {0}", part.PartitionName).Append(Environment.NewLine);
                          textAll.Append("DEALLOCATE UNUSED");
                          // Free unused
                          if (!part.AlterAllocateOptions.FreeAllUnusedSpace && part.AlterAllocateOptions.DeallocateSize > 0) {
                              textAll.AppendFormat(" KEEP {0}", DoeUtils.GetUnitsValue(part.AlterAllocateOptions.DeallocateSize, part.AlterAllocateOptions.DeallocateUnit));
                          }
                          textAll.AppendLine(";");
                      }

                      // Allocate new extent
                      if (part.AlterAllocateOptions.AllocateNewExtent) {
                          textAll.AppendLine(textAlter);
                          textAll.AppendFormat("MODIFY PARTITION {0}", part.PartitionName).Append(Environment.NewLine);
                          textAll.Append("ALLOCATE EXTENT");
                          // Auto compute size
                          if (!part.AlterAllocateOptions.AutoComputeSize && part.AlterAllocateOptions.AllocateSize > 0) {
                              textAll.AppendFormat(" (SIZE {0})", DoeUtils.GetUnitsValue(part.AlterAllocateOptions.AllocateSize, part.AlterAllocateOptions.AllocateUnit));
                          }
                          textAll.AppendLine(";");
                      }
                  }
          }

          foreach (AttrPartitionRecord part in this._partitionsList) {
              #region 5-: Partition exchange

              if (part.IsExchanged)
              {
                  // The exceptions table is created first, with a fixed four-column layout, so
                  // that the EXCEPTIONS INTO clause below can point at it; this needs both schema
                  // and table names to be non-blank.
                  if (part.AttrPartitionExchange.CreateSpecifiedExceptionsTable &&
                      !string.IsNullOrEmpty(part.AttrPartitionExchange.ExceptionsIntoSchema.Trim()) &&
                      !string.IsNullOrEmpty(part.AttrPartitionExchange.ExceptionsIntoTable.Trim()))
                  {
                      textAll.Append("CREATE TABLE ");
                      textAll.Append(SmartQuoteStr(part.AttrPartitionExchange.ExceptionsIntoSchema));
                      textAll.Append("." + SmartQuoteStr(part.AttrPartitionExchange.ExceptionsIntoTable));
                      textAll.AppendLine("(");
                      textAll.AppendLine("row_id rowid,");
                      textAll.AppendLine("owner varchar2(30),");
                      textAll.AppendLine("table_name varchar2(30),");
                      textAll.AppendLine("constraint varchar2(30)");
                      textAll.AppendLine(");");
                  }

                  textAll.AppendLine(textAlter);
                  textAll.AppendFormat("EXCHANGE PARTITION {0}", part.PartitionName).Append(Environment.NewLine);
                  textAll.AppendFormat("WITH TABLE {0}", part.AttrPartitionExchange.WithTable).Append(Environment.NewLine);
                  // Example: with excluding indexes and no validation the statement reads
                  // "EXCHANGE PARTITION P1", "WITH TABLE T", "EXCLUDING INDEXES", "WITHOUT
                  // VALIDATION" and ends with ";".
                  if (part.AttrPartitionExchange.IndexesIncluding == EnumIndexesIncluding.Excluding)
                  {
                      textAll.AppendLine("EXCLUDING INDEXES");
                  }
                  else
                  {
                      textAll.AppendLine("INCLUDING INDEXES");
                  }

                  if (part.AttrPartitionExchange.Validation)
                  {
                      textAll.AppendLine("WITH VALIDATION");
                  }
                  else
                  {
                      textAll.AppendLine("WITHOUT VALIDATION");
                  }

                  if (part.AttrPartitionExchange.ExceptionsInto)
                  {
                      textAll.AppendFormat("EXCEPTIONS INTO {0}.{1}", SmartQuoteStr(part.AttrPartitionExchange.ExceptionsIntoSchema),
                          SmartQuoteStr(part.AttrPartitionExchange.ExceptionsIntoTable));
                      textAll.AppendLine(Environment.NewLine);
                  }

                  // The parallel option is written only together with UPDATE GLOBAL INDEXES;
                  // SpecifyValue with a value of zero or less writes nothing.
                  if (part.AttrPartitionExchange.GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update)
                  {
                      textAll.AppendLine("UPDATE GLOBAL INDEXES");
                      switch (part.AttrPartitionExchange.ParallelSpecify)
                      {
                          case EnumParallelSpecify.NoParallel:
                              textAll.AppendLine("NOPARALLEL");
                              break;
                          case EnumParallelSpecify.Parallel:
                              textAll.AppendLine("PARALLEL");
                              break;
                          case EnumParallelSpecify.SpecifyValue:
                              if (part.AttrPartitionExchange.ParallelValue > 0)
                                  textAll.AppendLine("PARALLEL " + part.AttrPartitionExchange.ParallelValue.ToString());
                              break;
                          default:
                              break;
                      }
                  }

                  textAll.AppendLine(";");
              }
              #endregion
          }

          #region 6-: - Merge Partitions
          foreach (AttrPartitionRecord part in this._partitionsList)
          {
              // Only the record named as MergePartition1 writes the statement, so a merge whose
              // two records are both marked still produces a single MERGE.
              if (!string.IsNullOrEmpty(part.MergedTo) &&
                  part.AttrMergeSplit != null && StrEqual(part.AttrMergeSplit.MergePartition1, part.PartitionName))
              {
                  textAll.AppendLine(textAlter);
                  textAll.Append("MERGE PARTITIONS ");
                  textAll.Append(part.AttrMergeSplit.MergePartition1);
                  textAll.AppendLine(", " + part.AttrMergeSplit.MergePartition2);
                  textAll.AppendFormat("INTO PARTITION {0}", part.AttrMergeSplit.ResultMergePartitionName);
                  textAll.AppendLine(Environment.NewLine);

                  // The merged partition's storage text follows INTO PARTITION; when it is empty,
                  // only the terminating ";" is written.
                  textAll.Append(part.StoragePhysical.GetCreateSql()).Append(";").Append(Environment.NewLine);
              }
              #endregion
          }
          #endregion

          #region 7-: - Split at
          foreach (AttrPartitionRecord part in this._partitionsList)
          {
              #region Split partition

              // Example: P1 split at 100 into P1A and P1B gives "SPLIT PARTITION P1 AT(100)", then
              // "INTO (PARTITION P1A,", then "PARTITION P1B);".
              if (part.IsSplitted && part.AttrMergeSplit != null)
              {
                  textAll.AppendLine(textAlter);
                  textAll.Append("SPLIT PARTITION ");
                  textAll.AppendFormat("{0} AT", part.PartitionName);
                  textAll.AppendFormat("({0})", part.AttrMergeSplit.SplitUpperBound).Append(Environment.NewLine);
                  textAll.AppendFormat("INTO (PARTITION {0},", part.AttrMergeSplit.SplitTo1).Append(Environment.NewLine);
                  textAll.AppendFormat("PARTITION {0});", part.AttrMergeSplit.SplitTo2).Append(Environment.NewLine);
              }
          }
          #endregion
          #endregion

          #region 8-: - ADD PARTITION
          foreach (AttrPartitionRecord part in this._partitionsList)
          {
              #region Add partition

              if (part.IsAdded)
              {
                  // The clause depends on the table's partition type: Range uses VALUES LESS THAN
                  // with UpperBound, List uses VALUES with the same field holding the value list,
                  // and Hash writes only an optional tablespace. Any other type writes nothing for
                  // the added record.
                  if (PartitionsType == EnumPartitionType.Range)
                  {
                      textAll.AppendLine(textAlter);
                      textAll.AppendFormat("ADD PARTITION {0}", part.PartitionName);
                      textAll.AppendFormat(" VALUES LESS THAN ({0})", part.UpperBound);
                      string sp = part.StoragePhysical.GetCreateSql();
                      if (!string.IsNullOrEmpty(sp))
                      {
                          textAll.Append(Environment.NewLine).Append(sp);
                      }
                      textAll.Append(";").Append(Environment.NewLine);
                  }
                  else if (PartitionsType == EnumPartitionType.List)
                  {
                      textAll.AppendLine(textAlter    );
                      textAll.AppendFormat("ADD PARTITION {0}", part.PartitionName);
                      textAll.AppendFormat(" VALUES ({0})", part.UpperBound);
                      string sp = part.StoragePhysical.GetCreateSql();
                      if (!string.IsNullOrEmpty(sp))
                      {
                          textAll.Append(Environment.NewLine).Append(sp);
                      }
                      textAll.Append(";").Append(Environment.NewLine);
                  }
                  else if (PartitionsType == EnumPartitionType.Hash)
                  {
                      textAll.AppendLine(textAlter);
                      textAll.AppendFormat("ADD PARTITION {0}", part.PartitionName);
                      if (!string.IsNullOrEmpty(part.TablespaceName))
                      {
                          textAll.AppendFormat(" TABLESPACE {0}", part.TablespaceName);
                      }
                      textAll.Append(";\n");
                  }
              }
          }
          #endregion
          #endregion

          #region Subpartition template procesing
          // The template counts as changed when the record counts differ or any record at the same
          // position differs in suffix, value or tablespace, compared as exact, case-sensitive
          // strings. Reordered records therefore count as a change, and the whole template is then
          // replaced.
          bool isTemplateChanged = false;
          if (this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count != this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordListOrig.Count) {
              isTemplateChanged = true;
          }
          else {
              for (int i = 0; i < this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count; i++) {
                  Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord currentRecord = ((Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord)(this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList[i]));
                  Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord origRecord = ((Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord)(this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordListOrig[i]));
                  if (currentRecord.SubPartSuffixName != origRecord.SubPartSuffixName || currentRecord.SubPartValue != origRecord.SubPartValue || currentRecord.TablespaceName != origRecord.TablespaceName) {
                      isTemplateChanged = true;
                      break;
                  }
              }
          }
          if (isTemplateChanged) {
              // A Hash template writes names and tablespaces only; the List branch below also
              // writes each non-blank value list.
              if (this._parentAttrs.AttrSubPartitionTemplate.SubPartitionsType == EnumSubPartitionType.Hash) {
                  textAll.AppendLine(textAlter);
                  textAll.AppendLine("SET SUBPARTITION TEMPLATE (");
                  int subPartCounter = 1;
                  foreach (Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord elem in this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList) {
                      if (subPartCounter > 1) {
                          textAll.AppendLine(",");
                      }
                      textAll.AppendFormat("SUBPARTITION {0}", elem.SubPartSuffixName);
                      if (elem.TablespaceName != null && elem.TablespaceName.Trim().Length > 0) {
                          textAll.AppendFormat(" TABLESPACE {0}", elem.TablespaceName);
                      }
                      subPartCounter++;
                  }
                  textAll.AppendLine(");");
              }
              else  {
                  textAll.AppendLine(textAlter);
                  textAll.AppendLine("SET SUBPARTITION TEMPLATE (");
                  int subPartCounter = 1;
                  foreach (Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.AttrSubpartitionRecord elem in this._parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList) {
                      if (subPartCounter > 1) {
                          textAll.AppendLine(",");
                      }
                      textAll.AppendFormat("SUBPARTITION {0}", elem.SubPartSuffixName);
                      if (elem.SubPartValue != null && elem.SubPartValue.Trim().Length > 0) {
                          textAll.AppendFormat(" VALUES ({0})", elem.SubPartValue);
                      }
                      if (elem.TablespaceName != null && elem.TablespaceName.Trim().Length > 0) {
                          textAll.AppendFormat(" TABLESPACE {0}", elem.TablespaceName);
                      }
                      subPartCounter++;
                  }
                  textAll.AppendLine(");");
              }
          }
          #endregion

          #region 1-a-: - DROP Merge/Split SUBPARTITION
          // A subpartition is dropped by its original name, and only when it has an original
          // record with a non-blank name and its action is Drop.
          foreach (AttrPartitionRecord part in this._partitionsList)  {
              if (part.PartitionSubPart.SubPartitionsList != null)  {
                  foreach (AttrPartitionSubPartRecord subPart in part.PartitionSubPart.SubPartitionsList)  {
                      if (subPart.OriginalRecord != null && !string.IsNullOrEmpty(subPart.OriginalRecord.SubpartitionName.Trim()) &&
                          subPart.AttrMergeSplitDrop != null && subPart.AttrMergeSplitDrop.MergeSplitDrop == EnumMergeSplitDrop.Drop) {
                          textAll.AppendLine(textAlter);
                          textAll.AppendFormat("DROP SUBPARTITION {0};", subPart.OriginalRecord.SubpartitionName);
                      }
                  }
              }
          }
          #endregion

          #region 7-a-: - Rename Subpartitoon
          foreach (AttrPartitionRecord part in this._partitionsList)  {
              if (part.PartitionSubPart.SubPartitionsList != null)  {
                  foreach (AttrPartitionSubPartRecord subPart in part.PartitionSubPart.SubPartitionsList)  {
                      // Renames use StrEqual, so a case-only difference between unquoted names
                      // produces no statement; these run before the value changes below, which
                      // already use the new names.
                      if ( subPart.OriginalRecord != null && !string.IsNullOrEmpty(subPart.OriginalRecord.SubpartitionName.Trim()) &&
                          !StrEqual(subPart.OriginalRecord.SubpartitionName, subPart.SubpartitionName) ) {
                          textAll.AppendLine(textAlter);
                          textAll.AppendFormat("RENAME SUBPARTITION {0} TO {1};", subPart.OriginalRecord.SubpartitionName, subPart.SubpartitionName).AppendFormat (Environment.NewLine);
                      }
                  }
              }
          }
          #endregion

          #region 2-a-: - Modify Subpartitoon storage + Modify Subpartitoon values
          foreach (AttrPartitionRecord part in this._partitionsList)  {
              if (part.PartitionSubPart.SubPartitionsList != null) {
                  foreach (AttrPartitionSubPartRecord subPart in part.PartitionSubPart.SubPartitionsList) {
                      if (subPart.OriginalRecord != null && !string.IsNullOrEmpty(subPart.OriginalRecord.SubpartitionName.Trim())) {
                          // The tablespaces are compared as exact strings, so a case-only
                          // difference still produces a MOVE SUBPARTITION.
                          if (subPart.OriginalRecord.TablespaceName != subPart.TablespaceName) {
                              textAll.AppendLine(textAlter);
                              textAll.AppendFormat("MOVE SUBPARTITION {0} TABLESPACE {1};", subPart.OriginalRecord.SubpartitionName, subPart.TablespaceName).AppendLine(Environment.NewLine);
                          }
                          // Both value lists are split on commas and compared as raw strings, so
                          // spacing matters: "1, 2" and "1,2" differ in their second item. Removed
                          // values are dropped before new ones are added. Example: original
                          // "'A','B'" and current "'B','C'" give DROP VALUES ('A') and then ADD
                          // VALUES ('C'); equal lists give no statements.
                          if (this._parentAttrs.AttrSubPartitionTemplate.SubPartitionsType==EnumSubPartitionType.List || subPart.OriginalRecord.ValueList != subPart.ValueList) {
                              ArrayList originalList = StrListToArray(subPart.OriginalRecord.ValueList);
                              ArrayList actualList = StrListToArray(subPart.ValueList);
                              for (int i = 0; i < originalList.Count; i++) {
                                  string compareStr = originalList[i].ToString();
                                  if (!actualList.Contains(compareStr)) {
                                      textAll.AppendLine(textAlter);
                                      textAll.AppendFormat("MODIFY SUBPARTITION {0} DROP VALUES ({1});", subPart.SubpartitionName, compareStr).Append(Environment.NewLine);
                                  }
                              }
                              for (int i = 0; i < actualList.Count; i++) {
                                  string compareStr = actualList[i].ToString();
                                  if (!originalList.Contains(compareStr)) {
                                      textAll.AppendLine(textAlter);
                                      textAll.AppendFormat("MODIFY SUBPARTITION {0} ADD VALUES ({1});", subPart.SubpartitionName, compareStr).Append(Environment.NewLine);
                                  }
                              }
                          }
                      }
                  }
              }
          }
          #endregion

          #region 3-a-: - Exchange Subpartition
          foreach (AttrPartitionRecord part in this._partitionsList)  {
              if (part.PartitionSubPart.SubPartitionsList != null) {
                  foreach (AttrPartitionSubPartRecord subPart in part.PartitionSubPart.SubPartitionsList) {
                      // Mirrors the partition exchange above, but never creates the exceptions
                      // table; EXCEPTIONS INTO expects that table to exist already.
                      if (subPart.IsExchanged) {
                          textAll.AppendLine(textAlter);
                          textAll.AppendFormat("EXCHANGE SUBPARTITION {0}", subPart.SubpartitionName).Append(Environment.NewLine);
                          textAll.AppendFormat("WITH TABLE {0}", subPart.AttrExchange.WithTable).Append(Environment.NewLine);
                          if (subPart.AttrExchange.IndexesIncluding == EnumIndexesIncluding.Excluding) {
                              textAll.AppendLine("EXCLUDING INDEXES");
                          }
                          else {
                              textAll.AppendLine("INCLUDING INDEXES");
                          }
                          if (subPart.AttrExchange.Validation) {
                              textAll.AppendLine("WITH VALIDATION");
                          }
                          else {
                              textAll.AppendLine("WITHOUT VALIDATION");
                          }
                          if (subPart.AttrExchange.ExceptionsInto) {
                              textAll.AppendFormat("EXCEPTIONS INTO {0}.{1}", SmartQuoteStr(subPart.AttrExchange.ExceptionsIntoSchema), SmartQuoteStr(subPart.AttrExchange.ExceptionsIntoTable));
                              textAll.Append(Environment.NewLine);
                          }
                          if (subPart.AttrExchange.GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update) {
                              textAll.AppendLine("UPDATE GLOBAL INDEXES");
                              switch (subPart.AttrExchange.ParallelSpecify) {
                              case EnumParallelSpecify.NoParallel:
                                  textAll.AppendLine("NOPARALLEL");
                                  break;
                              case EnumParallelSpecify.Parallel:
                                  textAll.AppendLine("PARALLEL");
                                  break;
                              case EnumParallelSpecify.SpecifyValue:
                                  if (subPart.AttrExchange.ParallelValue > 0) {
                                      textAll.AppendFormat("PARALLEL {0}", subPart.AttrExchange.ParallelValue.ToString());
                                      textAll.Append(Environment.NewLine);
                                  }
                                  break;
                              default:
                                  break;
                              }
                          }
                          textAll.AppendLine(";");
                      }
                  }
              }
          }
          #endregion

          #region 4-a-: - Merge Subpartitoon
          foreach (AttrPartitionRecord part in this._partitionsList) {
              if (part.PartitionSubPart.SubPartitionsList != null) {
                  foreach (AttrPartitionSubPartRecord subPart in part.PartitionSubPart.SubPartitionsList) {
                      // The statement needs a merge target name and a MergeWith partner; MergedTo
                      // is read through .Length, so it must not be null on any listed
                      // subpartition.
                      if (subPart.MergedTo.Length > 0 && subPart.AttrMergeSplitDrop != null && subPart.AttrMergeSplitDrop.MergeWith!=null) {
                          textAll.AppendLine(textAlter);
                          textAll.AppendFormat("MERGE SUBPARTITIONS {0}, {1}", subPart.SubpartitionName, subPart.AttrMergeSplitDrop.MergeWith.SubpartitionName);
                          textAll.Append(Environment.NewLine);
                          textAll.AppendFormat("INTO SUBPARTITION {0}", subPart.MergedTo).Append(Environment.NewLine);
                          textAll.AppendFormat("TABLESPACE {0};", subPart.AttrMergeSplitDrop.TableSpace);
                          textAll.AppendLine(Environment.NewLine);
                      }
                  }
              }
          }
          #endregion

          #region 5-a-: - Split at Subpartition
          foreach (AttrPartitionRecord part in this._partitionsList) {
              if (part.PartitionSubPart.SubPartitionsList != null) {
                  foreach (AttrPartitionSubPartRecord subPart in part.PartitionSubPart.SubPartitionsList) {
                      // The new subpartition takes the values, name and tablespace from
                      // AttrMergeSplitDrop, and the remaining rows keep the original subpartition
                      // name.
                      if (subPart.IsSplitted) {
                          textAll.AppendLine(textAlter);
                          textAll.AppendFormat("SPLIT SUBPARTITION {0}", subPart.SubpartitionName).Append(Environment.NewLine);
                          textAll.AppendFormat("VALUES ({0})", subPart.AttrMergeSplitDrop.NewSplitValues).Append(Environment.NewLine);
                          textAll.AppendFormat("INTO (SUBPARTITION {0} TABLESPACE {1}, SUBPARTITION {2});", subPart.AttrMergeSplitDrop.NewSplitSubpartitionName, subPart.AttrMergeSplitDrop.TableSpace, subPart.SubpartitionName).Append(Environment.NewLine);
                      }
                  }
              }
          }
          #endregion
          // Returns an empty string when no record carries any change.
          return textAll.ToString();
        }
  
        /// <summary>
        /// Find partition with errors
        /// </summary>
        public int FindPartitionWithError (out string errorMsg, out string errorHelp) {
          // Hash partitioning is not checked and always returns -1. For Range and List, the first
          // record whose name is longer than 30 characters or whose bound is empty sets the
          // localized message and help, and its index is returned; the name check wins when both
          // fail. Example: Range records P1 (10) and P2 (empty) return 1 with "Missing Upper
          // Bound".
          int partitionWithErrorPos = -1;
          errorMsg = string.Empty;
          errorHelp = string.Empty;

          #region Checks for Range and List Partitions

          // But not for Hash
          if (this._partitionsType != EnumPartitionType.Hash)
          {
              foreach (AttrPartitionRecord partition in this._partitionsList)
              {
                  if (partition.PartitionName.Length > 30)
                  {
                      errorMsg = Global.GetString("Partition Name Is Too Long");
                      errorHelp = Global.GetString("Partition name can not exceed 30 characters in length");
                  }
                  else if (string.IsNullOrEmpty(partition.UpperBound))
                  {
                      if (_partitionsType == EnumPartitionType.Range)
                      {
                          errorMsg = Global.GetString("Missing Upper Bound");
                          errorHelp = Global.GetString("You must specify upper bound for the current range partition");
                      }
                      else
                      {
                          errorMsg = Global.GetString("Missing Value");
                          errorHelp = Global.GetString("You must specify value for the current list partition");
                      }
                  }

                  if (!string.IsNullOrEmpty(errorMsg))
                  {
                      // IndexOf returns the first position holding this same record, which is
                      // where the loop currently stands.
                      partitionWithErrorPos = _partitionsList.IndexOf(partition);
                      break;
                  }
              }
          }
          #endregion

          return partitionWithErrorPos;
        }

        #region additional procedures
        /// <summary>
        /// Removes exactly one occurrence of the tail when the string ends with it, ignoring case;
        /// otherwise the string is returned unchanged. Example: "ABC" followed by
        /// Environment.NewLine becomes "ABC".
        /// </summary>
        private static string CutTailIfEqual(string Str, string Tail) {
          string ResStr = "";
          if (Str.ToUpper().EndsWith(Tail.ToUpper())) {
            ResStr = Str.Substring(0,(Str.Length-Tail.Length));
          } else 
          {
            ResStr = Str;
          }
          return ResStr;
        }
  
        /// <summary>
        /// Removes every carriage return and then replaces each "\n\n" pair with a single "\n" in
        /// one pass, so three line feeds in a row become two. Example: "a\r\n\r\nb" becomes
        /// "a\n\nb" and then "a\nb".
        /// </summary>
        private string RemoveUnnecessaryNewlines(string script) {
          string _script = script;
          if (_script.StartsWith("\n")) {
            // The first sybmol at the string is the returning of the string. We should cut it off
            _script = _script.Substring(Environment.NewLine.Length);
          }
          _script = _script.Replace("\r", "");
          _script = _script.Replace("\n\n", "\n");
          return _script;
        }
  
        /// <summary>
        /// A name already wrapped in double quotes (checked after trimming) is returned as given,
        /// untrimmed; any other name goes through DoeUtils.QuoteSql.
        /// </summary>
        public static string SmartQuoteStr (string str) {
          if (str.Trim().StartsWith("\"") && str.Trim().EndsWith("\"")) { 
            return str;
          } else {
            return Quest.Toad.Oracle.Doe.Utils.DoeUtils.QuoteSql(str);
          }
        }
  
        /// <summary>
        /// Compares identifiers the way Oracle resolves them: unquoted names are trimmed and
        /// uppercased, while quoted ones go through DoeUtils.UnquoteSql without case folding.
        /// Example: "p1" and " P1 " are equal.
        /// </summary>
        public static bool StrEqual (string str1, string str2) {
          bool str1Quoted = false;
          bool str2Quoted = false;
          string strA = str1.Trim();
          string strB = str2.Trim();
          if (strA.StartsWith("\"") && strA.EndsWith("\"")) { 
            str1Quoted = true;
          } 
          if (strB.StartsWith("\"") && strB.EndsWith("\"")) { 
            str2Quoted = true;
          } 
          if (str1Quoted) {
            strA = DoeUtils.UnquoteSql(strA);
          } else {
            strA = strA.ToUpper();
          }
          if (str2Quoted) {
            strB = DoeUtils.UnquoteSql(strB);
          } else {
            strB = strB.ToUpper();
          }
          return (strA == strB);
        }
  
        /// <summary>
        /// Trims only the whole string and then splits on commas, so items keep their inner spaces
        /// and empty items stay: "a, b" gives "a" and " b", and "a,,b" gives three items. Null or
        /// empty input gives an empty list.
        /// </summary>
        public static ArrayList StrListToArray(string source) {
          ArrayList retArr = new ArrayList();
          if (source != null && source.Length>0) {
              string [] strs = source.Trim().Split(',');
              if (strs != null && strs.Length>0) {
                  retArr.AddRange(strs);
              }
          }
          return retArr;
        }
  
        /// <summary>
        /// Joins items with ", " and writes null items as empty text. Example: 1, null, 3 give "1,
        /// , 3"; a null list gives an empty string.
        /// </summary>
        public static string ArrayToStrList(ArrayList arr) {
          StringBuilder sb = new StringBuilder();
          string addStr = string.Empty;
          if (arr != null) {
              for (int i = 0; i < arr.Count; i++) {
                  if (arr[i] != null) {
                      addStr = arr[i].ToString();
                  }
                  else {
                      addStr = string.Empty;
                  }
                  if (i == 0) {
                      sb.Append(addStr);
                  }
                  else { 
                      sb.Append(", ").Append(addStr);
                  }
              }
          }
          return sb.ToString();
        }
  
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
          // The property grid asks this for each property; the answer comes from the name switch
          // in calculatePropertyVisible.
          return calculatePropertyVisible(oProp.Name);
        }
        protected override bool ForceReadOnly(PropertyDescriptor oProp) {
          // Quantity is read-only in the grid while no partition columns are chosen, and becomes
          // editable once PartitionColumns has text.
          if (oProp.Name == "Quantity") {
            if (this.PartitionColumns.Length==0) {
              return true;
            }
          }
          return false;
        }
        #endregion additional procedures
        #endregion Methods
    }
}
