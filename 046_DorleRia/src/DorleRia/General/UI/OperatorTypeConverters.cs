/*
 * Converts filter operator enums between the plugin schema's types and DevExpress filtering types,
 * in both directions. There is one pair of static methods per enum kind: binary, function, group
 * and unary operators, and aggregates. Each method matches members by name in a switch, not by
 * numeric value, so the two enums may number their members differently. For every member a pair
 * lists, converting one way and back gives the starting value. Any value a switch does not list
 * throws NotImplementedException, and the message names the unsupported value.
 */
using System;
using PlInterfaces = DorleRia.Schema.Common.PlInterfaces;
using DevExpress.Data.Filtering;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Only static members are declared here. Callers use the class name and never need an
    /// instance.
    /// </summary>
    public class OperatorTypeConverters
    {
        /// <summary>
        /// Convert plugin BinaryOperatorType to DevExpress BinaryOPeratorType.
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static BinaryOperatorType ToDXBinaryOperatorType(DorleRia.Schema.Common.PlInterfaces.BinaryOperatorType plType)
        {
            // Each case pairs members of the same name. Adding a member to the plugin enum
            // requires a matching case here and in ToPLBinaryOperatorType, or it falls through to
            // the exception.
            switch (plType)
            {
                case PlInterfaces.BinaryOperatorType.Greater: return BinaryOperatorType.Greater;
                case PlInterfaces.BinaryOperatorType.GreaterOrEqual: return BinaryOperatorType.GreaterOrEqual;
                case PlInterfaces.BinaryOperatorType.Less: return BinaryOperatorType.Less;
                case PlInterfaces.BinaryOperatorType.LessOrEqual: return BinaryOperatorType.LessOrEqual;

                // The comparison operators come first, then equality, then arithmetic and bitwise
                // operators. The two methods list the same fourteen members.
                case PlInterfaces.BinaryOperatorType.Equal: return BinaryOperatorType.Equal;
                case PlInterfaces.BinaryOperatorType.NotEqual: return BinaryOperatorType.NotEqual;
                case PlInterfaces.BinaryOperatorType.Plus: return BinaryOperatorType.Plus;
                case PlInterfaces.BinaryOperatorType.Minus: return BinaryOperatorType.Minus;
                case PlInterfaces.BinaryOperatorType.Multiply: return BinaryOperatorType.Multiply;
                case PlInterfaces.BinaryOperatorType.Divide: return BinaryOperatorType.Divide;
                case PlInterfaces.BinaryOperatorType.Modulo: return BinaryOperatorType.Modulo;
                case PlInterfaces.BinaryOperatorType.BitwiseAnd: return BinaryOperatorType.BitwiseAnd;
                case PlInterfaces.BinaryOperatorType.BitwiseOr: return BinaryOperatorType.BitwiseOr;
                case PlInterfaces.BinaryOperatorType.BitwiseXor: return BinaryOperatorType.BitwiseXor;
                // The message uses the enum's ToString, so a value cast from an undefined number,
                // such as 99, yields "Not supported PLFilter.BinaryOperatorType: 99".
                default: throw new NotImplementedException("Not supported PLFilter.BinaryOperatorType: " + plType.ToString());
            }

        }

        /// <summary>
        /// Convert DevExpress BinaryOperatorType to plugin BinaryOperatorType.
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DorleRia.Schema.Common.PlInterfaces.BinaryOperatorType ToPLBinaryOperatorType(DevExpress.Data.Filtering.BinaryOperatorType plType)
        {
            // Inverse of ToDXBinaryOperatorType over the same fourteen members. The parameter is a
            // DevExpress value despite its name, and the result is the plugin enum member of the
            // same name.
            switch (plType)
            {
                case BinaryOperatorType.Greater: return PlInterfaces.BinaryOperatorType.Greater;
                case BinaryOperatorType.GreaterOrEqual: return PlInterfaces.BinaryOperatorType.GreaterOrEqual;
                case BinaryOperatorType.Less: return PlInterfaces.BinaryOperatorType.Less;
                case BinaryOperatorType.LessOrEqual: return PlInterfaces.BinaryOperatorType.LessOrEqual;
                case BinaryOperatorType.Equal: return PlInterfaces.BinaryOperatorType.Equal;
                case BinaryOperatorType.NotEqual: return PlInterfaces.BinaryOperatorType.NotEqual;
                case BinaryOperatorType.Plus: return PlInterfaces.BinaryOperatorType.Plus;
                case BinaryOperatorType.Minus: return PlInterfaces.BinaryOperatorType.Minus;
                case BinaryOperatorType.Multiply: return PlInterfaces.BinaryOperatorType.Multiply;
                case BinaryOperatorType.Divide: return PlInterfaces.BinaryOperatorType.Divide;
                case BinaryOperatorType.Modulo: return PlInterfaces.BinaryOperatorType.Modulo;
                case BinaryOperatorType.BitwiseAnd: return PlInterfaces.BinaryOperatorType.BitwiseAnd;
                case BinaryOperatorType.BitwiseOr: return PlInterfaces.BinaryOperatorType.BitwiseOr;
                case BinaryOperatorType.BitwiseXor: return PlInterfaces.BinaryOperatorType.BitwiseXor;



                // Any DevExpress binary operator without a case above, whether a defined member or
                // a cast number, stops here. The switch gives no fallback value.
                default: throw new NotImplementedException("Not supported DXFilter.BinaryOperatorType: " + plType.ToString());
            }

        }

        /// <summary>
        /// Convert plugin PLFilter.FunctionOperatorType to ODXFilter.FunctionOperatorType.
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DevExpress.Data.Filtering.FunctionOperatorType ToDXFunctionOperatorType(DorleRia.Schema.Common.PlInterfaces.FunctionOperatorType plType)
        {
            // Nine function kinds map one to one, including Custom and None. Other plugin values
            // throw.
            switch (plType)
            {
                case PlInterfaces.FunctionOperatorType.Custom: return DevExpress.Data.Filtering.FunctionOperatorType.Custom;
                case PlInterfaces.FunctionOperatorType.Iif: return DevExpress.Data.Filtering.FunctionOperatorType.Iif;
                case PlInterfaces.FunctionOperatorType.IsNull: return DevExpress.Data.Filtering.FunctionOperatorType.IsNull;
                case PlInterfaces.FunctionOperatorType.Len: return DevExpress.Data.Filtering.FunctionOperatorType.Len;
                case PlInterfaces.FunctionOperatorType.Lower: return DevExpress.Data.Filtering.FunctionOperatorType.Lower;
                // None is passed across as its own member rather than rejected, so a plugin None
                // becomes a DevExpress None.
                case PlInterfaces.FunctionOperatorType.None: return DevExpress.Data.Filtering.FunctionOperatorType.None;
                case PlInterfaces.FunctionOperatorType.Substring: return DevExpress.Data.Filtering.FunctionOperatorType.Substring;
                case PlInterfaces.FunctionOperatorType.Trim: return DevExpress.Data.Filtering.FunctionOperatorType.Trim;
                case PlInterfaces.FunctionOperatorType.Upper: return DevExpress.Data.Filtering.FunctionOperatorType.Upper;

                // An unlisted plugin function kind ends the conversion with this exception. The
                // thrown message starts with "PLFilter" so it can be told apart from the reverse
                // direction.
                default: throw new NotImplementedException("Not supported PLFilter.FunctionOperatorType: " + plType.ToString());
            }

        }

        /// <summary>
        /// Convert DXFilter.FunctionOperatorType to plginFilter.FunctionOperatorType.
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DorleRia.Schema.Common.PlInterfaces.FunctionOperatorType ToPLFunctionOperatorType(DevExpress.Data.Filtering.FunctionOperatorType plType)
        {
            // Inverse of ToDXFunctionOperatorType over the same nine members. Any other DevExpress
            // function kind reaches the default branch and throws.
            switch (plType)
            {
                case DevExpress.Data.Filtering.FunctionOperatorType.Custom: return PlInterfaces.FunctionOperatorType.Custom;
                case DevExpress.Data.Filtering.FunctionOperatorType.Iif: return PlInterfaces.FunctionOperatorType.Iif;
                case DevExpress.Data.Filtering.FunctionOperatorType.IsNull: return PlInterfaces.FunctionOperatorType.IsNull;
                case DevExpress.Data.Filtering.FunctionOperatorType.Len: return PlInterfaces.FunctionOperatorType.Len;
                case DevExpress.Data.Filtering.FunctionOperatorType.Lower: return PlInterfaces.FunctionOperatorType.Lower;
                case DevExpress.Data.Filtering.FunctionOperatorType.None: return PlInterfaces.FunctionOperatorType.None;
                case DevExpress.Data.Filtering.FunctionOperatorType.Substring: return PlInterfaces.FunctionOperatorType.Substring;
                case DevExpress.Data.Filtering.FunctionOperatorType.Trim: return PlInterfaces.FunctionOperatorType.Trim;
                case DevExpress.Data.Filtering.FunctionOperatorType.Upper: return PlInterfaces.FunctionOperatorType.Upper;


                // The "DXFilter" prefix marks a failure in the DevExpress-to-plugin direction.
                default: throw new NotImplementedException("Not supported DXFilter.FunctionOperatorType: " + plType.ToString());
            }
        }

        /// <summary>
        ///  Convert plginFilter.GroupOperatorType to DXFilter.GroupOperatorType
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DevExpress.Data.Filtering.GroupOperatorType ToDXGroupOperatorType(DorleRia.Schema.Common.PlInterfaces.GroupOperatorType plType)
        {
            // Only And and Or are mapped, so a group operator value outside these two throws.
            switch (plType)
            {
                case PlInterfaces.GroupOperatorType.And: return DevExpress.Data.Filtering.GroupOperatorType.And;
                case PlInterfaces.GroupOperatorType.Or: return DevExpress.Data.Filtering.GroupOperatorType.Or;
                // For example, a plugin group value cast from an undefined number such as 5
                // produces "Not supported PLFilter.GroupOperatorType: 5".
                default: throw new NotImplementedException("Not supported PLFilter.GroupOperatorType: " + plType.ToString());
            }
        }

        /// <summary>
        /// Convert DXFilter.GroupOperatorType to plginFilter.GroupOperatorType
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DorleRia.Schema.Common.PlInterfaces.GroupOperatorType ToPLGroupOperatorType(DevExpress.Data.Filtering.GroupOperatorType plType)
        {
            // Mirror of ToDXGroupOperatorType. And maps to And and Or maps to Or.
            switch (plType)
            {
                case DevExpress.Data.Filtering.GroupOperatorType.And: return PlInterfaces.GroupOperatorType.And;
                case DevExpress.Data.Filtering.GroupOperatorType.Or: return PlInterfaces.GroupOperatorType.Or;
                default: throw new NotImplementedException("Not supported DXFilter.GroupOperatorType: " + plType.ToString());
            }
        }

        /// <summary>
        /// Convert plginFilter.UnaryOperatorType to DXFilter.UnaryOperatorType
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DevExpress.Data.Filtering.UnaryOperatorType ToDXUnaryOperatorType(DorleRia.Schema.Common.PlInterfaces.UnaryOperatorType plType)
        {
            // Five unary kinds map by name: Minus, Not, IsNull, BitwiseNot and Plus. Any other
            // plugin value throws.
            switch (plType)
            {
                case PlInterfaces.UnaryOperatorType.Minus: return DevExpress.Data.Filtering.UnaryOperatorType.Minus;
                case PlInterfaces.UnaryOperatorType.Not: return DevExpress.Data.Filtering.UnaryOperatorType.Not;
                // This unary IsNull is a separate member from the function-kind IsNull handled by
                // ToDXFunctionOperatorType. The two are never converted into each other.
                case PlInterfaces.UnaryOperatorType.IsNull: return DevExpress.Data.Filtering.UnaryOperatorType.IsNull;
                case PlInterfaces.UnaryOperatorType.BitwiseNot: return DevExpress.Data.Filtering.UnaryOperatorType.BitwiseNot;
                case PlInterfaces.UnaryOperatorType.Plus: return DevExpress.Data.Filtering.UnaryOperatorType.Plus;
                default: throw new NotImplementedException("Not supported PLFilter.UnaryOperatorType: " + plType.ToString());
            }
        }

        /// <summary>
        /// Convert DXFilter.UnaryOperatorType to plginFilter.UnaryOperatorType
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DorleRia.Schema.Common.PlInterfaces.UnaryOperatorType ToPLUnaryOperatorType(DevExpress.Data.Filtering.UnaryOperatorType plType)
        {
            // Inverse of ToDXUnaryOperatorType over the same five members.
            switch (plType)
            {
                case DevExpress.Data.Filtering.UnaryOperatorType.Minus: return PlInterfaces.UnaryOperatorType.Minus;
                case DevExpress.Data.Filtering.UnaryOperatorType.Not: return PlInterfaces.UnaryOperatorType.Not;
                case DevExpress.Data.Filtering.UnaryOperatorType.IsNull: return PlInterfaces.UnaryOperatorType.IsNull;
                case DevExpress.Data.Filtering.UnaryOperatorType.BitwiseNot: return PlInterfaces.UnaryOperatorType.BitwiseNot;
                case DevExpress.Data.Filtering.UnaryOperatorType.Plus: return PlInterfaces.UnaryOperatorType.Plus;

                // Any DevExpress unary kind not listed above, or an undefined number, ends here
                // with the value named in the message.
                default: throw new NotImplementedException("Not supported DXFilter.UnaryOperatorType: " + plType.ToString());
            }
        }
        /// <summary>
        /// Convert plgin aggregate type to DX aggregate type.
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DevExpress.Data.Filtering.Aggregate ToDXAggregate(DorleRia.Schema.Common.PlInterfaces.Aggregate plType)
        {
            // Six aggregate kinds map by name: Exists, Avg, Count, Max, Min and Sum. Any other
            // plugin value throws.
            switch (plType)
            {
                case PlInterfaces.Aggregate.Exists: return DevExpress.Data.Filtering.Aggregate.Exists;
                case PlInterfaces.Aggregate.Avg: return DevExpress.Data.Filtering.Aggregate.Avg;
                case PlInterfaces.Aggregate.Count: return DevExpress.Data.Filtering.Aggregate.Count;
                case PlInterfaces.Aggregate.Max: return DevExpress.Data.Filtering.Aggregate.Max;
                case PlInterfaces.Aggregate.Min: return DevExpress.Data.Filtering.Aggregate.Min;
                case PlInterfaces.Aggregate.Sum: return DevExpress.Data.Filtering.Aggregate.Sum;
                // The thrown message carries the plugin aggregate's ToString text, so an undefined
                // value shows as its number.
                default: throw new NotImplementedException("Not supported PLFilter.Aggregate: " + plType.ToString());
            }
        }
        /// <summary>
        /// Conver DX aggregate to plugin aggregate.
        /// </summary>
        /// <param name="plType"></param>
        /// <returns></returns>
        public static DorleRia.Schema.Common.PlInterfaces.Aggregate ToPLAggregate(DevExpress.Data.Filtering.Aggregate plType)
        {
            // Inverse of ToDXAggregate over the same six members. A DevExpress aggregate outside
            // them throws instead of being given a default.
            switch (plType)
            {
                case DevExpress.Data.Filtering.Aggregate.Exists: return PlInterfaces.Aggregate.Exists;
                case DevExpress.Data.Filtering.Aggregate.Avg: return PlInterfaces.Aggregate.Avg;
                case DevExpress.Data.Filtering.Aggregate.Count: return PlInterfaces.Aggregate.Count;
                case DevExpress.Data.Filtering.Aggregate.Max: return PlInterfaces.Aggregate.Max;
                case DevExpress.Data.Filtering.Aggregate.Min: return PlInterfaces.Aggregate.Min;
                case DevExpress.Data.Filtering.Aggregate.Sum: return PlInterfaces.Aggregate.Sum;
                default: throw new NotImplementedException("Not supported DXFilter.Aggregate: " + plType.ToString());
            }
        }
    }
}
