// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quest.Toad.Db;
using Quest.Toad.Filter;

namespace Quest.Toad.Trl
{
    /// <summary>
    /// A list whose SQL has a {{Filter}} place for the browser filter's conditions ("AND ..."), and
    /// {{Count(Start)}}/{{Count(End)}} around the select list, dropped when the rows are wanted.
    /// The filter's values are bound after the list's own parameters.
    /// </summary>
    public abstract partial class FilteredSqlTrl : SqlTrl
    {
        private static readonly Regex CountMarks = new Regex(@"\{\{Count\((Start|End)\)\}\}");
        private object[] ownParameters;
        private readonly List<object> filterParameters = new List<object>();

        protected FilteredSqlTrl(string location) : base(location) { }

        protected FilteredSqlTrl(string location, IConnection conn) : base(location, conn) { }

        /// <summary>The filter class this list takes.</summary>
        public virtual Type FilterInfoType { get { return null; } }

        /// <summary>A fixed condition a list puts in place of the filter's; null uses the filter.</summary>
        protected virtual string FilterString => null;

        /// <summary>The filter in force; null shows every row.</summary>
        public SqlFilterInfo Filter { get; set; }

        public override object[] Parameters
        {
            get
            {
                if (filterParameters.Count == 0)
                    return ownParameters;
                List<object> all = new List<object>(ownParameters ?? new object[0]);
                all.AddRange(filterParameters);
                return all.ToArray();
            }
            set { ownParameters = value; }
        }

        protected override string SqlText
        {
            get
            {
                string text = base.SqlText;
                if (text == null)
                    return null;
                filterParameters.Clear();
                string condition = FilterString;
                if (condition == null && Filter != null)
                {
                    List<object> values = new List<object>();
                    condition = Filter.BuildCondition(values);
                    // The filter's binds follow the list's own :f1..:fN.
                    int offset = ownParameters == null ? 0 : ownParameters.Length;
                    if (condition != null && offset > 0)
                        condition = Regex.Replace(condition, @":f(\d+)", m => ":f" + (int.Parse(m.Groups[1].Value) + offset));
                    filterParameters.AddRange(values);
                }
                text = text.Replace("{{Filter}}", string.IsNullOrEmpty(condition) ? "" : " AND " + condition);
                return PrepareCountAndExtraColumns(text, false);
            }
        }
    }
}
