/*
 * Lists stored procedures and gives each one a node with info, parameters, permissions and source
 * text. ProcedureListTrl runs CommonSql.ListProcedures and maps each row positionally (name, id,
 * owner, dialect) into a ProcedureTrl with a ProcedureData payload. Owners that appear in the
 * connection's filter mark the procedure as a system object, which moves it into a "System
 * Procedures" subfolder. ProcedureTrl queries sys.sysprocedure directly by owner (Parser.Extra[0])
 * and name for its source, and uses the registered SqlUserPermission query for grants. The static
 * Init methods must run first.
 */
using System;
using Quest.Toad.Cache;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Data;
using Quest.FastData;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP;

namespace Quest.Toad.SAP.Trl.SA.Procedure
{
    /// <summary>
    /// Dialect stays empty when the server returned no dialect, which happens for definitions
    /// longer than 65535 characters.
    /// </summary>
    public sealed class ProcedureData
    {
        public string Dialect
        {
            get;
            set;
        }

        public int ProcedureID
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Procedure list TRL factory.
    /// </summary>
    public sealed class ProcedureListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource,ISupportScheduleJob
    {
        private readonly string _database;

        /// <summary>
        /// Constructor of the Procedure TRL factory.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="conn">Database connection.</param>
        public ProcedureListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ProcedureListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = CommonSql.ListProcedures;
        }
        /// <summary>
        /// The positions follow the SELECT in Init: 0 name, 1 proc_id, 2 owner, 3 dialect. A
        /// non-numeric id leaves procID at 0 through TryParse.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string procedureName = string.Empty;
            string owner = string.Empty;
            Int32 procID = 0;
            string dialect = string.Empty;

            if (row[0] != null)
            {
                procedureName = row[0].ToString();
            }
            if (row[1] != null)
            {

                Int32.TryParse(row[1].ToString(), out procID);
            }
            if (row[2] != null)
            {
                owner = row[2].ToString();
            }
            // The query's IF has no ELSE, so a definition longer than 65535 characters yields NULL
            // here, and dialect then stays empty.
            if (row[3] != null && row[3] != DBNull.Value) //lenagh(source)<65535=dialect
            {
                dialect = row[3].ToString();
            }
            ProcedureData pdata = new ProcedureData()
            {
                Dialect = dialect,
                ProcedureID = procID
            };

            ProcedureTrl res = new ProcedureTrl(_database, procedureName, owner, pdata, Connection);
            // The id is stored both in the payload and on the ProcedureID property.
            res.ProcedureID = procID;
            // The cast assumes the connection options are a SybaseConnectMediator. Setting
            // SystemObject changes what SubFolder returns.
            if (((SybaseConnectMediator)Connection.ConnectOptions).Filter.Contains(owner))
                res.SystemObject = true;

            return res;
        }

