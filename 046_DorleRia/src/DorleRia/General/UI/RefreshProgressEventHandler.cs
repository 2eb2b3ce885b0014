/*
 * Progress-refresh delegates: the first two differ only in taking IProgressStatus or
 * IMultiProgress, each with a command progress and callback flag; the third takes an Interval.
 */
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
    public delegate void RefreshProgressEventHandler(
        IProgressStatus progstatus, ICommandProgress icmdprogress,
        CommandExecutingEventArgs.CallbackFlagInd indFlag );
    public delegate void RefreshMultiProgressEventHandler(
        IMultiProgress progstatus, ICommandProgress icmdprogress,
        CommandExecutingEventArgs.CallbackFlagInd indFlag );
    public delegate void RefreshProgressPosHandler( Interval ivl );
}
