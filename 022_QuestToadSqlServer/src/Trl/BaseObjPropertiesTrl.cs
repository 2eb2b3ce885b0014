using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Properties tab of an object: its query answers one row; the values are read by column name
    /// (Properties["Name"]) and flags are shown as localized Yes / No / N/A.
    /// </summary>
    public abstract class BaseObjPropertiesTrl : SSShowTrl
    {
        protected BaseObjPropertiesTrl(string trl, IConnection conn)
            : base(trl, conn, CreateControl)
        {
            QueryDone += QueryDone_EventHandler;
        }

        protected static string LocalizedTrue
        {
            get { return Global.GetString("Yes"); }
        }

        protected static string LocalizedFalse
        {
            get { return Global.GetString("No"); }
        }

        protected static string LocalizedNA
        {
            get { return Global.GetString("N/A"); }
        }

        /// <summary>Runs after each query (the derived tab translates the row first).</summary>
        protected virtual void QueryDone_EventHandler(object sender, EventArgs e)
        {
        }

        /// <summary>The value of a column of the properties row (DBNull when there is no row or no such column).</summary>
        public PropertyValues Properties
        {
            get { return new PropertyValues(this); }
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        /// <summary>Reads the properties row by column name.</summary>
        public struct PropertyValues
        {
            private readonly BaseObjPropertiesTrl _trl;

            internal PropertyValues(BaseObjPropertiesTrl trl)
            {
                _trl = trl;
            }

            public object this[string column]
            {
                get
                {
                    FastTable table = _trl.FastTable;
                    if (table == null || table.Rows.Count == 0 || !table.Columns.Contains(column))
                        return DBNull.Value;
                    return table.Rows[0][column];
                }
            }
        }
    }
}
