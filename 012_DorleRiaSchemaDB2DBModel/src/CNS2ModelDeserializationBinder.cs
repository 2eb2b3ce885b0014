/*
 * Supplies one shared instance of a DeserializationBinderAbstract. Its Assemblies list holds this
 * assembly, DorleRia.Schema.Common.PlInterfaces loaded by name, and the assemblies that define
 * CNSMapper and UtilTemplateSettings.
 */
using System.Reflection;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.DB2Utility;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed class CNS2ModelDeserializationBinder : DeserializationBinderAbstract
    {
        private static readonly CNS2ModelDeserializationBinder m_Instance = new CNS2ModelDeserializationBinder();

        private CNS2ModelDeserializationBinder()
        { }

        public static CNS2ModelDeserializationBinder Instance
        {
            get { return m_Instance; }
        }

        protected override Assembly[] Assemblies
        {
            get
            {
                // Assembly.Load runs on every read of this property.
                var DB2AssemblyName = new AssemblyName("DorleRia.Schema.Common.PlInterfaces");
                return new Assembly[] { GetType().Assembly, Assembly.Load(DB2AssemblyName), typeof(CNSMapper).Assembly, typeof(UtilTemplateSettings).Assembly };
            }
        }
    }
}
