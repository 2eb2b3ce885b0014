using System;
using System.Text;

using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures
{
	/// <summary>
	/// Trl for managing a function
	/// </summary>
	public sealed class FunctionTrl : ObjectTrl
												, ITrlSource
												, ITrlDrop
												, ITrlCode
												, ICloneable
	{
		/// <summary>
		/// Defaults to true when no row is given, so CanDebugInformation then skips the
		/// confirmation.
		/// </summary>
		private bool debug = true;

		/// <summary>
		/// Constructor for trl for managing a function
		/// </summary>
		/// <param name="trl">path for the trl object</param>
		/// <param name="parser">parser for this trl object </param>
		/// <param name="conn">connection for the trl object</param>
		/// <param name="row">
		/// created from SQL 
		/// select status, debuginfo from functions -->
		/// convert it to valid, debuginfo
		/// </param>
		public FunctionTrl(string trl, TrlParser parser, IConnection conn, FastRow row)
			: base(trl, conn)

		{
			Description = Global.GetString("Function {0}.{1}", Parser.Schema, Parser.DatabaseObject);
			this.ImageIndex = 87;

			// Marks objects in the known system schemas so the browser can treat them as system
			// objects.
			if (Users.SchemaTrl.systemSchemas.Contains(Parser.Schema))
				SystemObject = true;

			if (row != null)
			{
				// The row's debuginfo and valid columns must hold "true" or "false" exactly.
				// bool.Parse throws on anything else, including null text.
				debug = bool.Parse(row["debuginfo"].ToString());
				bool valid = bool.Parse(row["valid"].ToString());

        // update the image
				if (!valid)            
          ImageIndex = CompositeImageManager.CompositeImageIndex(new[] {355, 87});
				else if (debug)
          ImageIndex = CompositeImageManager.CompositeImageIndex(new[] {357, 87});
			}
		}

		/// <summary>
		/// Constructor for trl for managing a function
		/// </summary>
		/// <param name="trl">path for the trl object</param>
		/// <param name="conn">connection for the trl object</param>
		public FunctionTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn, null)
		{
	   
		}

		/// <summary>
		/// Constructor for trl for managing a function
		/// </summary>
		/// <param name="trl">path for the trl object</param>
		/// <param name="conn">connection for the trl object</param>
		/// <param name="row">
		/// row has status, debuginfo from dba_objects and all_objects table -->
		/// convert it to valid, debuginfo
		/// </param>
		public FunctionTrl(string trl, IConnection conn, FastRow row)
			: this(trl, new TrlParser(trl), conn, row)
		{
			
		}

		/// <summary>
		/// Get list of the TRLs
		/// </summary>
    /// <returns>list of framework left panels</returns>
		public override TrlCollection GetTrls()
		{
			// The analyst variant leaves out the dependency, grants and errors panels.
			if (MapValidation.IsAnalystsApp())
			{
				return new TrlCollection(new ITrl[]{
																			new ProceduresArgumentsTrl(Location + "/PARAMS", Connection),
																			new PackageDetailsTrl(Location + "/DETAILS", Connection),
																			new ProceduresSynonymsTrl(Location + "/SYNONYMS", Connection),
																			new FunctionSourceTrl(Location + "/SCRIPT", Connection),
			});
			}
			else
			{
				return new TrlCollection(new ITrl[]{
                                          new ProceduresArgumentsTrl(Location + "/PARAMS", Connection),
                                          new PackageDetailsTrl(Location + "/DETAILS", Connection),
                                          new ProceduresSynonymsTrl(Location + "/SYNONYMS", Connection),
                                          new FunctionDepsUsesTrl(Location + "/DEPSUSES", Connection),
                                          new FunctionDepsUsedByTrl(Location + "/DEPSUSEDBY", Connection),
																			new GrantsListTrl(Location + "/GRANTS", Connection),
                                          new ProceduresErrorsTrl(Location + "/ERRORS", Connection),
                                          new FunctionSourceTrl(Location + "/SCRIPT", Connection),
                                            });
			}
		}

		/// <summary>
		/// Source Code
		/// </summary>
		public string Source
		{
			get
			{
				// Each read builds a new source trl, so every call starts a fresh query rather
				// than reusing a cached one.
				FunctionSourceTrl trl = new FunctionSourceTrl(Location + "/SCRIPT", Connection);
				return trl.Source;
			}
		}

		public string RecreateSource
		{
			get { return Source; }
		}

		#region ITrlDrop Members
		/// <summary>
		/// Schema and name are double-quoted to keep their case and any special characters as
		/// stored. For example, schema HR and function GET_X give DROP FUNCTION "HR"."GET_X".
		/// </summary>
		public string GetDropSql(object options)
		{
			TrlParser parser = new TrlParser(this);
			StringBuilder sb = new StringBuilder();
			sb.Append("DROP FUNCTION \"");
			sb.Append(parser.Schema);
			sb.Append("\".\"");
			sb.Append(parser.DatabaseObject);
			sb.Append("\"");
			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}
		#endregion

		/// <summary>
		/// Create a new-nameless- function, put the result in the Editor for the user
		/// </summary>
		/// <param name="sender">ObjectPaletteControl or MainForm</param>
		/// <param name="trls">currently this trls[] should be empty </param>
    public static void CreateFunction(Object sender, ITrl[] trls)
    {
      ObjectPaletteControl obc = sender as ObjectPaletteControl;
      if (obc != null)
      {
        EditorForm ed = new EditorForm();
        ed.InsertSnippet("func");
        ed.Connection = obc.Connection;
        ed.SelectedDatabase = obc.CurrentSchema;
        Global.MainForm.AddDocument(ed);
      }
      else
      {
        MainForm mainForm = sender as MainForm;
        if (mainForm != null)
        {
          EditorForm ed = new EditorForm();
          ed.InsertSnippet("func");
          ed.Connection = mainForm.Connection;
          ed.SelectedDatabase = mainForm.Connection.DefaultSchema;
          Global.MainForm.AddDocument(ed);
        }
      }
    }

		#region ITrlCode Members

		public string Language
		{
			get
			{
				return "JDWP";
			}
		}

		public bool CanDebugInformation()
		{	
			// If the function was not compiled with debug info, the user is asked to confirm
			// before debugging.
			return debug || OracleScheme.ObjectDebugConfirmation(this.Name); 
		}

		public string TextFromServer { get { return Source; } }
		
		#endregion

		#region ICloneable Members
		/// <summary>
		/// Clone this data group
		/// </summary>
		/// <returns>the function trl object </returns>
		public object Clone()
		{
			// Rebuilding from Location re-parses the path. Debug state and image are copied across
			// because the row they came from is not available here.
			FunctionTrl clone = new FunctionTrl(Location, Connection);
			clone.Name = Name;
			clone.Description = Description;
			clone.debug = this.debug;
			clone.ImageIndex = this.ImageIndex;
			return clone;
		}
		#endregion
	}
}
