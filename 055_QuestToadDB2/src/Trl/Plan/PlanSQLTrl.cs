/*
 * Lists the SQL statements stored for one plan in SYSIBM.SYSSTMT and shows them in a package-style
 * grid with a memo pane. Init registers the single z/OS query, and the constructor binds the plan
 * name as its parameter. Done renames captions, adds TEXT and SHOTTEXT columns, runs the z/OS
 * statement builder over the table and hides the raw columns, all before the base Done. Show
 * attaches the property trl handed over by the plan, so the view can reach the plan's properties.
 */
using System;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Plan
{
    public sealed class PlanSQLTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
    {
        #region Fields

        private static Sql sqlSQLs;
        private readonly PlanPropertyTrl m_PropertyTrl;

        #endregion // Fields

        #region Constructor & Initialization

        /// <summary>
        /// The newer SECTNOI and STMTNOI values are used when they are positive or non-zero;
        /// otherwise the older SECTNO and STMTNO are used. Rows are ordered by section, statement
        /// and SEQNO so the pieces of one statement's text arrive in sequence. The system EBCDIC
        /// CCSID is returned as text on every row.
        /// </summary>
        private static string strSQL_ZOS =
            "select case when SECTNOI  > 0 then SECTNOI else SECTNO end as SECTNO,"
            + " case when STMTNOI <> 0 then STMTNOI else STMTNO end as STMTNO,"
            + " SEQNO, NAME, TEXT as STMT, cast(GETVARIABLE('SYSIBM.SYSTEM_EBCDIC_CCSID') as varchar(32)) as EBCDIC_CCSIDS from SYSIBM.SYSSTMT where PLNAME = ?"
            + " order by SECTNO, STMTNO, SEQNO for fetch only with UR";

        public static void Init()
        {
            sqlSQLs = new Sql(typeof(PlanSQLTrl), "ShowPlanSQLStatements", "Show Plan SQL Statements", strSQL_ZOS, DB2ObjectTypeInfo.DB2ZOS, "8.1");
        }

        /// <summary>
        /// PlanSQLTrl constructor.
        /// </summary>
        public PlanSQLTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlSQLs;
            Name = Global.GetString("DBRM SQL");
            // Unlike PlanPropertyTrl, the parser is built from this trl object rather than from
            // the trl string.
            TrlParser parser = new TrlParser(this);
            Parameters = new object[] { parser.DatabaseObject };
        }

        /// <summary>
        /// The property trl is kept only to hand to the view in Show; with the two-argument
        /// constructor it stays null.
        /// </summary>
        public PlanSQLTrl(string trl, IConnection conn, PlanPropertyTrl propertyTrl)
            : this(trl, conn)
        {
            m_PropertyTrl = propertyTrl;
        }

        protected override void Done(object sender, EventArgs args)
        {
            SetCustomColumnCaptions(FastTable);

            base.Done(sender, args);
        }

        private void SetCustomColumnCaptions(FastTable table)
        {
            // Load mode stays on while columns are added and filled. AcceptChanges after the
            // builder marks the generated values as unchanged.
            table.BeginLoadData();

            FastUtil.RenameCaption(table, "STMTNO", Global.GetString("STATEMENT#"));
            FastUtil.RenameCaption(table, "SECTNO", Global.GetString("SECTION#"));
            FastUtil.RenameCaption(table, "NAME", Global.GetString("DBRM"));

            // TEXT and SHOTTEXT are added empty before the builder runs on the same table. TEXT
            // feeds the memo pane and is hidden from the grid, while SHOTTEXT is the visible SQL
            // column.
            FastColumn column1 = new FastColumn("TEXT", typeof(string));
            FastColumn column = new FastColumn("SHOTTEXT", typeof(string));
            column.Caption = Global.GetString("SQL");
            table.Columns.Add(column1);
            table.Columns.Add(column);

            DBSQLStmtBuilder_ZOS stmtBuilder = new DBSQLStmtBuilder_ZOS("PLAN", table);
            stmtBuilder.BuildStmts();
            table.AcceptChanges();

            TrlUtil.HideColumn(table, "STMT");
            TrlUtil.HideColumn(table, "SEQNO");
            TrlUtil.HideColumn(table, "EBCDIC_CCSIDS");
            TrlUtil.HideColumn(table, "TEXT");

            table.EndLoadData();
        }

        public void BindControlAndData(BaseGridViewControl control)
        {
            control.Trl = this;
        }

        #endregion

        #region Trl Members

        public override Control Show(Control previous)
        {
            // A previous PackageViewControl is reused; any other control, or null, leads to a new
            // control.
            PackageViewControl control = previous as PackageViewControl;
            if (control == null)
            {
                control = new PackageViewControl();

                // Pass along a SimpleExtensible, as we want to allow
                // plugins to attach controls as well.
                ContainerControl cont = control as ContainerControl;
                if (control != previous && cont != null)
                    new SimpleExtensible(cont, Connection);
            }
            // These settings are applied on every call, for reused and new controls alike.
            control.MemoColumn = "TEXT";
            control.MemoCaption = GlobalString.SQL;
            control.Grid.AllowCardView = false;
            control.Trl = this;
            control.PropertyTrl = m_PropertyTrl;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }


		public string HelpTopic
		{
			get
			{
				return "1003";
			}
		}

		public string HelpFile
		{
			get
			{
				return "Toad.chm";
			}
		}

		#endregion
	}
}
