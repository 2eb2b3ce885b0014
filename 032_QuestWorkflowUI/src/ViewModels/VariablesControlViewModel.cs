/*
 * Keeps an expander list of workbook variables in step with the workbook's parameters and lets the
 * user edit them in a dialog. CheckShareStatuses reads the current parameter array and, through
 * Global.BeginInvoke, rebuilds ItemList: it removes items whose parameter is gone, adds items for
 * new parameters, and refreshes each item's data type and highlight. AddNewItem fills a new item
 * from values saved with the workbook file, then drops that saved entry. ShowVariablesDialog
 * copies the items into a DataTable, shows the edit form, and on OK writes the edited rows back
 * onto the same parameter objects.
 */
namespace Quest.WorkflowUI.ViewModels
{
    using Quest.Toad;
    using Quest.Toad.Db;
    using Quest.Toad.Util;
    using Quest.Toad.VirtualViews;
    using Quest.Toad.WPFCommon;
    using Quest.WorkflowEngine;
    using Quest.WorkflowInterface;
    using Quest.WorkflowUI.Common;
    using Quest.WorkflowUI.ViewModels;
    using Quest.WorkflowUI.ViewModels.Share;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Input;
    public class VariablesControlViewModel : BaseExpanderViewModel
    {
        /// <summary>
        /// Holds variable values saved with the workbook; AddNewItem consumes its entries and
        /// UpdateVariables marks it modified.
        /// </summary>
        private IWorkbookVariables _workbookVariables;
        private ICommand showDialogCommand;
        public IWorkbookVariables WorkbookVariables
        {
            get
            {
                return _workbookVariables;
            }
            set
            {
                _workbookVariables = value;
            }
        }

        public VariablesControlViewModel(IWorkbookVariables workbookVariables)
        {
            _workbookVariables = workbookVariables;
        }

