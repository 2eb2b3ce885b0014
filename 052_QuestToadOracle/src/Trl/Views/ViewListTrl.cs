/*
 * Lists views, either those of one schema or, when the location names no schema, every visible
 * view together with its owner. The constructor picks the query and parameters from that, and Init
 * registers both queries for DBA and non-DBA access. CreateTrl turns each row into a view node
 * whose location is built from the row's values. The remaining members give fixed answers about
 * images, help, columns and schema support.
 */
using System;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Common;
using Quest.FastData;
using Quest.Toad.Oracle.Filter;

namespace Quest.Toad.Oracle.Trl.Views
{
	public class ViewListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlHasColumnList, ITrlListSource, ITrlExtraColumnsAvailable, ITrlTypeExtended
	{
		private static Sql ListAllViewsSql;

		public override Type FilterInfoType
		{
			get { return typeof(ViewFilterInfo); }
		}

		public ViewListTrl(string location, IConnection conn)
			: base(location, conn)
		{
			// A null schema selects the all-schemas query, which takes no parameters and returns
			// the owner in column 1.
			if (this.Parser.Schema != null)
			{
				TrlParser parser = new TrlParser(location);

				this.Sql = CommonSql.ListViews;
				this.Parameters = new object[] { parser.Schema };
				this.Description = Global.GetString("Views {0}", parser.Schema);
				this.Name = Global.GetString("Views");
			}
			else
			{
				this.Sql = ListAllViewsSql;
				this.Description = GlobalString.Views;
			}
		}

		/// <summary>
		/// The getter ignores any value set earlier, so both modes read the same name.
		/// </summary>
		public override string Name
		{
			get { return GlobalString.Views; }
		}

		protected override object EncapsulateData(object data)
		{
			return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
		}

		/// <summary>
		/// The schema queries return object_name, STATUS and LAST_DDL_TIME. The all-schemas queries
		/// put owner in the second column, which is the order CreateTrl reads.
		/// </summary>
		public static void Init()
		{
			CommonSql.ListViews.Add(
				@"Select {{Count(Start)}} object_name, STATUS, LAST_DDL_TIME{{Count(End)}} from sys.ALL_OBJECTS where object_type = 'VIEW' and owner = :f1 {{Filter}} order by object_name",
				"Oracle", "8.1", "NONDBA");

			CommonSql.ListViews.Add(
				@"Select {{Count(Start)}} object_name, STATUS, LAST_DDL_TIME {{Count(End)}} from sys.DBA_OBJECTS where object_type = 'VIEW' and owner = :f1 {{Filter}} order by object_name",
				"Oracle", "8.1", "DBA");

			// Oracle Specific:
			ListAllViewsSql = new Sql(typeof(ViewListTrl), "ListAllViews", "List all views in the server instance");
			ListAllViewsSql.Add(
				@"Select {{Count(Start)}} object_name, owner, STATUS, LAST_DDL_TIME{{Count(End)}} from sys.ALL_OBJECTS where object_type = 'VIEW' {{Filter}} {{Count(Start)}}order by owner, object_name {{Count(End)}}", "Oracle", "8.1", "NONDBA");

			ListAllViewsSql.Add(
				@"Select {{Count(Start)}} object_name, owner, STATUS, LAST_DDL_TIME{{Count(End)}} from sys.DBA_OBJECTS where object_type = 'VIEW' {{Filter}} {{Count(Start)}}order by owner, object_name {{Count(End)}}",
				"Oracle", "8.1", "DBA");
		}

		/// <summary>
		/// In all-schemas mode, Location "V" with owner "HR" and name "EMP_V" gives "V/HR/EMP_V"
		/// after encoding; TrimEnd with an empty array removes trailing white space. In schema mode
		/// only the name is appended, because the location already holds the schema.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			ViewTrl ret;
			if (this.Parser.Schema == null)
			{
				ret = new ViewTrl(
					this.Location + "/" +
					TrlParser.Encode(row[1].ToString().TrimEnd(new char[] { })) + "/" +
					TrlParser.Encode(row[0].ToString().TrimEnd(new char[] { })),
					this.Connection);
				// Set because the rows of the all-schemas list come from mixed owners.
				ret.ShowSchema = true;
			}
			else
			{
				ret = new ViewTrl(
					this.Location + "/" +
					TrlParser.Encode(row[0]),
					this.Connection);
			}
			return ret;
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

		public bool Sources
		{
			get { return true; }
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
		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// Builds a new list on each read; the field names match columns selected by the queries in
		/// Init.
		/// </summary>
		public virtual System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				System.Collections.Generic.List<TrlExtraColumn> result = new System.Collections.Generic.List<TrlExtraColumn>();
				result.Add(new SimpleExtraColumn(Global.GetString("Status"), "STATUS", false));
				result.Add(new SimpleExtraColumn(Global.GetString("Last DDL"), "LAST_DDL_TIME", false));
				return result;
			}
		}
		#endregion

		#region ITrlTypeExtended Members

		/// <summary>
		/// Views are offered in every schema, whatever name is passed.
		/// </summary>
		public bool AvailableInSchema(string schema)
		{
			return true;
		}

		public bool SupportsAllSchemas
		{
			get { return true; }
		}

		public bool InSchema
		{
			get
			{
				return true;
			}
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		#endregion
		public bool SupportsColumnCategories
		{
			get { return false; }
		}
	}
}
