/*
 * Models one histogram template entry of a work action for a property grid: the template kind as
 * an enum and the chosen template name as a Trl object, whose name is also copied into a plain
 * string. The name editor takes its choices from HistogramList, which queries
 * SYSCAT.HISTOGRAMTEMPLATES over the connection given to the constructor. ForceReadOnly locks the
 * kind, so the owner sets it once and users change only the name.
 */
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.GlobalizedProperties;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.Doe.WLMAdmin.WorkActionSet
{
    // SYSCAT.HISTOGRAMTEMPLATES
    public sealed class HistogramTemplateProperties : GlobalizedObject
    {
        // Categories
        private const string STR_Histogram = "General";

        /// <summary>
        /// Set only by the connection constructor; after the parameterless constructor it stays
        /// null and HistogramList returns null.
        /// </summary>
        private readonly Toad.Db.IConnection m_conn = null;
        private Toad.Trl.ITrl m_histogramName = null;

        public HistogramTemplateProperties() { }
        public HistogramTemplateProperties(Toad.Db.IConnection connection)
        {
            m_conn = connection;
        }

        [GlobalizedName("Histogram name")]
        [GlobalizedCategory(STR_Histogram)]
        [GlobalizedDescription("The histogram template to use when collecting aggregate activity data")]
        [PropertyOrder(0)]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("HistTemplateTypeFilter")]
        [XmlIgnore]
        public HistTemplInd HistogramTemplate { get; set; }

        [GlobalizedName("Histogram template")]
        [GlobalizedCategory(STR_Histogram)]
        [GlobalizedDescription("The name of the histogram template")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [TrlEditor("HistogramList", TrlDisplayType.Description)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [Required(typeof(TrlEditor))]
        public Toad.Trl.ITrl HistogramName
        {
            get
            {
                return m_histogramName;
            }
            set
            {
                // A null value clears the Trl but leaves HistogramNameStorage holding the
                // previously chosen name.
                m_histogramName = value;
                if (value != null)
                    HistogramNameStorage = value.Name;
            }
        }
        /// <summary>
        /// String copy of the chosen template's Name, hidden from the grid and excluded from XML
        /// like the Trl itself.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string HistogramNameStorage { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public Toad.Db.IConnection Conn
        {
            get { return m_conn; }
        }

        [Browsable(false)]
        public Toad.Trl.ITrl HistogramList
        {
            get
            {
                if (Conn == null)
                    return null;

                // The list location is the connection's Trl location with "HISTOGRAMTEMPLATE/"
                // appended.
                string location = Conn.TypeTrl.Location + "HISTOGRAMTEMPLATE/";

                Toad.Trl.ITrl trl = new Toad.Trl.SqlTrl(location, Conn)
                {
                    Statement = @"select templatename from SYSCAT.HISTOGRAMTEMPLATES for fetch only with ur;"
                };

                ((Toad.Trl.SqlTrl)trl).InvalidateCache();
                // Each read builds a new SqlTrl, so two reads never return the same instance.
                return trl;
            }
        }

        /// <summary>
        /// Accepts every HistTemplInd value, so the enum filter hides nothing.
        /// </summary>
        public bool HistTemplateTypeFilter(HistTemplInd type)
        {
            return true;
        }

        /// <summary>
        /// Only HistogramTemplate is forced read-only; every other property keeps its normal
        /// editability.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "HistogramTemplate":
                    return true;
            }
            return false;
        }
    }
}
