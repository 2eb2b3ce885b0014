/*
 * Lists the system privileges of the current session's user, marking each as granted directly or
 * through a role. Init registers the query, the constructor binds it to this instance, and
 * GenerateData runs it into a FastTable, which EncapsulateData wraps in a live cache.
 */
namespace Quest.Toad.Oracle.SessionInfo
{
    using System;
    using System.Collections.Generic;
    using Quest.Toad.Trl;
    using Quest.Toad.Db;

    /// <summary>
    /// Summary description for SystemPrivilegesTrl.
    /// </summary>
    public sealed class SystemPrivilegesTrl : SqlTrl
    {
        private static readonly Sql ListSystemPrivs = new Sql(typeof(SystemPrivilegesTrl), "ListSystemPrivs", "List System Privileges for session.");

        public SystemPrivilegesTrl(string uri, Quest.Toad.Db.Connection conn)
            : base(uri, conn)
        {
            Sql = ListSystemPrivs;
        }

        public static void Init() 
        {
            ListSystemPrivs.Add(systemPrivsSql, "Oracle", "8.1");
        }

        protected override object GenerateData
        {
            get
            {
                Connection conn = (Connection)Connection;
                Quest.FastData.FastTable Result = new Quest.FastData.FastTable();
                try
                {
                    try
                    {
                        // Schema and object name from the parser are passed as arguments to the
                        // query.
                        Quest.FastData.IFastDataAdapter fda = conn.Adapter(ListSystemPrivs.String(conn, false), new object[] { Parser.Schema, Parser.DatabaseObject});
                        fda.Fill(Result);
                    }
                    catch (System.Reflection.TargetInvocationException tEx)
                    {
                        // A provider error can arrive wrapped in a reflection exception;
                        // unwrapping it lets the outer catch test its Oracle error code.
                        if (tEx.InnerException is Devart.Data.Oracle.OracleException)
                            throw (Devart.Data.Oracle.OracleException)tEx.InnerException;
                        else throw;
                    }
                }
                catch (Devart.Data.Oracle.OracleException e)
                {
                    // Only ORA-24347 is absorbed; then the table is returned with whatever rows
                    // were filled, possibly none.
                    if (e.Code != 24347) // A NULL list-of-grantees attribute is not allowed [ORA-24347]
                    {   // protect against: 
                        // no priv to see grantee null.
                        throw;
                    }
                }
                return Result;
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Direct grants are labelled Default and role grants By Role; UNION drops duplicate rows
        /// and "order by 1" sorts by privilege name.
        /// </summary>
        private static string systemPrivsSql = "select distinct\n   privilege, admin_option, 'Default'  \"Default/Role\"\n from user_sys_privs\n where username = user\n union\n select privilege, admin_option, 'By Role'  \"Default/Role\"\n from role_sys_privs\n order by 1";
    }
}
