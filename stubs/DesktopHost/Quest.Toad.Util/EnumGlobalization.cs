// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Util
{
    /// <summary>The display name of an enum value.</summary>
    public static partial class EnumGlobalization
    {
        /// <summary>The name the value's [GlobalizedName] gives, else the value's own name.</summary>
        public static string GlobalizedName(this Enum value)
        {
            if (value == null) return string.Empty;
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : (GlobalizedNameAttribute)Attribute.GetCustomAttribute(field, typeof(GlobalizedNameAttribute));
            return attr != null ? attr.Name : value.ToString();
        }
    }
}
