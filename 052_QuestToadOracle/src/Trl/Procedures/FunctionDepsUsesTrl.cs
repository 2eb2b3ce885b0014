/*
 * Tree node showing the objects a given function uses. Its background data comes from
 * DepsUsesEngine with the object type fixed to FUNCTION and is displayed in a DepsViewControl.
 * Each row becomes a child node through CreateChildTrl, which builds a location from the row's
 * owner, type and name. GetSynonymObject supplies the target of a synonym child.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.FastData;
using Quest.Toad.Oracle.Common;

namespace Quest.Toad.Oracle.Trl.Procedures {
  public sealed class FunctionDepsUsesTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlHelpTopic {

    public FunctionDepsUsesTrl(string trl, IConnection conn)
        : base(trl, conn) {
      Name = GlobalString.Uses;
      Description = Global.GetString("Function {0}", Name);
    }

    protected override object BackgroundData {
      // Each row's Owner, Type and Name describe the referenced object, so children open objects
      // this function uses. An empty table comes back when nothing remains.
      get { return DepsUsesEngine.GetDepsUsesData(this, "FUNCTION"); }
    }

    /// <summary>
    /// Columns are read by position, 0 owner, 1 type, 2 name, which must stay in step with the
    /// engine's column order. PACKAGE BODY maps to PACKAGE, and unlisted types yield null.
    /// </summary>
    static ITrl CreateChildTrl(ITrl parent, FastRow row) {
      string type = row[1].ToString();
      if (type == "PACKAGE BODY") type = "PACKAGE";
      TrlParser pars = new TrlParser(parent);
      pars.Type = type;
      pars.Schema = (string)row[0];
      pars.DatabaseObject = TrlParser.Encode(row[2]);
      if (type == "SYNONYM") {
        pars.Extra = GetSynonymObject(parent.Connection, pars.Schema, pars.DatabaseObject);
      } else {
        pars.Extra = (string[])null;
      }
      switch (type) {
        case "TABLE":
          return new TableTrl(pars.Trl, parent.Connection, string.Empty);
        case "SYNONYM":
          return new SynonymTrl(pars.Trl, parent.Connection);
        case "VIEW":
          return new ViewTrl(pars.Trl, parent.Connection);
        case "TRIGGER":
          return new TriggerTrl(pars.Trl, parent.Connection);
        case "PACKAGE":
          return new PackageTrl(pars.Trl, parent.Connection);
        case "PROCEDURE":
          return new ProcedureTrl(pars.Trl, parent.Connection);
        case "FUNCTION":
          return new FunctionTrl(pars.Trl, parent.Connection);
        case "SEQUENCE":
          return new Sequences.SequenceTrl(pars.Trl, parent.Connection);
      }
      return null;
    }

    /// <summary>
    /// Looks the synonym up in all_synonyms by owner and name. With no match, both target parts are
    /// empty strings rather than null.
    /// </summary>
    static string[] GetSynonymObject(IConnection conn, string schema, string dbObject) {
      string sql = "SELECT s.table_owner, s.table_name FROM all_synonyms s WHERE s.owner = :f1 and s.SYNONYM_NAME = :f2";
      IFastDataAdapter adapter = conn.Adapter(sql, schema, dbObject);
      FastTable table = new FastTable();
      adapter.Fill(table);
      string[] s = new string[] { string.Empty, string.Empty };
      if (table.Rows.Count > 0) {
        s[0] = table.Rows[0][0].ToString();
        s[1] = table.Rows[0][1].ToString();
      }
      return s;
    }

    public Control Show(Control previous) {
      // A previous control that CheckControl returns is kept; otherwise a fresh DepsViewControl is
      // made, and this node becomes its Trl.
      Dov.DepsViewControl control = Dov.DepsViewControl.CheckControl(this, previous, CreateChildTrl);
      if (control == null) {
        control = new DepsViewControl();
      }
      control.Trl = this;
      return control;
    }

    /// <summary>
    /// Explicit interface form with no earlier control to reuse.
    /// </summary>
    Control ITrlShow.Show() { return Show(null); }

    #region ITrlHelpTopic Members

    public string HelpTopic {
      get { return "Script.htm"; }
    }
    public string HelpFile {
      get { return "TS90.chm"; }
    }

    #endregion
  }
}
