/*
 * Provides base classes for PostgreSQL items that run a query and react when it finishes.
 * PgBaseSqlTrl and PgShowListTrl hook QueryDone in their constructors. On an exception they
 * replace the result data with the message and clear the exception; otherwise they call
 * OnQueryDone. PgBaseScriptTrl queries with schema and object name, joins the first column of all
 * rows into script text, exposes it as source, and shows it in an editor through PgScriptControl.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Postgres.Dov;

using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl.BaseTrls
{
    public class PgBaseScriptTrl : PgBaseSqlTrl, ITrlShowExtended, ITrlSource
    {
        /// <summary>
        /// Returned when there are no rows or when the joined text is empty.
        /// </summary>
        internal const string cannotGetDDL = "Can not get DDL";

        private string script = string.Empty;

        public PgBaseScriptTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            // Schema comes before the object name, matching the ? order in the item's SQL.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
            Name = Global.GetString("Script");

            QueryExecuted += TdBaseScriptTrl_QueryExecuted;
        }

        private void TdBaseScriptTrl_QueryExecuted(object sender, EventArgs e)
        {
            script = string.Empty;
        }

        /// <summary>
        /// Cells are appended with no separator. For example, rows "CREATE", " TABLE" and " t" give
        /// "CREATE TABLE t".
        /// </summary>
        internal virtual string GetScript(int colNumber)
        {
            FastTable fastTable = FastTable;
            if (fastTable != null && fastTable.Rows.Count > 0)
            {
                StringBuilder s = new StringBuilder();
                foreach (FastRow row in fastTable.Rows)
                    s.Append(row[colNumber].ToString());
                if (s.Length > 0)
                    return s.ToString();
            }
            return cannotGetDDL;
        }

        internal virtual string GetScript()
        {
            return GetScript(0);
        }

        protected override void OnQueryDone(object sender)
        {
            script = GetScript();
        }

        /// <summary>
        /// Unwraps the exception to its innermost cause, so the data shows that message. Unlike the
        /// base handler, it still calls OnQueryDone afterwards, so the script is recomputed from
        /// whatever the table then holds.
        /// </summary>
        protected override void QueryDone_EventHandler(object sender, EventArgs e)
        {
            if (Exception != null)
            {
                Exception x = Exception;
                while (x.InnerException != null)
                    x = x.InnerException;
                Utils.CommonUtils.ReplaceDataWithMessage(FastTable, x.Message);
                Exception = null;
            }			
            OnQueryDone(sender);
            
        }
        #region Implementation of ITrlSource
        /// <summary>
        /// Recomputed from the result table on every read; RecreateSource returns the same text.
        /// </summary>
        public string Source
        {
            get { return GetScript(); }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        #endregion

        #region Implementation of ITrlShowExtended

        /// <summary>
        /// Creates a new PgScriptControl on each call and passes oldControl on for reuse. Only the
        /// editor it builds is returned.
        /// </summary>
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control oldControl)
        {
            PgScriptControl sc = new PgScriptControl();
            Editor.EditorControl ec = sc.CreateScriptControl(this, oldControl) as Editor.EditorControl;
            return ec;
        }

        public System.Windows.Forms.Control Show()
        {
            return Show(null);
        }

        #endregion
    }

	public abstract class PgBaseSqlTrl:BaseSqlTrl
	{
        public PgBaseSqlTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            QueryDone += QueryDone_EventHandler;
        }
        protected abstract void OnQueryDone(object sender);
        /// <summary>
        /// On an exception this handler shows the outer message only and skips OnQueryDone.
        /// </summary>
        protected virtual void QueryDone_EventHandler(object sender, EventArgs e)	
		{
			if (Exception != null)
			{
				Utils.CommonUtils.ReplaceDataWithMessage(FastTable, Exception.Message);
				Exception = null;				
				return;
			}
			OnQueryDone(sender);
        }
    }

	public abstract class PgShowListTrl : ShowListTrl
	{
        protected abstract void OnQueryDone(object sender);
        public PgShowListTrl(string trl, IConnection conn, ShowTrlCallback showCallback, CreateTrlCallback createCallback)
            : base(trl, conn, showCallback, createCallback)
        {
            QueryDone += QueryDone_EventHandler;
        }

        protected override ToadDataAdapter CreateAdapter(System.Data.IDbConnection conn, Filter.FilterInfo filterInfo, bool countOnly)
        {
            ToadDataAdapter adapter = base.CreateAdapter(conn, filterInfo, countOnly);
            return adapter;

        }

        /// <summary>
        /// Shows the innermost exception's message and skips OnQueryDone on failure.
        /// </summary>
        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            if (Exception != null)
            {
                Exception x = Exception;
                while (x.InnerException != null)
                    x = x.InnerException;

                Utils.CommonUtils.ReplaceDataWithMessage(FastTable, x.Message);
                Exception = null;
                return;
            }
            OnQueryDone(sender);
        }
    }

}
