/*
 * A DB2 sequence for UDB servers that reports support for automatic revalidation, which the base
 * sequence does not declare.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Sequence_UDB : CNS2Sequence
    {
        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }

        public override bool SupportsAutomaticRevalidation
        {
            get
            {
                return true;
            }
        }
    }
}
