/*
 * Lists the objects owned through an alias and lets each row open as its own object. CreateTrl
 * builds a query trl over the alias objects SQL, with the alias name as its parameter, and hooks
 * QueryDone. CreateControl shows the result in a grid and gives it CreateGenericTrl, so a row can
 * become a table, view, rule, default or procedure trl. QueryDone renames the result columns to
 * localized captions.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Db;
using Quest.Toad.Util;
namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class AliasObjectsTab
    {
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            // CreateGenericTrl is passed as the callback the grid uses to turn a row into a trl.
            Quest.Toad.Dov.BaseGridViewControl bgv = Quest.Toad.Dov.BaseGridViewControl.CheckControl(trl, oldControl, CreateGenericTrl);
            bgv.Trl = trl;
            return bgv;
        }


        public static ITrl CreateGenericTrl(ITrl parent, FastRow row)
        {
            // Each column defaults to an empty string, so a null value still yields a usable name,
            // owner or type.
            string name = string.Empty;
            string username = string.Empty;
            string type = string.Empty;
            if (row["name"] != null)
                name = row["name"].ToString();
            if (row["username"] != null)
                username = row["username"].ToString();
            if (row["type"] != null)
                type = row["type"].ToString();
            // Trim strips padding around the type code, so a value such as "U " still matches its
            // case.
            string type1 = type.Trim();
            if (type1 != null)
            {
                switch (type1)
                {
                    // S and U both open as a TableTrl, with the owner taken from the username
                    // column.
                    case "S":
                    case "U":
                        return new TableTrl(parent.Parser.Schema, name, username, null, parent.Connection);
                    case "V":
                        return new View.ViewTrl(parent.Parser.Schema, name, username, null, parent.Connection);
                    case "R":
                        return new RuleTrl(parent.Parser.Schema, name, username, null, parent.Connection);
                    case "D":
                        return new Default.DefaultTrl(parent.Parser.Schema, name, username, null, parent.Connection);
                    case "P":
                        return new Procedure.ProcedureTrl(parent.Parser.Schema, name, username, null, parent.Connection);
                    default:
                        break;
                }
            }
            // Any other type code, including an empty one, yields null, so such rows open no
            // object.
            return null;
        }

        public static ITrl CreateTrl(AliasTrl aliasTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(aliasTrl.Location + "/ALIASOBJECTS", conn, new ShowTrlCallback(AliasObjectsTab.CreateControl));
            trl.QueryDone += new EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Owned Objects");
            trl.Sql = InitSql.AliasObjectsSql;
            trl.Parameters = new object[] { aliasTrl.Name };
            return trl;
        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Object name"));
            FastUtil.RenameCaption(trl.FastTable, "username", Global.GetString("Object owner"));
            FastUtil.RenameCaption(trl.FastTable, "type", Global.GetString("Object type"));
            FastUtil.RenameCaption(trl.FastTable, "loginame", Global.GetString("Login"));
        }
    }
}
