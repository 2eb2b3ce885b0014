/*
 * Wraps an ADO.NET IDataParameter: Value and the DbType name read through to the wrapped
 * parameter. It adds workflow-side state: a description, a last-used value, two conflict flags and
 * a list of distinct items recorded as using the parameter. Equality and hashing use the parameter
 * name with one leading marker stripped, compared in upper case. So "@Dept" and ":dept" count as
 * the same parameter in hashed collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Toad.Db;

namespace Quest.WorkflowEngine
{
    public class ToadDataParameter : IToadDataParameter
    {
        private readonly IDataParameter par;
        private readonly List<object> used;
        private object lastUsedValue;
        private string parameterName;

        public ToadDataParameter(IDataParameter parameter)
        {
            used = new List<object>();

            par = parameter;
        }

        public string ParameterName
        {
            get
            {
                // The trimmed name is computed on first read and cached, so a later rename of the
                // wrapped parameter is not reflected here.
                if (parameterName == null)
                {
                    string name = par.ParameterName;
                    // Only a single leading marker is removed, so "@@x" becomes "@x" and "x" stays
                    // "x".
                    if (name.StartsWith("@") || name.StartsWith(":") || name.StartsWith("?") || name.StartsWith("$"))
                    {
                        name = name.Substring(1);
                    }
                    parameterName = name;
                }
                return parameterName;
            }
        }

        public string Description { get; set; }

        public string DataTypeName
        {
            get { return par.DbType.ToString(); }
        }

        public object Value
        {
            get { return par.Value; }
            set { par.Value = value; }
        }

        public object LastUsedValue
        {
            get { return lastUsedValue; }
            set { lastUsedValue = value; }
        }

        public IDataParameter Parameter
        {
            get { return par; }
        }

        public bool IsDataTypeConflict { get; set; }

        public bool IsValueConflict { get; set; }

        public IEnumerable<string> Used
        {
            // Items stay stored as objects and are converted with ToString only when enumerated,
            // each time over the live list.
            get { return ((IEnumerable<object>)used).Select(x => x.ToString()); }
        }

        public void AddUsed(object item)
        {
            // Duplicates are detected with the items' own Equals, so the list keeps first-added
            // order with no repeats.
            if (!used.Contains(item)) used.Add(item);
        }

        public void ClearUsed()
        {
            used.Clear();
        }

        public override bool Equals(object obj)
        {
            var variables = obj as ToadDataParameter;
            if (variables == null)
            {
                return false;
            }

            return ParameterName.ToUpper().Equals(variables.ParameterName.ToUpper());
        }

        public override int GetHashCode()
        {
            var hashCode = 1046099033;
            // Hashes the same upper-cased trimmed name that Equals compares, so two equal
            // parameters always share a hash code.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ParameterName.ToUpper());
            return hashCode;
        }
    }
}
