// Stand-in for the desktop host's settings store: the settings kept between runs in ModuleSettings.xml in the application data folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using Quest.Toad.Util;

namespace Quest.Toad.Settings
{
    public partial class ModuleSettings
    {
        /// <summary>The store as this process found it: read once, for the first settings object.</summary>
        private static XmlDocument _stored;

        private static string StoreFile
        {
            get { return Path.Combine(Global.ApplicationDataDirectory, "ModuleSettings.xml"); }
        }

        /// <summary>The simple-valued options the store keeps: public properties read and set from outside.</summary>
        private static PropertyInfo[] StoredProperties(Type type)
        {
            return Array.FindAll(type.GetProperties(BindingFlags.Public | BindingFlags.Instance), p =>
            {
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                return p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                    && (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime));
            });
        }

        private static XmlDocument LoadStore()
        {
            XmlDocument doc = new XmlDocument();
            try { doc.Load(StoreFile); }
            catch (Exception) { doc.LoadXml("<ModuleSettings/>"); }
            return doc;
        }

        /// <summary>Gives a new settings object the values stored for its type; the settings are stored again when the program ends.</summary>
        private static ModuleSettings Restore(ModuleSettings settings)
        {
            if (_stored == null)
            {
                _stored = LoadStore();
                AppDomain.CurrentDomain.ProcessExit += (o, e) => Save();
            }
            Type type = settings.GetType();
            XmlNode stored = _stored.DocumentElement.SelectSingleNode("Settings[@type='" + type.FullName + "']");
            if (stored == null)
                return settings;
            foreach (PropertyInfo property in StoredProperties(type))
            {
                XmlElement value = stored.SelectSingleNode("Value[@name='" + property.Name + "']") as XmlElement;
                try
                {
                    if (value != null)
                        property.SetValue(settings, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value.InnerText), null);
                }
                catch (Exception) { }
            }
            return settings;
        }

        /// <summary>Stores the options of each settings object in use that differ from a new object's.</summary>
        private static void Save()
        {
            try
            {
                XmlDocument doc = LoadStore();
                ModuleSettings[] inUse;
                lock (_instances) inUse = new List<ModuleSettings>(_instances.Values).ToArray();
                foreach (ModuleSettings settings in inUse)
                {
                    Type type = settings.GetType();
                    XmlNode old = doc.DocumentElement.SelectSingleNode("Settings[@type='" + type.FullName + "']");
                    if (old != null)
                        doc.DocumentElement.RemoveChild(old);
                    XmlElement node = doc.CreateElement("Settings");
                    node.SetAttribute("type", type.FullName);
                    object defaults = Activator.CreateInstance(type);
                    foreach (PropertyInfo property in StoredProperties(type))
                    {
                        try
                        {
                            TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                            object current = property.GetValue(settings, null);
                            string text = current == null ? null : converter.ConvertToInvariantString(current);
                            if (text == null || text == converter.ConvertToInvariantString(property.GetValue(defaults, null)))
                                continue;
                            XmlElement value = doc.CreateElement("Value");
                            value.SetAttribute("name", property.Name);
                            value.InnerText = text;
                            node.AppendChild(value);
                        }
                        catch (Exception) { }
                    }
                    if (node.HasChildNodes)
                        doc.DocumentElement.AppendChild(node);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
                string temp = StoreFile + "." + Guid.NewGuid().ToString("N");
                doc.Save(temp);
                if (File.Exists(StoreFile))
                    File.Delete(StoreFile);
                File.Move(temp, StoreFile);
            }
            catch (Exception) { }
        }
    }
}
