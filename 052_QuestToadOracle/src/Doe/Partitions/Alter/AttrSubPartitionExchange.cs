/*
 * Holds the settings for exchanging one subpartition with a table, edited through a property grid.
 * Each editable setter stores its field and calls notifyAboutChanges when the value changes.
 * Getters of properties with custom editors first place context in static editor fields, such as
 * the partition record or this object. calculatePropertyVisible shows the parallel settings only
 * when global indexes are updated. It shows the exceptions schema, table and create flag only when
 * ExceptionsInto is on.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    public sealed class AttrSubPartitionExchange : Quest.Toad.GlobalizedProperties.GlobalizedObject
    {
        private AttrPartitionRecord _partitionRecord;
        private AttrPartitionSubPartRecord _subPartRecord;

        private string _withTable = "";
        /// <summary>
        /// Defaults are Excluding indexes, no validation, DontSpecify for parallel, and exceptions
        /// turned off.
        /// </summary>
        private EnumIndexesIncluding _indexesIncluding = EnumIndexesIncluding.Excluding;
        private bool _validation = false;

        private EnumGlobalIndexesUpdate _globalIndexesUpdate;
        private EnumParallelSpecify _parallelSpecify = EnumParallelSpecify.DontSpecify;
        private int _parallelValue = 0;

        private bool _exceptionsInto = false;
        private string _exceptionsIntoSchema = "";
        private string _exceptionsIntoTable = "";
        private bool _createSpecifiedExceptionsTable = false;

        public AttrSubPartitionExchange(AttrPartitionRecord partitionRecord, AttrPartitionSubPartRecord subPartRecord)
        {
            this._partitionRecord = partitionRecord;
            this._subPartRecord = subPartRecord;
        }

        [System.ComponentModel.Browsable(false)]
        public AttrPartitionParentObject ParentAttributes
        {
            // Taken from the partition record, so _partitionRecord must be non-null when this is
            // read.
            get { return this._partitionRecord.ParentAttributes; }
        }

        [PropertyOrder(10), System.ComponentModel.ReadOnly(true), GlobalizedCategory("General"),
        GlobalizedName("Exchange SubPartition")]
        public string ExchangeSubPartitionName
        {
            get { return this._subPartRecord.SubpartitionName; }
        }

        [PropertyOrder(20), GlobalizedCategory("General"),
        GlobalizedName("With Table")]
        [System.ComponentModel.Editor(typeof(ExchangeWithTableEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string WithTable
        {
            get
            {
                // Each read hands this object's partition record to the static
                // ExchangeWithTableEditor before returning the table name. The editor thus sees
                // the last object read.
                ExchangeWithTableEditor.PartitionRecord = this._partitionRecord;
                return this._withTable;
            }
            set
            {
                if (this._withTable != value)
                {
                    this._withTable = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(30), GlobalizedCategory("General"),
        GlobalizedName("Indexes")]
        public EnumIndexesIncluding IndexesIncluding
        {
            get { return this._indexesIncluding; }
            set
            {
                if (this._indexesIncluding != value)
                {
                    this._indexesIncluding = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(40), GlobalizedCategory("General"),
        GlobalizedName("Validation")]
        public bool Validation
        {
            get { return this._validation; }
            set
            {
                if (this._validation != value)
                {
                    this._validation = value;

                    this.notifyAboutChanges();
                }
            }
        }

        #region Common Parameters
        [PropertyOrder(50), GlobalizedCategory("General"),
        GlobalizedName("Global Indexes")]
        public EnumGlobalIndexesUpdate GlobalIndexesUpdate
        {
            get { return this._globalIndexesUpdate; }
            set
            {
                if (this._globalIndexesUpdate != value)
                {
                    this._globalIndexesUpdate = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(60), GlobalizedCategory("General"),
        GlobalizedName("Parallel clause")]
        public EnumParallelSpecify ParallelSpecify
        {
            get { return this._parallelSpecify; }
            set
            {
                if (this._parallelSpecify != value)
                {
                    this._parallelSpecify = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(65), GlobalizedCategory("General"),
        GlobalizedName("Parallel value")]
        public int ParallelValue
        {
            get { return this._parallelValue; }
            set
            {
                if (this._parallelValue != value)
                {
                    this._parallelValue = value;

                    this.notifyAboutChanges();
                }
            }
        }
        #endregion

        #region Exceptions Into
        [PropertyOrder(70), GlobalizedCategory("General"),
        GlobalizedName("Exceptions Into")]
        public bool ExceptionsInto
        {
            get { return this._exceptionsInto; }
            set
            {
                if (this._exceptionsInto != value)
                {
                    this._exceptionsInto = value;

                    this.notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Hidden from the grid; the user edits it through ExceptionsIntoSchemaBrowsable, whose
        /// setter writes here.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ExceptionsIntoSchema
        {
            get { return this._exceptionsIntoSchema; }
            set
            {
                if (this._exceptionsIntoSchema != value)
                {
                    this._exceptionsIntoSchema = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(80), GlobalizedCategory("General"),
        GlobalizedName("Schema")]
        [System.ComponentModel.Editor(typeof(DropDownEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public EditorData ExceptionsIntoSchemaBrowsable
        {
            get
            {
                // A new EditorData is built on every read. It carries the current schema as its
                // value and the parent's ArrSchemas as the choices for the drop-down.
                EditorData data = new EditorData(this.ExceptionsIntoSchema) { ObjectValue = this.ExceptionsIntoSchema, ValuesList = this._partitionRecord.ParentAttributes.ArrSchemas };
                return data;
            }
            set
            {
                // Stores the chosen entry's text through ExceptionsIntoSchema. A notification is
                // raised only if the schema actually changed.
                this.ExceptionsIntoSchema = value.ToString();
            }
        }

        [PropertyOrder(90), GlobalizedCategory("General"),
        GlobalizedName("Table")]
        [System.ComponentModel.Editor(typeof(ExceptionTableNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ExceptionsIntoTable
        {
            get
            {
                // Each read registers this exchange object with the static
                // ExceptionTableNameEditor, so that editor works against the object read last.
                ExceptionTableNameEditor.AttrExchange = this;
                return this._exceptionsIntoTable;
            }
            set
            {
                if (this._exceptionsIntoTable != value)
                {
                    this._exceptionsIntoTable = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(100), GlobalizedCategory("General"),
        GlobalizedName("Create Specified Table")]
        public bool CreateSpecifiedExceptionsTable
        {
            get { return this._createSpecifiedExceptionsTable; }
            set
            {
                if (this._createSpecifiedExceptionsTable != value)
                {
                    this._createSpecifiedExceptionsTable = value;

                    this.notifyAboutChanges();
                }
            }
        }
        #endregion

        private bool calculatePropertyVisible(string propertyName)
        {
            bool bIsVisible = true;
            switch (propertyName)
            {
                case "ParallelSpecify":
                    // Unlike the add form, subpartition type plays no part here: Update alone
                    // makes the parallel clause visible.
                    bIsVisible = (this.GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update);
                    break;
                case "ParallelValue":
                    // Example: Update with DontSpecify hides the value, and Update with
                    // SpecifyValue shows it. Any other global index setting hides both.
                    bIsVisible = ((this.GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update)
                                    && (this.ParallelSpecify == EnumParallelSpecify.SpecifyValue)); break;
                // The drop-down wrapper is listed, not ExceptionsIntoSchema, because only the
                // wrapper is browsable.
                case "ExceptionsIntoSchemaBrowsable":
                case "ExceptionsIntoTable":
                case "CreateSpecifiedExceptionsTable":
                    bIsVisible = (this.ExceptionsInto == true); break;
            }

            return bIsVisible;
        }

        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            // Visibility is looked up by descriptor name. Names outside the switch, such as
            // WithTable and Validation, stay visible.
            return calculatePropertyVisible(oProp.Name);
        }

        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
        {
            // Returns false for every descriptor.
            return false;
        }

        #region Event Raisings

        private void notifyAboutChanges()
        {
            // Raises the inherited update notification with this object as sender and null
            // arguments.
            OnPropertiesUpdated(this, null);
        }
        #endregion
    }
}
