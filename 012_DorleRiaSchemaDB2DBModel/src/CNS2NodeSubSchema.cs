/*
 * Abstract data-contract node type adding no members to CNS2NodeWithParentLink.
 */
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    public abstract class CNS2NodeSubSchema: CNS2NodeWithParentLink
    {
        protected CNS2NodeSubSchema() :
            base()
        {
        }
    }
}
