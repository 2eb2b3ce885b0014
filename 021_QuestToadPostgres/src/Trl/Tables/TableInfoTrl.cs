/*
 * Shows the properties of one table in a property view. The statement is registered by InitSql for
 * the Postgres provider. The query gets the quoted schema-qualified name three times, then the
 * schema and object name separately. PgDDLScriptTrl reads this TRL's "Table type" column to decide
 * whether a table is unlogged.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl.Tables
{
    public sealed class TableInfoTrl : PgBaseSqlTrl, ITrlShowExtended
    {
        private static Sql TableInfo = new Sql(typeof(TableInfoTrl), "TableInfo", "Get information about a table");

        public TableInfoTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = TableInfo;
            var name = CommonUtils.GetFullName(Parser.Schema, Parser.DatabaseObject);
            // Five positional parameters: the full name three times, then schema and object name.
            Parameters = new[] { name, name, name, Parser.Schema, Parser.DatabaseObject };
            Name = Global.GetString("Properties");
        }

        public static void InitSql()
        {
            TableInfo.Add(SelectStatements.TableInfoSql, PostgresProvider.PostgresType, PostgresProvider.MinVersion );
        }

        protected override void OnQueryDone(object sender)
        {
            FastTable table = this.FastTable;
            var count = table.Rows.Count;
        }

        /// <summary>
        /// Reuses the previous control when CheckControl accepts it, otherwise gets a new property
        /// view, and binds it to this TRL.
        /// </summary>
        public Control Show(Control previous)
        {
			var control = (DovUserControl)BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;

            return control;
        }

        /// <summary>
        /// Equivalent to Show(null).
        /// </summary>
        public Control Show()
        {
            return Show(null);
        }
    }
}
