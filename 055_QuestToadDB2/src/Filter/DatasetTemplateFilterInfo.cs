/*
 * Filters dataset templates by NAME and adds three string sub-filters, on REMARKS, DSNMASK and
 * UNITTYPE, each tied by its SqlFilterColumn attribute to a raw and a lowercased column form. The
 * copy constructor clones each sub-filter, so a copy shares no sub-filter object with its source.
 * Equals extends the base comparison with those three sub-filters.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Settings;
using Quest.Toad.DB2.Common;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter
{
    [Serializable]
    public sealed class DatasetTemplateFilterInfo : DB2SqlFilterInfo
    {
        /// <summary>
        /// These readonly fields are still assigned in the copy constructor, which is allowed in a
        /// constructor: the initializer instances are created first and then replaced by clones.
        /// </summary>
        private readonly StringFilterInfo remarks = new StringFilterInfo();
        private readonly StringFilterInfo dsnmask = new StringFilterInfo();
        private readonly StringFilterInfo unittype = new StringFilterInfo();

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Remarks")]
        [SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
        public StringFilterInfo Remarks => remarks;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("DSN Mask")]
        [SqlFilterColumn("DSNMASK", "LOWER(DSNMASK)")]
        public StringFilterInfo DSNMask => dsnmask;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Unit Type")]
        [SqlFilterColumn("UNITTYPE", "LOWER(UNITTYPE)")]
        public StringFilterInfo UnitType => unittype;

        protected override string GetColumnName()
        {
            if (CaseSensitive)
            {
                return "NAME";
            }
            else
            {
                return "LOWER(NAME)";
            }
        }

        public DatasetTemplateFilterInfo() { }
        /// <summary>
        /// Every sub-filter is cloned rather than shared, so editing the copy leaves the source
        /// untouched.
        /// </summary>
        public DatasetTemplateFilterInfo(DatasetTemplateFilterInfo copy)
            : base(copy)
        {
            remarks = (StringFilterInfo)copy.remarks.Clone();
            dsnmask = (StringFilterInfo)copy.dsnmask.Clone();
            unittype = (StringFilterInfo)copy.unittype.Clone();
        }
        public DatasetTemplateFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        public override object Clone()
        {
            return new DatasetTemplateFilterInfo(this);
        }

        /// <summary>
        /// The hash stays the base hash: filters that differ only in the extra fields may share a
        /// hash, and filters that are equal still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            // After the base check, any object that is not this type returns false before its
            // fields are read.
            if (!(obj is DatasetTemplateFilterInfo oinst))
                return false;
            return remarks.Equals(oinst.remarks)
                && dsnmask.Equals(oinst.dsnmask)
                && unittype.Equals(oinst.unittype);
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
