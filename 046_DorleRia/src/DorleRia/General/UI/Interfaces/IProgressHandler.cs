/*
 * Accepts a write-only progress adapter and reports step counts per named operation.
 */
using DorleRia.General.UI.Interfaces;

namespace DorleRia.General.UI.Interfaces
{
    public interface IProgressHandler
    {
        IProgressAdapter ProgressAdapter { set; }

        int GetStepCount( string operationName );
    }
}
