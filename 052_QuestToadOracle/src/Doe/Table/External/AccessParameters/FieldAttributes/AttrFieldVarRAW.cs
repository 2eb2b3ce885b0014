/*
 * Describes a VARRAW field; it reuses AttrFieldVarcharC's length properties and script and changes
 * only the type name.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldVarRaw : AttrFieldVarcharC
    {
        public AttrFieldVarRaw(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "VARRAW";
        }
    }
}
