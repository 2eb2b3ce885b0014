/*
 * Declares the abstract pair type for trusted contexts under a database pair, reporting its item
 * type as TrustedContext.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public abstract class CNS2PairTrustedContext : CNS2TopPair<CNS2TrustedContext, CNS2PairDatabase>
    {
        public override SQLObject ItemType
        {
            get { return SQLObject.TrustedContext; }
        }
    }
}
