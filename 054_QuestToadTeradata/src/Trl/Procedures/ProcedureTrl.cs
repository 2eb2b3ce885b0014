/*
 * Represents one procedure node. Its children are a parameter list at /PARAMS and a DDL script at
 * /SCRIPT. Source and RecreateSource both come from a fresh script node. The column list is the
 * parameter list's child nodes. The drop statement is built from the parsed schema and object
 * name.
 */
using System;
using System.Text;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.Teradata.Trl.Procedures
{
  using Quest.Toad.Dov;

  public sealed class ProcedureTrl : ObjectTrl, ITrlSource, ITrlDrop, ITrlColumnList
  {
    #region constructor

    public ProcedureTrl(string location, IConnection conn)
      : base(location, conn)
    {
      Description = Global.GetString("View {0}.{1}", Parser.Schema, Parser.DatabaseObject);
      Name = Parser.DatabaseObject;
    }
    #endregion constructor

    #region ObjectTrl Members

    public override int ImageIndex
    {
      get
      {
        return 96;
      }
    }

    public override TrlCollection GetTrls()
    {
      return new TrlCollection(
        new ProcedureParamListTrl(Location + "/PARAMS", Connection),
        new ProcedureScriptTrl(Location + "/SCRIPT", Connection)
        );
    }
    #endregion

    #region ITrlSource Members

    public string Source
    {
      get
      {
        // A new script node is built on every read, so the DDL is fetched again each time Source
        // is used.
        var scriptTrl = new ProcedureScriptTrl(this.Location + "/SCRIPT", Connection);
        return scriptTrl.Source;
      }
    }

    #endregion

    #region ITrlRecreateSource Members

    public string RecreateSource
    {
      get { return Source; }
    }

    #endregion

    #region ITrlCommentSource Members

    public string Comment
    {
      get { return Description; }
    }

    #endregion

    #region ITrlDrop Members

    public string GetDropSql(object options)
    {
      // Embedded double quotes are doubled inside the quoted names. For example, schema S and name
      // a"b give DROP PROCEDURE "S"."a""b";.
      return string.Format("DROP PROCEDURE \"{0}\".\"{1}\";",
        Parser.Schema.Replace("\"", "\"\""),
        Parser.DatabaseObject.Replace("\"", "\"\""));
    }

    public ITrl[] GetDropExtraTrls(object options)
    {
      // Returning null means no extra nodes go with the drop.
      return null;
    }
    #endregion

    #region ITrlColumnList Members

    public TrlCollection GetColumnTrls()
    {
      // The parameters act as this node's columns. A new parameter list node is built for each
      // call.
      ProcedureParamListTrl paramListTrl = new ProcedureParamListTrl(Location + "/PARAMS", Connection);
      return paramListTrl.GetTrls();
    }
    #endregion
  }
}
