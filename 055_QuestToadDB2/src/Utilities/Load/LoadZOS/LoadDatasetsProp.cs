/*
 * Holds the dataset options of a DB2 for z/OS LOAD job: the input dataset, the templates for sort,
 * discard, error and map output, the sort work dataset settings and the discard limit. The
 * constructor reads the saved z/OS load settings from the DB2Settings singleton and takes each
 * template name from there. Whenever a saved name is null, it uses a built-in name instead. The
 * five template properties are edited through a modal editor. TemplateList gives access to the
 * dataset template list for the current connection and is rebuilt on each read. PropertyFilter
 * lets every property through.
 */
using System.ComponentModel;
using System.Data.OleDb;
using System.Data.OleDb;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.DB2.Utilities.Templates.Dialog;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.DatasetTemplate;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    public sealed class LoadDatasetsProp : DB2BaseUtilObject
    {
        /// <summary>
        /// Reference to the shared z/OS LOAD settings, taken once in the constructor and read only
        /// there.
        /// </summary>
        private readonly LoadSettingsZOS m_settings;

        /// <summary>
        /// The connection should be set here before TemplateList is read, because that getter
        /// dereferences it without a null check.
        /// </summary>
        public LoadDatasetsProp(IConnection connection)
        {
            Connection = connection;
            m_settings = DB2Settings.Instance.ZOSSettings.LoadSettings;

            // Only null triggers the fallback, so an empty saved name is kept as it is. The same
            // check repeats for each of the five templates, each with its own fallback name.
            if (m_settings.SortInputTemplate != null)
            {
                SortInputTemplate = m_settings.SortInputTemplate;
            }
            else
            {
                SortInputTemplate = "QCSORTIN";
            }
            if (m_settings.SortOutputTemplate != null)
            {
                SortOutputTemplate = m_settings.SortOutputTemplate;
            }
            else
            {
                SortOutputTemplate = "QCSORTO";
            }
            if (m_settings.DiscardOutputTemplate != null)
            {
                DiscardOutputTemplate = m_settings.DiscardOutputTemplate;
            }
            else
            {
                DiscardOutputTemplate = "QCDISC";
            }
            if (m_settings.ErrorOutputTemplate != null)
            {
                ErrorOutputTemplate = m_settings.ErrorOutputTemplate;
            }
            else
            {
                ErrorOutputTemplate = "QCERROR";
            }
            if (m_settings.MapOutputTemplate != null)
            {
                MapOutputTemplate = m_settings.MapOutputTemplate;
            }
            else
            {
                MapOutputTemplate = "QCMAP";
            }
        }
        /// <summary>
        /// Every property passes, whatever the connection or the current values.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
          return true;
        }
        #region Source properties
        /// <summary>
        /// This category text starts with a space, while the sort work and discard groups start
        /// with a tab. Since a tab orders before a space, those tab-prefixed groups compare ahead
        /// of Input and Load Templates.
        /// </summary>
        [GlobalizedCategory(" Input")]
        [GlobalizedName("Dataset name")]
        [GlobalizedDescription("Keyword: INDDN")]
        [PropertyOrder(0)]
        public string InputDataset { get; set; }
        /// <summary>
        /// The Editor attribute makes the property grid open ModalPropertyEditor to edit this
        /// value, as it does for the other four template names.
        /// </summary>
        [GlobalizedCategory(" Load Templates")]
        [GlobalizedName("Sort input")]
        [GlobalizedDescription("Keyword: WORKDDN")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(1)]
        public string SortInputTemplate { get; set; }
        [GlobalizedCategory(" Load Templates")]
        [GlobalizedName("Sort output")]
        [GlobalizedDescription("Keyword: WORKDDN")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(2)]
        public string SortOutputTemplate { get; set; }
        [GlobalizedCategory(" Load Templates")]
        [GlobalizedName("Discard output")]
        [GlobalizedDescription("Keyword: DISCARDDN")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(3)]
        public string DiscardOutputTemplate { get; set; }
        [GlobalizedCategory(" Load Templates")]
        [GlobalizedName("Error output")]
        [GlobalizedDescription("Keyword: ERRDDN")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(4)]
        public string ErrorOutputTemplate { get; set; }
        [GlobalizedCategory(" Load Templates")]
        [GlobalizedName("Map output")]
        [GlobalizedDescription("Keyword: MAPDDN")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(5)]
        public string MapOutputTemplate { get; set; }
        /// <summary>
        /// Unlike the template names, this value and the sort device are not seeded by the
        /// constructor and keep the type's default.
        /// </summary>
        [GlobalizedCategory("	 Sort Work Datasets")]
        [GlobalizedName("Number of datasets")]
        [GlobalizedDescription("Keyword: SORTNUM")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public int SortNum { get; set; }
        [GlobalizedCategory("	 Sort Work Datasets")]
        [GlobalizedName("Device type")]
        [GlobalizedDescription("Keyword: SORTDEVT")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        public string SortDevice { get; set; }
        #endregion
        #region Source Discards
        [GlobalizedCategory("	 Source Discards")]
        [GlobalizedName("Maximum discarded records")]
        [GlobalizedDescription("Keyword: DISCARDS")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(8)]
        public int Discards { get; set; }
        #endregion
        #region Browsable properties

        /// <summary>
        /// XmlIgnore leaves it out when the object is serialized to XML, and Browsable(false) hides
        /// it from browsing, so it is reached only from code.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ITrl TemplateList
        {
            get
            {
                ITrl trl = Connection.TypeTrl;
                // No separator is inserted, so the path is exactly Location followed directly by
                // ZOSTEMPLATES.
                string file = trl.Location + "ZOSTEMPLATES";

                // A new list object is built on every get, so two reads return different
                // instances. Callers that need the same list must keep the returned reference.
                DatasetTemplateListTrl templateTrl = new DatasetTemplateListTrl(file, Connection);
                return templateTrl;
            }
        }
        #endregion
    }
}
