/*
 * Lists the six kinds of base object a variable can be built on, with GlobalizedName texts;
 * BuiltInType is 0 and the default.
 */
using System;

namespace Quest.Toad.DB2.Doe.Variable
{
    /// <summary>
    /// DistinctType is value 3 here but 2 in the VariableZOS enum of the same name.
    /// </summary>
    public enum BaseObjectEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Built-in type")]
        BuiltInType,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Array type")]
        ArrayType,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Cursor type")]
        CursorType,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Distinct type")]
        DistinctType,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Reference type")]
        ReferenceType,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Row type")]
        RowType
    }
}
