/*
 * Holds the user's choices for merging, splitting or dropping one subpartition, shaped for display
 * in a property grid. The two name properties read straight from the subpartition and partition
 * records given to the constructor, while every editable value is stored in this object. The mode
 * fixed at construction decides, through PropertyFilter and calculatePropertyVisible, which
 * properties appear. Changing the global-index option, the parallel option or the parallel value
 * raises OnPropertiesUpdated, because the visibility of ParallelSpecify and ParallelValue depends
 * on those values. The merge partner is chosen from a drop-down of the parent partition's other
 * subpartitions.
 */
using Quest.Toad.GlobalizedProperties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    // **************************************************************
    // Trieda, ktora sa pridava do property gridu pre splitPartition
    // **************************************************************
    public sealed class AttrSubPartitionMergeSplitDrop : GlobalizedObject
    {
        /// <summary>
        /// Set only by the constructor and never changed afterwards, so the set of visible
        /// properties depends only on the global-index and parallel choices after construction.
        /// </summary>
        private EnumMergeSplitDrop _mergeSplitDrop;
        /// <summary>
        /// Subpartition being acted on; its name is shown read-only and is excluded from the merge
        /// drop-down.
        /// </summary>
        private AttrPartitionSubPartRecord _subPartRecord;
        /// <summary>
        /// Parent partition; supplies the read-only partition name and the subpartition list used
        /// by MergeWithBrowsable.
        /// </summary>
        private AttrPartitionRecord _partitionRecord;
        private string _newSplitValues = "";
        private string _newSplitSubpartitionName = "";
        /// <summary>
        /// Backing value for TableSpace.
        /// </summary>
        private string _parentSpace = "";
        private EnumGlobalIndexesUpdate _globalIndexesUpdate;
        /// <summary>
        /// Starts at DontSpecify, so ParallelValue is hidden until the user picks SpecifyValue.
        /// </summary>
        private EnumParallelSpecify _parallelSpecify = EnumParallelSpecify.DontSpecify;
        private int _parallelValue;
        /// <summary>
        /// Merge partner; null until the user selects one in the drop-down.
        /// </summary>
        private AttrPartitionSubPartRecord _mergeWith;
        private string _newMergeSubpartitionName = "";

        /// <summary>
        /// The name getters dereference both records without null checks, so both must be non-null
        /// before the grid reads this object.
        /// </summary>
        public AttrSubPartitionMergeSplitDrop(AttrPartitionRecord partitionRecord, AttrPartitionSubPartRecord subPartRecord,
                                              EnumMergeSplitDrop mergeSplitDrop)
        {
            _mergeSplitDrop = mergeSplitDrop;
            _subPartRecord = subPartRecord;
            _partitionRecord = partitionRecord;
        }

        /// <summary>
        /// Hidden from the grid; used here only to drive calculatePropertyVisible.
        /// </summary>
        [Browsable(false)]
        public EnumMergeSplitDrop MergeSplitDrop
        {
            get { return _mergeSplitDrop; }
        }

        [ReadOnly(true)]
        [PropertyOrder(10)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Subpartition name")]
        public string SubpartitionName
        {
            get { return _subPartRecord.SubpartitionName; }
        }

        [ReadOnly(true)]
        [PropertyOrder(20)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Partition name")]
        public string PartitionName
        {
            get { return _partitionRecord.PartitionName; }
        }

        [PropertyOrder(30)]
        [GlobalizedCategory("General")]
        [GlobalizedName("New subpartition name")]
        public string NewSplitSubpartitionName
        {
            get { return _newSplitSubpartitionName; }
            set { _newSplitSubpartitionName = value; }
        }

        /// <summary>
        /// Hidden from the grid; the user edits it through MergeWithBrowsable.
        /// </summary>
        [Browsable(false)]
        public AttrPartitionSubPartRecord MergeWith
        {
            get { return _mergeWith; }
            set { _mergeWith = value; }
        }

        [PropertyOrder(40)]
        [GlobalizedCategory("General")]
        [GlobalizedName("With subpartition")]
        [Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
        public EditorData MergeWithBrowsable
        {
            // Builds a new EditorData on every read. The display text is MergeWith.ToString(), or
            // "" when nothing is chosen. The value list holds every subpartition of the parent
            // partition except the current one, and it stays empty when the parent has no
            // subpartition list.
            get
            {
                string valueToDisplay = "";
                if (MergeWith != null)
                {
                    valueToDisplay = MergeWith.ToString();
                }
                EditorData data = new EditorData(valueToDisplay);
                data.ObjectValue = MergeWith;

                data.ValuesList = new ArrayList();
                if (_partitionRecord.PartitionSubPart.SubPartitionsList != null)
                {
                    foreach (AttrPartitionSubPartRecord oneSubPart in _partitionRecord.PartitionSubPart.SubPartitionsList)
                    {
                        // Names are trimmed on both sides before comparing, so a padded name such
                        // as "SP1 " still matches "SP1" and the current subpartition is left out
                        // of its own merge list.
                        if (oneSubPart.SubpartitionName.Trim() != _subPartRecord.SubpartitionName.Trim())
                        {
                            data.ValuesList.Add(oneSubPart);
                        }
                    }
                }
                return data;
            }
            // Stores the object picked in the drop-down back into MergeWith.
            set { MergeWith = (AttrPartitionSubPartRecord)value.ObjectValue; }
        }

        /// <summary>
        /// Shown only in Merge mode.
        /// </summary>
        [PropertyOrder(50)]
        [GlobalizedCategory("General")]
        [GlobalizedName("New supbartition name")]
        public string NewMergeSubpartitionName
        {
            get { return _newMergeSubpartitionName; }
            set { _newMergeSubpartitionName = value; }
        }

        /// <summary>
        /// Shown for Split and Merge and hidden for Drop.
        /// </summary>
        [PropertyOrder(60)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Tablespace")]
        public string TableSpace
        {
            get { return _parentSpace; }
            set { _parentSpace = value; }
        }

        [PropertyOrder(70)]
        [GlobalizedCategory("General")]
        [GlobalizedName("List values for new subpartition")]
        public string NewSplitValues
        {
            get { return _newSplitValues; }
            set { _newSplitValues = value; }
        }

        [PropertyOrder(80)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Global Indexes")]
        public EnumGlobalIndexesUpdate GlobalIndexesUpdate
        {
            get { return _globalIndexesUpdate; }
            set
            {
                // The event is raised only when the value actually changes, so assigning the same
                // value again does not trigger a property update.
                if (_globalIndexesUpdate != value)
                {
                    _globalIndexesUpdate = value;
                    notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(90)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Parallel clause")]
        public EnumParallelSpecify ParallelSpecify
        {
            get { return _parallelSpecify; }
            set
            {
                // Same change-only notification as GlobalIndexesUpdate, since ParallelValue's
                // visibility depends on this value.
                if (_parallelSpecify != value)
                {
                    _parallelSpecify = value;
                    notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(100)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Parallel value")]
        public int ParallelValue
        {
            get { return _parallelValue; }
            set
            {
                // Raises the update only on a real change.
                if (_parallelValue != value)
                {
                    _parallelValue = value;
                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Maps a property name to its visibility. Split shows NewSplitSubpartitionName and
        /// NewSplitValues, Merge shows MergeWithBrowsable and NewMergeSubpartitionName, and
        /// TableSpace is shown in every mode except Drop. ParallelSpecify needs GlobalIndexesUpdate
        /// set to Update, and ParallelValue also needs SpecifyValue. Any other name stays visible.
        /// For example, Drop with Update and SpecifyValue shows SubpartitionName, PartitionName,
        /// GlobalIndexesUpdate, ParallelSpecify and ParallelValue.
        /// </summary>
        private bool calculatePropertyVisible(string propertyName)
        {
            bool visible = true;
            switch (propertyName)
            {
                case "NewSplitSubpartitionName":
                    if (MergeSplitDrop == EnumMergeSplitDrop.Split)
                    {
                        visible = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    break;
                case "MergeWithBrowsable":
                    if (MergeSplitDrop == EnumMergeSplitDrop.Merge)
                    {
                        visible = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    break;
                case "NewMergeSubpartitionName":
                    if (MergeSplitDrop == EnumMergeSplitDrop.Merge)
                    {
                        visible = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    break;
                case "TableSpace":
                    if (MergeSplitDrop == EnumMergeSplitDrop.Drop)
                    {
                        visible = false;
                    }
                    else
                    {
                        visible = true;
                    }
                    break;
                case "NewSplitValues":
                    if (MergeSplitDrop == EnumMergeSplitDrop.Split)
                    {
                        visible = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    break;
                case "ParallelSpecify":
                    visible = GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update;
                    break;
                case "ParallelValue":
                    visible = GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update && ParallelSpecify == EnumParallelSpecify.SpecifyValue;
                    break;
            }
            return visible;
        }

        /// <summary>
        /// Uses the descriptor's property name to look up visibility in calculatePropertyVisible.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            return calculatePropertyVisible(oProp.Name);
        }

        /// <summary>
        /// Returns false for every property. The name properties still stay uneditable because they
        /// carry ReadOnly(true) and have no setter.
        /// </summary>
        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
        {
            return false;
        }

        /// <summary>
        /// Sends this object as the sender and null as the event data.
        /// </summary>
        private void notifyAboutChanges()
        {
            OnPropertiesUpdated(this, null);
        }
    }
}
