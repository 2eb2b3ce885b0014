/*
 * Option identifiers with explicit values 0 through 4, so casts to and from int stay stable.
 */
using System.Windows.Forms;

using Quest.Toad;
using Quest.Toad.Controls;
using DorleRia.General.Sys;


namespace DorleRia.General.UI.MigrationWizard.Pages
{
    public enum OptionsValue
    {
        MigrateData = 0,
        MigrateObjects = 1,
        MigrateStatistics = 2,
        RunStatistics = 3,
        IsReserveData = 4

    }
}
