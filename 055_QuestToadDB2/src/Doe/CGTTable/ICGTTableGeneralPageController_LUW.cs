/*
 * LoadData accepts any ICNSNode and returns LUW CGTTable properties, while SaveData requires the
 * concrete CNS2Table_UDB. Validate also receives an objectType string.
 */
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.DB2.Doe.CGTTable
{
    internal interface ICGTTableGeneralPageController_LUW : IGeneralPageController, IControllerWithConnection
    {
        ICGTTableProperties_LUW LoadData(ICNSNode node, bool IsAlter);
        void SaveData(CNS2Table_UDB node);
        void Validate(ScriptInfo scriptInfo, DoePageControl pageControl, string objectType);
    }
}
