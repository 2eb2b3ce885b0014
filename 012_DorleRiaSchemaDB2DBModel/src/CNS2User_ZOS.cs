/*
 * z/OS user node: the shared user model tagged with the zOS database type.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2User_ZOS : CNS2User
    {
        public override DBInd DBType { get { return DBInd.zOS; } }
    }
}
