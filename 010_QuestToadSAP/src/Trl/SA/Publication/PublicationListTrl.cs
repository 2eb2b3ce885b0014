/*
 * Lists the replication publications of a SQL Anywhere or IQ database and turns each result row
 * into a PublicationTrl. Init adds one catalog query to the shared SqlPublicationList object, and
 * only Init adds SQL text there, so it has to run before the list is used. The constructor assigns
 * that object as this list's Sql, and CreateTrl receives each returned FastRow. CreateTrl copies
 * five columns into a PublicationData, falling back to 0 or an empty string, and hands the data to
 * the new PublicationTrl. EncapsulateData wraps data in a DBObjectLiveCache bound to this list.
 */
using System.Collections.Generic;
using System.Text;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.SAP.Trl.SA.Publication
{
    /// <summary>
    /// Holds one publication's row values; CreateTrl fills it and passes it to PublicationTrl as
    /// its data object.
    /// </summary>
    public sealed class PublicationData
    {
        public int PublicationId { get; set; }
        public string Creator { get; set; }
        public string PublicationName { get; set; }
        public string Option { get; set; }
        public string Remarks { get; set; }

    }

    public sealed class PublicationListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Static, so every instance shares it; Init adds the per-server SQL text to it.
        /// </summary>
        private static readonly Sql SqlPublicationList = new Sql(typeof (PublicationListTrl), "SqlPublicationList", "Listing publications");

        /// <summary>
        /// Only the database name goes into the TRL string; the other slots are null because this
        /// TRL stands for the whole list.
        /// </summary>
        public PublicationListTrl(string database, IConnection conn) 
            : base (TrlStrings.CreateNewStringTrl(typeof(PublicationListTrl), database,
                null, null, null, conn), conn)
        {
            Sql = SqlPublicationList;
        }

        /// <summary>
        /// Example: publication_id "12", creator "3", publication_name "pub_a" and NULL option and
        /// remarks give PublicationId 12, Creator "3", empty Option and Remarks, and a
        /// PublicationTrl named "pub_a".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            // These defaults remain whenever a column is null or converts to an empty string.
            int publicationID = 0;
            string creator = string.Empty;
            string publicationName = string.Empty;
            string option = string.Empty;
            string remarks = string.Empty;

            // A value that does not parse makes TryParse write 0, so PublicationId is 0 for both
            // missing and malformed ids.
            if (row["publication_id"] != null && !string.IsNullOrEmpty(row["publication_id"].ToString()))
                int.TryParse(row["publication_id"].ToString(), out publicationID);

            // This is the numeric creator id from SYSPUBLICATION, not the user_name that the query
            // also returns.
            if (row["creator"] != null && !string.IsNullOrEmpty(row["creator"].ToString()))
                creator = row["creator"].ToString();

            if (row["publication_name"] != null && !string.IsNullOrEmpty(row["publication_name"].ToString()))
                publicationName = row["publication_name"].ToString();

            // "option" comes from the left-joined SYS.SYSSYNC2 row, so it stays empty when a
            // publication has no matching sync row.
            if (row["option"] != null && !string.IsNullOrEmpty(row["option"].ToString()))
                option = row["option"].ToString();
            if (row["remarks"] != null && !string.IsNullOrEmpty(row["remarks"].ToString()))
                remarks = row["remarks"].ToString();


            var publicationData = new PublicationData
            {
                PublicationId = publicationID,
                PublicationName = publicationName,
                Creator = creator,
                Option = option,
                Remarks = remarks
            };

            // The publication name becomes the TRL name, and the parser's schema is passed as the
            // database.
            return new PublicationTrl(base.Parser.Schema, publicationName, null, publicationData, Connection);

        }
        public static void Init()
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT ");
            sb.AppendLine("P.publication_id, P.creator, P.object_id, P.publication_name,  ");
            sb.AppendLine("U.user_name, P.sync_type, S.sync_id, S.server_conn_type,  ");
            sb.AppendLine("S.server_connect, S.\"option\", P.remarks  ");
            sb.AppendLine("FROM SYS.SYSPUBLICATION P  ");
            sb.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = P.creator  ");
            // The outer join keeps publications that have no sync definition; site_name IS NULL
            // restricts the match to sync rows without a site.
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSSYNC2 S ON S.publication_id = P.publication_id AND S.site_name IS NULL  ");
            // Only publications of type 'R' are listed; the dbx_filter_list condition sits inside
            // an SQL comment, so no creators are excluded.
            sb.AppendLine("WHERE P.\"type\" = 'R' /*AND U.user_id NOT IN (SELECT creator FROM dbx_filter_list) */ ");
            sb.AppendLine("ORDER BY P.publication_name, U.user_name;");
            // The same text is registered for IQ and SQLAnywhere, each at version "15.0.0".
            SqlPublicationList.Add(sb.ToString(), "IQ", "15.0.0");
            SqlPublicationList.Add(sb.ToString(), "SQLAnywhere", "15.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            // Fixed index 113; SelectedImageIndex reuses it.
            get { return 113; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlType Members

        public override string Description
        {
            get { return Global.GetString("Listing publications"); }
        }

        public override string Name
        {
            get { return Global.GetString("Publications"); }
        }

        public bool InSchema
        {
            get { return true ; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        /// <summary>
        /// Returns an object that internally encapsulates the object passed in.  This encapsulation keeps
        /// a handle on the TRL and the data passed in to the extent that if the cache begins to run low
        /// on memory, that TRL and data can be freed.  If data is accessed on an object after it's
        /// been freed, then a re-execution of the TRL will take place to get a new copy fo the data.  This
        /// is all transparent to the object's consumer. 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// A new empty list is built on every read, so this list offers no extra columns.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>
                {
                };
                return columns;
            }
        }


        #endregion
        #endregion
    }
}
