/*
 * Builds a fixed catalog of browser permission entries for more object types than
 * SASecurityProvider covers. These are tables, views, indexes, foreign keys, triggers, users,
 * groups, procedures, functions, defaults, user defined datatypes, segments, abstract plans,
 * encryption keys and databases, plus server-level profiles, logins, server roles, devices, remote
 * servers and caches. GetSecurityClasses creates a new collection on every call and adds a type
 * entry followed by that type's tab entries for each group. Unlike SASecurityProvider it has no
 * branch, so every call yields the same 67 entries. Six type entries carry a fifth text naming a
 * grouping, "Server Security" or "Server Objects".
 */
using Quest.Toad.Db;
using Quest.Toad.Security;
using Quest.Toad.Util;

namespace Quest.Toad.SAP
{
  /// <summary>
  /// Has no fields, so all behaviour lives in GetSecurityClasses and an instance can be called
  /// repeatedly from any caller.
  /// </summary>
  public sealed class SecurityProvider : Quest.Toad.Security.ISecurityProvider
  {
    /// <summary>
    /// Each entry takes the category "Browser" and a key that is either a bare object type or a
    /// type and tab joined by a dot. A description and a display text follow, both passed through
    /// Global.GetString. A few type entries add a fifth text naming a grouping.
    /// </summary>
    public Quest.Toad.Security.SecurityClassCollection GetSecurityClasses( string type, IConnection connection )
    {
      // The collection is created inside the call, so each returned list is independent of earlier
      // ones and a caller may change its copy freely.
      var securityClasses = new Quest.Toad.Security.SecurityClassCollection();

      // The table group has 12 entries, the type plus 11 tabs. Compared with SASecurityProvider it
      // adds Dependencies, Permissions and Size Estimate and has no Triggers tab.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE", Global.GetString( "List of Tables browser type" ),
                Global.GetString( "Tables" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.COLUMNS", Global.GetString( "List of Tables browser tab Columns" ),
                Global.GetString( "Columns" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.DATA", Global.GetString( "List of Tables browser tab Data" ),
                Global.GetString( "Data" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.TABLEINFO", Global.GetString( "List of Tables browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      // Tab keys reuse their parent's key before the dot, so "TABLE.DEPENDS" pairs with "TABLE".
      // The suffix DEPENDS recurs in the view, trigger and procedure groups below.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.DEPENDS", Global.GetString( "List of Tables browser tab Dependencies" ),
                Global.GetString( "Dependencies" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.PERMISSIONS", Global.GetString( "List of Tables browser tab Permissions" ),
                Global.GetString( "Permissions" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.SIZEESTIMATE", Global.GetString( "List of Tables browser tab Size Estimate" ),
                Global.GetString( "Size Estimate" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.PRIMARYKEYS", Global.GetString( "List of Tables browser tab Primary Keys" ),
                Global.GetString( "Primary Keys" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.FOREIGNKEYS", Global.GetString( "List of Tables browser tab Foreign Keys" ),
                Global.GetString( "Foreign Keys" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.INDEXES", Global.GetString( "List of Tables browser tab Indexes" ),
                Global.GetString( "Indexes" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.CONSTRAINTS", Global.GetString( "List of Tables browser tab Constraints" ),
                Global.GetString( "Constraints" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.SCRIPT", Global.GetString( "List of Tables browser tab Script" ),
                Global.GetString( "Script" ) ) );

      // The view group has 7 entries: the type plus Columns, Data, Properties, Dependencies,
      // Permissions and Script tabs.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW", Global.GetString( "List of Views browser type" ),
                Global.GetString( "Views" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.COLUMNS", Global.GetString( "List of Views browser tab Columns" ),
                Global.GetString( "Columns" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.DATA", Global.GetString( "List of Views browser tab Data" ),
                Global.GetString( "Data" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.VIEWINFO", Global.GetString( "List of Views browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.DEPENDS", Global.GetString( "List of Views browser tab Dependencies" ),
                Global.GetString( "Dependencies" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.PERMISSIONS", Global.GetString( "List of Views browser tab Permissions" ),
                Global.GetString( "Permissions" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.SCRIPT", Global.GetString( "List of Views browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "INDEX", Global.GetString( "List of Indexes browser type" ),
                Global.GetString( "Indexes" ) ) );
      // The Properties tab of indexes uses the suffix "INDEXES" rather than an INFO name, so
      // "INDEX.INDEXES" differs from "TABLE.INDEXES" only by its prefix.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "INDEX.INDEXES", Global.GetString( "List of Indexes browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "INDEX.SCRIPT", Global.GetString( "List of Indexes browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "FOREIGNKEY", Global.GetString( "List of Foreign Keys browser type" ),
                Global.GetString( "Foreign Keys" ) ) );
      // This key and the table tab "TABLE.FOREIGNKEYS" share the display text "Foreign Keys" and
      // are told apart only by their prefix.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "FOREIGNKEY.FOREIGNKEYS", Global.GetString( "List of Foreign Keys browser tab Foreign Keys" ),
                Global.GetString( "Foreign Keys" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TRIGGER", Global.GetString( "List of Triggers browser type" ),
                Global.GetString( "Triggers" ) ) );
      // The suffix "Triggers" is mixed-case as written, matching SASecurityProvider's
      // "TABLE.Triggers" rather than the upper-case suffixes around it.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TRIGGER.Triggers", Global.GetString( "List of Triggers browser tab Triggers" ),
                Global.GetString( "Triggers" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TRIGGER.DEPENDS", Global.GetString( "List of Triggers browser tab Dependencies" ),
                Global.GetString( "Dependencies" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "USER", Global.GetString( "List of Users browser type" ),
                Global.GetString( "Users" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "USER.USERINFO", Global.GetString( "List of Users browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "USER.PERMISSIONS", Global.GetString( "List of Users browser tab Permissions" ),
                Global.GetString( "Permissions" ) ) );

      // Groups are keyed "ROLE", with Members and Permissions tabs. The server-level roles further
      // down use the separate key "SERVERROLE".
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "ROLE", Global.GetString( "List of Groups browser type" ),
                Global.GetString( "Groups" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "ROLE.MEMBERS", Global.GetString( "List of Groups browser tab Members" ),
                Global.GetString( "Members" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "ROLE.PERMISSIONS", Global.GetString( "List of Groups browser tab Permissions" ),
                Global.GetString( "Permissions" ) ) );

      // Procedures have 5 entries: the type plus Properties, Dependencies, Permissions and Script
      // tabs.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC", Global.GetString( "List of Procedures browser type" ),
                Global.GetString( "Procedures" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC.PROCEDUREINFO", Global.GetString( "List of Procedures browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC.DEPENDS", Global.GetString( "List of Procedures browser tab Dependencies" ),
                Global.GetString( "Dependencies" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC.PERMISSIONS", Global.GetString( "List of Procedures browser tab Permissions" ),
                Global.GetString( "Permissions" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC.SCRIPT", Global.GetString( "List of Procedures browser tab Script" ),
                Global.GetString( "Script" ) ) );

      // Functions and defaults each get only a Script tab. User defined datatypes below also add a
      // Properties tab keyed "UDDT.UDDTINFO".
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "FUNCTION", Global.GetString( "List of Functions browser type" ),
                Global.GetString( "Functions" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "FUNCTION.SCRIPT", Global.GetString( "List of Functions browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DEFAULT", Global.GetString( "List of Defaults browser type" ),
                Global.GetString( "Defaults" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DEFAULT.SCRIPT", Global.GetString( "List of Defaults browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "UDDT", Global.GetString( "List of User Defined Datatypes browser type" ),
                Global.GetString( "User Defined Datatypes" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "UDDT.UDDTINFO", Global.GetString( "List of User Defined Datatypes browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "UDDT.SCRIPT", Global.GetString( "List of User Defined Datatypes browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "SEGMENT", Global.GetString( "List of Segments browser type" ),
                Global.GetString( "Segments" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "SEGMENT.SEGMENTINFO", Global.GetString( "List of Segments browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      // Abstract plans and encryption keys have a type entry only, with no tab entries.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "ABSTRACTPLAN", Global.GetString( "List of abstract plans browser type" ),
                Global.GetString( "Abstract Plans" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "ENCRYPTIONKEY", Global.GetString( "List of encryption keys browser type" ),
                Global.GetString( "Encryption Keys" ) ) );

      // The database group matches SASecurityProvider's: the type, a Properties tab keyed
      // DATABASEINFO, and a Script tab.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DATABASE", Global.GetString( "List of Databases browser type" ),
                Global.GetString( "Databases" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DATABASE.DATABASEINFO", Global.GetString( "List of Databases browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DATABASE.SCRIPT", Global.GetString( "List of Databases browser tab Script" ),
                Global.GetString( "Script" ) ) );

      // From here on each type entry passes a fifth text. Profiles, logins and server roles use
      // "Server Security"; devices, remote servers and caches use "Server Objects". Their tab
      // entries keep the four-argument form.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "PROFILE", Global.GetString( "List of Profiles browser type" ),
                Global.GetString( "Profiles" ), Global.GetString( "Server Security" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "PROFILE.PROFILEINFO", Global.GetString( "List of Profiles browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "LOGIN", Global.GetString( "List of Logins browser type" ),
                Global.GetString( "Logins" ), Global.GetString( "Server Security" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "LOGIN.LOGININFO", Global.GetString( "List of Logins browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "SERVERROLE", Global.GetString( "List of Server Roles browser type" ),
                Global.GetString( "Server Roles" ), Global.GetString( "Server Security" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "SERVERROLE.SERVERROLEINFO", Global.GetString( "List of Server Roles browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      // Server roles are the only server-level type with Members and Permissions tabs, giving 4
      // entries in all.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "SERVERROLE.MEMBERS", Global.GetString( "List of Server Roles browser tab Members" ),
                Global.GetString( "Members" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "SERVERROLE.PERMISSIONS", Global.GetString( "List of Server Roles browser tab Permissions" ),
                Global.GetString( "Permissions" ) ) );

      // Devices are the only server-level type with a Script tab, giving 3 entries.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DEVICE", Global.GetString( "List of devices browser type" ),
                Global.GetString( "Devices" ), Global.GetString( "Server Objects" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DEVICE.DEVICEINFO", Global.GetString( "List of devices browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DEVICE.SCRIPT", Global.GetString( "List of devices browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "REMOTESERVER", Global.GetString( "List of Remote Servers browser type" ),
                Global.GetString( "Remote Servers" ), Global.GetString( "Server Objects" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "REMOTESERVER.REMOTESERVERINFO", Global.GetString( "List of Remote Servers browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      // Caches close the list. The count runs 12 table, 7 view, 3 index, 2 foreign key, 3 trigger,
      // 3 user, 3 group, 5 procedure, 2 function, 2 default, 3 datatype, 2 segment, 1 abstract
      // plan, 1 encryption key and 3 database entries. The server-level groups add 2 profile, 2
      // login, 4 server role, 3 device, 2 remote server and 2 cache entries, 67 in total.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "CACHE", Global.GetString( "List of Caches browser type" ),
                Global.GetString( "Caches" ), Global.GetString( "Server Objects" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "CACHE.CACHEINFO", Global.GetString( "List of Caches browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      // No step above branches, so every call returns the same 67 entries.
      return securityClasses;
    }
  }
}
