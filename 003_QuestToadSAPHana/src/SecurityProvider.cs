/*
 * Supplies a fixed list of browser security classes: the table browser type with its Columns,
 * Data, Indexes, Primary Keys, Foreign Keys, Privileges and Script tabs, the query browser type
 * with its Columns and Data tabs, and the database or schema browser type.
 */
using Quest.Toad.Security;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana
{
    public sealed class SecurityProvider : ISecurityProvider
    {
		#region Implementation of ISecurityProvider

		/// <summary>
		/// A new collection is built on each call, and neither facilityType nor connection changes
		/// its contents.
		/// </summary>
		public SecurityClassCollection GetSecurityClasses(string facilityType, Db.IConnection connection)
		{
			SecurityClassCollection classes = new SecurityClassCollection();

			// The arguments are the category, a key in which a dotted suffix marks a tab under its
			// parent type, a localized description and a localized display label.
			classes.Add(new SecurityClass("Browser", "TABLE", Global.GetString("List of Tables browser type"), Global.GetString("Tables")));
			classes.Add(new SecurityClass("Browser", "TABLE.COLUMNS", Global.GetString("List of Tables browser tab Columns"), Global.GetString("Columns")));
			classes.Add(new SecurityClass("Browser", "TABLE.DATA", Global.GetString("List of Tables browser tab Data"), Global.GetString("Data")));
			classes.Add(new SecurityClass("Browser", "TABLE.INDEXES", Global.GetString("List of Tables browser tab Indexes"), Global.GetString("Indexes")));
			classes.Add(new SecurityClass("Browser", "TABLE.PRIMARYKEYS", Global.GetString("List of Tables browser tab Primary Keys"), Global.GetString("Primary Keys")));
			classes.Add(new SecurityClass("Browser", "TABLE.FOREIGNKEYS", Global.GetString("List of Tables browser tab Foreign Keys"), Global.GetString("Foreign Keys")));
			classes.Add(new SecurityClass("Browser", "TABLE.PRIVILEGES", Global.GetString("List of Tables browser tab Privileges"), Global.GetString("Privileges")));
			classes.Add(new SecurityClass("Browser", "TABLE.SCRIPT", Global.GetString("List of Tables browser tab Script"), Global.GetString("Script")));
			classes.Add(new SecurityClass("Browser", "QUERY", Global.GetString("List of Queries browser type"), Global.GetString("List of Queries")));
			classes.Add(new SecurityClass("Browser", "QUERY.COLUMNS", Global.GetString("List of Queries browser tab Columns"), Global.GetString("Columns")));
			classes.Add(new SecurityClass("Browser", "QUERY.DATA", Global.GetString("List of Queries browser tab Data"), Global.GetString("Data")));

			classes.Add(new SecurityClass("Browser", "DATABASE", Global.GetString("List of Databases or Schemas browser type"), Global.GetString("Schemas")));

			return classes;
		}
	 
		#endregion
    }
}
