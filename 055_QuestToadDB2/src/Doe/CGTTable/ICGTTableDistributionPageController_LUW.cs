/*
 * LoadDistributionKeyColumns takes all columns plus key columns in a SortedList keyed by int,
 * which enumerates in ascending key order. SaveDistributionKeyColumns writes into a CNS2Table_UDB.
 */
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.Base;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.CGTTable
{
    internal interface ICGTTableDistributionPageController_LUW : IListToOrderedListSelectController
	{
        void LoadDistributionKeyColumns(IBindingList allColumns, SortedList<int, string> keyColumns);
        void SaveDistributionKeyColumns(CNS2Table_UDB table);
        void Validate(Toad.Doe.ScriptInfo scriptInfo, Toad.Doe.Base.DoePageControl pageControl);
    }
}
