/*
 * Declares two component fields of this partial control class, a grid control and a stacked list
 * box dialog, each created when an instance is constructed.
 */
namespace Quest.Toad.DB2.Dov.Plan
{
    public partial class DB2PlanDBRMsViewControl
    {
        // The components the designer code sets up.
        private Quest.Toad.Grid.ToadGridControl radioDBRMsBaseView1 = new Quest.Toad.Grid.ToadGridControl();
        private Quest.Toad.Controls.StackedListBoxDialog stackedListBoxDialog1 = new Quest.Toad.Controls.StackedListBoxDialog();
    }
}
