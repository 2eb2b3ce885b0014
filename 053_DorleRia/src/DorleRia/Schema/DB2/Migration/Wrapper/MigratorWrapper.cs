/*
 * Sets up a manager for DB2 to SQL migration through the base factory.
 */
using DorleRia.General.UI;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.Migration.Wrapper
{
    public class MigratorWrapper: MigrationFactory
    {
        public MigratorWrapper() : base(ManageModeInd.Migration, MigrationModeInd.DB2ToSQL) { }
    }
}
