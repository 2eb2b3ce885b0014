/*
 * Describes one federated server for editing in a property grid and for XML serialization under
 * the root element FederatedServer. DataSource drives the rest: PropertyFilter accepts exactly one
 * of the per-source server-type properties, and accepts the user name and password only for the
 * four DB2 sources, clearing them whenever it rejects them. The password is masked by
 * CustomPassConverter and left out of XML. The wrapper name is picked from a list that
 * StringListConverter loads through Location and Connection. ServerVersion keeps its previous
 * value so that an entry whose first character is not a digit can be rolled back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.Server
{
    /// <summary>
    /// XmlSerializer uses FederatedServer as the root element name instead of the class name, so
    /// stored documents do not depend on the class name.
    /// </summary>
    [XmlRootAttribute(ElementName = "FederatedServer")]
    public sealed class FederatedServerProperties : BaseObjectProperties, ICloneable
    {
        #region Enums
        /// <summary>
        /// Values run from 0 in declaration order, so BioRS is 0 and Undefined, the last, is 20. A
        /// new member also needs a case in PropertyFilter, either its own server-type property or a
        /// place in the ServerTypeUndefined list; otherwise no server-type property is accepted for
        /// it.
        /// </summary>
        public enum DataSourceEnum
        {
            [GlobalizedNameAttribute("BioRS")]			BioRS = 0,
            [GlobalizedNameAttribute("Blast")]			Blast,
            [GlobalizedNameAttribute("Entrez")]			Entrez,
            [GlobalizedNameAttribute("Excel")]			Excel,
            [GlobalizedNameAttribute("HMMER")]			HMMER,
            [GlobalizedNameAttribute("DB2 LUW")]		DB2_LUW,
            [GlobalizedNameAttribute("DB2 System i and AS/400")] DB2_AS400,
            [GlobalizedNameAttribute("DB2 ZOS")]		DB2_ZOS,
            [GlobalizedNameAttribute("DB2 VM")]			DB2_VM,
            [GlobalizedNameAttribute("Informix")]		Informix,
            [GlobalizedNameAttribute("Microsoft SQL Server")] MSSQLSERVER,
            [GlobalizedNameAttribute("ODBC")]			ODBCDataSource,
            [GlobalizedNameAttribute("OLE DB")]			OLE_DB,
            [GlobalizedNameAttribute("Oracle Net8")]	OracleNet8,
            [GlobalizedNameAttribute("Sybase CTLIB")]	Sybase,
            [GlobalizedNameAttribute("Table Structured file")] Table_Structured,
            [GlobalizedNameAttribute("Teradata")]		Teradata,
            [GlobalizedNameAttribute("Web services")]	Web_services,
            [GlobalizedNameAttribute("WebSphere")]		WebSphere,
            [GlobalizedNameAttribute("XML")]			XML_DataSource,

			[GlobalizedNameAttribute("Undefined")]		Undefined
        }

        /// <summary>
        /// Each server-type enum starts at 0, so its backing field's default already holds the
        /// first member; for example serverTypeBlast starts as Blast_BLASTN. Most of these enums
        /// have a single member.
        /// </summary>
        public enum ServerTypeBlastEnum
        {
            [GlobalizedNameAttribute("BLASTN")]			Blast_BLASTN = 0,
            [GlobalizedNameAttribute("BLASTP")]			Blast_BLASTP,
            [GlobalizedNameAttribute("BLASTX")]			Blast_BLASTX,
            [GlobalizedNameAttribute("TBLASTN")]		Blast_TBLASTN,
            [GlobalizedNameAttribute("TBLASTX")]		Blast_TBLASTX,
        }
        public enum ServerTypeDB2ISeriesEnum
        {
            [GlobalizedNameAttribute("DB2/ISERIES")]	DB2slashISERIES = 0,
        }
        public enum ServerTypeDB2UDBEnum
        {
            [GlobalizedNameAttribute("DB2/UDB")]		DB2slashUDB = 0
        }
        public enum ServerTypeDB2VMEnum
        {
            [GlobalizedNameAttribute("DB2/VM")]			DB2slashVM = 0,
        }
        public enum ServerTypeDB2ZOSEnum
        {
            [GlobalizedNameAttribute("DB2/ZOS")]		DB2slashZOS = 0,
        }
        public enum ServerTypeEntrezEnum
        {
            [GlobalizedNameAttribute("NUCLEOTIDE")] 	Entrez_NUCLEOTIDE = 0,
            [GlobalizedNameAttribute("OMIM")]			Entrez_OMIM,
            [GlobalizedNameAttribute("PUBMED")]			Entrez_PUBMED
        }
        public enum ServerTypeHMMEREnum
        {
            [GlobalizedNameAttribute("PFAM")]			HMMER_PFAM = 0,
            [GlobalizedNameAttribute("SEARCH")]			HMMER_SEARCH
        }
        public enum ServerTypeInformixEnum
        {
            [GlobalizedNameAttribute("INFORMIX")]		Informix_INFORMIX = 0
        }
        public enum ServerTypeSQLServerEnum
        {
            [GlobalizedNameAttribute("MSSQLSERVER")]	MsSQLServer_MSSQLSERVER = 0
        }
        public enum ServerTypeOdbcEnum
        {
            [GlobalizedNameAttribute("ODBC")]			Odbc_ODBC = 0
        }
        public enum ServerTypeOracleEnum
        {
            [GlobalizedNameAttribute("ORACLE")]			Oracle_ORACLE = 0
        }
        public enum ServerTypeSybaseEnum
        {
            [GlobalizedNameAttribute("SYBASE")]			Sybase_SYBASE = 0
        }
        public enum ServerTypeTeradataEnum
        {
            [GlobalizedNameAttribute("TERADATA")]		Teradata_TERADATA = 0
        }
        public enum ServerTypeWBIEnum
        {
            [GlobalizedNameAttribute("WBI")]			WebSphere_WBI = 0
        }
        public enum ServerTypeUndefinedEnum
        {
            [GlobalizedNameAttribute("Undefined")]			Undefined = 0
        }
        #endregion


        #region Fields
        /// <summary>
        /// Created with the instance so that ServerOptions is non-null from the start; the setter
        /// can still replace it with any value, including null.
        /// </summary>
        private ServerOptionsPropertiesCollection serverOptions = new ServerOptionsPropertiesCollection();

        /// <summary>
        /// Starts as Undefined, so until a source is chosen PropertyFilter accepts only
        /// ServerTypeUndefined among the server types and rejects and clears the credentials.
        /// </summary>
        private DataSourceEnum dataSource = DataSourceEnum.Undefined;

        /// <summary>
        /// One field per data source. Only the field that PropertyFilter matches to dataSource
        /// matters at a time; the others keep whatever they last held.
        /// </summary>
        private ServerTypeBlastEnum serverTypeBlast;
        private ServerTypeEntrezEnum serverTypeEntrez;
        private ServerTypeHMMEREnum serverTypeHMMER;
        private ServerTypeDB2UDBEnum serverTypeDB2UDB;
        private ServerTypeDB2ISeriesEnum serverTypeDB2ISeries;
        private ServerTypeDB2ZOSEnum serverTypeDB2ZOS;
        private ServerTypeDB2VMEnum serverTypeDB2VM;
        private ServerTypeInformixEnum serverTypeInformix;
        private ServerTypeSQLServerEnum serverTypeSQLServer;
        private ServerTypeOdbcEnum serverTypeOdbc;
        private ServerTypeOracleEnum serverTypeOracle;
        private ServerTypeSybaseEnum serverTypeSybase;
        private ServerTypeTeradataEnum serverTypeTeradata;
        private ServerTypeWBIEnum serverTypeWBI;
        private ServerTypeUndefinedEnum serverTypeUndefined;

        /// <summary>
        /// isAlter and oldDataSource are read only by the credentials case of PropertyFilter.
        /// </summary>
        private bool isAlter;
        private DataSourceEnum oldDataSource;

        private string serverUserId = string.Empty;
        private string serverPassword = string.Empty;
        /// <summary>
        /// Both start as "0". oldVersion is overwritten on every ServerVersion assignment, so it
        /// holds the value from just before the last set.
        /// </summary>
        private string serverVersion = "0";
        private string oldVersion = "0";


        private string serverWrapper = string.Empty;
        #endregion

        #region Constructors

        public FederatedServerProperties()
        {
        }

        /// <summary>
        /// Stores the connection in the inherited Connection property, which StringListConverter
        /// reads when it queries the wrapper list.
        /// </summary>
        public FederatedServerProperties(IConnection connection)
        {
            Connection = connection;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Browsable(false) keeps this property and the next few out of the property grid.
        /// </summary>
        [Browsable(false)]
        public bool IsAlter
        {
            get { return isAlter; }
            set { isAlter = value; }
        }

        /// <summary>
        /// Compared with dataSource when IsAlter is true, to decide whether the credentials are
        /// accepted.
        /// </summary>
        [Browsable(false)]
        public DataSourceEnum OldDataSource
        {
            get { return oldDataSource; }
            set { oldDataSource = value; }
        }

        /// <summary>
        /// Passed with Connection to WrapperListTrl when the wrapper-name list is built.
        /// </summary>
        [Browsable(false)]
        public string Location { get; set; }

        [Browsable(false)]
        public string ServerName { get; set; }

       

        [Browsable(false)]
        public ServerOptionsPropertiesCollection ServerOptions { get { return serverOptions; } set { serverOptions = value; } }

        [GlobalizedName("User name")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(20)]
        public string ServerUserId
        {
            get { return serverUserId; }
            set { serverUserId = value; }
        }

        /// <summary>
        /// XmlIgnore keeps the password out of serialized XML, and CustomPassConverter displays it
        /// as a run of mask characters of the same length.
        /// </summary>
        [GlobalizedName("Password")]
        [GlobalizedCategory(" General")]
        [TypeConverter(typeof(CustomPassConverter))]
        [PropertyOrder(21)]
        [XmlIgnore]
        public string ServerPassword
        {
            get { return serverPassword; }
            set { serverPassword = value; }
        }

        [GlobalizedName("Server version")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(30)]
        [PropertyChange(true)]
        public string ServerVersion
        {
            get { return serverVersion; }
            set
            {
                // Must run before the assignment so that oldVersion captures the value being
                // replaced; PropertyFilter restores that value when the new one fails its check.
                oldVersion = serverVersion;
                serverVersion = value;
            }
        }
        
        /// <summary>
        /// StringListConverter offers a drop-down of wrapper names read through the connection for
        /// Location, and only those names are allowed.
        /// </summary>
        [TypeConverter(typeof(StringListConverter))]
        [GlobalizedName("Wrapper name")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(35)]
        public string ServerWrapper
        {
            get { return serverWrapper; }
            set { serverWrapper = value; }
        }


        /// <summary>
        /// The chosen value decides which server-type property PropertyFilter accepts and whether
        /// it accepts the user name and password.
        /// </summary>
        [GlobalizedName("Data source")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [PropertyChange(true)]
        public DataSourceEnum DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }


        /// <summary>
        /// All server-type properties share the display name Server type and the same category;
        /// only this one uses order 7, the rest use 9. PropertyFilter accepts only one of them for
        /// any data source.
        /// </summary>
        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(7)]
        [PropertyChange(true)]
        public ServerTypeBlastEnum ServerTypeBlast
        {
            get { return serverTypeBlast; }
            set { serverTypeBlast = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeEntrezEnum ServerTypeEntrez
        {
            get { return serverTypeEntrez; }
            set { serverTypeEntrez = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeHMMEREnum ServerTypeHMMER
        {
            get { return serverTypeHMMER; }
            set { serverTypeHMMER = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2UDBEnum ServerTypeDB2UDB
        {
            get { return serverTypeDB2UDB; }
            set { serverTypeDB2UDB = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2ISeriesEnum ServerTypeDB2ISeries
        {
            get { return serverTypeDB2ISeries; }
            set { serverTypeDB2ISeries = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2ZOSEnum ServerTypeDB2ZOS
        {
            get { return serverTypeDB2ZOS; }
            set { serverTypeDB2ZOS = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2VMEnum ServerTypeDB2VM
        {
            get { return serverTypeDB2VM; }
            set { serverTypeDB2VM = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeInformixEnum ServerTypeInformix
        {
            get { return serverTypeInformix; }
            set { serverTypeInformix = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeSQLServerEnum ServerTypeSQLServer
        {
            get { return serverTypeSQLServer; }
            set { serverTypeSQLServer = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeOdbcEnum ServerTypeOdbc
        {
            get { return serverTypeOdbc; }
            set { serverTypeOdbc = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeOracleEnum ServerTypeOracle
        {
            get { return serverTypeOracle; }
            set { serverTypeOracle = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeSybaseEnum ServerTypeSybase
        {
            get { return serverTypeSybase; }
            set { serverTypeSybase = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeTeradataEnum ServerTypeTeradata
        {
            get { return serverTypeTeradata; }
            set { serverTypeTeradata = value; }
        }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeWBIEnum ServerTypeWBI
        {
            get { return serverTypeWBI; }
            set { serverTypeWBI = value; }
        }

        /// <summary>
        /// Stands for the data sources that have no server-type enum of their own.
        /// </summary>
        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeUndefinedEnum ServerTypeUndefined
        {
            get { return serverTypeUndefined; }
            set { serverTypeUndefined = value; } 
        }

        /// <summary>
        /// Decides, by property name, whether to accept each property, based mainly on DataSource;
        /// names with no case fall through to the final return true. It also changes state: the
        /// ServerVersion case can reset the version and show a warning dialog, and the credentials
        /// cases can clear ServerUserId and ServerPassword. Each call may therefore have these
        /// effects.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                // Each server-type case accepts its property only when DataSource is the matching
                // source. With DataSource = Entrez, only ServerTypeEntrez passes and every other
                // server-type case returns false.
                case "ServerTypeBlast":
                    return (DataSource == DataSourceEnum.Blast);

                case "ServerTypeEntrez":
                    return (DataSource == DataSourceEnum.Entrez);

                case "ServerTypeHMMER":
                    return (DataSource == DataSourceEnum.HMMER);

                case "ServerTypeDB2UDB":
                    return (DataSource == DataSourceEnum.DB2_LUW);

                case "ServerTypeDB2ISeries":
                    return (DataSource == DataSourceEnum.DB2_AS400);

                case "ServerTypeDB2ZOS":
                    return (DataSource == DataSourceEnum.DB2_ZOS);

                case "ServerTypeDB2VM":
                    return (DataSource == DataSourceEnum.DB2_VM);

                case "ServerTypeInformix":
                    return (DataSource == DataSourceEnum.Informix);

                case "ServerTypeSQLServer":
                    return (DataSource == DataSourceEnum.MSSQLSERVER);

                case "ServerTypeOdbc":
                    return (DataSource == DataSourceEnum.ODBCDataSource);

                case "ServerTypeOracle":
                    return (DataSource == DataSourceEnum.OracleNet8);

                case "ServerTypeSybase":
                    return (DataSource == DataSourceEnum.Sybase);

                case "ServerTypeTeradata":
                    return (DataSource == DataSourceEnum.Teradata);

                case "ServerTypeWBI":
                    return (DataSource == DataSourceEnum.WebSphere);
                // This case only validates the version; the property itself is accepted whether or
                // not the check passes.
                case "ServerVersion":
                    try
                    {
                        if (!string.IsNullOrEmpty(ServerVersion))
                        {
                            // Parses just the first character as a number. "9.7" gives "9" and
                            // passes, while "V9" gives "V" and throws FormatException. The parsed
                            // value is not used otherwise.
                            Int16 version = Convert.ToInt16(ServerVersion.Substring(0, 1));
                        }
                    }
                    catch (Exception exception)
                    {
                        // Goes through the setter, so serverVersion returns to the prior value and
                        // oldVersion takes the rejected text. The exception message is then shown
                        // in a warning dialog with an OK button.
                        ServerVersion = oldVersion;
                        ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OkOnly, DialogResult.OK,
                            SystemIcons.Warning, Global.ApplicationTitle, exception.Message);
                    }

                    return true;
                // Accepted for Undefined and for the six sources without a server-type enum of
                // their own. Together with the cases above, exactly one server-type property is
                // accepted for every DataSource value.
                case "ServerTypeUndefined":
                    return (DataSource == DataSourceEnum.Undefined || DataSource == DataSourceEnum.BioRS ||
                            DataSource == DataSourceEnum.Excel || 
                            DataSource == DataSourceEnum.OLE_DB || 
                            DataSource == DataSourceEnum.Table_Structured || 
                            DataSource == DataSourceEnum.Web_services || 
                            DataSource == DataSourceEnum.XML_DataSource);

                // User name and password share one rule, and both are cleared together whenever
                // either one is rejected.
                case "ServerUserId":
                case "ServerPassword":
                    // For anything other than the four DB2 sources, both credentials are cleared
                    // so that no old values remain, and the property is rejected.
                    if (DataSource != DataSourceEnum.DB2_AS400 && DataSource != DataSourceEnum.DB2_LUW &&
                        DataSource != DataSourceEnum.DB2_VM && DataSource != DataSourceEnum.DB2_ZOS)
                    {
                        ServerUserId = string.Empty;
                        ServerPassword = string.Empty;
                        return false;
                    }
                    // When altering, the credentials are accepted only if the data source changed.
                    // An old value of DB2_LUW with a current value of DB2_LUW clears and rejects
                    // them, while an old value of OracleNet8 with a current value of DB2_ZOS
                    // accepts them.
                    if (isAlter)
                    {
                        if (oldDataSource== dataSource)
                        {
                            ServerUserId = string.Empty;
                            ServerPassword = string.Empty;
                            return false;
 
                        }
                        return true;

                    }
                    return true;
            }

            // Properties with no case, such as ServerName or ServerWrapper, are accepted.
            return true;
        }


        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new FederatedServerProperties();
        }

        #endregion
    }
}
