using System.Collections.Generic;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    #region ICNSModelDifferences
    //extension interface for differences script generation
    public interface ICNSModelDifferences
    {
        DifferenceTree GetDifferences(ICNSNode pTarget);
    }
    public interface IModelDifferences
    {
        DifferenceTree GetDifferences(IModelDifferences pTarget);
    }
    #endregion
    public interface ILabeled
    {
        string Label { get; set; }
    }
    public interface IOrdered
    {
        int SeqNo { get; set; }
    }
    public interface IHierarchic
    {
        CNS2FullName Super { get; set; }

        CNS2FullName RowType { get; set; }

        /// <summary> Column structured type with columns as fields  </summary>
        CNS2Column_UDB OidColumn { get; set; }
    }
    public interface IPairContainer
    {
        void Add(ICNSPair pair);
    }
    public interface ICNS2PairWithColumns : ICNSPair, IHasRootManager
    {
        PairCollection<string> Columns { get; }

        /// <summary>
        /// bDirection picks which side of the pair the lookup uses.
        /// </summary>
        bool IsColumnUserDefined(string sColName, bool bDirection, bool bByTargetName);

        /// <summary>
        /// Gets a renamed column name.
        /// </summary>
        /// <param name="sColName">The column name</param>
        /// <param name="bDirection">The direction</param>
        /// <param name="bByTargetName">True, if a target name used to renaming</param>
        /// <returns>a renamed column name or empty string</returns>
        string GetColumnRenamedName(string sColName, bool bDirection, bool bByTargetName);

        /// <summary>
        /// The keys and values follow the same direction and bByTarget rules as
        /// GetColumnRenamedName.
        /// </summary>
        IDictionary<string, string> GetRenamedColumns(bool bDirection, bool bByTarget);

    }
    /// <summary>
    /// The base list repeats ICNSPair and IHasRootManager, which ICNS2PairWithColumns already
    /// inherits. The repeat has no effect.
    /// </summary>
    public interface ICNS2PairWithConstraints : ICNS2PairWithColumns, ICNSPair, IHasRootManager, IPairContainer
    {
        PairCollection Constraints { get; }

        void FillConstraints();

        PairCollection FKeysFrom { get; }

        /// <summary>
        /// arTypes limits which constraint object types are scripted; bCreate chooses create over
        /// drop scripts.
        /// </summary>
        void ScriptConstraints(IScriptBuilder iSB, bool bCreate, bool bContinuous, SQLObject[] arTypes);
    }
    public interface ICheckData
    {
        string ScriptCheckData();
        /// <summary>
        /// A caller should check this flag before using ScriptCheckData.
        /// </summary>
        bool NeedCheckData { get; }
    }
    public interface IScriptReorg
    {
        string ScriptReorg();
        bool ReorgNeeded { get; set; }
    }
    public interface IScriptRebuild
    {
        bool RebuildNeeded { get; }
        string ScriptRebuild();
    }
    public interface IScriptRunStats
    {
        bool RunStatsNeeded { get; }
        string ScriptRunStats();
    }
    public interface IHasDatatype
    {
        CNS2Datatype Datatype { get; set; }
    }
    public interface IHasQualifier
    {
        string Qualifier { get; }
    }
    /// <summary>
    /// if object has a func path
    /// </summary>
    public interface IHasFuncPath
    {
        string FuncPath
        {
            get;
            set;
        }
    }
}
