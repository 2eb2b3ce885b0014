/*
 * Gives a foreign-key editor the constraint being edited plus lookup helpers for schema names, the
 * tables in a schema and the columns of a table. Each helper returns a new ArrayList copied from
 * the constraint's CommonTableAttributes. ToString returns display text set by the caller, not
 * anything derived from the constraint.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Collections;
  using System.Data;

  [CLSCompliant( false )]
  public sealed class EditorDataForForeignKey
  {
    private Doe.Table.Constraint.AttrConstraint _constrAttrib;
    private string _toStringValue;

    public EditorDataForForeignKey( Doe.Table.Constraint.AttrConstraint constrAttr, string toStringValue )
    {
      this._constrAttrib = constrAttr;
      this._toStringValue = toStringValue;
    }

    public ArrayList Schemas
    {
      get
      {
        ArrayList returnVal = null;
        // A null schema array gives an empty list, so callers can enumerate Schemas without
        // checking for null.
        if( this._constrAttrib.CommonTableAttributes.ArrSchemas != null )
          returnVal = new ArrayList( this._constrAttrib.CommonTableAttributes.ArrSchemas );
        else
          returnVal = new ArrayList();
        return returnVal;
      }
    }

    public ArrayList GetAllTablesInSchema( string schemaName )
    {
      ArrayList returnVal = new ArrayList( this._constrAttrib.CommonTableAttributes.GetTablesList(schemaName));
      return returnVal;
    }

    public ArrayList GetColumnsFromTable( string schemsName, string tableName )
    {
      // Passes the table name before the schema name to GetColumnsListForTable, which is the
      // reverse of this method's own parameter order.
      ArrayList returnVal = new ArrayList( this._constrAttrib.CommonTableAttributes.GetColumnsListForTable( tableName, schemsName ) );
      return returnVal;
    }

    public Doe.Table.Constraint.AttrConstraint ConstraintAttribute
    {
      get{return this._constrAttrib;}
    }

    public override string ToString()
    {
      return this._toStringValue;
    }

    public string ToStringValue
    {
      get{return this._toStringValue;}
      set{this._toStringValue = value;}
    }
  }
}
