/*
 * Builds the permission entries for the DB2 object browser, with one entry per object type
 * followed by entries for that type's tabs. GetSecurityClasses creates a new
 * SecurityClassCollection on each call and reads the analyst flag once. It then adds entries in a
 * fixed sequence, leaving out whole blocks or single tabs when that flag is true. Every entry
 * passes "Browser" as its first argument, an uppercase key as its second, and text resolved
 * through Global.GetString for the rest. The class has no fields, so calls share no state except
 * what the called helpers keep themselves.
 */
namespace Quest.Toad.DB2 {
	using System;

	using Quest.Toad.Db;
	using Quest.Toad.Map;
	using Quest.Toad.Util;
	using Quest.Toad.Security;

	/// <summary>
	/// Sealed provider with no fields and no constructor of its own. Any instance returns equal
	/// lists when the analyst flag and the string resources are the same, so an instance can be
	/// created wherever one is needed.
	/// </summary>
	public sealed class DB2SecurityProvider : ISecurityProvider {
		#region ISecurityProvider Members

		/// <summary>
		/// Returns the full list of browser entries. An object type gets an undotted key such as
		/// "TABLE", and each of its tabs gets a dotted key such as "TABLE.COLUMNS". Entries are
		/// added in the order written and nothing here sorts them, so reordering lines changes the
		/// order in the returned collection. The only branching is on the analyst flag; a true flag
		/// drops the guarded blocks and single tabs below.
		/// </summary>
		public SecurityClassCollection GetSecurityClasses(string type, IConnection connection) {
			// A fresh collection is made on each call, so every caller gets its own instance.
			// Changes one caller makes to its result cannot leak into a later call's result.
			SecurityClassCollection coll = new SecurityClassCollection();
			// The flag is read once into a local, and every guard below tests this same value. All
			// blocks in one call are therefore included or skipped consistently, even if what
			// IsAnalystsApp returns were to change while the list is being built.
			bool isAnalyst = MapValidation.IsAnalystsApp();
			//Object Browser
			//Tables
			coll.Add(new SecurityClass("Browser", "TABLE", Global.GetString("Tables browser type"), Global.GetString("Tables")));
			// Tab entries keep a fixed shape: the key is the parent key, a dot and the tab name,
			// the lookup text is "<Type> browser tab <Tab>", and the label is the bare tab name.
			// New tabs that follow this shape line up with the entries around them.
			coll.Add(new SecurityClass("Browser", "TABLE.COLUMNS", Global.GetString("Tables browser tab Columns"), Global.GetString("Columns")));
			coll.Add(new SecurityClass("Browser", "TABLE.DATA", Global.GetString("Tables browser tab Data"), Global.GetString("Data")));
			coll.Add(new SecurityClass("Browser", "TABLE.OVERVIEW", Global.GetString("Tables browser tab Overview"), Global.GetString("Overview")));
			coll.Add(new SecurityClass("Browser", "TABLE.PROPERTIES", Global.GetString("Tables browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "TABLE.STATISTICS", Global.GetString("Tables browser tab Statistics"), Global.GetString("Statistics")));
			coll.Add(new SecurityClass("Browser", "TABLE.INDEXES", Global.GetString("Tables browser tab Indexes"), Global.GetString("Indexes")));
			coll.Add(new SecurityClass("Browser", "TABLE.CONSTRAINTS", Global.GetString("Tables browser tab Constraints"), Global.GetString("Constraints")));
			coll.Add(new SecurityClass("Browser", "TABLE.TRIGGERS", Global.GetString("Tables browser tab Triggers"), Global.GetString("Triggers")));
			coll.Add(new SecurityClass("Browser", "TABLE.ALIASES", Global.GetString("Tables browser tab Aliases"), Global.GetString("Aliases")));
			coll.Add(new SecurityClass("Browser", "TABLE.VIEWS", Global.GetString("Tables browser tab Views"), Global.GetString("Views")));
			coll.Add(new SecurityClass("Browser", "TABLE.PERIODS", Global.GetString("Tables browser tab Periods"), Global.GetString("Periods")));
			coll.Add(new SecurityClass("Browser", "TABLE.LOCKS", Global.GetString("Tables browser tab Locks"), Global.GetString("Locks")));
			// The key's tab part is one uppercase word while the label contains spaces. Key and
			// label are separate strings, so renaming the label does not touch the key.
			coll.Add(new SecurityClass("Browser", "TABLE.PARTITIONINGKEYVALUES", Global.GetString("Tables browser tab Partitioning key values"), Global.GetString("Partitioning key values")));
			coll.Add(new SecurityClass("Browser", "TABLE.DEPENDENCY", Global.GetString("Tables browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "TABLE.GRANTS", Global.GetString("Tables browser tab Grants"), Global.GetString("Grants")));
			coll.Add(new SecurityClass("Browser", "TABLE.SCRIPT", Global.GetString("Tables browser tab Script"), Global.GetString("Script")));

			//Aliases
			coll.Add(new SecurityClass("Browser", "ALIAS", Global.GetString("Aliases browser type"), Global.GetString("Aliases")));
			coll.Add(new SecurityClass("Browser", "ALIAS.COLUMNS", Global.GetString("Aliases browser tab Columns"), Global.GetString("Columns")));
			coll.Add(new SecurityClass("Browser", "ALIAS.DATA", Global.GetString("Aliases browser tab Data"), Global.GetString("Data")));
			coll.Add(new SecurityClass("Browser", "ALIAS.PROPERTIES", Global.GetString("Aliases browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "ALIAS.DEPENDENCY", Global.GetString("Aliases browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "ALIAS.SCRIPT", Global.GetString("Aliases browser tab Script"), Global.GetString("Script")));
			// With the analyst flag true, this block of five constraint entries is skipped
			// completely. A non-analyst gets CONSTRAINT and its four tabs, and an analyst gets
			// none of them. TABLE.CONSTRAINTS above stays in both cases because it sits outside
			// the guard.
			if (!isAnalyst) {
				//Constraints
				coll.Add(new SecurityClass("Browser", "CONSTRAINT", Global.GetString("Constraints browser type"), Global.GetString("Constraints")));
				coll.Add(new SecurityClass("Browser", "CONSTRAINT.PROPERTIES", Global.GetString("Constraints browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "CONSTRAINT.COLUMNS", Global.GetString("Constraints browser tab Columns"), Global.GetString("Columns")));
				coll.Add(new SecurityClass("Browser", "CONSTRAINT.DEPENDENCY", Global.GetString("Constraints browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "CONSTRAINT.SCRIPT", Global.GetString("Constraints browser tab Script"), Global.GetString("Script")));
			}
			// This guard tests the same local as the previous one, so its separate placement does
			// not change the result. It covers the six user-defined datatype kinds, 27 entries in
			// total, and all of them are missing for analysts.
			if (!isAnalyst) {
				//Cursor Types
				coll.Add(new SecurityClass("Browser", "CURSORTYPE", Global.GetString("Cursor Types browser type"), Global.GetString("Cursor Types"), Global.GetString("Datatypes")));
				coll.Add(new SecurityClass("Browser", "CURSORTYPE.PROPERTIES", Global.GetString("Cursor Types browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "CURSORTYPE.DEPENDENCY", Global.GetString("Cursor Types browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "CURSORTYPE.SCRIPT", Global.GetString("Cursor Types browser tab Script"), Global.GetString("Script")));

				//Associative Array Types
				coll.Add(new SecurityClass("Browser", "ASSOCIATIVEARRAYTYPE", Global.GetString("Associative Array Types browser type"), Global.GetString("Associative Array Types"), Global.GetString("Datatypes")));
				coll.Add(new SecurityClass("Browser", "ASSOCIATIVEARRAYTYPE.PROPERTIES", Global.GetString("Associative Array Types browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "ASSOCIATIVEARRAYTYPE.DEPENDENCY", Global.GetString("Associative Array Types browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "ASSOCIATIVEARRAYTYPE.SCRIPT", Global.GetString("Associative Array Types browser tab Script"), Global.GetString("Script")));

				//Array Types
				coll.Add(new SecurityClass("Browser", "ARRAYTYPE", Global.GetString("Array Types browser type"), Global.GetString("Array Types"), Global.GetString("Datatypes")));
				coll.Add(new SecurityClass("Browser", "ARRAYTYPE.PROPERTIES", Global.GetString("Array Types browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "ARRAYTYPE.DEPENDENCY", Global.GetString("Array Types browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "ARRAYTYPE.SCRIPT", Global.GetString("Array Types browser tab Script"), Global.GetString("Script")));

				//Disctinct Types
				coll.Add(new SecurityClass("Browser", "DISTINCTTYPE", Global.GetString("Distinct Types browser type"), Global.GetString("Distinct Types"), Global.GetString("Datatypes")));
				coll.Add(new SecurityClass("Browser", "DISTINCTTYPE.PROPERTIES", Global.GetString("Distinct Types browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "DISTINCTTYPE.DEPENDENCY", Global.GetString("Distinct Types browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "DISTINCTTYPE.SCRIPT", Global.GetString("Distinct Types browser tab Script"), Global.GetString("Script")));

				//Row Types
				coll.Add(new SecurityClass("Browser", "ROWTYPE", Global.GetString("Row Types browser type"), Global.GetString("Row Types"), Global.GetString("Datatypes")));
				coll.Add(new SecurityClass("Browser", "ROWTYPE.PROPERTIES", Global.GetString("Row Types browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "ROWTYPE.DEPENDENCY", Global.GetString("Row Types browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "ROWTYPE.FIELDS", Global.GetString("Row Types browser tab Fields"), Global.GetString("Fields")));
				coll.Add(new SecurityClass("Browser", "ROWTYPE.SCRIPT", Global.GetString("Row Types browser tab Script"), Global.GetString("Script")));

				//Structured Types
				coll.Add(new SecurityClass("Browser", "STRUCTUREDTYPE", Global.GetString("Structured Types browser type"), Global.GetString("Structured Types"), Global.GetString("Datatypes")));
				coll.Add(new SecurityClass("Browser", "STRUCTUREDTYPE.PROPERTIES", Global.GetString("Structured Types browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "STRUCTUREDTYPE.ATTRIBUTE", Global.GetString("Structured Types browser tab Attribute"), Global.GetString("Attribute")));
				coll.Add(new SecurityClass("Browser", "STRUCTUREDTYPE.DEPENDENCY", Global.GetString("Structured Types browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "STRUCTUREDTYPE.METHOD", Global.GetString("Structured Types browser tab Methods"), Global.GetString("Methods")));
				coll.Add(new SecurityClass("Browser", "STRUCTUREDTYPE.SCRIPT", Global.GetString("Structured Types browser tab Script"), Global.GetString("Script")));
			}
			//Functions
			coll.Add(new SecurityClass("Browser", "FUNCTION", Global.GetString("Functions browser type"), Global.GetString("Functions")));
			coll.Add(new SecurityClass("Browser", "FUNCTION.PROPERTIES", Global.GetString("Functions browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "FUNCTION.PARAMS", Global.GetString("Functions browser tab Parameters"), Global.GetString("Parameters")));
			coll.Add(new SecurityClass("Browser", "FUNCTION.TABLE", Global.GetString("Functions browser tab Returned Table"), Global.GetString("Returned Table")));
			// Only this single tab is guarded, which leaves the rest of the function entries
			// visible to analysts. The key suffix here is PRIVILEGE while the label is "Grants";
			// keys are compared as written, so the two are not interchangeable.
			if (!isAnalyst) {
				coll.Add(new SecurityClass("Browser", "FUNCTION.PRIVILEGE", Global.GetString("Functions browser tab Grants"), Global.GetString("Grants")));
			}
			coll.Add(new SecurityClass("Browser", "FUNCTION.DEPENDENCY", Global.GetString("Functions browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "FUNCTION.SCRIPT", Global.GetString("Functions browser tab Script"), Global.GetString("Script")));
			// All eight index entries are skipped for analysts. TABLE.INDEXES, added earlier
			// outside any guard, is unaffected, so an analyst keeps the Indexes tab on tables but
			// gets no index object type.
			if (!isAnalyst) {
				//Indexes
				coll.Add(new SecurityClass("Browser", "INDEX", Global.GetString("Indexes browser type"), Global.GetString("Indexes")));
				coll.Add(new SecurityClass("Browser", "INDEX.COLUMNS", Global.GetString("Indexes browser tab Columns"), Global.GetString("Columns")));
				coll.Add(new SecurityClass("Browser", "INDEX.OVERVIEW", Global.GetString("Indexes browser tab Overview"), Global.GetString("Overview")));
				coll.Add(new SecurityClass("Browser", "INDEX.PROPERTIES", Global.GetString("Indexes browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "INDEX.STATISTICS", Global.GetString("Indexes browser tab Statistics"), Global.GetString("Statistics")));
				coll.Add(new SecurityClass("Browser", "INDEX.DEPENDENCY", Global.GetString("Indexes browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "INDEX.GRANTS", Global.GetString("Indexes browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "INDEX.SCRIPT", Global.GetString("Indexes browser tab Script"), Global.GetString("Script")));
			}
			// Module entries, seven in all, are added only when the flag is false.
			if (!isAnalyst) {
				//Modules
				coll.Add(new SecurityClass("Browser", "MODULE", Global.GetString("Modules browser type"), Global.GetString("Modules")));
				coll.Add(new SecurityClass("Browser", "MODULE.PROPERTIES", Global.GetString("Modules browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "MODULE.OBJECTS", Global.GetString("Modules browser tab Objects"), Global.GetString("Objects")));
				coll.Add(new SecurityClass("Browser", "MODULE.ALIASES", Global.GetString("Modules browser tab Aliases"), Global.GetString("Aliases")));
				coll.Add(new SecurityClass("Browser", "MODULE.GRANTS", Global.GetString("Modules browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "MODULE.DEPENDENCY", Global.GetString("Modules browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "MODULE.SCRIPT", Global.GetString("Modules browser tab Script"), Global.GetString("Script")));
			}
			//MQTables
			coll.Add(new SecurityClass("Browser", "MQTABLE", Global.GetString("MQ Tables browser type"), Global.GetString("MQ Tables")));
			coll.Add(new SecurityClass("Browser", "MQTABLE.COLUMNS", Global.GetString("MQ Tables browser tab Columns"), Global.GetString("Columns")));
			coll.Add(new SecurityClass("Browser", "MQTABLE.DATA", Global.GetString("MQ Tables browser tab Data"), Global.GetString("Data")));
			coll.Add(new SecurityClass("Browser", "MQTABLE.PROPERTIES", Global.GetString("MQ Tables browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "MQTABLE.STATISTICS", Global.GetString("MQ Tables browser tab Statistics"), Global.GetString("Statistics")));

			//mask
			coll.Add(new SecurityClass("Browser", "MASK", Global.GetString("Masks browser type"), Global.GetString("Masks")));
			coll.Add(new SecurityClass("Browser", "MASK.PROPERTIES", Global.GetString("Masks browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "MASK.DEPENDENCY", Global.GetString("Masks browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "MASK.SCRIPT", Global.GetString("Masks browser tab Script"), Global.GetString("Script")));

			// MQTABLE.INDEXES is the only guarded MQ table tab. A non-analyst gets nine MQ table
			// entries in total, and an analyst gets eight.
			if (!isAnalyst) {
				coll.Add(new SecurityClass("Browser", "MQTABLE.INDEXES", Global.GetString("MQ Tables browser tab Indexes"), Global.GetString("Indexes")));
			}
			// The last three MQ table tabs are added for everyone. Their parent MQTABLE entry was
			// added earlier in the list.
			coll.Add(new SecurityClass("Browser", "MQTABLE.DEPENDENCY", Global.GetString("MQ Tables browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "MQTABLE.GRANTS", Global.GetString("MQ Tables browser tab Grants"), Global.GetString("Grants")));
			coll.Add(new SecurityClass("Browser", "MQTABLE.SCRIPT", Global.GetString("MQ Tables browser tab Script"), Global.GetString("Script")));
			//Nicknames
			coll.Add(new SecurityClass("Browser", "NICKNAME", Global.GetString("Nicknames browser type"), Global.GetString("Nicknames")));
			coll.Add(new SecurityClass("Browser", "NICKNAME.COLUMNS", Global.GetString("Nicknames browser tab Columns"), Global.GetString("Columns")));
			coll.Add(new SecurityClass("Browser", "NICKNAME.DATA", Global.GetString("Nicknames browser tab Data"), Global.GetString("Data")));
			coll.Add(new SecurityClass("Browser", "NICKNAME.PROPERTIES", Global.GetString("Nicknames browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "NICKNAME.GRANTS", Global.GetString("Nicknames browser tab Grants"), Global.GetString("Grants")));
			coll.Add(new SecurityClass("Browser", "NICKNAME.SCRIPT", Global.GetString("Nicknames browser tab Script"), Global.GetString("Script")));
			//Packages
			coll.Add(new SecurityClass("Browser", "PACKAGE", Global.GetString("Packages browser type"), Global.GetString("Packages"), Global.GetString("Additional Objects")));
			coll.Add(new SecurityClass("Browser", "PACKAGE.PROPERTIES", Global.GetString("Packages browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "PACKAGE.DEPENDENCY", Global.GetString("Packages browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "PACKAGE.PRIVILEGE", Global.GetString("Packages browser tab Grants"), Global.GetString("Grants")));
			coll.Add(new SecurityClass("Browser", "PACKAGE.SQL", Global.GetString("Packages browser tab SQL"), Global.GetString("SQL")));
			//Jar Objects
			if (!isAnalyst) {
				// The jar object type uses the five-argument form with "Additional Objects". Its
				// two tabs do not use the "browser tab" lookup pattern; they pass "Data in
				// package" and "Generate script", and the strings are used exactly as written.
				coll.Add(new SecurityClass("Browser", "JAROBJECT", Global.GetString("Jar Objects browser type"), Global.GetString("Jar Objects"), Global.GetString("Additional Objects")));
				// The key repeats the type name inside the tab part, as it stands. Any code
				// matching this entry must use the full key, not "JAROBJECT.CLASSES".
				coll.Add(new SecurityClass("Browser", "JAROBJECT.JAROBJECTCLASSES", Global.GetString("Data in package"), Global.GetString("Classes")));
				coll.Add(new SecurityClass("Browser", "JAROBJECT.JAROBJECTSCRIPT", Global.GetString("Generate script"), Global.GetString("Script")));
			}
			//System types
			coll.Add(new SecurityClass("Browser", "SYSDATATYPE", Global.GetString("System Types browser type"), Global.GetString("System Types")));
			// This guard covers three groups: temporary tables (10), transforms (3) and index
			// extensions (3), so an analyst loses 16 entries here.
			if (!isAnalyst) {
				//Global temporary tables (CGTTable)
				coll.Add(new SecurityClass("Browser", "CGTTABLE", Global.GetString("Temporary Tables browser type"), Global.GetString("Temporary Tables"), Global.GetString("Additional Objects")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.COLUMNS", Global.GetString("Temporary Tables browser tab Columns"), Global.GetString("Columns")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.PROPERTIES", Global.GetString("Temporary Tables browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.INDEXES", Global.GetString("Temporary Tables browser tab Indexes"), Global.GetString("Indexes")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.ALIASES", Global.GetString("Temporary Tables browser tab Aliases"), Global.GetString("Aliases")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.VIEWS", Global.GetString("Temporary Tables browser tab Views"), Global.GetString("Views")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.TRIGGERS", Global.GetString("Temporary Tables browser tab Triggers"), Global.GetString("Triggers")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.DEPENDENCY", Global.GetString("Temporary Tables browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.GRANTS", Global.GetString("Temporary Tables browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "CGTTABLE.SCRIPT", Global.GetString("Global Temporary Tables browser tab Script"), Global.GetString("Script")));

				//Transforms
				coll.Add(new SecurityClass("Browser", "TRANSFORM", Global.GetString("Transforms browser type"), Global.GetString("Transforms"), Global.GetString("Additional Objects")));
				coll.Add(new SecurityClass("Browser", "TRANSFORM.GROUPS", Global.GetString("Transforms browser tab Groups"), Global.GetString("Groups")));
				coll.Add(new SecurityClass("Browser", "TRANSFORM.SCRIPT", Global.GetString("Transforms browser tab Script"), Global.GetString("Script")));

				//Index Extensions
				coll.Add(new SecurityClass("Browser", "INDEXEXTENSION", Global.GetString("Index Extensions browser type"), Global.GetString("Index Extensions"), Global.GetString("Additional Objects")));
				coll.Add(new SecurityClass("Browser", "INDEXEXTENSION.PROPERTIES", Global.GetString("Index Extensions browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "INDEXEXTENSION.SCRIPT", Global.GetString("Index Extensions browser tab Script"), Global.GetString("Script")));
			}
			if (!isAnalyst) {
				//PL/SQL Packages
				coll.Add(new SecurityClass("Browser", "PLSQLPACKAGE", Global.GetString("PL/SQL Packages browser type"), Global.GetString("PL/SQL Packages")));
				coll.Add(new SecurityClass("Browser", "PLSQLPACKAGE.PROPERTIES", Global.GetString("PL/SQL Packages browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "PLSQLPACKAGE.OBJECTS", Global.GetString("PL/SQL Packages browser tab Objects"), Global.GetString("Objects")));
				coll.Add(new SecurityClass("Browser", "PLSQLPACKAGE.GRANTS", Global.GetString("PL/SQL Packages browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "PLSQLPACKAGE.SCRIPT", Global.GetString("PL/SQL Packages browser tab Script"), Global.GetString("Script")));
			}
			//Procedures
			coll.Add(new SecurityClass("Browser", "PROCEDURE", Global.GetString("Procedures browser type"), Global.GetString("Procedures")));
			coll.Add(new SecurityClass("Browser", "PROCEDURE.PROPERTIES", Global.GetString("Procedures browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "PROCEDURE.PARAMS", Global.GetString("Procedures browser tab Parameters"), Global.GetString("Parameters")));
			// Like the function grants tab, this is the only guarded procedure entry, and it uses
			// the PRIVILEGE suffix.
			if (!isAnalyst) {
				coll.Add(new SecurityClass("Browser", "PROCEDURE.PRIVILEGE", Global.GetString("Procedures browser tab Grants"), Global.GetString("Grants")));
			}
			coll.Add(new SecurityClass("Browser", "PROCEDURE.DEPENDENCY", Global.GetString("Procedures browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "PROCEDURE.SCRIPT", Global.GetString("Procedures browser tab Script"), Global.GetString("Script")));			

			// One guard covers row permissions (4 entries) and sequences (5 entries), so an
			// analyst loses nine entries here.
			if (!isAnalyst) {
				//Row Permissions
				coll.Add(new SecurityClass("Browser", "ROWPERMISSION", Global.GetString("Row Permissions browser type"), Global.GetString("Row Permissions")));
				coll.Add(new SecurityClass("Browser", "ROWPERMISSION.PROPERTIES", Global.GetString("Row Permissions browser tab Properties"), Global.GetString("Properties")));
				// For row permissions the SCRIPT tab is added before DEPENDENCY, the reverse of
				// most groups. Entries keep the order in which they are added.
				coll.Add(new SecurityClass("Browser", "ROWPERMISSION.SCRIPT", Global.GetString("Row Permissions browser tab Script"), Global.GetString("Script")));
				coll.Add(new SecurityClass("Browser", "ROWPERMISSION.DEPENDENCY", Global.GetString("Row Permissions browser tab Dependencies"), Global.GetString("Dependencies")));
				//Sequences
				coll.Add(new SecurityClass("Browser", "SEQUENCE", Global.GetString("Sequences browser type"), Global.GetString("Sequences")));
				coll.Add(new SecurityClass("Browser", "SEQUENCE.PROPERTIES", Global.GetString("Sequences browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "SEQUENCE.DEPENDENCY", Global.GetString("Sequences browser tab Dependencies"), Global.GetString("Dependencies")));
				// The sequence grants key uses the plural PRIVILEGES, unlike the singular
				// PRIVILEGE used for functions and procedures. Keys must be matched exactly as
				// written.
				coll.Add(new SecurityClass("Browser", "SEQUENCE.PRIVILEGES", Global.GetString("Sequences browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "SEQUENCE.SCRIPT", Global.GetString("Sequences browser tab Script"), Global.GetString("Script")));
			}
			//Triggers
			coll.Add(new SecurityClass("Browser", "TRIGGER", Global.GetString("Triggers browser type"), Global.GetString("Triggers")));
			coll.Add(new SecurityClass("Browser", "TRIGGER.PROPERTIES", Global.GetString("Triggers browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "TRIGGER.DEPENDENCY", Global.GetString("Triggers browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "TRIGGER.SCRIPT", Global.GetString("Triggers browser tab Script"), Global.GetString("Script")));
			//Views
			coll.Add(new SecurityClass("Browser", "VIEW", Global.GetString("Views browser type"), Global.GetString("Views")));
			coll.Add(new SecurityClass("Browser", "VIEW.COLUMNS", Global.GetString("Views browser tab Columns"), Global.GetString("Columns")));
			coll.Add(new SecurityClass("Browser", "VIEW.DATA", Global.GetString("Views browser tab Data"), Global.GetString("Data")));
			coll.Add(new SecurityClass("Browser", "VIEW.OVERVIEW", Global.GetString("Views browser tab Overview"), Global.GetString("Overview")));
			coll.Add(new SecurityClass("Browser", "VIEW.PROPERTIES", Global.GetString("Views browser tab Properties"), Global.GetString("Properties")));
			coll.Add(new SecurityClass("Browser", "VIEW.TRIGGERS", Global.GetString("Views browser tab Triggers"), Global.GetString("Triggers")));
			coll.Add(new SecurityClass("Browser", "VIEW.DEPENDENCY", Global.GetString("Views browser tab Dependencies"), Global.GetString("Dependencies")));
			coll.Add(new SecurityClass("Browser", "VIEW.GRANTS", Global.GetString("Views browser tab Grants"), Global.GetString("Grants")));
			coll.Add(new SecurityClass("Browser", "VIEW.SCRIPT", Global.GetString("Views browser tab Script"), Global.GetString("Script")));
			// Variable entries, four in all, are added only for non-analysts.
			if (!isAnalyst) {
				//Variables
				coll.Add(new SecurityClass("Browser", "VARIABLE", Global.GetString("Variables browser type"), Global.GetString("Variables")));
				coll.Add(new SecurityClass("Browser", "VARIABLE.PROPERTIES", Global.GetString("Variables browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "VARIABLE.DEPENDENCY", Global.GetString("Variables browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "VARIABLE.SCRIPT", Global.GetString("Variables browser tab Script"), Global.GetString("Script")));
			}
			//Schemas
			coll.Add(new SecurityClass("Browser", "SCHEMA", Global.GetString("Schemas browser type"), Global.GetString("Schemas")));
			coll.Add(new SecurityClass("Browser", "SCHEMA.PROPERTIES", Global.GetString("Schemas browser tab Properties"), Global.GetString("Properties")));
			if (!isAnalyst) {
				// Like the sequence grants tab, the schema grants tab uses the plural PRIVILEGES
				// suffix.
				coll.Add(new SecurityClass("Browser", "SCHEMA.PRIVILEGES", Global.GetString("Schemas browser tab Grants"), Global.GetString("Grants")));
			}
			coll.Add(new SecurityClass("Browser", "SCHEMA.SCRIPT", Global.GetString("Schemas browser tab Script"), Global.GetString("Script")));
			//Tablespaces
			if (!isAnalyst) {
				// All eight tablespace entries are inside the guard opened just above, so analysts
				// get none. This includes the Space Usage tab, whose label has a space while its
				// key part does not.
				coll.Add(new SecurityClass("Browser", "TABLESPACE", Global.GetString("Tablespaces browser type"), Global.GetString("Tablespaces")));
				coll.Add(new SecurityClass("Browser", "TABLESPACE.OVERVIEW", Global.GetString("Tablespaces browser tab Overview"), Global.GetString("Overview")));
				coll.Add(new SecurityClass("Browser", "TABLESPACE.PROPERTIES", Global.GetString("Tablespaces browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "TABLESPACE.CONTAINERS", Global.GetString("Tablespaces browser tab Containers"), Global.GetString("Containers")));
				coll.Add(new SecurityClass("Browser", "TABLESPACE.PRIVILEGES", Global.GetString("Tablespaces browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "TABLESPACE.DEPENDENCY", Global.GetString("Tablespaces browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "TABLESPACE.SPACEUSAGE", Global.GetString("Tablespaces browser tab Space Usage"), Global.GetString("Space Usage")));
				coll.Add(new SecurityClass("Browser", "TABLESPACE.SCRIPT", Global.GetString("Tablespaces browser tab Script"), Global.GetString("Script")));
			}
			//LUW Database
			coll.Add(new SecurityClass("Browser", "LUWDATABASE", Global.GetString("Database browser type"), Global.GetString("Database")));
			coll.Add(new SecurityClass("Browser", "LUWDATABASE.CONNECTION", Global.GetString("Database browser tab Connection"), Global.GetString("Connection")));
			// Only the System General tab is guarded at this point. The two parameter tabs after
			// it are added for everyone.
			if (!isAnalyst) {
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.DBSYSINFO", Global.GetString("Database browser tab System General"), Global.GetString("System General")));
			}
			coll.Add(new SecurityClass("Browser", "LUWDATABASE.DBMPARAMETERS", Global.GetString("Database browser tab DBM Parameters"), Global.GetString("DBM Parameters")));
			coll.Add(new SecurityClass("Browser", "LUWDATABASE.DBPARAMETERS", Global.GetString("Database browser tab DB Parameters"), Global.GetString("DB Parameters")));
			// This guard holds eleven monitoring and administration tabs of the database entry,
			// from Registry Variables to WLM Statistics. Together with System General they are the
			// 12 database entries an analyst does not get.
			if (!isAnalyst) {
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.DBREGISTRY", Global.GetString("Database browser tab Registry Variables"), Global.GetString("Registry Variables")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.APPLICATIONS", Global.GetString("Database browser tab Applications"), Global.GetString("Applications")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.UTILITIES", Global.GetString("Database browser tab Utilities"), Global.GetString("Utilities")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.MEMBERS", Global.GetString("Database browser tab Members"), Global.GetString("Members")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.HADR", Global.GetString("Database browser tab HADR"), Global.GetString("HADR")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.SPACEUSAGE", Global.GetString("Database browser tab Space Usage"), Global.GetString("Space Usage")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.REALTIMESTATS", Global.GetString("Database browser tab Real Time Statistics"), Global.GetString("Real Time Statistics")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.MONITOR", Global.GetString("Database browser tab Monitor"), Global.GetString("Monitor")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.INVALIDOBJECTS", Global.GetString("Database browser tab Invalid Objects"), Global.GetString("Invalid Objects")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.LOCKWAITS", Global.GetString("Database browser tab Lock Waits"), Global.GetString("Lock Waits")));
				coll.Add(new SecurityClass("Browser", "LUWDATABASE.WLMSTATS", Global.GetString("Database browser tab WLM Statistics"), Global.GetString("WLM Statistics")));
			}
			// The database grants and script tabs are outside any guard, so analysts keep them
			// even though the tabs just above are skipped.
			coll.Add(new SecurityClass("Browser", "LUWDATABASE.PRIVILEGE", Global.GetString("Database browser tab Grants"), Global.GetString("Grants")));
			coll.Add(new SecurityClass("Browser", "LUWDATABASE.SCRIPT", Global.GetString("Database browser tab Script"), Global.GetString("Script")));
			//Database Partition Groups
			if (!isAnalyst) {
				// The guard opened just above stays open until the end of the list, covering 165
				// entries from partition groups through user mappings. When the flag is true,
				// every entry after the database group is skipped.
				coll.Add(new SecurityClass("Browser", "DBPARTITIONGROUP", Global.GetString("Database Partition Group browser type"), Global.GetString("Database Partition Groups")));
				coll.Add(new SecurityClass("Browser", "DBPARTITIONGROUP.PROPERTIES", Global.GetString("Database Partition Group browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "DBPARTITIONGROUP.PARTITIONS", Global.GetString("Database Partition Group browser tab Partitions"), Global.GetString("Partitions")));
				coll.Add(new SecurityClass("Browser", "DBPARTITIONGROUP.DEPENDENCY", Global.GetString("Database Partition Group browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "DBPARTITIONGROUP.SCRIPT", Global.GetString("Database Partition Group browser tab Script"), Global.GetString("Script")));
				//Bufferpools
				coll.Add(new SecurityClass("Browser", "BUFFER", Global.GetString("Bufferpools browser type"), Global.GetString("Bufferpools")));
				coll.Add(new SecurityClass("Browser", "BUFFER.PROPERTIES", Global.GetString("Bufferpools browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "BUFFER.TABLESPACES", Global.GetString("Bufferpools browser tab Tablespaces"), Global.GetString("Tablespaces")));
				coll.Add(new SecurityClass("Browser", "BUFFER.SCRIPT", Global.GetString("Bufferpools browser tab Script"), Global.GetString("Script")));
				coll.Add(new SecurityClass("Browser", "BUFFER.DEPENDENCY", Global.GetString("Bufferpools browser tab Dependencies"), Global.GetString("Dependencies")));
				//Event monitors
				coll.Add(new SecurityClass("Browser", "EVENTMONITOR", Global.GetString("Event Monitors browser type"), Global.GetString("Event Monitors")));
				coll.Add(new SecurityClass("Browser", "EVENTMONITOR.PROPERTIES", Global.GetString("Event Monitors browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "EVENTMONITOR.EVENTFILTER", Global.GetString("Event Monitors browser tab Monitoring Events"), Global.GetString("Monitoring Events")));
				coll.Add(new SecurityClass("Browser", "EVENTMONITOR.EVENTTABLE", Global.GetString("Event Monitors browser tab Target tables"), Global.GetString("Target tables")));
				coll.Add(new SecurityClass("Browser", "EVENTMONITOR.SCRIPT", Global.GetString("Event Monitors browser tab Script"), Global.GetString("Script")));
				//Users
				coll.Add(new SecurityClass("Browser", "USER", Global.GetString("Users browser type"), Global.GetString("Users"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "USER.DATABASE", Global.GetString("Users browser tab Authorities"), Global.GetString("Authorities")));
				coll.Add(new SecurityClass("Browser", "USER.ROLE", Global.GetString("Users browser tab Roles"), Global.GetString("Roles")));
				coll.Add(new SecurityClass("Browser", "USER.SCHEMA", Global.GetString("Users browser tab Schemas"), Global.GetString("Schemas")));
				coll.Add(new SecurityClass("Browser", "USER.TABLE", Global.GetString("Users browser tab Tables"), Global.GetString("Tables")));
				coll.Add(new SecurityClass("Browser", "USER.MQTABLE", Global.GetString("Users browser tab MQ Tables"), Global.GetString("MQ Tables")));
				// USER.CGTTABLE exists for users only; neither the group nor the role block below
				// has a CGTTABLE tab.
				coll.Add(new SecurityClass("Browser", "USER.CGTTABLE", Global.GetString("Users browser tab CGT Tables"), Global.GetString("CGT Tables")));
				coll.Add(new SecurityClass("Browser", "USER.NICKNAME", Global.GetString("Users browser tab Nicknames"), Global.GetString("Nicknames")));
				coll.Add(new SecurityClass("Browser", "USER.INDEX", Global.GetString("Users browser tab Indexes"), Global.GetString("Indexes")));
				coll.Add(new SecurityClass("Browser", "USER.VIEW", Global.GetString("Users browser tab Views"), Global.GetString("Views")));
				coll.Add(new SecurityClass("Browser", "USER.TABLESPACE", Global.GetString("Users browser tab Tablespace"), Global.GetString("Tablespace")));
				coll.Add(new SecurityClass("Browser", "USER.PROCEDURE", Global.GetString("Users browser tab Procedures"), Global.GetString("Procedures")));
				coll.Add(new SecurityClass("Browser", "USER.FUNCTION", Global.GetString("Users browser tab Functions"), Global.GetString("Functions")));
				coll.Add(new SecurityClass("Browser", "USER.METHOD", Global.GetString("Users browser tab Methods"), Global.GetString("Methods")));
				coll.Add(new SecurityClass("Browser", "USER.PACKAGE", Global.GetString("Users browser tab Packages"), Global.GetString("Packages")));
				coll.Add(new SecurityClass("Browser", "USER.SEQUENCE", Global.GetString("Users browser tab Sequences"), Global.GetString("Sequences")));
				coll.Add(new SecurityClass("Browser", "USER.SERVER", Global.GetString("Users browser tab Servers"), Global.GetString("Servers")));
				coll.Add(new SecurityClass("Browser", "USER.MODULE", Global.GetString("Users browser tab Modules"), Global.GetString("Modules")));
				coll.Add(new SecurityClass("Browser", "USER.WORKLOAD", Global.GetString("Users browser tab Workloads"), Global.GetString("Workloads")));
				// The lookup text here contains two spaces after "Users", and it is passed to
				// Global.GetString exactly as written. Editing the spacing changes the string that
				// is looked up.
				coll.Add(new SecurityClass("Browser", "USER.SECURITYLABEL", Global.GetString("Users  browser tab Security Labels"), Global.GetString("Security Labels")));
				coll.Add(new SecurityClass("Browser", "USER.SESSIONUSER", Global.GetString("Users  browser tab Session Users"), Global.GetString("Session Users")));
				coll.Add(new SecurityClass("Browser", "USER.SCRIPT", Global.GetString("Users browser tab Script"), Global.GetString("Script")));
				//Groups
				coll.Add(new SecurityClass("Browser", "GROUP", Global.GetString("Groups browser type"), Global.GetString("Groups"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "GROUP.DATABASE", Global.GetString("Groups browser tab Authorities"), Global.GetString("Authorities")));
				coll.Add(new SecurityClass("Browser", "GROUP.ROLE", Global.GetString("Groups browser tab Roles"), Global.GetString("Roles")));
				coll.Add(new SecurityClass("Browser", "GROUP.SCHEMA", Global.GetString("Groups browser tab Schemas"), Global.GetString("Schemas")));
				coll.Add(new SecurityClass("Browser", "GROUP.TABLE", Global.GetString("Groups browser tab Tables"), Global.GetString("Tables")));
				coll.Add(new SecurityClass("Browser", "GROUP.MQTABLE", Global.GetString("Groups browser tab MQ Tables"), Global.GetString("MQ Tables")));
				coll.Add(new SecurityClass("Browser", "GROUP.NICKNAME", Global.GetString("Groups browser tab Nicknames"), Global.GetString("Nicknames")));
				coll.Add(new SecurityClass("Browser", "GROUP.INDEX", Global.GetString("Groups browser tab Indexes"), Global.GetString("Indexes")));
				coll.Add(new SecurityClass("Browser", "GROUP.VIEW", Global.GetString("Groups browser tab Views"), Global.GetString("Views")));
				coll.Add(new SecurityClass("Browser", "GROUP.TABLESPACE", Global.GetString("Groups browser tab Tablespace"), Global.GetString("Tablespace")));
				coll.Add(new SecurityClass("Browser", "GROUP.PROCEDURE", Global.GetString("Groups browser tab Procedures"), Global.GetString("Procedures")));
				coll.Add(new SecurityClass("Browser", "GROUP.FUNCTION", Global.GetString("Groups browser tab Functions"), Global.GetString("Functions")));
				coll.Add(new SecurityClass("Browser", "GROUP.METHOD", Global.GetString("Groups browser tab Methods"), Global.GetString("Methods")));
				coll.Add(new SecurityClass("Browser", "GROUP.PACKAGE", Global.GetString("Groups browser tab Packages"), Global.GetString("Packages")));
				coll.Add(new SecurityClass("Browser", "GROUP.SEQUENCE", Global.GetString("Groups browser tab Sequences"), Global.GetString("Sequences")));
				coll.Add(new SecurityClass("Browser", "GROUP.SERVER", Global.GetString("Groups browser tab Servers"), Global.GetString("Servers")));
				coll.Add(new SecurityClass("Browser", "GROUP.MODULE", Global.GetString("Groups browser tab Modules"), Global.GetString("Modules")));
				coll.Add(new SecurityClass("Browser", "GROUP.WORKLOAD", Global.GetString("Groups browser tab Workloads"), Global.GetString("Workloads")));
				// As on the matching user line, this lookup text has a double space and is passed
				// exactly as written.
				coll.Add(new SecurityClass("Browser", "GROUP.SECURITYLABEL", Global.GetString("Groups  browser tab Security Labels"), Global.GetString("Security Labels")));
				coll.Add(new SecurityClass("Browser", "GROUP.SESSIONUSER", Global.GetString("Groups  browser tab Session Users"), Global.GetString("Session Users")));
				coll.Add(new SecurityClass("Browser", "GROUP.SCRIPT", Global.GetString("Groups browser tab Script"), Global.GetString("Script")));
				//Roles
				coll.Add(new SecurityClass("Browser", "ROLE", Global.GetString("Roles browser type"), Global.GetString("Roles"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "ROLE.PROPERTIES", Global.GetString("Roles browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "ROLE.DATABASE", Global.GetString("Roles browser tab Authorities"), Global.GetString("Authorities")));
				coll.Add(new SecurityClass("Browser", "ROLE.ROLE", Global.GetString("Roles browser tab Roles"), Global.GetString("Roles")));
				coll.Add(new SecurityClass("Browser", "ROLE.SCHEMA", Global.GetString("Roles browser tab Schemas"), Global.GetString("Schemas")));
				coll.Add(new SecurityClass("Browser", "ROLE.TABLE", Global.GetString("Roles browser tab Tables"), Global.GetString("Tables")));
				coll.Add(new SecurityClass("Browser", "ROLE.MQTABLE", Global.GetString("Roles browser tab MQ Tables"), Global.GetString("MQ Tables")));
				coll.Add(new SecurityClass("Browser", "ROLE.NICKNAME", Global.GetString("Roles browser tab Nicknames"), Global.GetString("Nicknames")));
				coll.Add(new SecurityClass("Browser", "ROLE.INDEX", Global.GetString("Roles browser tab Indexes"), Global.GetString("Indexes")));
				coll.Add(new SecurityClass("Browser", "ROLE.VIEW", Global.GetString("Roles browser tab Views"), Global.GetString("Views")));
				coll.Add(new SecurityClass("Browser", "ROLE.TABLESPACE", Global.GetString("Roles browser tab Tablespace"), Global.GetString("Tablespace")));
				coll.Add(new SecurityClass("Browser", "ROLE.PROCEDURE", Global.GetString("Roles browser tab Procedures"), Global.GetString("Procedures")));
				coll.Add(new SecurityClass("Browser", "ROLE.FUNCTION", Global.GetString("Roles browser tab Functions"), Global.GetString("Functions")));
				coll.Add(new SecurityClass("Browser", "ROLE.METHOD", Global.GetString("Roles browser tab Methods"), Global.GetString("Methods")));
				coll.Add(new SecurityClass("Browser", "ROLE.PACKAGE", Global.GetString("Roles browser tab Packages"), Global.GetString("Packages")));
				coll.Add(new SecurityClass("Browser", "ROLE.SEQUENCE", Global.GetString("Roles browser tab Sequences"), Global.GetString("Sequences")));
				coll.Add(new SecurityClass("Browser", "ROLE.SERVER", Global.GetString("Roles browser tab Servers"), Global.GetString("Servers")));
				coll.Add(new SecurityClass("Browser", "ROLE.MODULE", Global.GetString("Roles browser tab Modules"), Global.GetString("Modules")));
				coll.Add(new SecurityClass("Browser", "ROLE.WORKLOAD", Global.GetString("Roles browser tab Workloads"), Global.GetString("Workloads")));
				coll.Add(new SecurityClass("Browser", "ROLE.SECURITYLABEL", Global.GetString("Roles  browser tab Security Labels"), Global.GetString("Security Labels")));
				coll.Add(new SecurityClass("Browser", "ROLE.SESSIONUSER", Global.GetString("Roles browser tab Session Users"), Global.GetString("Session Users")));
				// The key is GRANTSSCRIPT, the lookup text says "Session Grants", and the label is
				// "Grants". These three strings are independent of one another.
				coll.Add(new SecurityClass("Browser", "ROLE.GRANTSSCRIPT", Global.GetString("Roles browser tab Session Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "ROLE.SCRIPT", Global.GetString("Roles browser tab Script"), Global.GetString("Script")));
				//Trusted Contexts
				coll.Add(new SecurityClass("Browser", "TRUSTEDCONTEXT", Global.GetString("Trusted Contexts browser type"), Global.GetString("Trusted Contexts"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "TRUSTEDCONTEXT.PROPERTIES", Global.GetString("Trusted Contexts browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "TRUSTEDCONTEXT.ATTRIBUTES", Global.GetString("Trusted Contexts browser tab Attributes"), Global.GetString("Attributes")));
				coll.Add(new SecurityClass("Browser", "TRUSTEDCONTEXT.USERS", Global.GetString("Trusted Contexts browser tab Users"), Global.GetString("Users")));
				coll.Add(new SecurityClass("Browser", "TRUSTEDCONTEXT.SCRIPT", Global.GetString("Trusted Contexts browser tab Script"), Global.GetString("Script")));
				//Audit Policies
				coll.Add(new SecurityClass("Browser", "AUDITPOLICY", Global.GetString("Audit Policies browser type"), Global.GetString("Audit Policies"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "AUDITPOLICY.PROPERTIES", Global.GetString("Audit Policies browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "AUDITPOLICY.SCRIPT", Global.GetString("Audit Policies browser tab Script"), Global.GetString("Script")));
				//Security Label Components
				coll.Add(new SecurityClass("Browser", "SECURITYLABELCOMPONENT", Global.GetString("Security Label Components browser type"), Global.GetString("Security Label Components"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "SECURITYLABELCOMPONENT.PROPERTIES", Global.GetString("Security Label Components browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "SECURITYLABELCOMPONENT.ELEMENTS", Global.GetString("Security Label Components browser tab Elements"), Global.GetString("Elements")));
				coll.Add(new SecurityClass("Browser", "SECURITYLABELCOMPONENT.SCRIPT", Global.GetString("Security Label Components browser tab Script"), Global.GetString("Script")));
				//Security Policies
				coll.Add(new SecurityClass("Browser", "SECURITYPOLICY", Global.GetString("Security Policies browser type"), Global.GetString("Security Policies"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "SECURITYPOLICY.PROPERTIES", Global.GetString("Security Policies browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "SECURITYPOLICY.COMPONENTS", Global.GetString("Security Policies browser tab Components"), Global.GetString("Components")));
				// The lookup text contains an uppercase placeholder token, and it is passed to
				// Global.GetString exactly as written, like every other string here.
				coll.Add(new SecurityClass("Browser", "SECURITYPOLICY.DEPENDENCY", Global.GetString("Security Policies (QUEST_SCHEMA_PLACE_HOLDER) browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "SECURITYPOLICY.SCRIPT", Global.GetString("Security Policies browser tab Script"), Global.GetString("Script")));
				//Security Labels
				coll.Add(new SecurityClass("Browser", "SECURITYLABEL", Global.GetString("Security Labels browser type"), Global.GetString("Security Labels"), Global.GetString("Security")));
				coll.Add(new SecurityClass("Browser", "SECURITYLABEL.PROPERTIES", Global.GetString("Security Labels browser tab Properties"), Global.GetString("Properties")));
				// The key part is COMPONENTS while the lookup text and label say "Elements". Code
				// matching this tab has to use the key, not the label.
				coll.Add(new SecurityClass("Browser", "SECURITYLABEL.COMPONENTS", Global.GetString("Security Labels browser tab Elements"), Global.GetString("Elements")));
				coll.Add(new SecurityClass("Browser", "SECURITYLABEL.ACCESS", Global.GetString("Security Labels browser tab Access"), Global.GetString("Access")));
				coll.Add(new SecurityClass("Browser", "SECURITYLABEL.SCRIPT", Global.GetString("Security Labels browser tab Script"), Global.GetString("Script")));
				coll.Add(new SecurityClass("Browser", "SECURITYLABEL.DEPENDENCY", Global.GetString("Security Labels (QUEST_SCHEMA_PLACE_HOLDER) browser tab Dependencies"), Global.GetString("Dependencies")));
				//Storage groups
				coll.Add(new SecurityClass("Browser", "STORAGEGROUP", Global.GetString("Storage Groups browser type"), Global.GetString("Storage Groups")));
				coll.Add(new SecurityClass("Browser", "STORAGEGROUP.PROPERTIES", Global.GetString("Storage Groups browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "STORAGEGROUP.STORAGEPATHS", Global.GetString("Storage Groups browser tab Storage Paths"), Global.GetString("Storage Paths")));
				coll.Add(new SecurityClass("Browser", "STORAGEGROUP.DEPENDENCY", Global.GetString("Storage Groups browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "STORAGEGROUP.SCRIPT", Global.GetString("Storage Groups browser tab Script"), Global.GetString("Script")));
				//Usage Lists
				coll.Add(new SecurityClass("Browser", "USAGELIST", Global.GetString("Usage Lists browser type"), Global.GetString("Usage Lists"), Global.GetString("Additional Objects")));
				coll.Add(new SecurityClass("Browser", "USAGELIST.PROPERTIES", Global.GetString("Usage Lists browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "USAGELIST.DEPENDENCY", Global.GetString("Usage Lists browser tab Dependencies"), Global.GetString("Dependencies")));
				coll.Add(new SecurityClass("Browser", "USAGELIST.TABLEINFO", Global.GetString("Usage Lists browser tab Table Information"), Global.GetString("Table Information")));
				coll.Add(new SecurityClass("Browser", "USAGELIST.INDEXINFO", Global.GetString("Usage Lists browser tab Index Information"), Global.GetString("Index Information")));
				coll.Add(new SecurityClass("Browser", "USAGELIST.SCRIPT", Global.GetString("Usage Lists browser tab Script"), Global.GetString("Script")));
				//Histogram Templates
				coll.Add(new SecurityClass("Browser", "HISTOGRAM", Global.GetString("HISTOGRAM TEMPLATE browser type"), Global.GetString("Histogram Templates"), Global.GetString("WLM Administration")));
				coll.Add(new SecurityClass("Browser", "HISTOGRAM.PROPERTIES", Global.GetString("HISTOGRAM TEMPLATE browser tab Properties"), Global.GetString("Properties")));
				// These three keys mix case in the tab part (Usageb, Usagek, Usagew), unlike the
				// uppercase keys elsewhere. Any matching code must use them exactly as they stand.
				coll.Add(new SecurityClass("Browser", "HISTOGRAM.Usageb", Global.GetString("HISTOGRAM TEMPLATES browser tab Service Classes"), Global.GetString("Service Classes")));
				coll.Add(new SecurityClass("Browser", "HISTOGRAM.Usagek", Global.GetString("HISTOGRAM TEMPLATES browser tab Work Actions"), Global.GetString("Work Actions")));
				coll.Add(new SecurityClass("Browser", "HISTOGRAM.Usagew", Global.GetString("HISTOGRAM TEMPLATES browser tab Workloads"), Global.GetString("Workloads")));
				coll.Add(new SecurityClass("Browser", "HISTOGRAM.SCRIPT", Global.GetString("HISTOGRAM TEMPLATE browser tab Script"), Global.GetString("Script")));
				//Service Classes
				coll.Add(new SecurityClass("Browser", "SERVICECLASS", Global.GetString("SERVICE CLASS browser type"), Global.GetString("Service Classes"), Global.GetString("WLM Administration")));
				coll.Add(new SecurityClass("Browser", "SERVICECLASS.PROPERTIES", Global.GetString("SERVICE CLASS browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "SERVICECLASS.SCRIPT", Global.GetString("SERVICE CLASS browser tab Script"), Global.GetString("Script")));
				//Work Class Sets
				coll.Add(new SecurityClass("Browser", "WORKCLASSSET", Global.GetString("WORK CLASS SET browser type"), Global.GetString("Work Class Sets"), Global.GetString("WLM Administration")));
				coll.Add(new SecurityClass("Browser", "WORKCLASSSET.PROPERTIES", Global.GetString("WORK CLASS SETS browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "WORKCLASSSET.WORKCLASSES", Global.GetString("WORK CLASS SETS browser tab Work Classes"), Global.GetString("Work Classes")));
				coll.Add(new SecurityClass("Browser", "WORKCLASSSET.SCRIPT", Global.GetString("WORK CLASS SETS browser tab Script"), Global.GetString("Script")));
				//Threshold
				coll.Add(new SecurityClass("Browser", "THRESHOLD", Global.GetString("THRESHOLD browser type"), Global.GetString("Thresholds"), Global.GetString("WLM Administration")));
				coll.Add(new SecurityClass("Browser", "THRESHOLD.PROPERTIES", Global.GetString("THRESHOLDS browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "THRESHOLD.SCRIPT", Global.GetString("THRESHOLDS browser tab Script"), Global.GetString("Script")));
				//Work Action Sets
				coll.Add(new SecurityClass("Browser", "WORKACTIONSET", Global.GetString("WORK ACTION SET browser type"), Global.GetString("Work Action Sets"), Global.GetString("WLM Administration")));
				coll.Add(new SecurityClass("Browser", "WORKACTIONSET.PROPERTIES", Global.GetString("WORK ACTION SETS browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "WORKACTIONSET.WORKACTIONS", Global.GetString("WORK ACTION SETS browser tab Work Actions"), Global.GetString("Work Actions")));
				coll.Add(new SecurityClass("Browser", "WORKACTIONSET.WORKCLASSES", Global.GetString("WORK ACTION SETS browser tab Work Classes"), Global.GetString("Work Classes")));
				coll.Add(new SecurityClass("Browser", "WORKACTIONSET.SCRIPT", Global.GetString("WORK ACTION SETS browser tab Script"), Global.GetString("Script")));
				//Workload
				coll.Add(new SecurityClass("Browser", "WORKLOAD", Global.GetString("WORKLOAD browser type"), Global.GetString("Workloads"), Global.GetString("WLM Administration")));
				coll.Add(new SecurityClass("Browser", "WORKLOAD.PROPERTIES", Global.GetString("WORKLOAD browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "WORKLOAD.CONNATTRIBUTES", Global.GetString("WORKLOADS browser tab Connection Attributes"), Global.GetString("Connection Attributes")));
				coll.Add(new SecurityClass("Browser", "WORKLOAD.GRANTS", Global.GetString("WORKLOADS browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "WORKLOAD.SCRIPT", Global.GetString("WORKLOAD browser tab Script"), Global.GetString("Script")));
				//Server
				coll.Add(new SecurityClass("Browser", "SERVER", Global.GetString("Servers browser type"), Global.GetString("Servers"), Global.GetString("Federated")));
				coll.Add(new SecurityClass("Browser", "SERVER.OPTIONS", Global.GetString("Servers browser tab Options"), Global.GetString("Options")));
				coll.Add(new SecurityClass("Browser", "SERVER.NICKNAMES", Global.GetString("Servers browser tab Nicknames"), Global.GetString("Nicknames")));
				coll.Add(new SecurityClass("Browser", "SERVER.USERMAPPING", Global.GetString("Servers browser tab User Mappings"), Global.GetString("User Mappings")));
				coll.Add(new SecurityClass("Browser", "SERVER.TYPEMAPPING", Global.GetString("Servers browser tab Type Mappings"), Global.GetString("Type Mappings")));
				coll.Add(new SecurityClass("Browser", "SERVER.FUNCTIONMAPPING", Global.GetString("Servers browser tab Function Mappings"), Global.GetString("Function Mappings")));
				// The lookup text here starts with "Server" while the other server tabs start with
				// "Servers". It is passed exactly as written.
				coll.Add(new SecurityClass("Browser", "SERVER.GRANTS", Global.GetString("Server browser tab Grants"), Global.GetString("Grants")));
				coll.Add(new SecurityClass("Browser", "SERVER.SCRIPT", Global.GetString("Servers browser tab Script"), Global.GetString("Script")));
				//Wrapper
				coll.Add(new SecurityClass("Browser", "WRAPPER", Global.GetString("Wrappers browser type"), Global.GetString("Wrappers"), Global.GetString("Federated")));
				coll.Add(new SecurityClass("Browser", "WRAPPER.PROPERTIES", Global.GetString("Wrappers browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "WRAPPER.OPTIONS", Global.GetString("Wrappers browser tab Options"), Global.GetString("Options")));
				coll.Add(new SecurityClass("Browser", "WRAPPER.SERVERS", Global.GetString("Wrappers browser tab Servers"), Global.GetString("Servers")));
				coll.Add(new SecurityClass("Browser", "WRAPPER.SCRIPT", Global.GetString("Wrappers browser tab Script"), Global.GetString("Script")));
				//function mapping
				coll.Add(new SecurityClass("Browser", "FUNCTIONMAPPING", Global.GetString("Function Mappings browser type"), Global.GetString("Function Mappings"), Global.GetString("Federated")));
				coll.Add(new SecurityClass("Browser", "FUNCTIONMAPPING.PROPERTIES", Global.GetString("Function Mappings browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "FUNCTIONMAPPING.OPTIONS", Global.GetString("Function Mappings browser tab Options"), Global.GetString("Options")));
				coll.Add(new SecurityClass("Browser", "FUNCTIONMAPPING.SCRIPT", Global.GetString("Function Mappings browser tab Script"), Global.GetString("Script")));
				//type mapping
				coll.Add(new SecurityClass("Browser", "TYPEMAPPING", Global.GetString("Type Mappings browser type"), Global.GetString("Type Mappings"), Global.GetString("Federated")));
				coll.Add(new SecurityClass("Browser", "TYPEMAPPING.PROPERTIES", Global.GetString("Type Mappings browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "TYPEMAPPING.SCRIPT", Global.GetString("Type Mappings browser tab Script"), Global.GetString("Script")));
				//user mapping
				coll.Add(new SecurityClass("Browser", "USERMAPPING", Global.GetString("User Mappings browser type"), Global.GetString("User Mappings"), Global.GetString("Federated")));
				coll.Add(new SecurityClass("Browser", "USERMAPPING.PROPERTIES", Global.GetString("User Mappings browser tab Properties"), Global.GetString("Properties")));
				coll.Add(new SecurityClass("Browser", "USERMAPPING.OPTIONS", Global.GetString("User Mappings browser tab Options"), Global.GetString("Options")));
				coll.Add(new SecurityClass("Browser", "USERMAPPING.SCRIPT", Global.GetString("User Mappings browser tab Script"), Global.GetString("Script")));
			}
			// The collection is returned with every entry added in the order above. Only the
			// analyst flag makes the contents of two calls differ.
			return coll;
		}

		#endregion
	}
}
