/*
 * Defines the LUW CGTTable columns page controller. LoadColumns builds a bindable list of column
 * interfaces from a CNS2Table_UDB and an alter flag. SaveColumns writes into a table, given the
 * original table and the alter and create-like flags. Validate takes table properties.
 */
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.Db;
using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.CGTTable
{
    internal interface ICGTTableColumnsPageController_LUW : IGridWithPropertyGridController, IGridController, IHasConnection
    {
        BindingList<IBaseColumnProperties> LoadColumns(CNS2Table_UDB table, bool isAlter);
        void SaveColumns(CNS2Table_UDB table, CNS2Table_UDB origTable, bool IsAlter, bool IsCreateLike);
        void Validate(Toad.Doe.ScriptInfo scriptInfo, Toad.Doe.Base.DoePageControl pageControl, ICGTTableProperties_LUW tableProperties, bool IsAlter);
    }
}
