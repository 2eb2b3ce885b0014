/*
 * Lists the objects that one database object uses, or that use it, as a grid, and turns those rows
 * back into navigable object TRLs. Init must run before any instance is built, because the
 * constructor takes the shared query set from it. The constructor reads the direction and owner
 * from the TRL text and parser, and the query fills FastTable. QueryDone_EventHandler then
 * replaces numeric type codes with display names, and GetDependences maps the same rows to TRL
 * objects by type.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Query;
using Quest.Toad.SqlServer.Trl.Assemblies;
using Quest.Toad.SqlServer.Trl.Functions;
using Quest.Toad.SqlServer.Trl.PartitionFunctions;
using Quest.Toad.SqlServer.Trl.PartitionSchemes;
using Quest.Toad.SqlServer.Trl.StoredProcs;
using Quest.Toad.SqlServer.Trl.Tables;
using Quest.Toad.SqlServer.Trl.Triggers;
using Quest.Toad.SqlServer.Trl.Udfs;
using Quest.Toad.SqlServer.Trl.Uddts;
using Quest.Toad.SqlServer.Trl.Views;
using Quest.Toad.SqlServer.Trl.XMLSchemaCollections;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl
{
    public sealed class ObjDependencyTrl : SSShowTrl, ITrlWithDatabaseAsSchema
    {
        /// <summary>
        /// Query set shared by all instances; it stays null until Init has run.
        /// </summary>
        private static Sql _sql;
        
        /// <summary>
        /// Registers one query text per platform: SQL Server variants tagged with the version
        /// strings "8.0" and "9.0", plus PDW and Azure (except DW) variants. Sql chooses among them
        /// for the connection in use.
        /// </summary>
        public static void Init()
        {
            _sql = new Sql(typeof(ObjDependencyTrl), "ObjDependency", "List Object Dependencies");
            _sql.AddSqlServer(CommonQueries.ObjDependency2K, "8.0");
            _sql.AddSqlServer(CommonQueries.ObjDependency2005, "9.0");
            _sql.AddPDW(CommonQueries.PDWObjDependency2005);
            _sql.AddAzureExceptDW(CommonQueries.AzureObjDependency1_0);
        }

        public ObjDependencyTrl(string trl, IConnection conn, ObjDependency obj, string helpFile, string helpTopic)
            : base(trl, conn, CreateControl)
        {
            HelpFile = helpFile;
            HelpTopic = helpTopic;
            Sql = _sql;

            // @DependencyType is 1 when the TRL text ends with "DEPUSEDBY" and 0 for any other
            // ending, and the display name follows the same choice.
            int depType = 0;
            if (trl.EndsWith("DEPUSEDBY"))
            {
                Name = Strings.displayDepUsedBy;
                depType = 1;
            }
            else
            {
                Name = Strings.displayDepUses;
            }

            // The owner is the second Extra element when there is one and it is not empty.
            // Otherwise an empty string is sent, never null.
            string owner = string.Empty;
            if (Parser.Extra != null && Parser.Extra.Length > 1 && Parser.Extra[1] != string.Empty)
            {
                owner = Parser.Extra[1];
            }

            // @DatabaseName takes Parser.Schema, so for this TRL the parser's schema part carries
            // the database name.
            Parameters = new object[] { new SqlParameter("@DatabaseName", Parser.Schema), new SqlParameter("@Name", Parser.DatabaseObject), new SqlParameter("@Owner", owner), new SqlParameter("@ObjectType", obj), new SqlParameter("@DependencyType", depType) };

            QueryDone += this.QueryDone_EventHandler;
        }

        /// <summary>
        /// Runs after each query and does nothing when no table or no columns came back. The raw
        /// ObjectType column is hidden, and each row's Type cell is overwritten with the display
        /// name for its ObjectType code, which is read as a short and cast to ObjDependency.
        /// </summary>
        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            FastTable ft = FastTable;
            if (ft != null && ft.Columns.Count > 0)
            {
                FastUtil.HideColumn(ft, "ObjectType");
                FastUtil.RenameCaption(ft, "Type", Global.GetString("Type"));
                FastUtil.RenameCaption(ft, "Name", Global.GetString("Name"));
                FastUtil.RenameCaption(ft, "Owner", Global.GetString("Owner"));

                if (ft.Rows.Count > 0)
                {
                    foreach (FastRow row in ft.Rows)
                    {
                        row["Type"] = Utils.GetObjDependencyName((ObjDependency)(short)row["ObjectType"]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reuses oldControl when BaseGridViewControl.CheckControl accepts it, then binds the grid
        /// to this TRL.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }
        /// <summary>
        /// Get all object that current dependence related to.
        /// Use it only in Reverse!!!
        /// </summary>
        public TrlCollection GetDependences()
        {
            // Reads FastTable directly, so the query must have loaded it. Rows whose ObjectType
            // matches no case below leave trl null and are skipped, as are rows for which a lookup
            // returns null.
            var trlCollection = new TrlCollection();

            foreach (FastRow row in FastTable.Rows)
            {
                ITrl trl = null;
                var name = (string)row["Name"];
                var owner = (string)row["Owner"];

                switch ((ObjDependency)(short)row["ObjectType"])
                {
                    case ObjDependency.Table:
                        trl = TableTrl.GetTableTrl(Connection, Parser.Schema, owner, name);
                        break;
                    case ObjDependency.View:
                        trl = ViewTrl.GetViewTrl(Connection, Parser.Schema, owner, name);
                        break;
                    case ObjDependency.StoredProc:
                        trl = StoredProcTrl.GetTrl(Connection, Parser.Schema, owner, name);
                        break;
                    case ObjDependency.UDF:
                        trl = UdfTrl.GetTrl(Connection, Parser.Schema, owner, name);
                        break;
                    // UDDT and UDT rows both resolve through UddtTrl.
                    case ObjDependency.UDDT:
                    case ObjDependency.UDT:
                        trl = UddtTrl.GetUddtTrl(Connection, Parser.Schema, owner, name);
                        break;
                    // Assemblies, partition schemes and partition functions are looked up by
                    // database and name alone, with no owner.
                    case ObjDependency.Assembly:
                        trl = AssemblyTrl.GetTrl(Connection, Parser.Schema, name);
                        break;
                    case ObjDependency.Trigger:
                        trl = DMLTriggerListTrl.GetDMLTriggerChildTrl(Connection, Parser.Schema, owner, name);
                        break;
                    case ObjDependency.XMLSchemaCollection:
                        trl = XMLSchemaCollectionTrl.GetTrl(Connection, Parser.Schema, owner, name);
                        break;
                    case ObjDependency.PartitionScheme:
                        trl = PartitionSchemeTrl.GetTrl(Connection, Parser.Schema, name);
                        break;
                    case ObjDependency.PartitionFunction:
                        trl = PartitionFunctionTrl.GetTrl(Connection, Parser.Schema, name);
                        break;
                }

                if (trl != null)
                {
                    trlCollection.Add(trl);
                }
            }
            return trlCollection;
        }
    }
}
