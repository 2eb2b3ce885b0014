// Own code: the engine's exception kinds and change states the compare UI reports with.
using System;

namespace DorleRia.General.Sys
{
    /// <summary>How an exception raised to the UI is to be treated.</summary>
    public enum ExceptionTypes
    {
        NONE,
        Error,
        Warning,
        warning,
        serious,
        Connection,
        Controlled,
        ET_EXCEPTION,
        KNOWN_LOGGED,
        KNOWN_ONLY,
        NOT_KNOWN,
        cetGeneralWarning
    }
}

namespace DorleRia.Schema.Common.Sys
{
    /// <summary>Whether a group of settings was changed (and whether the change needs the model reloaded).</summary>
    [Flags]
    public enum ChangeState
    {
        NotChanged = 0,
        Changed = 1,
        ChangedDB = 2
    }
}
