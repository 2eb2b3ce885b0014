/*
 * Defines two nodes for a single built-in type. BuiltinTypeTrl reads its name and description from
 * the type name stored in its own location. It exposes a Properties child and can build a DROP
 * TYPE statement. BuiltinTypePropertyTrl is that child: it runs the catalog query for one type and
 * passes the parsed type name as the only parameter.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.BuiltinType
{
  public sealed class BuiltinTypePropertyTrl : DB2BaseSqlTrl
  {
    private static Sql sqlBuiltinTypeProperty;

    public static void Init()
    {
      // Until Init runs, the static query is null and constructors would assign null to Sql.
      sqlBuiltinTypeProperty = new Sql(typeof(BuiltinTypePropertyTrl), "ShowBuiltinTypeProperty", "Builtin Type Property", strBuiltinTypeProperty,"DB2", "8.1");
    }

    public BuiltinTypePropertyTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      TrlParser parser = new TrlParser(trl);
      Sql = sqlBuiltinTypeProperty;
      Name = Global.GetString("Properties");
      // The single value fills the one ? (TypeName) in the query. The parser is built from this
      // node's own location, which ends in ".../PROPERTIES" under the type's location.
      Parameters = new object[] { parser.DatabaseObject };
    }

    static string strBuiltinTypeProperty = @"select dt.TypeName, dt.TypeSchema, dt.Length, dt.Remarks, dt.SourceTypeID from SysCat.Datatypes dt where Metatype = 'S' and dt.TypeName=? order by TypeName " + 
				" for fetch only with UR";

  }


  public sealed class BuiltinTypeTrl : DB2ObjectTrl, ITrlDrop
  {
    public BuiltinTypeTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      ImageIndex = 323;
    }

    /// <summary>
    /// Derived from Location on every read; the setter discards values, so the description can't be
    /// overridden.
    /// </summary>
    public override string Description
    {
      get
      {
        TrlParser parser = new TrlParser(Location);
        return Global.GetString("Builtin type {0}", parser.DatabaseObject);
      }
      set { }
    }

    /// <summary>
    /// Re-parses Location on each call instead of caching the name.
    /// </summary>
    public override string Name
    {
      get
      {
        TrlParser own = new TrlParser(Location);
        return own.DatabaseObject;
      }
    }

    protected internal override TrlCollection CreateTlrCollection()
    {
      // The only child is the Properties node; its location appends "/PROPERTIES" to this type's
      // location.
      return new TrlCollection(
                                new BuiltinTypePropertyTrl(Location + "/PROPERTIES", Connection));
    }





    #region ITrlDrop Members

    /// <summary>
    /// The options argument is ignored. The statement is DROP TYPE, then the trimmed type name
    /// passed through DB2TrlParser.DoubleQuote, then the configured statement terminator.
    /// </summary>
    public string GetDropSql(object optons)
    {
      TrlParser own = new TrlParser(Location);
      return "DROP TYPE " +
             DB2TrlParser.DoubleQuote(own.DatabaseObject.Trim()) +
             DB2Settings.Instance.StatementTerminator;
    }



    #endregion
  }


}
