using System.ComponentModel;
using System.Runtime.Serialization.Json;
using Quest.Data.Control.Diagnoses;
using Quest.Data.Control.Json;
using Quest.Data.Control.Query;
using Quest.Data.DB2.Query.Provider;
using Quest.Toad.DB2.Editor;
using Diagnostics = Quest.Data.Control.Diagnoses.Diagnostics;
using LongRunningOperation = Quest.Toad.DB2.Editor.Viewing.Dialogs.LongRunningOperation;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Actions on HADR primary and standby roles; TakeOver switches the standby to the primary
    /// role.
    /// </summary>
    public enum HadrAction
    {
        StopPrimary,
        StartPrimary,
        StopStandby,
        StartStandby,
        TakeOver
    }
}
