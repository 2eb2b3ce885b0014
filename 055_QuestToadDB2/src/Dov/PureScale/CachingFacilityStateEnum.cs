using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Editor;
using Quest.Toad.DB2.Editor.Viewing.Dialogs;

namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>
    /// Represents the state of a caching facility object
    /// </summary>
    public enum CachingFacilityStateEnum
    {
        /// <summary>Caching facility is offline</summary>
        Stopped,
        /// <summary>Caching facility role is primary and the state is unknown</summary>
        Restarting,
        /// <summary>Caching facility role is primary but it is in the middle of recovery processing</summary>
        BecomingPrimary,
        /// <summary>Caching facility role is primary and it is online</summary>
        Primary,

        /// <summary>Caching facility role is secondary and it is catching up to the primary</summary>
        Catchup,
        /// <summary>Caching facility role is secondary and it is at peer-state with primary</summary>
        Peer,
        /// <summary>Caching facility is in error state and requires operator intervention</summary>
        Error,
        /// <summary>Non enumerated caching facility state</summary>
        Unknown
    }
}
