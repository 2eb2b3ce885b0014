/*
 * Builds and manages a stack of NumericDateGroupUC rule panels, one per NumericDateGroup, inside
 * the scrollable pnlGroups. GroupPanelCollection maps each group's GroupGuid to its panel. Order
 * on screen is kept only by each panel's Top, so sorting by Top drives focus, tab order and
 * placement. Panels raise add, delete and value-picker events, which this control handles by
 * inserting, shifting, removing or filling panels. Init runs after construction, once the form has
 * set GroupFactColumn and OnGetColumnValues where needed. CreateEqualGroupsByRange separately
 * builds evenly spaced range groups for numeric or date columns.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.DimensionalBrowser
{
    public class NumericGroupCollectionUC : UserControl
    {
        /// <summary>
        /// Keyed by NumericDateGroup.GroupGuid; the order in which this dictionary enumerates is
        /// not the display order, which comes from each panel's Top.
        /// </summary>
        public Dictionary<Guid, NumericDateGroupUC> GroupPanelCollection;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlGroups;

        IIMDBInterface _imdb { get; }

        #region Public Properties

        /// <summary>
        /// if present set by form
        /// </summary>
        public ValueGroupFactColumn GroupFactColumn { get; set; }

        /// <summary>
        /// Column passed to the constructor; new groups and panels are attached to it, and its
        /// DataType picks the numeric or date branch of CreateEqualGroupsByRange.
        /// </summary>
        FactColumn SourceFactColumn { get; }

        /// <summary>
        /// passed from form
        /// </summary>
        public EVGetColumnValues OnGetColumnValues { get; set; }

        #endregion

        #region Public Methods

        #region Group Rule Panel Management
        /// <summary>
        /// Returns a new dictionary ordered by Top, so First and Last give the highest and lowest
        /// panel on screen; the stored collection is left unchanged.
        /// </summary>
        public Dictionary<Guid, NumericDateGroupUC> sortedGroupPanelCollection()
        {
            return GroupPanelCollection
                .OrderBy(entry => entry.Value.Top)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        public IEnumerable<NumericDateGroupUC> GroupUCList()
        {
            foreach (var entry in GroupPanelCollection)
            {
                yield return entry.Value;
            }
        }

        /// <summary>
        /// Collects each panel's current RuleObject in dictionary order, not in screen order.
        /// </summary>
        public List<NumericDateGroup> GroupList
        {
            get
            {
                var val = new List<NumericDateGroup>();
                foreach (var entry in GroupUCList())
                {
                    val.Add(entry.RuleObject);
                }
                return val;
            }
        }

        public IEnumerable<NumericDateGroup> FactColumnGroupEntries
        {
            get
            {
                // With no group column the reset path gets an empty list and adds no panels from
                // it.
                if (GroupFactColumn == null)
                    return new List<NumericDateGroup>();

                return GroupFactColumn.ColumnNumericDateGroupsList;
            }
        }

        public bool hasBlankRules
        {
            get
            {
                // True as soon as one panel reports a blank rule; an empty collection gives false.
                var val = from e in GroupUCList().Cast<NumericDateGroupUC>()
                          where e.isBlankRule
                          select e;
                return val.Count() > 0;
            }
        }

        public bool hasInvalidRules
        {
            get
            {
                // True when any panel reports its rule as not valid.
                var val = from e in GroupUCList().Cast<NumericDateGroupUC>()
                          where !e.isValidRule
                          select e;
                return val.Count() > 0;
            }
        }

        public bool hasRules
        {
            get
            {
                // More than one panel always counts as having rules; a single panel counts only if
                // it is not blank, and zero panels give false.
                if (GroupUCList().Count() > 1)
                    return true;

                return (GroupUCList().Count() == 1 && !GroupUCList().First().isBlankRule);
            }
        }

        public bool hasValidInput
        {
            get
            {
                // Checks only the first panel in dictionary order; with no panels, First throws
                // InvalidOperationException.
                return GroupUCList().First().isValidInput;
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Only stores its inputs and creates the empty collection; panels are created later by
        /// Init.
        /// </summary>
        public NumericGroupCollectionUC(FactColumn selectedColumn, IIMDBInterface imdb)
        {
            InitializeComponent();
            GroupPanelCollection = new Dictionary<Guid, NumericDateGroupUC>();
            GroupFactColumn = null;
            this.SourceFactColumn = selectedColumn;
            this.OnGetColumnValues = null;
            this._imdb = imdb;
        }

        public void Init(NumericDateGroup groupToProcess)
        {
            // At least one column is needed, because panels are built on SourceFactColumn and the
            // saved groups come from GroupFactColumn.
            if (SourceFactColumn == null && GroupFactColumn == null)
                throw new Exception("Group collection control not initialized.");

            // Rebuilds the panels from the saved groups of GroupFactColumn first.
            resetGroupRulePanels();

            // With no saved groups, one panel is still added, for groupToProcess or for a new
            // blank group when it is null, so the user always has a row to edit.
            if (GroupPanelCollection.Count == 0)
            {
                var uc = AddGroupRulePanel(groupToProcess, null, null);
                uc.SetOperatorFocus();
                return;
            }

            // When saved groups exist, groupToProcess is added only if given; if its GroupGuid is
            // already present, AddGroupRulePanel reuses that panel and only reassigns its rule.
            if (groupToProcess != null)
            {
                var uc = AddGroupRulePanel(groupToProcess, null, null);
                uc.SetOperatorFocus();
            }
        }

        #region Private Methods

        #region Group Rule Panel Management
        /// <summary>
        /// Detaches and forgets every panel, then recreates one per saved group and focuses the
        /// topmost.
        /// </summary>
        public void resetGroupRulePanels()
        {
            if (pnlGroups.Controls.Count > 0)
                pnlGroups.Controls.Clear();

            GroupPanelCollection.Clear();

            AddGroupRange(FactColumnGroupEntries.ToList());

            if (GroupPanelCollection.Count > 0)
                sortedGroupPanelCollection().First().Value.SetOperatorFocus();
        }

        public void AddGroupRange(List<NumericDateGroup> groups)
        {
            foreach (var item in groups)
            {
                AddGroupRulePanel(item, null, null);
            }
        }

        /// <summary>
        /// Reuses the panel already keyed by the group's GroupGuid, or creates and wires a new one,
        /// then positions it only if it is not yet in pnlGroups.
        /// </summary>
        public NumericDateGroupUC AddGroupRulePanel(NumericDateGroup numericDateGroup, NumericDateGroupUC numericDateGroupUC, NumericDateGroupUC addBelowGroupUC)
        {
            // Counted before any insertion, so it reflects the panels that existed before this
            // call.
            int noOfRows = GroupPanelCollection.Count;

            // A null group becomes a new blank group on SourceFactColumn; a supplied group that
            // has no column also gets SourceFactColumn.
            var gc = numericDateGroup ?? new NumericDateGroup() { GroupFactColumn = this.SourceFactColumn };
            if (gc.GroupFactColumn == null)
                gc.GroupFactColumn = this.SourceFactColumn;

            NumericDateGroupUC groupColumnUserControl;

            if (GroupPanelCollection.ContainsKey(gc.GroupGuid))
                groupColumnUserControl = GroupPanelCollection[gc.GroupGuid];
            else
            {
                groupColumnUserControl = new NumericDateGroupUC(this.SourceFactColumn);

                // subscribe to group rule panel events for linking add, delete fuctionality
                groupColumnUserControl.OnAddClick += new NumericDateGroupUC.NumericDateGroupEvent(OnAddButtonClick);
                groupColumnUserControl.OnDeleteClick += new NumericDateGroupUC.NumericDateGroupEvent(OnDeleteButtonClick);
                groupColumnUserControl.OnFirstValueButtonClick += new NumericDateGroupUC.NumericDateGroupEvent(OnFirstValueButtonClick);
                groupColumnUserControl.OnSecondValueButtonClick += new NumericDateGroupUC.NumericDateGroupEvent(OnSecondValueButtonClick);
                
                //add to our internal management collection - this has multiple refs that we use to get back to original rule, maintain order
                GroupPanelCollection.Add(gc.GroupGuid, groupColumnUserControl);
            }
            groupColumnUserControl.RuleObject = gc;

            //display the control if not already displayed
            if (pnlGroups.Controls.IndexOf(groupColumnUserControl) == -1)
            {
                int x = pnlGroups.DisplayRectangle.Location.X + 2;
                // DisplayRectangle's location carries the panel's scroll offset, so a first panel
                // lands at the top of the scrolled content, inset 2 pixels from the left.
                var location = new System.Drawing.Point(x, pnlGroups.DisplayRectangle.Location.Y);   //add Group Rule Panel location of 0, Top min as is.

                // When inserting below a panel, every panel lower than it moves down by its height
                // plus a 4-pixel gap, and the new panel takes the freed slot. For example, with
                // panels at Top 0 and 30 and height 26, adding below the first moves the second to
                // 60 and places the new one at 30.
                if (addBelowGroupUC != null)
                {
                    OffSetGroupPanelsFromPosition(addBelowGroupUC.Top, addBelowGroupUC.Height + 4);
                    int newRulePositionYValue = addBelowGroupUC.Top + addBelowGroupUC.Height + 4;
                    location = new System.Drawing.Point(x, newRulePositionYValue);
                }
                else if (noOfRows > 0)
                {
                    //use our re-ordered dictionary collection and get Top location
                    NumericDateGroupUC val = sortedGroupPanelCollection().Last().Value;
                    // Otherwise the new panel goes one row below the lowest panel by Top, spaced
                    // by the new panel's own height plus the 4-pixel gap.
                    if (val != null)
                    {
                        location = new System.Drawing.Point(x, val.Location.Y + groupColumnUserControl.Height + 4);
                    }
                }


                groupColumnUserControl.Location = location;
                pnlGroups.AutoScroll = true;
                pnlGroups.SuspendLayout();
                pnlGroups.Controls.Add(groupColumnUserControl);

                //resequence the tab index
                int noOfTabIndex = 1;
                // Tab order is renumbered from 1 in Top order, so keyboard navigation follows the
                // visual stack after each insertion.
                foreach (var entry in sortedGroupPanelCollection())
                {
                    entry.Value.TabIndex = noOfTabIndex;
                    noOfTabIndex++;
                }

                pnlGroups.ResumeLayout();
            }
            return groupColumnUserControl;
        }

        #endregion

        //resolve requrest for column values for rule values
        private void OnFirstValueButtonClick(object sender, NumericDateGroupEventArgs e)
        {
            if (this.OnGetColumnValues != null)
            {
                var currentRow = sender as NumericDateGroupUC;
                // The host form's callback supplies the chosen value; an empty string leaves the
                // panel's first value as it was.
                string results = this.OnGetColumnValues(sender, e.NumericDateGroup);
                if (results != "")
                {
                    currentRow.RuleValueOne = results;
                }
            }
            else
            {
                // The form must set OnGetColumnValues before any value button is used; otherwise
                // the click throws.
                throw new Exception("OnGetColumnvalues event not assigned");
            }
        }
        /// <summary>
        /// Same flow as the first-value handler, but it writes RuleValueTwo.
        /// </summary>
        private void OnSecondValueButtonClick(object sender, NumericDateGroupEventArgs e)
        {
            if (this.OnGetColumnValues != null)
            {
                var currentRow = sender as NumericDateGroupUC;
                string results = this.OnGetColumnValues(sender, e.NumericDateGroup);
                if (results != "")
                {
                    currentRow.RuleValueTwo = results;
                }
            }
            else
            {
                throw new Exception("OnGetColumnvalues event not assigned");
            }
        }

        //Group Panel delete clicked
        private void OnDeleteButtonClick(object sender, NumericDateGroupEventArgs e)
        {
            NumericDateGroupUC groupUserControl = (NumericDateGroupUC)sender;
            // The last remaining panel is cleared instead of removed, so deleting never leaves the
            // list empty.
            if (GroupPanelCollection.Count == 1)
            {
                groupUserControl.clearUC();
                return;
            }

            // Detached before shifting, while its Top still holds the old position; only panels
            // strictly below it move up by its height plus the gap, so it does not move itself.
            pnlGroups.Controls.Remove(groupUserControl);

            //store Group Rule Panel Top value before removing it.
            OffSetGroupPanelsFromPosition(groupUserControl.Top, (groupUserControl.Height + 4) * -1);

            // The entry is removed by the panel's UCGuid, then the panel is disposed because it is
            // no longer displayed.
            GroupPanelCollection.Remove(groupUserControl.UCGuid);
            groupUserControl.Dispose();
        }

        public void ClearCollection()
        {
            // Loops over the dictionary without changing it, and clears it only after every panel
            // has been removed and disposed.
            foreach (var item in GroupUCList())
            {
                pnlGroups.Controls.Remove(item);
                item.Dispose();
            }
            GroupPanelCollection.Clear();
        }

        //reassign Group Rule Panel Top values
        private void OffSetGroupPanelsFromPosition(int FromYValue, int offset)
        {
            // Shifts only panels whose Y is strictly greater than FromYValue; a positive offset
            // opens a gap and a negative one closes it.
            var groupRangesBefore = sortedGroupPanelCollection().Where(entry => entry.Value.Location.Y > FromYValue);
            foreach (var entry in groupRangesBefore)
            {
                NumericDateGroupUC populatedGroupPanel = entry.Value;
                populatedGroupPanel.Top = populatedGroupPanel.Location.Y + offset;
            }
        }

        //Add button on Group rule range panel clicked
        private void OnAddButtonClick(object sender, NumericDateGroupEventArgs e)
        {
            //new emptpy Group Rule Panel created with add to button clicked Group Rule Panel object added
            NumericDateGroupUC newUC = AddGroupRulePanel(null, null, (NumericDateGroupUC)sender);
            // The new blank panel is inserted directly below the clicked one and gets focus.
            newUC.SetOperatorFocus();
        }
        #endregion
        #region Create groups from assigned values

        // assign the group just from the min  and max of number of groups. The range is divided by number of equal size groups
        public List<NumericDateGroup> CreateEqualGroupsByRange(int noOfGroups, object minValue, object maxValue)
        {
            // Column types other than Numeric, Date and DateTime get an empty list.
            var numericDateGroupList = new List<NumericDateGroup>();

            if (SourceFactColumn.DataType == Quest.Analytics.Model.Enums.DataType.Numeric) //create NumericDate for numeric type value
            {
                // A value whose string form is "null" is treated as 0.
                double min = Convert.ToDouble((Convert.ToString(minValue) == "null") ? 0 : minValue);
                double max = Convert.ToDouble((Convert.ToString(maxValue) == "null") ? 0 : maxValue);

                // The step is the span divided by the group count, rounded with Math.Round's
                // default to-even midpoint rule. For example, min 0, max 100 and 4 groups give a
                // step of 25.
                double noOfUnits = Math.Round(Convert.ToDouble((max - min) / noOfGroups));
                double maxRange = 0;
                for (int i = 1; i <= noOfGroups; i++)
                {
                    var numericGroup = new NumericDateGroup();

                    numericGroup.GroupFactColumn = SourceFactColumn;
                    numericGroup.RuleType = NumericDateGroup.RuleTypes.Range;

                    // Boundaries chain, with each MinValue taken from the previous MaxValue.
                    // Tracing the example: group 1 runs from 0 to 26 (min + step + 1), group 2
                    // from 26 to 51, group 3 from 51 to 76 and the last from 76 to 101. With a
                    // single group only this first branch runs.
                    if (i == 1)
                    {
                        numericGroup.MinValue = min.ToString();
                        maxRange = Math.Round(min + noOfUnits + 1);
                        numericGroup.MaxValue = maxRange.ToString();
                    }
                    else if (i == noOfGroups)
                    {
                        numericGroup.MinValue = maxRange.ToString();
                        maxRange = Math.Round(max + 1);     //add 1  so that max is actually part of the last group 
                        numericGroup.MaxValue = maxRange.ToString();
                    }
                    else
                    {
                        numericGroup.MinValue = maxRange.ToString();
                        maxRange = Math.Round(maxRange + noOfUnits);
                        numericGroup.MaxValue = maxRange.ToString();
                    }

                    // The name spells out the half-open range, with the minimum included and the
                    // maximum excluded.
                    numericGroup.GroupName = String.Format(">= {0} and < {1}", numericGroup.MinValue, numericGroup.MaxValue);
                    numericDateGroupList.Add(numericGroup);
                }
            }
            else if (SourceFactColumn.DataType == Quest.Analytics.Model.Enums.DataType.Date || SourceFactColumn.DataType == Quest.Analytics.Model.Enums.DataType.DateTime)//create NumericDate for date type value
            {
                // When ToDateTime yields null, DateTime.MinValue is used in its place.
                DateTime? minDate = minValue.ToString().ToDateTime()!= null? minValue.ToString().ToDateTime().GetValueOrDefault(DateTime.MinValue) :DateTime.MinValue;
                DateTime? maxDate = maxValue.ToString().ToDateTime() != null ? maxValue.ToString().ToDateTime().GetValueOrDefault(DateTime.MinValue) : DateTime.MinValue;

                TimeSpan dateDifference = maxDate.Value.Subtract(minDate.Value);
                // Holds the whole span in ticks. Integer division by noOfGroups drops any
                // remainder before the decimal conversion, so Math.Round has nothing left to
                // round.
                long OneSegmentDifference = dateDifference.Ticks;

                decimal noOfUnits = Math.Round((decimal)(OneSegmentDifference / noOfGroups));

                DateTime? maxRange = minDate;

                for (int i = 1; i <= noOfGroups; i++)
                {
                    var numericGroup = new NumericDateGroup();

                    numericGroup.GroupFactColumn = SourceFactColumn;
                    numericGroup.RuleType = NumericDateGroup.RuleTypes.Range;

                    // For example, a 10-day span split into 5 groups steps 2 days per group,
                    // starting at minDate; the last group's end ignores the stepping.
                    if (i == 1)
                    {
                        numericGroup.MinValue = minDate.toDisplayString(true);
                        maxRange = minDate.Value.AddTicks(Convert.ToInt64(noOfUnits));
                        numericGroup.MaxValue = maxRange.toDisplayString(true);
                    }
                    else if (i == noOfGroups)
                    {
                        numericGroup.MinValue = maxRange.toDisplayString(true);
                        // The last group ends one day after maxDate, regardless of where the tick
                        // stepping reached.
                        maxRange = maxDate.Value.AddDays(1);     //add 1  so that max is actually part of the last group 
                        numericGroup.MaxValue = maxRange.toDisplayString(true);
                    }
                    else
                    {
                        numericGroup.MinValue = maxRange.toDisplayString(true);
                        maxRange = maxRange.Value.AddTicks(Convert.ToInt64(noOfUnits));
                        numericGroup.MaxValue = maxRange.toDisplayString(true);
                    }

                    numericGroup.GroupName = String.Format(">= {0} and < {1}", numericGroup.MinValue, numericGroup.MaxValue);
                    numericDateGroupList.Add(numericGroup);
                }
            }

            return numericDateGroupList;
        }

        /// <summary>
        /// Disposes the designer components when disposing; child controls, including the panels in
        /// pnlGroups, go through the base control's disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer layout: a single auto-scrolling pnlGroups, docked to fill the control, hosts
        /// every rule panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlGroups = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlGroups
            // 
            this.pnlGroups.AutoScroll = true;
            this.pnlGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGroups.Location = new System.Drawing.Point(0, 0);
            this.pnlGroups.Margin = new System.Windows.Forms.Padding(15, 10, 3, 3);
            this.pnlGroups.Name = "pnlGroups";
            this.pnlGroups.Size = new System.Drawing.Size(429, 332);
            this.pnlGroups.TabIndex = 11;
            // 
            // NumericGroupCollectionUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGroups);
            this.Name = "NumericGroupCollectionUC";
            this.Size = new System.Drawing.Size(429, 332);
            this.ResumeLayout(false);
        }
    }
}
