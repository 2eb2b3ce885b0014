/*
 * Turns each parameter row of a function into a child node, whose location is this node's location
 * plus "/" and the encoded name.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    /// <summary>Parameters tab of a function; the row of parameter 0 is its return value.</summary>
    public sealed class UdfParametersTrl : RoutineParametersTrl
    {
        public UdfParametersTrl(string trl, IConnection conn)
            : base(trl, conn, false)
        {
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            ChildParam param = ReadParam(row);
            // A row whose parameter name is null or empty is named "RETURN".
            string name = string.IsNullOrEmpty(param.Name) ? "RETURN" : param.Name;
            return new UdfParamChildTrl(Location + "/" + TrlParser.Encode(name), Connection, param) { Name = name };
        }
    }
}
