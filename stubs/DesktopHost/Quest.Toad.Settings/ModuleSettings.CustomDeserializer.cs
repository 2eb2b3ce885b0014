// Stand-in for the desktop host's settings: reading saved values back into a settings object's public properties.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Quest.Toad.Settings
{
    public partial class ModuleSettings
    {
        /// <summary>Sets each writable public property that has an entry of the same name in the serialized data.</summary>
        public static void CustomDeserializer(object target, SerializationInfo sinfo, StreamingContext sc)
        {
            if (target == null || sinfo == null)
                return;
            foreach (SerializationEntry entry in sinfo)
            {
                PropertyInfo property = target.GetType().GetProperty(entry.Name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite)
                    continue;
                object value = entry.Value;
                if (value != null && !property.PropertyType.IsInstanceOfType(value))
                {
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
                }
                property.SetValue(target, value, null);
            }
        }

        /// <summary>Writes each readable and writable public property, for CustomDeserializer to read back.</summary>
        public static void CustomSerializer(object source, SerializationInfo sinfo, StreamingContext sc)
        {
            foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    sinfo.AddValue(property.Name, property.GetValue(source, null));
        }
    }
}
