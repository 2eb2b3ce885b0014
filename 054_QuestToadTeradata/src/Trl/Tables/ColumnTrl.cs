/*
 * Represents one column or parameter in the object tree and answers column queries from an
 * optional ColumnProperties record. Each getter uses the record when it is present and otherwise
 * falls back to a fixed value; only the datatype falls back to the parsed location instead. A
 * clone shares its source's record.
 */
using System;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Teradata.Trl.Tables
{
  /// <summary>
  /// Column (or parameter) node of a table, view, function, macro or procedure. Without
  /// properties it is nullable, not a key, and takes its datatype from the location's third extra
  /// segment.
  /// </summary>
  public class ColumnTrl : BaseTrl, ITrlColumn, ITrlDatatype, ITrlComment, ITrlImages, ICloneable
  {
    #region ColumnProperties class

    public sealed class ColumnProperties
    {
      public string Comment;
      public string DataType;
      public bool AllowNull;
      public bool Key;
      public bool UniqueKey;
      public object DefaultValue;
      public ParameterDirection Direction;
    }

    #endregion

    /// <summary>
    /// Null for a column built from a location string alone; every getter checks it before use.
    /// </summary>
    private ColumnProperties properties;

    public ColumnTrl(string trl, IConnection conn, ColumnProperties properties)
      : this(trl, conn)
    {
      this.properties = properties;
    }

    public ColumnTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
    }

    private ColumnTrl(ColumnTrl trl)
      : base(trl.Parser, trl.Connection)
    {
      // Copies the reference, so the clone and its source share one ColumnProperties object and
      // see each other's field changes.
      properties = trl.properties;
    }

    public bool AllowNulls
    {
      get { return properties == null || properties.AllowNull; }
    }

    public bool PrimaryKey
    {
      get { return properties != null && properties.Key; }
    }

    public bool UniqueKey
    {
      get { return properties != null && properties.UniqueKey; }
    }

    public object DefaultValue
    {
      // Without properties the default is an empty string, not null.
      get { return properties != null ? properties.DefaultValue : string.Empty; }
    }

    public bool ReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// The column's type as Teradata writes it in DDL, e.g. "VARCHAR(20)" or "NUMBER( 11, 2)".
    /// </summary>
    public string Datatype()
    {
      // When properties exist, their DataType is returned even if it is null or empty.
      if (properties != null)
        return properties.DataType;
      if (Parser.Extra != null && Parser.Extra.Length >= 3)
        return Parser.Extra[2];
      return string.Empty;
    }

    string ITrlDatatype.Datatype
    {
      get { return Datatype(); }
    }

    public bool QuoteInSql
    {
      get
      {
        // A case-insensitive prefix test, so CHARACTER and TIMESTAMP(6) match too: VARCHAR(20)
        // gives true, while INTEGER or an empty type gives false.
        string type = Datatype() ?? string.Empty;
        return type.StartsWith("CHAR", StringComparison.InvariantCultureIgnoreCase) ||
               type.StartsWith("VARCHAR", StringComparison.InvariantCultureIgnoreCase) ||
               type.StartsWith("DATE", StringComparison.InvariantCultureIgnoreCase) ||
               type.StartsWith("TIME", StringComparison.InvariantCultureIgnoreCase);
      }
    }

    public ParameterDirection Direction
    {
      get { return properties != null ? properties.Direction : ParameterDirection.Input; }
    }

    public override string Comment
    {
      get { return properties != null ? properties.Comment : string.Empty; }
      // Assignments are ignored; the comment comes only from the properties.
      set { }
    }

    public int ImageIndex
    {
      get { return 157; }
    }

    public int SelectedImageIndex
    {
      get { return ImageIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    public override object Clone()
    {
      return new ColumnTrl(this);
    }
  }
}
