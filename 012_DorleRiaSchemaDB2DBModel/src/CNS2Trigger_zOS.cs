/*
 * Trigger variant that only reports DBInd.ZOS as its database type, inheriting everything else.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Trigger_ZOS : CNS2Trigger
    {
        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }
    }
}
