/*
 * Shows the catalog properties of one role as a property view. Init must run before any instance
 * is built, because the constructor copies the static query that Init sets up. The constructor
 * binds the role name from the location to the query's single parameter. Done maps the returned
 * column names to captions for the connection's platform before handing over to the base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Controls;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security
{
    public sealed class RolePropertyTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {
        const string StrRoleProperty = "select RoleName, RoleID, Create_Time, AuditPolicyName, AuditPolicyID, Remarks from Syscat.Roles where RoleName = ? for fetch only with UR";
        private const string StrRolePropertyZos = @"
SELECT Name, Definer, DefinerType, CreateDTS, Remarks
FROM SYSIBM.SYSROLES
WHERE Name = ?
FOR FETCH ONLY WITH UR";
        /// <summary>
        /// Shared by all instances and null until Init runs.
        /// </summary>
        private static Sql _sqlRoleProperty;

        protected override void Done(object sender, System.EventArgs args)
        {
            // LUW and z/OS return different columns, so each branch maps only the names its own
            // query selects. The keys are upper-case because DB2 folds the unquoted identifiers in
            // the SQL to upper case.
            if (Connection.IsLuw())
            {
                SetColumnCaptions(new Dictionary<string, string>
                                  {
                                      {"ROLENAME", DB2Captions.Name},
                                      {"ROLEID", DB2Captions.RoleID},
                                      {"CREATE_TIME", DB2Captions.CreationTime},
                                      {"AUDITPOLICYNAME", DB2Captions.AuditPolicy},
                                      {"AUDITPOLICYID", DB2Captions.AuditPolicyID},
                                      {"REMARKS", DB2Captions.Remarks},
                                  });
            }
            else
            {
                SetColumnCaptions(new Dictionary<string, string>
                {
                    { "NAME", DB2Captions.Name},
                    { "DEFINER", DB2Captions.Definer},
                    { "CREATEDTS", DB2Captions.CreationTime},
                    { "REMARKS", DB2Captions.Remarks},
                    { "DEFINERTYPE", DB2Captions.DefinerType},
                });
            }
            // Applies the captions to the loaded table before base.Done runs.
            SetColumnCaptions(FastTable);
            base.Done(sender, args);
        }

        public static void Init()
        {
            _sqlRoleProperty = new Sql(typeof(RolePropertyTrl), "ShowRoleProperties", "Show Role Properties", StrRoleProperty, "DB2", "9.5");
            _sqlRoleProperty.Add(StrRolePropertyZos, "DB2ZOS", "9.1");
        }

        public RolePropertyTrl(string trl, IConnection conn) : base(trl, conn) 
        {
            var parser = new TrlParser(trl);
            Sql = _sqlRoleProperty;
            Name = GlobalString.Properties;
            // The role name parsed from the location fills the ? in WHERE RoleName = ? or WHERE
            // Name = ?.
            Parameters = new object[] { parser.DatabaseObject };
        }

        public override Control Show(Control previous)
        {
            // CheckControl is given the previously shown control, and the control it returns is
            // pointed at this node.
            var p2S = BasePropertyViewControl.CheckControl(this, previous);
            p2S.Trl = this;
            return p2S;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        public string HelpTopic => "1003";

        public string HelpFile => "Toad.chm";
    }
}
