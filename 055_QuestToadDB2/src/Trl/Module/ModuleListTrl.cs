/*
 * Lists DB2 modules, optionally limited to one schema, and registers the MODULE object type with
 * factories for the list and for a single module. GenerateSql supplies a templated catalog query
 * and Done formats the result. The filter and extra-column members tell the shared list base how
 * to filter the query and which optional columns it can show.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Module
{
    [DB2InitStep(Loading.InitPriority.High)]
    public sealed class ModuleListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// The location combines the connection's type path, the "MODULE" type and the schema;
        /// CheckStringIsNotTrl checks that the schema argument is a bare name and not a location.
        /// </summary>
        public ModuleListTrl(IConnection conn, String schemaName = null)
            : this(CombineLocation(conn.TypeTrlPath, "MODULE", schemaName), conn)
        {
            CheckStringIsNotTrl(schemaName);
        }

        private ModuleListTrl(String trl, IConnection conn)
            : base(GlobalString.Modules,
                   94,
                   "54",
                   trl,
                   conn)
        {
        }

        protected internal override Sql GenerateSql()
        {
            // MODULETYPE = 'M' limits rows to modules. The {{...}} markers bracket the column
            // list, the schema predicate, the filter position and the ORDER BY, and they are
            // expanded outside this class. The column order here must stay in step with the keys
            // in ExtraColumnsAvailable.
            return new Sql(typeof(ModuleListTrl), "ModuleList", "Module List",
#region SQL
                            @"
SELECT
    {{Count(Start)}}
    MODULENAME, SYSIBM.RTRIM(MODULESCHEMA) AS MODULESCHEMA, DIALECT, OWNER, OWNERTYPE,
    BASE_MODULESCHEMA, BASE_MODULENAME,
    CREATE_TIME, REMARKS
    {{Count(End)}}
FROM syscat.modules 
WHERE MODULETYPE = 'M' {{Schema(Start)}} AND MODULESCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY MODULESCHEMA, MODULENAME  {{Count(End)}}
FOR FETCH ONLY WITH UR",
#endregion
                            "DB2", "9.7");
        }

        public static void Init()
        {
            // The first factory builds the list for a schema; the second builds a single module
            // object from its location.
            DB2ObjectTypeInfo.Register("MODULE", GlobalString.Module, GlobalString.Modules,
                                       (conn, schema) => new ModuleListTrl(conn, schema),
                                       (trl, conn) => new ModuleTrl(trl, conn));
        }

        protected override void Done(Object sender, EventArgs args)
        {
            // Default column handling runs before the captions and value maps below are applied.
            TrlUtil.ProcessDefaultColumns(this);

            TrlUtil.SetColumnCaptions(FastTable, new Dictionary<String, String>
                                                     {
                                                         {"MODULENAME", DB.DB2Captions.Name},
                                                         {"MODULESCHEMA", DB.DB2Captions.Schema},
                                                         {"DIALECT", Global.GetString("Dialect")}
                                                     });

            // OWNERTYPE codes S and U are shown as the localized System and User text.
            TrlUtil.SetCellValues(FastTable, new Dictionary<String, IDictionary<String, String>>
                                                 {
                                                     {"OWNERTYPE", new Dictionary<String, String>
                                                                   {
                                                                       {"S", Toad.Util.Global.GetString("System")},
                                                                       {"U", Toad.Util.Global.GetString("User")},
                                                                   }}
                                                 });

            base.Done(sender, args);
        }

        #region Overrides of BaseSubSchemaObjectListTrl

        public override Type FilterInfoType
        {
            get
            {
                if (Connection.Type == "DB2")
                {
                    return typeof(Quest.Toad.DB2.Filter.ModuleFilterInfoLUW);
                }
                return base.FilterInfoType;
            }
        }

        /// <summary>
        /// The query's WHERE clause already restricts MODULETYPE, so filter conditions are joined
        /// with AND.
        /// </summary>
        protected override String FilterString
        {
            get { return "AND"; }
        }

        #endregion

        #region ITrlExtraColumnsAvailable implementation
        /// <summary>
        /// Each key is a zero-based position in the SELECT list: DIALECT is 2, OWNER 3, OWNERTYPE
        /// 4, CREATE_TIME 7 and REMARKS 8. The two BASE_ columns at 5 and 6 are not offered. A new
        /// list is built on every read.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var extras = new List<TrlExtraColumn>();
                extras.Add(new Quest.Toad.Trl.SimpleExtraColumn(Util.Global.GetString("Dialect"), "2", false));
                extras.Add(new Quest.Toad.Trl.SimpleExtraColumn(DB.DB2Captions.Owner, "3", false));
                extras.Add(new Quest.Toad.Trl.SimpleExtraColumn(DB.DB2Captions.OwnerType, "4", false));
                extras.Add(new Quest.Toad.Trl.SimpleExtraColumn(DB.DB2Captions.CreationTime, "7", false));
                extras.Add(new Quest.Toad.Trl.SimpleExtraColumn(DB.DB2Captions.Remarks, "8", false));
                return extras;
            }
        }
        #endregion
    }
}
