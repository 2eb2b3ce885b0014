/*
 * Contract for producing import and export scripts from source or target, plus a script run after
 * the data.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    public interface IScriptData
    {
        bool CanScriptData { get; }
        string ScriptImportFromSource();
        string ScriptImportFromTarget();
        string ScriptExportFromSource();
        string ScriptExportFromTarget();
        bool UseDoubleRecreation { get; }
        string ScriptAfterData();
        bool NeedScriptAfterData { get; }
    }
}
