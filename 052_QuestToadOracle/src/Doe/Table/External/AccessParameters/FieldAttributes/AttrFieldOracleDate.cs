/*
 * Describes an Oracle DATE field; its script is the base class's GetBaseScript, using the two-word
 * _typeName "Oracle DATE".
 */
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldOracleDate : BaseAttrField
    {
        public AttrFieldOracleDate(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "Oracle DATE";
        }

        public override string GetScript()
        {
            return base.GetBaseScript();
        }
    }
}
