using System;
using System.Runtime.Serialization;
using Quest.Toad;
using Quest.Toad.Filter;
using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Buffer pool filter for the LUW platform: matches on BPNAME and adds page count and page size
    /// fields.
    /// </summary>
    [Serializable]
    public sealed class BufferPoolFilterInfoLUW : DB2SqlFilterInfo
    {
        /// <summary>
        /// PropertyOrder puts page size (1) ahead of page count (2) in the property grid.
        /// </summary>
        [GlobalizedName("Number of pages")]
        [SqlFilterColumn("NPAGES")]
        [PropertyOrder(2)]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Npages
        {
            get { return npages; }
        }
        private readonly NumberFilterInfo npages = new NumberFilterInfo();

        [GlobalizedName("Page size (bytes)")]
        [SqlFilterColumn("PAGESIZE")]
        [PropertyOrder(1)]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Pagesize
        {
            get { return pagesize; }
        }
        private readonly NumberFilterInfo pagesize = new NumberFilterInfo();

        protected override string GetColumnName()
        {
            // The column is BPNAME here, not NAME as in BufferPoolFilterInfo.
            return CaseSensitive ? "BPNAME" : "LOWER(BPNAME)";
        }

        public BufferPoolFilterInfoLUW()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy">The filter to copy.</param>
        public BufferPoolFilterInfoLUW(BufferPoolFilterInfoLUW copy)
            : base(copy)
        {
            // Sub-filters are cloned so that the copy and the original can be edited
            // independently.
            npages = (NumberFilterInfo)copy.npages.Clone();
            pagesize = (NumberFilterInfo)copy.pagesize.Clone();
        }


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="sinfo"></param>
        /// <param name="sc"></param>
        public BufferPoolFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            // Readonly initializers run before this call, so fields missing from the stream keep
            // their defaults.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Creates a copy of this filter.
        /// </summary>
        /// <returns>
        /// The copy object.
        /// </returns>
        public override object Clone()
        {
            return new BufferPoolFilterInfoLUW(this);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode" /> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the base hash only; this stays valid because Equals requires base equality as
            // well.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The base comparison runs first, then the extra numeric fields; a different filter
            // type fails the cast.
            if (!base.Equals(obj))
                return false;
            var info = obj as BufferPoolFilterInfoLUW;

            return info != null &&
                npages.Equals(info.npages) &&
                pagesize.Equals(info.pagesize);
        }

        /// <summary>
        /// Uses the same settings serializer that the deserialization constructor reads with.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
