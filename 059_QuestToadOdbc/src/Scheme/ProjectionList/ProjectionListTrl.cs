/*
 * Lists the projections of one schema in the object tree. GenerateData asks the native ODBC
 * connection for the schema's projection list, and GetTrls turns each row into a ProjectionTrl
 * named by projection_name, with projection_schema as owner. GetTrlCount reports the row count,
 * while Name and the tree images return fixed values.
 */
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProjectionList
{
	internal sealed class ProjectionListTrl : OdbcCachedTrl, ITrlImages
	{
		public ProjectionListTrl(string trl, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof (ProjectionListTrl), trl, null, null), conn)
		{
		}

		public override TrlCollection GetTrls()
		{
			var tcoll = new TrlCollection();
			var table = (FastTable) Data;
			if (table != null)
			{
				foreach (FastRow row in table)
				{
					var owner = string.Empty;
					// A null or empty projection_schema leaves the owner as the empty string.
					if (row["projection_schema"] != null && !string.IsNullOrEmpty(row["projection_schema"].ToString()))
					{
						owner = row["projection_schema"].ToString();
					}

					ProjectionTrl childTrl = null;
					childTrl = new ProjectionTrl(Location, row["projection_name"].ToString(), owner, Connection);

					AssignExtraColumn(childTrl, owner);
					tcoll.Add(childTrl);
				}
			}
			return (tcoll);
		}

		public override int GetTrlCount()
		{
			// Returns 0 when Data is null or is not a FastTable.
			FastTable lst = Data as FastTable;
			if (lst != null)
			{
				return (lst.Rows.Count);
			}
			return (0);
		}

		public override string Description
		{
			get { return ("List of Projections"); }
		}

		/// <summary>
		/// The name presented to the TreeView
		/// </summary>
		public override string Name
		{
			get
			{
				// A connection is taken, rolled back and released before the fixed label is
				// returned; the image indexes follow the same pattern.
				var connection = (NativeOdbcConnection) Connection.Db();
				Connection.RollbackConnection(connection);
				Connection.Release(connection);
				return ("Projections");
			}
		}

		protected override object GenerateData
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				try
				{
					return connection.GetProjectionList(base.Parser.Schema);
				}
				catch (NativeOdbcException e)
				{
					throw (new DatabaseException(Util.Global.GetString("ODBC Database Error"), Connection, e));
				}
				finally
				{
					Connection.RollbackConnection(connection);
					Connection.Release(connection);
				}
			}
		}

		int ITrlImages.ImageIndex
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				Connection.RollbackConnection(connection);
				Connection.Release(connection);
				return (277);
			}
		}
		int ITrlImages.SelectedImageIndex
		{
			get
			{
				var connection = (NativeOdbcConnection) Connection.Db();
				Connection.RollbackConnection(connection);
				Connection.Release(connection);
				return (277);
			}
		}
		int ITrlImages.StateImageIndex { get { return (-1); } }
	}
}
