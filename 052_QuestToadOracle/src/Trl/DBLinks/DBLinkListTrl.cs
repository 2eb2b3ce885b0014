/*
 * Lists the database links visible to a schema, including links owned by PUBLIC, and turns each
 * result row into a child node for one link. When the URI names a schema, the constructor binds it
 * to the list query and sets the node's name and description. Init registers DBA and non-DBA forms
 * of that query. CreateTrl builds a DATABASELINK URI from each row's owner and link name and wraps
 * it in a link node on the same connection.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.DBLinks
{

	public sealed class DBLinkListTrl : FilteredSqlTrl, ITrlType, ITrlImages, ITrlHelpTopic
	{
		private static Sql ListDBLinks = new Sql(typeof(DBLinkListTrl), "ListDBLinks", "List database links for this instance");

		public override Type FilterInfoType
		{
			get { return typeof(Oracle.Filter.DBLinkFilterInfo); }
		}

		public DBLinkListTrl(string location, IConnection conn)
			: base(location, conn)
		{
			TrlParser parser = new TrlParser(location);
			// If the URI has no schema, no query, parameters or name are set, so the node has
			// nothing to list.
			if (!String.IsNullOrEmpty(parser.Schema))
			{
				TrlParser myParser = new TrlParser(location);
				Sql = ListDBLinks;
				Parameters = new object[] { myParser.Schema };
				Description = Global.GetString("DB Links {0}", myParser.Schema);
				Name = Global.GetString("DB Links");
			}
		}

		public static void Init()
		{
			// The IN list also returns PUBLIC links, so a row's owner can be PUBLIC rather than
			// the bound schema, which matters later when the link is dropped or scripted.
			ListDBLinks.Add("SELECT {{Count(Start)}} OWNER, DB_LINK {{Count(End)}} from SYS.DBA_DB_LINKS WHERE OWNER IN (:f1, 'PUBLIC')  {{Filter}} {{Count(Start)}} ORDER BY DB_LINK {{Count(End)}}", "Oracle", "8.1", "DBA");
			ListDBLinks.Add("SELECT {{Count(Start)}} OWNER, DB_LINK {{Count(End)}} from SYS.ALL_DB_LINKS WHERE OWNER IN (:f1, 'PUBLIC')  {{Filter}} {{Count(Start)}} ORDER BY DB_LINK {{Count(End)}}", "Oracle", "8.1", "NONDBA");
		}

		#region Overridden Methods

		protected override ITrl CreateTrl(Quest.FastData.FastRow row)
		{
			TrlParser parser = new TrlParser(Connection.TypeTrl);
			parser.Type = "DATABASELINK";
			// Column 0 is OWNER and column 1 is DB_LINK, in the order they are selected; both are
			// encoded before they go into the URI, and the link node decodes them again for
			// display.
			parser.Schema = TrlParser.Encode(row[0]);
			parser.DatabaseObject = TrlParser.Encode(row[1]);
			return new DbLinkTrl(parser.ToString(), Connection);
		}

		#endregion

		#region ITrlType

		public bool InSchema
		{
			get { return true; }
		}

		#endregion

		#region ITrlExtraFolder

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		#endregion

		#region ITrlImages Members

		public int ImageIndex
		{
			get { return 84; }
		}

		public int
		SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int
		StateImageIndex
		{
			get { return -1; }
		}

		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic
		{
			get
			{
				return null;
			}
		}

		public string HelpFile
		{
			get
			{
				return null;
			}
		}

		#endregion
	}
}
