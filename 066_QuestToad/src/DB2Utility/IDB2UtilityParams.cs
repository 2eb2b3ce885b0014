/*
 * Inputs for one DB2 utility run: two connections, utility kind, object container, platform flag,
 * template settings and statement delimiter. Several properties have setters, so values such as
 * unload dataset names and export file names can be assigned after creation.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2Utility
{
    public interface IDB2UtilityParams
    {
        IDbConnection Connection {get;}
        IDbConnection ConnectionSecond {get;}
        UtilityInd Utility {get;}
        IObjectsContainer Objects {get;}
        bool ZOS {get;}
        UtilTemplateSettings UtilTemplSettings {get;}
        string StatementDelimiter {get;}
        /// <summary>
        /// Non-generic list, so element types are not checked at compile time.
        /// </summary>
        ArrayList UnloadDSN {get; set;}
        IDictionary<string, string> ExportFileName {get; set;}
        bool TargetDBIsPartitioned {get; set;}
        QuotingTypeInd Quotation {get; set;}
        ReverseToBackup Reverse {get;}
        bool RecoveryGenerating {get;}
        bool AlwaysCollectIndexStatistics {get; set;}
        bool UseLoadReplace {get;}
    }
}
