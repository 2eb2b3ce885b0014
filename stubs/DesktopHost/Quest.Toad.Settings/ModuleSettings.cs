// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace Quest.Toad.Settings
{
    /// <summary>Base of a plug-in's saved options; one shared instance per settings type.</summary>
    [Serializable]
    public partial class ModuleSettings : ISerializable
    {
        private static readonly Dictionary<Type, ModuleSettings> _instances = new Dictionary<Type, ModuleSettings>();

        public ModuleSettings() { }
        public ModuleSettings(SerializationInfo info, StreamingContext context) { }

        public static ModuleSettings GetInstance(Type type)
        {
            lock (_instances)
            {
                ModuleSettings s;
                if (!_instances.TryGetValue(type, out s))
                    _instances[type] = s = Restore((ModuleSettings)Activator.CreateInstance(type));
                return s;
            }
        }

        public static ModuleSettings Instance { get { return null; } }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }
    }
}
