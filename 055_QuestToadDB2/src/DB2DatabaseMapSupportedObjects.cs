/*
 * Supplies the database map with the DB2 object types it can show. Each entry pairs an upper-case
 * ObjectName key with a readable DisplayName. The list is filled on first access and then reused.
 */
using Quest.Toad.DatabaseMap;
using System.Collections.Generic;

namespace Quest.Toad.DB2 {
    /// <summary>
    /// Exposes one list through SupportedDbObjectNames and holds no other state.
    /// </summary>
    public class DB2DatabaseMapSupportedObjects : IDatabaseMapSettingsProvider {
        /// <summary>
        /// Starts out empty and non-null. The getter fills it the first time it is read and keeps
        /// the same instance afterwards.
        /// </summary>
        private List<DatabaseMapObjectSetting> objectNamesList = new List<DatabaseMapObjectSetting>();

        /// <summary>
        /// On the first read the field is non-null with Count 0, so both guards fall through and 46
        /// settings are appended and returned. On a later read Count is 46, so the first guard
        /// returns the same list at once without adding anything. The caller receives the live list
        /// rather than a copy. If a caller empties it, the next read finds Count 0 and appends the
        /// 46 entries again. If a caller adds entries, the list is non-empty and is returned with
        /// those additions.
        /// </summary>
        public List<DatabaseMapObjectSetting> SupportedDbObjectNames {
            get {
                if (objectNamesList != null && objectNamesList.Count > 0) {
                    return objectNamesList;
                }
                // Rebuilds the list if the field has become null, so the appends below always have
                // a list to work on.
                if (objectNamesList == null) {
                    objectNamesList = new List<DatabaseMapObjectSetting>();
                }
                // Entries are appended in a fixed order, and callers see them in that order.
                // ObjectName holds the key with no spaces, such as "KEYPRIMARY", while DisplayName
                // holds the label shown, such as "Primary key".
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "TABLE", DisplayName = "Table" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "INDEX", DisplayName = "Index" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "VIEW", DisplayName = "View" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "TRIGGER", DisplayName = "Trigger" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "SEQUENCE", DisplayName = "Sequence" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "ALIAS", DisplayName = "Alias" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "FUNCTION", DisplayName = "Function" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "PROCEDURE", DisplayName = "Procedure" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "PACKAGE", DisplayName = "Package" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "TABLESPACE", DisplayName = "Tablespace" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "DATABASE", DisplayName = "Database" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "KEYPRIMARY", DisplayName = "Primary key" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "KEYUNIQUE", DisplayName = "Unique key" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "KEYFOREIGN", DisplayName = "Foreign key" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "CHECK", DisplayName = "Check constraint" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "VARIABLE", DisplayName = "Variable" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "MASK", DisplayName = "Mask" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "ROWPERMISSION", DisplayName = "Row permission" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "USER", DisplayName = "User" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "ROLE", DisplayName = "Role" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "STORAGEGROUP", DisplayName = "Storage group" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "ARRAYTYPE", DisplayName = "Array type" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "ASSOCIATIVEARRAYTYPE", DisplayName = "Associative array type" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "DISTINCTTYPE", DisplayName = "Distinct type" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "MQTABLE", DisplayName = "MQ table" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "SCHEMA", DisplayName = "Schema" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "CGTTABLE", DisplayName = "CGT table" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "CLONETABLE", DisplayName = "Clone table" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "CONSTRAINT", DisplayName = "Constraint" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "PLSQLPACKAGE", DisplayName = "PL/SQL package" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "SECURITYLABEL", DisplayName = "Security label" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "USERMAPPING", DisplayName = "User mapping" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "AUDITPOLICY", DisplayName = "Audit policy" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "SECURITYPOLICY", DisplayName = "Security policy" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "WRAPPER", DisplayName = "Wrapper" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "GROUP", DisplayName = "Group" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "SERVER", DisplayName = "Server" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "BUFFERPOOL", DisplayName = "Buffer pool" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "EVENTMONITOR", DisplayName = "Event monitor" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "DBPARTITIONGROUP", DisplayName = "Database partition group" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "STRUCTUREDTYPE", DisplayName = "Structured type" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "CURSORTYPE", DisplayName = "Cursor type" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "ROWTYPE", DisplayName = "Row type" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "MODULE", DisplayName = "Module" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "USAGELIST", DisplayName = "Usage list" });
                objectNamesList.Add(new DatabaseMapObjectSetting { ObjectName = "NICKNAME", DisplayName = "Nickname" });

                // Returns the same instance that is stored in the field, so later reads return
                // this populated list.
                return objectNamesList;
            }
        }
    }
}
