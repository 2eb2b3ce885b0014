/*
 * Delegate type for handlers that receive HelpSystemEventArgs with a sender.
 */
using DorleRia.General.UI.Help;

namespace DorleRia.General.UI.Help
{
    public delegate void HelpEventHandler( object sender, HelpSystemEventArgs args );
}
