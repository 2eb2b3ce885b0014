/*
 * Holds the four z/OS image copy targets (local primary and secondary, remote primary and
 * secondary) as editable properties. Each target is a yes/no switch paired with a dataset template
 * name. The constructor seeds every switch and template from the shared image copy settings.
 * CopyTo clones all eight values onto another instance, and PropertyFilter hides a template name
 * while its switch is not Yes. TemplateList supplies the templates that can be picked, located
 * through the connection.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Utilities;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.GlobalizedProperties;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Utilities.Copy
{
    public sealed class CopyDatasetsZOS : DB2BaseUtilObject
    {
        /// <summary>
        /// Image copy settings taken from the global DB2Settings singleton. Only the constructor
        /// reads them, so later changes to the settings do not reach an existing instance.
        /// </summary>
        private readonly ImageCopySettingsZOS m_settings;
        /// <summary>
        /// Backing value for UseCopy1. It starts at No and becomes Yes only when the settings
        /// enable the local primary copy; the next three fields work the same way for UseCopy2,
        /// UseRemote1 and UseRemote2.
        /// </summary>
        private YesNoEnum m_usepricpy1 = YesNoEnum.No;
        private YesNoEnum m_usepricpy2 = YesNoEnum.No;
        private YesNoEnum m_useremcpy1 = YesNoEnum.No;
        private YesNoEnum m_useremcpy2 = YesNoEnum.No;

        /// <summary>
        /// Sets Connection first because TemplateList resolves its location from it. Each switch
        /// turns Yes only when the matching Do* setting is true, but the template name is copied
        /// whatever the switch, so turning a switch on later already shows the preset template.
        /// </summary>
        public CopyDatasetsZOS(IConnection connection)
        {
            base.Connection = connection;
            m_settings = DB2Settings.Instance.ZOSSettings.ImageCopySettingsZOS;

            if(m_settings.DoCopyLclPrimary)
                m_usepricpy1 = YesNoEnum.Yes;
            PrimaryCopy1 = m_settings.CopyLclPrimaryTemplate;

            if(m_settings.DoCopyLclSecondary)
                m_usepricpy2 = YesNoEnum.Yes;
            PrimaryCopy2 = m_settings.CopyLclSecondaryTemplate;

            if(m_settings.DoCopyRmtPrimary)
                m_useremcpy1 = YesNoEnum.Yes;
            RemoteCopy1 = m_settings.CopyRmtPrimaryTemplate;

            if(m_settings.DoCopyRmtSecondary)
                m_useremcpy2 = YesNoEnum.Yes;
            RemoteCopy2 = m_settings.CopyRmtSecondaryTemplate;
        }
        /// <summary>
        /// Overwrites all eight switch and template values on TargetObj with this instance's values
        /// and leaves the target's Connection as it was. Both objects then hold the same template
        /// string references, which cannot change in place.
        /// </summary>
        internal void CopyTo(CopyDatasetsZOS TargetObj)
        {
            TargetObj.UseCopy1 = this.UseCopy1;
            TargetObj.PrimaryCopy1 = this.PrimaryCopy1;
            TargetObj.UseCopy2 = this.UseCopy2;
            TargetObj.PrimaryCopy2 = this.PrimaryCopy2;

            TargetObj.UseRemote1 = this.UseRemote1;
            TargetObj.RemoteCopy1 = this.RemoteCopy1;
            TargetObj.UseRemote2 = this.UseRemote2;
            TargetObj.RemoteCopy2 = this.RemoteCopy2;
        }
        /// <summary>
        /// Returns false to hide a template name whose switch is not Yes; for example, PrimaryCopy2
        /// stays hidden while UseCopy2 is No. Every other property, including the four switches
        /// themselves, stays visible.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "PrimaryCopy1":
                    return (UseCopy1 == YesNoEnum.Yes);
                case "PrimaryCopy2":
                    return (UseCopy2 == YesNoEnum.Yes);
                case "RemoteCopy1":
                    return (UseRemote1 == YesNoEnum.Yes);
                case "RemoteCopy2":
                    return (UseRemote2 == YesNoEnum.Yes);

            }
            return true;
        }

        #region Properties
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform primary local image copy")]
        [PropertyChange]
        [PropertyOrder(1)]
        public YesNoEnum UseCopy1
        {
            get { return m_usepricpy1; }
            set { m_usepricpy1 = value; }
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Primary local image copy")]
        [GlobalizedDescription("Keyword: COPYDDN ddname1 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [PropertyOrder(2)]
        public string PrimaryCopy1 { get; set; }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform secondary local image copy")]
        [PropertyChange]
        [PropertyOrder(3)]
        public YesNoEnum UseCopy2
        {
            get { return m_usepricpy2; }
            set { m_usepricpy2 = value; }
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Secondary local image copy")]
        [GlobalizedDescription("Keyword: COPYDDN ddname2 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor),typeof(UITypeEditor))]
        [PropertyOrder(4)]
        public string PrimaryCopy2 { get; set; }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform remote local image copy")]
        [PropertyChange]
        [PropertyOrder(5)]
        public YesNoEnum UseRemote1
        {
            get { return m_useremcpy1; }
            set { m_useremcpy1 = value; }
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Remote local image copy")]
        [GlobalizedDescription("Keyword: RECOVERYDDN ddname1 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [PropertyOrder(6)]
        public string RemoteCopy1 { get; set; }

        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Perform secondary remote image copy")]
        [PropertyChange]
        [PropertyOrder(7)]
        public YesNoEnum UseRemote2
        {
            get { return m_useremcpy2; }
            set { m_useremcpy2 = value; }
        }
        [GlobalizedCategory(" Image Copy Templates")]
        [GlobalizedName("Secondary remote image copy")]
        [GlobalizedDescription("Keyword: RECOVERYDDN ddname2 (ignored for LOB tablespaces)")]
        [PropertyEditorType(typeof(TemplateSelectionControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [PropertyOrder(8)]
        public string RemoteCopy2 { get; set; }

        /// <summary>
        /// Builds a new DatasetTemplateListTrl on every read, at the connection's TypeTrl location
        /// with ZOSTEMPLATES appended directly, so Location must already end with any separator it
        /// needs. It is hidden from browsing and XML serialization and needs Connection to be set.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ITrl TemplateList
        {
            get
            {
                ITrl oConnTrl = Connection.TypeTrl;
                string sLoc = oConnTrl.Location + @"ZOSTEMPLATES";
                DatasetTemplateListTrl oTrl = new DatasetTemplateListTrl(sLoc, Connection);
                return oTrl;
            }
        }
        #endregion
    }
}
