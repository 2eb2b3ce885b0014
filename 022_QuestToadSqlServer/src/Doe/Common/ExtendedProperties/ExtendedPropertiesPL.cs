using System.Collections.Generic;
using System.Text;
using Quest.Toad.SqlServer.Doe.Common.Enums;

namespace Quest.Toad.SqlServer.Doe.Common.ExtendedProperties
{
    /// <summary>
    /// The extended properties of an object as the editor holds them: the values read from the
    /// server and the values the user set, and the script that brings the server in line.
    /// </summary>
    public class ExtendedPropertiesPL
    {
        /// <summary>The property the editors show as the object's description.</summary>
        public const string DescriptionKeyName = "MS_Description";

        private Dictionary<string, string> _original = new Dictionary<string, string>();
        private Dictionary<string, string> _current = new Dictionary<string, string>();

        public EnumCollationComparisonStyle ComparisonStyle { get; set; }

        /// <summary>The properties as set now (name, value).</summary>
        public IDictionary<string, string> Properties
        {
            get { return _current; }
        }

        /// <summary>Takes the values read from the server (both as original and as current).</summary>
        public void Load(IDictionary<string, string> values)
        {
            _original = new Dictionary<string, string>(values);
            _current = new Dictionary<string, string>(values);
        }

        /// <summary>Takes the properties of another object's list (original and current values).</summary>
        public void Initialize(ExtendedPropertiesPL source)
        {
            ComparisonStyle = source.ComparisonStyle;
            _original = new Dictionary<string, string>(source._original);
            _current = new Dictionary<string, string>(source._current);
        }

        /// <summary>
        /// The statements that add, change and drop properties (the description excluded, the
        /// editors script it apart); with recreate every current property is added.
        /// </summary>
        public string GenerateScript(bool recreate, ExtendedPropsObjectInfo info)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in _current)
            {
                if (pair.Key == DescriptionKeyName)
                    continue;
                string old;
                if (recreate || !_original.TryGetValue(pair.Key, out old))
                    Append(sb, info.AddScript(null, pair.Key, pair.Value));
                else if (old != pair.Value)
                    Append(sb, info.UpdateScript(null, pair.Key, pair.Value));
            }
            if (!recreate)
            {
                foreach (string name in _original.Keys)
                {
                    if (name != DescriptionKeyName && !_current.ContainsKey(name))
                        Append(sb, info.DropScript(null, name));
                }
            }
            return sb.ToString();
        }

        private static void Append(StringBuilder sb, string statement)
        {
            if (sb.Length > 0)
                sb.AppendLine();
            sb.Append(statement);
        }
    }
}
