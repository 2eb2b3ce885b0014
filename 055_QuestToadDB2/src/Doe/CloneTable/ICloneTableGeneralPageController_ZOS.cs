/*
 * Defines the ZOS clone-table general page controller. LoadData takes the table, an alter flag and
 * the base table's ITrl and returns clone properties. SaveData writes into a CNS2Table_ZOS, and
 * Validate receives an objectType string.
 */
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.CloneTable
{
    internal interface ICloneTableGeneralPageController_ZOS : IHasConnection
    {
        ICloneTableProperties_ZOS LoadData(CNS2Table_ZOS cnsTable, bool isAlter, ITrl baseTableTrl);
        void SaveData(CNS2Table_ZOS cnsTable);
        void Validate(ScriptInfo scriptInfo, DoePageControl pageControl, string objectType);
    }
}
