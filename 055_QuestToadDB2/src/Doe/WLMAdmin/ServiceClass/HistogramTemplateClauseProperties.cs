/*
 * Property-grid model for the histogram template clause of a DB2 service class, with globalized
 * names, categories and descriptions. XML serialization skips the chosen template, which is held
 * as a trl. Its name is written through SuperClassStorage, and on load that name is only kept in a
 * private field. SetHistogramTrlsFromTemplate then rebuilds the trl from the name using the
 * connection, so a connection must be set before it runs. HistogramList builds the trl that
 * queries the catalog for histogram template names.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.WLMAdmin.ServiceClass;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;


namespace Quest.Toad.DB2.Doe.WLMAdmin.ServiceClass
{
    [XmlRoot(ElementName = "Histogram Template Clause")]
    public sealed class HistogramTemplateClauseProperties : GlobalizedObject
    {
        private const string STR_General = "General";
        /// <summary>
        /// Stays null when the parameterless constructor is used; HistogramList then returns null,
        /// and rebuilding a template trl needs it set.
        /// </summary>
        private IConnection m_conn;

        /// <summary>
        /// If the object has parameters with lovs, then the parameterized constructor must be used.
        /// </summary>
        public HistogramTemplateClauseProperties()
        {
        }

        public HistogramTemplateClauseProperties(IConnection connection)
        {
            m_conn = connection;
        }

        [XmlIgnore]
        [Browsable(false)]
        public IConnection Connection
        {
            get { return m_conn; }
            set { m_conn = value; }
        }

        /// <summary>
        /// Template name read back from XML, held until SetHistogramTrlsFromTemplate turns it into
        /// a trl.
        /// </summary>
        private string m_histogramStorage;

        [GlobalizedName("Histogram name")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(0)]
        [GlobalizedDescription("The histogram template to use when collecting activity data for activities executing in the service class")]
        public DorleRia.Schema.DB2.DBModel.CNS2ServiceClass.HistTemplInd HistogramTemplateClause
        {
            get;
            set;
        }

        [GlobalizedName("Histogram template")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(0)]
        [GlobalizedDescription("")]
        [TrlEditor("HistogramList", TrlDisplayType.String, null, null, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [XmlIgnore]
        public ITrl TemplateName { get; set; }

        // proxy property for serializing the superclass trl info
        [Browsable(false)]
        public string SuperClassStorage
        {
            // Writes only the template's name, or an empty string when none is chosen, so the XML
            // carries a plain string in place of the trl.
            get
            {
                if (TemplateName != null)
                    return TemplateName.Name;
                return String.Empty;
            }
            // Does not touch TemplateName; the value waits in m_histogramStorage.
            set
            {
                m_histogramStorage = value;
            }
        }

        /// <summary>
        /// This method must be called between the serializetion and when the form is displayed.
        /// </summary>
        public void SetHistogramTrlsFromTemplate()
        {
            // Null or empty storage leaves TemplateName unchanged, as when the getter wrote an
            // empty string because nothing was chosen.
            if (!string.IsNullOrEmpty(m_histogramStorage))
            {
                TemplateName = BuildSuperClassListTrl(m_histogramStorage);
            }
        }
        /// <summary>
        /// Local factory method for building trls based on the histogram template name.
        /// </summary>
        /// <param name="schemaListName">histogram template name</param>
        /// <returns>ITrl</returns>
        private ITrl BuildSuperClassListTrl(string schemaListName)
        {
            ITrl trl = Connection.TypeTrl;
            // The parent path is the connection type trl's location plus "HISTOGRAM/"; the parser
            // takes the template name as the database object, and ServiceClassTrl wraps the parsed
            // trl with the connection.
            string histLocation = m_conn.TypeTrl.Location + "HISTOGRAM/";
            TrlParser parser = new TrlParser(histLocation);
            parser.DatabaseObject = schemaListName;

            ServiceClassTrl scTrl = new ServiceClassTrl(parser.Trl, Connection);

            return scTrl;
        }


        /// <summary>
        /// Get a new SQL trl for the list of histograms on the remote database.
        /// </summary>
        [Browsable(false)]
        public ITrl HistogramList 
        { 
            get 
            {
                if (m_conn == null)
                    return null;

                string histLocation = m_conn.TypeTrl.Location + "HISTOGRAM/";
                SqlTrl trl = new SqlTrl(histLocation, m_conn);
                // Read-only query at uncommitted-read isolation.
                trl.Statement = @"SELECT TEMPLATENAME from SYSCAT.HISTOGRAMTEMPLATES for fetch only with ur;";
                // A new trl is built on every get and its cache is invalidated, so the list
                // reflects the catalog at the time of each read.
                trl.InvalidateCache();

                return trl;
            }  
        }


        [Browsable(false)]
        public string GetKey()
        {
            // The key is whatever ToString returns.
            return ToString();
        }

        /// <summary>
        /// Returns false for every property, so none is forced read-only here.
        /// </summary>
        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor property)
        {
            return false;
        }


    }
}
