/*
 * Shows the SQL statements stored in a DB2 package as a grid with a memo pane. Init registers one
 * query for LUW and two for z/OS, split by catalog version, and it must run before any instance is
 * built. The constructor turns the package token from the location's extra segment into query
 * parameters: a hex string on LUW, eight raw bytes on z/OS. When the query finishes, Done renames
 * and hides columns. On z/OS before version 10 it also adds text columns and runs the statement
 * builder over the result.
 */
using System;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;

namespace Quest.Toad.DB2.Trl.Package
{
	public sealed class PackageSQLTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Shared query definition chosen per connection type and version; null until Init runs.
		/// </summary>
		private static Sql sqlSQLs;
		/// <summary>
		/// Properties child handed to the view control by Show; null when the two-argument
		/// constructor is used.
		/// </summary>
		private readonly PackagePropertyTrl m_PropertyTrl;

		#region Init
		public static void Init()
		{
			sqlSQLs = new Sql(typeof(PackageSQLTrl), "ShowSQLStatement", "Show SQL from a Package", strSQL,
				"DB2", "8.1");
			sqlSQLs.Add(strSQL_ZOS, "DB2ZOS", "8.1");
			sqlSQLs.Add(strSQL_ZOS10, "DB2ZOS", "10");
		}

		private static string strSQL = @"
select STMTNO, SECTNO, SUBSTR(TEXT, 1, 800) as SHOTTEXT, TEXT
from SYSIBM.SYSSTMT
where HEX(UNIQUE_ID) = ?
for fetch only with UR";

		/// <summary>
		/// z/OS before version 10 returns each statement in several SEQNO rows; Done reshapes this
		/// result.
		/// </summary>
		private static string strSQL_ZOS = @"
select
    case when s.SECTNOI  > 0 then SECTNOI else s.SECTNO end as SECTNO,
    case when s.STMTNOI <> 0 then STMTNOI else s.STMTNO end as STMTNO,
    s.SEQNO, s.STMT,
    cast(GETVARIABLE('SYSIBM.SYSTEM_EBCDIC_CCSID') as varchar(32)) as EBCDIC_CCSIDS
from SYSIBM.SYSPACKSTMT s
left outer join SYSIBM.SYSPACKAGE p
on s.COLLID = p.COLLID and s.NAME = p.NAME and s.CONTOKEN = p.CONTOKEN

where s.COLLID = ? and s.NAME = ? and s.CONTOKEN = ?
order by SECTNO, STMTNO, SEQNO
for fetch only with UR";

		private static string strSQL_ZOS10 = @"
SELECT STMTNO, SECTNO, SUBSTR(STATEMENT, 1, 800) as SHOTTEXT, STATEMENT AS TEXT
FROM SYSIBM.SYSPACKSTMT s
WHERE s.COLLID = ? AND s.NAME = ? and s.CONTOKEN = ?
ORDER BY SECTNO, STMTNO
FOR FETCH ONLY WITH UR";

		#endregion

