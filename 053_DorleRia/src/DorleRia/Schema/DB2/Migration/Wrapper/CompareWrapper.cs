/*
 * Sets up a manager for schema sync from DB2 to SQL through the base factory.
 */
using DorleRia.General.UI;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.Migration.Wrapper
{
    public class CompareWrapper: MigrationFactory
    {
        public CompareWrapper() : base(ManageModeInd.SyncSchemas, MigrationModeInd.DB2ToSQL) { }
    }
}
