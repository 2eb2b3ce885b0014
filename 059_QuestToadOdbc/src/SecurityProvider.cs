/*
 * Builds the list of security classes that ODBC connections offer to the security layer. It holds
 * one browser-type entry each for tables, queries and databases or schemas, plus an entry for each
 * tab of the table and query browsers. The list is the same on every call, since neither
 * facilityType nor connection is read.
 */
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Security;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc
{
	/// <summary>
	/// Providing info about security properties for ODBC connections 
	/// </summary>
	public sealed class SecurityProvider : ISecurityProvider
	{
		/// <summary>
		/// Every entry uses the "Browser" category. A tab key is its browser key followed by a dot
		/// and the tab name, so TABLE.COLUMNS sits under TABLE. The two trailing strings, a
		/// description and a caption, are both passed through Global.GetString.
		/// </summary>
		public SecurityClassCollection GetSecurityClasses (string facilityType, IConnection connection)
		{
			SecurityClassCollection classes = new SecurityClassCollection ();

			// *************** Table Browser ****************

			classes.Add (new SecurityClass ("Browser", "TABLE",
				Global.GetString ("List of Tables browser type"), Global.GetString ("List of Tables")));

			classes.Add (new SecurityClass ("Browser", "TABLE.COLUMNS",
				Global.GetString ("List of Tables browser tab Columns"), Global.GetString ("Columns")));

			classes.Add (new SecurityClass ("Browser", "TABLE.DATA",
				Global.GetString ("List of Tables browser tab Data"), Global.GetString ("Data")));

			classes.Add (new SecurityClass ("Browser", "TABLE.INDEXES",
				Global.GetString ("List of Tables browser tab Indexes"), Global.GetString ("Indexes")));

			classes.Add (new SecurityClass ("Browser", "TABLE.PRIMARYKEYS",
				Global.GetString ("List of Tables browser tab Primary Keys"), Global.GetString ("Primary Keys")));

			classes.Add (new SecurityClass ("Browser", "TABLE.FOREIGNKEYS",
				Global.GetString ("List of Tables browser tab Foreign Keys"), Global.GetString ("Foreign Keys")));

			classes.Add (new SecurityClass ("Browser", "TABLE.PRIVILEGES",
				Global.GetString ("List of Tables browser tab Privileges"), Global.GetString ("Privileges")));

			classes.Add (new SecurityClass ("Browser", "TABLE.SCRIPT",
				Global.GetString ("List of Tables browser tab Script"), Global.GetString ("Script")));

			// *************** Query Browser ****************
			
			classes.Add (new SecurityClass ("Browser", "QUERY",
				Global.GetString ("List of Queries browser type"), Global.GetString ("List of Queries")));

			// Query browsers get only the Columns and Data tabs, against seven tabs under TABLE.
			classes.Add (new SecurityClass ("Browser", "QUERY.COLUMNS",
				Global.GetString ("List of Queries browser tab Columns"), Global.GetString ("Columns")));

			classes.Add (new SecurityClass ("Browser", "QUERY.DATA",
				Global.GetString ("List of Queries browser tab Data"), Global.GetString ("Data")));

			// *************** Database Browser ****************

			classes.Add (new SecurityClass ("Browser", "DATABASE",
				Global.GetString ("List of Databases or Schemas browser type"), Global.GetString ("List of Databases or Schemas")));
			
			return classes;
		}
	}
}
