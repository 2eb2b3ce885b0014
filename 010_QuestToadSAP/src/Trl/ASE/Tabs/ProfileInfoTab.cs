/*
 * Builds the Properties tab for an ASE profile. It shows a property view with General fields and a
 * Status category of authentication flags, backed by a LoginInfoTrl. That trl runs
 * ProfileInformation for the profile name and renames the raw columns to readable captions when
 * the query completes. ProfileDatabasesUsedTrl is a SybaseShowTrl that executes the
 * LoginInformationDeclare batch on its connection before its own query.
 */
using System;
using System.Resources;
using System.Data;
using System.Windows.Forms;


using Quest.Toad.ConnectionDialogs;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Parse;
using Quest.Toad.PgSqlSyntax;
using Quest.Toad.SqlSyntax;
using Quest.Toad.Log;
using Quest.Toad.Grid;
using Quest.Toad.Highlight;
using Quest.Toad.Parse.Page;
using Quest.FastData;
using Quest.Toad.SAP.Trl.ASE.Profile;

using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.Grid.Vertical;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class ProfileInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(trl, oldControl);

            ctl.Categories.Clear();
            ctl.Fields.Clear();

            // General holds the identity fields and Status holds the four authentication flags.
            VerticalGridCategory catGen = ctl.Categories.Add(Global.GetString("General"));
            VerticalGridCategory catStatus = ctl.Categories.Add(Global.GetString("Status"));

            ctl.DefaultCategory = catGen;
            // Fields are keyed by raw column names; trl_QueryDone later gives those columns
            // captions.
            ctl.Fields.Add("name", catGen);
            ctl.Fields.Add("defaultlanguage", catGen);
            ctl.Fields.Add("defaultdatabase", catGen);
            ctl.Fields.Add("createdate", catGen);
            ctl.Fields.Add("internalauth", catStatus);
            ctl.Fields.Add("ldapauth", catStatus);
            ctl.Fields.Add("pamauth", catStatus);
            ctl.Fields.Add("kerbosauth", catStatus);

            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateTrl(ProfileTrl loginTrl, IConnection conn)
        {
            // Uses LoginInfoTrl rather than a plain ShowTrl, with a location ending in
            // /PROPERTIES.
            LoginInfoTrl trl = new LoginInfoTrl(loginTrl.Location + "/PROPERTIES", conn, CreateControl);
            trl.QueryDone += trl_QueryDone;
            trl.Name = Global.GetString("Properties");

            trl.Sql = ProfileListTrl.ProfileInformation;
            // The profile name is the only parameter.
            trl.Parameters =new object[] { loginTrl.Name };

            return trl;
        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            // createdate is the one field column left with its raw caption.
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Login name"));
            FastUtil.RenameCaption(trl.FastTable, "defaultlanguage", Global.GetString("Default language"));
            FastUtil.RenameCaption(trl.FastTable, "defaultdatabase", Global.GetString("Default database"));
            FastUtil.RenameCaption(trl.FastTable, "internalauth", Global.GetString("Can use ASE authentication"));
            FastUtil.RenameCaption(trl.FastTable, "ldapauth", Global.GetString("Can use LDAP authentication"));
            FastUtil.RenameCaption(trl.FastTable, "pamauth", Global.GetString("Can use PAM authentication"));
            FastUtil.RenameCaption(trl.FastTable, "kerbosauth", Global.GetString("Can use Kerbos authentication"));
        }
    }

    public class ProfileDatabasesUsedTrl : SybaseShowTrl
    {
        public ProfileDatabasesUsedTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        { }
        /// <summary>
        /// The LoginInformationDeclare batch, built for this connection with false as its flag, is
        /// executed before base.Execute, so it always runs first on the same connection.
        /// </summary>
        protected override void Execute()
        {
            Connection.Adapter(SQL.InitSql.LoginInformationDeclare.String(Connection, false)).Fill();
            base.Execute();
        }
    }
}
