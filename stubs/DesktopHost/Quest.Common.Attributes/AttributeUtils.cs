// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Quest.Common.Attributes
{
    /// <summary>Reads the texts attached to enum members.</summary>
    public static partial class AttributeUtils
    {
        /// <summary>The member's [ScriptString] text; a member without one scripts as its name in upper case.</summary>
        public static string GetScriptString(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            ScriptStringAttribute attr = field == null ? null : (ScriptStringAttribute)Attribute.GetCustomAttribute(field, typeof(ScriptStringAttribute));
            return attr != null ? attr.ScriptString : value.ToString().ToUpperInvariant();
        }

        /// <summary>The member's English display text ([Description], else its name).</summary>
        public static string GetStringEn(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr != null ? attr.Description : value.ToString();
        }
    }
}
