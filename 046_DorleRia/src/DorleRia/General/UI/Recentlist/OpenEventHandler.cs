/*
 * Callback receiving a single file string and no sender argument.
 */
namespace DorleRia.General.UI.Recentlist
{
    public delegate void OpenEventHandler( string file );
}
