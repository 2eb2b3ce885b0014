/*
 * Describes a VARCHAR field; it reuses AttrFieldVarcharC's length properties and script and
 * changes only _typeName.
 */
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldVarchar : AttrFieldVarcharC
    {
        public AttrFieldVarchar(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "VARCHAR";

        }
    }
}
