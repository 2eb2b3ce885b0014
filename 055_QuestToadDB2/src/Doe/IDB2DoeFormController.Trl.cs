/*
 * Declares a callback that returns a NotificationInfo for an ITrl under a current schema and must
 * assign the resulting schema to its out parameter.
 */
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.Doe;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe
{
    public delegate NotificationInfo GetTrlScript(ITrl trl, string currentSchema, out string newCurrentSchema);
    
}
