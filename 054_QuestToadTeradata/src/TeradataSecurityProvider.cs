/*
 * Lists the permission classes that the Teradata object browser exposes, all in the Browser
 * category. There is one entry for each object type and one for each tab within it. Keys are a TRL
 * type name, optionally followed by a dot and a tab name. The types match those that
 * TeradataScheme.ImplementTrl dispatches on: TABLE, VIEW, MACRO, PROCEDURE, FUNCTION and DATABASE.
 */
using Quest.Toad.Db;
using Quest.Toad.Security;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata
{
  public sealed class TeradataSecurityProvider : ISecurityProvider
  {
    /// <summary>
    /// Neither argument is read. Every call returns a new collection with the same 23 entries:
    /// seven for tables, four for views, three each for macros and procedures, four for functions
    /// and two for databases.
    /// </summary>
    public SecurityClassCollection GetSecurityClasses(string type, IConnection connection)
    {
      // The last two arguments of each entry are looked up through Global.GetString on every call,
      // so they follow the current language. Entries are grouped by type, with the type itself
      // listed before its tabs.
      return new SecurityClassCollection
      {
        new SecurityClass("Browser", "TABLE", Global.GetString("Tables  browser type"), Global.GetString("Tables")),
        new SecurityClass("Browser", "TABLE.PROPERTIES", Global.GetString("Tables  browser tab Properties"), Global.GetString("Properties")),
        new SecurityClass("Browser", "TABLE.COLUMNS", Global.GetString("Tables  browser tab Columns"), Global.GetString("Columns")),
        new SecurityClass("Browser", "TABLE.DATA", Global.GetString("Tables  browser tab Data"), Global.GetString("Data")),
        new SecurityClass("Browser", "TABLE.INDEX", Global.GetString("Tables  browser tab Indexes"), Global.GetString("Indexes")),
        new SecurityClass("Browser", "TABLE.REFERENTIAL", Global.GetString("Tables  browser tab Relationships"), Global.GetString("Relationships")),
        new SecurityClass("Browser", "TABLE.SCRIPT", Global.GetString("Tables  browser tab Script"), Global.GetString("Script")),
        new SecurityClass("Browser", "VIEW", Global.GetString("Views  browser type"), Global.GetString("Views")),
        new SecurityClass("Browser", "VIEW.COLUMNS", Global.GetString("Views  browser tab Columns"), Global.GetString("Columns")),
        new SecurityClass("Browser", "VIEW.DATA", Global.GetString("Views  browser tab Data"), Global.GetString("Data")),
        new SecurityClass("Browser", "VIEW.SCRIPT", Global.GetString("Views  browser tab Script"), Global.GetString("Script")),
        new SecurityClass("Browser", "MACRO", Global.GetString("Macros  browser type"), Global.GetString("Macros")),
        new SecurityClass("Browser", "MACRO.PARAMS", Global.GetString("Macros  browser tab Parameters"), Global.GetString("Parameters")),
        new SecurityClass("Browser", "MACRO.SCRIPT", Global.GetString("Macros  browser tab Script"), Global.GetString("Script")),
        new SecurityClass("Browser", "PROCEDURE", Global.GetString("Procedures  browser type"), Global.GetString("Procedures")),
        new SecurityClass("Browser", "PROCEDURE.PARAMS", Global.GetString("Procedures  browser tab Parameters"), Global.GetString("Parameters")),
        new SecurityClass("Browser", "PROCEDURE.SCRIPT", Global.GetString("Procedures  browser tab Script"), Global.GetString("Script")),
        new SecurityClass("Browser", "FUNCTION", Global.GetString("Functions  browser type"), Global.GetString("Functions")),
        new SecurityClass("Browser", "FUNCTION.PROPERTIES", Global.GetString("Functions  browser tab Properties"), Global.GetString("Properties")),
        new SecurityClass("Browser", "FUNCTION.PARAMS", Global.GetString("Functions  browser tab Parameters"), Global.GetString("Parameters")),
        new SecurityClass("Browser", "FUNCTION.SCRIPT", Global.GetString("Functions  browser tab Script"), Global.GetString("Script")),
        new SecurityClass("Browser", "DATABASE", Global.GetString("Databases browser type"), Global.GetString("Databases")),
        new SecurityClass("Browser", "DATABASE.DATABASEINFO", Global.GetString("Databases browser tab Properties"), Global.GetString("Properties"))
      };
    }
  }
}
