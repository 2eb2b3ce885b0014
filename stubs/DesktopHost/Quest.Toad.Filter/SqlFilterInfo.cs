// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

namespace Quest.Toad.Filter
{
    /// <summary>
    /// A browser filter that becomes a WHERE condition: the object name (GetColumnName) against the
    /// name pattern, and each property marked [SqlFilterColumn]: string, number and date filters,
    /// and enum values whose fields carry [SqlLiteral] (a value of 0 means "any"). Values are bound.
    /// </summary>
    [Serializable]
    public partial class SqlFilterInfo : FilterInfo, ICloneable, ISerializable
    {
        public SqlFilterInfo() { }

        public SqlFilterInfo(SqlFilterInfo copy)
        {
            CaseSensitive = copy.CaseSensitive;
            Name = (StringFilterInfo)copy.Name.Clone();
            Sql = copy.Sql;
        }

        protected SqlFilterInfo(SerializationInfo info, StreamingContext context)
        {
            Quest.Toad.Settings.ModuleSettings.CustomDeserializer(this, info, context);
        }

        public bool CaseSensitive { get; set; }

        /// <summary>The condition on the object name.</summary>
        public StringFilterInfo Name { get; set; } = new StringFilterInfo();

        public override bool IsEmpty => string.IsNullOrEmpty(BuildCondition(new List<object>()));

        public virtual object Clone() => new SqlFilterInfo(this);

        public override bool Equals(object obj)
        {
            SqlFilterInfo other = obj as SqlFilterInfo;
            return other != null && other.GetType() == GetType() && other.CaseSensitive == CaseSensitive && Equals(other.Name, Name) && other.Sql == Sql;
        }

        public override int GetHashCode() => GetType().GetHashCode() ^ CaseSensitive.GetHashCode() ^ Name.GetHashCode();

        /// <summary>Whether the filter dialog shows a property.</summary>
        protected virtual bool PropertyFilter(PropertyDescriptor property) => true;

        /// <summary>The expression the name pattern tests.</summary>
        protected virtual string GetColumnName() => CaseSensitive ? "OBJECT_NAME" : "LOWER(OBJECT_NAME)";

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanRead && p.GetIndexParameters().Length == 0 && p.PropertyType.IsSerializable)
                    info.AddValue(p.Name, p.GetValue(this, null), p.PropertyType);
            }
        }

        /// <summary>The conditions joined by AND (no leading AND); values go to parameters. Null when nothing filters.</summary>
        public virtual string BuildCondition(IList<object> parameters)
        {
            List<string> parts = new List<string>();
            Add(parts, Name.GetCondition(GetColumnName(), parameters, CaseSensitive));
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                SqlFilterColumnAttribute column = (SqlFilterColumnAttribute)Attribute.GetCustomAttribute(p, typeof(SqlFilterColumnAttribute));
                if (column == null || p.GetIndexParameters().Length > 0)
                    continue;
                string expr = !CaseSensitive && column.CaseInsensitiveColumn != null ? column.CaseInsensitiveColumn : column.Column;
                object value = p.GetValue(this, null);
                if (value is StringFilterInfo)
                    Add(parts, ((StringFilterInfo)value).GetCondition(expr, parameters, CaseSensitive || column.CaseInsensitiveColumn == null));
                else if (value is NumberFilterInfo)
                    Add(parts, ((NumberFilterInfo)value).GetCondition(expr, parameters));
                else if (value is DateTimeFilterInfo)
                    Add(parts, ((DateTimeFilterInfo)value).GetCondition(expr, parameters));
                else if (value is Enum && Convert.ToInt64(value) != 0)
                    Add(parts, EnumCondition(expr, (Enum)value));
            }
            if (!string.IsNullOrEmpty(Sql))
                parts.Add("(" + Sql + ")");
            return parts.Count == 0 ? null : string.Join(" AND ", parts);
        }

        private static void Add(List<string> parts, string condition)
        {
            if (!string.IsNullOrEmpty(condition))
                parts.Add(condition);
        }

        /// <summary>column IN (the literals of the chosen values; flags enums may choose several).</summary>
        private static string EnumCondition(string column, Enum value)
        {
            Type type = value.GetType();
            bool flags = type.IsDefined(typeof(FlagsAttribute), false);
            long chosen = Convert.ToInt64(value);
            List<string> literals = new List<string>();
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                long v = Convert.ToInt64(f.GetValue(null));
                if (v == 0 || (flags ? (chosen & v) != v : chosen != v))
                    continue;
                SqlLiteralAttribute literal = (SqlLiteralAttribute)Attribute.GetCustomAttribute(f, typeof(SqlLiteralAttribute));
                if (literal != null)
                    literals.Add(literal.Literal);
            }
            return literals.Count == 0 ? null : column + " IN (" + string.Join(", ", literals) + ")";
        }
    }
}
