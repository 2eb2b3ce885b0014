/*
 * Lists server roles. Init adds the query text "select * from roles" to the shared ListRoleSql
 * object, which the first constructor uses. The second constructor lets a caller supply another
 * Sql object and its parameters. The base class runs the query, and CreateTrl wraps each row in a
 * RoleData and then in a RoleTrl that carries the schema given to this list. Loaded data is
 * wrapped in a DBObjectLiveCache. The list offers Mode and Creator as extra columns and sits
 * outside any schema, under "Server Security".
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Role
{
    public sealed class RoleListTrl : SqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
    {
        /// <summary>
        /// Shared by every instance; the only query text this code adds to it comes from Init.
        /// </summary>
        public static readonly Sql ListRoleSql = new Sql(typeof(RoleListTrl), "Roles", "List of server roles");
        /// <summary>
        /// Passed unchanged to every RoleTrl this list creates.
        /// </summary>
        private readonly string schema;

        public RoleListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(RoleListTrl), schema, null, null, null, conn), conn)
        {
            this.schema = schema;
            Sql = ListRoleSql;
            Parameters = new object[] { schema };
        }

        /// <summary>
        /// Uses the caller's query and parameters instead of ListRoleSql. The schema is still
        /// recorded so that child roles receive it.
        /// </summary>
        public RoleListTrl(string schema, IConnection conn, Sql sql, object[] parameters) : base(TrlStrings.CreateNewStringTrl(typeof(RoleListTrl), schema, null, null, null, conn), conn)
        {
            this.schema = schema;
            Sql = sql;
            Parameters = parameters;
        }

        /// <summary>
        /// RoleData reads the name, mode and creator from the row; the RoleTrl constructor then
        /// takes Name and Owner from that data.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            return new RoleTrl(this.schema, new RoleData(row), Connection);
        }

        public override string Description
        {
            get { return "List of Roles"; }
        }

        public override string Name
        {
            get { return "Roles"; }
        }

        /// <summary>
        /// Adds the single query text to ListRoleSql, so the first constructor has a query to run.
        /// </summary>
        public static void Init()
        {
            ListRoleSql.Add("select * from roles", "SAP Hana", "1.0");
        }

        public int ImageIndex
        {
            get { return (int) BarIcons.Role; }
        }

        public int SelectedImageIndex
        {
            get { return (int) BarIcons.Role; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public bool InSchema
        {
            get
            {
                return false;
            }
        }


        public string ParentDescription { get { return Global.GetString("Server Security"); } }

        public string SubFolder { get { return null; } }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Builds a new list on each read, so callers can change the returned list without
        /// affecting later reads.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var lines = new List<TrlExtraColumn>
                                {
                                    new SimpleExtraColumn(Global.GetString("Mode"), "1", false),
                                    new SimpleExtraColumn(Global.GetString("Creator"), "4", true)
                                };
                return lines;
            }
        }

        public bool Sources
        {
            get { return true; }
        }

        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }
    }
}
