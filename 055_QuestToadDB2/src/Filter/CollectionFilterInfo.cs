using System;
using System.Runtime.Serialization;
using Quest.Toad;
using Quest.Toad.Filter;
using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Saved filter for collections, matching on the Name column with no extra fields.
    /// </summary>
    [Serializable]
    public sealed class CollectionFilterInfo : DB2SqlFilterInfo
    {
        protected override string GetColumnName()
        {
            // LOWER() is applied when matching ignores case, so the comparison does not depend on
            // letter case.
            return CaseSensitive ? "Name" : "LOWER(Name)";
        }

        public CollectionFilterInfo()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy">The filter to copy.</param>
        public CollectionFilterInfo(CollectionFilterInfo copy)
            : base(copy)
        {
        }


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="sinfo"></param>
        /// <param name="sc"></param>
        public CollectionFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            // Restored through the shared settings deserializer, which pairs with GetObjectData.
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
            return new CollectionFilterInfo(this);
        }

        /// <summary>
        /// Must stay in step with the deserialization constructor so that saved filters reload.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
