/*
 * Represents one user-defined or system function in SQL Anywhere or IQ. Init fills a static grants
 * query over SYS.SYSPROCPERM, which FunctionUserPermissions wraps in an uncached show node with
 * the function name and owner as parameters. GetTrlSource and TextFromServer read the definition
 * from SYS.SYSPROCEDURE with literals built by string formatting, after EscapeLiteral doubles any
 * single quotes. Equality compares four parser fields, so any ITrl with matching values counts as
 * equal.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Quest.FastData.Extensions;
using Quest.Toad.Cache;
using Quest.Toad.Cmd;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Function
{
    public sealed class FunctionTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlCode, ISupportScheduleJob
    {
        private static readonly Sql SqlUserPermission = new Sql(typeof(FunctionTrl), "SqlUserPermission", "List user's permission of current function");

        public FunctionTrl(string database, string procedure, string owner, object procedureData,
                           IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(FunctionTrl), database, procedure, owner, procedureData, conn), conn)
        {
        }

        public SybaseShowTrl FunctionUserPermissions
        {
            get
            {
                // A new node is built on every read, and its two parameters must stay in the order
                // of the query's placeholders: proc_name first, then the owner's user_name.
                var trl = new SybaseShowTrlNoCache(Location + "/FUNCTIONUSERPERMISSIONS", Connection, null);
                trl.Name = Global.GetString("Properties");
                trl.Sql = SqlUserPermission;
                trl.Parameters = new object[] {Name, Parser.Extra[0]};
                return trl;
            }
        }

        public int FunctionID
        {
            get;
            set;
        }

        /// <summary>
        /// Backing value for SubFolder; it is returned only for functions that are not system
        /// objects.
        /// </summary>
        private string _subFolder;

        public static void Init()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendLine("SELECT  ");
            sbSql.AppendLine("E.user_name, IFNULL( A.auth, 1, 1 ) AS 'Execute'  ");
            sbSql.AppendLine("FROM SYS.SYSPROCPERM R JOIN SYS.SYSUSER E ON E.user_id = R.grantee  ");
            // The left join keeps grantees that have no GROUP authority.
            sbSql.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY A ON A.user_id = R.grantee AND A.auth = 'GROUP'  ");
            sbSql.AppendLine("JOIN SYS.SYSPROCEDURE P ON P.proc_id = R.proc_id JOIN SYS.SYSUSER U ON U.user_id = P.creator  ");
            sbSql.AppendLine("WHERE P.proc_name = {{StringQuote(?)}} AND U.user_name = {{StringQuote(?)}}  ");
            sbSql.AppendLine("ORDER BY E.user_name; ");
            SqlUserPermission.Add(sbSql.ToString(), "IQ", "12.7.0");
            SqlUserPermission.Add(sbSql.ToString(), "SQLAnywhere", "9.0.0");
        }

        /// <summary>
        /// The function info tab is inserted at position 0, ahead of the tabs from the base class.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            var trls = base.GetTrls();
            trls.Insert(0, FunctionInfoTab.CreateTrl(this, Connection));
            return trls;
        }

        public override int ImageIndex
        {
            get 
            {
                return (int)ImageEnum.Function; 
            }
        }

        public override string SubFolder
        {
            get
            {
                // System functions always report the System Functions folder, whatever was
                // assigned; for others the stored value is returned, which is null until set.
                return SystemObject ? Global.GetString("System Functions") : _subFolder;
            }
            set
            {
                _subFolder = value;
            }
        }
        public ITrl FunctionPermissions
        {
            get
            {
                return Tabs.ObjectPermissionsTabTrl.CreateTrl(this, Connection);
            }
        }

        public ITrl Parameters
        {
            get
            {
                return Tabs.FunctionParametersTab.CreateTrl(this, Connection);
            }
        }
        public override string Description
        {
            get { return Global.GetString("Function - ") + Parser.DatabaseObject; }
        }
        public string GetDropSql(object options)
        {
            AseSqlBuilder sb = new AseSqlBuilder(Connection) { Batch = false };
            sb.DropFunction(Name, Parser.Extra[0]);
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        protected override string GetTrlSource()
        {
            StringBuilder builder = new StringBuilder();
            // Parser.Extra[0] supplies the owner and Name the function name; both pass through
            // EscapeLiteral before being placed inside the quoted literals.
            using (var reader = Connection.Query(string.Format("select source, proc_defn from sys.sysprocedure where user_name(creator) = '{0}' and proc_name = '{1}'"
                    , EscapeLiteral(Parser.Extra[0]), EscapeLiteral(Name))))
            {
                while (reader.Read())
                {
                    // Uses the source column when it is not NULL and falls back to proc_defn
                    // otherwise; text from every returned row is appended before the result is
                    // trimmed.
                    var str = reader.GetString(!reader.IsDBNull(0) ? 0 : 1);
                    builder.Append(str);
                }
            }
            return builder.ToString().Trim();
        }
        public override bool Equals(object obj)
        {
            // Accepts any ITrl, not only FunctionTrl, and matches on the parser's BaseTrl, Schema,
            // DatabaseObject and Type.
            var ITrl = obj as ITrl;
            if (ITrl == null)
                return false;
            return Parser.BaseTrl.Equals(ITrl.Parser.BaseTrl) &&
                   Parser.Schema.Equals(ITrl.Parser.Schema) &&
                   Parser.DatabaseObject.Equals(ITrl.Parser.DatabaseObject) &&
                   Parser.Type.Equals(ITrl.Parser.Type);
        }

        public override int GetHashCode()
        {
            // The hash is taken from the parser as a whole rather than from the four fields that
            // Equals compares.
            return Parser.GetHashCode();
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }

        private static string EscapeLiteral(string value)
        {
            // Null passes through as null; otherwise each single quote is doubled, so a'b becomes
            // a''b.
            return value == null ? null : value.Replace("'", "''");
        }

        #region Debuging

        public string Language
        {
            get
            {
                return "TSQL";
            }
        }

        public bool CanDebugInformation()
        {
            return true;
        }


        public string TextFromServer
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // Unlike GetTrlSource, this reads only proc_defn and never the source column.
                using (var reader = Connection.Query(string.Format("select proc_defn from sys.sysprocedure where user_name(creator) = '{0}' and proc_name = '{1}'"
                    , EscapeLiteral(Parser.Extra[0]), EscapeLiteral(Name))))
                {
                    while (reader.Read())
                    {
                        var str = reader.GetString(0);
                        builder.Append(str);
                    }
                }
                return builder.ToString().Trim();
            }
        }
        #endregion
    }
}
