/*
 * Builds a fixed catalog of browser permission entries for these object types: tables, views,
 * users, procedures, external logins, DB spaces, events, login policies, domains and databases.
 * The one method creates a new collection on every call. For each type it adds a type entry and
 * then one entry per tab of that type, and returns the collection. The only input that changes the
 * result is the facility type: the exact string "SQLAnywhere" adds a Triggers tab for tables,
 * giving 31 entries instead of 30.
 */
using Quest.Toad.Db;
using Quest.Toad.Security;
using Quest.Toad.Util;

namespace Quest.Toad.SAP
{
  /// <summary>
  /// Has no fields, so every result comes from the string literals in GetSecurityClasses and one
  /// instance can serve any number of calls.
  /// </summary>
  public sealed class SASecurityProvider : ISecurityProvider
  {
    /// <summary>
    /// Each entry takes the category "Browser" and a key. The key is either a bare object type such
    /// as "TABLE" or a type and tab joined by a dot such as "TABLE.COLUMNS". A description and a
    /// display text follow, both passed through Global.GetString.
    /// </summary>
    public SecurityClassCollection GetSecurityClasses( string facilityType, IConnection connection )
    {
      // The collection is created inside the call, so a caller that changes the returned list does
      // not affect the next call's result.
      var securityClasses = new Quest.Toad.Security.SecurityClassCollection();

      // Tab keys reuse their parent's key as the part before the dot, so "TABLE.DATA" pairs with
      // "TABLE". Keep that prefix identical when adding a tab.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE", Global.GetString( "List of Tables browser type" ),
                Global.GetString( "Tables" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.COLUMNS", Global.GetString( "List of Tables browser tab Columns" ),
                Global.GetString( "Columns" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.DATA", Global.GetString( "List of Tables browser tab Data" ),
                Global.GetString( "Data" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.TABLEINFO", Global.GetString( "List of Tables browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.PRIMARYKEYS", Global.GetString( "List of Tables browser tab Primary Keys" ),
                Global.GetString( "Primary Keys" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.FOREIGNKEYS", Global.GetString( "List of Tables browser tab Foreign Keys" ),
                Global.GetString( "Foreign Keys" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.INDEXES", Global.GetString( "List of Tables browser tab Indexes" ),
                Global.GetString( "Indexes" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.CONSTRAINTS", Global.GetString( "List of Tables browser tab Constraints" ),
                Global.GetString( "Constraints" ) ) );
      // This is an ordinal, case-sensitive string equality, so "sqlanywhere" or a null facility
      // type skips the Triggers tab. With "SQLAnywhere" the table group holds 10 entries;
      // otherwise it holds 9.
      if( facilityType == "SQLAnywhere" )
      {
        // The key suffix "Triggers" stays mixed-case as written, unlike the upper-case suffixes of
        // the other table tabs.
        securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.Triggers", Global.GetString( "List of Tables browser tab Triggers" ),
                  Global.GetString( "Triggers" ) ) );
      }
      // Script is added after the optional Triggers tab, so it is the tenth table entry for
      // SQLAnywhere and the ninth otherwise.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "TABLE.SCRIPT", Global.GetString( "List of Tables browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW", Global.GetString( "List of Views browser type" ),
                Global.GetString( "Views" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.COLUMNS", Global.GetString( "List of Views browser tab Columns" ),
                Global.GetString( "Columns" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.DATA", Global.GetString( "List of Views browser tab Data" ),
                Global.GetString( "Data" ) ) );
      // Several entries share the display text "Properties" and differ only by key, for example
      // "VIEW.VIEWINFO" here and "USER.USERINFO" below.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.VIEWINFO", Global.GetString( "List of Views browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "VIEW.SCRIPT", Global.GetString( "List of Views browser tab Script" ),
                Global.GetString( "Script" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "USER", Global.GetString( "List of Users browser type" ),
                Global.GetString( "Users" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "USER.USERINFO", Global.GetString( "List of Users browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC", Global.GetString( "List of Procedures browser type" ),
                Global.GetString( "Procedures" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC.PROCEDUREINFO", Global.GetString( "List of Procedures browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "STOREDPROC.SCRIPT", Global.GetString( "List of Procedures browser tab Script" ),
                Global.GetString( "Script" ) ) );

      // External logins and events each get a type entry only, with no tab entries beneath them.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "EXTERNALLOGIN", Global.GetString( "External Logins browser type" ),
                Global.GetString( "External Logins" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DBSPACE", Global.GetString( "List of DB Spaces browser type" ),
                Global.GetString( "DB Spaces" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DBSPACE.DBSPACEINFO", Global.GetString( "List of DB Spaces browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "EVENT", Global.GetString( "List of Events browser type" ),
                Global.GetString( "Events" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "LOGINPOLICY", Global.GetString( "List of Login Policies browser type" ),
                Global.GetString( "Login Policies" ) ) );
      // The key suffix here is "Options" while the description and display text say Properties;
      // the key stays as written.
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "LOGINPOLICY.Options", Global.GetString( "List of Login Policies browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DOMAIN", Global.GetString( "List of Domains browser type" ),
                Global.GetString( "Domains" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DOMAIN.DOMAININFO", Global.GetString( "List of Domains browser tab Properties" ),
                Global.GetString( "Properties" ) ) );

      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DATABASE", Global.GetString( "List of Databases browser type" ),
                Global.GetString( "Databases" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DATABASE.DATABASEINFO", Global.GetString( "List of Databases browser tab Properties" ),
                Global.GetString( "Properties" ) ) );
      securityClasses.Add( new Quest.Toad.Security.SecurityClass( "Browser", "DATABASE.SCRIPT", Global.GetString( "List of Databases browser tab Script" ),
                Global.GetString( "Script" ) ) );

      // The groups above hold 9 or 10 table, 5 view, 2 user, 3 procedure, 1 external login, 2 DB
      // space, 1 event, 2 login policy, 2 domain and 3 database entries. That totals 30, or 31 for
      // SQLAnywhere.
      return securityClasses;
    }
  }
}
