using Quest.Toad.Db;

namespace Quest.WorkflowUI.ViewModels
{
    /// <summary>
    /// A workbook variable (a bind parameter shared by the workflows): its name and value, whether
    /// the user changed it, whether the selected workflow uses it, and whether its workflows give it
    /// different data types.
    /// </summary>
    public class VariablesItemViewModel : BaseExpanderItemViewModel
    {
        private bool isModified;
        private bool highlight;

        public VariablesItemViewModel(IToadDataParameter variable)
            : base(null)
        {
            Variable = variable;
        }

        public IToadDataParameter Variable { get; private set; }

        public string Name
        {
            get { return Variable.ParameterName; }
        }

        public object Value
        {
            get { return Variable.Value; }
            set
            {
                if (Equals(Variable.Value, value))
                    return;
                Variable.Value = value;
                IsModified = true;
                NotifyPropertyChanged("Value");
                NotifyPropertyChanged("ValueLink");
            }
        }

        /// <summary>The value as shown in the list (empty for no value).</summary>
        public string ValueLink
        {
            get { return Variable.Value == null ? string.Empty : Variable.Value.ToString(); }
        }

        public bool IsModified
        {
            get { return isModified; }
            set
            {
                isModified = value;
                NotifyPropertyChanged("IsModified");
            }
        }

        public bool Highlight
        {
            get { return highlight; }
            set
            {
                highlight = value;
                NotifyPropertyChanged("Highlight");
            }
        }

        /// <summary>
        /// Takes the data type of the workflows' parameter of this name; when more than one
        /// workflow parameter matches with different types, the variable is marked in conflict.
        /// </summary>
        public void SetDbType(IToadDataParameter parameter, bool single)
        {
            if (parameter != null && parameter.Parameter != null && Variable.Parameter != null)
            {
                Variable.Parameter.DbType = parameter.Parameter.DbType;
            }
            Variable.IsDataTypeConflict = !single;
            NotifyPropertyChanged("Variable");
        }

        /// <summary>
        /// Called by the variables list on each status pass: the value may have been changed by
        /// a workflow run, so the shown name and value are read again.
        /// </summary>
        public void CheckShareStatuses()
        {
            NotifyPropertyChanged("Name");
            NotifyPropertyChanged("Value");
            NotifyPropertyChanged("ValueLink");
        }
    }
}
