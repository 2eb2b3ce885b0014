/*
 * Lists the global variables of DB2 LUW and DB2 for z/OS, either for one schema or with no schema
 * given. Init registers the VARIABLE object type with factories for this list and for
 * single-variable nodes. GenerateSql supplies query variants for each platform and version, with
 * placeholder sections for counting, the schema predicate and a user filter. Done captions the
 * columns and turns code letters into text before handing off to the base class.
 * ExtraColumnsAvailable offers optional columns that depend on the connection type and version.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.UI.Db2.ToolGrid;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;

using Quest.Toad.DB2.Trl;
using Quest.Toad.Loading;

namespace Quest.Toad.DB2.Trl.Variable
{
    [DB2InitStep(InitPriority.Priority99)]
    public sealed class VariableListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
    #region Constructors...

        /// <summary>
        /// A this(...) initializer runs before the body, so the combined location is already built
        /// and passed to the base before schemaName is checked.
        /// </summary>
        public VariableListTrl(IConnection conn, string schemaName = null) : this(CombineLocation(conn.TypeTrlPath, "VARIABLE", schemaName), conn)
        {
            CheckStringIsNotTrl(schemaName);
        }

        /// <summary>
        /// Passes the plural display name, image index 751 and "32" to the base class.
        /// </summary>
        private VariableListTrl(string trl, IConnection conn) : base(GlobalString.Variables, 751, "32", trl, conn)
        {
        }
    #endregion Constructors...

        /// <summary>
        /// Builds one Sql holding three variants, each keyed by a platform type string and a
        /// version string.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            // WHERE 1=1 keeps the SQL valid whether or not the optional "and VARSCHEMA = ?"
            // section is present. The Count markers enclose both the column list and the ORDER BY.
            Sql sqlDb2V95 = new Sql(typeof (VariableListTrl), "VariableList", "Variable List", @"
SELECT
{{Count(Start)}}
    VARNAME, VARSCHEMA, OWNER, OWNERTYPE, TYPESCHEMA, TYPENAME, LENGTH, SCALE, CODEPAGE, SCOPE, DEFAULT, REMARKS
{{Count(End)}}
FROM SYSCAT.VARIABLES
WHERE 1=1 {{Schema(Start)}} and VARSCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY VARNAME
{{Count(End)}}
FOR FETCH ONLY WITH UR",
"DB2", "9.5");

            // The 9.7 variant adds module, validity, published and read-only columns.
            // VARMODULENAME IS NULL leaves out variables that are defined inside modules, and that
            // predicate takes the place of 1=1 as the fixed condition.
            sqlDb2V95.Add(@"
SELECT
{{Count(Start)}}
    VARNAME, VARSCHEMA, VARMODULENAME, OWNER, OWNERTYPE, VALID, PUBLISHED, TYPESCHEMA, TYPEMODULENAME, TYPENAME, LENGTH, SCALE, CODEPAGE, SCOPE, DEFAULT, REMARKS, READONLY
{{Count(End)}}
FROM SYSCAT.VARIABLES
WHERE VARMODULENAME IS NULL
    {{Schema(Start)}} AND VARSCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY VARMODULENAME, VARNAME
{{Count(End)}}
FOR FETCH ONLY WITH UR",
                          "DB2", "9.7");
            // The z/OS variant reads SYSIBM.SYSVARIABLES and renames NAME, SCHEMA, CCSID and
            // CREATEDTS to the LUW column names, so the captions in Done cover it too. Note that
            // the creation timestamp is shown under the Published caption. This variant has no FOR
            // FETCH ONLY clause.
            sqlDb2V95.Add(@"SELECT
{{Count(Start)}}
    NAME as VARNAME,
    SCHEMA as VARSCHEMA,       
    OWNER,
    OWNERTYPE,       
    CREATEDTS as PUBLISHED,
    TYPESCHEMA,
    TYPENAME,
    LENGTH,
    SCALE,
    CCSID as CODEPAGE,
    DATATYPEID,
    SOURCETYPEID,
    DEFAULT,
    REMARKS
{{Count(End)}}
  FROM SYSIBM.SYSVARIABLES
    WHERE 1=1 {{Schema(Start)}} and SCHEMA = ? {{Schema(End)}}
   {{Filter}}
{{Count(Start)}}
    ORDER BY SCHEMA, NAME
{{Count(End)}}", "DB2ZOS", "11.1");
            return sqlDb2V95;
        }

        /// <summary>
        /// Registers the VARIABLE type with its singular and plural names. The first factory builds
        /// a list for a connection and schema, and the second builds a VariableTrl from a trl
        /// string.
        /// </summary>
        public static void Init()
        {
            DB2ObjectTypeInfo.Register("VARIABLE", GlobalString.Variable, GlobalString.Variables,
                                       delegate(IConnection conn, string schema)
                                           {
                                               return new VariableListTrl(conn, schema);
                                           },
                                       delegate(string trl, IConnection conn) { return new VariableTrl(trl, conn); });
        }

        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            return base.CreateTrl(row);
        }

        /// <summary>
        /// Default-column handling, captions and code translation all run before base.Done, which
        /// is called last.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.ProcessDefaultColumns(this);
            // The caption map is keyed by column name and covers the columns of all three query
            // variants, so one map serves whichever variant ran.
            TrlUtil.SetColumnCaptions(this.FastTable, new Dictionary<string, string>
                                                          {
                                                              {"VARSCHEMA", Global.GetString("Schema")},
                                                              {"VARNAME", Global.GetString("Name")},
                                                              {
                                                                  "VARMODULENAME",
                                                                  Global.GetString("Module")
                                                                  },
                                                              {"OWNER", Global.GetString("Owner")},
                                                              {
                                                                  "OWNERTYPE",
                                                                  Global.GetString("Owner type")
                                                                  },
                                                              {"VALID", Global.GetString("Valid")},
                                                              {
                                                                  "PUBLISHED",
                                                                  Global.GetString("Published")
                                                                  },
                                                              {
                                                                  "TYPESCHEMA",
                                                                  Global.GetString("Type schema")
                                                                  },
                                                              {
                                                                  "TYPEMODULENAME",
                                                                  Global.GetString("Type module")
                                                                  },
                                                              {
                                                                  "TYPENAME",
                                                                  Global.GetString("Type name")
                                                                  },
                                                              {
                                                                  "LENGTH",
                                                                  Global.GetString("Length")
                                                                  },
                                                              {"SCALE", Global.GetString("Scale")},
                                                              {
                                                                  "CODEPAGE",
                                                                  Global.GetString("Code page")
                                                                  },
                                                              {"SCOPE", Global.GetString("Scope")},
                                                              {
                                                                  "DEFAULT",
                                                                  Global.GetString("Default")
                                                                  },
                                                              {
                                                                  "REMARKS",
                                                                  Global.GetString("Comments")
                                                                  },
                                                              {
                                                                  "READONLY",
                                                                  Global.GetString("Read-only")
                                                                  }
                                                          });
            // Translates only these codes: READONLY "C", OWNERTYPE "U" and SCOPE "S". No mapping
            // is given here for any other value.
            TrlUtil.SetCellValues(this.FastTable, new Dictionary<string, IDictionary<string, string>>
                                                      {
                                                          {
                                                              "READONLY",
                                                              new Dictionary<string, string> {{"C", Global.GetString("Read-only")}}
                                                              },
                                                          {
                                                              "OWNERTYPE",
                                                              new Dictionary<string, string>
                                                                  {{"U", Global.GetString("Individual user")}}
                                                              },
                                                          {
                                                              "SCOPE",
                                                              new Dictionary<string, string> {{"S", Global.GetString("Session")}}
                                                              }
                                                      });            
            base.Done(sender, args);
        }

        #region ITrlExtraColumnsAvailable Members...

        /// <summary>
        /// index starts at 1 and is incremented before use, so the numbers begin at "2". Owner gets
        /// "2" through Comments at "10". On DB2 9.7 or later, Module to Type module take "11" to
        /// "15" and Scope takes "16". On DB2 below 9.7, Scope takes "11". On DB2ZOS, Published
        /// takes "11".
        /// </summary>
        List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> trlExtraColumns = new List<TrlExtraColumn>();
                int index = 1;
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Owner"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Owner type"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Type schema"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Type name"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Length"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Scale"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Code page"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Default"), (++index).ToString(), false));
                trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Comments"), (++index).ToString(), false));
                // Connection.Type is compared to exact strings, so any other type gets only the
                // nine common columns.
                if (Connection.Type == "DB2")
                {
                    // The five module-era columns are offered only from V97 on, matching the
                    // columns the 9.7 query adds. Scope is offered for every DB2 version.
                    if (Connection.Version >= Constants.Versions.V97)
                    {
                        trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Module"), (++index).ToString(), false));
                        trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Valid"), (++index).ToString(), false));
                        trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Published"), (++index).ToString(), false));
                        trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Read-only"), (++index).ToString(), false));
                        trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Type module"), (++index).ToString(), false));
                    }
                    trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Scope"), (++index).ToString(), false));
                }
                if (Connection.Type == "DB2ZOS")
                {
                    trlExtraColumns.Add(new SimpleExtraColumn(Global.GetString("Published"), (++index).ToString(), false));
                }
                return trlExtraColumns;
            }
        }
        #endregion ITrlExtraColumnsAvailable Members...
    }
}
