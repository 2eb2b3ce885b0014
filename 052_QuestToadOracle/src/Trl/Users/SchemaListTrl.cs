/*
 * Lists database users as a filtered tree node and turns each result row into a schema child node.
 * Init must run before any query, because it registers the list variants. The DBA variant reads
 * dba_users with the real account status, and the non-DBA variant reads all_users and returns a
 * blank status. Init also registers two grantee-list variants. CreateTrl builds a SchemaTrl from a
 * result row, passing on column 0 (the username) and column 1 (the status).
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Filter;

using Quest.Toad.Oracle.Filter;

namespace Quest.Toad.Oracle.Trl.Users
{
    /// <summary>
    /// List of users(schemas) accross the database
    /// </summary>
    public sealed class SchemaListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlType
    {

        /// <summary>
        /// The filter type this list offers is SchemaFilterInfo.
        /// </summary>
        public override Type FilterInfoType
        {
            get { return typeof(SchemaFilterInfo); }
        }

        /// <summary>
        /// Returns only the bare keyword, because the list templates put {{Filter}} straight after
        /// the table alias and have no WHERE of their own.
        /// </summary>
        protected override string FilterString
        {
            get
            {
                return "WHERE";
            }
        }

        /// <summary>
        /// Create a list of schemas
        /// </summary>
        /// <param name="location">The parent trl</param>
        /// <param name="conn">The connection attached to this trl</param>
        public SchemaListTrl(string location, IConnection conn)
            : base(location, conn)
        {
            // Uses the shared ListSchemas query object, so Init must already have added its
            // variants before this node runs a query.
            Sql = CommonSql.ListSchemas;
            Description = Name = Global.GetString("Users");
        }

        public static void Init()
        {
            CommonSql.ListSchemas.Add(@"SELECT {{Count(Start)}} username, ' ' account_status {{Count(End)}} FROM all_users a {{Filter}} {{Count(Start)}} ORDER BY username {{Count(End)}}",
                                  "Oracle", "8.1", "NONDBA");
            CommonSql.ListSchemas.Add(@"SELECT {{Count(Start)}} username, account_status {{Count(End)}} FROM dba_users a {{Filter}} {{Count(Start)}} ORDER BY username {{Count(End)}}",
                                  "Oracle", "8.1", "DBA");
            CommonSql.ListGrantees.Add(@"SELECT {{Count(Start)}} username as name {{Count(End)}} FROM all_users {{Count(Start)}} ORDER BY username {{Count(End)}}",
                                  "Oracle", "8.1", "NONDBA");
            // The DBA grantee list unions usernames with DBA_ROLES names, so roles appear next to
            // users; the non-DBA variant lists users only.
            CommonSql.ListGrantees.Add(@"select {{Count(Start)}} name {{Count(End)}} from ((select username name from all_users) union (select role name from DBA_ROLES)) a {{Count(Start)}} order by name {{Count(End)}}",
                                  "Oracle", "8.1", "DBA");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Example: a Location of L and a row (SCOTT, LOCKED) give a child at L/ plus the
            // encoded SCOTT, with status LOCKED. With the non-DBA query the status is a single
            // space, so the child reports neither locked nor expired.
            return new SchemaTrl(Location + "/" + TrlParser.Encode(row[0]), row[1].ToString(), Connection);
        }


        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)CommonImages.Schema;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                // The same schema image is used whether or not the node is selected.
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return null;
            }
        }

        public string HelpFile
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// All children of this object map to a child in the database
        /// </summary>
        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Description of the parent object starts this objects caption
        /// </summary>
        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Leave the descripition alone, no subfolders
        /// </summary>
        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        #endregion

    }
}