        public ICommand ShowDialogCommand
        {
            get
            {
                if (showDialogCommand == null)
                {
                    // The command is created once and cached; its parameter is ignored and the
                    // dialog opens with no preselected row.
                    showDialogCommand = new VMCommand((p) =>
                    {
                        ShowVariablesDialog(false);
                    });
                }
                return showDialogCommand;
            }
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK. When useSelectedRow is true,
        /// SelectedVariable must not be null, because its Parameter is read directly.
        /// </summary>
        public bool ShowVariablesDialog(bool useSelectedRow)
        {
            using (WorkbookVariablesForm dialog = new WorkbookVariablesForm())
            {
                DataTable dt = ToDataTable(Variables);
                // The prompt-on-run option is shown in the dialog but saved back to the global
                // setting only on OK, so Cancel leaves it unchanged.
                dialog.PromptOnRun = WorkflowSetting.Instance.PromptVariablesDialog;
                if (dialog.ShowDialog(dt, useSelectedRow ? SelectedVariable.Parameter : null) == System.Windows.Forms.DialogResult.OK)
                {
                    WorkflowSetting.Instance.PromptVariablesDialog = dialog.PromptOnRun;
                    UpdateVariables(dt);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// UpdateVariables reads these column names back. "Ref" stores the parameter object itself
        /// so each edited row can be mapped back to its source. Used entries are joined with "; ",
        /// so ["A","B"] becomes "A; B".
        /// </summary>
        private DataTable ToDataTable(IToadDataParameter[] variables)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Ref", typeof(IToadDataParameter));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Comment", typeof(string));
            dt.Columns.Add("DataTypeString", typeof(string));
            dt.Columns.Add("Value", typeof(object));
            dt.Columns.Add("Used", typeof(string));
            foreach (IToadDataParameter var in variables)
            {
                dt.Rows.Add(var, var.Parameter.ParameterName, var.Description, var.Parameter.DbType, var.Parameter.Value, string.Join("; ", var.Used));
            }
            return dt;
        }

        /// <summary>
        /// A row whose Ref is not a parameter is skipped. Every other row is written back and marks
        /// the workbook modified, even if nothing in it changed. DataTypeString must be a DbType
        /// name, or Enum.Parse throws.
        /// </summary>
        private void UpdateVariables(DataTable variables)
        {
            foreach (DataRow dr in variables.Rows)
            {
                if (dr["Ref"] is IToadDataParameter)
                {
                    (dr["Ref"] as IToadDataParameter).Description = dr["Comment"]?.ToString();
                    (dr["Ref"] as IToadDataParameter).Parameter.DbType = (DbType)Enum.Parse(typeof(DbType), dr["DataTypeString"].ToString());
                    (dr["Ref"] as IToadDataParameter).Parameter.Value = dr["Value"];
                    _workbookVariables.SetModified(true);
                }
            }
        }

        public override string ExpanderHeader
        {
            get
            {
                // For 1 item this gives "Variables (1 variable)", and for 3 items "Variables (3
                // variables)". The "no" text built for 0 items is replaced by an empty string
                // below, so an empty list shows just "Variables".
                var itemsFormatString = string.Format(" ({0} variable{1})", ItemList.Count == 0 ? "no" : ItemList.Count.ToString(), ItemList.Count == 1 ? "" : "s");
                if (ItemList.Count == 0)
                {
                    itemsFormatString = "";
                }
                return string.Format("Variables{0}", itemsFormatString);
            }
        }

        /// <summary>
        /// Any exception is logged here rather than passed to the caller.
        /// </summary>
        public void CheckShareStatuses()
        {
            try
            {
                IToadDataParameter[] parArray = WorkbookViewModel.WorkbookMainModel.Parameters;
                if (parArray != null)
                {
                    Global.BeginInvoke((Action)(() =>
                    {
                        // The check runs before UpdateItemList changes the list, so the expander
                        // body is opened only when the set of parameters differs and is not empty.
                        bool needsUpdate = IsUpdateNeeded(parArray);

                        if (needsUpdate && parArray.Length > 0)
                        {
                            IsBodyVisible = true;
                        }

                        UpdateItemList(parArray);

                        NotifyPropertyChanged("ExpanderHeader");
                        NotifyPropertyChanged("ItemList");
                    }));
                }
                NotifyPropertyChanged("ExpanderHeader");
                NotifyPropertyChanged("IsItemListEmpty");
                foreach (VariablesItemViewModel itm in ItemList)
                {
                    itm.CheckShareStatuses();
                }
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex, "Error when check variables status.");
            }
        }

        public VariablesItemViewModel SelectedItem { get; set; }

        /// <summary>
        /// Saved values are applied once, because the entry is removed after use. IsModified is
        /// reset since these loaded values are not user edits.
        /// </summary>
        protected override void AddNewItem(BaseExpanderItemViewModel item)
        {
            VariablesItemViewModel vvm = item as VariablesItemViewModel;
            if (vvm != null)
            {
                base.AddNewItem(vvm);
                string name = vvm.Variable.ParameterName;
                IVariableFromFile vff = WorkbookVariables.GetVariable(name);
                if (vff != null)
                {
                    vvm.Variable.Description = vff.Description;
                    vvm.Value = vff.Value;
                    vvm.IsModified = false;
                    WorkbookVariables.RemoveVariable(name);
                }
            }
        }

        /// <summary>
        /// Membership is decided by Contains, which uses each parameter's equality. If any step
        /// throws, the whole list is cleared rather than left partly updated.
        /// </summary>
        private void UpdateItemList(IToadDataParameter[] parArray)
        {
            try
            {
                // remove variables that are no longer present
                VariablesItemViewModel[] variablesToRemove = ItemList.Select(x => x as VariablesItemViewModel).Where(x => { return !parArray.Contains(x.Variable); }).ToArray();
                foreach (VariablesItemViewModel vvm in variablesToRemove)
                {
                    RemoveItem(vvm);
                }
                // add new variables to the view models
                IEnumerable<IToadDataParameter> newParameters = parArray.Where(x => { return !ItemList.Select(y => (y as VariablesItemViewModel).Variable).Contains(x); });
                foreach (IToadDataParameter par in newParameters)
                {
                    AddNewItem(new VariablesItemViewModel(par));
                }
                foreach (BaseExpanderItemViewModel item in ItemList)
                {
                    IEnumerable<IToadDataParameter> foundParameters = parArray.Where(x => { return x.Equals((item as VariablesItemViewModel).Variable); });
                    (item as VariablesItemViewModel).SetDbType(foundParameters.FirstOrDefault(), foundParameters.Count() == 1);
                    // When there is no selected-parameter list, each item keeps its previous
                    // highlight.
                    if (WorkbookViewModel.WorkbookMainModel.SelectedWorkflowParameters != null)
                    {
                        (item as VariablesItemViewModel).Highlight = WorkbookViewModel.WorkbookMainModel.SelectedWorkflowParameters.Contains((item as VariablesItemViewModel).Variable);
                    }
                }
            }
            catch
            {
                ItemList.Clear();
            }
        }

        /// <summary>
        /// Returns true when the counts differ or any parameter matches other than exactly one
        /// item. For example, with 2 parameters and 2 items that both wrap the first parameter,
        /// that parameter matches 2 items, so the result is true.
        /// </summary>
        private bool IsUpdateNeeded(IToadDataParameter[] parArray)
        {
            if (parArray.Length != ItemList.Count)
            {
                return true;
            }
            foreach (IToadDataParameter variable in parArray)
            {
                if (ItemList.Where(x => (x as VariablesItemViewModel).Variable.Equals(variable)).Count() != 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a new array on each call and assumes every item is a VariablesItemViewModel.
        /// </summary>
        public IToadDataParameter[] Variables
        {
            get
            {
                return ItemList.Select(x => (x as VariablesItemViewModel).Variable).ToArray();
            }
        }

        /// <summary>
        /// Null when no item is selected.
        /// </summary>
        public IToadDataParameter SelectedVariable
        {
            get
            {
                return SelectedItem?.Variable;
            }
        }
    }
}
