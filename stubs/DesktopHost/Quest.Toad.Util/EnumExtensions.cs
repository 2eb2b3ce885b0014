// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Reflection;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Util
{
    /// <summary>Display texts of enum members.</summary>
    public static partial class EnumExtensions
    {
        /// <summary>The member's [GlobalizedName] text, else its name.</summary>
        public static string GlobalizedName(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : (GlobalizedNameAttribute)Attribute.GetCustomAttribute(field, typeof(GlobalizedNameAttribute));
            return attr != null ? Global.GetString(attr.Name) : value.ToString();
        }
    }
}
