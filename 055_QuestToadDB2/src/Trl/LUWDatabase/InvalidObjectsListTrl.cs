/*
 * Lists the database objects that SYSCAT.INVALIDOBJECTS reports as invalid and shows them in a
 * grid. From the grid the user can open an object or revalidate the selected rows through
 * SYSPROC.ADMIN_REVALIDATE_DB_OBJECTS. Init must run before any instance is built, because the
 * constructor copies the static Sql that Init creates. Done turns the raw OBJECTTYPE codes into
 * display names, and both CreateTrl and Revalidate look those display names up in the two
 * dictionaries, so the three mappings have to stay in step. Refresh and Revalidate both invalidate
 * the cache, so the list is queried again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    /// <summary>
    /// Summary description for InvalidObjectsListTrl.
    /// </summary>
    public sealed class InvalidObjectsListTrl : ShowListTrl
    {
        /// <summary>
        /// The three markers are bound in order from each string[] that Revalidate builds: object
        /// type keyword, schema, name.
        /// </summary>
        private static string _revalidateSql = "CALL SYSPROC.ADMIN_REVALIDATE_DB_OBJECTS(?, ?, ?)";

        /// <summary>
        /// Stays null until Init assigns it, and each constructor copies whatever value it holds at
        /// that moment.
        /// </summary>
        private static Sql _sqlInvalidObjects;
        /// <summary>
        /// Maps the display names that Done writes into OBJECTTYPE to the type keyword passed as
        /// the first argument of the revalidate call. Every kind of routine becomes SPECIFIC and
        /// every kind of type becomes TYPE. A name missing here makes GetObjectType return null.
        /// </summary>
        private static readonly Dictionary<string, string> _objectTypes2RevalidateRoutineObjectTypes = new Dictionary<string, string>()
        {
            { GlobalString.Trigger, "TRIGGER" },
            { GlobalString.Routine, "SPECIFIC" },
            { GlobalString.Function, "SPECIFIC" },
            { GlobalString.Method, "SPECIFIC" },
            { GlobalString.Procedure, "SPECIFIC" },
            { GlobalString.Type, "TYPE" },
            { GlobalString.ArrayType, "TYPE" },
            { GlobalString.CursorType, "TYPE" },
            { GlobalString.RowType, "TYPE" },
            { GlobalString.AssociativeArrayType, "TYPE" },
            { GlobalString.StructuredType, "TYPE" },
            { GlobalString.DistinctType, "TYPE" },
            { GlobalString.View, "VIEW" },
            { GlobalString.Variable, "GLOBAL VARIABLE" },
            { GlobalString.RowPermission, "PERMISSION" },
            { GlobalString.Mask, "MASK" },
            { GlobalString.UsageList, "USAGELIST" }
        };
        /// <summary>
        /// Maps the same display names to the type names CreateTrl uses to build a navigation path.
        /// Unlike the revalidate map, it keeps function, method and procedure apart; only the
        /// generic Routine maps to SPECIFIC.
        /// </summary>
        private static readonly Dictionary<string, string> _objectDisplayName2TrlType = new Dictionary<string, string>()
        {
            { GlobalString.Trigger, "TRIGGER" },
            { GlobalString.Routine, "SPECIFIC" },
            { GlobalString.Function, "FUNCTION" },
            { GlobalString.Method, "METHOD" },
            { GlobalString.Procedure, "PROCEDURE" },
            { GlobalString.Type, "TYPE" },
            { GlobalString.ArrayType, "ARRAYTYPE" },
            { GlobalString.CursorType, "CURSORTYPE" },
            { GlobalString.RowType, "ROWTYPE" },
            { GlobalString.AssociativeArrayType, "ASSOCIATIVEARRAYTYPE" },
            { GlobalString.StructuredType, "STRUTUREDTYPE" },
            { GlobalString.DistinctType, "DISTINCTTYPE" },
            { GlobalString.View, "VIEW" },
            { GlobalString.Variable, "VARIABLE" },
            { GlobalString.RowPermission, "ROWPERMISSION" },
            { GlobalString.Mask, "MASK" },
            { GlobalString.UsageList, "USAGELIST" }
        };

        /// <summary>
        /// Passes CreateControl as the control factory and null as the second factory argument.
        /// </summary>
        public InvalidObjectsListTrl(string trl, IConnection conn)
          : base(trl, conn, CreateControl, null)
        {
            Sql = _sqlInvalidObjects;
            Name = DB2Captions.InvalidObjects;
            HelpFile = "TS90.chm";
            HelpTopic = "14";
        }

        /// <summary>
        /// A previous BaseGridViewControl is reused; otherwise a new one is built with CreateTrl as
        /// its row-to-trl factory. Either way the control is rebound to the current trl.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control previous)
        {
            BaseGridViewControl bgvc;
            if (previous is BaseGridViewControl)
            {
                bgvc = (BaseGridViewControl) previous;
            }
            else
            {
                bgvc = new BaseGridViewControl(CreateTrl);
                bgvc.InvocationPoint = "DB2.INVALIDOBJECTS";
                bgvc.Grid.AllowGroup = SettingOverride.Disallow; // can't group these, if must group, select objecttype, rightclick->copy, paste into excel
            }
            bgvc.Trl = trl;
            return bgvc;
        }

        /// <summary>
        /// Builds the node that opens the object in a grid row, taking one of three paths.
        /// Standalone routines go through the scheme's ImplementTrl. Other standalone objects get a
        /// parser path with a trailing "/". Objects inside a module open the owning module, alias
        /// or PL/SQL package instead. For example, a row typed Function with no module gives
        /// "FUNCTION" and takes the ImplementTrl path.
        /// </summary>
        public static ITrl CreateTrl(ITrl trl, FastRow row)
        {
            // The dictionary indexer throws if OBJECTTYPE holds a value that Done did not
            // translate into one of the keys.
            string trlFolderName = _objectDisplayName2TrlType[row["OBJECTTYPE"].ToString()];
            TrlParser trlParser = new TrlParser(trl.Connection.TypeTrl);
            trlParser.Schema = row["OBJECTSCHEMA"].ToString();
            ITrl newTrl;
            // OBJECTMODULENAME comes from the query as DBNull when the object does not belong to a
            // module.
            if (row["OBJECTMODULENAME"] is DBNull)
            {
                if (trlFolderName == "METHOD" || trlFolderName == "FUNCTION" || trlFolderName == "PROCEDURE" ||trlFolderName == "SPECIFIC")
                {
                    newTrl = ((DB2Scheme)trl.Connection.Scheme).ImplementTrl(
                        trlFolderName,
                        row["OBJECTSCHEMA"].ToString(),
                        row["OBJECTNAME"].ToString(),
                        string.Empty,
                        string.Empty,
                        trl.Connection);
                }
                else
                {
                    // The path is assembled from schema, object name and type, then created with a
                    // trailing slash.
                    trlParser.DatabaseObject = row["OBJECTNAME"].ToString();
                    trlParser.Type = trlFolderName;
                    newTrl = TrlScheme.CreateTrl(trlParser.Trl + "/");
                }
            }
            else
            {
                // The module name, not the object name, becomes the target, so module members open
                // their container.
                trlParser.DatabaseObject = row["OBJECTMODULENAME"].ToString();
                // MODULETYPE comes from the SYSCAT.MODULES join. A value other than A, M or P sets
                // no type here.
                switch (row["MODULETYPE"].ToString())
                {
                    case "A":
                        trlParser.Type = "ALIAS";
                        trlParser.Extra[0] = "M"; // Alias on a module
                        break;
                    case "M":
                        trlParser.Type = "MODULE";
                        break;
                    case "P":
                        trlParser.Type = "PLSQLPACKAGE";
                        break;
                }
                // Unlike the standalone branch, this path is created without a trailing slash.
                newTrl = TrlScheme.CreateTrl(trlParser.Trl);
            }
            return newTrl;
        }

        /// <summary>
        /// Adjusts the fetched table before base.Done runs. MODULETYPE is hidden because only
        /// CreateTrl needs it.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.HideColumn(FastTable, "MODULETYPE");
            TrlUtil.SetColumnCaptions(FastTable, new Dictionary<string, string>()
                                {
                                    { "OBJECTSCHEMA", DB2Captions.ObjectSchema },
                                    { "OBJECTMODULENAME", DB2Captions.ObjectModule },
                                    { "OBJECTNAME", DB2Captions.ObjectName },
                                    { "ROUTINENAME", DB2Captions.UnqualifiedRoutineName },
                                    { "OBJECTTYPE", DB2Captions.ObjectType },
                                    { "SQLCODE", DB2Captions.SQLCode },
                                    { "SQLSTATE", DB2Captions.SQLState },
                                    { "ERRORMESSAGE", DB2Captions.ErrorMessage },
                                    { "LINENUMBER", DB2Captions.LineNumber },
                                    { "INVALIDATE_TIME", DB2Captions.InvalidateTime },
                                    { "LAST_REGEN_TIME", DB2Captions.RevalidateTime }
                                });
            // The codes here are the composite values built by the query's CASE, where F or R is
            // joined with ROUTINETYPE or METATYPE. For example, 'F' plus 'P' gives "FP", which
            // becomes Procedure. A plain 'F' with no matching routine stays "F" and becomes
            // Routine. The match is case sensitive, so "V" and "v" are different types.
            TrlUtil.SetCellValues(FastTable, new Dictionary<string, IDictionary<string, string>>()
                                    {
                                        {
                                            "OBJECTTYPE",
                                            new Dictionary<string, string>()
                                            {
                                                {"B", GlobalString.Trigger},
                                                {"F", GlobalString.Routine},
                                                {"FF", GlobalString.Function},
                                                {"FM", GlobalString.Method},
                                                {"FP", GlobalString.Procedure},
                                                {"R", GlobalString.Type},
                                                {"RA", GlobalString.ArrayType},
                                                {"RC", GlobalString.CursorType},
                                                {"RF", GlobalString.RowType},
                                                {"RL", GlobalString.AssociativeArrayType},
                                                {"RR", GlobalString.StructuredType},
                                                {"RT", GlobalString.DistinctType},
                                                {"V", GlobalString.View},
                                                {"v", GlobalString.Variable},
                                                {"y", GlobalString.RowPermission},
                                                {"2", GlobalString.Mask},
                                                {"3", GlobalString.UsageList}
                                            }
                                        }
                                    });
            base.Done(sender, args);
        }

        /// <summary>
        /// Reloads the list by invalidating the cached result of the grid's trl. The casts assume
        /// that trl is a CachedTrl.
        /// </summary>
        [UIAction(UIActions.Refresh)]
        public static void Refresh(object sender, ItemClickEventArgs e)
        {
            UIActionEntry uiae = UIActionEntry.GetUIActionEntry(e.Item);

            BaseGridViewControl bgvc = uiae.Instance as BaseGridViewControl;
            if (bgvc != null)
                ((CachedTrl)(BaseSqlTrl)bgvc.Trl).InvalidateCache();
        }

        /// <summary>
        /// Turns each selected row into a {type, schema, name} triple. A row with module name M1
        /// gives {"MODULE", null, "M1"}; a View gives {"VIEW", schema, name}; a Procedure gives
        /// {"SPECIFIC", null, OBJECTNAME}.
        /// </summary>
        [UIAction("DB2.Revalidate", Path = @"Popup\GridPopup")]
        public static void Revalidate(object sender, ItemClickEventArgs e)
        {
            UIActionEntry uiae = UIActionEntry.GetUIActionEntry(e.Item);

            BaseGridViewControl bgvc = uiae.Instance as BaseGridViewControl;
            if (bgvc != null)
            {
                List<string[]> objects = new List<string[]>();
                foreach (int idx in bgvc.Grid.GridView.GetSelectedRows())
                {
                    FastRow row = (FastRow)((GridView)bgvc.Grid.GridView).GetRow(idx);
                    // A DBNull module name converts to an empty string, so it counts as no module.
                    // GetObjectType can return null for a display name it does not know.
                    string objType = string.IsNullOrEmpty(row["OBJECTMODULENAME"].ToString()) ? GetObjectType(row["OBJECTTYPE"].ToString()) : "MODULE";
                    // SPECIFIC and MODULE entries are sent with a null schema; all other types
                    // carry OBJECTSCHEMA.
                    string schema = (objType == "SPECIFIC" || objType == "MODULE") ? null : row["OBJECTSCHEMA"].ToString();
                    string name = objType == "MODULE" ? row["OBJECTMODULENAME"].ToString() : row["OBJECTNAME"].ToString();
                    objects.Add(new string[] { objType, schema, name });
                }
                // Nothing runs when no rows are selected.
                if (objects.Count > 0)
                    Revalidate(objects, (InvalidObjectsListTrl)bgvc.Trl);
            }
        }

        /// <summary>
        /// Enables the revalidate action only while a BaseGridViewControl has at least one selected
        /// row.
        /// </summary>
        [UIActionPoll("DB2.Revalidate")]
        public static void RevalidateEnabled(BarItem item)
        {
            UIActionEntry uiae = UIActionEntry.GetUIActionEntry(item);
            BaseGridViewControl bgvc = uiae.Instance as BaseGridViewControl;
            item.Enabled = bgvc != null && bgvc.Grid.GridView.GetSelectedRows().Count() > 0;
        }

        /// <summary>
        /// Runs the revalidate statement once per triple on one ScriptEngine. Messages from inner
        /// exceptions are gathered, each followed by a blank line. A failure without an inner
        /// exception shows an error dialog at once, for that object alone. A summary dialog then
        /// reports either the gathered messages or success, and the cache is invalidated so the
        /// list reloads.
        /// </summary>
        public static void Revalidate(List<string[]> objects, InvalidObjectsListTrl trl)
        {
            ScriptEngine engine = new ScriptEngine(trl.Connection);
            StringBuilder sb = new StringBuilder();
            foreach (string[] obj in objects)
            {
                CommandResult r = engine.ExecuteStatement(_revalidateSql, obj);
                if(r.Exception != null)
                {
                    if(r.Exception.InnerException != null)
                    {
                        sb.AppendLine(r.Exception.InnerException.Message);
                        sb.AppendLine();
                    }
                    else
                    {
                        ConfirmationForm.Show(SystemIcons.Error, "Revalidation failed.");
                    }
                }
            }

            if(sb.Length > 0)
            {
                ConfirmationForm.Show(Confirmations.SQL_Rerun_Rerun, ConfirmationButtons.Close, SystemIcons.Information, Global.GetString("Revalidation Execution Results"), "Revalidation completed. Some objects remain invalid:", "", sb.ToString(), "", "");
            }
            else
            {
                ConfirmationForm.Show(Confirmations.SQL_Rerun_Rerun, ConfirmationButtons.Close, SystemIcons.Information, Global.GetString("Revalidation Execution Results"), "Revalidation completed successfully.");
            }

            ((CachedTrl)trl).InvalidateCache();
        }

        /// <summary>
        /// TryGetValue leaves type null when the name is not a key, and that null is returned.
        /// </summary>
        private static string GetObjectType(string objectTypeName)
        {
            string type;
            _objectTypes2RevalidateRoutineObjectTypes.TryGetValue(objectTypeName, out type);
            return type;
        }

        /// <summary>
        /// Must run before any InvalidObjectsListTrl is constructed. The left joins find the
        /// routine type and the data-type metatype by schema and name, and the CASE appends them to
        /// the F or R code. The object is tagged "DB2" and "9.7"; LUWDatabaseTrl adds this list
        /// only from V97 on.
        /// </summary>
        public static void Init()
        {
            _sqlInvalidObjects = new Sql(typeof(InvalidObjectsListTrl), "InvalidObjects", "Invalid Objects",
      @"
select SYSIBM.RTRIM(io.OBJECTSCHEMA) as OBJECTSCHEMA, 
       SYSIBM.RTRIM(io.OBJECTMODULENAME) as OBJECTMODULENAME,
       SYSIBM.RTRIM(io.OBJECTNAME) as OBJECTNAME,
       SYSIBM.RTRIM(io.ROUTINENAME) as ROUTINENAME,
       case
        when io.OBJECTTYPE = 'F' and r.ROUTINETYPE is not null
          then io.OBJECTTYPE || r.ROUTINETYPE
        when io.OBJECTTYPE = 'R' and dt.METATYPE is not null
          then io.OBJECTTYPE || dt.METATYPE
        else io.OBJECTTYPE
       end as OBJECTTYPE,
       io.SQLCODE, io.SQLSTATE, io.ERRORMESSAGE,
       io.LINENUMBER, io.INVALIDATE_TIME, io.LAST_REGEN_TIME,
       mo.MODULETYPE
from SYSCAT.INVALIDOBJECTS io
left join SYSCAT.ROUTINES r on r.ROUTINESCHEMA = io.OBJECTSCHEMA and r.SPECIFICNAME = io.OBJECTNAME
left join SYSCAT.DATATYPES dt on dt.TYPESCHEMA = io.OBJECTSCHEMA and dt.TYPENAME = io.OBJECTNAME
left join SYSCAT.MODULES mo on mo.MODULESCHEMA = io.OBJECTSCHEMA and mo.MODULENAME = io.OBJECTMODULENAME
for fetch only with UR",
          "DB2", "9.7");
        }
    }
}
