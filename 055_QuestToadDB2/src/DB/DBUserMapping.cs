/*
 * Loads a federated user mapping through a UserMappingTrl. LoadUserMapping takes the authorization
 * ID and server from the first PROPERTIES row, then adds one option for each OPTIONS row. It
 * returns false when either table is empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Quest.FastData;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DB
{
    [XmlRoot(ElementName = "UserMapping")]
    public sealed class DBUserMapping : DBObject
    {
        public DBUserMapping() : base()
        {
            UserMappingOptions = new List<DBUserMappingOption>();
        }

        /// <summary>
        /// Chains to the default constructor, so UserMappingOptions exists before Connection is
        /// set.
        /// </summary>
        public DBUserMapping(IConnection connection) : this()
        {
            Connection = connection;
        }

        public string AuthorizationName { get; set; }

        public string Server { get;  set; }

        public IList<DBUserMappingOption> UserMappingOptions { get; private set; }

        public bool LoadUserMapping(UserMappingTrl userMappingTrl)
        {
            bool result = true;
            var basicTrl = new TrlParser(userMappingTrl);
            Connection = userMappingTrl.Connection;

            var propertyTrl = new UserMappingPropertyTrl(userMappingTrl.Location + "/PROPERTIES", userMappingTrl.Connection);
            // The cache of the properties query is cleared before it is read; the options query is
            // read without doing so.
            propertyTrl.InvalidateCache();
            FastTable propertyTable = propertyTrl.FastTable;

            if (propertyTable.Rows.Count > 0)
            {
                FastRow propertyRow = propertyTable.Rows[0];

                // Only the first properties row is used, and TrimEnd strips trailing padding.
                AuthorizationName = propertyRow["AUTHID"].ToString().TrimEnd();
                Server = propertyRow["SERVERNAME"].ToString().TrimEnd();

                var optionsTrl = new UserMappingOptionsTrl(userMappingTrl.Location + "/OPTIONS", userMappingTrl.Connection);

                FastTable optionTable = optionsTrl.FastTable;
                if (optionTable.Rows.Count > 0)
                {
                    // Options are added to the existing list, which is never cleared, so a second
                    // call appends the options again.
                    foreach (var possibleOptionRow in optionTable.Rows)
                    {
                        var optionRow = (FastRow)possibleOptionRow;
                        UserMappingOptions.Add(new DBUserMappingOption(optionRow["OPTION"].ToString(), optionRow["SETTING"].ToString()));
                    }
                }
                else
                {
                    // AuthorizationName and Server keep the values just set even though false is
                    // returned.
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
