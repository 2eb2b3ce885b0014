/*
 * Seven event delegate types in the (sender, args) pattern; each binds its own argument class,
 * such as WizardEventArgs for StateEventHandler, so handlers receive typed data without casting.
 */
using DorleRia.General.UI;

namespace DorleRia.General.UI
{
    public delegate void StateEventHandler( object sender, WizardEventArgs args );
    public delegate void RecentEventHandler( object sender, RecentEventArgs args );
    public delegate void ServerEventHandler( object sender, ServerEventArgs args );
    public delegate void RegisterServerEventHandler( object sender, RegisterServerEventArgs args );
    public delegate void SnapshotHandler( object sender, SnapshotEventArgs args );
    public delegate void SynchronizeStateEventHandler( object sender, SynchronizeStateEventArgs args );
    public delegate void RecollectImageListHandler( object sender, ReCollectTreeEventArgs args );
}
