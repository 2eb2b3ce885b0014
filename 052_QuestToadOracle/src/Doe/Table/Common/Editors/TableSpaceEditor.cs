/*
 * Property-grid editor for choosing a tablespace name. EditValue builds a one-column
 * TABLESPACE_NAME table from the static TableAttributes' TableSpaceList and shows it either in a
 * drop-down or in the DataTableEditor grid, depending on EditorStyle. It returns the picked name
 * only when the user confirms; otherwise the original value comes back. EditValueModal does the
 * same with the grid dialog, for a list read through a TablespaceListTrl from an ITrl. Each
 * editing call records its outcome in _dlgResult, which is exposed as DialogResult.
 */
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Trl;
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Collections;
  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Data;

  using Oracle.Trl.Tablespace;

  [CLSCompliant( false )]
  public sealed class TableSpaceEditor : System.Drawing.Design.UITypeEditor
  {
    /// <summary>
    /// Static, so every instance shares it. It must be set before editing; while it is null,
    /// EditValue returns the value unchanged.
    /// </summary>
    public static TableAttributes TableAttributes { set; get; }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      if(TableAttributes == null) return value;
      string retVal = "";
      if (value != null) retVal = value.ToString();

      try
      {
        EditorData dataIndex = this.prepareData( TableAttributes );
        if (EditorStyle == UITypeEditorEditStyle.DropDown)
        {
          DropDownEditor dde = new DropDownEditor();
          EditorData dataIndex2 = (EditorData)dde.EditValue(context, provider, dataIndex);
          // Recorded here so that the final check after the try block sees this call's result.
          this._dlgResult = dde.DialogResult;
          if (dde.DialogResult == DialogResult.OK)
          {
            retVal = dataIndex2.ToString();
          }
        }
        else
        {
          DataTableEditor editDlg = DataTableEditor.EditValue(dataIndex.DataSource);
          this._dlgResult = editDlg.DialogResult;
          if (editDlg.DialogResult == DialogResult.OK)
          {
            retVal = editDlg.GetSelectedValue("TABLESPACE_NAME").ToString();
          }
        }
      }
      catch(Exception ex)
      {
        Notification.NotificationManager.Exception( this, ex, true );
      }
      // If the try block fails before _dlgResult is set, this check uses its earlier value, which
      // is Cancel on a fresh editor.
      if (this._dlgResult == DialogResult.OK) return retVal;
      return value;
    }

    /// <summary>
    /// Always uses the grid dialog and returns "" when the user does not confirm, whereas EditValue
    /// falls back to the original value.
    /// </summary>
    public string EditValueModal( ITrl itrl )
    {
      string retVal = "";
      EditorData dataIndex = prepareData( itrl );
      DataTableEditor editDlg = DataTableEditor.EditValue(dataIndex.DataSource);
      this._dlgResult = editDlg.DialogResult;
      if (editDlg.DialogResult == DialogResult.OK)
      {
        retVal = editDlg.GetSelectedValue("TABLESPACE_NAME").ToString();
      }
      return retVal;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return EditorStyle;
    }

    public static UITypeEditorEditStyle EditorStyle
    {
      // Fixed at DropDown, and both GetEditStyle and the branch in EditValue follow it.
      get { return UITypeEditorEditStyle.DropDown; }
    }

    /// <summary>
    /// Loads tablespace objects through a TablespaceListTrl on the given ITrl's location and
    /// connection, and puts each Name into its own row. ValuesList then repeats the rows in the
    /// same order, so the drop-down and the grid list the same names.
    /// </summary>
    private static EditorData prepareData(ITrl itrl)
    {
      TablespaceListTrl tTrl = new TablespaceListTrl( itrl.Location, itrl.Connection );
      DataTable dtRes = new DataTable();
      DataColumn dc = new DataColumn( "TABLESPACE_NAME", typeof(string));
      dtRes.Columns.Add(dc);
      foreach(ITrl itrl2 in tTrl.GetTrls())
      {
        DataRow dr = dtRes.NewRow();
        dr[0] = itrl2.Name;
        dtRes.Rows.Add(dr);
      }
      EditorData retData = new EditorData();
      retData.DataSource = dtRes;
      retData.ValuesList = new ArrayList();
      foreach(DataRow dr in retData.DataSource.Rows)
      {
        retData.ValuesList.Add( dr["TABLESPACE_NAME"]);
      }
      return retData;
    }

    /// <summary>
    /// Uses the same table layout as the ITrl overload, filled from TableSpaceList in index order;
    /// for example, a list A, B gives rows A, B and ValuesList A, B.
    /// </summary>
    private EditorData prepareData(TableAttributes tableAttrs)
    {
      DataTable dtRes = new DataTable();
      DataColumn dc = new DataColumn( "TABLESPACE_NAME", typeof(string));
      dtRes.Columns.Add(dc);
      for(int i = 0; i < tableAttrs.TableSpaceList.Count; i ++)
      {
        DataRow dr = dtRes.NewRow();
        dr[0] = tableAttrs.TableSpaceList[i];
        dtRes.Rows.Add(dr);
      }
      EditorData retData = new EditorData();
      retData.DataSource = dtRes;
      retData.ValuesList = new ArrayList();
      foreach(DataRow dr in retData.DataSource.Rows)
      {
        retData.ValuesList.Add( dr["TABLESPACE_NAME"]);
      }
      return retData;
    }

    public DialogResult DialogResult
    {
      get { return this._dlgResult; }
    }
    /// <summary>
    /// Starts as Cancel, so a caller reading DialogResult before any edit sees Cancel.
    /// </summary>
    DialogResult _dlgResult = DialogResult.Cancel;
  }
}
