using System.Collections;
using System.Collections.Generic;

namespace Quest.Toad.DB2Utility
{
    /// <summary>
    /// An object that carries its own export file names (LUW) or unload datasets (z/OS) for the
    /// utility statements generated for it.
    /// </summary>
    public interface IDB2UtilityAdditionalParams
    {
        IDictionary<string, string> ExportName { get; set; }
        ArrayList UnloadDSN { get; set; }
    }
}