        /// <summary>
        /// Initializes the SQL TRL factory.
        /// </summary>
        public static void Init()
        {

            // The left join on parm_type 4 together with IFNULL(M.parm_id, 'N', 'Y') = 'N' keeps
            // only procedures that have no parameter of that type. The same text is registered for
            // SQLAnywhere 9.0.0 and IQ 12.7.0.
            CommonSql.ListProcedures.Add(/* language=tsql */ @"SELECT P.proc_name as name,
                                             P.proc_id, 
                                             user_name(P.creator) as owner,        
                                             IF LENGTH( P.proc_defn ) <= 65535 THEN SQLDIALECT( P.proc_defn ) ENDIF AS dialect
                                      FROM SYS.SYSPROCEDURE P 
                                      LEFT OUTER JOIN SYS.SYSPROCPARM M ON M.proc_id = P.proc_id AND M.parm_type = 4
                                      WHERE IFNULL( M.parm_id, 'N', 'Y' ) = 'N'
                                      ORDER BY P.proc_name;", @"SQLAnywhere", "9.0.0");


            CommonSql.ListProcedures.Add(/* language=tsql */ @"SELECT P.proc_name as name,
                                             P.proc_id, 
                                             user_name(P.creator) as owner,        
                                             IF LENGTH( P.proc_defn ) <= 65535 THEN SQLDIALECT( P.proc_defn ) ENDIF AS dialect
                                      FROM SYS.SYSPROCEDURE P 
                                      LEFT OUTER JOIN SYS.SYSPROCPARM M ON M.proc_id = P.proc_id AND M.parm_type = 4
                                      WHERE IFNULL( M.parm_id, 'N', 'Y' ) = 'N'
                                      ORDER BY P.proc_name;", @"IQ", "12.7.0");

        }

        /// <summary>
        /// ImageIndex.
        /// </summary>
        public int ImageIndex { get { return 96; } }
        /// <summary>
        /// SelectedImageIndex.
        /// </summary>
        public int SelectedImageIndex { get { return 96; } }

        /// <summary>
        /// StateImageIndex.
        /// </summary>
        public int StateImageIndex { get { return -1; } }

        /// <summary>
        /// Description.
        /// </summary>
        public override string Description { get { return Global.GetString("List of Procedures"); } }

        /// <summary>
        /// Name.
        /// </summary>
        public override string Name { get { return Global.GetString("Procedures"); } }

        /// <summary>
        /// InSchema.
        /// </summary>
        public bool InSchema { get { return true; } }

        /// <summary>
        /// ParentDescription.
        /// </summary>
        public string ParentDescription { get { return null; } }

        /// <summary>
        /// SubFolder.
        /// </summary>
        public string SubFolder { get { return null; } }

        protected override object EncapsulateData(object data)
        {
            // Use new Live Cache.
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// "2" is the owner column, the third column of the list query counting from 0.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>
                                                   {

                    new SimpleExtraColumn(Global.GetString("Owner"),"2", true)
                                                   };
                return columns;
            }
        }
        /// <summary>
        /// Sources.
        /// </summary>
        public bool Sources { get { return true; } }

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption { get { return Name; } }

        public string DeeperTrlLocation
        {
            get
            {
                return null;
            }
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }

    /// <summary>
    /// Procedure TRL repository factory.
    /// </summary>
    public sealed class ProcedureTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlCode,ISupportScheduleJob
    {
        /// <summary>
        /// Backs the setter, but it is returned only for non-system procedures.
        /// </summary>
        private string _subFolder = null;
        private static readonly Sql SqlUserPermission = new Sql(typeof(ProcedureTrl), "SqlUserPermission", "List user's permission of current procedure");


        /// <summary>
        /// Constructor of the Procedure TRL factory.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="procedure"></param>
        /// <param name="owner"></param>
        /// <param name="procedureData"></param>
        /// <param name="conn"></param>
        public ProcedureTrl(string database, string procedure, string owner, Object procedureData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ProcedureTrl), database, procedure, owner, procedureData, conn), conn)
        {
        }

        public Int32 ProcedureID { get; set; }

        /// <summary>
        /// Builds a new uncached node on every access. The parameters fill the two placeholders in
        /// order: Name matches proc_name and Parser.Extra[0] matches the creator's user_name.
        /// </summary>
        public SybaseShowTrl ProcedureUserPermissions
        {
            get
            {
                var result = new SybaseShowTrlNoCache(Location + @"/PROCEDUREUSERPERMISSIONS", Connection, null);
                result.Name = Global.GetString("Properties");
                result.Sql = SqlUserPermission;
                result.Parameters = new object[] { Name, Parser.Extra[0] };

                return result;
            }
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        public static void Init()
        {

            // Lists each grantee of the procedure with its owner. The left join to
            // SYSUSERAUTHORITY on 'GROUP' keeps grantees that are not groups.
            System.Text.StringBuilder sb = new StringBuilder();
            sb.AppendLine("SELECT  ");
            sb.AppendLine("P.proc_name as name ,U.user_name as owner,E.user_name, IFNULL( A.auth, 1, 1 ) AS 'Execute'  ");
            sb.AppendLine("FROM SYS.SYSPROCPERM R JOIN SYS.SYSUSER E ON E.user_id = R.grantee  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY A ON A.user_id = R.grantee AND A.auth = 'GROUP'  ");
            sb.AppendLine("JOIN SYS.SYSPROCEDURE P ON P.proc_id = R.proc_id JOIN SYS.SYSUSER U ON U.user_id = P.creator  ");
            sb.AppendLine("WHERE P.proc_name = {{StringQuote(?)}} AND U.user_name = {{StringQuote(?)}}  ");
            sb.AppendLine("ORDER BY E.user_name; ");

            SqlUserPermission.Add(sb.ToString(), @"IQ", "15.0.0");


            SqlUserPermission.Add(sb.ToString(), @"SQLAnywhere", "9.0.0");


        }
        /// <summary>
        /// Inserting at 0 puts the info tab before all inherited children.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection col = base.GetTrls();

            col.Insert(0, ProcedureInfoTab.CreateTrl(this, Connection));

            return col;
        }

