/*
 * Mutable holder for the values a table editor needs: a list of choices, a DataTable to show,
 * table attributes, dialog titles, an edit-ban flag and a pending table and schema name. It has no
 * logic beyond storing these. ToString returns ToStringValue, so anything that shows the object as
 * text displays that value.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Collections;
  using System.Data;

  [CLSCompliant( false )]
  public sealed class EditorDataTable
  {
    private ArrayList _valuesList;
    private DataTable _dt;
    private TableAttributes _tableAttr;
    private bool _banEdit;

    /// <summary>
    /// ObjectValue and the string fields start as empty strings, so their getters return "" rather
    /// than null until they are set. ValuesList, DataSource and CommonTableAttributes start as
    /// null.
    /// </summary>
    private object _objectValue = "";
    private string _toStringValue = "";
    private string _title1 = "";
    private string _title2 = "";
    private string _commonTitle = "";
    private string _tempValueTableName = "";
    private string _tempValueSchemaName = "";

    public EditorDataTable()
    {
    }

    /// <summary>
    /// Only the display text is set here; every other member keeps its default.
    /// </summary>
    public EditorDataTable(string toStringValue)
    {
      this._toStringValue = toStringValue;
    }

    public ArrayList ValuesList
    {
      get{return this._valuesList;}
      set{this._valuesList = value;}
    }

    public object ObjectValue
    {
      get{return this._objectValue;}
      set{this._objectValue = value;}
    }

    public DataTable DataSource
    {
      get{return this._dt;}
      set{this._dt = value;}
    }

    public string ToStringValue
    {
      get{return this._toStringValue;}
      set{this._toStringValue = value;}
    }

    public bool BanEdit
    {
      get{return this._banEdit;}
      set{this._banEdit = value;}
    }


    public TableAttributes CommonTableAttributes
    {
      get{return this._tableAttr;}
      set{this._tableAttr = value;}
    }

    public string Title1
    {
      get{return this._title1;}
      set{this._title1 = value;}
    }

    public string Title2
    {
      get{return this._title2;}
      set{this._title2 = value;}
    }

    public string CommonTitle
    {
      get{return this._commonTitle;}
      set{this._commonTitle = value;}
    }
    
    public string TempValueTableName
    {
      get{return this._tempValueTableName;}
      set{this._tempValueTableName = value;}
    }

    public string TempValueSchemaName
    {
      get{return this._tempValueSchemaName;}
      set{this._tempValueSchemaName = value;}
    }

    public override string ToString()
    {
      return this._toStringValue;
    }
  }
}
