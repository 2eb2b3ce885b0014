/*
 * Builds the preview for a summary dashboard that holds one non-enforced-constraints widget per
 * database. Two widgets are created, their view models are filled with sample constraints and
 * schema summaries, and both are added to Widgets in order. No legend is supplied for the summary.
 */
using System.Windows;
using Quest.Toad.Dashboard;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.Trl;
using System.Collections.ObjectModel;
using Quest.Toad.DashboardWPF.ViewModels;
using Quest.Toad.DB2.DashboardWidgets.Constraints.Views;
using Quest.Toad.DB2.DashboardWidgets.NonEnforcedConstraintsWidget;
using Quest.Toad.DB2.DashboardWidgets.NonEnforcedConstraintsWidgetSummary;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class NonEnforcedConstraintsSummaryWidgetVM : SummaryWidgetVM
    {
        /// <summary>
        /// Returning null means the summary shows no legend element.
        /// </summary>
        public override FrameworkElement CreateSummaryLegend()
        {
            return null;
        }

        public override void SetPreviewViewModel()
        {
            // database1

            NonEnforcedConstraintsWidget.NonEnforcedConstraintsWidget widget = new NonEnforcedConstraintsWidget.NonEnforcedConstraintsWidget
            {
                SummaryName = "DB11 (nbusr11)"
            };

            // The cast assumes the widget's ViewModel is a NonEnforcedConstraintsWidgetVM. Items
            // added to its Constraints also appear in its ConstraintsView.
            var vm = (NonEnforcedConstraintsWidgetVM) widget.ViewModel;
            var r1 = new TrlContextMenuSupportVM
            {
                Name = "SCHEME1868.CONST12356",
                ImageIndex = 213
            };
            var r2 = new TrlContextMenuSupportVM
            {
                Name = "SCHEME8891.CONST1489874789AA",
                ImageIndex = 213
            };
            var r3 = new TrlContextMenuSupportVM
            {
                Name = "SCHEME1.CONST15555",
                ImageIndex = 213
            };
            var r4 = new TrlContextMenuSupportVM
            {
                Name = "SCHEME1.CONST1248889345",
                ImageIndex = 213
            };

            vm.Constraints.Add(r1);
            vm.Constraints.Add(r2);
            vm.Constraints.Add(r3);
            vm.Constraints.Add(r4);
            vm.SchemasWithNonEnforcedConstraints = new ObservableCollection<ConstraintsSchemaSummary>
        {
            new ConstraintsSchemaSummary{ SchemaName = "SCHEME1", NonEnforcedConstraintsCount = 2, NonEnforcedConstraintsPercent = 50},
            new ConstraintsSchemaSummary{ SchemaName = "SCHEME1868", NonEnforcedConstraintsCount = 2, NonEnforcedConstraintsPercent = 50}
        };
            // The count is set last because its setter switches the widget's page. With four
            // items, it selects page 2 and hides the empty screen.
            vm.CountOfNonEnforcedConstraints = vm.Constraints.Count;

            //database2


            NonEnforcedConstraintsWidget.NonEnforcedConstraintsWidget widget2 = new NonEnforcedConstraintsWidget.NonEnforcedConstraintsWidget
            {
                SummaryName = "DB12 (nbusr12)"
            };


            var vm2 = (NonEnforcedConstraintsWidgetVM) widget2.ViewModel;
            var r2_1 = new TrlContextMenuSupportVM
            {
                Name = "SCHEMEXX.CONSTXX",
                ImageIndex = 213
            };
            var r2_2 = new TrlContextMenuSupportVM
            {
                Name = "SCHEMEXX.CONST1489",
                ImageIndex = 213
            };

            vm2.Constraints.Add(r2_1);
            vm2.Constraints.Add(r2_2);
            // These summary figures are fixed sample values and are not derived from the two
            // constraints added above.
            vm2.SchemasWithNonEnforcedConstraints = new ObservableCollection<ConstraintsSchemaSummary>
        {
            new ConstraintsSchemaSummary{ SchemaName = "SCHEMEXX", NonEnforcedConstraintsCount = 5, NonEnforcedConstraintsPercent = 75},
            new ConstraintsSchemaSummary{ SchemaName = "SCHEMEXX3", NonEnforcedConstraintsCount = 3, NonEnforcedConstraintsPercent = 26}
        };
            // This count comes from the first view model's Constraints, so it is 4. That non-zero
            // value puts the second widget on page 2.
            vm2.CountOfNonEnforcedConstraints = vm.Constraints.Count;

            // The widgets are added in this order, so the first database's widget comes first in
            // Widgets.
            Widgets.Add(widget);
            Widgets.Add(widget2);
        }
    }
}
