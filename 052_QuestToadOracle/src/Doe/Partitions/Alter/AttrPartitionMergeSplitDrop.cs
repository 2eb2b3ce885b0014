/*
 * Holds the inputs of one merge, split or drop operation on table partitions, for display in a
 * property grid. The constructor fixes which of the three modes applies. calculatePropertyVisible
 * then shows only the properties of that mode and hides the parallel value unless a value is to be
 * specified. Editable properties write into private fields and call notifyAboutChanges when a
 * value really changes. The read-only properties return names from the partition records passed
 * in.
 */
using System;
using System.Text;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Util;

using Devart.Data.Oracle;
using System.ComponentModel;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    public sealed class AttrPartitionMergeSplitDrop : Quest.Toad.GlobalizedProperties.GlobalizedObject
    {
        #region Variables
        private AttrPartitionParentObject _parentAttributes;
        private AttrPartitionRecord _partitionRecord;
        /// <summary>
        /// Second partition record. It is read only by MergePartition2, the one getter here that
        /// allows it to be null.
        /// </summary>
        private AttrPartitionRecord _partitionRecord2;

        private EnumGlobalIndexesUpdate _globalIndexesUpdate;
        /// <summary>
        /// Starts as DontSpecify, so ParallelValue stays hidden until the user picks SpecifyValue.
        /// </summary>
        private EnumParallelSpecify _parallelSpecify = EnumParallelSpecify.DontSpecify;
        private int _parallelValue = 0;

        private bool _mergeIndicator;
        private bool _splitIndicator;
        private bool _dropIndicator;

        /// <summary>
        /// Backs both ResultMergePartitionName and SplitTo1, so the merge result name and the first
        /// split target share one value. Only the property of the chosen mode is visible.
        /// </summary>
        private string _partitionResult = "";
        private string _splitUpperBound = "";
        #endregion

        #region Constructors
        public AttrPartitionMergeSplitDrop(AttrPartitionParentObject tableAttributes,
                                           AttrPartitionRecord partitionRecord,
                                           AttrPartitionRecord partitionRecord2,
                                           bool mergeIndicator, bool splitIndicator, bool dropIndicator)
        {
            // Counts how many mode flags are set. For example merge=true, split=false, drop=false
            // gives 1 and passes. Merge and split both true gives 2, and all false gives 0; both
            // throw.
            int typeIndicator = 0;
            if(mergeIndicator)
            {
                typeIndicator++;
            }
            if(splitIndicator)
            {
                typeIndicator++;
            }
            if(dropIndicator)
            {
                typeIndicator++;
            }
            if(typeIndicator != 1)
            {
                // The message goes through Global.GetString before it is thrown as a plain
                // Exception. The throw happens before any field is assigned.
                throw new Exception(Global.GetString("The type, and only one of the following list should be specified: Merge, Split or Drop."));
            }

            _parentAttributes = tableAttributes;
            _partitionRecord = partitionRecord;
            _partitionRecord2 = partitionRecord2;
            _mergeIndicator = mergeIndicator;
            _splitIndicator = splitIndicator;
            _dropIndicator = dropIndicator;
        }
        #endregion

        #region Properties

        [Browsable(false)]
        public bool MergeIndicator
        {
            get{return this._mergeIndicator;}
        }

        [Browsable(false)]
        public bool SplitIndicator
        {
            get{return this._splitIndicator;}
        }

        [Browsable(false)]
        public bool DropIndicator
        {
            get{return this._dropIndicator;}
        }

        /// <summary>
        /// Hidden from the grid. Its setter assigns without calling notifyAboutChanges, unlike the
        /// visible editable properties.
        /// </summary>
        [Browsable(false)]
        public string SplitUpperBound
        {
            get{return this._splitUpperBound;}
            set{this._splitUpperBound = value;}
        }
        #endregion

        #region Delete Input Parameters

        [ReadOnly(true), PropertyOrder(10), GlobalizedCategory("General"),
        GlobalizedName("Drop Partition")]
        public string DropPartitionName
        {
            // DropPartitionName, MergePartition1, SourceSplitPartitionName and SplitTo2 read the
            // first record's name without a null check. That record must be non-null whenever one
            // of them is read.
            get { return this._partitionRecord.PartitionName; }
        }
        #endregion

        #region Merge Input Parameters

        [ReadOnly(true), PropertyOrder(10), GlobalizedCategory("General"),
        GlobalizedName("Partition")]
        public string MergePartition1
        {
            get { return this._partitionRecord.PartitionName; }
        }

        [ReadOnly(true), PropertyOrder(20), GlobalizedCategory("General"),
        GlobalizedName("Merge with")]
        public string MergePartition2
        {
            get
            {
                if (this._partitionRecord2 != null)
                {
                    return this._partitionRecord2.PartitionName;
                }
                else
                {
                    return "";
                }
            }
        }

        [PropertyOrder(30), GlobalizedCategory("General"),
        GlobalizedName("New partition name")]
        public string ResultMergePartitionName
        {
            get { return this._partitionResult; }
            set
            {
                // Notifies only when the text differs, so assigning the same name again raises
                // nothing.
                if (this._partitionResult != value)
                {
                    this._partitionResult = value;

                    this.notifyAboutChanges();
                }
            }
        }

        #endregion

        #region Split Input Parameters
        [ReadOnly(true), PropertyOrder(10), GlobalizedCategory("General"),
        GlobalizedName("Partition")]
        public string SourceSplitPartitionName
        {
            get { return this._partitionRecord.PartitionName; }
        }

        [PropertyOrder(20), GlobalizedCategory("General"),
        GlobalizedName("Split to")]
        public string SplitTo1
        {
            get { return this._partitionResult; }
            set
            {
                if (this._partitionResult != value)
                {
                    // Writes the same field as ResultMergePartitionName.
                    this._partitionResult = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [ReadOnly(true), PropertyOrder(30), GlobalizedCategory("General"),
        GlobalizedName("Split to")]
        public string SplitTo2
        {
            // The second split target is the source partition's own name and cannot be edited
            // here.
            get { return this._partitionRecord.PartitionName; }
        }


        #endregion

        #region Common Parameters
        [PropertyOrder(40), GlobalizedCategory("General"),
        GlobalizedName("Global Indexes")]
        public EnumGlobalIndexesUpdate GlobalIndexesUpdate
        {
            get { return this._globalIndexesUpdate; }
            set
            {
                // The starting value is the enum's default, since the field has no initializer.
                if (this._globalIndexesUpdate != value)
                {
                    this._globalIndexesUpdate = value;

                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(50), GlobalizedCategory("General"),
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

        [PropertyOrder(60), GlobalizedCategory("General"),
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

        private bool calculatePropertyVisible(string propertyName)
        {
            bool bIsVisible = true;
            // Any name not listed keeps the default of true. GlobalIndexesUpdate, ParallelSpecify
            // and SplitUpperBound's siblings in the common region are therefore shown in every
            // mode. The mode groups follow the flag checked in the constructor.
            switch (propertyName)
            {
                case "ParallelValue":
                    // With ParallelSpecify == SpecifyValue this returns true; with DontSpecify it
                    // returns false.
                    bIsVisible = (this.ParallelSpecify == EnumParallelSpecify.SpecifyValue); break;
                case "MergePartition1":
                case "MergePartition2":
                case "ResultMergePartitionName":
                    bIsVisible = this._mergeIndicator; break;
                case "SourceSplitPartitionName":
                case "SplitTo1":
                case "SplitTo2":
                    bIsVisible = this._splitIndicator; break;
                case "DropPartitionName":
                    bIsVisible = this._dropIndicator; break;
            }

            return bIsVisible;
        }

        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            // Passes the descriptor's Name, so the string cases in calculatePropertyVisible must
            // match property names exactly. A renamed property would fall through to visible.
            return calculatePropertyVisible(oProp.Name);
        }

        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
        {
            // Returns false for every descriptor, whatever the property.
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
