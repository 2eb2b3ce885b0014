/*
 * Describes a VARRAWC field; it reuses AttrFieldVarcharC's length properties and script and
 * changes only the type name.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldVarRawC : AttrFieldVarcharC
    {
        public AttrFieldVarRawC(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "VARRAWC";
        }
    }
}
