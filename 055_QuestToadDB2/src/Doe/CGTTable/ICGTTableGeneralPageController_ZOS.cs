/*
 * Unlike the LUW version, LoadData here already requires a CNS2Table_ZOS and returns the shared
 * IBaseTableProperties_ZOS.
 */
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.DB2.Doe.CGTTable
{
    internal interface ICGTTableGeneralPageController_ZOS : IGeneralPageController, IControllerWithConnection
    {
        IBaseTableProperties_ZOS LoadData(CNS2Table_ZOS node, bool IsAlter);
        void SaveData(CNS2Table_ZOS node);
        void Validate(ScriptInfo scriptInfo, DoePageControl pageControl, string objectType);
    }
}
