/*
 * Shows the check constraints of one table as a grid. The factory builds the TRL at the table's
 * location plus /CHECKCONSTRAINTS, and the query takes the schema and object name as parameters.
 * After the query, the deferrable columns are hidden and the name and expression columns get
 * readable captions.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Postgres.Console;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl.Tables
{
    public class CheckConstraintsListTrl : PgShowListTrl
    {
        /// <summary>
        /// Columns that OnQueryDone hides from the grid after each query.
        /// </summary>
        static readonly string[] columnsToHide = new[] {
            "is_deferrable",
            "is_deferred"
            };

        /// <summary>
        /// The constructor is private, so instances come only from GetTableCheckConstraints, which
        /// supplies the table-based location.
        /// </summary>
        private CheckConstraintsListTrl(string location, IConnection connection) :
            base(location, connection, CreateControl, null)
        {
            this.Sql = PgSQLs.TableCheckConstraints;
            this.Parameters = new[] { Parser.Schema, Parser.DatabaseObject };
            Name = Global.GetString("Check Constraints");
        }

        public static CheckConstraintsListTrl GetTableCheckConstraints(TableTrl tableTrl)
        {
            string extention = "/CHECKCONSTRAINTS";
            var trl = new CheckConstraintsListTrl(tableTrl.Location + extention, tableTrl.Connection);
            return trl;
        }

        /// <summary>
        /// If adjusting the columns throws, the grid content is replaced by a single Error column
        /// holding the message. The finally block accepts changes and ends load mode either way.
        /// </summary>
        protected override void OnQueryDone(object sender)
        {
            var table = FastTable;
            table.BeginLoadData();
            try
            {
                CommonUtils.HideColumns(table, columnsToHide);

                CommonUtils.SetCaption(table, "constraint_name", "Name");
                CommonUtils.SetCaption(table, "expression", "Expression");
            }
            catch (Exception ex)
            {
                CommonUtils.ReplaceDataWithMessage(table, ex.Message);
            }
            finally
            {
                table.AcceptChanges();
                table.EndLoadData();
            }
        }

        /// <summary>
        /// Reuses or creates the grid control through BaseGridViewControl.CheckControl, then binds
        /// it to this TRL.
        /// </summary>
        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
			var control = (DovUserControl)BaseGridViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;

            return control;
        }
    }
}
