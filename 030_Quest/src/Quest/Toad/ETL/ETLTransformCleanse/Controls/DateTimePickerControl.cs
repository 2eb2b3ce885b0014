/*
 * A date-filter editor: a popup container edit whose dropdown holds three tabs, with a list of
 * standard relative ranges, a checked list of distinct dates supplied by the caller, and a month
 * calendar. Picking a standard range or a calendar date fills listDateOperatorValues and closes
 * the popup, while checked distinct dates are collected only when the popup reports its result.
 * DateOperatorValues reads those values back, rebuilding them from the editor text when the list
 * is empty, and writes them by showing a label or checking matching distinct items. Standard
 * labels are translated through Global.GetString and mapped to and from "calendar__gregorian__"
 * keys by their position in EnglishDateLabels.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.ETL.ETLTransformCleanse.Controls
{
    public class DateTimePickerControl : BaseUserControl
    {
        GroupColumnConditionControl parentControl;
        /// <summary>
        /// Text returned to the editor by popupContainerEdit1_QueryResultValue: the translated
        /// label for the standard tab, the date string for the calendar, a checked count or a
        /// separator-joined list for the distinct tab.
        /// </summary>
        string selectedValue;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        /// <summary>
        /// Created eagerly so the ContainerControl property can hand it out before or after it is
        /// attached as the editor's popup.
        /// </summary>
        private PopupContainerControl containerControl = new PopupContainerControl();
        private XtraTabControl tabControl = new XtraTabControl();
        private ListBoxControl listStandardValues = new ListBoxControl();
        private CheckedListBoxControl checkedListDistinctValues = new CheckedListBoxControl();
        private System.Windows.Forms.MonthCalendar monthCalender = new System.Windows.Forms.MonthCalendar();
        /// <summary>
        /// Operator values handed out by DateOperatorValues; each selection clears it first, so it
        /// holds only the latest choice, and GetOperatorValues may replace it with a new list.
        /// </summary>
        List<string> listDateOperatorValues = new List<string>();

        public DateTimePickerControl(GroupColumnConditionControl grouoColumnParentControl)
        {
            // Must run first: it creates popupContainerEdit1, which CreateTabbedPopUpContainer
            // configures, so swapping these calls would throw a null reference.
            InitializeComponent();
            parentControl = grouoColumnParentControl;
            CreateTabbedPopUpContainer();
            PopulateDefaultDateTimeRange();
        }

        /// <summary>
        /// Populate distinct dates on load of the Distinct values tab of the popup.
        /// </summary>
        public void PopulateDistinctDates(object[] distinctDates, bool allRowsLoaded = false)
        {
            // Clearing before AddRange replaces any earlier set rather than appending to it.
            checkedListDistinctValues.Items.Clear();
            checkedListDistinctValues.Items.AddRange(distinctDates);
        }

        /// <summary>
        /// The popup panel holding the tab control, exposed so callers can reach the tabs and
        /// lists.
        /// </summary>
        public PopupContainerControl ContainerControl
        {
            get { return containerControl; }
        }

        /// <summary>
        /// Reading derives values from the current selection or editor text; assigning shows them
        /// in the editor and list.
        /// </summary>
        public string[] DateOperatorValues
        {
            get
            {
                return GetOperatorValues();
            }

            set
            {
                SetDateOperatorValues(value);
            }
        }

        /// <summary>
        /// This method creates a popup container which has tabs in it and attaches it to the editor.
        /// </summary>
        private void CreateTabbedPopUpContainer()
        {
            // With no close button the popup is closed by the selection handlers or by the editor
            // itself.
            popupContainerEdit1.Properties.ShowPopupCloseButton = false;
            popupContainerEdit1.Properties.PopupSizeable = false;

            listStandardValues.Dock = DockStyle.Fill;
            listStandardValues.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.listStandardValues.SelectedIndexChanged += new System.EventHandler(this.listStandardValues_SelectedIndexChanged);

            checkedListDistinctValues.Dock = DockStyle.Fill;
            checkedListDistinctValues.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // This handler only records the checked count, so selectedValue becomes non-empty and
            // the result query will collect the checked values.
            this.checkedListDistinctValues.SelectedIndexChanged += new System.EventHandler(this.checkedListDistinctValues_SelectedIndexChanged);

            monthCalender.ShowToday = monthCalender.ShowTodayCircle = false;
            this.monthCalender.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalender_DateSelected);
            this.monthCalender.Dock = System.Windows.Forms.DockStyle.Fill;

            XtraTabPage standardDilationTabContainer = new XtraTabPage();
            XtraTabPage distinctValuesTabContainer = new XtraTabPage();
            XtraTabPage calendarTabContainer = new XtraTabPage();

            // The tab order matters: GetDistinctDateOperatorValues recognises the Distinct tab
            // only as index 1.
            standardDilationTabContainer.Text = (Global.GetString("Standard"));
            distinctValuesTabContainer.Text = (Global.GetString("Distinct"));
            calendarTabContainer.Text = (Global.GetString("Calendar"));

            standardDilationTabContainer.Controls.Add(listStandardValues);
            distinctValuesTabContainer.Controls.Add(checkedListDistinctValues);
            calendarTabContainer.Controls.Add(monthCalender);

            tabControl.TabPages.Add(standardDilationTabContainer);
            tabControl.TabPages.Add(distinctValuesTabContainer);
            tabControl.TabPages.Add(calendarTabContainer);
            
            tabControl.Dock = DockStyle.Fill;

            containerControl.Controls.Add(tabControl);
            // The size is fixed because PopupSizeable is off, so the user cannot enlarge the
            // popup.
            containerControl.Size = new System.Drawing.Size(230, 190);
            this.popupContainerEdit1.Properties.PopupControl = containerControl;
        }

        private void PopulateDefaultDateTimeRange()
        {
            listStandardValues.Items.Clear();
            listStandardValues.Items.AddRange(GetDateTimeRange());
        }

        /// <summary>
        /// The untranslated labels, in the order of GetDateTimeRange.
        /// </summary>
        private static readonly string[] EnglishDateLabels = { "Today", "Yesterday", "Current week", "Last week",
            "Last 7 days", "Last 15 days", "Last 30 days", "Current month", "Last month", "Current quarter",
            "Last quarter", "Current year", "Last year" };

        /// <summary>
        /// Builds a new array on each call, in the same order as EnglishDateLabels;
        /// MapConstantsForDate and IsStandardDate depend on that alignment.
        /// </summary>
        private string[] GetDateTimeRange()
        {
            string[] dateTimeRange = {   Global.GetString("Today"), Global.GetString("Yesterday"),
                                Global.GetString("Current week"),Global.GetString("Last week"),Global.GetString("Last 7 days"),Global.GetString("Last 15 days"),
                                Global.GetString("Last 30 days"),Global.GetString("Current month"),Global.GetString("Last month"),Global.GetString("Current quarter"),
                                 Global.GetString("Last quarter"),Global.GetString("Current year"),Global.GetString("Last year")};
            return dateTimeRange;
        }

        private void listStandardValues_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            listDateOperatorValues.Clear();
            selectedValue = listStandardValues.SelectedItem.ToString();
            // For example, picking "Last week" stores the value of
            // Global.GetString("calendar__gregorian__last_week__") as the single operator value.
            listDateOperatorValues.Add(MapConstantsForDate(selectedValue));
            this.popupContainerEdit1.ClosePopup();
        }

        /// <summary>
        /// Turns a displayed label into its constant string; any text it does not recognise falls
        /// back to the Today constant.
        /// </summary>
        private string MapConstantsForDate(string selectedDateConstant)
        {
            string dateConstant;

            // A translated label is first turned back into its English label by its position in
            // GetDateTimeRange, so the switch can compare the raw English labels.
            int labelIndex = Array.IndexOf(GetDateTimeRange(), selectedDateConstant);
            // For example, the translated "Last 7 days" is found at index 4 and becomes
            // EnglishDateLabels[4]; when nothing matches, IndexOf gives -1 and the text is left as
            // it is.
            if (labelIndex >= 0) selectedDateConstant = EnglishDateLabels[labelIndex];
            switch (selectedDateConstant)
            {
                case "Today":
                    dateConstant = Global.GetString("calendar__gregorian__today__");
                    break;
                case "Yesterday":
                    dateConstant = Global.GetString("calendar__gregorian__yesterday__");
                    break;
                case "Current week":
                    dateConstant = Global.GetString("calendar__gregorian__current_week__");
                    break;
                case "Last week":
                    dateConstant = Global.GetString("calendar__gregorian__last_week__");
                    break;
                case "Last 7 days":
                    dateConstant = Global.GetString("calendar__gregorian__last_7_days__");
                    break;
                case "Last 15 days":
                    dateConstant = Global.GetString("calendar__gregorian__last_15_days__");
                    break;
                case "Last 30 days":
                    dateConstant = Global.GetString("calendar__gregorian__last_30_days__");
                    break;
                case "Current month":
                    dateConstant = Global.GetString("calendar__gregorian__current_month__");
                    break;
                case "Last month":
                    dateConstant = Global.GetString("calendar__gregorian__last_month__");
                    break;
                case "Current quarter":
                    dateConstant = Global.GetString("calendar__gregorian__current_quarter__");
                    break;

                case "Last quarter":
                    dateConstant = Global.GetString("calendar__gregorian__last_quarter__");
                    break;
                case "Current year":
                    dateConstant = Global.GetString("calendar__gregorian__current_year__");
                    break;

                case "Last year":
                    dateConstant = Global.GetString("calendar__gregorian__last_year__");
                    break;

                // Reached by any unrecognised text, such as typed free text that contains a label
                // as a substring.
                default:
                    dateConstant = Global.GetString("calendar__gregorian__today__");
                    break;
            }
            return dateConstant;
        }

        private void checkedListDistinctValues_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stores only the count, for example "2"; even "0" is non-empty, so the result query
            // still runs and the real values are built in GetDistinctDateOperatorValues.
            selectedValue = checkedListDistinctValues.CheckedItems.Count.ToString();
        }

        private void monthCalender_DateSelected(object sender, System.EventArgs e)
        {
            listDateOperatorValues.Clear();
            // The date is kept as DateTime.ToString text in the current culture's format, not
            // mapped to a constant.
            selectedValue = this.monthCalender.SelectionStart.ToString();
            listDateOperatorValues.Add(selectedValue);
            this.popupContainerEdit1.ClosePopup();
        }

        #region Filter Pop-up events

        #region TEXT PopUp events
        /// <summary>
        /// Supplies the editor value when the popup closes; with nothing selected the editor keeps
        /// its current value.
        /// </summary>
        private void popupContainerEdit1_QueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            if (string.IsNullOrEmpty(selectedValue) == true || e == null) return;
            // Must run before the assignment because, on the Distinct tab, it rewrites
            // selectedValue with the checked values.
            GetDistinctDateOperatorValues();
            e.Value = selectedValue;
        }

        private void GetDistinctDateOperatorValues()
        {
            // Index 1 is the Distinct tab by the order pages were added; on the other tabs the
            // values already set by their handlers stand.
            if (this.tabControl.SelectedTabPageIndex == 1)
            {
                selectedValue = string.Empty;
                listDateOperatorValues.Clear();
                foreach (CheckedListBoxItem item in this.checkedListDistinctValues.CheckedItems)
                {
                    listDateOperatorValues.Add(item.Value.ToString());
                    // Each value is followed by the separator, so checking A and B yields A,
                    // separator, B, separator, with a trailing separator.
                    selectedValue += item.Value.ToString() + Global.GetString(",");
                }
            }
        }

        /// <summary>
        /// Returns the cached list when it has values; when it is empty, it derives them from the
        /// editor text in one of three ways.
        /// </summary>
        private string[] GetOperatorValues()
        {
            if (listDateOperatorValues.Count == 0)
            {
                if (this.popupContainerEdit1.Text.Contains(","))
                {
                    // Splits on a literal comma; a trailing comma leaves an empty last element, so
                    // "A,B," gives "A", "B" and "".
                    listDateOperatorValues = this.popupContainerEdit1.Text.Split(',').ToList<string>();
                    return listDateOperatorValues.ToArray();
                }
                else if(IsStandardDate(this.popupContainerEdit1.Text))
                {
                    // Text containing a standard label, English or translated, is mapped back to
                    // its constant.
                    listDateOperatorValues.Add(MapConstantsForDate(this.popupContainerEdit1.Text));
                    return listDateOperatorValues.ToArray();
                }
                else
                {
                    // Any other text passes through unchanged as a single value.
                    listDateOperatorValues.Add(this.popupContainerEdit1.Text);
                    return listDateOperatorValues.ToArray();
                }
            }
            else
                return listDateOperatorValues.ToArray();
            
        }

        /// <summary>
        /// Reads arrayValues[0] without a check, so a null or empty array throws here.
        /// </summary>
        private void SetDateOperatorValues(string[] arrayValues)
        {
            if (arrayValues[0].Contains("calendar__gregorian"))
            {
                // A constant value is shown as its translated label rather than as the raw key.
                this.popupContainerEdit1.Text = MapDateConstants(arrayValues[0]);
            }
            else 
            {
                // Every item is compared by ToString with every value; matching items are checked,
                // and unmatched items keep their current state rather than being unchecked.
                for (int index = 0; index < checkedListDistinctValues.Items.Count; index++)
                {
                    foreach (string opValue in arrayValues)
                    {
                        if (checkedListDistinctValues.Items[index].ToString() == opValue)
                        {
                            checkedListDistinctValues.SetItemCheckState(index, CheckState.Checked);
                        }
                    }
                }
                // The editor shows all given values joined by the translated separator, whether or
                // not they matched an item.
                this.popupContainerEdit1.Text = String.Join(Global.GetString(","), arrayValues);
            }
        }

        private bool IsStandardDate(string standardRange)
        {
            // A substring test, so any text containing one of the labels counts as a standard
            // date.
            return ContainsAny(standardRange, EnglishDateLabels) || ContainsAny(standardRange, GetDateTimeRange());
        }

        private bool ContainsAny(string dateType, params string[] standardDateTypes)
        {
            // Returns true at the first label found inside dateType and false when none is found
            // or the list is empty.
            foreach (string str in standardDateTypes)
            {
                if (dateType.Contains(str))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The reverse of MapConstantsForDate: matches the raw constant keys, not their
        /// translations, and falls back to the translated Today label.
        /// </summary>
        private string MapDateConstants(string dateConstant)
        {

            switch (dateConstant)
            {
                case "calendar__gregorian__today__":
                    return Global.GetString("Today");

                case "calendar__gregorian__yesterday__":
                    return Global.GetString("Yesterday");

                case "calendar__gregorian__current_week__":
                    return Global.GetString("Current week");

                case "calendar__gregorian__last_week__":
                    return Global.GetString("Last week");

                case "calendar__gregorian__last_7_days__":
                    return Global.GetString("Last 7 days");

                case "calendar__gregorian__last_15_days__":
                    return Global.GetString("Last 15 days");

                case "calendar__gregorian__last_30_days__":
                    return Global.GetString("Last 30 days");

                case "calendar__gregorian__current_month__":
                    return Global.GetString("Current month");

                case "calendar__gregorian__last_month__":
                    return Global.GetString("Last month");

                case "calendar__gregorian__current_quarter__":
                    return Global.GetString("Current quarter");

                case "calendar__gregorian__last_quarter__":
                    return Global.GetString("Last quarter");

                case "calendar__gregorian__current_year__":
                    return Global.GetString("Current year");

                case "calendar__gregorian__last_year__":
                    return Global.GetString("Last year");

                default:
                    return Global.GetString("Today");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Disposing all controls created dynamically
        /// </summary>
        private void DisposeControls()
        {
            // Any exception during disposal is swallowed, so Dispose still reaches base.Dispose.
            try
            {
                this.listStandardValues.Dispose();
                this.checkedListDistinctValues.Dispose();
                this.monthCalender.Dispose();
                // Each tab page is disposed before the tab control that holds them.
                foreach (XtraTabPage xTabPage in this.tabControl.TabPages)
                {
                    xTabPage.Dispose();
                }

                this.tabControl.Dispose();
                this.popupContainerEdit1.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Leaves e.Cancel untouched, so opening the popup is never cancelled here.
        /// </summary>
        private void popupContainerEdit1_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // The popup parts are created in code rather than added to components, so they are
                // disposed here explicitly, and only when disposing is true.
                DisposeControls();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            ((System.ComponentModel.ISupportInitialize)(popupContainerEdit1.Properties)).BeginInit();
            SuspendLayout();
            // 
            // popupContainerEdit1
            // 
            popupContainerEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(popupContainerEdit1, "");
            helpTopicProvider.SetHelpTopic(popupContainerEdit1, "");
            popupContainerEdit1.Location = new System.Drawing.Point(0, 0);
            popupContainerEdit1.Name = "popupContainerEdit1";
            popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            popupContainerEdit1.Size = new System.Drawing.Size(188, 20);
            popupContainerEdit1.TabIndex = 0;
            popupContainerEdit1.QueryResultValue += new QueryResultValueEventHandler(popupContainerEdit1_QueryResultValue);
            popupContainerEdit1.QueryPopUp += new CancelEventHandler(popupContainerEdit1_QueryPopUp);
            // 
            // DateTimePickerControl
            // 

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(popupContainerEdit1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DateTimePickerControl";
            Size = new System.Drawing.Size(188, 19);
            ((System.ComponentModel.ISupportInitialize)(popupContainerEdit1.Properties)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
