/*
 * LUW user node: the shared user model tagged with the UDB database type.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2User_UDB : CNS2User
    {
        public override DBInd DBType { get { return DBInd.UDB; } }
    }
}
