/*
 * A grid view control for plan DBRMs whose constructor only applies its designer-generated layout
 * settings.
 */
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.DB2.Trl.Plan;

namespace Quest.Toad.DB2.Dov.Plan
{
  public partial class DB2PlanDBRMsViewControl : Quest.Toad.Dov.GenericBaseViewControl
  {
    public DB2PlanDBRMsViewControl()
    {
      InitializeComponent();
    }
  }
}
