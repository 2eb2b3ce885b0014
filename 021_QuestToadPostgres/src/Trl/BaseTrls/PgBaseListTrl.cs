/*
 * Abstract base for schema-level object lists that run as SQL queries. It passes the parsed schema
 * as the query's parameter and uses the subclass's ImageIndex for both the normal and the selected
 * image. It points help at a fixed topic and reports the list as in-schema with a column list.
 * When a query finishes with an exception, the message replaces the table's data and the exception
 * is cleared.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Postgres.Trl.Utils;
using System.Windows.Forms;

namespace Quest.Toad.Postgres.Trl.BaseTrls {
	public abstract class PgBaseListTrl : SqlTrl, ITrlImages, ITrlHelpTopic, ITrlHasColumnList {
		#region Constructor
		public PgBaseListTrl(string location, IConnection conn)
			: base(location, conn) {
			this.QueryDone += new EventHandler(QueryDone_EventHandler);
			Parameters = new object[] { Parser.Schema };
		}
		#endregion

		#region ITrlImages Members
		public abstract int ImageIndex {
			get;
		}

		public int SelectedImageIndex {
			get { return ImageIndex; }
		}

		public int StateImageIndex {
			get { return -1; }
		}
		#endregion
		#region ITrlHelpTopic Members

		public string HelpTopic {
			get { return "Database_Browser\\Database_Browser.htm"; }
		}

		public string HelpFile {
			get { return @"Toad.chm"; }
		}
		#endregion
		#region ITrlHasColumnList Members

		public bool HasColumnList {
			get { return true; }
		}

		public bool InSchema {
			get { return true; }
		}

		public string ParentDescription {
			get { return null; }
		}

		public string SubFolder {
			get { return null; }
		}
		#endregion
		private void QueryDone_EventHandler(object sender, EventArgs e) {
            if (Exception != null) {
                CommonUtils.ReplaceDataWithMessage(FastTable, Exception.Message);
				this.Exception = null;
				return;
			}
		}

		public override int GetTrlCount() {
			return -1;
		}
	}
}
