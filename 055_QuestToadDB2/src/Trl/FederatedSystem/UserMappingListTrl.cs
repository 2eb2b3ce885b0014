/*
 * Lists every user mapping in the database: one row per distinct local authorization ID, server
 * and remote ID found in SYSCAT.USEROPTIONS under REMOTE_AUTHID. Opening a row goes through
 * CreateTrl to a UserMappingTrl. Init must run before construction so the shared query is set.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    public sealed class UserMappingListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// DISTINCT collapses duplicate option rows, and rows come back sorted by AUTHID.
        /// </summary>
        private const string strUserMappings =
            @"SELECT DISTINCT AUTHID, SERVERNAME, SETTING FROM SYSCAT.USEROPTIONS WHERE OPTION = 'REMOTE_AUTHID' ORDER BY AUTHID FOR FETCH ONLY WITH UR";

        private static Sql sqlUserMappings;
        public UserMappingListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlUserMappings;
            imageIndex = 626;
        }
        public UserMappingListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn) { }
        private readonly int imageIndex;

        public static void Init()
        {
            sqlUserMappings = new Sql(typeof(UserMappingListTrl), "ShowUserMappings", "All user mappings in a database", strUserMappings, "DB2", "8.1");
        }

        public override string Name
        {
            get { return DB2Captions.UserMappings; }
        }
        public int ImageIndex
        {
            get { return imageIndex; }
        }
        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }
        public int StateImageIndex
        {
            get { return -1; }
        }
        public bool InSchema
        {
            get { return false; }
        }
        public string ParentDescription
        {
            get { return WrapperListTrl.FederatedFolder; }
        }
        public string SubFolder
        {
            get { return null; }
        }
        public string HelpTopic
        {
            get { return "40"; }
        }
        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var extraColumns = new List<TrlExtraColumn>();
                // Keys "1" and "2" are the positions of SERVERNAME and SETTING in the query. Only
                // the server column passes true.
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.Server, "1", true));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteAuthorizationID, "2", false));
                return extraColumns;
            }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Builds the child URI from the trimmed, encoded AUTHID and SERVERNAME. For example,
            // AUTHID 'U1  ' on server 'SRV1' gives Location + "/" + Encode("U1") + "/" +
            // Encode("SRV1"). The two columns must keep their order in the query.
            return new UserMappingTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()), Connection);
        }
    }
}
