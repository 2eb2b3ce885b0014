/*
 * Builds the catalog of Oracle browser object types and their tabs that the security layer can
 * restrict, returned as one SecurityClassCollection. Every entry has the category "Browser" and a
 * key that is either a bare object type such as "TABLE" or a dotted type-and-tab pair such as
 * "TABLE.COLUMNS", followed by a description and a caption. Most captions go through
 * Global.GetString, and the Uses and Used By captions come from GlobalString. A single check of
 * Map.MapValidation.IsAnalystsApp() decides whether the advanced tabs and the INDEX, SEQUENCES,
 * DIRECTORY, recycle bin and materialized view log types are left out.
 */
using System;
using System.Text;

using Quest.Toad.Util;
using Quest.Toad.Security;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Common;

namespace Quest.Toad.Oracle
{
	/// <summary>
	/// Implements ISecurityProvider with no fields, so one instance can serve any number of
	/// GetSecurityClasses calls, and no call depends on an earlier one.
	/// </summary>
	public sealed class OracleSecurityProvider: ISecurityProvider
	{
		/// <summary>
		/// There is nothing to set up; every value the provider returns is created inside
		/// GetSecurityClasses.
		/// </summary>
		public OracleSecurityProvider()
		{
		}

#region ISecurityProvider Members

        /// <summary>
        /// Builds and returns a new collection of restrictable browser types and tabs. The only
        /// input that changes the result is the analyst check: with it false, TABLE gets its
        /// Triggers tab and the whole INDEX type appears, and with it true both are absent.
        /// </summary>
        public SecurityClassCollection GetSecurityClasses(string type, IConnection connection)
        {
            // A new collection is made on every call, so a caller that changes the returned set
            // does not affect later calls. Entries are added in the order written below, each type
            // entry before its own tabs.
            SecurityClassCollection retVal = new SecurityClassCollection();

            // The check runs once, so every conditional block below sees the same answer. When it
            // is true, every Add inside an if (!isAnalyst) block is skipped and only the basic
            // tabs of each type remain.
            bool isAnalyst = Map.MapValidation.IsAnalystsApp();  

            // This is the type entry for tables: a key with no dot stands for the whole browser
            // type, and the dotted keys that follow name its tabs. The third argument is the long
            // description and the fourth is the short caption, both passed through
            // Global.GetString.
            retVal.Add(new SecurityClass("Browser", "TABLE", Global.GetString("Tables browser type"), Global.GetString("Tables")));
            retVal.Add(new SecurityClass("Browser", "TABLE.COLUMNS", Global.GetString("Tables browser tab Columns"), Global.GetString("Columns")));
            retVal.Add(new SecurityClass("Browser", "TABLE.DATA", Global.GetString("Tables browser tab Data"), Global.GetString("Data")));
            retVal.Add(new SecurityClass("Browser", "TABLE.STATS", Global.GetString("Tables browser tab Statistics"), Global.GetString("Statistics")));
            retVal.Add(new SecurityClass("Browser", "TABLE.INDEX", Global.GetString("Tables browser tab Indexes"), Global.GetString("Indexes")));
            retVal.Add(new SecurityClass("Browser", "TABLE.REFERENTIAL", Global.GetString("Tables browser tab Relationships"), Global.GetString("Relationships")));
            retVal.Add(new SecurityClass("Browser", "TABLE.CONSTRAINTS", Global.GetString("Tables browser tab Constraints"), Global.GetString("Constraints")));

            // The Triggers tab on tables is listed only outside the analyst application.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "TABLE.TRIGGER", Global.GetString("Tables browser tab Triggers"), Global.GetString("Triggers")));
            }

            // Synonyms, Grants and Script tabs for tables are listed in both modes.
            retVal.Add(new SecurityClass("Browser", "TABLE.SYNONYMS", Global.GetString("Tables browser tab Synonyms"), Global.GetString("Synonyms")));
            retVal.Add(new SecurityClass("Browser", "TABLE.GRANTS", Global.GetString("Tables browser tab Grants"), Global.GetString("Grants")));
            retVal.Add(new SecurityClass("Browser", "TABLE.STANDARD", Global.GetString("Tables browser tab Script"), Global.GetString("Script")));

