/*
 * Builds the options grid for a login policy. It starts from the options of the policy named root
 * and overlays the values that the selected policy sets itself. CreateControl runs two queries of
 * its own on the show object's connection, merges the results and binds the merged table to the
 * grid. CreateTrl supplies the location, name, query and the policy name as the single parameter
 * that CreateControl reads back.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.SA.LoginPolicy;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class LoginPolicyOptionsTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl Control = null;

            Control = (BaseGridViewControl)BaseGridViewControl.CheckControl(trl, oldControl, null);

            // policyOptions is the show object's own FastTable, so the selected policy's rows are
            // filled into that table.
            FastTable policyOptions = trl.FastTable;
            FastTable RootOptions = new FastTable();

            // Root's options decide which rows appear in the grid.
            trl.Connection.Adapter(@"SELECT o.login_option_name, o.login_option_value
                            FROM SYSLOGINPOLICYOPTION o , sysloginpolicy p  
                            WHERE o.login_policy_id = p.login_policy_id 
                            and p.login_policy_name = 'root'").Fill(RootOptions);
            // Single quotes in the policy name are doubled before it goes into the SQL literal, so
            // a name a'b becomes a''b.
            trl.Connection.Adapter(String.Format(@"SELECT o.login_option_name, o.login_option_value
                            FROM SYSLOGINPOLICYOPTION o , sysloginpolicy p  
                            WHERE o.login_policy_id = p.login_policy_id 
                            and p.login_policy_name = '{0}'", Convert.ToString(((object[])trl.Parameters)[0]).Replace("'", "''"))).Fill(policyOptions);

            // Merging runs only when the root query returned more than one column, that is, both
            // the name and value columns.
            if (RootOptions != null && RootOptions.Columns.Count > 1)
            {
                int index = -1;
                foreach (FastRow row in RootOptions)
                {
                    // For any policy other than root, the max_non_dba_connections row is skipped
                    // here and its index remembered. It is removed after the loop because removing
                    // it during the foreach would change the collection being enumerated.
                    if ((((object[])trl.Parameters)[0].ToString() != "root") && (row["login_option_name"].ToString() == "max_non_dba_connections"))
                    {
                        index = RootOptions.Rows.IndexOf(row);
                        continue;
                    }
                    // When the selected policy has an option with the same name, its value
                    // replaces root's, and options that root lacks are not added. Example: if root
                    // lists A and B and the policy sets only B, the grid shows root's A and the
                    // policy's B.
                    foreach (FastRow frow in policyOptions)
                    {
                        if (frow["login_option_name"].ToString() == row["login_option_name"].ToString())
                        {
                            row["login_option_value"] = frow["login_option_value"];
                            break;
                        }
                    }
                }

                if (index != -1)
                {
                    RootOptions.Rows.RemoveAt(index);
                }
            }

            // The grid is bound to the merged root table, not to the show object's FastTable.
            Control.Grid.DataSource = RootOptions;
            return Control;
        }

        /// <summary>
        /// The query set here is the policy info query, while the option rows shown come from the
        /// queries that CreateControl runs itself.
        /// </summary>
        public static ITrl CreateTrl(LoginPolicyTrl loginPolicyTrl, IConnection conn)
        {

            SybaseShowTrl showTrl = new SybaseShowTrl(loginPolicyTrl.Location + "/LoginPolicyOptions", conn, CreateControl);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = LoginPolicyListTrl.LoginPolicyInfo;
            showTrl.Parameters = new Object[] { loginPolicyTrl.Name };
            return showTrl;

        }
    }
}
