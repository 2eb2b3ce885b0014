/*
 * Collects the settings for adding a subpartition under one partition, for editing in a property
 * grid. Name, tablespace and value list are read and written directly on the
 * AttrPartitionSubPartRecord given to the constructor. The record object itself is changed, not a
 * copy. Global index, parallel clause and parallel value live in this object's own fields.
 * calculatePropertyVisible hides the values list and the parallel settings when subpartitioning is
 * Range or when addIndicator is false. Each effective change calls notifyAboutChanges.
 */
using System;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    public sealed class AttrSubPartitionAdd : Quest.Toad.GlobalizedProperties.GlobalizedObject
    {
        private AttrPartitionParentObject _parentAttributes;

        private AttrPartitionRecord _partitionRecord;
        private AttrPartitionSubPartRecord _subPartitionRecord;

        /// <summary>
        /// Stays false unless the constructor passes true. When false, calculatePropertyVisible
        /// hides ValuesList, ParallelSpecify and ParallelValue.
        /// </summary>
        private bool _addIndicator = false;

        private EnumGlobalIndexesUpdate _globalIndexesUpdate;
        /// <summary>
        /// Starts as NoParallel, so ParallelValue stays hidden until SpecifyValue is chosen.
        /// </summary>
        private EnumParallelSpecify _parallelSpecify = EnumParallelSpecify.NoParallel;
        private int _parallelValue = 0;

        public AttrSubPartitionAdd(AttrPartitionParentObject tableAttributes,
                                   AttrPartitionRecord partitionRecord,
                                   AttrPartitionSubPartRecord subPartitionRecord,
                                   bool addIndicator)
        {
            this._parentAttributes = tableAttributes;
            this._partitionRecord = partitionRecord;
            this._subPartitionRecord = subPartitionRecord;
            this._addIndicator = addIndicator;
        }

        [System.ComponentModel.Browsable(false)]
        public AttrPartitionParentObject CommonAttrPartitionParentObject
        {
            get { return this._parentAttributes; }
        }

        [PropertyOrder(10), GlobalizedCategory("General"),
        GlobalizedName("Subpartition Name")]
        public string SubPartitionName
        {
            // Reads and writes the subpartition record directly. _subPartitionRecord must be
            // non-null, because only PartitionName guards against null.
            get { return this._subPartitionRecord.SubpartitionName; }
            set
            {
                if (this._subPartitionRecord.SubpartitionName != value)
                {
                    // The new name is stored in the shared record before notification, so
                    // listeners see the record already updated.
                    this._subPartitionRecord.SubpartitionName = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(20), System.ComponentModel.ReadOnly(true), GlobalizedCategory("General"),
        GlobalizedName("Partition Name")]
        public string PartitionName
        {
            get
            {
                // The parent partition record may be null, in which case the grid shows an empty
                // name.
                if (this._partitionRecord != null)
                {
                    return this._partitionRecord.PartitionName;
                }
                else
                {
                    return "";
                }
            }
        }

        [PropertyOrder(40), GlobalizedCategory("General"),
        GlobalizedName("Tablespace")]
        [System.ComponentModel.Editor(typeof(TableSpaceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TableSpace
        {
            get
            {
                // Every read sets the static TableSpaceEditor.Trl from the record's parent
                // attributes. The last object read decides which Trl that editor holds.
                TableSpaceEditor.Trl = this._subPartitionRecord.ParentAttributes.Trl;
                return this._subPartitionRecord.TablespaceName;
            }
            set
            {
                if (this._subPartitionRecord.TablespaceName != value)
                {
                    this._subPartitionRecord.TablespaceName = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(50), GlobalizedCategory("General"),
        GlobalizedName("Values")]
        public string ValuesList
        {
            get { return this._subPartitionRecord.ValueList; }
            set
            {
                if (this._subPartitionRecord.ValueList != value)
                {
                    // The value list is stored as one string on the record, exactly as entered.
                    this._subPartitionRecord.ValueList = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(55), GlobalizedCategory("General"),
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

        private bool calculatePropertyVisible(string propertyName)
        {
            bool bIsVisible = true;
            switch (propertyName)
            {
                case "ParallelSpecify":
                    // Visibility is built in three steps. It starts true only when global indexes
                    // are set to Update, then is forced false for Range subpartitioning, then
                    // forced false when addIndicator is false. Each step can only turn it off.
                    bIsVisible = (this.GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update);

                    // Compares the two enums by their names as text, so it matches when
                    // SubPartitionsType has a member spelled Range.
                    if (this._parentAttributes.AttrPartition.SubPartitionsType .ToString() == EnumPartitionType.Range.ToString())
                    {
                        bIsVisible = false;
                    }

                    if (!this._addIndicator)
                    {
                        bIsVisible = false;
                    }
                    break;
                case "ParallelValue":
                    // Example: Update with SpecifyValue, List subpartitions and addIndicator true
                    // gives true. Change the subpartition type to Range and the same settings give
                    // false.
                    bIsVisible = ((this.GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update)
                                    && (this.ParallelSpecify == EnumParallelSpecify.SpecifyValue));

                    if (this._parentAttributes.AttrPartition.SubPartitionsType .ToString() == EnumPartitionType.Range.ToString())
                    {
                        bIsVisible = false;
                    }

                    if (!this._addIndicator)
                    {
                        bIsVisible = false;
                    }
                    break;
                case "ValuesList":
                    // The values list and the parallel settings follow the same Range and add-mode
                    // rules. Only ValuesList has no global-index condition.
                    if (this._parentAttributes.AttrPartition.SubPartitionsType .ToString() == EnumPartitionType.Range.ToString())
                    {
                        bIsVisible = false;
                    }

                    if (!this._addIndicator)
                    {
                        bIsVisible = false;
                    }
                    break;
            }

            return bIsVisible;
        }

        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            // Looks up visibility by descriptor name. Properties not named in the switch, such as
            // SubPartitionName and TableSpace, are always visible.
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
            // Raises the inherited update notification with null arguments.
            OnPropertiesUpdated(this, null);
        }
        #endregion

    }
}
