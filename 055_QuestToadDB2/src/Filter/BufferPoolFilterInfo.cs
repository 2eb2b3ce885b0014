using System;
using System.Runtime.Serialization;
using Quest.Toad;
using Quest.Toad.Filter;
using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Saved filter for buffer pools that matches on the NAME column only and adds no extra fields.
    /// </summary>
    [Serializable]
    public sealed class BufferPoolFilterInfo : DB2SqlFilterInfo
    {
        protected override string GetColumnName()
        {
            // This variant reads the NAME column; the LUW variant reads BPNAME instead.
            return CaseSensitive ? "NAME" : "LOWER(NAME)";
        }

        public BufferPoolFilterInfo()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy">The filter to copy.</param>
        public BufferPoolFilterInfo(BufferPoolFilterInfo copy)
            : base(copy)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="sinfo"></param>
        /// <param name="sc"></param>
        public BufferPoolFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            // Restored through the shared settings deserializer, the counterpart of GetObjectData
            // below.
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
            return new BufferPoolFilterInfo(this);
        }

        /// <summary>
        /// Must stay paired with the deserialization constructor so that saved filters reload.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
