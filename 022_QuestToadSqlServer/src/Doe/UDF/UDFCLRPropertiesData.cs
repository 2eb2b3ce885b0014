/*
 * Extends UDFPropertiesData with the CLR binding of a function or aggregate and builds its CREATE
 * statement. Parameters may hold either the current or the older parameter class, and both are
 * read through the same name and type helpers.
 */
using System.Collections.Generic;
using System.Text;
using Quest.Toad.SqlServer.Doe.Common.Parameters;

namespace Quest.Toad.SqlServer.Doe.UDF
{
    /// <summary>
    /// A CLR function or aggregate: the assembly, class and method it runs, and its CREATE
    /// FUNCTION ... EXTERNAL NAME (or CREATE AGGREGATE) statement.
    /// </summary>
    public sealed class UDFCLRPropertiesData : UDFPropertiesData
    {
        public string AssemblyName { get; set; }
        public string AssemblyClass { get; set; }
        public string AssemblyMethod { get; set; }
        /// <summary>The EXECUTE AS clause's principal (null: CALLER, the default).</summary>
        public string ExecuteAs { get; set; }

        private static string Quote(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Any parameter that is not ParameterProperties is cast to ParameterPropertiesOld, and any
        /// other type throws InvalidCastException.
        /// </summary>
        private static string TypeText(object parameter)
        {
            ParameterProperties properties = parameter as ParameterProperties;
            if (properties != null)
                return properties.DataTypeScriptString;
            return ((ParameterPropertiesOld)parameter).DataTypeScriptString;
        }

        private static string NameText(object parameter)
        {
            ParameterProperties properties = parameter as ParameterProperties;
            string name = properties != null ? properties.Name : ((ParameterPropertiesOld)parameter).Name;
            // An @ is added only when it is missing, so x and @x both give @x.
            return name.StartsWith("@") ? name : "@" + name;
        }

        /// <summary>The CREATE statement of the CLR function or aggregate.</summary>
        public string GetCreateScript()
        {
            StringBuilder sb = new StringBuilder();
            // The owner and the name are both bracketed, as in [dbo].[f].
            sb.Append(IsAggregate ? "CREATE AGGREGATE " : "CREATE FUNCTION ").Append(Quote(Owner)).Append('.').Append(Quote(Name));
            List<string> parameters = new List<string>();
            foreach (object parameter in Parameters)
                parameters.Add(NameText(parameter) + " " + TypeText(parameter));
            sb.Append(" (").Append(string.Join(", ", parameters.ToArray())).Append(')');
            // A missing return value is scripted as sql_variant.
            sb.AppendLine().Append("RETURNS ").Append(ReturnValue == null ? "sql_variant" : ReturnValue.DataTypeScriptString);
            if (IsAggregate)
            {
                // An aggregate binds to a class only, with no method and no EXECUTE AS clause.
                sb.AppendLine().Append("EXTERNAL NAME ").Append(Quote(AssemblyName)).Append('.').Append(Quote(AssemblyClass));
                return sb.ToString();
            }
            if (!string.IsNullOrEmpty(ExecuteAs))
                sb.AppendLine().Append("WITH EXECUTE AS ").Append(ExecuteAs == "OWNER" || ExecuteAs == "SELF" ? ExecuteAs : "N'" + ExecuteAs.Replace("'", "''") + "'");
            sb.AppendLine().Append("AS EXTERNAL NAME ").Append(Quote(AssemblyName)).Append('.').Append(Quote(AssemblyClass)).Append('.').Append(Quote(AssemblyMethod));
            return sb.ToString();
        }
    }
}
