/*
 * Supplies a table's Unique Constraints tab. A table node obtains it through the
 * GetTableUniqueConstraints factory, which runs the TableUniqueConstraints query for the table's
 * schema and name. OnQueryDone reshapes the raw flag columns into two boolean display columns
 * before the grid shows them.
 */
using System;
using Quest.Toad.Dov;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;
using Quest.Toad.Db;
using System.Windows.Forms;

namespace Quest.Toad.Postgres.Trl.Tables
{
    public class UniqueConstraintsListTrl: PgShowListTrl
    {
        private UniqueConstraintsListTrl(string location, IConnection connection) : base(location, connection, CreateControl, null)
        {
            Sql = SQLs.PgSQLs.TableUniqueConstraints;
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
            // Build up the Trl name
            Name = Global.GetString("Unique Constraints");
        }

        /// <summary>
        /// The static factory is the only way to construct the tab, because the constructor is
        /// private. It derives the location by appending /UNIQCONSTRAINTS to the table's location.
        /// </summary>
        public static UniqueConstraintsListTrl GetTableUniqueConstraints(TableTrl tableTrl)
        {
            return new UniqueConstraintsListTrl(tableTrl.Location + "/UNIQCONSTRAINTS", tableTrl.Connection);
        }


        protected override void OnQueryDone(object sender)
        {
            FastTable t = FastTable;
            // The raw flags are hidden, and two boolean columns are added and filled while the
            // table is in load mode.
            t.BeginLoadData();
            try
            {
                CommonUtils.HideColumns(t, columnsToHide);
                CommonUtils.SetCaption(t, "constraint_name", "Name");
                CommonUtils.SetCaption(t, "column_name", "Columns");

                t.Columns.Add(new FastColumn("Deferrable", typeof(bool)));
                t.Columns.Add(new FastColumn("Initially Deferred", typeof(bool)));
                foreach(FastRow r in t.Rows)
                {
                    // The flags are compared as text with "1". If is_deferrable is "1" and
                    // is_deferred is "0", the row shows true and false. A non-deferrable row shows
                    // false, and its Initially Deferred is null because the setting does not
                    // apply.
                    if (r["is_deferrable"].ToString() == "1")
                    {
                        r["Deferrable"] = true;
                        r["Initially Deferred"] = (r["is_deferred"].ToString() == "1");
                    }
                    else
                    {
                        r["Deferrable"] = false;
                        r["Initially Deferred"] = null;
                    }
                }
            }
            catch(Exception e)
            {
                // On any failure the table's contents are replaced with the exception message.
                CommonUtils.ReplaceDataWithMessage(t, e.Message);
            }
            finally
            {
                // AcceptChanges and EndLoadData always run, so the table leaves load mode even
                // after an error.
                t.AcceptChanges();
                t.EndLoadData();
            }
        }
        private static readonly string[] columnsToHide =
            new[]
                {
                    "is_deferrable",
                    "is_deferred"
                };

        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // No child factory is passed to the grid, unlike the Used By tab.
            var control = BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }
    }
}
