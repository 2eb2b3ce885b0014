using System;
using System.Collections.Generic;
using System.Reflection;

namespace Quest.Toad.SqlServer.Common.Attributes
{
    /// <summary>Reads the plug-in's attributes off a type.</summary>
    public static class AttributesUtils
    {
        /// <summary>The names of the public properties of the type marked [CompareIgnore].</summary>
        public static IList<string> GetIgnoredPropertyNames(Type type)
        {
            List<string> names = new List<string>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (Attribute.IsDefined(property, typeof(CompareIgnoreAttribute), true) && !names.Contains(property.Name))
                    names.Add(property.Name);
            }
            return names.AsReadOnly();
        }
    }
}
