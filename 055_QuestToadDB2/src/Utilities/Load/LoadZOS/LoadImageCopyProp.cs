using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    /// <summary>
    /// Image Copy Properties
    /// </summary>
    public sealed class LoadImageCopyProp : DB2BaseUtilObject
    {
        /// <summary>
        /// Saved load settings from the shared settings instance; they supply the starting choices
        /// and templates.
        /// </summary>
        private readonly Settings.LoadSettingsZOS m_settings;

        /// <summary>
        /// Backing fields for the four Use flags. They default to No and are switched to Yes only
        /// when the saved settings ask for that copy.
        /// </summary>
        private YesNoEnum m_usepricpy1 = YesNoEnum.No;
        private YesNoEnum m_usepricpy2 = YesNoEnum.No;
        private YesNoEnum m_useremcpy1 = YesNoEnum.No;
        private YesNoEnum m_useremcpy2 = YesNoEnum.No;

        /// <summary>
        /// Seeds each copy flag and its template from saved settings. A template is loaded even
        /// when its flag stays No, so turning the flag on later shows the saved name.
        /// </summary>
        public LoadImageCopyProp(Db.IConnection connection)
        {
            Connection = connection;

            m_settings = DB2Settings.Instance.ZOSSettings.LoadSettings;
            if (m_settings.PerformPrimaryLocalImageCopy)
                m_usepricpy1 = YesNoEnum.Yes;
            PrimaryCopy1 = m_settings.PrimaryLocalTemplate;
            if (m_settings.PerformSecondaryLocalImageCopy)
                m_usepricpy2 = YesNoEnum.Yes;
            PrimaryCopy2 = m_settings.SecondaryLocalTemplate;
            if (m_settings.PerformPrimaryRemoteImageCopy)
                m_useremcpy1 = YesNoEnum.Yes;
            RemoteCopy1 = m_settings.PrimaryRemoteTemplate;
            if (m_settings.PerformSecondaryRemoteImageCopy)
                m_useremcpy2 = YesNoEnum.Yes;
            RemoteCopy2 = m_settings.SecondaryRemoteTemplate;
        }

        /// <summary>
        /// Copies all four flag and template pairs onto the target. Each flag is copied next to its
        /// template so the target's visibility rules stay consistent.
        /// </summary>
        internal void CopyTo(LoadImageCopyProp TargetObj)
        {
            TargetObj.UseCopy1 = UseCopy1;
            TargetObj.PrimaryCopy1 = PrimaryCopy1;
            TargetObj.UseCopy2 = UseCopy2;
            TargetObj.PrimaryCopy2 = PrimaryCopy2;
            TargetObj.UseRemote1 = UseRemote1;
            TargetObj.RemoteCopy1 = RemoteCopy1;
            TargetObj.UseRemote2 = UseRemote2;
            TargetObj.RemoteCopy2 = RemoteCopy2;
        }

        #region Overrides of BaseUtilObject

        /// <summary>
        /// Each template property is visible only while its matching Use flag is Yes.
        /// PropertyChange(true) on the flags makes the grid refresh when they are toggled.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "PrimaryCopy1":
                    return UseCopy1 == YesNoEnum.Yes;
                case "PrimaryCopy2":
                    return UseCopy2 == YesNoEnum.Yes;
                case "RemoteCopy1":
                    return UseRemote1 == YesNoEnum.Yes;
                case "RemoteCopy2":
                    return UseRemote2 == YesNoEnum.Yes;
            }
            return true;
        }

        #endregion

        #region Properties

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform primary local image copy")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public YesNoEnum UseCopy1
        {
            get { return m_usepricpy1; }
            set { m_usepricpy1 = value; } 
        }

        // PRIMARY COPY IMAGE COPY PARAMETER:
        //  The template name of the primary data set for image copies. It can contain the *
        //  ,?, ', %, <, >>, {}, and # wildcards. Be aware that these wildcards are used by the
        //  templates as real filename place holders.
        //  Conditions: required for LOAD COPY part-level image copies

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Primary local image copy")]
        [GlobalizedDescription("Keyword: COPYDDN ddname1 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(2)]
        public String PrimaryCopy1 { get; set; }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform secondary local image copy")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        public YesNoEnum UseCopy2
        {
            get { return m_usepricpy2; }
            set { m_usepricpy2 = value; } 
        }

        // SECONDARY COPY IMAGE COPY PARAMETER:
        //  The template name of the secondary data set for image copies. It can contain the *
        //  ,?, ', %, <, >>, {}, and # wildcards. Be aware that these wildcards are used by the
        //  templates as real filename place holders.
        //  Conditions: required for LOAD COPY part-level image copies
        //               (DB2 for OS/390 version 6 or later)

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Secondary local image copy")]
        [GlobalizedDescription("Keyword: COPYDDN ddname2 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(4)]
        public String PrimaryCopy2 { get; set; }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform remote local image copy")]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        public YesNoEnum UseRemote1
        {
            get { return m_useremcpy1; }
            set { m_useremcpy1 = value; }
        }

        // REMOTE SITE PRIMARY MIRROR COPY PARAMETER:
        //  The template name of the primary data set for remote site image copies. It can
        //  contain the *,?,',%,<,>,{} '', and # wildcards. Be aware that these wildcards are used
        //  by the templates as real filename place holders.
        //  Conditions: required for LOAD COPY part-level image copies

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Remote local image copy")]
        [GlobalizedDescription("Keyword: RECOVERYDDN ddname1 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(6)]
        public String RemoteCopy1 { get; set; }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform secondary remote image copy")]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        public YesNoEnum UseRemote2
        {
            get { return m_useremcpy2; }
            set { m_useremcpy2 = value; }
        }

        // REMOTE SITE BACKUP MIRROR COPY PARAMETER:
        //  The template name of the secondary backup data set for remote site image copies. It
        //  can contain the *,?,',%,<,>,{}, and # wildcards. Be aware that these wildcards are
        //  used by the templates as real filename place holders.
        //  Conditions: required for LOAD COPY part-level image copies

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Secondary remote image copy")]
        [GlobalizedDescription("Keyword: RECOVERYDDN ddname2 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(8)]
        public String RemoteCopy2 { get; set; }
        #endregion

        /// <summary>
        /// Hidden from the grid and left out of XML serialization, because the list is rebuilt from
        /// the live connection.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Quest.Toad.Trl.ITrl TemplateList
        {
            // A new template list is built on every read. It depends on Connection, so it must not
            // be read before a connection is set.
            get
            {
                Quest.Toad.Trl.ITrl typeTrl = Connection.TypeTrl;
                // The list location is the connection's type location with "ZOSTEMPLATES" added at
                // the end.
                string templateFullName = typeTrl.Location + "ZOSTEMPLATES";
                DatasetTemplateListTrl templateListTrl = new DatasetTemplateListTrl(templateFullName, Connection);
                return templateListTrl;
            }
        }
    }
}
