/*
 * Holds the three-member z/OS form; BuiltInType and ArrayType share values 0 and 1 with the
 * Variable enum.
 */
using System;

namespace Quest.Toad.DB2.Doe.VariableZOS
{
    public enum BaseObjectEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Built-in type")]
        BuiltInType,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Array type")]
        ArrayType,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Distinct type")]
        DistinctType
    }
}
