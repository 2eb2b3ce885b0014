/*
 * Tracks which database constraints are not enforced and drives a three-page dashboard widget:
 * page 1 when there are none, page 2 for a per-schema summary, and page 3 for a constraint list
 * filtered by schema. When new data arrives, OnAfterTrlUpdated rebuilds Constraints on the UI
 * thread, recomputes the schema summaries and then sets the count, whose setter picks page 1 or 2.
 * The schema command calls ShowListPage, which filters the shared ConstraintsView and moves to
 * page 3, and GoBack returns to page 2. ConstraintsView is always the default view of the current
 * Constraints collection, so filtering acts on the same list that updates fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Quest.Toad.Dashboard;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.Trl;
using System.Collections.ObjectModel;
using Quest.Toad.DB2.DashboardWidgets.Constraints;
using Quest.Toad.DB2.DashboardWidgets.NonEnforcedConstraintsWidget;

namespace Quest.Toad.DB2.DashboardWidgets
{
    public class NonEnforcedConstraintsWidgetVM : TrlWidgetVM
    {
        private int selectedSchemaIndex = -1;
        private int selectedPageIndex;
        private bool showEmptyScreen;
        private int countOfNonEnforcedConstraints;
        /// <summary>
        /// Assigned through the property in the constructor so that ConstraintsView is never null.
        /// </summary>
        private ObservableCollection<TrlContextMenuSupportVM> constraints;

        public NonEnforcedConstraintsWidgetVM()
        {
            this.Constraints = new ObservableCollection<TrlContextMenuSupportVM>();
        }

        private ObservableCollection<ConstraintsSchemaSummary> schemasWithNonEnforcedConstraints;
        private ICommand changeSelectedSchemaCommand;
        private ICommand goBackCommand;

        public ICommand ChangeSelectedSchemaCommand
        {
            get
            {
                if (this.changeSelectedSchemaCommand == null)
                    this.changeSelectedSchemaCommand = new RelayCommand(param =>
                    {
                        // The parameter arrives either wrapped in SCommandArgs with the schema as
                        // its CommandParameter, or as a bare string; anything else ends up as null
                        // and shows every constraint.
                        string schemaName = null;
                        if (param is SCommandArgs)
                            schemaName = (param as SCommandArgs).CommandParameter as string;
                        else
                            schemaName = param as string;
                        this.ShowListPage(schemaName);
                    });

                return this.changeSelectedSchemaCommand;
            }
        }

        public void ShowListPage(string schema)
        {
            // apply filtering over schema
            if (string.IsNullOrEmpty(schema))
                this.ConstraintsView.Filter = o => true;
            else
                this.ConstraintsView.Filter = o => ((TrlContextMenuSupportVM)o).Trl.Parser.Schema == schema;
            
            // Page 3 is the list page, the only page on which GoBackCommand can execute.
            this.SelectedPageIndex = 3;
        }

        public override ICommand GoBackCommand
        {
            get
            {
                if (goBackCommand == null)
                    goBackCommand = new RelayCommand(param => GoBack(),
                                                     param => this.SelectedPageIndex == 3);
                return goBackCommand;
            }
        }

        /// <summary>
        /// The index argument has no effect. The method always returns to page 2 and resets the
        /// schema selection to its initial value of -1.
        /// </summary>
        public void GoBack(int index = -1)
        {
            this.SelectedPageIndex = 2;
            this.SelectedSchemaIndex = -1;
        }

        public ObservableCollection<TrlContextMenuSupportVM> Constraints
        {
            get { return this.constraints; }
            set
            {
                if (this.constraints != value)
                {
                    this.constraints = value;
                    // Replacing the collection swaps in its default view. Any filter set on the
                    // previous view is not carried over, and no change notification is raised for
                    // ConstraintsView.
                    this.ConstraintsView= CollectionViewSource.GetDefaultView(this.constraints);
                }
            }
        }

        public ICollectionView ConstraintsView { get; set; }

        public ObservableCollection<ConstraintsSchemaSummary> SchemasWithNonEnforcedConstraints
        {
            get { return this.schemasWithNonEnforcedConstraints; }
            set
            {
                if (this.schemasWithNonEnforcedConstraints != value)
                {
                    this.schemasWithNonEnforcedConstraints = value;
                    base.NotifyPropertyChanged("SchemasWithNonEnforcedConstraints");
                }
            }
        }

        public int SelectedSchemaIndex
        {
            get { return this.selectedSchemaIndex; }
            set
            {
                if (this.selectedSchemaIndex != value)
                {
                    this.selectedSchemaIndex = value;
                    base.NotifyPropertyChanged("SelectedSchemaIndex");
                }
            }
        }


        public int SelectedPageIndex
        {
            get { return this.selectedPageIndex; }
            set
            {
                if (this.selectedPageIndex != value)
                {
                    this.selectedPageIndex = value;
                    base.NotifyPropertyChanged("SelectedPageIndex");
                }
            }
        }
    
        private int m_maximum;
        /// <summary>
        /// The setter has no equality guard. Every assignment re-selects the page and raises
        /// notifications, so setting the count while on page 3 sends the widget back to page 2.
        /// </summary>
        public int CountOfNonEnforcedConstraints
        {
            get { return this.countOfNonEnforcedConstraints;}
            set
            {
                this.countOfNonEnforcedConstraints = value;
                if (this.countOfNonEnforcedConstraints == 0)
                   SelectedPageIndex = 1;
                else
                   SelectedPageIndex = 2;
                base.NotifyPropertyChanged("CountOfNonEnforcedConstraints");
                ShowEmptyScreen = countOfNonEnforcedConstraints == 0;
                // Rounds up to the next hundred above the count. For example, 250 gives (2 + 1) *
                // 100 = 300, 300 gives 400, and 0 gives 100.
                m_maximum = (CountOfNonEnforcedConstraints / 100 + 1) * 100;
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises a notification even when the value does
        /// not change.
        /// </summary>
        public bool ShowEmptyScreen
        {
            get { return this.showEmptyScreen; }
            set
            {
                this.showEmptyScreen = value;
                base.NotifyPropertyChanged("ShowEmptyScreen");
            }
        }

        /// <summary>
        /// The sample items are appended to whatever Constraints already holds. With four items,
        /// the count setter picks page 2, matching the explicit assignment before it.
        /// </summary>
        public override void SetPreviewViewModel()
        {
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

            Constraints.Add(r1);
            Constraints.Add(r2);
            Constraints.Add(r3);
            Constraints.Add(r4);
            SchemasWithNonEnforcedConstraints = new ObservableCollection<ConstraintsSchemaSummary>
                 {
            new ConstraintsSchemaSummary{ SchemaName = "SCHEME1", NonEnforcedConstraintsCount = 2, NonEnforcedConstraintsPercent = 50},
            new ConstraintsSchemaSummary{ SchemaName = "SCHEME1868", NonEnforcedConstraintsCount = 2, NonEnforcedConstraintsPercent = 50}
                 };
                SelectedPageIndex = 2 ;
                CountOfNonEnforcedConstraints = Constraints.Count;
        }
        
        /// <summary>
        /// The cast throws if Trl is not a ConstraintListTrl.
        /// </summary>
        protected override void RefreshDataWidgetSpecific()
        {
            ((ConstraintListTrl) Trl).InvalidateCache();
        }

        protected override void OnAfterTrlUpdated(object data)
        {
            var trls = data as TrlCollection;
            if (trls != null)
                this.Dispatcher?.BeginInvoke(new Action(() =>
               {
                   Constraints.Clear();

                   // The explicit loop cast throws if any element is not a ConstraintTrl.
                   foreach (ConstraintTrl trl in trls)
                   {
                       // Only a definite false counts. Constraints whose Enforced value is null
                       // are left out along with enforced ones.
                       if (trl.Enforced != null && trl.Enforced.Value == false)
                       {
                           TrlContextMenuSupportVM c = new TrlContextMenuSupportVM(trl);
                           Constraints.Add(c);
                       }
                   }

                   // The summaries are assigned before the count because the count setter switches
                   // the page that shows them.
                   SchemasWithNonEnforcedConstraints = SummarizeContraintsInSchemas(Constraints);
                   CountOfNonEnforcedConstraints = Constraints.Count;
                   base.OrderValue = CountOfNonEnforcedConstraints;
               }));
        }

        protected override object GetDataObject(ITrl trl)
        {
            // OnAfterTrlUpdated acts only when this returns a TrlCollection.
            return this.Trl.GetTrls();
        }

        private static ObservableCollection<ConstraintsSchemaSummary> SummarizeContraintsInSchemas(IList<TrlContextMenuSupportVM> constraints)
        {
            // Groups keep first-appearance order, and OrderByDescending is stable, so equal counts
            // stay in that order. The percentage truncates: 3 of 4 gives 75, and 1 of 3 gives 33,
            // so the percentages can sum to less than 100. An empty list gives no groups and no
            // division.
            IOrderedEnumerable<ConstraintsSchemaSummary> grouped = constraints.GroupBy(io => io.Trl.Parser.Schema).Select(g => new ConstraintsSchemaSummary
            {
                SchemaName = g.Key,
                NonEnforcedConstraintsCount = g.Count(),
                NonEnforcedConstraintsPercent = (int)((double)g.Count() / constraints.Count * 100),
            })
                .OrderByDescending(s => s.NonEnforcedConstraintsCount);
            return new ObservableCollection<ConstraintsSchemaSummary>(grouped);
        }
    }
}