        /// <summary>
        /// ImageIndex.
        /// </summary>
        public override Int32 ImageIndex
        {
            get
            {
                return 96;
            }
        }

        /// <summary>
        /// System procedures always report the localized "System Procedures" folder, whatever was
        /// assigned.
        /// </summary>
        public override string SubFolder
        {
            get
            {
                if (!SystemObject)
                    return _subFolder;
                else
                {
                    return Global.GetString("System Procedures");
                }
            }
            set
            {
                _subFolder = value;
            }
        }


        /// <summary>
        /// Procedure permission TRL.
        /// </summary>
        public ITrl ProcedurePermissions
        {
            get { return ObjectPermissionsTabTrl.CreateTrl(this, Connection); }
        }

        /// <summary>
        /// Description.
        /// </summary>
        public override string Description
        {
            get { return Global.GetString("Procedure - ") + Parser.DatabaseObject; }
        }

        /// <summary>
        /// Procedure parameter TRL.
        /// </summary>
        public ITrl Parameters
        {
            get
            {
                return ProcedureInfoTab.CreateParametersTrl(this, Connection);
            }
        }

        public string GetDropSql(object options)
        {
            SASqlBuilder builder = new SASqlBuilder(Connection) { Batch = false };
            builder.DropProcedure(Name, Parser.Extra[0]);
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        /// <summary>
        /// Prefers proc_defn, column 1, and falls back to source, column 0, only when proc_defn is
        /// NULL. Rows are concatenated and the whole text is trimmed, so an unmatched owner and
        /// name pair yields an empty string.
        /// </summary>
        protected override string GetTrlSource()
        {
            System.Text.StringBuilder result = new StringBuilder();
            using (IDataReader rd = Connection.Query(
                                                         @"select source, proc_defn from sys.sysprocedure where user_name(creator) = ? and proc_name = ?"
                                                       , Parser.Extra[0], Name))
            {
                while (rd.Read())
                {
                    string str = rd.GetString(rd.IsDBNull(1) ? 0 : 1);
                    result.Append(str);
                }
            }
            return result.ToString().Trim();
        }

        /// <summary>
        /// Language.
        /// </summary>
        public string Language
        {
            get { return "TSQL"; }
        }

        /// <summary>
        /// CanDebugInformation.
        /// </summary>
        /// <returns></returns>
        public bool CanDebugInformation()
        {
            return true;
        }

        /// <summary>
        /// Unlike GetTrlSource, this reads proc_defn only and has no fallback to source.
        /// </summary>
        public string TextFromServer
        {
            get
            {
                System.Text.StringBuilder result = new StringBuilder();
                using (IDataReader rd = Connection.Query(
                                                             @"select proc_defn from sys.sysprocedure where user_name(creator) = ? and proc_name = ?"
                                                           , Parser.Extra[0], Name))
                {
                    while (rd.Read())
                    {
                        string str = rd.GetString(0);
                        result.Append(str);
                    }
                }
                return result.ToString().Trim();
            }
        }

        /// <summary>
        /// Equals.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two TRLs are equal when base TRL, schema, object name and type all match, so
            // ProcedureID and subfolder play no part.
            ITrl trl = obj as ITrl;
            if (trl == null)
                return false;

            return (this.Parser.BaseTrl.Equals(trl.Parser.BaseTrl)
                    && this.Parser.Schema.Equals(trl.Parser.Schema)
                    && this.Parser.DatabaseObject.Equals(trl.Parser.DatabaseObject)
                    && this.Parser.Type.Equals(trl.Parser.Type)
                    );
        }

        /// <summary>
        /// GetHashCode.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Parser.GetHashCode();
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
