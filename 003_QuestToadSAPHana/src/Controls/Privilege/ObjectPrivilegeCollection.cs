/*
 * Builds one ObjectPrivilege row per object on which the grantee holds privileges, and turns the
 * per-privilege ticks on those rows into GRANT ... ON and REVOKE ... ON statements. The
 * constructor reads the grantee's object grants, groups them by object type, schema and name, and
 * folds each further grant for an object into the first row's GrantableList. GetSql rereads the
 * grants, compares each GrantableList entry against them and builds the SQL target for each
 * object. It then revokes whatever the database still grants on rows removed from the collection.
 */
namespace Quest.Toad.SAPHana.Controls.Privilege
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Db;
    using Quest.Toad.Trl;
    using Trl.SAPHana;
    using Trl.SAPHana.Granted;
    using Trl.SAPHana.Privilege;
    using Grant = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.GrantedPrivilegeData;
    using GrantList = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.GrantedPrivilegeListTrl;

    /// <summary>
    /// Object privilege collector
    /// </summary>
    public class ObjectPrivilegeCollection : BasePrivilegeCollection
    {
        private string m_objectType;
        /// <summary>
        /// The parameterless base constructor runs, so no catalogue loading happens; the fields are
        /// set through the properties and the privilege type is fixed to object privileges.
        /// </summary>
        public ObjectPrivilegeCollection(string objectName, string objectType, GranteeType granteeType, IConnection connection)
        {
            this.ObjectName = objectName;
            this.Connection = connection;
            this.GranteeType = granteeType;
            this.m_objectType = objectType;
            // Set privilege type
            this.PrivilegeType = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeType.OBJECTPRIVILEGE;

            // All privilege list

            var allPrivilegeList = new GrantList(connection, GrantList.GrantedObjectPrivilegeListSql, objectName, Enum.GetName(typeof(GranteeType), granteeType)).GetTrls().ToList();

            // Keys already seen, formed as ObjectType_Schema_ObjectName; the first grant for a key
            // creates the row and later grants for that key only update it.
            HashSet<string> calculatedObject = new HashSet<string>();

            foreach (GrantedPrivilegeTrl trl in allPrivilegeList)
            {
                // Privilege data
                // If this is a new object name, add new one
                var objectNameTmp = string.Format("{0}_{1}_{2}", trl.PrivilegeData.ObjectType, trl.PrivilegeData.Schema, trl.PrivilegeData.ObjectName);
                if (calculatedObject.Contains(objectNameTmp))
                {
                    // The existing row is found by comparing the three fields directly. Each
                    // GrantableList value is a two-flag array: index 0 is the granted tick, set
                    // from IsValid, and index 1 the grant-option tick, set from IsGrantable.
                    // Privileges that are not already keys in the row's list are ignored.
                    var item = this.FirstOrDefault(p => p.GrantedPrivilege.ObjectType == trl.PrivilegeData.ObjectType && p.GrantedPrivilege.Schema == trl.PrivilegeData.Schema && p.GrantedPrivilege.ObjectName == trl.PrivilegeData.ObjectName) as ObjectPrivilege;
                    // Add data
                    if (item.GrantableList.ContainsKey(trl.PrivilegeData.Privilege))
                    {
                        item.GrantableList[trl.PrivilegeData.Privilege][0] = trl.PrivilegeData.IsValid;
                        item.GrantableList[trl.PrivilegeData.Privilege][1] = trl.PrivilegeData.IsGrantable;
                    }
                }
                else
                {
                    // The first grant seen for an object becomes the row's GrantedPrivilege, which
                    // supplies the schema, object name, object type and Name that GetSql reads.
                    this.Add(new ObjectPrivilege(connection, trl.PrivilegeData.ObjectType) { IsGrant = true, GrantedPrivilege = trl.PrivilegeData });
                    calculatedObject.Add(objectNameTmp);
                }
            }
        }

        /// <summary>
        /// Get script of grant
        /// </summary>
        public override string GetSql()
        {
            StringBuilder result = new StringBuilder(this.Count);
            List<ITrl> allPrivileges = new GrantList(this.Connection, this.GranteeType, this.ObjectName).GetTrls().ToList();
            // schema and objectUrl are shared across iterations and overwritten for each entry
            // before use.
            string schema = string.Empty;
            string objectUrl = string.Empty;
            // ALL PRIVILEGES entries are skipped in this loop, so only individual privileges are
            // compared. A database row matches an entry when its grantee equals the unquoted
            // grantee name, its privilege equals the entry key and its Name equals the row's Name.
            foreach (ObjectPrivilege privilege in this)
            {
                // Binding list
                foreach (KeyValuePair<string, bool[]> grant in privilege.GrantableList)
                {
                    // Skip all privilege
                    if (grant.Key != "ALL PRIVILEGES")
                    {
                        // Find all privilege on object
                        GrantedPrivilegeTrl data = (GrantedPrivilegeTrl) allPrivileges.FirstOrDefault(f => ((GrantedPrivilegeTrl) f).PrivilegeData.Grantee == this.Connection.Scheme.Unquote(Connection, this.ObjectName, true) && ((GrantedPrivilegeTrl) f).PrivilegeData.Privilege == grant.Key && ((GrantedPrivilegeTrl) f).PrivilegeData.Name == privilege.GrantedPrivilege.Name);

                        schema = privilege.GrantedPrivilege.Schema;
                        objectUrl = privilege.GrantedPrivilege.ObjectName;
                        // An object with no name is taken to be the schema itself, so the target
                        // is just the schema. Otherwise it is schema.object, with the object
                        // quoted when needed. The schema comes already quoted from the granted data.
                        if (string.IsNullOrEmpty(objectUrl))
                        {
                            objectUrl = schema;
                        }
                        else
                        {
                            if (this.Connection.Scheme.NeedsQuoteInSql(Connection, objectUrl))
                            {
                                objectUrl = this.Connection.Scheme.Quote(this.Connection, objectUrl, true);
                            }

                            if (!string.IsNullOrEmpty(schema))
                            {
                                objectUrl = schema + "." + objectUrl;
                            }
                        }

                        // The SCHEMA keyword goes in front of the already built target: with
                        // schema S and no object name the target becomes "SCHEMA S", while a table
                        // T in schema S that needs no quoting stays "S.T".
                        if (privilege.GrantedPrivilege.ObjectType.Equals("SCHEMA", StringComparison.InvariantCultureIgnoreCase))
                        {
                            objectUrl = "SCHEMA " + objectUrl;
                        }

                        // Same decision as the base class but on the entry's flags: Value[0] false
                        // with a database row revokes, a differing Value[1] revokes and grants
                        // again, and Value[0] true with no row grants. Object grants use WITH
                        // GRANT OPTION. Example: SELECT ticked with grant option on S.T for U and
                        // absent from the database gives "GRANT SELECT ON S.T TO U WITH GRANT
                        // OPTION;".
                        if (data != null)
                        {

                            // This is grant
                            // Check this is grant or not
                            if (!grant.Value[0])
                            {
                                // Revoke
                                result.AppendLine(string.Format("REVOKE {0} ON {1} FROM {2};", grant.Key, objectUrl, this.ObjectName));
                            }
                            // Check grantable change
                            else if (grant.Value[1] != data.PrivilegeData.IsGrantable)
                            {
                                result.AppendLine(string.Format("REVOKE {0} ON {1} FROM {2};", grant.Key, objectUrl, this.ObjectName));
                                result.AppendLine(grant.Value[1]
                                                      ? string.Format("GRANT {0} ON {1} TO {2} WITH GRANT OPTION;", grant.Key, objectUrl, this.ObjectName)
                                                      : string.Format("GRANT {0} ON {1} TO {2};", grant.Key, objectUrl, this.ObjectName));
                            }
                        }
                        else if (grant.Value[0])
                        {
                            // Grant
                            result.AppendLine(grant.Value[1] ? string.Format("GRANT {0} ON {1} TO {2} WITH GRANT OPTION;", grant.Key, objectUrl, this.ObjectName) : string.Format("GRANT {0} ON {1} TO {2};", grant.Key, objectUrl, this.ObjectName));
                        }
                    }
                }
            }

            //Handle remove since all privileges  

            if (RemoveList != null)
            {
                // Each entry of a removed row is revoked if the database still reports it,
                // whatever its ticks; unlike the loop above, ALL PRIVILEGES is not skipped here.
                // Items are cast to ObjectPrivilege. RemoveList is not cleared, so a later call
                // again revokes only what the database still holds.
                foreach (var privilegeRemove in RemoveList)
                {
                    // Binding list

                    foreach (KeyValuePair<string, bool[]> grant in (privilegeRemove as ObjectPrivilege).GrantableList)
                    {
                        // Find all privilege on object
                        GrantedPrivilegeTrl data = (GrantedPrivilegeTrl)allPrivileges.FirstOrDefault(f => ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == this.Connection.Scheme.Unquote(Connection, this.ObjectName, true) && ((GrantedPrivilegeTrl)f).PrivilegeData.Privilege == grant.Key && ((GrantedPrivilegeTrl)f).PrivilegeData.Name == privilegeRemove.GrantedPrivilege.Name);


                        if (data != null)
                        {
                            schema = privilegeRemove.GrantedPrivilege.Schema;
                            objectUrl = privilegeRemove.GrantedPrivilege.ObjectName;
                            // The target is built the same way as above: the schema alone, or the
                            // object (quoted when needed) prefixed by its schema, then the SCHEMA
                            // keyword for schema objects.
                            if (string.IsNullOrEmpty(objectUrl))
                            {
                                objectUrl = schema;
                            }
                            else
                            {
                                if (this.Connection.Scheme.NeedsQuoteInSql(Connection, objectUrl))
                                {
                                    objectUrl = this.Connection.Scheme.Quote(this.Connection, objectUrl, true);
                                }

                                if (!string.IsNullOrEmpty(schema))
                                {
                                    objectUrl = schema + "." + objectUrl;
                                }
                            }

                            if (privilegeRemove.GrantedPrivilege.ObjectType.Equals("SCHEMA", StringComparison.InvariantCultureIgnoreCase))
                            {
                                objectUrl = "SCHEMA " + objectUrl;
                            }

                            result.AppendLine(string.Format("REVOKE {0} ON {1} FROM {2};", grant.Key, objectUrl, this.ObjectName));
                        }
                    }
                }
            }

            return result.ToString();
        }
    }
}
