/*
 * Turns a server-type string into a pair of values: a DataSource value, plus one source-specific
 * enum property (or raw text) that goes with it. ToString turns that pair back into the same
 * string. The constructor picks the pair by matching the trimmed, upper-cased input. ToString
 * branches on DataSource first and then on the paired sub-property, so both must be set together
 * for the text to round-trip. PropertyFilter uses the same DataSource so that, for any value, at
 * most one of the many properties labelled "Server type" is kept.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.FunctionMapping
{
    /// <summary>
    /// Only the sub-property paired with the current DataSource carries meaning. The constructor
    /// assigns exactly one of them, and every other one keeps its type's default value.
    /// </summary>
    class ServerType : BaseObjectProperties
    {
        /// <summary>
        /// PropertyFilter and ToString both branch on this value. If it changes without the paired
        /// sub-property being updated, ToString can return String.Empty for Blast, DB2_LUW, Entrez
        /// and HMMER, because their nested switches then find no listed value.
        /// </summary>
        [GlobalizedName("Data source")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [PropertyChange(true)]
        public DataSourceEnum DataSource { get; set; }

        /// <summary>
        /// Ordered 7, while every source-specific property below uses order 9. They all share this
        /// display name and category, which is why PropertyFilter has to keep only the one matching
        /// DataSource.
        /// </summary>
        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(7)]
        [PropertyChange(true)]
        public ServerTypeBlastEnum ServerTypeBlast { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeEntrezEnum ServerTypeEntrez { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeHMMEREnum ServerTypeHMMER { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2UDBEnum ServerTypeDB2UDB { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2ISeriesEnum ServerTypeDB2ISeries { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2ZOSEnum ServerTypeDB2ZOS { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeDB2VMEnum ServerTypeDB2VM { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeInformixEnum ServerTypeInformix { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeSQLServerEnum ServerTypeSQLServer { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeOdbcEnum ServerTypeOdbc { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeOracleEnum ServerTypeOracle { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeSybaseEnum ServerTypeSybase { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeTeradataEnum ServerTypeTeradata { get; set; }

        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public ServerTypeWBIEnum ServerTypeWBI { get; set; }

        /// <summary>
        /// A plain string rather than an enum. It holds the trimmed input, with its original
        /// casing, for any text the constructor does not recognise. ToString returns it unchanged
        /// under DataSourceEnum.Undefined.
        /// </summary>
        [GlobalizedName("Server type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public string ServerTypeUndefined { get; set; }

        /// <summary>
        /// Matching ignores case and surrounding whitespace. For example, " db2/zos " becomes
        /// "DB2/ZOS", which sets ServerTypeDB2ZOS and DataSource DB2_ZOS. Each call assigns
        /// DataSource and exactly one sub-property.
        /// </summary>
        public ServerType(string serverType)
        {
            // This check has to come before Trim, which would throw on null. A null input gets the
            // same pair as the "DB2/UDB" case below.
            if (serverType == null)
            {
                this.ServerTypeDB2UDB = ServerTypeDB2UDBEnum.DB2slashUDB;
                this.DataSource = DataSourceEnum.DB2_LUW;
                return;
            }
            // ToUpperInvariant keeps matching independent of the current culture, which is why
            // every case label below is written in upper case.
            switch (serverType.Trim().ToUpperInvariant())
            {

                // The five BLAST-style strings all share DataSource Blast and differ only in the
                // ServerTypeBlast value. ToString maps each value back to its own string.
                case "BLASTN":
                    this.ServerTypeBlast = ServerTypeBlastEnum.Blast_BLASTN;
                    this.DataSource = DataSourceEnum.Blast;
                    break;

                case "BLASTP":
                    this.ServerTypeBlast = ServerTypeBlastEnum.Blast_BLASTP;
                    this.DataSource = DataSourceEnum.Blast;
                    break;

                case "BLASTX":
                    this.ServerTypeBlast = ServerTypeBlastEnum.Blast_BLASTX;
                    this.DataSource = DataSourceEnum.Blast;
                    break;

                case "TBLASTN":
                    this.ServerTypeBlast = ServerTypeBlastEnum.Blast_TBLASTN;
                    this.DataSource = DataSourceEnum.Blast;
                    break;

                case "TBLASTX":
                    this.ServerTypeBlast = ServerTypeBlastEnum.Blast_TBLASTX;
                    this.DataSource = DataSourceEnum.Blast;
                    break;

                // Pairs with DataSource DB2_AS400. PropertyFilter and ToString rely on this same
                // pairing, so all three places must change together.
                case "DB2/ISERIES":
                    this.ServerTypeDB2ISeries = ServerTypeDB2ISeriesEnum.DB2slashISERIES;
                    this.DataSource = DataSourceEnum.DB2_AS400;
                    break;

                case "DB2/UDB":
                    this.ServerTypeDB2UDB = ServerTypeDB2UDBEnum.DB2slashUDB;
                    this.DataSource = DataSourceEnum.DB2_LUW;
                    break;

                case "DB2/VM":
                    this.ServerTypeDB2VM = ServerTypeDB2VMEnum.DB2slashVM;
                    this.DataSource = DataSourceEnum.DB2_VM;
                    break;

                case "DB2/ZOS":
                    this.ServerTypeDB2ZOS = ServerTypeDB2ZOSEnum.DB2slashZOS;
                    this.DataSource = DataSourceEnum.DB2_ZOS;
                    break;

                // Entrez and HMMER work like Blast: several strings share one DataSource and are
                // told apart only by the sub-property value.
                case "NUCLEOTIDE":
                    this.ServerTypeEntrez = ServerTypeEntrezEnum.Entrez_NUCLEOTIDE;
                    this.DataSource = DataSourceEnum.Entrez;
                    break;

                case "OMIM":
                    this.ServerTypeEntrez = ServerTypeEntrezEnum.Entrez_OMIM;
                    this.DataSource = DataSourceEnum.Entrez;
                    break;

                case "PUBMED":
                    this.ServerTypeEntrez = ServerTypeEntrezEnum.Entrez_PUBMED;
                    this.DataSource = DataSourceEnum.Entrez;
                    break;

                case "PFAM":
                    this.ServerTypeHMMER = ServerTypeHMMEREnum.HMMER_PFAM;
                    this.DataSource = DataSourceEnum.HMMER;
                    break;

                case "SEARCH":
                    this.ServerTypeHMMER = ServerTypeHMMEREnum.HMMER_SEARCH;
                    this.DataSource = DataSourceEnum.HMMER;
                    break;

                case "INFORMIX":
                    this.ServerTypeInformix = ServerTypeInformixEnum.Informix_INFORMIX;
                    this.DataSource = DataSourceEnum.Informix;
                    break;

                case "MSSQLSERVER":
                    this.ServerTypeSQLServer = ServerTypeSQLServerEnum.MsSQLServer_MSSQLSERVER;
                    this.DataSource = DataSourceEnum.MSSQLSERVER;
                    break;

                // For several sources the input string and the DataSource name differ: ODBC pairs
                // with ODBCDataSource, ORACLE with OracleNet8, and WBI with WebSphere. ToString
                // reverses each of these pairs.
                case "ODBC":
                    this.ServerTypeOdbc = ServerTypeOdbcEnum.Odbc_ODBC;
                    this.DataSource = DataSourceEnum.ODBCDataSource;
                    break;

                case "ORACLE":
                    this.ServerTypeOracle = ServerTypeOracleEnum.Oracle_ORACLE;
                    this.DataSource = DataSourceEnum.OracleNet8;
                    break;

                case "SYBASE":
                    this.ServerTypeSybase = ServerTypeSybaseEnum.Sybase_SYBASE;
                    this.DataSource = DataSourceEnum.Sybase;
                    break;

                case "TERADATA":
                    this.ServerTypeTeradata = ServerTypeTeradataEnum.Teradata_TERADATA;
                    this.DataSource = DataSourceEnum.Teradata;
                    break;

                case "WBI":
                    this.ServerTypeWBI = ServerTypeWBIEnum.WebSphere_WBI;
                    this.DataSource = DataSourceEnum.WebSphere;
                    break;

                // Unknown text is only trimmed, not upper-cased. " MyServer " is stored as
                // "MyServer", so ToString returns "MyServer" rather than the upper-case form used
                // for matching.
                default:
                    this.ServerTypeUndefined = serverType.Trim();
                    this.DataSource = DataSourceEnum.Undefined;
                    break;
            }
        }// ServerType

        /// <summary>
        /// Returns whether a property is kept. Each source-specific property passes only when
        /// DataSource equals its paired value. Any property name not listed, including DataSource
        /// itself, reaches the final return and is always kept.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "ServerTypeBlast":
                    return (this.DataSource == DataSourceEnum.Blast);

                case "ServerTypeEntrez":
                    return (this.DataSource == DataSourceEnum.Entrez);

                case "ServerTypeHMMER":
                    return (this.DataSource == DataSourceEnum.HMMER);

                case "ServerTypeDB2UDB":
                    return (this.DataSource == DataSourceEnum.DB2_LUW);

                case "ServerTypeDB2ISeries":
                    return (this.DataSource == DataSourceEnum.DB2_AS400);

                case "ServerTypeDB2ZOS":
                    return (this.DataSource == DataSourceEnum.DB2_ZOS);

                case "ServerTypeDB2VM":
                    return (this.DataSource == DataSourceEnum.DB2_VM);

                case "ServerTypeInformix":
                    return (this.DataSource == DataSourceEnum.Informix);

                case "ServerTypeSQLServer":
                    return (this.DataSource == DataSourceEnum.MSSQLSERVER);

                case "ServerTypeOdbc":
                    return (this.DataSource == DataSourceEnum.ODBCDataSource);

                case "ServerTypeOracle":
                    return (this.DataSource == DataSourceEnum.OracleNet8);

                case "ServerTypeSybase":
                    return (this.DataSource == DataSourceEnum.Sybase);

                case "ServerTypeTeradata":
                    return (this.DataSource == DataSourceEnum.Teradata);

                case "ServerTypeWBI":
                    return (this.DataSource == DataSourceEnum.WebSphere);

                // ServerTypeUndefined is shared by every DataSource value listed here that has no
                // sub-enum of its own. It also passes when DataSource holds 0, the default value
                // of any enum.
                case "ServerTypeUndefined":
                    return ((this.DataSource == 0) ||
                            (this.DataSource == DataSourceEnum.Excel) ||
                            (this.DataSource == DataSourceEnum.OLE_DB) ||
                            (this.DataSource == DataSourceEnum.Table_Structured) ||
                            (this.DataSource == DataSourceEnum.Undefined) ||
                            (this.DataSource == DataSourceEnum.Web_services) ||
                            (this.DataSource == DataSourceEnum.XML_DataSource));

            }// switch
            return true;
        }//PropertyFilter

        /// <summary>
        /// Produces text the constructor accepts, so new ServerType(x.ToString()) gives the same
        /// DataSource and sub-property for every recognised source. For Undefined it returns the
        /// stored text, which came from the constructor's default case and therefore lands there
        /// again.
        /// </summary>
        public override string ToString()
        {
            switch (this.DataSource)
            {
                // Sources with several server types need this nested switch. If ServerTypeBlast
                // holds none of the five values, break leads to the empty-string return.
                case DataSourceEnum.Blast:
                    switch (this.ServerTypeBlast)
                    {
                        case ServerTypeBlastEnum.Blast_BLASTN:
                            return "BLASTN";

                        case ServerTypeBlastEnum.Blast_BLASTP:
                            return "BLASTP";

                        case ServerTypeBlastEnum.Blast_BLASTX:
                            return "BLASTX";

                        case ServerTypeBlastEnum.Blast_TBLASTN:
                            return "TBLASTN";

                        case ServerTypeBlastEnum.Blast_TBLASTX:
                            return "TBLASTX";
                    }// switch
                    break;

                // Sources with a single server type return fixed text and never read their
                // sub-property.
                case DataSourceEnum.DB2_AS400:
                    return "DB2/ISERIES";


                // Only DB2slashUDB is handled here. Any other ServerTypeDB2UDB value falls through
                // to String.Empty.
                case DataSourceEnum.DB2_LUW:
                    switch (this.ServerTypeDB2UDB)
                    {
                        case ServerTypeDB2UDBEnum.DB2slashUDB:
                            return "DB2/UDB";

                    }// switch
                    break;

                case DataSourceEnum.DB2_VM:
                    return "DB2/VM";

                case DataSourceEnum.DB2_ZOS:
                    return "DB2/ZOS";

                case DataSourceEnum.Entrez:
                    switch (this.ServerTypeEntrez)
                    {
                        case ServerTypeEntrezEnum.Entrez_NUCLEOTIDE:
                            return "NUCLEOTIDE";

                        case ServerTypeEntrezEnum.Entrez_OMIM:
                            return "OMIM";

                        case ServerTypeEntrezEnum.Entrez_PUBMED:
                            return "PUBMED";

                    }// switch
                    break;

                case DataSourceEnum.HMMER:
                    switch (this.ServerTypeHMMER)
                    {
                        case ServerTypeHMMEREnum.HMMER_PFAM:
                            return "PFAM";

                        case ServerTypeHMMEREnum.HMMER_SEARCH:
                            return "SEARCH";

                    }// switch
                    break;

                case DataSourceEnum.Informix:
                    return "INFORMIX";

                case DataSourceEnum.MSSQLSERVER:
                    return "MSSQLSERVER";

                case DataSourceEnum.ODBCDataSource:
                    return "ODBC";

                case DataSourceEnum.OracleNet8:
                    return "ORACLE";

                case DataSourceEnum.Sybase:
                    return "SYBASE";

                case DataSourceEnum.Teradata:
                    return "TERADATA";

                case DataSourceEnum.WebSphere:
                    return "WBI";

                // Returns the stored text exactly as given. Unlike every other branch, it is not
                // upper-cased.
                case DataSourceEnum.Undefined:
                    return this.ServerTypeUndefined;

            }// switch

            // Reached for any DataSource value without a case above (for example Excel, OLE_DB,
            // Table_Structured, Web_services, XML_DataSource or 0), and for multi-type sources
            // whose sub-property matched nothing.
            return String.Empty;
        }// ToString

    }// ServerType class
}