            // The storage, partition, subpartition and referential table tabs are listed only
            // outside the analyst application.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "TABLE.STATS", Global.GetString("Tables browser tab Stats/Size"), Global.GetString("Stats/Size")));
                retVal.Add(new SecurityClass("Browser", "TABLE.PARTITIONS", Global.GetString("Tables browser tab Partitions"), Global.GetString("Partitions")));
                retVal.Add(new SecurityClass("Browser", "TABLE.SUBPARTITIONS", Global.GetString("Tables browser tab Subpartitions"), Global.GetString("Subpartitions")));
                retVal.Add(new SecurityClass("Browser", "TABLE.REFERENTIAL", Global.GetString("Tables browser tab Referential"), Global.GetString("Referential")));
            }
            
            // This Script tab key for tables is added in both modes, after the conditional block.
            retVal.Add(new SecurityClass("Browser", "TABLE.SCRIPT", Global.GetString("Tables browser tab Script"), Global.GetString("Script")));
            
            // Views have no index or partition tabs. Columns, Data, Grants, Synonyms and Script
            // are listed in every mode.
            retVal.Add(new SecurityClass("Browser", "VIEW", Global.GetString("Views browser type"), Global.GetString("Views")));
            retVal.Add(new SecurityClass("Browser", "VIEW.COLUMNS", Global.GetString("Views browser tab Columns"), Global.GetString("Columns")));
            retVal.Add(new SecurityClass("Browser", "VIEW.DATA", Global.GetString("Views browser tab Data"), Global.GetString("Data")));
            retVal.Add(new SecurityClass("Browser", "VIEW.GRANTS", Global.GetString("Views browser tab Grants"), Global.GetString("Grants")));
            retVal.Add(new SecurityClass("Browser", "VIEW.SYNONYMS", Global.GetString("Views browser tab Synonyms"), Global.GetString("Synonyms")));
            // The dependency and error tabs for views are hidden in the analyst application. Their
            // Uses and Used By captions come from GlobalString rather than from a Global.GetString
            // lookup.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "VIEW.VIEWDEPENDANCIES", Global.GetString("Views browser tab Uses"), GlobalString.Uses));
                retVal.Add(new SecurityClass("Browser", "VIEW.VIEWUSEDBY", Global.GetString("Views browser tab Used By"), GlobalString.UsedBy));
                retVal.Add(new SecurityClass("Browser", "VIEW.VIEWERRORS", Global.GetString("Views browser tab Errors"), Global.GetString("Errors")));
            }
            retVal.Add(new SecurityClass("Browser", "VIEW.SCRIPT", Global.GetString("Views  browser tab Script"), Global.GetString("Script")));

            // The entire INDEX and SEQUENCES types, type entries included, sit inside this block,
            // so in analyst mode neither type appears in the result at all. Outside it, INDEX adds
            // five entries and SEQUENCES adds six.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "INDEX", Global.GetString("Indexes  browser type"), Global.GetString("Indexes")));
                retVal.Add(new SecurityClass("Browser", "INDEX.INDEX", Global.GetString("Indexes  browser tab Columns"), Global.GetString("Columns")));
                retVal.Add(new SecurityClass("Browser", "INDEX.PARTITIONS", Global.GetString("Indexes  browser tab Partitions"), Global.GetString("Partitions")));
                retVal.Add(new SecurityClass("Browser", "INDEX.SUBPARTITIONS", Global.GetString("Indexes  browser tab Subpartitions"), Global.GetString("Subpartitions")));
                retVal.Add(new SecurityClass("Browser", "INDEX.SCRIPT", Global.GetString("Indexes  browser tab Script"), Global.GetString("Script")));

                retVal.Add(new SecurityClass("Browser", "SEQUENCES", Global.GetString("Sequence  browser type"), Global.GetString("Sequence")));
                retVal.Add(new SecurityClass("Browser", "SEQUENCES.PROPERTIES", Global.GetString("Sequence  browser tab Properties"), Global.GetString("Properties")));
                retVal.Add(new SecurityClass("Browser", "SEQUENCES.GRANTS", Global.GetString("Sequence  browser tab Grants"), Global.GetString("Grants")));
                retVal.Add(new SecurityClass("Browser", "SEQUENCES.SEQUENCESYNONYMS", Global.GetString("Sequence  browser tab Synonyms"), Global.GetString("Synonyms")));
                retVal.Add(new SecurityClass("Browser", "SEQUENCES.SEQUENCEUSEDBY", Global.GetString("Sequence  browser tab Used By"), GlobalString.UsedBy));
                retVal.Add(new SecurityClass("Browser", "SEQUENCES.SCRIPT", Global.GetString("Sequence  browser tab Script"), Global.GetString("Script")));
            }
            
            // The trigger type is listed in both modes with its Columns and Script tabs; only its
            // Errors tab depends on the analyst check.
            retVal.Add(new SecurityClass("Browser", "TRIGGER", Global.GetString("Triggers  browser type"), Global.GetString("Triggers")));
            retVal.Add(new SecurityClass("Browser", "TRIGGER.COLUMNS", Global.GetString("Triggers  browser tab Columns"), Global.GetString("Columns")));
           
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "TRIGGER.ERRORS", Global.GetString("Triggers  browser tab Errors"), Global.GetString("Errors")));
            }
 
            retVal.Add(new SecurityClass("Browser", "TRIGGER.SCRIPT", Global.GetString("Triggers  browser tab Script"), Global.GetString("Script")));

            // The SCHEMA key carries the Users captions. In analyst mode only its Properties and
            // Script tabs are listed.
            retVal.Add(new SecurityClass("Browser", "SCHEMA", Global.GetString("Users browser type"), Global.GetString("Users")));
            retVal.Add(new SecurityClass("Browser", "SCHEMA.PROPERTIES", Global.GetString("Users browser tab Properties"), Global.GetString("Properties")));
            if (!isAnalyst) 
            {
                // Role, privilege and grant tabs for users are listed only outside the analyst
                // application.
                retVal.Add(new SecurityClass("Browser", "SCHEMA.USERROLES", Global.GetString("Users browser tab Role Grants"), Global.GetString("Role Grants")));
                retVal.Add(new SecurityClass("Browser", "SCHEMA.USERPRIVS", Global.GetString("Users browser tab System Privs"), Global.GetString("System Privs")));
                retVal.Add(new SecurityClass("Browser", "SCHEMA.USEROBJECTGRANTS", Global.GetString("Users browser tab Object Grants"), Global.GetString("Object Grants")));
                retVal.Add(new SecurityClass("Browser", "SCHEMA.OBJECTGRANTSMADE", Global.GetString("Users browser tab Grants made"), Global.GetString("Grants made")));
                // The key here is SCHEMA.ANONYMOUS, although its description and caption read
                // Triggers.
                retVal.Add(new SecurityClass("Browser", "SCHEMA.ANONYMOUS", Global.GetString("Users browser tab Triggers"), Global.GetString("Triggers")));
            }
            retVal.Add(new SecurityClass("Browser", "SCHEMA.SCRIPT", Global.GetString("Users browser tab Script"), Global.GetString("Script")));

            // Procedures and functions share one tab layout: Parameters, Properties, Synonyms and
            // Script in every mode, plus Uses, Used By, Grants and Errors outside analyst mode.
            retVal.Add(new SecurityClass("Browser", "PROCEDURE", Global.GetString("Procedures  browser type"), Global.GetString("Procedures")));
            retVal.Add(new SecurityClass("Browser", "PROCEDURE.PARAMS", Global.GetString("Procedures browser tab Parameters"), Global.GetString("Parameters")));
            retVal.Add(new SecurityClass("Browser", "PROCEDURE.DETAILS", Global.GetString("Procedures browser tab Properties"), Global.GetString("Properties")));
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "PROCEDURE.DEPSUSES", Global.GetString("Procedures  browser tab Uses"), GlobalString.Uses));
                retVal.Add(new SecurityClass("Browser", "PROCEDURE.DEPSUSEDBY", Global.GetString("Procedures  browser tab Used By"), GlobalString.UsedBy));
                retVal.Add(new SecurityClass("Browser", "PROCEDURE.GRANTS", Global.GetString("Procedures  browser tab Grants"), Global.GetString("Grants")));
            }
            retVal.Add(new SecurityClass("Browser", "PROCEDURE.SYNONYMS", Global.GetString("Procedures  browser tab Synonyms"), Global.GetString("Synonyms")));
            // Errors is checked separately so that it follows Synonyms and precedes Script in
            // non-analyst mode.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "PROCEDURE.ERRORS", Global.GetString("Procedures  browser tab Errors"), Global.GetString("Errors")));
            }
            retVal.Add(new SecurityClass("Browser", "PROCEDURE.SCRIPT", Global.GetString("Procedures  browser tab Script"), Global.GetString("Script")));

            // This follows the same layout and conditions as PROCEDURE, with FUNCTION keys.
            retVal.Add(new SecurityClass("Browser", "FUNCTION", Global.GetString("Functions  browser type"), Global.GetString("Functions")));
            retVal.Add(new SecurityClass("Browser", "FUNCTION.PARAMS", Global.GetString("Functions  browser tab Parameters"), Global.GetString("Parameters")));
            retVal.Add(new SecurityClass("Browser", "FUNCTION.DETAILS", Global.GetString("Functions browser tab Properties"), Global.GetString("Properties")));
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "FUNCTION.DEPSUSES", Global.GetString("Functions  browser tab Uses"), GlobalString.Uses));
                retVal.Add(new SecurityClass("Browser", "FUNCTION.DEPSUSEDBY", Global.GetString("Functions  browser tab Used By"), GlobalString.UsedBy));
                retVal.Add(new SecurityClass("Browser", "FUNCTION.GRANTS", Global.GetString("Functions  browser tab Grants"), Global.GetString("Grants")));
            }
            retVal.Add(new SecurityClass("Browser", "FUNCTION.SYNONYMS", Global.GetString("Functions  browser tab Synonyms"), Global.GetString("Synonyms")));
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "FUNCTION.ERRORS", Global.GetString("Functions  browser tab Errors"), Global.GetString("Errors")));
            }
            retVal.Add(new SecurityClass("Browser", "FUNCTION.SCRIPT", Global.GetString("Functions  browser tab Script"), Global.GetString("Script")));

            // Packages follow the procedure layout, but an Arguments tab takes the place of
            // Parameters, and that tab is itself hidden in analyst mode.
            retVal.Add(new SecurityClass("Browser", "PACKAGE", Global.GetString("Packages  browser type"), Global.GetString("Packages")));
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "PACKAGE.ARGUMENTS", Global.GetString("Packages  browser tab Arguments"), Global.GetString("Arguments")));
            }
            retVal.Add(new SecurityClass("Browser", "PACKAGE.DETAILS", Global.GetString("Packages  browser tab Properties"), Global.GetString("Properties")));
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "PACKAGE.DEPSUSES", Global.GetString("Packages  browser tab Uses"), GlobalString.Uses));
                retVal.Add(new SecurityClass("Browser", "PACKAGE.DEPSUSEDBY", Global.GetString("Packages  browser tab Used By"), GlobalString.UsedBy));
                retVal.Add(new SecurityClass("Browser", "PACKAGE.GRANTS", Global.GetString("Packages  browser tab Grants"), Global.GetString("Grants")));
            }
            retVal.Add(new SecurityClass("Browser", "PACKAGE.SYNONYMS", Global.GetString("Packages  browser tab Synonyms"), Global.GetString("Synonyms")));
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "PACKAGE.ERRORS", Global.GetString("Packages  browser tab Errors"), Global.GetString("Errors")));
            }
            retVal.Add(new SecurityClass("Browser", "PACKAGE.SCRIPT", Global.GetString("Packages  browser tab Script"), Global.GetString("Script")));

            // Synonym types are listed with no tabs of their own. These calls use the longer
            // SecurityClass constructor, passing Synonyms as a fifth string.
            retVal.Add(new SecurityClass("Browser", "PUBLICSYNONYM", Global.GetString("Public Synonyms browser type"), Global.GetString("Public Synonyms"), Global.GetString("Synonyms")));

            retVal.Add(new SecurityClass("Browser", "SYNONYM", Global.GetString("Synonyms  browser type"), Global.GetString("Synonyms"), Global.GetString("Synonyms")));

            // Directories, with Properties, External Tables, Grants and Script tabs, are listed
            // only outside analyst mode.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "DIRECTORY", Global.GetString("Directories browser type"), Global.GetString("Directories")));
                retVal.Add(new SecurityClass("Browser", "DIRECTORY.DIRECTORYINFO", Global.GetString("Directories browser tab Properties"), Global.GetString("Properties")));
                retVal.Add(new SecurityClass("Browser", "DIRECTORY.EXTERNALTABLES", Global.GetString("Directories browser tab External Tables"), Global.GetString("External Tables")));
                retVal.Add(new SecurityClass("Browser", "DIRECTORY.GRANTS", Global.GetString("Directories browser tab Grants"), Global.GetString("Grants")));
                retVal.Add(new SecurityClass("Browser", "DIRECTORY.SCRIPT", Global.GetString("Directories browser tab Script"), Global.GetString("Script")));
            }

            // Database links are listed in both modes with only Properties and Script tabs.
            retVal.Add(new SecurityClass("Browser", "DATABASELINK", Global.GetString("DBLinks browser type"), Global.GetString("DBLinks")));
            retVal.Add(new SecurityClass("Browser", "DATABASELINK.PROPERTIES", Global.GetString("DBLinks browser tab Properties"), Global.GetString("Properties")));
            retVal.Add(new SecurityClass("Browser", "DATABASELINK.SCRIPT", Global.GetString("DBLinks browser tab Script"), Global.GetString("Script")));

            // User and DBA recycle bins are separate types, each with one Properties tab and the
            // five-argument constructor carrying a Recycle Bin string. Both are absent in analyst
            // mode.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "RECYCLEBIN", Global.GetString("User Recycle Bin  browser type"), Global.GetString("User Recycle Bin"), Global.GetString("Recycle Bin")));
                retVal.Add(new SecurityClass("Browser", "RECYCLEBIN.PROPERTIES", Global.GetString("User Recycle Bin  browser tab Properties"), Global.GetString("Properties")));

                retVal.Add(new SecurityClass("Browser", "RECYCLEBINDBA", Global.GetString("Dba Recycle Bin  browser type"), Global.GetString("Dba Recycle Bin"), Global.GetString("Recycle Bin")));
                retVal.Add(new SecurityClass("Browser", "RECYCLEBINDBA.PROPERTIES", Global.GetString("Dba Recycle Bin  browser tab Properties"), Global.GetString("Properties")));
            }

            // Materialized views always list Columns, Data, Properties, Indexes, Synonyms and
            // Script; the partition, query and log tabs depend on the analyst check.
            retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW", Global.GetString("Materialized Views  browser type"), Global.GetString("Materialized Views")));
            retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.COLUMNS", Global.GetString("Materialized Views  browser tab Columns"), Global.GetString("Columns")));
            retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.DATA", Global.GetString("Materialized Views  browser tab Data"), Global.GetString("Data")));
            retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.PROPERTIES", Global.GetString("Materialized Views  browser tab Properties"), Global.GetString("Properties")));
            retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.INDEX", Global.GetString("Materialized Views  browser tab Indexes"), Global.GetString("Indexes")));

            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.PARTITIONS", Global.GetString("Materialized Views  browser tab Partitions"), Global.GetString("Partitions")));
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.SUBPARTITIONS", Global.GetString("Materialized Views  browser tab Subpartitions"), Global.GetString("Subpartitions")));
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.QUERY", Global.GetString("Materialized Views  browser tab Materialized View Query"), Global.GetString("Materialized View Query")));
            }

            retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.SYNONYMS", Global.GetString("Materialized Views  browser tab Synonyms"), Global.GetString("Synonyms")));

            // In non-analyst mode this places the log tab after Synonyms and before Script.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.LOGINFO", Global.GetString("Materialized Views  browser tab Uses Materialized View Log"), Global.GetString("Uses Materialized View Log")));
            }

            retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEW.SCRIPT", Global.GetString("Materialized Views  browser tab Script"), Global.GetString("Script")));

            // Materialized view logs appear as a type only outside analyst mode, with five tabs,
            // including Data and Used by Materialized View.
            if (!isAnalyst) 
            {
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEWLOG", Global.GetString("Materialized View Logs  browser type"), Global.GetString("Materialized View Logs")));
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEWLOG.PROPERTIES", Global.GetString("Materialized View Logs  browser tab Properties"), Global.GetString("Properties")));
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEWLOG.DATA", Global.GetString("Materialized View Logs  browser tab Data"), Global.GetString("Data")));
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEWLOG.SCRIPT", Global.GetString("Materialized View Logs  browser tab Script"), Global.GetString("Script")));
                retVal.Add(new SecurityClass("Browser", "MATERIALIZEDVIEWLOG.USED", Global.GetString("Materialized View Logs  browser tab Used by Materialized View"), Global.GetString("Used by Materialized View")));
            }

            // The method makes 49 Add calls in analyst mode and 105 otherwise; the count of
            // entries held then depends on how SecurityClassCollection.Add treats repeated keys.
            return retVal;
        }

#endregion
    }


}
