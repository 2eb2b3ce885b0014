/*
 * Lists the views of one schema that have at least one column of a user-defined type, and opens
 * each one as a view node. The constructor binds the schema from the location, and Init registers
 * DBA and non-DBA forms of the query. The image, help, column and list-source members return fixed
 * answers.
 */
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl.Views;


namespace Quest.Toad.Oracle.Trl.Views
{
	public sealed class ViewNestedTablesListTrl : SqlTrl, ITrlImages, ITrlHelpTopic, ITrlHasColumnList, ITrlListSource
	{
		public ViewNestedTablesListTrl(string location, IConnection conn)
			: base(location, conn)
		{
			TrlParser parser = new TrlParser(location);

			this.Sql = ListViewsWithNestedTables;
			this.Parameters = new object[] { parser.Schema };
			this.Name = Global.GetString("Views With Nested Tables");
			this.Description = Global.GetString("{0} {1}", this.Name, parser.Schema);
		}

		private static readonly Sql ListViewsWithNestedTables = new Sql(typeof(ViewNestedTablesListTrl), "ListViewsWithNestedTables", "List views with nested tables.");

		/// <summary>
		/// DISTINCT is needed because a view with several such columns would otherwise appear once
		/// per column. The first EXISTS limits the rows to views, and the second to columns whose
		/// type is found in the types view.
		/// </summary>
		private static string listViewsWithNestedTablesSql =
			@"Select distinct c.table_name from {0}_TAB_COLUMNS c
where c.owner = :f1 and c.data_type_owner is not null and c.data_type is not null and
exists (select 'x' from {0}_VIEWS v
  where v.owner = c.owner and v.view_name = c.TABLE_NAME) and 
exists (select /*+ ALL_ROWS */ 'x' from {0}_TYPES t 
  where t.type_name = c.data_type and t.owner = c.data_type_owner)";



		public static void Init()
		{
			// The lowercase prefix yields dba_ or all_ dictionary names, which Oracle resolves
			// without regard to case.
			ListViewsWithNestedTables.Add(string.Format(listViewsWithNestedTablesSql, "dba"), "Oracle", "8.1", "DBA");
			ListViewsWithNestedTables.Add(string.Format(listViewsWithNestedTablesSql, "all"), "Oracle", "8.1", "NONDBA");
		}
		/// <summary>
		/// Appends only the encoded view name, so the new ViewTrl takes its schema from this list's
		/// location.
		/// </summary>
		protected override ITrl CreateTrl(Quest.FastData.FastRow row)
		{
			return new ViewTrl(this.Location + "/" + TrlParser.Encode(row[0]), this.Connection);
		}
		protected override object EncapsulateData(object data)
		{
			return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
		}

		#region ITrlImages Members

		public int ImageIndex
		{
			get { return 115; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic
		{
			get { return null; }
		}

		public string HelpFile
		{
			get { return null; }
		}

		#endregion

		#region ITrlHasColumnList Members

		public bool HasColumnList
		{
			get { return true; }
		}

		#endregion
		#region ITrlListSource Members

		/// <summary>
		/// Unlike the view list, this list reports false here.
		/// </summary>
		public bool Sources
		{
			get { return false; }
		}

		public string Caption
		{
			get { return Description; }
		}

		public string DeeperTrlLocation
		{
			get { return null; }
		}

		#endregion
	}
}
