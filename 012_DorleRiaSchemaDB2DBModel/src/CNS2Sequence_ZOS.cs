/*
 * A DB2 sequence for z/OS servers that keeps all the base sequence behavior.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Sequence_ZOS : CNS2Sequence
    {
        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }
    }
}
