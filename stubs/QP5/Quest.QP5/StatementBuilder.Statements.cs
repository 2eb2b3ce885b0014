// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System.Xml.Linq;

namespace Quest.QP5
{
    internal partial class StatementBuilder
    {
        private ChunkTypes BuildStatement(XElement chunk)
        {
            return ChunkTypes.Unknown;
        }
    }
}
