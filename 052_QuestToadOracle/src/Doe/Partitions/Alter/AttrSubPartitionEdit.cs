/*
 * Shows a subpartition's name, tablespace and value list for editing in a property grid. The
 * constructor copies these from the given record into private fields. Edits change only those
 * fields and never write back to the record, and setters raise no change notification. A null
 * record yields three empty strings. There is no visibility filter, so every property is shown.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    public sealed class AttrSubPartitionEdit : Quest.Toad.GlobalizedProperties.GlobalizedObject
    {
        private AttrPartitionParentObject _parentAttributes;

        private AttrPartitionRecord _partitionRecord;
        private AttrPartitionSubPartRecord _subPartitionRecord;

        private string _subPartitionName = "";
        private string _parentSpace = "";
        private string _valuesList = "";

        public AttrSubPartitionEdit(AttrPartitionParentObject tableAttributes,
                                    AttrPartitionRecord partitionRecord,
                                    AttrPartitionSubPartRecord subPartitionRecord)
        {
            this._parentAttributes = tableAttributes;
            this._partitionRecord = partitionRecord;
            this._subPartitionRecord = subPartitionRecord;
            // The copies go through the property setters, which simply assign the backing fields.
            if (this._subPartitionRecord != null)
            {
                this.SubPartitionName = this._subPartitionRecord.SubpartitionName;
                this.TableSpace = this._subPartitionRecord.TablespaceName;
                this.ValuesList = this._subPartitionRecord.ValueList;
            }
            else
            {
                this.SubPartitionName = "";
                this.TableSpace = "";
                this.ValuesList = "";
            }
        }

        [PropertyOrder(10), GlobalizedCategory("General"),
        GlobalizedName("Subpartition Name")]
        public string SubPartitionName
        {
            get { return this._subPartitionName; }
            set { this._subPartitionName = value; }
        }

        [PropertyOrder(20), System.ComponentModel.ReadOnly(true), GlobalizedCategory("General"),
        GlobalizedName("Partition Name")]
        public string PartitionName
        {
            get
            {
                // Only the parent partition name is read live from a record; every other value is
                // the copy taken at construction.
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
                // Each read sets the static TableSpaceEditor.Trl from the parent object given to
                // the constructor, not from the subpartition record as the add form does.
                TableSpaceEditor.Trl = this._parentAttributes.Trl;
                return this._parentSpace;
            }
            // Stores only the local copy, so the record's TablespaceName keeps its old value.
            set { this._parentSpace = value; }
        }

        [PropertyOrder(50), GlobalizedCategory("General"),
        GlobalizedName("Values")]
        public string ValuesList
        {
            get { return this._valuesList; }
            set { this._valuesList = value; }
        }
    }
}
