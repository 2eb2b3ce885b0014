/*
 * Lists a schema's owners as a tree node. BackgroundData asks the driver for the owner list, and
 * GetTrls turns the first column of that table into one OwnerTrl child per owner, whose path is
 * this node's location plus the encoded owner name.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.OwnerList
{
	/// <summary>The owners (users) of a schema of an ODBC source, from the driver's table list.</summary>
	public sealed class OwnerListTrl : BackgroundCachedTrl, ITrlList, ITrlImages
	{
		public OwnerListTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Name = Global.GetString("Users");
			Description = Global.GetString("Users {0}", Parser.Schema);
		}

		protected override object BackgroundData
		{
			get
			{
				// Takes a background connection, which is rolled back and released in finally
				// whatever GetOwnerList does. A null result becomes an empty table.
				NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Background);
				try
				{
					return conn.GetOwnerList(Parser.Schema) ?? new FastTable();
				}
				finally
				{
					Connection.RollbackConnection(conn);
					Connection.Release(conn);
				}
			}
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection ret = new TrlCollection();
			FastTable table = Data as FastTable;
			// No data yet, or a table without columns, gives an empty list.
			if (table == null || table.Columns.Count == 0)
				return ret;
			foreach (FastRow row in table.Rows)
			{
				object owner = row[0];
				// Null or empty owners are skipped, so no child gets an empty path segment.
				if (owner == null || owner.ToString().Length == 0)
					continue;
				ret.Add(new OwnerTrl(Location + "/" + TrlParser.Encode(owner.ToString()), Connection));
			}
			return ret;
		}

		public int ImageIndex
		{
			get { return 41; }
		}

		public int SelectedImageIndex
		{
			// Selected nodes keep the same icon.
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}
	}
}
