/*
 * Lists objects that can be bound to an execution class: logins, stored procedures and client
 * applications, tagged 'lg', 'pr' and 'ap'. Each row becomes a BindObjectTrl. Its BindObjectData
 * carries the row's type and scope plus the execution class name given to the list's constructor.
 * Init registers one union query under three version tags, and the second constructor lets a
 * caller run its own Sql with parameters instead.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.SAP.Trl.ASE.BindObject
{
    /// <summary>
    /// Holds per-row data for a bind object: Type is the two-letter tag from the query, Scope the
    /// scope text, and ExecutionClassName the class the list was opened for.
    /// </summary>
    public sealed class BindObjectData
    {
        public string Type
        {
            get;
            set;
        }
        public string Scope
        {
            get;
            set;
        }
        public string ExecutionClassName
        {
            get;
            set;
        }
    }

    public sealed class BindObjectListTrl : BaseSybaseSqlTrl
    {
        private static readonly Sql BindObjectListSql = new Sql(typeof(BindObjectListTrl), "BindObjectList", "List of all bind object on the server");
        /// <summary>
        /// Copied into every child's BindObjectData, so all rows of one list share it.
        /// </summary>
        private readonly string _executionClassName = string.Empty;
        public BindObjectListTrl(IConnection conn, string executionClassName) : base(TrlStrings.CreateNewStringTrl(typeof(BindObjectListTrl), null, null, null, executionClassName, conn), conn)
        {
            Sql = BindObjectListSql;
            this._executionClassName = executionClassName;
        }
        /// <summary>
        /// The supplied Sql must return columns named name, type and scope, because CreateTrl reads
        /// them by name, not position.
        /// </summary>
        public BindObjectListTrl(IConnection conn, string executionClassName, Sql sql, object[] param) : base(TrlStrings.CreateNewStringTrl(typeof(BindObjectListTrl), null, null, null, executionClassName, conn), conn)
        {
            Sql = sql;
            Parameters = param;
            this._executionClassName = executionClassName;
        }
        /// <summary>
        /// An absent cell leaves the field as "". A row with no scope still yields a node, with
        /// Scope "".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string type = string.Empty;
            string scope = string.Empty;
            if(row["name"] != null)
            {
                name = row["name"].ToString();
            }
            if(row["type"] != null)
            {
                type = row["type"].ToString();
            }
            if(row["scope"] != null)
            {
                scope = row["scope"].ToString();
            }
            BindObjectData bindObjectData = new BindObjectData();
            bindObjectData.Type = type;
            bindObjectData.Scope = scope;
            bindObjectData.ExecutionClassName = this._executionClassName;
            return new BindObjectTrl(Connection, name, bindObjectData);
        }
        public static void Init()
        {
            StringBuilder listBindObject = new StringBuilder();
            listBindObject.AppendLine("select ");
            listBindObject.AppendLine("name as name, ");
            listBindObject.AppendLine("'lg' as type, ");
            listBindObject.AppendLine("'master.dbo' as scope ");
            listBindObject.AppendLine("from master.dbo.syslogins ");
            // Leaves the login named probe out of the list.
            listBindObject.AppendLine("where name != 'probe' ");
            listBindObject.AppendLine("union ");
            listBindObject.AppendLine("select ");
            // Grouping by procedure id and number gives one row per id and number pair, and max
            // picks the name within that pair.
            listBindObject.AppendLine("max(so.name) as name, ");
            listBindObject.AppendLine("'pr' as type, ");
            listBindObject.AppendLine("'master.dbo' as scope ");
            listBindObject.AppendLine("from sysobjects so, sysprocedures sp, sysusers su ");
            listBindObject.AppendLine("where sp.id = so.id and su.uid = so.uid and so.type = 'P' ");
            // The bit is tested by masking: a procedure is kept only when sysstat2 AND 33554432
            // differs from 33554432, that is, when this bit is clear.
            listBindObject.AppendLine("and so.sysstat2 & " + 33554432 + " != " + 33554432 + " group by sp.id, sp.number ");
            listBindObject.AppendLine("union ");
            listBindObject.AppendLine("select ");
            // UNION already removes duplicate rows across the three parts, so each name and type
            // pair appears once.
            listBindObject.AppendLine("distinct program_name as name, ");
            listBindObject.AppendLine("'ap' as type, ");
            listBindObject.AppendLine("'master.dbo' as scope ");
            listBindObject.AppendLine("from master.dbo.sysprocesses ");
            listBindObject.AppendLine("where program_name NOT IN (NULL, ' ') ");		
            // Registers the same text under three version tags.
            BindObjectListSql.Add(listBindObject.ToString(), "ASE", "11.0.0");
            BindObjectListSql.Add(listBindObject.ToString(), "ASE", "12.0.0");
            BindObjectListSql.Add(listBindObject.ToString(), "ASE", "15.0.0");
        }
        public override string Description
        {
            get
            {
                return Global.GetString("List of bind objects");
            }
        }
        public override string Name
        {
            get
            {
                return Global.GetString("Bind objects");
            }
        }
    }
}
