/*
 * Shows a package's PL/SQL compiler settings in a property view. Init registers one query per
 * Oracle version and privilege level, filling "DBA" or "ALL" into the view names. The constructor
 * binds schema, object name and type taken from the node's location. Show reuses or creates a
 * BasePropertyViewControl and binds it to this node.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Procedures
{
    public sealed class PackageDetailsTrl : SqlTrl, ITrlShowExtended
    {
        public PackageDetailsTrl(string trl, IConnection conn) : base(trl, conn)
        {
            // Parses this node's own location to get the schema, object name and type used below.
            TrlParser p = new TrlParser(trl);
            Sql = packageDetails;
            Name = Quest.Toad.Util.Global.GetString("Properties");
            Description = Quest.Toad.Util.Global.GetString("{0} Properties {1} ", p.Type, p.DatabaseObject);
            // Order matches the binds: schema to :f1, name to :f2, type to :f3.
            Parameters = new object[]
                            {
                                p.Schema, p.DatabaseObject, p.Type
                            };
        }

        /// <summary>
        /// Must run before packageDetails is used, because the Sql object starts with no text. Each
        /// template is formatted twice: for example, the 10.0 DBA entry reads
        /// SYS.DBA_PLSQL_OBJECT_SETTINGS and the NONDBA entry reads SYS.ALL_PLSQL_OBJECT_SETTINGS.
        /// </summary>
        public static void Init()
        {

            packageDetails.Add(string.Format(packageDetails9i, "DBA"), "Oracle", "9.0", "DBA");
            packageDetails.Add(string.Format(packageDetails9i, "ALL"), "Oracle", "9.0", "NONDBA");

            packageDetails.Add(string.Format(packageDetails10g, "DBA"), "Oracle", "10.0", "DBA");
            packageDetails.Add(string.Format(packageDetails10g, "ALL"), "Oracle", "10.0", "NONDBA");

            packageDetails.Add(string.Format(packageDetails8i, "DBA"), "Oracle", "8.1", "DBA");
            packageDetails.Add(string.Format(packageDetails8i, "ALL"), "Oracle", "8.1", "NONDBA");

        }

        private static Sql packageDetails = new Sql(
            typeof(PackageDetailsTrl), "packageDetails", "Get details for a package");

        /// <summary>
        /// Reads the five settings directly as columns of the object-settings view.
        /// </summary>
        private static string packageDetails10g =
            "SELECT OWNER \"Owner\", NAME \"Name\", TYPE \"Type\", " +
            "PLSQL_OPTIMIZE_LEVEL, PLSQL_CODE_TYPE, PLSQL_DEBUG, PLSQL_WARNINGS, NLS_LENGTH_SEMANTICS " +
            "FROM SYS.{0}_PLSQL_OBJECT_SETTINGS where owner = :f1 and name = :f2 and type = :f3";

        /// <summary>
        /// Turns rows into columns. The distinct object row x is outer-joined to five copies of the
        /// stored-settings view, and each copy is limited to one param_name. A missing setting
        /// therefore shows as NULL instead of dropping the row. If the object has no stored
        /// settings at all, x is empty and no row comes back.
        /// </summary>
        private static string packageDetails9i =
           "SELECT /*+ RULE */ x.owner \"Owner\", x.object_name \"Name\", x.object_type \"Type\", " +
           " a.param_value \"PLSQL_OPTIMIZE_LEVEL\", b.param_value \"PLSQL_CODE_TYPE\", c.param_value \"PLSQL_DEBUG\", d.param_value \"PLSQL_WARNINGS\", e.param_value \"NLS_LENGTH_SEMANTICS\" " +
           " FROM (select distinct owner, object_name, object_type from sys.{0}_stored_settings "+
            "where owner = :f1 AND object_name = :f2 AND object_type = :f3) x, " +
           "SYS.{0}_stored_settings a, SYS.{0}_stored_settings b, SYS.{0}_stored_settings c, " +
           "SYS.{0}_stored_settings d, SYS.{0}_stored_settings e " +
           "WHERE x.owner = a.owner (+) AND x.object_name = a.object_name (+) AND x.object_type = a.object_type (+)" +
           " AND x.owner = b.owner (+) AND x.object_name = b.object_name (+) AND x.object_type = b.object_type (+) " +
           " AND x.owner = c.owner (+) AND x.object_name = c.object_name (+) AND x.object_type = c.object_type (+) " +
           " AND x.owner = d.owner (+) AND x.object_name = d.object_name (+) AND x.object_type = d.object_type (+)  " +
           " AND x.owner = e.owner (+) AND x.object_name = e.object_name (+) AND x.object_type = e.object_type (+) " +
           " AND 'plsql_optimize_level' = a.param_name (+) AND 'plsql_code_type' = b.param_name (+) " +
           " AND 'plsql_debug' = c.param_name (+) AND 'plsql_warnings' = d.param_name (+) AND 'nls_length_semantics' = e.param_name (+)";


       /// <summary>
       /// Always returns exactly one row from dual: the bound owner and name are echoed, and every
       /// other column is NULL.
       /// </summary>
       private static string packageDetails8i =
           "SELECT /*+ RULE */ :f1 \"Owner\", :f2 \"Name\", NULL \"Type\", NULL \"PLSQL_OPTIMIZE_LEVEL\", NULL \"PLSQL_CODE_TYPE\", NULL \"PLSQL_DEBUG\", NULL \"PLSQL_WARNINGS\", NULL \"NLS_LENGTH_SEMANTICS\" FROM dual";

        #region ITrlShow Members

        public Control Show(Control previous)
        {
            // The control from CheckControl is bound to this node and returned.
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion
    }
}
