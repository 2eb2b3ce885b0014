/*
 * Drop-down property editor that sorts an EditorData's choices alphabetically by their text and
 * then hands the editing to DropDownEditor, returning whatever that editor returns.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Drawing.Design;
  using System.ComponentModel;
  using System.Collections;
  
  using Oracle.Doe.Common.Editors;

  [CLSCompliant( false )]
  public sealed class SortedDropDownEditor : System.Drawing.Design.UITypeEditor 
  {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      DropDownEditor drDownEditor = new DropDownEditor();

      // The value must be an EditorData, because the cast throws for anything else. Its ValuesList
      // is replaced by a new sorted list before the drop-down opens.
      EditorData data = (EditorData) value;
      data.ValuesList = sortArrList( data.ValuesList );

      object retVal = drDownEditor.EditValue( context, provider, data);

      return retVal;
    }

    /// <summary>
    /// Selection sort on a clone, so the caller's list is not reordered. Each pass finds the
    /// smallest ToString under String.Compare, adds it to the result and removes it from the clone.
    /// Equal strings keep their order because only a strictly smaller value replaces the current
    /// minimum. For example, b, a, c gives a, then b, then c. A null list is returned as null.
    /// </summary>
    private static ArrayList sortArrList( ArrayList arr )
    {
      if( arr == null ) return arr;
      ArrayList arrClone = (ArrayList)(arr.Clone());
      ArrayList retArr = new ArrayList();

      while(arrClone.Count > 0)
      {
        int minIndex = 0;
        object minValue = arrClone[minIndex];
        string minStrVal = minValue.ToString();
        for(int i = 0; i < arrClone.Count; i ++)
        {
          string curStrValue = arrClone[i].ToString();
          if( String.Compare( curStrValue, minStrVal ) < 0 )
          {
            minStrVal = curStrValue;
            minIndex = i;
          }
        }
        minValue = arrClone[minIndex];
        retArr.Add( minValue );
        arrClone.RemoveAt( minIndex );
      }
      return retArr;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
    }
  }
}
