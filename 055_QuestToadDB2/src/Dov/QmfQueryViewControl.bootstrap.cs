/*
 * A view control whose constructor only applies its designer-generated grid, refresher and status
 * bar settings.
 */
using System.Windows.Forms;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Dov
{
  public partial class QmfQueryViewControl : GenericBaseViewControl
  {
    public QmfQueryViewControl()
    {
      InitializeComponent();
    }
  }
}
