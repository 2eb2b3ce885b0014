/*
 * Shows the catalog properties of one LUW view through a single query. Its parameters are the view
 * name and the schema parsed from the locator, in that order to match the query's two
 * placeholders. Init registers the query only for DB2 8.1 and must run before either construction
 * path, because both reuse the stored query.
 */
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
namespace Quest.Toad.DB2.Trl.View
{
	public sealed class ViewPropertiesTrl : SqlTrl
	{
		public ViewPropertiesTrl(string trl, TrlParser parser, Connection conn) : base(trl, conn)
		{
			this.Parameters = new object[]
			{
				parser.DatabaseObject,
				parser.Schema
			};
			base.Sql = ViewPropertiesTrl.sqlViewProperties;
		}
		public ViewPropertiesTrl(string trl, Connection conn) : this(trl, new TrlParser(trl), conn)
		{
		}
		/// <summary>
		/// Builds a generic show-list with the same query and parameters, rendered through the
		/// object-info view control instead of this class.
		/// </summary>
		public static ITrl CreateViewPropertiesTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl showListTrl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectInfoViewControl.CreateControl), null);
			TrlParser trlParser = new TrlParser(uri);
			showListTrl.Sql = ViewPropertiesTrl.sqlViewProperties;
			showListTrl.Name = GlobalString.Properties;
			showListTrl.Parameters = new object[]
			{
				trlParser.DatabaseObject,
				trlParser.Schema
			};
			return showListTrl;
		}
		public static void Init()
		{
			ViewPropertiesTrl.sqlViewProperties = new Sql(typeof(ViewPropertiesTrl), "ShowViewProperties", "Show View Properties", "select ViewName, ViewSchema, v.Definer,  ViewCheck,  ReadOnly,  Valid,  Qualifier, Func_Path,  Create_Time as Created,  Remarks,  Text from syscat.Views v, syscat.Tables t where ViewName = ? and ViewSchema = ? and ViewName = TabName and ViewSchema = TabSchema  for fetch only with UR", "DB2", "8.1");
		}
		public override string Name
		{
			get
			{
				return Global.GetString("View Properties");
			}
		}
		/// <summary>
		/// Each row links to the view named in column 0, with trailing white space trimmed.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			return new ViewTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd(new char[0])), this.Connection);
		}
		private static Sql sqlViewProperties;
	}
}
