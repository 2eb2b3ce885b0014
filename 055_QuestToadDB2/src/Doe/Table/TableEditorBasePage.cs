/*
 * Base for editor pages. The alter and create-like flags, table properties and connection all come
 * from the hosting form through ParentForm, and PageSelected is an empty hook that subclasses can
 * override.
 */
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Table
{
  public class TableEditorBasePage : UserControl
  {
    protected TableEditorLUW ParentForm
    {
      get { return (TableEditorLUW)base.ParentForm; }
    }


    protected bool IsAlter
    {
      get { return ParentForm.IsAlter; }
    }
    protected bool IsCreateLike
    {
      get { return ParentForm.IsCreateLike; }
    }

    protected LuwTableProperties TableProperties
    {
      get { return ParentForm.TableProperties; }
    }

    protected IConnection Connection
    {
      get { return ParentForm.Connection; }
    }

    internal virtual void PageSelected()
    {

    }
  }
}
