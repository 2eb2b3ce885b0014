/*
 * Plain holder of a user name, application name, range ID and limit ID.
 */
using System;

namespace Quest.Toad.SAP.Trl.ASE.ResourceLimit
{
    public class ResourceLimitData
    {
        public String UserName { get; set; }
        public String AppName { get; set; }
        public Int32 RangeID { get; set; }
        public Int32 LimitID { get; set; }
    }
}
