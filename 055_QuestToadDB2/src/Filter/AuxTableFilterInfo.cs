using System;
using System.Runtime.Serialization;
using Quest.Toad;
using Quest.Toad.Filter;
using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Saved filter for auxiliary tables: matches on the table name plus the creator, database,
    /// tablespace, remarks, row count and creation time fields below.
    /// </summary>
    [Serializable]
    public sealed class AuxTableFilterInfo : DB2SqlFilterInfo
    {
        /// <summary>
        /// Each SqlFilterColumn pairs the raw column with its LOWER() form, used when matching
        /// ignores case.
        /// </summary>
        [GlobalizedName("Creator")]
        [SqlFilterColumn("CREATOR", "LOWER(CREATOR)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Creator
        {
            get { return creator; }
        }
        private readonly StringFilterInfo creator = new StringFilterInfo();

        [GlobalizedName("Database")]
        [SqlFilterColumn("DBNAME", "LOWER(DBNAME)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Database
        {
            get { return database; }
        }
        private readonly StringFilterInfo database = new StringFilterInfo();

        [GlobalizedName("Tablespace")]
        [SqlFilterColumn("TSNAME", "LOWER(TSNAME)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Tablespace
        {
            get { return tablespace; }
        }
        private readonly StringFilterInfo tablespace = new StringFilterInfo();

        [GlobalizedName("Remarks")]
        [SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Remarks
        {
            get { return remarks; }
        }
        private readonly StringFilterInfo remarks = new StringFilterInfo();

        [GlobalizedName("Created By")]
        [SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Createdby
        {
            get { return createdby; }
        }
        private readonly StringFilterInfo createdby = new StringFilterInfo();

        /// <summary>
        /// Row count is numeric, so it carries a single column with no lowercase variant.
        /// </summary>
        [GlobalizedName("Number of rows")]
        [SqlFilterColumn("CARDF")]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Cardf
        {
            get { return cardf; }
        }
        private readonly NumberFilterInfo cardf = new NumberFilterInfo();

        [GlobalizedName("Created")]
        [SqlFilterColumn("CREATEDTS")]
        [GlobalizedCategory("Additional Fields")]
        public DateTimeFilterInfo CreatedTS
        {
            get { return createdTS; }
        }
        private readonly DateTimeFilterInfo createdTS = new DateTimeFilterInfo();

        protected override string GetColumnName()
        {
            // With case-insensitive matching the name column is wrapped in LOWER() so values
            // compare regardless of case.
            return CaseSensitive ? "t.Name" : "LOWER(t.Name)";
        }

        public AuxTableFilterInfo()
        {
            // Only the database sub-filter copies the case setting at construction; it is read
            // once here, so later changes to CaseSensitive are not passed on.
            database.CaseSensitive = CaseSensitive;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy">The filter to copy.</param>
        public AuxTableFilterInfo(AuxTableFilterInfo copy)
            : base(copy)
        {
            // Each sub-filter is cloned rather than shared, so editing the copy never changes the
            // original's fields.
            creator = (StringFilterInfo)copy.creator.Clone();
            database = (StringFilterInfo)copy.database.Clone();
            tablespace = (StringFilterInfo)copy.tablespace.Clone();
            remarks = (StringFilterInfo)copy.remarks.Clone();
            createdby = (StringFilterInfo)copy.createdby.Clone();
            cardf = (NumberFilterInfo)copy.cardf.Clone();
            createdTS = (DateTimeFilterInfo)copy.createdTS.Clone();
        }


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="sinfo"></param>
        /// <param name="sc"></param>
        public AuxTableFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            // Fields are restored by the shared settings deserializer instead of the base
            // constructor; the readonly initializers still run first, giving defaults for any
            // missing value.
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
            return new AuxTableFilterInfo(this);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode" /> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash comes from the base only, which keeps it consistent with Equals: equal objects
            // also pass base.Equals.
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
            // Base fields are compared first; the cast then rejects objects of any other filter
            // type.
            if (!base.Equals(obj))
                return false;
            var info = obj as AuxTableFilterInfo;

            return info != null &&
                creator.Equals(info.creator) &&
                database.Equals(info.database) &&
                tablespace.Equals(info.tablespace) &&
                remarks.Equals(info.remarks) &&
                createdby.Equals(info.createdby) &&
                cardf.Equals(info.cardf) &&
                createdTS.Equals(info.createdTS);
        }

        /// <summary>
        /// Writing goes through the same settings serializer that the deserialization constructor
        /// reads from, so both sides must stay paired.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
