/*
 * Lists every object that depends on a view, directly or through other objects, and maps each
 * result row to a child node for the grid. Init fills the {0} placeholder with SYS.DBA_OBJECTS for
 * the DBA variant and SYS.ALL_OBJECTS for the non-DBA one. The view's schema and name bind to :f1
 * and :f2. Show hands CreateChildTrl to the grid control so that rows can become nodes, and
 * synonyms are resolved with an extra query.
 */
using System;
using System.Windows.Forms;


using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.Dov;
using Quest.Toad.Cache;

using Quest.Toad.Oracle.Common;

namespace Quest.Toad.Oracle.Trl.Views
{
    public sealed class ViewUsedByTrl : SqlTrl, ITrlShowExtended
    {
        private static readonly Sql ListViewUsedBy = new Sql(typeof(ViewTrl),
                                "ListViewUsedBy",
                                "Show objects using this view");

        /// <summary>
        /// CONNECT BY walks public_dependency starting from the view's object_id. It collects each
        /// object that references the view, then each object that references those, and so on.
        /// </summary>
        static string GetViewUsedBy = @"Select owner ""Owner"", object_type ""Type"", object_name ""Name"", status  ""Status""
  from  {0} where object_id in (   
  Select object_id 
    from public_dependency 
    connect by prior object_id = referenced_object_id 
    start with referenced_object_id = (  
  Select object_id from {0} 
   where owner        = :f1
   and   object_name  = :f2
   and   object_type  = 'VIEW' ))";

        public ViewUsedByTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = ListViewUsedBy;

            TrlParser match = new TrlParser(uri);
            Parameters = new object[] { match.Schema, match.DatabaseObject };

            Name = GlobalString.UsedBy;
        }

        public static void Init()
        {
            ListViewUsedBy.Add(String.Format(GetViewUsedBy, "SYS.DBA_OBJECTS"),
                                  "Oracle", "8.1", "DBA");
            ListViewUsedBy.Add(String.Format(GetViewUsedBy, "SYS.ALL_OBJECTS"),
                                  "Oracle", "8.1", "NONDBA");
        }

        static ITrl CreateChildTrl(ITrl parent, Quest.FastData.FastRow row)
        {
            string type = row[1].ToString();
            // A package body maps to the package node, because the switch below has no separate
            // case for bodies.
            if (type == "PACKAGE BODY")
                type = "PACKAGE";

            TrlParser match = new TrlParser(parent);
            match.Type = type;
            match.Schema = (string)row[0];
            match.DatabaseObject = TrlParser.Encode((string)row[2]);
            if (type == "SYNONYM")
            {
                // A synonym's Extra holds its target as a pair of owner and name.
                match.Extra = GetSynonymObject(parent.Connection, match.Schema, match.DatabaseObject);
            }
            else
                match.Extra = null;

            switch (type)
            {
                case "SYNONYM":
                    return new Synonyms.SynonymTrl(match.Trl, parent.Connection);
                case "VIEW":
                    return new ViewTrl(match.Trl, parent.Connection);
                case "TRIGGER":
                    return new Triggers.TriggerTrl(match.Trl, parent.Connection);
                case "PACKAGE":
                    return new Procedures.PackageTrl(match.Trl, parent.Connection);
                case "PROCEDURE":
                    return new Procedures.ProcedureTrl(match.Trl, parent.Connection);
                case "FUNCTION":
                    return new Procedures.FunctionTrl(match.Trl, parent.Connection);
            }
            // Types not listed above, for example TABLE or TYPE, get no child node.
            return null;
        }

        private static string[] GetSynonymObject(IConnection conn, string schema, string dbObject)
        {
            const string sql = "SELECT s.table_owner, s.table_name FROM all_synonyms s WHERE s.owner = :f1 and s.SYNONYM_NAME = :f2";
            FastData.IFastDataAdapter adapter = conn.Adapter(sql, schema, dbObject);
            FastData.FastTable t = new Quest.FastData.FastTable();
            adapter.Fill(t);
            // Both entries stay empty when the synonym is not found, and only the first result row
            // is used.
            string[] extra = { "", "" };
            if (t.Rows.Count > 0)
            {
                extra[0] = t.Rows[0][0].ToString();
                extra[1] = t.Rows[0][1].ToString();
            }
            return extra;

        }

        protected override object EncapsulateData(object data)
        {
            // Query results are wrapped in a DBObjectLiveCache tied to this node.
            return new DBObjectLiveCache(this, data);
        }

        public System.Windows.Forms.Control Show(Control previous)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(this, previous, CreateChildTrl);
            // Falls back to a new grid control when CheckControl returns null.
            if (control == null)
                control = new BaseGridViewControl();
            control.Trl = this;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
