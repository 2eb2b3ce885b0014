/*
 * Declares an enum that tags the kind of container load, and the contract through which a space
 * usage control reads its owner's connection, tablespaces and current index, and reports a
 * finished load.
 */
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    /// <summary>
    /// Values are pinned from 0 to 4, so stored or compared numbers stay the same if members are
    /// reordered.
    /// </summary>
    public enum ContainerLoadType
    {
        Tablespace = 0,
        Database = 1,
        TSRowChanged = 2,
        Refresh = 3,
        SpaceCalculator = 4
    }

    /// <summary>
    /// Interface for Space Usage Control to talk to owner
    /// </summary>
    public interface IDB2SpaceUsageControl
    {
        IConnection Connection { get; }

        IList<SpaceAdminTablespace> Tablespaces { get; }

        int TS_IDX { get; set; }

        void ContainerLoadComplete(int tsIndex, ContainerLoadType type);

        void SuppressCustomDrawRowIndicatorContainers();

        void ResumeCustomDrawRowIndicatorContainers();
    }
}
