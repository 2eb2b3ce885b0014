/*
 * Lists the columns of one virtual table and shows them in a grid. The constructor binds the
 * InitSql.ListVirtualTablesColumns query to the schema and table name. It registers
 * CreateColumnTrl to turn each row into a VirtualColumnTrl and CreateControl to build the grid. It
 * also hooks QueryDone so the column captions are renamed once results arrive.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.VirtualColumn
{
    // ReSharper disable once UnusedMember.Global
    public sealed class VirtualColumnListTrl : ShowListTrl
    {
        public VirtualColumnListTrl(string schema, string tableName, string columnType, IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(VirtualColumnListTrl), schema, tableName, null,
                    null, columnType, null, conn), conn)
        {
            Sql = InitSql.ListVirtualTablesColumns;
            Parameters = new object[] { schema, tableName };
            ShowCallback = CreateControl;
            CreateTrlCallback = CreateColumnTrl;


            // The handler is attached once per instance here, and it renames captions on the
            // result table each time a query finishes.
            QueryDone += VirtualColumnListTrl_QueryDone;
        }

        public static ITrl CreateColumnTrl(ITrl parent, FastRow row)
        {
            string schema = string.Empty;
            string tableName = String.Empty;
            string columnName = String.Empty;
            string dataTypeName = String.Empty;
            // The numeric fields stay 0 when their column is null; int.TryParse also leaves 0 when
            // the text is not a number.
            int length = 0;
            int scale = 0;
            string remoteDataTypeName = string.Empty;
            int remoteLength = 0;
            int remoteScale = 0;

            if (row["SCHEMA_NAME"] != null)
                schema = row["SCHEMA_NAME"].ToString();

            if (row["TABLE_NAME"] != null)
                tableName = row["TABLE_NAME"].ToString();

            if (row["COLUMN_NAME"] != null)
                columnName = row["COLUMN_NAME"].ToString();

            if (row["DATA_TYPE_NAME"] != null)
                dataTypeName = row["DATA_TYPE_NAME"].ToString();

            if (row["LENGTH"] != null)
                int.TryParse(row["LENGTH"].ToString(), out length);

            if (row["SCALE"] != null)
                int.TryParse(row["SCALE"].ToString(), out scale);

            if (row["REMOTE_DATA_TYPE_NAME"] != null)
                remoteDataTypeName = row["REMOTE_DATA_TYPE_NAME"].ToString();

            if (row["REMOTE_LENGTH"] != null)
                int.TryParse(row["REMOTE_LENGTH"].ToString(), out remoteLength);

            if (row["REMOTE_SCALE"] != null)
                int.TryParse(row["REMOTE_SCALE"].ToString(), out remoteScale);

            VirtualColumnData columnData = new VirtualColumnData
            {
                DataTypeName = dataTypeName,
                Length = length,
                Scale = scale,
                RemoteDataType = remoteDataTypeName,
                RemoteLength = remoteLength,
                RemoteScale = remoteScale
            };

            // The child is keyed by the parent's schema and object name, not by the SCHEMA_NAME
            // and TABLE_NAME values read from the row above.
            return new VirtualColumnTrl(parent.Parser.Schema, parent.Parser.DatabaseObject, columnName, columnData,
                parent.Connection);
        }

        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Passes the previous control to CheckControl, then binds whichever grid comes back to
            // this trl.
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }

        public override string Name
        {
            get { return Global.GetString("Virtual Columns"); }
            // Assignments are ignored, so the name is always the localized "Virtual Columns".
            set { }
        }

        public static void Init()
        {
        }

        private void VirtualColumnListTrl_QueryDone(object sender, EventArgs e)
        {
            // The cast assumes QueryDone was raised by a VirtualColumnListTrl; this class's
            // constructor is where the handler is attached.
            VirtualColumnListTrl fl = (VirtualColumnListTrl)sender;

            // A caption is replaced only if its raw column name matches a column that the query
            // returns.
            FastUtil.RenameCaption(fl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(fl.FastTable, "TABLE_NAME", Global.GetString("Table Name"));
            FastUtil.RenameCaption(fl.FastTable, "COLUMN_NAME", Global.GetString("Column Name"));
            FastUtil.RenameCaption(fl.FastTable, "DATA_TYPE_NAME", Global.GetString("Data Type Name"));
            FastUtil.RenameCaption(fl.FastTable, "LENGTH", Global.GetString("Length"));
            FastUtil.RenameCaption(fl.FastTable, "SCALE", Global.GetString("Scale"));
            FastUtil.RenameCaption(fl.FastTable, "REMOTE_DATA_TYPE_NAME", Global.GetString("Remote Data Type Name"));
            FastUtil.RenameCaption(fl.FastTable, "REMOTE_LENGTH", Global.GetString("Remote Length"));
            FastUtil.RenameCaption(fl.FastTable, "REMOTE_SCALE", Global.GetString("Remote Scale"));

        }
    }
}
