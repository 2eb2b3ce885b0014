/*
 * Represents one table node. GetTrls yields six children under fixed suffixes: properties,
 * columns, data, indexes, relationships and script. Source and RecreateSource come from a fresh
 * script node. Relations are gathered through child and parent reference nodes built from this
 * table's location. The drop statement quotes the parsed schema and object name.
 */
using System;
using System.Text;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ConstraintDefinitions;
using Quest.Toad.Trl.TableDefinitions;
using Quest.Toad.Trl.IndexDefinitions;

namespace Quest.Toad.Teradata.Trl.Tables
{
  using Quest.Toad.Dov;


  public sealed class TableTrl : ObjectTrl, ITrlSource, ITrlColumnList, ITrlRelation, ITrlDrop, ITrlComment
  {
    #region constructors

    public TableTrl(string location, IConnection conn)
      : base(location, conn)
    {
      Description = Global.GetString("Table {0}.{1}", Parser.Schema, Parser.DatabaseObject);
      Name = Parser.DatabaseObject;
    }
    #endregion constructors

    #region ObjectTrl Members

    public override int ImageIndex
    {
      get
      {
        return 111;
      }
    }

    public override TrlCollection GetTrls()
    {
      // The order here is the order the child nodes are returned in. Each call builds new node
      // objects.
      return new TrlCollection(
        new TablePropertiesTrl(Location + "/PROPERTIES", Connection),
        new TableColumnListTrl(Location + "/COLUMNS", Connection),
        new TableDataTrl(Location + "/DATA", Connection),
        new TableIndexesListTrl(Location + "/INDEX", Connection),
        new TableReferencesTrl(Location + "/REFERENTIAL", Connection),
        new TableScriptTrl(Location + "/SCRIPT", Connection)
        );
    }

    #endregion

    #region ITrlSource Members

    public string Source
    {
      get
      {
        // A new script node is built for each read, so the DDL is requested again each time Source
        // is used.
        var scriptTrl = new TableScriptTrl(this.Location + "/SCRIPT", Connection);
        return scriptTrl.Source;
      }
    }

    #endregion

    #region ITrlRecreateSource Members

    /// <summary>
    /// Recreating the table uses exactly the same DDL as Source.
    /// </summary>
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

    #region ITrlColumnList Members

    public TrlCollection GetColumnTrls()
    {
      TableColumnListTrl columnListTrl = new TableColumnListTrl(Location + "/COLUMNS", Connection);
      return columnListTrl.GetTrls();
    }

    #endregion

    #region ITrlRelation Members

    public TrlRelation[] GetReferedTo()
    {
      TrlParser parser = new TrlParser(this);
      // Relations this table refers to come from a TableChildTrl placed at this location plus
      // /REFERREDTO.
      TableChildTrl childTrl = new TableChildTrl(parser.ToString() + "/REFERREDTO", Connection);
      var trls = childTrl.GetChildren();
      return trls;
    }

    public TrlRelation[] GetReferedBy()
    {
      TrlParser parser = new TrlParser(this);
      // TableParentTrl treats this table as the child side and groups its rows into relations.
      TableParentTrl parentTrl = new TableParentTrl(parser.ToString() + "/REFERREDBY", Connection);
      var trls = parentTrl.GetParent();
      return trls;
    }

    #endregion

    #region ITrlDrop Members

    public string GetDropSql(object options)
    {
      // Double quotes inside names are doubled. For example, schema SALES and table T give DROP
      // TABLE "SALES"."T";, and a name a"b becomes "a""b".
      return string.Format("DROP TABLE \"{0}\".\"{1}\";",
        Parser.Schema.Replace("\"", "\"\""),
        Parser.DatabaseObject.Replace("\"", "\"\""));
    }

    public ITrl[] GetDropExtraTrls(object options)
    {
      // Returning null means that dropping the table carries no extra nodes.
      return null;
    }

    #endregion
  }
}
