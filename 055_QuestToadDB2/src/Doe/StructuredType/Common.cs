using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.BuiltInType;

namespace Quest.Toad.DB2.Doe.StructuredType
{
    /// <summary>
    /// Common Doe functions
    /// </summary>
    public sealed class Common
    {
        /// <summary>
        /// Is the type's length fixed
        /// </summary>
        /// <param name="typeName">type name to check</param>
        /// <returns>
        /// <b>true</b> if type's length is fixed, <b>false</b> otherwise
        /// </returns>
        public static bool IsBuiltinTypeLengthFixed(string typeName)
        {
            // A throwaway options object is built only to reuse its per-type rules; the empty
            // first argument carries no schema.
            var _options = new DBTypeOptions(string.Empty, typeName);
            return _options.IsLengthFixed;
        }

        /// <summary>
        /// Does type supports for_bit_data attribute
        /// </summary>
        /// <param name="typeName">type name to check</param>
        /// <returns>
        /// <b>true</b> if type supports for_bit_data attribute, <b>false</b> otherwise        
        /// </returns>
        public static bool IsForBitData(string typeName)
        {
            // Same approach: the options object decides whether FOR BIT DATA is allowed for this
            // type name.
            var _options = new DBTypeOptions(string.Empty, typeName);
            return _options.IsCanForBitData;
        }
    }
}
