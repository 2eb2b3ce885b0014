using System;
using Quest.Toad.DB2.Utilities.Base;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Recover
{
    /// <summary>
    /// An object representing the proprties of one object to recover on DB2 z/OS.
    /// </summary>
    internal class RecoverObjectPropertiesZOS : DB2BaseUtilObject
    {
        #region Private Declarations        
        private bool bIsPartitioned;
        private RecoverScaleEnum recoverScale;
        private RecoverSourceEnum recoverSource;
        private bool bCataloged;
        #endregion
        #region Public properties
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="trl"></param>
        public RecoverObjectPropertiesZOS(ITrl trl)
        {
            // Wraps the single trl so the dataset dialog can take the same collection type as the
            // list editor.
            Trls = new TrlCollection(new[] { trl });
            TrlParser trlParser = new TrlParser(trl);
            Schema = trlParser.Schema;
            Name = trlParser.DatabaseObject;
            // Cataloged starts true, which hides VolSer and SeqNo until the user clears it.
            Cataloged = true;
        }


        /// <summary>
        /// The raw trl collection.
        /// </summary>
        [Browsable(false)]
        public TrlCollection Trls { get; set; }

        /// <summary>
        /// Is this a partitioned objects. Used to determine property filtering.
        /// </summary>
        [Browsable(false)]
        public bool IsPartitioned { get { return bIsPartitioned; } set { bIsPartitioned = value; } }

        /// <summary>
        /// Does this object have indexes. THis is downstream information
        /// </summary>
        [Browsable(false)]
        public bool HasIndexes { get; set; }

        /// <summary>
        /// Determine filtering for the Everything/Page/Partition stuff
        /// </summary>
        /// <param name="scaleType"></param>
        /// <returns></returns>
        [Browsable(false)]
        public bool TypeFilter(RecoverScaleEnum scaleType)
        {
            // Dataset scale is offered only for non-partitioned objects and Partition scale only
            // for partitioned ones, so IsPartitioned must be set before the scale dropdown opens.
            if (scaleType == RecoverScaleEnum.Dataset && bIsPartitioned) return false;
            if (scaleType == RecoverScaleEnum.Partition && !bIsPartitioned) return false;
            return true;
        }

        /// <summary>
        /// The type of recover to perform
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [GlobalizedCategory("Scale")]
        [GlobalizedName("Type")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        [EnumFilter("TypeFilter")]
        public RecoverScaleEnum RecoverScale { get { return recoverScale; } set { recoverScale = value; } }

        /// <summary>
        /// The partition to recover provided if and only if this is a partitioned tablespace
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ITrl PartitionList
        {
            get
            {
                // Anything other than a tablespace is treated as an index when building the
                // partition path.
                if (ObjectType == DB2ObjTypeEnum.Tablespace)
                    return new TSPartsZOS(Connection.TypeTrl.Location + "TABLESPACE/" + Schema + "/" + Name + "/" + "PARTITION", Connection);
                else
                    return new IXPartsZOS(Connection.TypeTrl.Location + "INDEX/" + Schema + "/" + Name + "/" + "PARTITION", Connection);
            }
        }
        /// <summary>
        /// The partition picker reads its choices from PartitionList by name through the TrlEditor
        /// attribute.
        /// </summary>
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [TrlEditor("PartitionList", TrlDisplayType.Hierarchy, false, false)]
        [GlobalizedCategory("Scale")]
        [GlobalizedName("Partition number")]
        [PropertyOrder(2)]
        public ITrl PartitionNumber { get; set; }

        /// <summary>
        /// Specifies one LOB data set for a table to recover
        /// </summary>
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [TrlEditor("PartitionList", TrlDisplayType.Hierarchy, false, false)]
        [GlobalizedCategory("Scale")]
        [GlobalizedName("Dataset number")]
        [PropertyOrder(3)]
        public ITrl DatasetNumber { get; set; }

        /// <summary>
        /// Specifies one page range
        /// </summary>
        [GlobalizedCategory("Scale")]
        [GlobalizedName("Page number")]
        [PropertyOrder(4)]
        public int PageNumber { get; set; }

        /// <summary>
        /// Allow more than one page range
        /// </summary>
        [GlobalizedCategory("Scale")]
        [GlobalizedName("Continue")]
        [PropertyOrder(5)]
        public bool Continue { get; set; }

        /// <summary>
        /// Determines the RECOVERY SOURCE 
        /// </summary>
        [GlobalizedCategory("Source")]
        [GlobalizedName("Type")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public RecoverSourceEnum RecoverSource { get { return recoverSource; } set { recoverSource = value; } }

        /// <summary>
        /// Specify the name of the cataloged data set copy of a table space
        /// </summary>
        [Editor(typeof(ZOSDatasetList), typeof(UITypeEditor))]
        [GlobalizedCategory("Source")]
        [GlobalizedName("Dataset")]
        [PropertyOrder(2)]
        public string Dataset { get; set; }

        /// <summary>
        /// Determines if the primary and secondary connections can be used.
        /// </summary>
        [GlobalizedCategory("Source")]
        [GlobalizedName("Cataloged")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        public bool Cataloged { get { return bCataloged; } set { bCataloged = value; } }

        /// <summary>
        /// specifies the 6-character volume serial identification of a tape volume that contains a data set copy of the table
        /// </summary>
        [GlobalizedCategory("Source")]
        [GlobalizedName("Volume serial identification")]
        [PropertyOrder(4)]
        public string VolSer { get; set; }

        /// <summary>
        /// identifies the tape volume sequence number of the data set copy of a table
        /// </summary>
        [GlobalizedCategory("Source")]
        [GlobalizedName("Sequence number")]
        [PropertyOrder(5)]
        public string SeqNo { get; set; }

        /// <summary>
        /// If true, specifies that DB2-managed data sets can be deleted and redefined during RECOVER.
        /// </summary>
        [GlobalizedCategory("Source")]
        [GlobalizedName("Reuse")]
        [PropertyOrder(6)]
        public bool ReUse { get; set; }

        /// <summary>
        /// If true, this indicates that copy flags that describe backup volumes are not used. 
        /// These flags are generated during a second backup that takes place immediately after a RESTORE SYSTEM or RECOVER process. 
        /// USING CURRENTCOPY specifies that DB2 manages backup selection by referring to the current backup flags. 
        /// For example, it is determined that a backup is on tape OFFLINE, so a warning is issued. 
        /// Use this option to specify that a missing or incorrect backup is to be treated as an error.
        /// </summary>
        [GlobalizedCategory("Source")]
        [GlobalizedName("Current copy")]
        [PropertyOrder(7)]
        public bool CurrentCopy { get; set; }

        #endregion

        #region Property Filter
        /// <summary>
        /// The property descriptor change event.
        /// </summary>
        /// <param name="oProp">The descriptor of the property used to call the filter.</param>
        /// <returns>True if the property is to be displayed</returns>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Delegates to the name-based overload so one set of rules serves both the grid and
            // name lookups.
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// The true property change event that could be called by the true propertyfilter(propertydescriptor) or the
        /// trl PropertyFilter(string).
        /// </summary>
        /// <param name="name">The actual name of the property</param>
        /// <returns>True if the property is to be displayed</returns>
        private bool PropertyFilter(string name)
        {
            switch (name)
            {
                case "RecoverSource":
                    // Page scale hides the whole Source section, since every source row below also
                    // excludes Page.
                    if (recoverScale == RecoverScaleEnum.Page) return false;
                    break;
                case "PartitionNumber":
                    // Partition number needs both a partitioned object and Partition scale,
                    // matching TypeFilter's rules.
                    if (!bIsPartitioned || recoverScale != RecoverScaleEnum.Partition) return false;
                    break;
                case "DatasetNumber":
                    // Dataset number shares PartitionList as its picker source but shows only for
                    // non-partitioned objects at Dataset scale.
                    if (bIsPartitioned || recoverScale != RecoverScaleEnum.Dataset) return false;
                    break;
                case "PageNumber":
                case "Continue":
                    if (recoverScale != RecoverScaleEnum.Page) return false;
                    break;
                case "Dataset":
                case "Cataloged":
                    // An explicit dataset applies only when the source is PRIMARYONLY.
                    if (recoverScale == RecoverScaleEnum.Page || recoverSource != RecoverSourceEnum.PRIMARYONLY) return false;
                    break;
                case "VolSer":
                case "SeqNo":
                    // Tape volume and sequence are needed only for an uncataloged PRIMARYONLY
                    // copy, so toggling Cataloged refreshes the grid.
                    if (recoverScale == RecoverScaleEnum.Page || recoverSource != RecoverSourceEnum.PRIMARYONLY || bCataloged)
                        return false;
                    break;
                case "ReUse":
                case "CurrentCopy":
                    // ReUse and CurrentCopy hide for ERRORRANGE as well as for Page scale.
                    if (recoverScale == RecoverScaleEnum.Page || recoverSource == RecoverSourceEnum.ERRORRANGE) return false;
                    break;
            }
            // Names not listed, including RecoverScale, are always shown.
            return true;
        }
        #endregion
    }

    /// <summary>
    /// A editor of Dataset list on the source side.
    /// </summary>
    internal class ZOSDatasetList : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Assumes the grid instance is a RecoverObjectPropertiesZOS; the cast throws
            // otherwise.
            TrlCollection trls = ((RecoverObjectPropertiesZOS)context.Instance).Trls;

            // The second argument is true here and false in the RBA editor, selecting the dialog's
            // dataset mode.
            using (RecoveryListZOSDialog dialog = new RecoveryListZOSDialog(trls, true))
            {
                DialogResult result = ((XtraForm)dialog).ShowDialog(null);
                // A chosen dataset is trimmed; an empty or null selection yields an empty string.
                if (result == DialogResult.OK)
                    if (!string.IsNullOrEmpty(dialog.Dataset))
                        return dialog.Dataset.Trim();
                    else
                        return "";
            }
            // Cancel returns the prior value, so a dataset already entered is kept.
            return value;
        }
    }


}
