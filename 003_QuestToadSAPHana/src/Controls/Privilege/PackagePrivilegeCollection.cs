/*
 * Builds one editable entry per object on which a grantee holds package privileges and turns the
 * edits into GRANT and REVOKE statements. The constructor merges the grantee's granted rows by
 * object type and name into ObjectPrivilege entries, each with a GrantableList mapping a privilege
 * to two flags: whether it is held and whether it is held with grant option. GetSql queries the
 * current grants again and, per object and privilege, compares the flags with the server's state,
 * writing revokes, grants or a revoke followed by a regrant when only the grant option changed.
 * Objects in RemoveList then have every privilege they still hold revoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class PackagePrivilegeCollection : BasePrivilegeCollection
    {
        public PackagePrivilegeCollection(string objectName, string objectType, GranteeType granteeType, IConnection connection)
        {
            ObjectName = objectName;
            Connection = connection;
            GranteeType = granteeType;
            PrivilegeType = PrivilegeType.PACKAGEPRIVILEGE;

            // Every granted row for the grantee, one per privilege on an object, so the same
            // object can appear in several rows.
            var granteds = new GrantedPrivilegeListTrl(connection, granteeType, PrivilegeType, objectName).GetTrls().ToList();
            // Keys of the form ObjectType_ObjectName for objects already added, used to merge rows
            // of the same object into one entry.
            var objects = new List<string>();
            foreach (GrantedPrivilegeTrl item in granteds)
            {
                // A later row of an object already added updates its privilege's flags, IsValid in
                // index 0 and IsGrantable in index 1; a privilege not present in GrantableList is
                // skipped.
                if (objects.Contains(item.PrivilegeData.ObjectType + "_" + item.PrivilegeData.ObjectName))
                {
                    var privi = this.FirstOrDefault(p =>
                        p.GrantedPrivilege.ObjectType + "_" + p.GrantedPrivilege.ObjectName ==
                        item.PrivilegeData.ObjectType + "_" + item.PrivilegeData.ObjectName) as ObjectPrivilege;
                    if (privi.GrantableList.ContainsKey(item.PrivilegeData.Privilege))
                    {
                        privi.GrantableList[item.PrivilegeData.Privilege][0] = item.PrivilegeData.IsValid;
                        privi.GrantableList[item.PrivilegeData.Privilege][1] = item.PrivilegeData.IsGrantable;
                    }
                }
                else
                {
                    // The first row of an object creates its entry, marked granted and holding
                    // that row's data.
                    this.Add(new ObjectPrivilege(connection, item.PrivilegeData.ObjectType)
                        {IsGrant = true, GrantedPrivilege = item.PrivilegeData});
                    objects.Add(item.PrivilegeData.ObjectType + "_" + item.PrivilegeData.ObjectName);
                }
            }
        }

        public override string GetSql()
        {
            var sb = new System.Text.StringBuilder(this.Count);
            // Queried at SQL time, so the flags are compared with the grants as they stand now.
            var granteds = new GrantedPrivilegeListTrl(Connection, GranteeType, ObjectName).GetTrls().ToList();

            string schema = string.Empty;
            string name = string.Empty;
            foreach (ObjectPrivilege privilege in this)
            {
                foreach (var grant in privilege.GrantableList)
                {
                    // A grant matches on the unquoted grantee, the privilege key and the object's
                    // Name, so each flag pair is compared with its own current grant.
                    var gp = (GrantedPrivilegeTrl)granteds
                        .FirstOrDefault(f => 
                            ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == Connection.Scheme.Unquote(Connection,ObjectName, isDataValue: true) &&
                            ((GrantedPrivilegeTrl)f).PrivilegeData.Privilege == grant.Key && 
                            ((GrantedPrivilegeTrl)f).PrivilegeData.Name == privilege.GrantedPrivilege.Name);
                    schema = privilege.GrantedPrivilege.Schema;
                    name = privilege.GrantedPrivilege.ObjectName;
                    // Target of the statement: the schema alone when there is no object name,
                    // otherwise the name, quoted when the scheme requires it, with the schema and
                    // a dot in front; schema S and object name T needing no quotes give S.T.
                    if (string.IsNullOrEmpty(name))
                    {
                        name = schema;
                    }
                    else
                    {
                        if (Connection.Scheme.NeedsQuoteInSql(Connection, name))
                        {
                            name = Connection.Scheme.Quote(Connection, name, isDataValue: true);
                        }

                        if (!string.IsNullOrEmpty(schema))
                        {
                            name = schema + "." + name;
                        }
                    }

                    // Index 0 says whether the privilege should be held, index 1 whether it should
                    // be held with grant option.
                    if (gp != null)
                    {
                        if (!grant.Value[0])
                        {
                            sb.AppendLine($"REVOKE {grant.Key} ON {name} FROM {ObjectName};");
                        }
                        else
                        {
                            // Only the grant option changed, so the privilege is revoked and
                            // granted again; held without option and now marked grantable gives
                            // REVOKE followed by GRANT ... WITH GRANT OPTION.
                            if (grant.Value[1] != gp.PrivilegeData.IsGrantable)
                            {
                                sb.AppendLine($"REVOKE {grant.Key} ON {name} FROM {ObjectName};");
                                sb.AppendLine(grant.Value[1] ? $"GRANT {grant.Key} ON {name} TO {ObjectName} WITH GRANT OPTION;" : $"GRANT {grant.Key} ON {name} TO {ObjectName};");
                            }
                        }
                    }
                    else if(grant.Value[0])
                    {
                        // Not held yet but checked: grant it, adding the grant option when index 1
                        // is set.
                        sb.AppendLine(grant.Value[1] ? $"GRANT {grant.Key} ON {name} TO {ObjectName} WITH GRANT OPTION;" : $"GRANT {grant.Key} ON {name} TO {ObjectName};");
                    }
                }
            }

            // Objects removed from the collection: each of their privilege keys that the grantee
            // still holds is revoked, whatever its flags.
            if (RemoveList != null)
            {
                foreach (BasePrivilege privilegeRemove in RemoveList)
                {
                    // The cast assumes removed entries are ObjectPrivilege; any other type gives
                    // null here and fails on GrantableList.
                    foreach (KeyValuePair<string, bool[]> grant in ((privilegeRemove as ObjectPrivilege)).GrantableList)
                    {
                        var gp = (GrantedPrivilegeTrl) granteds.FirstOrDefault(f =>
                            ((GrantedPrivilegeTrl) f).PrivilegeData.Grantee ==
                            Connection.Scheme.Unquote(Connection, ObjectName, isDataValue: true) &&
                            ((GrantedPrivilegeTrl) f).PrivilegeData.Privilege == grant.Key &&
                            ((GrantedPrivilegeTrl) f).PrivilegeData.Name == privilegeRemove.GrantedPrivilege.Name);
                        if (gp != null)
                        {
                            // The target name follows the same rule as in the main loop.
                            schema = privilegeRemove.GrantedPrivilege.Schema;
                            name = privilegeRemove.GrantedPrivilege.ObjectName;
                            if (string.IsNullOrEmpty(name))
                            {
                                name = schema;
                            }
                            else
                            {
                                if (Connection.Scheme.NeedsQuoteInSql(Connection, name))
                                {
                                    name = Connection.Scheme.Quote(Connection, name, isDataValue: true);
                                }

                                if (!string.IsNullOrEmpty(schema))
                                {
                                    name = schema + "." + name;
                                }
                            }

                            // Only privileges found in the current grants are revoked; keys the
                            // grantee does not hold write nothing.
                            sb.AppendLine($"REVOKE {grant.Key} ON {name} FROM {ObjectName};");
                        }
                    }
                }
            }

            return sb.ToString();
        }
    }
}
