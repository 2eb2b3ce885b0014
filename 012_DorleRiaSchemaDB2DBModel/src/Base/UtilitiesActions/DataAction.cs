/*
 * Builds the data-movement script for a list of compare pairs by handing the pairs to
 * ToadDB2UtilityWrapper, with the wrapper call and its mode picked from ActionType and the utility
 * template settings. Only GetScript does work here: the tree and final-script overrides throw
 * NotSupportedException, so callers must go through GetScript.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2Utility;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    /// <summary>
    /// Provides all methods for generating data script
    /// </summary>
    public class DataAction : LuwUtilitieModel<ILookup<NodeId, ICNSNode>>
    {
        public DataAction(IList<ICNSPair> pairsList, ScriptActionType actionType) : base(pairsList, actionType)
        {
        }

        /// <summary>
        /// Stub
        /// </summary>
        /// <returns></returns>
        public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the data script for the current utilitie
        /// </summary>
        /// <returns></returns>
        public IList<string> GetScript()
        {
            // The explicit cast leaves a missing option as null but throws InvalidCastException if
            // the option holds another type.
            UtilTemplateSettings templateSettings = (UtilTemplateSettings)RootManager.PLSettings.GetOption(PlOptionIdx.UtilTemplateSettings);

            // Export starts true only when settings exist and the load utility is off; with no
            // settings this stays false unless the column check below turns it on.
            bool isExportType = templateSettings != null && !templateSettings.UseLoadUtil;

            // Column types that force the Export path for LUW schema-data and migrate-data
            // scripts.
            List<DataTypeInd> specificTypes = new List<DataTypeInd>
            {
                DataTypeInd.UDT,
                DataTypeInd.Xml,
                DataTypeInd.Character_LOB,
                DataTypeInd.Binary_LOB,
                DataTypeInd.Dbcs_Graphic_LOB,
                DataTypeInd.Row
            };

            switch (ActionType)
            {
                case ScriptActionType.UtilitiesExportSchema:
                    return new List<string> { ToadDB2UtilityWrapper.ExportTableData(Pairs, true, ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly, false, ReverseToBackup.No) };

                case ScriptActionType.UtilitiesExportSchemaData:
                case ScriptActionType.UtilitiesMigrateData:
                    // Because && binds tighter than ||, the column scan runs only for DB2_LUW.
                    // Example: a base table on the second side with an Xml column makes this true
                    // even when UseLoadUtil is set, so Export is used instead of Load.
                    isExportType = isExportType || RootManager.DBType == DBInd.DB2_LUW && Pairs
                                       .Select(p => p.NodeSecond).OfType<CNS2Table>().Where(t => t != null && t.Type == CNS2Table.TypeInd.Base)
                                       .SelectMany(t => t.Columns).Cast<CNS2Column>().Any(c => specificTypes.Contains(c.Datatype.TypeInd));
                    // ExportSchemaData reads the target state and MigrateData reads the source
                    // state, while the export-or-load choice comes from isExportType.
                    return new List<string> { ToadDB2UtilityWrapper.UniversalImportLoad(false, Pairs, true,
                        ActionType == ScriptActionType.UtilitiesExportSchemaData ? ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly : ToadDB2UtilityWrapper.ServerModeInd.UseSourceStateOnly, 
                        isExportType ? ToadDB2UtilityWrapper.eImportExport.Export : ToadDB2UtilityWrapper.eImportExport.Load, false, ReverseToBackup.No) };

                case ScriptActionType.UtilitiesExportStateData:
                    // This case unloads through the root manager and returns null rather than a
                    // script, as the default case does, so callers must accept null.
                    RootManager.UnloadMigrateData(true, true);
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Stub
        /// </summary>
        /// <returns></returns>
        public override string GenerateFinalScript()
        {
            throw new NotSupportedException();
        }
    }
}
