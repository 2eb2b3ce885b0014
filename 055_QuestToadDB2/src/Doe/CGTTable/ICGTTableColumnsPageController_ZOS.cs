/*
 * ZOS counterpart of the LUW columns controller. LoadColumns takes a create-like flag instead of
 * an alter flag and returns the concrete BaseColumnProperties_ZOS type. SaveColumns has no
 * create-like flag.
 */
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.Db;
using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.CGTTable
{
    internal interface ICGTTableColumnsPageController_ZOS : IGridWithPropertyGridController, IGridController, IHasConnection
    {
        BindingList<BaseColumnProperties_ZOS> LoadColumns(CNS2Table_ZOS table, bool isCreateLike);
        void SaveColumns(CNS2Table_ZOS table, CNS2Table_ZOS origTable, bool IsAlter);
        void Validate(Toad.Doe.ScriptInfo scriptInfo, Toad.Doe.Base.DoePageControl pageControl, IBaseTableProperties_ZOS tableProperties, bool IsAlter);
    }
}
