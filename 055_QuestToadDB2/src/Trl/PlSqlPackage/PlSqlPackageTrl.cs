/*
 * Represents one PL/SQL package node. It builds child nodes for properties, objects, grants and
 * script history under its own location, and it supplies the DROP PACKAGE text.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.PlSqlPackage
{
  public sealed class PlSqlPackageTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
  {
    public PlSqlPackageTrl(string trl, IConnection conn) : base(trl, conn)
    {
      ImageIndex = 755;
    }

    protected internal override TrlCollection CreateTlrCollection()
    {
      TrlCollection col = new TrlCollection();

      col.Add(new PlSqlPackagePropertyTrl(Location + "/PROPERTIES", Connection));
      col.Add(new PlSqlPackageObjectsTrl(Location + "/OBJECTS", Connection));
      col.Add(new PlSqlPackageGrantsTrl(Location + "/GRANTS", Connection));
      col.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

      return col;
    }

    public string GetDropSql(object options)
    {
      var separator = DB2Settings.Instance.StatementTerminator;
      // Schema and name are trimmed before quoting, so padded catalog values don't end up inside
      // the quotes. The configured statement terminator follows directly after the name.
      return string.Format("DROP PACKAGE {0}.{1}{2}", DB2TrlParser.DoubleQuote(Parser.Schema.Trim()),
                           DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()), separator);
    }

  }
}
