/*
 * Describes the datasets used by CHECK LOB. Construction binds a connection and seeds the
 * sort-work fields from the shared z/OS CHECK LOB settings. PropertyFilter drops PunchDDN for
 * servers below version 9, and TemplateList builds a dataset template list from the connection's
 * type location.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.CheckLob
{
    public sealed class CheckLobDatasets : DB2BaseUtilObject
    {
        private CheckLobSettingsZOS m_settings;
        /// <summary>
        /// Reads through the DB2Settings singleton; if its CHECK LOB settings are null, SortNum and
        /// SortDevice keep their defaults of 0 and null.
        /// </summary>
        private void LoadSettings()
        {
            m_settings = DB2Settings.Instance.ZOSSettings.CheckLobSettings;
            if (m_settings != null)
            {
                SortNum = m_settings.NumberOfSortDatasets;
                SortDevice = m_settings.DeviceForWorkDatasets;
            }
        }

        [Browsable(false)]
        public CheckLobDatasets(IConnection connection)
        {
            Connection = connection;
            LoadSettings();
        }

        /// <summary>
        /// Only PunchDDN is tested. It gets false when a connection exists with major version below
        /// 9 and true for a null connection, so version 8 gives false while version 9 gives true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch(oProp.Name)
            {
                case "PunchDDN":
                    if (Connection != null && Connection.Version.Major < 9)
                        return false;
                    break;
                default:
                    return true;
            }

            return true;
        }

        [GlobalizedCategory("\t Check Data Datasets"),
        GlobalizedName("SHRLEVEL CHANGE output"),
        GlobalizedDescription("Keyword: PUNCHDDN"),
        PropertyEditorType(typeof(TemplateSelectionControl)),
        Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor)),
        DefaultValue("SYSPUNCH"),
        PropertyOrder(4)]
        public string PunchDDN { get; set; }

        [GlobalizedCategory("\t\t Temporary Sort Datasets"),
        GlobalizedName("Number of sort work datasets"),
        GlobalizedDescription("Keyword: SORTNUM (2 to 255)"),
        PropertyOrder(5)]
        public int SortNum { get; set; }

        [GlobalizedCategory("\t\t Temporary Sort Datasets"),
        GlobalizedName("Device for work datasets"),
        GlobalizedDescription("Keyword: SORTDEVT"),
        PropertyOrder(6)]
        public string SortDevice { get; set; }

        [Browsable(false), XmlIgnore]
        public ITrl TemplateList
        {
            get
            {
                // Connection must be set before this getter runs, since it is dereferenced
                // directly. Each read returns a new list object rather than a cached one.
                ITrl settingsLocation = Connection.TypeTrl;
                // The template folder is the type location with CheckLobTEMPLATES appended
                // directly, so any separator must already end Location.
                string location = settingsLocation.Location + "CheckLobTEMPLATES";
                return new DatasetTemplateListTrl(location, Connection);
            }
        }
    }
}
