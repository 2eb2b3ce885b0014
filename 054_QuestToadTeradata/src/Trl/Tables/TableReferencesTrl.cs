/*
 * Presents a table's relationships as an ER diagram. Name and Description both take the same
 * localized text. Show reuses the previous control when it is already an ErDiagramDovControl, and
 * otherwise creates a new one. In both cases the control is bound to this node.
 */
using System.Text;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Diagramming;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.Teradata.Trl.Tables
{
  public sealed class TableReferencesTrl : BaseTrl, ITrlShowExtended
  {
    #region constructor

    public TableReferencesTrl(string trl, IConnection connection)
      : base(trl, connection)
    {
      this.Name = this.Description = Global.GetString("Relationships");
    }

    #endregion constructor

    #region ITrlShow Members

    public Control Show(Control previous)
    {
      // Any other kind of previous control, or null, leads to a new diagram control.
      ErDiagramDovControl dov = previous as ErDiagramDovControl;
      if (dov == null)
      {
        dov = new ErDiagramDovControl();
      }
      dov.Trl = this;
      return dov;
    }

    Control ITrlShow.Show()
    {
      return this.Show(null);
    }

    #endregion ITrlShow Members
  }
}
