/*
 * Lists the objects that a package body depends on and shows them in a dependency view whose rows
 * can be opened as their own nodes. BackgroundData asks DepsUsesEngine for the dependency rows of
 * the "PACKAGE BODY" object. Show gets a DepsViewControl and binds it to this node. CreateChildTrl
 * is handed to DepsViewControl.CheckControl and turns each row into a typed child node. For
 * synonym rows it first runs a query against all_synonyms to find the synonym's target.
 */
using Quest.FastData;
using System;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Procedures
{
    public sealed class PackageDepsUsesBodyTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlHelpTopic
    {
        public PackageDepsUsesBodyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Global.GetString("Body");
            Description = Global.GetString("Package {0}", Name);
        }

        protected override object BackgroundData
        {
            // The type string picks which half of the package is examined; the spec sibling passes
            // "PACKAGE" here.
            get { return DepsUsesEngine.GetDepsUsesData(this, "PACKAGE BODY"); }
        }

        /// <summary>
        /// Reads the row by position: column 0 is the schema, column 1 the object type and column 2
        /// the object name. Columns 0 and 2 are cast to string, so they must hold strings. A type
        /// that no case below handles returns null.
        /// </summary>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            string type = row[1].ToString();
            // The switch has no body case, so a body row maps to the package node: "PACKAGE BODY"
            // becomes "PACKAGE" and yields a PackageTrl.
            if (type == "PACKAGE BODY")
            {
                type = "PACKAGE";
            }
            var p = new TrlParser(parent);
            p.Type = type;
            p.Schema = (string) row[0];
            p.DatabaseObject = TrlParser.Encode((string) row[2]);
            // Only synonym locations carry Extra, filled with the target's owner and name. Every
            // other type gets null.
            if (type == "SYNONYM")
            {
                p.Extra = GetSynonymObject(parent.Connection, p.Schema, p.DatabaseObject);
            }
            else
            {
                p.Extra = null;
            }
            switch (type)
            {
                case "TABLE":
                    return new TableTrl(p.Trl, parent.Connection, string.Empty);
                case "SYNONYM":
                    return new SynonymTrl(p.Trl, parent.Connection);
                case "VIEW":
                    return new ViewTrl(p.Trl, parent.Connection);
                case "TRIGGER":
                    return new TriggerTrl(p.Trl, parent.Connection);
                case "PACKAGE":
                    return new PackageTrl(p.Trl, parent.Connection);
                case "PROCEDURE":
                    return new ProcedureTrl(p.Trl, parent.Connection);
                case "FUNCTION":
                    return new FunctionTrl(p.Trl, parent.Connection);
                case "SEQUENCE":
                    return new SequenceTrl(p.Trl, parent.Connection);
            }
            return null;
        }

        /// <summary>
        /// Runs one query per synonym row, binding the schema to :f1 and the synonym name to :f2.
        /// Only the first row is read. If nothing matches, the result is two empty strings.
        /// </summary>
        private static string[] GetSynonymObject(IConnection conn, string schema, string dbObject)
        {
            string sql = @"SELECT s.table_owner, s.table_name
FROM all_synonyms s
WHERE s.owner = :f1 and s.SYNONYM_NAME = :f2";
            IFastDataAdapter fa = conn.Adapter(sql, schema, dbObject);
            FastTable data = new FastTable();
            fa.Fill(data);
            string[] result = new string[] {string.Empty, string.Empty};
            if (data.Rows.Count > 0)
            {
                result[0] = data.Rows[0][0].ToString();
                result[1] = data.Rows[0][1].ToString();
            }
            return result;
        }

        public Control Show(Control previous)
        {
            // CheckControl receives the previous control and the row factory. When it returns null
            // a new control is made, and either way Trl is set to this node so the view shows its
            // data.
            DepsViewControl dov = DepsViewControl.CheckControl(this, previous, CreateChildTrl);
            if (dov == null)
            {
                dov = new DepsViewControl();
            }
            dov.Trl = this;
            return dov;
        }

        /// <summary>
        /// Explicit interface form, which has no previous control to reuse.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        public string HelpTopic
        {
            get { return "Script.htm"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
    }
}
