/*
 * Lists the roles defined on a DB2 connection. GenerateSql supplies one catalog query for LUW and
 * one for z/OS. CreateTrl turns each result row into a RoleTrl child, named by the row's trimmed
 * first column. Init registers the ROLE type with factories for this list and for a single role.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security
{
    [DB2InitStep(Loading.InitPriority.DB2CorePriority)]
    public sealed class RoleListTrl : DB2BaseObjectListTrl, ITrlExtraColumnsAvailable
    {
        public RoleListTrl(IConnection conn)
            : this(TrlUtil.CombineLocation(conn.TypeTrlPath, "ROLE", "QUEST_SCHEMA_PLACE_HOLDER"), conn)
        {
        }

        /// <summary>
        /// IncludeSystemObjects starts true here, so SYS-prefixed roles are listed unless a caller
        /// clears it; 104 is the same image index RoleTrl assigns to each role.
        /// </summary>
        RoleListTrl(string trl, IConnection conn)
            : base(GlobalString.Roles, 104, "82", trl, conn)
        {
            IncludeSystemObjects = true;
        }

        protected internal override Sql GenerateSql()
        {
            // Both texts return the trimmed name first and remarks second, which are the positions
            // CreateTrl and the Remarks extra column rely on.
            var baseSql = new Sql(typeof(RoleListTrl), "ShowRoles", "Show Roles", @"SELECT
    {{Count(Start)}} SYSIBM.RTRIM(ROLENAME) AS NAME, REMARKS {{Count(End)}}
FROM SYSCAT.ROLES
{{Filter}}
{{Count(Start)}}ORDER BY NAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "9.5");
            baseSql.Add(@"SELECT 
    {{Count(Start)}} SYSIBM.RTRIM(name) AS NAME, remarks {{Count(End)}}
FROM sysibm.sysroles
{{Count(Start)}}ORDER BY name {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
            return baseSql;
        }

        #region Additional Scopes
        
        public bool IncludeSystemObjects { get; set; }

        #endregion

        public static void Init()
        {
            DB2ObjectTypeInfo.Register(
                "ROLE",
                GlobalString.Role,
                GlobalString.Roles,
                (conn, schema) => new RoleListTrl(conn),
                ((trl, conn) => new RoleTrl(trl, conn))
            );
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string name = row[0].ToString().TrimEnd();

            RoleTrl item = null;

            // Example: with IncludeSystemObjects false, a row named SYSROLE1 returns null, while
            // ANALYST returns a RoleTrl at Location plus "/" plus the encoded name.
            if (name.StartsWith("SYS"))
            {
                if (IncludeSystemObjects)
                {
                    item = new RoleTrl(Location + "/" + TrlParser.Encode(name), Connection)
                           {
                               SystemObject = true
                           };
                }
            }
            else
            {
                item = new RoleTrl(Location + "/" + TrlParser.Encode(name), Connection);
            }

            return item;
        }

        public override string ParentDescription => GlobalString.Security;

        List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                var cols = new List<TrlExtraColumn>();
                cols.Add(new SimpleExtraColumn(DB2Captions.Remarks, "1", false));
                return cols;
            }
        }
    }
}
