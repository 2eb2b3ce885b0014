/*
 * Describes a DOUBLE field; its whole script comes from the base class's GetBaseScript, with
 * _typeName set to DOUBLE.
 */
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldDouble : BaseAttrField
    {
        public AttrFieldDouble(AttrColumn colAttr) : base(colAttr)
        {
           _typeName = "DOUBLE";

        }

        public override string GetScript()
        {
            return base.GetBaseScript();
        }
    }
}
