/*
 * Supplies the wrapper-name choices for ServerWrapper in a property grid. It reports a fixed list
 * of values that excludes any others, and it queries the list again from the
 * FederatedServerProperties instance being edited each time values are requested.
 */
using System.ComponentModel;
using System.Collections;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe.DbQueries;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.DB2.UDF;
using Quest.Toad.Db;
using Quest.Toad.SchemaCompare;
using Quest.FastData;

namespace Quest.Toad.DB2.Doe.Server
{
	public class StringListConverter : TypeConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;//输出给PropertyGrid的属性值一个下拉列表
		}

		/// <summary>
		/// 确定返回的下拉列表里只有ArrayList中的元素，而不应该允许其它的值
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// 列表项
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
            // Expects the edited object to be a FederatedServerProperties whose Connection is a
            // DB2ToadConnection. The first column of each row that WrapperListTrl returns,
            // converted to a string, becomes one choice, in row order.
            FederatedServerProperties fsProperties = context.Instance as FederatedServerProperties;

            DB2ToadConnection conn = fsProperties.Connection as DB2ToadConnection;

			WrapperListTrl wrapperTrl =
                new WrapperListTrl(fsProperties.Location, conn);

            ArrayList wrapperList = new ArrayList();

            foreach (FastRow row in wrapperTrl.FastTable.Rows)
            {
                wrapperList.Add(row[0].ToString());
            }
				return new StandardValuesCollection(wrapperList);

            

		}
	}
}
