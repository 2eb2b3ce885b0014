using System.Collections.Generic;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Sequence
{
    /// <summary>
    /// SequenceEditData
    /// </summary>
    public class SequenceEditData : ObjectSelectionData
    {
        private string name;
        private string resetByQuerySql;

        /// <summary>
        /// Kept so the SQL builders can reach its Connection when producing the create or alter
        /// script.
        /// </summary>
        private readonly ITrl parentTrl;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceEditData"/> class.
        /// </summary>
        public SequenceEditData(ITrl parentTrl) : base(parentTrl, false)
        {
            // Properties starts as a default set so error checks and SQL building always have an
            // object when not replaced later.
            this.Properties=new SequenceProperties();
            this.parentTrl = parentTrl;
        }
        /// <summary>
        /// 获取或设置相应的值。
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get => name;
            set
            {
                name = value;
                // Raised so bound controls using OnPropertyChanged update at once.
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public SequenceProperties Properties { get; set; }

        /// <summary>
        /// 获取或设置相应的值。
        /// </summary>
        /// <value>
        /// The reset by query sql.
        /// </value>
        public string ResetByQuerySql
        {
            get => resetByQuerySql;
            set
            {
                resetByQuerySql = value;
                // Notifies bindings such as the query editor text so both sides stay in step.
                OnPropertyChanged("ResetByQuerySql");
            }
        }

        /// <summary>
        /// Gets the error message list.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<ErrorInfo> GetErrorMessageList()
        {
            List<ErrorInfo> errorList = new List<ErrorInfo>();
            // Base errors come first, so they appear ahead of the name and parameter errors in the
            // returned list.
            errorList.AddRange(base.GetErrorMessageList());

            // Null and empty names are both reported; a name of only spaces passes this check.
            if (string.IsNullOrEmpty(Name))
            {
                errorList.Add(new ErrorInfo
                {
                    PropertyName = "Name",
                    Title = "Missing sequence name",
                    Message = "You need to enter a sequence name."
                });
            }
            // Any non-empty parameter message from Properties is passed on as an error under
            // "Parameter".
            if (!string.IsNullOrEmpty(Properties.SequenceParameterError))
            {
                errorList.Add(new ErrorInfo
                {
                    PropertyName = "Parameter",
                    Title = "Sequence parameter has error",
                    Message = Properties.SequenceParameterError
                });
            }
            return errorList;
        }

        /// <summary>
        /// Gets the create SQL.
        /// </summary>
        /// <returns></returns>
        public override string GetCreateSql()
        {
            SAPHanaSqlBuilder sb = new SAPHanaSqlBuilder(parentTrl.Connection);
            // The last argument false asks the builder for a create script; GetAlterSql passes
            // true with the same inputs.
            return sb.CreateSequence(SelectedSchemaTrl.Name, name, resetByQuerySql, Properties, false);
        }

        /// <summary>
        /// Gets the alter SQL.
        /// </summary>
        /// <returns></returns>
        public override string GetAlterSql()
        {
            SAPHanaSqlBuilder sb = new SAPHanaSqlBuilder(parentTrl.Connection);
            return sb.CreateSequence(SelectedSchemaTrl.Name, name, resetByQuerySql, Properties, true);
        }
    }
}