		public PackageSQLTrl(string trl, IConnection conn) :
			base(trl, conn)
		{
			this.Sql = sqlSQLs;
			this.Name = Quest.Toad.Util.Global.GetString("SQL");

			// Default token used when the location has no extra segment.
			string tokenString = "0000000000000000";
			if (Parser.Extra.Length >= 1)
			{
				tokenString = Parser.Extra[0];
			}
			// Example: "X'1A2B3C4D5E6F7081'" loses its "X'" prefix, then is cut to 16 characters,
			// giving "1A2B3C4D5E6F7081".
			if(tokenString.StartsWith("X'"))
			{
				tokenString = tokenString.Substring(2);
			}
			if(tokenString.Length > 16)
			{
				tokenString = tokenString.Substring(0, 16);
			}

			// LUW compares the hex string against HEX(UNIQUE_ID), so the text is passed as it is.
			if(conn.Type != "DB2ZOS")
			{
				Parameters = new object[]{tokenString};
			}
			else
			{
				byte[] tokenData = new byte[8];
				int i, position;

				// Reads two hex digits per byte, so "1A2B…" gives 0x1A, 0x2B and so on. A failed
				// parse leaves that byte at zero.
				for(i = 0, position = 0; i < 8; i++)
				{
					if(tokenString != null && tokenString.Length > 0)
					{
						byte.TryParse(tokenString.Substring(position, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.NumberFormatInfo.InvariantInfo, out tokenData[i]);
					}
					position += 2;
				}

				// Order matches the COLLID, NAME, CONTOKEN placeholders in both z/OS queries.
				Parameters = new object[]{Parser.Schema, Parser.DatabaseObject, tokenData};
			}
		}
		public PackageSQLTrl(string trl, IConnection conn, PackagePropertyTrl propertyTrl) :
			this(trl, conn)
		{
			this.m_PropertyTrl = propertyTrl;
		}

		protected override void Done(object sender, System.EventArgs args)
		{
			SetCustomColumnCaptions(FastTable);
			base.Done (sender, args);
		}

		private void SetCustomColumnCaptions(FastTable table)
		{
			table.BeginLoadData();
			FastUtil.RenameCaption(table, "STMTNO", Global.GetString("STATEMENT#"));
			FastUtil.RenameCaption(table, "SECTNO", Global.GetString("SECTION#"));
			
			// LUW and z/OS 10 already return SHOTTEXT and TEXT, so only captions change and the
			// full text stays hidden for the memo pane.
			if (this.Connection.IsLuw() || this.Connection.Version.Major >= 10)
			{
				FastUtil.RenameCaption(table, "SHOTTEXT", Global.GetString("SQL"));
				table.AcceptChanges();
                TrlUtil.HideColumn(table, "TEXT");
			}
			else //z/OS Pre 10.x
			{
				// The pre-10 z/OS query has no TEXT or SHOTTEXT, so both columns are added before
				// the builder runs.
				FastColumn textColumn = new FastColumn("TEXT", Type.GetType("System.String"));
				FastColumn shortTextColumn = new FastColumn("SHOTTEXT", Type.GetType("System.String"));
				shortTextColumn.Caption = Global.GetString("SQL");
				table.Columns.Add(textColumn);
				table.Columns.Add(shortTextColumn);
				table.AcceptChanges();

                TrlUtil.HideColumn(table, "STMT");
                TrlUtil.HideColumn(table, "SEQNO");
                TrlUtil.HideColumn(table, "EBCDIC_CCSIDS");
                TrlUtil.HideColumn(table, "TEXT");
            
				DB.DBSQLStmtBuilder_ZOS builder = new DB.DBSQLStmtBuilder_ZOS("PACKAGE", table);
				builder.BuildStmts();
			}
			table.EndLoadData();
		}
		
		public void BindControlAndData(BaseGridViewControl control)
		{
			((DovUserControl)control).Trl = this;
		}

		public override System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
		{
			// Reuses a previous package view when one is given; otherwise builds a new one and
			// attaches action handling to it.
			PackageViewControl control = previous as PackageViewControl;
			if (control == null)
			{
				control = new PackageViewControl();
				if (control != previous)
				{
					new Quest.Toad.ActionManagement.SimpleExtensible(control, this.Connection);
				}
			}
			// The memo pane shows the full TEXT column, which the grid hides.
			control.MemoColumn = "TEXT";
			control.MemoCaption = GlobalString.SQL;
			control.Grid.AllowCardView = false;
			control.Trl = this;
			control.PropertyTrl = m_PropertyTrl;
			return control;
		}
		System.Windows.Forms.Control ITrlShow.Show()
		{
			return Show(null);
		}
		public string HelpTopic { get { return "1010"; } }
		public string HelpFile { get { return "Toad.chm"; } }
    }
}
