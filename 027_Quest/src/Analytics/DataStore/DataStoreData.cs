/*
 * Shared sentinel key, plus a comparer that orders STSdb4 data cells wrapping nullable structs,
 * where Nullable.Compare puts null before any value.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Utils;
using Quest.Analytics.Model;
using Quest.Analytics.DataStore.Columns;
using STSdb4.Database;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.DataStore.Ientities;
using STSdb4.Data;

namespace Quest.Analytics.DataStore
{
    public static class DataStoreData
    {
        public static Int64 FMRNoDimKey = Int64.MaxValue;//0x7FFFFFFFFFFFFFFF;
    }

    public class NullableDataComparer<T> : System.Collections.Generic.IComparer<STSdb4.Data.IData>
		where T: struct 
	{
		/// <summary>
		/// Both arguments must wrap Nullable&lt;T&gt;; any other IData type makes the cast yield
		/// null and the access throw.
		/// </summary>
		public int Compare(STSdb4.Data.IData x, STSdb4.Data.IData y)
		{
			return Nullable.Compare<T>(((x as STSdb4.Data.Data<Nullable<T>>).Value),((y as STSdb4.Data.Data<Nullable<T>>).Value));
		}
	}
}
