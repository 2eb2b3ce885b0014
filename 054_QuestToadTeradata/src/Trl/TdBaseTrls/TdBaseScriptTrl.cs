using System;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata.Trl.TdBaseTrls
{
  /// <summary>
  /// Script node: runs the object's SHOW statement (or reads its text from the dictionary) with the
  /// database and object names, and shows the text in a read-only editor.
  /// </summary>
  public class TdBaseScriptTrl : TdBaseSqlTrl, ITrlShowExtended, ITrlSource
  {
    internal const string cannotGetDDL = "Can not get DDL";

    public TdBaseScriptTrl(string uri, IConnection conn)
      : base(uri, conn)
    {
      Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
      Name = Global.GetString("Script");
    }

    /// <summary>
    /// SHOW statements answer with the text in the first column, split over rows.
    /// </summary>
    internal virtual string GetScript()
    {
      return GetScript(0);
    }

    /// <summary>
    /// Text the dictionary keeps for an object of the given TableKind (see ComponentType): the
    /// RequestText pieces of DBC.TablesV and DBC.TableTextV in LineNo order.
    /// </summary>
    internal string GetScript(string kind)
    {
      FastTable table = FastTable;
      if (table != null && table.Columns.Contains("RequestText"))
        return GetScript(table.Columns.IndexOf("RequestText"));
      return cannotGetDDL;
    }

    private string GetScript(int colNumber)
    {
      FastTable table = FastTable;
      if (table != null && table.Rows.Count > 0 && colNumber < table.Columns.Count)
      {
        StringBuilder builder = new StringBuilder();
        foreach (FastRow row in table.Rows)
          builder.Append(row[colNumber].ToString());
        if (builder.Length > 0)
          return builder.ToString();
      }
      return cannotGetDDL;
    }

    #region ITrlSource Members

    public string Source
    {
      get { return GetScript(); }
    }

    public string RecreateSource
    {
      get { return Source; }
    }

    #endregion

    #region ITrlShowExtended Members

    public Control Show(Control previous)
    {
      ScriptControl control = previous as ScriptControl ?? new ScriptControl();
      control.Trl = this;
      return control;
    }

    public Control Show()
    {
      return Show(null);
    }

    #endregion
  }
}
