/*
 * Serializable settings object with a single option: the storage unit used to display space
 * values, shown under the General category. Saving and loading go through ModuleSettings.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Settings;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using System.Runtime.Serialization;
using Quest.Toad.DB2.SpaceAdmin;

namespace Quest.Toad.DB2.Settings.LUW
{
    [Serializable] 
    public sealed class SpaceAdminSettingsLUW : GlobalizedObject, ISerializable
    {
        /// <summary>
        /// This is a field initializer, so Megabytes is already in place before CustomDeserializer
        /// runs in the deserializing constructor.
        /// </summary>
        private SpaceAdminUnitEnum m_unit = SpaceAdminUnitEnum.Megabytes;

        [GlobalizedName("Storage unit display value"), 
         GlobalizedCategory(" General"),
         PropertyOrder(1)]
        public SpaceAdminUnitEnum Unit
        {
            get { return this.m_unit; }
            set { this.m_unit = value; }
        }

        public SpaceAdminSettingsLUW()
            : base()
        {
        }

        public SpaceAdminSettingsLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
