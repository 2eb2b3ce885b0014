/*
 * UDB trigger variant that reports DBInd.UDB as its database type and enables automatic
 * revalidation, inheriting all other trigger behaviour.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Trigger_UDB : CNS2Trigger
    {
        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }

        public override bool SupportsAutomaticRevalidation
        {
            get { return true; }
        }
    }
}
