/*
 * Describes one DB2 z/OS index as a set of settable properties, with the owning table,
 * partitioning flag and column list kept out of XML by XmlIgnore. LoadIndex takes the name, schema
 * and connection from an IndexTrl, then reads one properties row into the table, flag, piece size,
 * buffer pool, remarks and uniqueness values and loads the column list. When that row is missing
 * it calls WarnInvalid, which warns the user, invalidates the cached index lists and marks the
 * object invalid. Properties not read there keep whatever the caller set.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.DB
{
    using Quest.FastData;
    using Quest.Toad.DB2.Trl.Index;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.Trl;

    using Microsoft.Win32;


    public sealed class DBIndexZos : DBObject
    {
        #region Variables

        private string m_indexName = null;
        private string m_indexSchema = null;
        private string m_bufferpool = null;
        private int m_pieceSize = 0;

        #endregion

        #region Constructor
        public DBIndexZos() : base() {}
        public DBIndexZos(IConnection connection) : base(connection) {}
        public DBIndexZos(string indexName, string indexSchema, IConnection connection) : base(connection)
        {
            m_indexName = indexName;
            m_indexSchema = indexSchema;
        }
        #endregion

        #region Properties
        public string IndexName
        {
            get { return m_indexName; }
            set { m_indexName = value; }
        }

        public string IndexSchema
        {
            get { return m_indexSchema; }
            set { m_indexSchema = value; }
        }

        [XmlIgnore]
        public string TableName { get; set; }

        [XmlIgnore]
        public string TableSchema { get; set; }

        public bool Unique { get; set; }

        public bool WhereNotNull { get; set; }

        public bool Cluster { get; set; }

        public bool Compress { get; set; }

        public bool Padded { get; set; }

        public bool Defer { get; set; }

        public bool Define { get; set; }

        public bool Close { get; set; }

        public bool Copy { get; set; }

        [XmlIgnore]
        public bool Partitioned { get; set; }

        [XmlIgnore]
        public FastTable IndexColumns { get; set; }

        public int PctFree { get; set; }

        public int FreePage { get; set; }

        public string VCat { get; set; }

        public string StoGroup { get; set; }

        public bool StoGroupUsed { get; set; }

        public int PriQty { get; set; }

        public int SecQty { get; set; }

        public bool Erase { get; set; }

        public string GbpCache { get; set; }

        public string Bufferpool
        {
            get { return m_bufferpool; }
            set { m_bufferpool = value; }
        }

        public int PieceSize
        {
            get { return m_pieceSize; }
            set { m_pieceSize = value; }
        }

        public string PieceSizeUnit { get; set; }

        public string Remarks { get; set; }

        public bool IsXMLPattern { get; set; }

        public string XMLPatternZOS { get; set; }

        public string XMLTypeZOS { get; set; }

        public int XMLTypeZOSPrecision { get; set; }

        #endregion

        #region Methods		
        /// <summary>
        /// Needs indexTrl.Connection; the name and schema parsed from the TRL replace any passed to
        /// the constructor.
        /// </summary>
        public void LoadIndex(IndexTrl indexTrl)
        {
            TrlParser parser = new TrlParser(indexTrl);
            m_indexName = parser.DatabaseObject;
            m_indexSchema = parser.Schema;
            Connection = indexTrl.Connection;

            string forBuildValue;

            // Invalidating first means FastTable reflects the catalog now rather than an earlier
            // cached read.
            IndexPropertiesTrl trl = new IndexPropertiesTrl(indexTrl.Location + "/PROPERTIES/ALTER", parser, indexTrl.Connection);
            trl.InvalidateCache();
            FastTable table = trl.FastTable;

            if (table.Rows.Count > 0)
            {
                FastRow row = table.Rows[0];

                // Catalog text is right-trimmed to drop fixed-width padding; each flag is true
                // only for an exact "Y", so "N" or blank give false.
                TableName = row["TBNAME"].ToString().TrimEnd();
                TableSchema = row["TBCREATOR"].ToString().TrimEnd();
                forBuildValue = row["UNIQUERULE"].ToString().TrimEnd();
                Cluster = (row["CLUSTERING"].ToString().TrimEnd() == "Y" ? true : false);
                Compress = (row["COMPRESS"].ToString().TrimEnd() == "Y" ? true : false);
                // PIECESIZE is unboxed as a 16-bit value; no unit is read here, so PieceSizeUnit
                // keeps its earlier value.
                m_pieceSize = (Int16)row["PIECESIZE"];
                Padded = (row["PADDED"].ToString().TrimEnd() == "Y" ? true : false);
                m_bufferpool = row["BPOOL"].ToString().TrimEnd();
                Remarks = row["REMARKS"].ToString().TrimEnd();

                // Only UNIQUERULE "D" gives false; any other value, blank included, gives true.
                Unique = (forBuildValue == "D" ? false : true);

                // The column list is loaded only when the properties row exists, so a failed load
                // keeps the previous IndexColumns.
                ShowListTrl columnTrl = (ShowListTrl)IndexTrl.CreateIndexColumnsTrl(indexTrl.Location + "/COLUMNS", indexTrl.Connection, string.Empty);
                IndexColumns = columnTrl.FastTable;
            }
            else
            {
                WarnInvalid();
            }
        }

        /// <summary>
        /// Schema and name are quoted only where the scheme says SQL needs it, so the message shows
        /// them as written in SQL.
        /// </summary>
        private void WarnInvalid()
        {
            string schema = (Connection.Scheme.NeedsQuoteInSql(Connection, IndexSchema) ? DB2TrlParser.DoubleQuote(IndexSchema) : IndexSchema);
            string name = (Connection.Scheme.NeedsQuoteInSql(Connection, IndexName) ? DB2TrlParser.DoubleQuote(IndexName) : IndexName);

            // no index exists by that name.
            string message = String.Format(Global.GetString("Unable to locate Index {0}.{1}."), schema, name) + Environment.NewLine;
            ConfirmationForm.Show(Confirmations.Warning, ConfirmationButtons.OK, DialogResult.OK, System.Drawing.SystemIcons.Warning, Global.ApplicationTitle, message);
            // Invalidates the cached list built with a null schema and the one for this schema;
            // IsValid false then tells callers the load failed.
            IndexListTrl trl = new IndexListTrl(Connection, null);
            trl.InvalidateCache();
            trl = new IndexListTrl(Connection, IndexSchema);
            trl.InvalidateCache();
            IsValid = false;
        }
        #endregion
    }
}
