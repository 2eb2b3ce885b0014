/*
 * Builds, for one kind of database object, a map from each applicable object privilege name to a
 * two-flag array: index 0 for whether the privilege is held, index 1 for whether it is grantable.
 * The constructor loads the full object privilege list through PrivilegeListTrl, narrows it by
 * object type in GetCollection, and seeds each entry as not held and not grantable. Assigning
 * GrantedPrivilege copies the record's IsValid and IsGrantable flags into the matching entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Common.Util.Extensions;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    //, schema, table, view, sequence, table type, procedure, or function.
    public class ObjectPrivilege : BasePrivilege
    {
        Dictionary<string, bool[]> grantableList;
        public ObjectPrivilege(Db.IConnection connection, string objectType)
        {
            grantableList = new Dictionary<string, bool[]>();
            var trl = new PrivilegeListTrl(connection, PrivilegeType.OBJECTPRIVILEGE);
            var nameList = GetCollection(objectType, trl.GetTrls());
            bool grantable = false;
            foreach (var item in nameList)
            {
                // The local grantable is always false, so every entry starts as {false, false}; a
                // duplicate name from the list would throw on Add.
                grantableList.Add(item, new bool[] { false, grantable });
            }
            // Replaces the base property object with one tied to this object privilege.
            Properties = new ObjectPrivilegeProperties(this);
        }
        public override GrantedPrivilegeData GrantedPrivilege
        {
            set
            {
                // The base setter runs first, so the record is attached and hooked even when the
                // map update below fails.
                base.GrantedPrivilege = value;
                try
                {
                    // Names that are null or empty are skipped. A name missing from the map throws
                    // KeyNotFoundException, which the catch swallows after writing the name to the
                    // console, so the map is left unchanged.
                    if (!string.IsNullOrEmpty(value.Privilege))
                    {
                        grantableList[value.Privilege][0] = value.IsValid;
                        grantableList[value.Privilege][1] = value.IsGrantable;
                    }
                }
                catch
                {
                    Console.Write(value.Privilege);
                }
            }
        }

        List<string> GetCollection(string objectType, Toad.Trl.TrlCollection all)
        {
            // A null type becomes empty, matches no branch, and yields an empty list.
            if (objectType == null) objectType = string.Empty;
            var result = new List<string>();
            // Object type matching ignores case. SCHEMA keeps every name; each other branch keeps
            // only fetched names found in its fixed set. For example, SEQUENCE yields at most
            // DROP, SELECT and ALL PRIVILEGES.
            if (objectType.Equals("SCHEMA", StringComparison.InvariantCultureIgnoreCase))
            {
                result = all.Select(t => t.Name).ToList();
            }
            else if (objectType.Equals("TABLE", StringComparison.InvariantCultureIgnoreCase)
                || objectType.Equals("TABLE TYPE", StringComparison.InvariantCultureIgnoreCase))
            {
                result = all.Where(t => t.Name.In(new string[] { "ALTER", "DELETE", "DROP", "INDEX", "INSERT", "REFERENCES", "SELECT", "TRIGGER", "UPDATE", "ALL PRIVILEGES" })).Select(t => t.Name).ToList();
            }
            else if (objectType.Equals("VIEW", StringComparison.InvariantCultureIgnoreCase))
            {
                result = all.Where(t => t.Name.In(new string[] { "DEBUG", "DELETE", "DROP", "INSERT", "SELECT", "UPDATE", "ALL PRIVILEGES" })).Select(t => t.Name).ToList();
            }
            else if (objectType.Equals("SEQUENCE", StringComparison.InvariantCultureIgnoreCase))
            {
                result = all.Where(t => t.Name.In(new string[] { "DROP", "SELECT", "ALL PRIVILEGES" })).Select(t => t.Name).ToList();
            }
            else if (objectType.Equals("FUNCTION", StringComparison.InvariantCultureIgnoreCase)
                || objectType.Equals("PROCEDURE", StringComparison.InvariantCultureIgnoreCase))
            {
                result = all.Where(t => t.Name.In(new string[] { "ALTER", "DEBUG", "DROP", "EXECUTE", "ALL PRIVILEGES" })).Select(t => t.Name).ToList();
            }
            // Any type not listed, such as an empty one, falls through with the empty list created
            // above.
            return result.ToList();
        }
        public Dictionary<string, bool[]> GrantableList { get { return grantableList; } }
    }
}
