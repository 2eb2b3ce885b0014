/*
 * Represents one stored procedure as a browser node. It picks the node icon from a row's valid and
 * debuginfo flags, builds child nodes for arguments, details, synonyms, source and more, and
 * supplies drop SQL, source text and debug checks. Every source request creates a new
 * ProcedureSourceTrl under the SCRIPT location, and RecreateSource and TextFromServer both return
 * that same Source text. CreateProcedure opens an editor with the proc snippet, launched from
 * either the object palette or the main form.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.Oracle.Trl.Procedures
{
    /// <summary>
    /// Node for procedures
    /// </summary>
    public sealed class ProcedureTrl : ObjectTrl, ITrlSource, ITrlDrop, ITrlCode, ICloneable
    {
        /// <summary>
        /// Whether the procedure was compiled with debug information; it stays true when no row is
        /// given.
        /// </summary>
        private bool debug = true;
    
        public ProcedureTrl(string trl, TrlParser parser, IConnection conn, FastRow row)
            : base(trl, conn)
        {
            this.Description = Global.GetString("Procedure {0}.{1}", this.Parser.Schema, this.Parser.DatabaseObject);

            ImageIndex = 96;

            // Schemas listed in SchemaTrl.systemSchemas mark the node as a system object.
            if (Quest.Toad.Oracle.Trl.Users.SchemaTrl.systemSchemas.Contains(this.Parser.Schema))
                this.SystemObject = true;

            // Without a row, the node keeps the plain procedure icon and debug keeps its initial
            // true.
            if (row != null)
            {
                try
                {
                    // Boolean.Parse accepts only true or false, in any letter case; any other text
                    // or any failure while reading the column ends in the catch and gives false.
                    debug = Boolean.Parse(row["debuginfo"].ToString());
                }
                catch
                {
                    debug = false;
                }
                bool valid;
                try
                {
                    valid = Boolean.Parse(row["valid"].ToString());
                }
                catch
                {
                   valid = false;
                }

                // An invalid procedure shows the red-x overlay even when it has debug info; a
                // valid one without debug info keeps the plain icon.
                if (!valid)
                {
                    ImageIndex = Toad.Controls.CompositeImageManager.CompositeImageIndex(355, 96);  //96 is the procedure icon and 355 is the red x
                }
                else if (debug)
                {
                    ImageIndex = Toad.Controls.CompositeImageManager.CompositeImageIndex(357, 96);  //96 is the procedure icon and 357 is the green check
                }
            }
        }

        public ProcedureTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn, null)
        {
        }

		public ProcedureTrl(string trl, IConnection conn, FastRow row)
			: this(trl, new TrlParser(trl), conn, row)
		{
		}
#region ObjectTrl

        public override TrlCollection GetTrls()
        {
            // When MapValidation.IsAnalystsApp() is true, only four children are built, leaving
            // out dependencies, grants and errors; each child location is this location plus a
            // fixed suffix.
            if (MapValidation.IsAnalystsApp())
            {
                return new TrlCollection(new ITrl[] {   new ProceduresArgumentsTrl(Location + "/PARAMS", Connection),
                                                    new PackageDetailsTrl(Location + "/DETAILS", Connection),
                                                    new ProceduresSynonymsTrl(Location + "/SYNONYMS", Connection),
                                                    new ProcedureSourceTrl(Location + "/SCRIPT", Connection)});
            }
            else
            {
            return new TrlCollection(new ITrl[] {	new ProceduresArgumentsTrl(Location + "/PARAMS", Connection),
                   new PackageDetailsTrl(Location + "/DETAILS", Connection),
                   new ProceduresSynonymsTrl(Location + "/SYNONYMS", Connection),
				   new ProcedureDepsUsesTrl(Location + "/DEPSUSES", Connection),
				new ProcedureDepsUsedByTrl(Location + "/DEPSUSEDBY", Connection),
				new GrantsListTrl(Location + "/GRANTS", Connection),
				new ProceduresErrorsTrl(Location + "/ERRORS", Connection),
                                                    new ProcedureSourceTrl(Location + "/SCRIPT", Connection) });
        }
        }

        public static void CreateProcedure(object sender, ITrl[] trls)
        {
            ObjectPaletteControl ctrl = sender as ObjectPaletteControl;
            // The sender decides where the connection and schema come from: the palette's current
            // schema or the main form's default schema. Any other sender opens no editor.
            if (ctrl != null)
            { //Viewing from the Data Dictionary
                EditorForm edForm = new EditorForm();
                edForm.InsertSnippet("proc");
                edForm.Connection = ctrl.Connection;
                edForm.SelectedDatabase = ctrl.CurrentSchema;
                Global.MainForm.AddDocument(edForm);
            }
            else
            { //Viewing from the Home Screen
                MainForm mainForm = sender as MainForm;
                if (mainForm != null)
                {
                    EditorForm edForm = new EditorForm();
                    edForm.InsertSnippet("proc");
                    edForm.Connection = mainForm.Connection;
                    edForm.SelectedDatabase = mainForm.Connection.DefaultSchema;
                    Global.MainForm.AddDocument(edForm);
                }
            }
        }
#endregion

        #region ITrlSource Members

        public string Source
        {
            get
            {
                // A new source node is built on every read instead of being kept on this node.
                ProcedureSourceTrl srcTrl = new ProcedureSourceTrl(Location + "/SCRIPT", Connection);
                return srcTrl.Source;
            }
        }

        public string RecreateSource
        {
            get 
            {
                return Source;
            }
        }

        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Both parts are quoted exactly as parsed; for example, schema HR and object P1 give DROP
        /// PROCEDURE "HR"."P1".
        /// </summary>
        public string GetDropSql(object options)
		{
            TrlParser parser = new TrlParser(this as ITrl);
            StringBuilder builder = new StringBuilder();
            builder.Append("DROP PROCEDURE \"");
            builder.Append(parser.Schema);
            builder.Append("\".\"");
            builder.Append(parser.DatabaseObject);
            builder.Append("\"");
            return builder.ToString();
        }
        /// <summary>
        /// No other nodes are dropped along with the procedure.
        /// </summary>
        public Quest.Toad.Trl.ITrl[] GetDropExtraTrls(object options)
		{
            return null;
        }


        #endregion

        #region ITrlCode Members

        public string Language
        {
            get { return "JDWP"; }
        }

        public bool CanDebugInformation()
        {
            // Because || stops at a true debug flag, the confirmation is asked only when the
            // procedure has no debug info.
            return debug || OracleScheme.ObjectDebugConfirmation(Name);
        }

        public string TextFromServer
        {
            get { return this.Source; }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The clone is built without a row, which resets its debug flag and icon, so name,
            // description, debug and ImageIndex are copied over afterwards.
            ProcedureTrl newTrl = new ProcedureTrl(this.Location, this.Connection);
            newTrl.Name = this.Name;
            newTrl.Description = this.Description;
            newTrl.debug = debug;
            newTrl.ImageIndex = ImageIndex;
            return newTrl;
        }

        #endregion
    }
}
