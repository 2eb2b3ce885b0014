using System;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Db;

using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2.Doe.Tablespace;

using RowCompressionModeInd = DorleRia.Schema.DB2.DBModel.CNS2Table_UDB.RowCompressionModeInd;
using TabOrgTypeInd = DorleRia.Schema.DB2.DBModel.CNS2Table_UDB.TableOrgInd;
using TableBase = Quest.Toad.Doe.Base;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Doe.Base;
using System.Xml.Serialization;
using DB2ModelDll = DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.TableZOS;

namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>
    /// Class representing the properties for LUW Tables.
    /// </summary>
    /// <remarks>
    /// <para>This class contains the properties for a Table on LUW DB2.</para>
    /// </remarks>
    [XmlRoot(ElementName = "Table")]
    public class LuwTableProperties : BaseTableProperties_LUW, ICloneable, ILuwTableProperties
    {
        #region Constants

        // Property Grid Categories
        private const string GeneralCategory = " \t\t\t\tGeneral";
        private const string StorageCategory = " \t\tStorage";
        private const string DataOrganizationCategory = " \t\t\tData Organization";
        private const string CompressionCategory = " \tCompression";
        private const string LoggingCategory = " Logging";

        #endregion

        #region Interface Properties

        /// <summary>Gets or sets the name of the object.</summary>
        /// <value>This value is the name that will be used when performing operations like Create, Alter, and Drop.</value>
        [Browsable(false)]
        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Provider Properties

        /// <summary>Gets or sets the original name of the table.</summary>
        /// <value>This is the name that the table object originally had.</value>
        /// <remarks>This value is usually used for alter operations, so that the new object can be compared to the old object.</remarks>
        [Browsable(false)]
        [XmlIgnore]
        public string OriginalName
        {
            get;
            set;
        }

        /// <summary>Gets the value representing the list of DMS Tablespaces</summary>
        [Browsable(false)]
        [Unfiltered(true)]
        public ITrl RegularLargeDMSTablespaceList
        {
            get
            {
                ITrl trl = base.Connection.TypeTrl;
                string sTrl = "TABLESPACEDMSREGULARLARGELIST/QUEST_SCHEMA_PLACE_HOLDER";

                return new DB2.Trl.Tablespace.TablespaceDMSRegularLargeListTrl(trl.Location + sTrl, base.Connection);
            }
        }

        /// <summary>Gets the value representing the list of DMS Tablespaces</summary>
        [Browsable(false)]
        [Unfiltered(true)]
        public ITrl LargeDMSTablespaceList
        {
            get
            {
                ITrl trl = base.Connection.TypeTrl;
                string sTrl = "TABLESPACEDMSLARGELIST/QUEST_SCHEMA_PLACE_HOLDER";

                return new DB2.Trl.Tablespace.TablespaceDMSLargeListTrl(trl.Location + sTrl, base.Connection);
            }
        }

        /// <summary>Gets the value representing the SecurityPolicy List</summary>
        [Browsable(false)]
        public ITrl SecurityPolicyList
        {
            get
            {
                return new DB2.Trl.LbacSystem.SecurityPolicyListTrl(Connection);
            }
        }

        /// <summary>Gets the value representing the AuditPolicy List</summary>
        [Browsable(false)]
        public ITrl AuditPolicyList
        {
            get
            {
                return new DB2.Trl.Security.AuditPolicyListTrl(Connection);
            }
        }

        #endregion

        #region Table Properties

        /// <summary>Gets or sets the Data Capture option of the table.</summary>
        [GlobalizedName("Data capture")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public DataCaptureEnum DataCapture { get; set; }


        /// <summary>Gets or sets whether LONG VARCHAR columns are to be reorganized to long field space.</summary>
        [GlobalizedName("Include LONG VARCHAR columns")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(2)]
        public bool IsIncludeLongvarColumns { get; set; }

        /// <summary>Gets or sets if the table is to use value compression.</summary>
        [GlobalizedName("Compress values")]
        [GlobalizedCategory(CompressionCategory)]
        public bool IsValueCompression { get; set; }

        /// <summary>Gets or sets if the table is to use data compression.</summary>
        [GlobalizedName("Compress rows")]
        [GlobalizedCategory(CompressionCategory)]
        public bool IsDataCompression { get; set; }

        /// <summary>Gets or sets the row compression mode to use if data compression or adaptive compression is used.</summary>
        [GlobalizedName("Compress rows")]
        [GlobalizedCategory(CompressionCategory)]
        public RowCompressionModeInd RowCompressionMode { get; set; }

        /// <summary>Gets or sets whether the table will be restricted on a drop.</summary>
        [GlobalizedName("Restrict on drop")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(4)]
        public bool IsRestrictOnDrop { get; set; }

        /// <summary>Gets or sets whether the table will append data.</summary>
        [GlobalizedName("Append data")]
        [GlobalizedCategory(GeneralCategory)]
        public bool AppendData { get; set; }

        /// <summary>Gets or sets the value of percent free.</summary>
        [GlobalizedName("Percent free")]
        [GlobalizedCategory(GeneralCategory)]
        [PropertyOrder(5)]
        public int PercentFree { get; set; }

        /// <summary>Gets or sets the value representing if the table is "volatile" or not.</summary>
        [GlobalizedName("Volatile")]
        [GlobalizedCategory(GeneralCategory)]
        public bool IsVolatile { get; set; }

        /// <summary>Gets or sets the value of the locksize.</summary>
        [GlobalizedName("Locksize")]
        [GlobalizedCategory(GeneralCategory)]
        public LocksizeEnum Locksize { get; set; }

        /// <summary>Gets the value representing the table security policy.</summary>
        [GlobalizedName("Security Policy")]
        [GlobalizedCategory(GeneralCategory)]
        [TrlEditor("SecurityPolicyList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl SecurityPolicy { get; set; }

        /// <summary>Gets the value representing the table audit policy.</summary>
        [GlobalizedName("Audit Policy")]
        [GlobalizedCategory(GeneralCategory)]
        [TrlEditor("AuditPolicyList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl AuditPolicy { get; set; }

        /// <summary>Gets or sets the value representing the table clustering.</summary>
        [System.ComponentModel.TypeConverter(typeof(ClusterStringListConverter))]
        [GlobalizedName("Clustering")]
        [GlobalizedCategory(DataOrganizationCategory)]
        [PropertyOrder(10)]
        [PropertyChange(true)]
        public string Clustering
        {
            get
            {
                return m_clustering;
            }
            // Keeps the MDC flag in step with the clustering choice, so IsMDC reads true exactly
            // when Clustering is set to the MDC entry.
            set
            {
                m_clustering = value;
                this.m_MDC = (m_clustering == ClusterStringListConverter.ClusteringMDC);
            }
        }
        private string m_clustering = ClusterStringListConverter.ClusteringNone;

        /// <summary> Gets or sets the value representing an array will entries with the location of the children provider.
        /// USe this to set up the Column Organized selection for a table. Does not applied to MQT properties.</summary>
        [System.ComponentModel.TypeConverter(typeof(TableOrgStringListConverter))]
        [GlobalizedName("Organized by")]
        [GlobalizedCategory(DataOrganizationCategory)]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        public string ColumnOrganized
        {
            get
            {
                return m_ColumnOrganized;
            }
            // Exact, case-sensitive comparison with "Column". Any other value, including
            // "Default", leaves Clustering untouched.
            set
            {
                m_ColumnOrganized = value;
                // clustering doesn't apply to columnar-organized tables
                if (m_ColumnOrganized == "Column")
                {
                    this.Clustering = ClusterStringListConverter.ClusteringNone;
                }
            }
        }
        private string m_ColumnOrganized = "Default";

        /// <summary>Gets or sets the value determining if the table is MDC or not.</summary>
        [GlobalizedName("Multi-dimensional")]
        [GlobalizedCategory(DataOrganizationCategory)]
        [PropertyOrder(20)]
        [PropertyChange(true)]
        public bool IsMDC
        {
            // Either source can report MDC. This covers values assigned to m_clustering directly
            // by the IsMDC setter as well as values assigned through Clustering.
            get
            {
                return m_MDC || (this.Clustering == ClusterStringListConverter.ClusteringMDC);
            }
            // Writes the backing field rather than the Clustering property, which avoids setting
            // m_MDC a second time. Turning MDC off also resets clustering to none, even if another
            // clustering type was selected.
            set
            {
                m_MDC = value;
                this.m_clustering = m_MDC ? ClusterStringListConverter.ClusteringMDC : ClusterStringListConverter.ClusteringNone;
            }
        }
        private bool m_MDC;

        /// <summary>Gets or sets the value determing if the tabe is partitioned.</summary>
        [GlobalizedName("Partitioned")]
        [GlobalizedCategory(DataOrganizationCategory)]
        [PropertyOrder(30)]
        [PropertyChange(true)]
        public bool IsPartitioned { get; set; }

        /// <summary>Gets or sets the value determining if the table is SystemPeriod-temporal or not.</summary>
        [GlobalizedName("Temporal")]
        [GlobalizedCategory(DataOrganizationCategory)]
        [PropertyOrder(40)]
        public bool IsTemporal { get; set; }

        /// <summary>Gets the value of the tablespaces</summary>
        [TrlEditor("RegularLargeDMSTablespaceList", default(TrlDisplayType), false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Tablespace for indexes")]
        [GlobalizedCategory(StorageCategory)]
        [PropertyOrder(7)]
        [XmlIgnore]
        public ITrl TablespaceForIndexes { get; set; }

        /// <summary>Gets the value of the tablespaces</summary>
        [TrlEditor("LargeDMSTablespaceList", default(TrlDisplayType), false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Tablespace for long data")]
        [GlobalizedCategory(StorageCategory)]
        [PropertyOrder(8)]
        [XmlIgnore]
        public ITrl TablespaceForLongData
        {
            get { return m_tablespaceForLongDataTrl; }
            set { m_tablespaceForLongDataTrl = value; }
        }
        private ITrl m_tablespaceForLongDataTrl;

        /// <summary>Gets or sets the value relating to CDC.</summary>
        [GlobalizedCategory(StorageCategory)]
        [GlobalizedName("Cycle")]
        [PropertyChange(true)]
        public bool Cycle
        { get; set; }

        /// <summary>Gets or sets the non-TRL name of the table tablespace.</summary>
        [Browsable(false)]
        public string TablespaceName
        {
            // The getter reports the name of the Tablespace TRL, not the stored m_tablespaceName.
            // A value set here is used only by SetTablespacesFromTemplate to rebuild the TRL. The
            // same applies to IndexTablespace and LongTablespace.
            get
            {
                if (Tablespace == null)
                {
                    return string.Empty;
                }

                return this.Tablespace.Name;
            }
            set
            {
                m_tablespaceName = value;
            }
        }
        private string m_tablespaceName;

        /// <summary>Gets or sets the non-TRL name of the table index tablespace.</summary>
        [Browsable(false)]
        public string IndexTablespace
        {
            get
            {
                if (TablespaceForIndexes == null)
                {
                    return string.Empty;
                }
                return TablespaceForIndexes.Name;
            }
            set { m_indexTablespace = value; }
        }
        private string m_indexTablespace;

        /// <summary>Gets or sets the non-TRL name of the table long tablespace.</summary>
        [Browsable(false)]
        public string LongTablespace
        {
            get
            {
                if (m_tablespaceForLongDataTrl == null)
                {
                    return string.Empty;
                }
                return m_tablespaceForLongDataTrl.Name;
            }
            set { m_longTablespace = value; }
        }
        private string m_longTablespace;

        /// <summary>Gets or sets the table pagesize of the table tablespace.</summary>
        [Browsable(false)]
        public TSPageSize TSPageSize
        {
            // Runs a catalog query on every read while a tablespace with a name is set, and caches
            // the result in the backing field. If there is no tablespace, or the query returns no
            // rows, the last stored value is returned instead, which is 4KB straight after
            // construction.
            get
            {
                if (Tablespace != null && !string.IsNullOrEmpty(this.Tablespace.Name))
                {
                    // The SqlTrl is built only once per instance. Later reads only swap the
                    // tablespace-name parameter and clear the cache, so a changed Tablespace is
                    // queried again and not answered from stale rows.
                    if (m_tsPgSzTrl == null)
                    {
                        string sTrl = Connection.TypeTrl.Location + "TABLELUW/TSPAGESIZE";
                        m_tsPgSzTrl = new SqlTrl(sTrl, Connection);
                        m_tsPgSzTrl.Parameters = new object[] { this.Tablespace.Name };
                        // Falls back to the shared static SQL text only when the TRL location
                        // supplies none, so a provider-specific query takes precedence.
                        if (m_tsPgSzTrl.Sql == null)
                        {
                            m_tsPgSzTrl.Sql = m_tsPgSzSql;
                        }
                        m_tsPgSzTrl.Description = Global.GetString("Table TS PageSize {0}", this.Tablespace.Name);
                    }
                    else
                    {
                        // Parameters was created with exactly one slot, so index 0 always exists
                        // here.
                        m_tsPgSzTrl.Parameters[0] = this.Tablespace.Name;
                        // Without invalidating the cache, FastTable could return the page size of
                        // the tablespace that was queried before.
                        m_tsPgSzTrl.InvalidateCache();
                    }
                    if (m_tsPgSzTrl.FastTable.Rows.Count > 0)
                    {
                        // PAGESIZE comes back in bytes. For example, "16384" maps to _16KB, and
                        // any value that is not listed, 4096 included, falls to _4KB.
                        switch (m_tsPgSzTrl.FastTable.Rows[0]["PAGESIZE"].ToString())
                        {
                            case "8192":
                                m_tspgsz = TSPageSize._8KB;
                                break;
                            case "16384":
                                m_tspgsz = TSPageSize._16KB;
                                break;
                            case "32768":
                                m_tspgsz = TSPageSize._32KB;
                                break;
                            default:
                                m_tspgsz = TSPageSize._4KB;
                                break;
                        }
                    }
                }

                return m_tspgsz;
            }
            set { m_tspgsz = value; }
        }
        private TSPageSize m_tspgsz;

        private static Quest.Toad.Db.Sql m_tsPgSzSql;
        private SqlTrl m_tsPgSzTrl;

        /// <summary>Gets or sets the default table organization value of the database config for DFT_TABLE_ORG .</summary>
        [Browsable(false)]
        public TabOrgTypeInd ColumnOrganizedDefault
        {
            // A value of None means "not yet known". The database config is read lazily, and the
            // result sticks only once a non-empty value comes back, so an empty answer makes the
            // next read query again.
            get
            {
                if (m_ColumnOrganizedDefault == TabOrgTypeInd.None)
                {
                    if (m_OrganizeDefaultTrl == null)
                    {
                        string sTrl = Connection.TypeTrl.Location + "TABLELUW/ORGANIZEBY";
                        m_OrganizeDefaultTrl = new SqlTrl(sTrl, Connection);
                        if (m_OrganizeDefaultTrl.Sql == null)
                        {
                            m_OrganizeDefaultTrl.Sql = m_OrganizeDefaultSql;
                        }
                        m_OrganizeDefaultTrl.Description = Global.GetString("Organize by default value");
                    }
                    if (m_OrganizeDefaultTrl.FastTable.Rows.Count > 0)
                    {
                        string udCmptValue = m_OrganizeDefaultTrl.FastTable.Rows[0]["VALUE"].ToString();
                        if (!String.IsNullOrEmpty(udCmptValue))
                        {
                            // Any non-empty value other than "ROW" is treated as column
                            // organization.
                            if (udCmptValue == "ROW")
                            {
                                m_ColumnOrganizedDefault = TabOrgTypeInd.Row;
                            }
                            else
                            {
                                m_ColumnOrganizedDefault = TabOrgTypeInd.Column;
                            }
                        }
                    }
                }

                return m_ColumnOrganizedDefault;
            }
            // Setting the default to Column resets Clustering to none, because clustering does not
            // apply to column-organized tables.
            set
            {
                m_ColumnOrganizedDefault = value;
                // clustering doesn't apply to columnar-organized tables
                if (m_ColumnOrganizedDefault == TabOrgTypeInd.Column)
                {
                    this.Clustering = ClusterStringListConverter.ClusteringNone;
                }
            }
        }
        private TabOrgTypeInd m_ColumnOrganizedDefault;

        private static Quest.Toad.Db.Sql m_OrganizeDefaultSql;
        private SqlTrl m_OrganizeDefaultTrl;

        /// <summary>Gets or sets the value determing if the table will be logged initially or not.</summary>
        [GlobalizedName("Not logged initially")]
        [GlobalizedCategory(LoggingCategory)]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool NotLoggedInitially { get; set; }

        [GlobalizedName("Current unit of work")]
        [GlobalizedCategory(LoggingCategory)]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public LoggingEnum LogUOW { get; set; }

        /// <summary>Gets or sets whether the contents of the table should be removed when switching DataCapture to not logged initially.</summary>
        [GlobalizedName("Remove table data")]
        [GlobalizedCategory(LoggingCategory)]
        [PropertyOrder(3)]
        public bool WithEmptyTable { get; set; }

        /// <summary>Gets the Table Columns for this table.</summary>
        [Browsable(false)]
        [XmlIgnore]
        public List<LuwTableColumnProperties> TableColumns
        {
            get;
            private set;
        }

        [Browsable(false)]
        [XmlIgnore]
        public List<Dimension> Dimensions
        {
            get;
            private set;
        }

        /// <summary>Gets the Distribution Keys for this table.</summary>
        /// <remarks>If this is not empty, that means the table is hash distributed.</remarks>
        [Browsable(false)]
        [XmlIgnore]
        public BindingList<LuwTableColumnProperties> DistributionKey
        {
            get;
            private set;
        }

        [Browsable(false)]
        [XmlIgnore]
        public RCTProperties RCTProps
        {
            get;
            set;
        }

        [Browsable(false)]
        [XmlIgnore]
        internal BindingList<TablePeriodProperties> Periods
        {
            get; private set;
        }

        /// <summary>Check this table properties whether it is ISHASHDISTRIBUTED or NOT ( remains compatible with multiple versions of the provider )</summary>
        [Browsable(false)]
        [XmlIgnore]
        public override bool IsHashDistributed
        {
            // Overridden only to hide the property from the grid and from XML. The value is stored
            // in the base class.
            get { return base.IsHashDistributed; }
            set { base.IsHashDistributed = value; }
        }

        public LuwTableColumnProperties GetColumnByName(string columnName)
        {
            return TableColumns.FirstOrDefault(col => TableEditorLUW.UnquoteName(col.Name) == columnName);
        }

        #endregion

        /// <summary>Constructor.</summary>
        /// <param name="connection"></param>
        public LuwTableProperties(IConnection connection)
            : base(connection)
        {
            // -1 stands for "not set", so a freshly created table carries no percent-free value.
            PercentFree = -1;

            Dimensions = new List<Dimension>();
            TableColumns = new List<LuwTableColumnProperties>();
            DistributionKey = new BindingList<LuwTableColumnProperties>();
            Periods = new BindingList<TablePeriodProperties>();

            // The SQL fallbacks are static and built by the first instance. Later instances reuse
            // them. The check-then-assign sequence is not synchronized.
            if (m_tsPgSzSql == null)
            {
                m_tsPgSzSql = new Quest.Toad.Db.Sql(typeof(SqlTrl), "TableLUWTSPagesize", "TableLUWTSPagesize",
                    "select pagesize from syscat.tablespaces where tbspace = ? FOR FETCH ONLY WITH UR", "DB2", "8.1");
            }

            if (m_OrganizeDefaultSql == null)
            {
                m_OrganizeDefaultSql = new Quest.Toad.Db.Sql(typeof(SqlTrl), "TableLUWOrganizeByDefault", "TableLUWOrganizeByDefault",
                    "select value from sysibmadm.dbcfg where name = 'dft_table_org' FOR FETCH ONLY WITH UR", "DB2", "10.5");
            }
            // Default page size used until a tablespace lookup returns a row.
            m_tspgsz = TSPageSize._4KB;
        }


        /// <summary>Overloaded constructor.</summary>
        /// <param name="connection"></param>
        /// <param name="isAlter"></param>
        public LuwTableProperties(IConnection connection, bool isAlter)
            : this(connection)
        {
            // Alter mode switches which logging, locksize and append options the grid shows; see
            // PropertyFilter.
            m_isAlter = isAlter;
        }

        private bool m_isAlter;

        #region Protected and Internal Methods

        /// <summary>Forces certain properties to be read only.</summary>
        /// <param name="property"></param>
        /// <returns></returns>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "TablespaceForIndexes":
                case "TablespaceForLongData":
                    return TablespaceIsSMS;
                case "IsIncludeLongvarColumns":
                    {
                        return DataCapture == DataCaptureEnum.None;
                    }

                default:
                    {
                        break;
                    }
            }

            return false;

        }

        /// <summary>
        /// Returns true to show a property in the grid. The rules depend on the server version,
        /// alter mode and the current clustering and organization, so any change to a property
        /// marked PropertyChange should refresh the grid.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "PercentFree":
                    {
                        return Clustering != ClusterStringListConverter.ClusteringRange;
                    }
                case "Cycle":
                    {
                        return (Connection.Version >= Constants.Versions.V91 && this.IsPartitioned && !m_isAlter);
                    }
                case "IsDataCompression":
                    {
                        // Shown only on major version 9. From version 10 on, RowCompressionMode
                        // takes its place.
                        return (Connection.Version.Major >= 9 && Connection.Version.Major < 10) && Clustering != ClusterStringListConverter.ClusteringRange;
                    }
                case "RowCompressionMode":
                    {
                        return (Connection.Version.Major >= 10) && Clustering != ClusterStringListConverter.ClusteringRange;
                    }
                case "Clustering":
                    {
                        // Clustering is hidden for column-organized tables. On 9.1 and later it is
                        // also hidden once the table is partitioned, and in that case only the
                        // IsMDC switch is shown.
                        return ColumnOrganized != "Column" && (Connection.Version < Constants.Versions.V91 || !this.IsPartitioned);
                    }
                case "IsMDC":
                    {
                        return this.IsPartitioned && Connection.Version >= Constants.Versions.V91;
                    }
                case "IsPartitioned":
                    {
                        return Clustering != ClusterStringListConverter.ClusteringRange && Connection.Version >= Constants.Versions.V91;
                    }
                case "Tablespace":
                    {
                        // Cycle hides the plain Tablespace choice.
                        return !Cycle;
                    }
                case "Locksize":
                case "AppendData":
                    {
                        return m_isAlter;
                    }
                case "NotLoggedInitially":
                    {
                        return !m_isAlter;
                    }
                case "LogUOW":
                    {
                        return m_isAlter;
                    }
                case "WithEmptyTable":
                    {
                        // The option to remove data applies only when an existing table activates
                        // not-logged-initially for the current unit of work.
                        return m_isAlter && this.LogUOW == LoggingEnum.Activate;
                    }
                case "SecurityPolicy":
                    {
                        return Connection.Version >= Constants.Versions.V95;
                    }
                case "AuditPolicy":
                    {
                        return Connection.Version >= Constants.Versions.V95;
                    }
                case "IsTemporal":
                    {
                        return Connection.Version >= Constants.Versions.V10;
                    }
                case "ColumnOrganized":
                    {
                        return Connection.Version >= Constants.Versions.V105;
                    }
                default:
                    {
                        break;
                    }
            }

            return base.PropertyFilter(property);
        }

        /// <summary>
        /// Builds a TRL for a tablespace by putting the name in place of the schema placeholder of
        /// the tablespace location.
        /// </summary>
        private ITrl BuildTablespaceTrl(string tablespaceName)
        {
            ITrl trl = Connection.TypeTrl;
            string sTrl = trl.Location + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER";
            TrlParser parser = new TrlParser(sTrl);
            parser.DatabaseObject = tablespaceName;
            return new DB2.Trl.Tablespace.TablespaceTrl(parser.Trl, Connection);
        }

        /// <summary>Updates the tablespace-related properties.</summary>
        /// <remarks>This function should not be exposed on any interfaces.</remarks>
        public void SetTablespacesFromTemplate()
        {

            if (!String.IsNullOrEmpty(m_tablespaceName))
            {
                Tablespace = BuildTablespaceTrl(m_tablespaceName);
            }

            if (!String.IsNullOrEmpty(m_indexTablespace))
            {
                TablespaceForIndexes = BuildTablespaceTrl(m_indexTablespace);
            }

            if (!String.IsNullOrEmpty(m_longTablespace))
            {
                TablespaceForLongData = BuildTablespaceTrl(m_longTablespace);
            }
        }

        /// <summary>
        /// Takes a distinct type schema and name, and provides trls for DataType, Schema, and Referenced.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="dtSchema"></param>
        /// <param name="dtName"></param>
        /// <param name="dataTypeTrl"></param>
        /// <param name="distinctSchemaTrl"></param>
        /// <param name="distinctTypeTrl"></param>
        public static void FindDistinctTypeTrls(IConnection connection, string dtSchema, string dtName, out DB2.Trl.TableColumns.TabColumnTypeTrl dataTypeTrl, out DB2.Trl.Schema.SchemaTrl distinctSchemaTrl, out DB2.Trl.DistinctType.DistinctTypeTrl distinctTypeTrl)
        {
            TrlParser trlParser = new TrlParser(connection.TypeTrl.Location);
            if (string.IsNullOrEmpty(dtSchema))
            {
                dataTypeTrl = GetTypeTrl(connection, dtName);
                distinctSchemaTrl = null;
                distinctTypeTrl = null;
            }
            else
            {
                dataTypeTrl = new DB2.Trl.TableColumns.TabColumnTypeTrl(
                    new TrlCollection(),
                    connection.TypeTrl.Location + TrlParser.Encode("PARAMETERTYPES") + "/" + TrlParser.Encode("<User defined>"),
                    connection);

                distinctSchemaTrl = new DB2.Trl.Schema.SchemaTrl(
                    connection.SchemaTrl.Location + "/" + TrlParser.Encode(dtSchema.TrimEnd()),
                    connection);
                distinctTypeTrl = new DB2.Trl.DistinctType.DistinctTypeTrl(
                    trlParser.BaseTrl + "/" + TrlParser.Encode("DISTINCTTYPE") + "/" + TrlParser.Encode(dtSchema.TrimEnd()) + "/" + TrlParser.Encode(dtName.TrimEnd()),
                    connection);
            }
        }

        /// <summary>
        /// Takes a structured type schema and name, and provides trls for Type, Schema, and StructuredType.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="typeSchema"></param>
        /// <param name="typeName"></param>
        /// <param name="typeTrl"></param>
        /// <param name="schemaTrl"></param>
        /// <param name="structTrl"></param>
        internal void FindStructuredTypeTrls(IConnection connection, string typeSchema, string typeName, out DB2.Trl.TableColumns.TabColumnTypeTrl typeTrl, out DB2.Trl.Schema.SchemaTrl schemaTrl, out DB2.Trl.StructuredType.StructuredTypeTrl structTrl)
        {
            TrlParser trlParser = new TrlParser(connection.TypeTrl.Location);
            // This check differs from the other two finders: it tests for a null schema and an
            // empty name. An empty schema with a non-null name therefore goes down the
            // structured-type branch.
            if (typeSchema == null || typeName == string.Empty)
            {
                typeTrl = GetTypeTrl(connection, typeName);
                schemaTrl = null;
                structTrl = null;
            }
            else
            {
                typeTrl = new DB2.Trl.TableColumns.TabColumnTypeTrl(
                    new TrlCollection(),
                    connection.TypeTrl.Location + TrlParser.Encode("PARAMETERTYPES") + "/" + TrlParser.Encode("<Structured type>"),
                    connection);

                schemaTrl = new DB2.Trl.Schema.SchemaTrl(
                    connection.SchemaTrl.Location + "/" + TrlParser.Encode(typeSchema.TrimEnd()),
                    connection);
                structTrl = new DB2.Trl.StructuredType.StructuredTypeTrl(
                    trlParser.BaseTrl + "/" + TrlParser.Encode("STRUCTUREDTYPE") + "/" + TrlParser.Encode(typeSchema.TrimEnd()) + "/" + TrlParser.Encode(typeName.TrimEnd()),
                    connection);
            }
        }

        /// <summary>
        /// Takes a distinct type schema and name, and provides trls for DataType, Schema, and Referenced.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="dtSchema"></param>
        /// <param name="dtName"></param>
        /// <param name="dataTypeTrl"></param>
        /// <param name="refSchemaTrl"></param>
        /// <param name="refTypeTrl"></param>
        public void FindReferencedTypeTrls(IConnection connection, string dtSchema, string dtName, out DB2.Trl.TableColumns.TabColumnTypeTrl dataTypeTrl, out DB2.Trl.Schema.SchemaTrl refSchemaTrl, out DB2.Trl.TableColumns.ReferencedTypeTrl refTypeTrl)
        {
            TrlParser trlParser = new TrlParser(connection.TypeTrl.Location);
            if (string.IsNullOrEmpty(dtSchema))
            {
                dataTypeTrl = GetTypeTrl(connection, dtName);
                refSchemaTrl = null;
                refTypeTrl = null;
            }
            else
            {
                dataTypeTrl = new DB2.Trl.TableColumns.TabColumnTypeTrl(
                    new TrlCollection(),
                    connection.TypeTrl.Location + TrlParser.Encode("PARAMETERTYPES") + "/" + TrlParser.Encode("<Referenced>"),
                    connection);

                refSchemaTrl = new DB2.Trl.Schema.SchemaTrl(
                    connection.SchemaTrl.Location + "/" + TrlParser.Encode(dtSchema.TrimEnd()),
                    connection);

                // A null name still yields a schema TRL, but no referenced-type TRL.
                if (dtName != null)
                {
                    refTypeTrl = new DB2.Trl.TableColumns.ReferencedTypeTrl(
                        trlParser.BaseTrl + "/" + TrlParser.Encode("REFERENCEDTYPE") + "/" + TrlParser.Encode(dtSchema.TrimEnd()) + "/" + TrlParser.Encode(dtName.TrimEnd()),
                        connection);
                }
                else
                {
                    refTypeTrl = null;
                }
            }
        }

        /// <summary>
        /// Looks up the type by DTName in the provider's parameter-type list. If no entry matches,
        /// a new TRL is created from the encoded name, so the result is never null.
        /// </summary>
        private static DB2.Trl.TableColumns.TabColumnTypeTrl GetTypeTrl(IConnection connection, string typeName)
        {
            DB2.Trl.TableColumns.TabColumnTypeListTrl typesList = DB2.Trl.TableColumns.TabColumnTypeListTrl.GetParameterTypesCollection(connection);
            DB2.Trl.TableColumns.TabColumnTypeTrl typeTrl = typesList.GetTrls().Where(trl => ((Quest.Toad.DB2.Trl.TableColumns.TabColumnTypeTrl)trl).DTName == typeName).Cast<Quest.Toad.DB2.Trl.TableColumns.TabColumnTypeTrl>().FirstOrDefault()
                ?? new DB2.Trl.TableColumns.TabColumnTypeTrl(
                    new TrlCollection(),
                    connection.TypeTrl.Location + "PARAMETERTYPES/" + TrlParser.Encode(typeName),
                    connection);
            return typeTrl;
        }

        #endregion

        #region ICloneable Members

        /// <summary>Implementation of ICloneable.Clone.</summary>
        /// <returns></returns>
        public object Clone()
        {
            return null;
        }

        #endregion

        #region IBaseTableProperties_LUW Members

        /// <summary>This event gets fired when the properties get updated. This is used for the sql builders that use properties
        /// that are shared for different objects with the same db2.model.</summary>
        event EventHandler IBaseTableProperties_LUW.PropertiesUpdated
        {
            add
            {
                base.PropertiesUpdated += value;
            }
            remove
            {
                base.PropertiesUpdated -= value;
            }
        }

        #endregion

        #region Helper enums

        /// <summary>
        /// Options determining how much data should be captured.
        /// </summary>
        public enum DataCaptureEnum
        {
            /// <summary>No extra data.</summary>
            [GlobalizedName("None")]
            None,

            /// <summary>Capture inserts, updates, and deletes as-is.</summary>
            [GlobalizedName("Changes")]
            Changes
        }

        #endregion
    }
}
