/*
 * Event delegate type whose handlers receive ScriptGenEventArgs with the sender.
 */
using DorleRia.General.UI;

namespace DorleRia.General.UI
{
    public delegate void ScriptGenEventHandler( object sender, ScriptGenEventArgs args );
}
