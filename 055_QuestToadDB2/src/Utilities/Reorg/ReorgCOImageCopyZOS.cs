/*
 * Holds the image copy options of a z/OS reorg: four Yes/No switches, each paired with a template
 * name string. The constructor stores the connection and then seeds all eight values from the z/OS
 * reorg settings held by DB2Settings.Instance. PropertyFilter lets each template string pass only
 * while its matching switch is Yes. TemplateList builds a new template list from the connection
 * each time it is read.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using System.Drawing.Design;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.DB2.Utilities.Rebuild;

namespace Quest.Toad.DB2.Utilities.Reorg
{
	public sealed class ReorgCOImageCopyZOS : DB2BaseUtilObject
	{
        /// <summary>
        /// Template names; the two pri fields back PrimaryCopy1 and PrimaryCopy2, and the two rem
        /// fields back RemoteCopy1 and RemoteCopy2.
        /// </summary>
        string m_pricpy1;
        string m_pricpy2;
        string m_remcpy1;
        string m_remcpy2;

        /// <summary>
        /// Start at No; LoadSettings only ever raises a switch to Yes and never lowers one.
        /// </summary>
        YesNoEnum m_usepricpy1 = YesNoEnum.No;
        YesNoEnum m_usepricpy2 = YesNoEnum.No;
        YesNoEnum m_useremcpy1 = YesNoEnum.No;
        YesNoEnum m_useremcpy2 = YesNoEnum.No;
        /// <summary>
        /// Better to get the setting once at startup; faster
        /// </summary>
        private ReorgSettingsZOS m_settings;

        /// <summary>
        /// No parameterless constructor exists, so every instance is built with a connection and
        /// loaded settings.
        /// </summary>
        public ReorgCOImageCopyZOS(IConnection connection)
        {
            Connection = connection;
            LoadSettings();
        }

        /// <summary>
        /// helper call
        /// </summary>
        private void LoadSettings()
        {
            // The settings object is read once here and cached in m_settings.
            m_settings = ((DB2Settings)DB2Settings.Instance).ZOSSettings.ReorgSettingsZOS;
            if (m_settings.PerformPrimaryLocalImageCopy)
            {
                m_usepricpy1 = YesNoEnum.Yes;
            }
            // The template is copied whether or not the copy is enabled, so a value is held even
            // while the filter hides it.
            m_pricpy1 = m_settings.PrimaryLocalTemplate;

            if (m_settings.PerformSecondaryLocalImageCopy)
            {
                m_usepricpy2 = YesNoEnum.Yes;
            }
            // Same pattern for the secondary local copy: the switch follows its Perform flag and
            // the template is always copied.
            m_pricpy2 = m_settings.SecondaryLocalTemplate;

            if (m_settings.PerformPrimaryRemoteImageCopy)
            {
                m_useremcpy1 = YesNoEnum.Yes;
            }
            // Same pattern again for the primary remote copy.
            m_remcpy1 = m_settings.PrimaryRemoteTemplate;

            if (m_settings.PerformSecondaryRemoteImageCopy)
            {
                m_useremcpy2 = YesNoEnum.Yes;
            }
            m_remcpy2 = m_settings.SecondaryRemoteTemplate;
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform primary local image copy")]
        [PropertyChange(true),
        PropertyOrderAttribute(1)]
        public YesNoEnum UseCopy1
        {
            get { return m_usepricpy1; }
            set { m_usepricpy1 = value; }
        }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Primary local image copy")]
		[GlobalizedDescriptionAttribute("Keyword: COPYDDN ddname1 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
		[Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
		[PropertyOrderAttribute(2)]
        public string PrimaryCopy1
        {
            get { return m_pricpy1; }
            set { m_pricpy1 = value; }
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform secondary local image copy")]
        [PropertyChange(true),
        PropertyOrderAttribute(3)]
        public YesNoEnum UseCopy2
        {
            get { return m_usepricpy2; }
            set { m_usepricpy2 = value; }
        }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Secondary local image copy")]
		[GlobalizedDescriptionAttribute("Keyword: COPYDDN ddname2 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [PropertyOrderAttribute(4)]
        public string PrimaryCopy2
        {
            get { return m_pricpy2; }
            set { m_pricpy2 = value; }
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform remote local image copy")]
        [PropertyChange(true),
        PropertyOrderAttribute(5)]
        public YesNoEnum UseRemote1
        {
            get { return m_useremcpy1; }
            set { m_useremcpy1 = value; }
        }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Remote local image copy")]
		[GlobalizedDescriptionAttribute("Keyword: RECOVERYDDN ddname1 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [PropertyOrderAttribute(6)]
        public string RemoteCopy1
        {
            get { return m_remcpy1; }
            set { m_remcpy1 = value; }
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform secondary remote image copy")]
        [PropertyChange(true),
        PropertyOrderAttribute(7)]
        public YesNoEnum UseRemote2
        {
            get { return m_useremcpy2; }
            set { m_useremcpy2 = value; }
        }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Secondary remote image copy")]
		[GlobalizedDescriptionAttribute("Keyword: RECOVERYDDN ddname2 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [PropertyOrderAttribute(8)]
        public string RemoteCopy2
        {
            get { return m_remcpy2; }
            set { m_remcpy2 = value; }
        }

		[XmlIgnore()]
		[Browsable(false)]
		public ITrl TemplateList
		{
			get
			{
				ITrl oTypes = this.Connection.TypeTrl;
				// The suffix is appended directly to Location with no separator added.
				string sTrl = oTypes.Location + "ZOSTEMPLATES";
				// A new list object is built on every read; nothing is cached.
				DatasetTemplateListTrl oTrl = new DatasetTemplateListTrl(sTrl, this.Connection);
				return oTrl;
			}
		}

		#region DB2BaseUtilObject
		/// <summary>
		/// The four template strings each depend on one switch. The switches and TemplateList fall
		/// through to the default and pass.
		/// </summary>
		protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
		{
			#region CASE oProp.Name
			switch (oProp.Name)
			{
				case "PrimaryCopy1":
					return ((UseCopy1 == YesNoEnum.Yes) ? true : false);

				case "PrimaryCopy2":
					return ((UseCopy2 == YesNoEnum.Yes) ? true : false);

				case "RemoteCopy1":
					return ((UseRemote1 == YesNoEnum.Yes) ? true : false);

				case "RemoteCopy2":
					return ((UseRemote2 == YesNoEnum.Yes) ? true : false);

				default:
					return true;
			}
			#endregion
		}
		#endregion DB2BaseUtilObject
	}
}
