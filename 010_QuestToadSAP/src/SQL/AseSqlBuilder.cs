/*
 * Builds Sybase ASE administration and DDL script text in one StringBuilder, one fluent method per
 * statement kind. A typical method quotes identifiers through the Sybase TrlScheme when
 * NeedsQuoteInSql reports they need it, formats the statement, and appends the connection's batch
 * terminator when Batch is set. EnableSetUser drops the owner prefix from owner.name references,
 * and Use also emits a setuser line for User. Callers chain calls, read the script with ToString
 * and call Clear to start a new script. Connection version checks choose the syntax, for example
 * "or replace" on 16 and later versus a drop followed by a create on older servers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Common.Util.Extensions;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Table;
using Quest.Toad.SAP.Doe.ASE.Procedure;
using Quest.Toad.SAP.Doe.ASE.Function;
using Quest.Toad.SAP.Doe.ASE.Index;
using Quest.Toad.SAP.Util;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Doe.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Doe.ASE;
using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Doe.ASE.Database;

using Quest.Toad.SAP;
using Quest.Toad.Trl;
using Trl = Quest.Toad.Trl;



using Quest.Common.Util;




namespace Quest.Toad.SAP.SQL {
	/// <summary>
	/// Every builder method mutates the shared buffer and returns this, so calls chain and their
	/// output lands in the order of the calls.
	/// </summary>
	public sealed class AseSqlBuilder
	{
		#region Normal Methods

		/// <summary>
		/// Captured once in the constructor. CreateDatabase, CreateProcedure, AlterProcedure and
		/// CreateDefault read this copy, while other methods read _connection.Version each time.
		/// </summary>
		private readonly DatabaseVersion _dbVersion;
		private readonly IConnection _connection;
		/// <summary>
		/// When true, most methods put the batch terminator on its own line after their statement.
		/// Some methods write terminators whatever its value, and a few never write one.
		/// </summary>
		public bool Batch { get; set; }
		/// <summary>
		/// When true, object references are written as the bare name instead of owner.name. Use
		/// then also emits a setuser for User.
		/// </summary>
		public bool EnableSetUser { get; set; }
		/// <summary>
		/// Read only by Use, and only while EnableSetUser is true. It goes inside single quotes
		/// with no escaping.
		/// </summary>
		public string User { get; set; }
		#region Private Fields

		/// <summary>
		/// Not readonly because Clear swaps in a new instance instead of emptying this one.
		/// </summary>
		private StringBuilder _sb = new StringBuilder();
		/// <summary>
		/// Decides when identifiers need quoting and produces the quoted form. DropTable uses
		/// _connection.Scheme instead.
		/// </summary>
		private readonly TrlScheme _scheme = TrlScheme.SchemeHandler("Sybase");
		/// <summary>
		/// Threshold for the in-memory database features in CreateDatabase. The inmemory keyword,
		/// the template clause and the durability clauses are emitted only at 15.5.0 or later.
		/// </summary>
		private readonly DatabaseVersion _imdbVersion = new Quest.Toad.Db.DatabaseVersion("15.5.0");

		#endregion
		#endregion

		#region Constructors

		/// <summary>
		/// The connection must be non-null because its Version is read at once. Batch terminators
		/// and some version checks also come from it later.
		/// </summary>
		public AseSqlBuilder(IConnection connection)
		{
			_connection = connection;
			_dbVersion = connection.Version;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Discards everything built so far. Builder settings such as Batch, EnableSetUser and User
		/// keep their values.
		/// </summary>
		public void Clear()
		{
			_sb = new StringBuilder();
		}

		/// <summary>
		/// Returns the accumulated script and leaves the buffer intact, so later calls keep
		/// appending to the same text.
		/// </summary>
		public override string ToString()
		{
			return _sb.ToString();
		}

		/// <summary>
		/// Adds raw text with no quoting, newline or batch terminator. The caller controls the
		/// formatting completely.
		/// </summary>
		public AseSqlBuilder Append(string text)
		{
			_sb.Append( text );
			return this;
		}

		/// <summary>
		/// Same as Append but ends the text with Environment.NewLine. UpdateStatistics builds its
		/// output through this method.
		/// </summary>
		public AseSqlBuilder AppendLine(string text)
		{
			_sb.AppendLine( text );
			return this;
		}

		#region Database

		/// <summary>
		/// Switches the database context. With Batch and EnableSetUser both on, the output is the
		/// use line, a terminator, the setuser line and another terminator.
		/// </summary>
		public AseSqlBuilder Use( string database )
		{

			// Quote the database name if needed
			if( _scheme.NeedsQuoteInSql( _connection, database ) )
				database = _scheme.Quote( _connection, database, true );

			// The line ends in "\n" rather than Environment.NewLine, so the output mixes line
			// endings with the AppendLine calls.
			_sb.AppendFormat( "use {0}\n", database );
			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

            // This block does not depend on Batch. Whenever EnableSetUser is on, the setuser line
            // is written with its own terminator right after it.
            if (EnableSetUser)
            _sb
                .AppendLine(string.Format("setuser '{0}' ", User))
                .AppendLine(_connection.BatchTerminator);   

			return this;
		}

		/// <summary>
		/// Emits sp_dboption for a database. The database name is quoted when needed, and option
		/// and value are inserted as given.
		/// </summary>
		public AseSqlBuilder SetDbOption( string database, string option, string value )
		{
			// Quote the database name if needed
			if( _scheme.NeedsQuoteInSql( _connection, database ) )
				database = _scheme.Quote( _connection, database, true );

			// Both comparisons use the current culture and ignore case. Setting "single user" to
			// "true" adds a warning comment line into the script ahead of the exec.
			if( option.Equals( "single user", StringComparison.CurrentCultureIgnoreCase ) && value.Equals( "true", StringComparison.CurrentCultureIgnoreCase ) )
				_sb.AppendLine( "--If there are more than one connection is opened, the alter will not work" );

			// The option goes in single quotes and the value goes in bare, so the caller passes a
			// literal such as true or false.
			_sb.AppendFormat( "exec sp_dboption {0}, '{1}', {2}\n", database, option, value );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// A non-empty stringValue takes precedence and is quoted. Otherwise the decimal is written
		/// bare, so ("max memory", null, 2048) gives sp_configure 'max memory', 2048.
		/// </summary>
		public AseSqlBuilder SetConfigureOption(string option, string stringValue, decimal intValue)
		{  
			if (!string.IsNullOrEmpty(stringValue))
				_sb.AppendFormat("sp_configure '{0}', '{1}'\n", option, stringValue);
			else
				_sb.AppendFormat("sp_configure '{0}', {1}\n", option, intValue);

			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// Only the table name goes through the scheme's quoting. The password sits inside single
		/// quotes, and the owner and column are inserted as given.
		/// </summary>
		public AseSqlBuilder SetColumnEncryptionPassword( string password, string table, string tableOwner, string column )
		{
			if( _scheme.NeedsQuoteInSql( _connection, table ) )
				table = _scheme.Quote( _connection, table, true );

            // EnableSetUser leaves out tableOwner, giving table.column instead of
            // owner.table.column.
            string objects = EnableSetUser ? $"{table}" : $"{tableOwner}.{table}";
			_sb.AppendFormat( "set encryption passwd '{0}' for column {1}.{2}\n", password, objects, column );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The object name is inserted without quoting, so any qualification or quoting comes from
		/// the caller.
		/// </summary>
		public AseSqlBuilder HelpText(string dbobject)
		{
			_sb.AppendFormat("sp_helptext {0}\n", dbobject);

			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// Quotes both the current and the new name independently before passing them to sp_rename.
		/// </summary>
		public AseSqlBuilder RenameObject( string objectName, string newName )
		{
			if( _scheme.NeedsQuoteInSql( _connection, objectName ) )
				objectName = _scheme.Quote( _connection, objectName, true );

			if( _scheme.NeedsQuoteInSql( _connection, newName ) )
				newName = _scheme.Quote( _connection, newName, true );

			_sb.AppendFormat( "sp_rename {0}, {1}\n", objectName, newName );
			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// Produces the same sp_rename form as RenameObject, quoting the object and the new name
		/// when the scheme requires it.
		/// </summary>
		public AseSqlBuilder RenameAseTableObject( string objectName, string tableOwner, string newName )
		{
			if (_scheme.NeedsQuoteInSql(_connection, objectName))
				objectName = _scheme.Quote(_connection, objectName, true);

			if( _scheme.NeedsQuoteInSql( _connection, newName ) )
				newName = _scheme.Quote( _connection, newName, true );

			_sb.AppendFormat( "sp_rename {0}, {1}\n", objectName, newName );
			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// Writes alter login only when profile is non-null and non-empty; otherwise it appends
		/// nothing. No batch terminator is added here in either case.
		/// </summary>
		public AseSqlBuilder ModifyProfile( string loginName, string profile )
		{
			if ( profile != null && profile != string.Empty )
			_sb.AppendFormat("alter login '{0}' modify login profile {1} \n", loginName, profile);

		  return this;
		}

		/// <summary>
		/// The new name is embedded in a string literal, so when the scheme flags it, embedded
		/// single quotes are doubled instead of wrapping the name in identifier quotes. For
		/// example, a'b becomes 'a''b'.
		/// </summary>
		public AseSqlBuilder RenameJobNameObject(string id, string newName)
		{
			if (_scheme.NeedsQuoteInSql(_connection, newName))
				newName = newName.Replace("'", "''");

			// The statement is followed by Environment.NewLine from the chained AppendLine, unlike
			// the "\n" endings used elsewhere.
			_sb.AppendFormat("EXEC sybmgmtdb..sp_modifyscheduledjob @jname_id = '{0}',@jname = '{1}'", id, newName).AppendLine();
			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// Same pattern as RenameJobNameObject, for schedules: the new name is escaped for a string
		/// literal and passed with the schedule id to sp_modifyschedule.
		/// </summary>
		public AseSqlBuilder RenameScheduleNameObject(string id, string newName)
		{
			if (_scheme.NeedsQuoteInSql(_connection, newName))
				newName = newName.Replace("'", "''");

			_sb.AppendFormat("EXEC sybmgmtdb..sp_modifyschedule @sname_id = '{0}',@sname = '{1}'", id, newName).AppendLine();
			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// The numeric template id is written bare. The old name is quoted as a literal without
		/// escaping, and the new name has its quotes doubled only when the scheme flags it.
		/// </summary>
		public AseSqlBuilder RenameJobTemplateNameObject(int id, string oldName, string newName)
		{
			if (_scheme.NeedsQuoteInSql(_connection, newName))
				newName = newName.Replace("'", "''");

			_sb.AppendFormat("EXEC sybmgmtdb..sp_modifyjobtemplate @jtid = {0}, @jtname = '{1}' ,@jtnewname ='{2}'", id, oldName, newName).AppendLine();
			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// Qualifies the object with its table inside one string literal and does no identifier
		/// quoting. ("c1", "c2", "t") gives sp_rename 't.c1', c2.
		/// </summary>
		public AseSqlBuilder RenameTableObject( string objectName, string newObjctName, string tableName)
		{
			_sb.AppendFormat( "sp_rename '{2}.{0}', {1}\n", objectName, newObjctName, tableName );
			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}


		/// <summary>
		/// The class name goes in square brackets and the other values are inserted as given. The
		/// terminator is appended whatever Batch is.
		/// </summary>
		public AseSqlBuilder CreateExecutionClasses(string database, string classname, string priority, int timeslice, string engineGroup, int instanceID)
		{
			_sb.AppendFormat("sp_addexeclass [{0}] ,'{1}' ,{2},'{3}'\n", classname, priority, timeslice, engineGroup);
			_sb.AppendLine(_connection.BatchTerminator);
			return this;
		}

		/// <summary>
		/// Writes only the statement; no batch terminator is added here.
		/// </summary>
		public AseSqlBuilder DropExecutionClasses(string classname)
		{
			_sb.AppendFormat("sp_dropexeclass '{0}'\n",classname);
			return this;
		}

		/// <summary>
		/// The object and class names are wrapped in square brackets, and the type and scope in
		/// single quotes. A terminator follows unconditionally.
		/// </summary>
		public AseSqlBuilder BindExecutionClass(string objectName, string objectType, string scope, string className )
		{
			_sb.AppendFormat( "sp_bindexeclass [{0}],'{1}','{2}',[{3}]\n", objectName, objectType, scope, className );
			_sb.AppendLine( _connection.BatchTerminator );
			return this;
		}

		/// <summary>
		/// Same bracket and quote layout as BindExecutionClass without the class name, again ending
		/// in an unconditional terminator.
		/// </summary>
		public AseSqlBuilder UnbindExecutionClass( string objectName, string objectType, string scope )
		{
			_sb.AppendFormat( "sp_unbindexeclass [{0}], '{1}', '{2}'\n", objectName, objectType,scope);
			_sb.AppendLine( _connection.BatchTerminator );
			return this;
		}

		/// <summary>
		/// The engine number comes first and the group name second, in quotes.
		/// </summary>
		public AseSqlBuilder DropEngineGroup( string engineGroupName, int enginNumber )
		{
			_sb.AppendFormat( "sp_dropengine {0},'{1}'\n", enginNumber, engineGroupName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Both names are quoted when needed before one of two sp_renamedb forms is chosen.
		/// </summary>
		public AseSqlBuilder RenameDatabase( string oldName, string newName )
		{
			if( _scheme.NeedsQuoteInSql( _connection, oldName ) )
				oldName = _scheme.Quote( _connection, oldName, true );

			if( _scheme.NeedsQuoteInSql( _connection, newName ) )
				newName = _scheme.Quote( _connection, newName, true );

			// The comparison is strict: versions above 12.5.0 get bare arguments, while 12.5.0 and
			// earlier get each name wrapped in double quotes.
			if( _connection.Version > new DatabaseVersion( 12, 5, 0 ) )
				_sb.AppendFormat( "sp_renamedb {0}, {1}\n", oldName, newName );
			else
				_sb.AppendFormat( "sp_renamedb \"{0}\", \"{1}\"\n", oldName, newName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Switches to the database and issues checkpoint there. Unlike Use, it never emits
		/// setuser.
		/// </summary>
		public AseSqlBuilder CheckPoint( string name )
		{
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );
			_sb.AppendLine( string.Format( "use {0}", name ) );
			// This terminator is written whatever Batch is, so the use line and checkpoint land in
			// separate batches. Only the trailing terminator depends on Batch.
			_sb.AppendLine( _connection.BatchTerminator );
			_sb.AppendLine( "checkpoint" );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Assembles create database clause by clause in a fixed order: optional master-key setup,
		/// the create line, the template, device placement, durability or default_location,
		/// load/proxy mode, then encryption. Each flag adds its clause independently.
		/// </summary>
		public AseSqlBuilder CreateDatabase( string name, string template, bool temporary, bool inmemory, bool forload, bool forproxy, bool useDefault, string defaultLocation, short durability, List<DeviceConfiguration> devices, string encryptionKey, string encryptionKeyOwner, string masterPwd, string masterKeyOwner )
		{

			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            // The master-key setup runs only when masterPwd, encryptionKey and masterKeyOwner are
            // all non-empty. Its setuser and SET ENCRYPTION PASSWD statements each get a
            // terminator regardless of Batch, followed by a blank line.
            if (!String.IsNullOrEmpty(masterPwd) && !String.IsNullOrEmpty(encryptionKey) && !String.IsNullOrEmpty(masterKeyOwner))
            {
                _sb.AppendFormat("setuser \"{0}\"\n{1}\n", masterKeyOwner, _connection.BatchTerminator);
                _sb.AppendFormat("SET ENCRYPTION PASSWD '{0}' FOR KEY MASTER\n", masterPwd);
                _sb.AppendLine(_connection.BatchTerminator).AppendLine();
            }

			_sb.Append( "create " );

			if( temporary )
				_sb.Append( "temporary " );
			// On servers older than 15.5.0, the inmemory flag is dropped silently and an ordinary
			// database is created.
			if( inmemory && _dbVersion >= _imdbVersion )
				_sb.Append( "inmemory " );

			_sb.AppendFormat( "database {0}\n", name );

			// The template clause needs a non-empty template, a 15.5.0 or later server, and
			// inmemory set. It is ignored otherwise.
			if( !String.IsNullOrEmpty(template) && _dbVersion >= _imdbVersion && inmemory )
				_sb.AppendFormat( "use {0} as template\n", template );

			// useDefault skips device placement entirely. Otherwise data and log devices are
			// listed separately, and a type with no matching devices produces no on or log on
			// clause.
			if( !useDefault )
			{

				string dataDevices = GenerateDeviceString( devices, DeviceConfiguration.StorageType.Data );
				string logDevices = GenerateDeviceString( devices, DeviceConfiguration.StorageType.Log );
				if( !String.IsNullOrEmpty( dataDevices ) )
					_sb.AppendFormat( "on {0}\n", dataDevices );

				if( !String.IsNullOrEmpty( logDevices ) )
					_sb.AppendFormat( "log on {0}\n", logDevices );

			}

			// The durability codes map as 0 to full, 1 to no_recovery and 2 to at_shutdown; any
			// other value writes no clause. Proxy databases and pre-15.5.0 servers skip this
			// block.
			if ( _dbVersion >= _imdbVersion && !forproxy )
			{ 
				if (durability == 0)
					_sb.AppendLine("with durability=full");

				if (durability == 1)
					_sb.AppendLine("with durability=no_recovery");

				if (durability == 2)
					_sb.AppendLine("with durability=at_shutdown");
			}
            // defaultLocation goes inside single quotes without escaping, and only for proxy
            // databases.
            if (forproxy) 
                _sb.AppendFormat("with default_location '{0}'\n", defaultLocation);

			// A template suppresses both for load and for proxy_update, even when forload or
			// forproxy is set.
			if( forload && String.IsNullOrEmpty( template ) )
				_sb.AppendLine( "for load" );
			if( forproxy && String.IsNullOrEmpty(template))
				_sb.AppendLine("for proxy_update");


			// The encryption clause needs both the key name and its owner. They are written as
			// owner.key without quoting.
			if( !String.IsNullOrEmpty( encryptionKey ) && !String.IsNullOrEmpty( encryptionKeyOwner ) )
				_sb.AppendFormat( "encrypt with {0}.{1}\n", encryptionKeyOwner, encryptionKey );



			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Adds space to an existing database. With no matching devices, only the alter database
		/// line is written.
		/// </summary>
		public AseSqlBuilder AlterDatabase( string name, List<DeviceConfiguration> devices )
		{
			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			_sb.AppendFormat( "alter database {0}\n", name );

			string dataDevices = GenerateDeviceString( devices, DeviceConfiguration.StorageType.Data );
			string logDevices = GenerateDeviceString( devices, DeviceConfiguration.StorageType.Log );
			if( !String.IsNullOrEmpty( dataDevices ) )
				_sb.AppendFormat( "on {0}\n", dataDevices );

			if( !String.IsNullOrEmpty( logDevices ) )
				_sb.AppendFormat( "log on {0}\n", logDevices );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Quotes the database name when needed and writes drop database.
		/// </summary>
		public AseSqlBuilder DropDatabase( string database )
		{
			// Quote the database name if needed
			if( _scheme.NeedsQuoteInSql( _connection, database ) )
				database = _scheme.Quote( _connection, database, true );

			_sb.AppendFormat( "drop database {0}\n", database );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The name is inserted unquoted. Standby mode appends for standby_access on the same line.
		/// </summary>
		public AseSqlBuilder OnlineDatabase( string name, bool standby )
		{


			 
			_sb.AppendFormat( "online database {0} ", name );

			if( standby )
				_sb.Append( "for standby_access" );

			// Ends the statement line, whether or not the standby clause was added.
			_sb.AppendLine( "" );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Like the other dbcc helpers, this one puts the name inside the parentheses exactly as
		/// given, without quoting.
		/// </summary>
		public AseSqlBuilder CheckDatabase( string name )
		{
			_sb.AppendFormat( "dbcc checkdb({0})\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder CheckCatalog( string name )
		{
			_sb.AppendFormat( "dbcc checkcatalog({0})\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder CheckAllocation( string name )
		{
			_sb.AppendFormat( "dbcc checkalloc({0})\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder CheckStorage( string name )
		{
			_sb.AppendFormat( "dbcc checkstorage({0})\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The table argument is optional; a null or empty table checks the whole database.
		/// </summary>
		public AseSqlBuilder CheckVerify( string database, string table )
		{
			if( !string.IsNullOrEmpty( table ) )
				_sb.AppendFormat( "dbcc checkverify({0}, {1})\n", database, table );
			else
				_sb.AppendFormat( "dbcc checkverify({0})\n", database );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Writes the dbrepair command with the dropdb option for the given name, unquoted.
		/// </summary>
		public AseSqlBuilder CheckDatabaseRepair( string name )
		{
			_sb.AppendFormat( "dbcc dbrepair ({0}, dropdb)\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Joins the devices of one storage type as name = 'sizeU', separated by commas. U is the
		/// first letter of the SizeModifier enum member's name, so a 200 of a unit whose name
		/// starts with M gives dev1 = '200M'.
		/// </summary>
		private string GenerateDeviceString( List<DeviceConfiguration> devices, DeviceConfiguration.StorageType st )
		{
			StringBuilder retVal = new StringBuilder();
			foreach( DeviceConfiguration dc in devices )
			{

				// Null entries in the list are skipped, but the list itself must be non-null for
				// the foreach.
				if( dc == null )
					continue;

				// Only devices whose DeviceType equals the requested storage type are listed. This
				// is how one list feeds both the data and the log clauses.
				if( !dc.DeviceType.Equals( st ) )
					continue;

				if( retVal.Length > 0 )
					retVal.Append( ", " );

				// Device names are written unquoted. Enum.GetName returns null for an undefined
				// SizeModifier, and Substring then throws.
				retVal.AppendFormat( "{0} = '{1}{2}'", dc.Name, dc.Size,
					Enum.GetName( typeof( DeviceConfiguration.UnitOfMeasure ), dc.SizeModifier ).Substring( 0, 1 ) );
			}
			return retVal.ToString();
		}

		#endregion

		#region Devices

		/// <summary>
		/// Quotes the device name when needed and writes sp_dropdevice.
		/// </summary>
		public AseSqlBuilder DropDevice( string device )
		{
			if( _scheme.NeedsQuoteInSql( _connection, device ) )
				device = _scheme.Quote( _connection, device, true );

			_sb.AppendFormat( "sp_dropdevice {0}\n", device );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The id goes through the scheme's identifier quoting and is then written as a bare
		/// parameter value.
		/// </summary>
		public AseSqlBuilder DropSchedJob( string id )
		{
			if( _scheme.NeedsQuoteInSql( _connection, id ) )
				id = _scheme.Quote( _connection, id, true );

			_sb.AppendFormat( "exec sybmgmtdb..sp_dropscheduledjob @sjname_id = {0}\n", id);

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder DropSchedule( String id )
		{
			if( _scheme.NeedsQuoteInSql( _connection, id ) )
				id = _scheme.Quote( _connection, id, true );

			_sb.AppendFormat("exec sybmgmtdb..sp_dropschedule @sname_id = {0}\n", id);

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder DropJob( String id )
		{
			if( _scheme.NeedsQuoteInSql( _connection, id ) )
				id = _scheme.Quote( _connection, id, true );

			_sb.AppendFormat( "exec sybmgmtdb..sp_dropjob @jname_id = {0}\n", id );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The numeric template id is written bare, with no quoting step.
		/// </summary>
		public AseSqlBuilder DropJobJsTemplate( int id )
		{
		
			_sb.AppendFormat( "Exec sybmgmtdb..sp_dropjobtemplate @jtid = {0}\n", id );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}


		/// <summary>
		/// Builds each optional argument as a fragment that starts with a comma, or as an empty
		/// string, so the format string can concatenate them without stray separators.
		/// </summary>
		public AseSqlBuilder CreateDevice( string name, string physicalName, string size, string virtualStart, bool skipInit, int cntrlType, int? devno )
		{
			// An empty virtualStart adds nothing. Otherwise the value is wrapped as ,
			// vstart='value'.
			virtualStart = string.IsNullOrEmpty( virtualStart ) ? string.Empty : string.Format( ", vstart='{0}'", virtualStart );
			string skip = skipInit ? string.Format( ", skip_alloc=true" ) : string.Format( ", skip_alloc=false" );

			string device_no = devno == null ? string.Empty : string.Format( ", vdevno={0}", devno );

			// skip_alloc is included only for servers above version 15.0. Example: devno 5, no
			// vstart, skipInit true on 15.7 gives ..., cntrltype=0, vdevno=5, skip_alloc=true.
			if (_connection != null && (_connection.Version > new Quest.Toad.Db.DatabaseVersion("15.0")))
				_sb.AppendFormat("disk init name='{0}', physname='{1}', size='{2}', cntrltype={3}{4}{5}{6}\n", name, physicalName, size, cntrlType, device_no, virtualStart, skip);
			else
				_sb.AppendFormat( "disk init name='{0}', physname='{1}', size='{2}', cntrltype={3}{4}{5}\n", name, physicalName, size, cntrlType, device_no, virtualStart );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The dump type is quoted and the device name is written bare.
		/// </summary>
		public AseSqlBuilder CreateDumpDevice(string name, string physicalName, string size, string dumpType)
		{ 
			// The comparison is case-insensitive. Disk devices get no size argument, and any other
			// type gets ", size" after the physical name, so type "tape" with size 40 ends in
			// 'phys' , 40.
			if( dumpType.Equals( "Disk", StringComparison.InvariantCultureIgnoreCase ))
				size = string.Empty;
			else 
				size = ", "+size;

			_sb.AppendFormat( "sp_addumpdevice '{0}', {1}, '{2}' {3}\n", dumpType, name, physicalName, size );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// An M is appended to size, so the caller passes a plain number of megabytes.
		/// </summary>
		public AseSqlBuilder CreateInMemoryDevice( string name, string physicalName, string size )
		{
			_sb.AppendFormat( "disk init name='{0}', physname='{1}', size='{2}M', type='inmemory'\n", name, physicalName, size );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The size string is inserted as given, including any unit suffix the caller adds.
		/// </summary>
		public AseSqlBuilder ResizeDevice( string name, string size )
		{

			_sb.AppendFormat( "disk resize name='{0}', size='{1}'\n", name, size );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Toggles the directio attribute of the device named by deviceTrl.Name, writing the
		/// literal true or false.
		/// </summary>
		public AseSqlBuilder ChangeParameterSettingsDirectIO(DeviceTrl deviceTrl, bool enable)
		{
			if (enable)
				_sb.AppendFormat("sp_deviceattr  '{0}', 'directio', true\n", deviceTrl.Name );
			else
				_sb.AppendFormat("sp_deviceattr  '{0}', 'directio', false\n", deviceTrl.Name );


			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}

		/// <summary>
		/// Same as the directio method but for the dsync attribute.
		/// </summary>
		public AseSqlBuilder ChangeParameterSettingsDSync(DeviceTrl deviceTrl, bool enable)
		{
			if (enable)
				_sb.AppendFormat("sp_deviceattr  '{0}', 'dsync', true\n", deviceTrl.Name );
			else
				_sb.AppendFormat("sp_deviceattr  '{0}', 'dsync', false\n", deviceTrl.Name );


			if (Batch)
				_sb.AppendLine(_connection.BatchTerminator);

			return this;
		}
		#endregion

		#region Tables

		/// <summary>
		/// The owner comes from Parser.Extra[0] and the table from Parser.DatabaseObject, so Extra
		/// needs at least one element.
		/// </summary>
		public AseSqlBuilder DropTable( ITrl table )
		{
			// Quote the table name if needed
			string owner = table.Parser.Extra[0];
			string objects = table.Parser.DatabaseObject;
			// Quoting here goes through the connection's own scheme rather than the builder's
			// Sybase scheme.
			if( _connection.Scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _connection.Scheme.Quote( _connection, owner, true );
			if( _connection.Scheme.NeedsQuoteInSql( _connection, objects ) )
				objects = _connection.Scheme.Quote( _connection, objects, true );

            string formatObjects = EnableSetUser ? $"{objects}" : $"{owner}.{objects}";
			_sb.AppendFormat( "drop table {0}\n", formatObjects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Reads the owner and table the same way as DropTable, but the constraint name is inserted
		/// without quoting.
		/// </summary>
		public AseSqlBuilder DropTableConstraint( ITrl table, string constraintName )
		{
			// Quote the table name if needed
			string owner = table.Parser.Extra[0];
			string objects = table.Parser.DatabaseObject;
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );
			if( _scheme.NeedsQuoteInSql( _connection, objects ) )
				objects = _scheme.Quote( _connection, objects, true );

            string formatObjects = EnableSetUser ? $"{objects}" : $"{owner}.{objects}";
			// The line ends with a tab before the newline.
			_sb.AppendFormat( "alter table {0} drop constraint {1}\t\n", formatObjects, constraintName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Table-level dbcc commands take the name exactly as given, including any owner prefix the
		/// caller supplies.
		/// </summary>
		public AseSqlBuilder CheckTable( string name )
		{
			_sb.AppendFormat( "dbcc checktable({0})\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder CheckFixText( string name )
		{
			_sb.AppendFormat( "dbcc fix_text({0})\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder CheckReindex( string name )
		{
			_sb.AppendFormat( "dbcc reindex({0})\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Quotes owner and table separately, then joins them unless EnableSetUser is on.
		/// </summary>
		public AseSqlBuilder TruncateTable( string name, string owner )
		{
			// Quote the object name if needed
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "truncate table {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Views

		/// <summary>
		/// The owner comes from Parser.Extra[0] but the name from view.Name rather than from the
		/// parser.
		/// </summary>
		public AseSqlBuilder DropView( ITrl view )
		{
			string owner = view.Parser.Extra[0];
			string name = view.Name;
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			// Only an SA ViewTrl whose ViewData marks it as materialized gets drop Materialized
			// View. Any other ITrl, including other view types, gets a plain drop view.
			if( view is Quest.Toad.SAP.Trl.SA.View.ViewTrl && (view as Quest.Toad.SAP.Trl.SA.View.ViewTrl).ViewData.IsMaterializedView )
				_sb.AppendFormat( "drop Materialized View {0}\n", objects );
			else
				_sb.AppendFormat( "drop view {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// CreateView and CreateRule-style callers pass unquoted names here, so this overload does
		/// its own quoting. Locals keep the quoted forms apart from the parameters.
		/// </summary>
		public AseSqlBuilder DropView( string owner, string name )
		{
			string own = owner;
			string nam = name;
			if( _scheme.NeedsQuoteInSql( _connection, own ) )
				own = _scheme.Quote( _connection, own, true );
			if( _scheme.NeedsQuoteInSql( _connection, nam ) )
				nam = _scheme.Quote( _connection, nam, true );

            string objects = EnableSetUser ? $"{nam}" : $"{own}.{nam}";
			_sb.AppendFormat( "drop view {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Like the ITrl DropView, but it writes Drop Materialized View without checking the view's
		/// type.
		/// </summary>
		public AseSqlBuilder DropMaterializedView( ITrl view )
		{
			string owner = view.Parser.Extra[0];
			string name = view.Name;
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "Drop Materialized View {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Writes the session set options, each followed by a terminator regardless of Batch. The
		/// optional materialized view clauses are left as commented placeholders for the user to
		/// fill in.
		/// </summary>
		public AseSqlBuilder CreateMaterializedView( string owner, string name, string selectStatement )
		{

			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			// Format slot {2} is the batch terminator, repeated after each set statement; {0} is
			// the view reference and {1} the select.
			_sb.AppendFormat( "Set ansinull on\r\n{2}\r\nset arithabort on\r\n{2}\r\nset arithignore off\r\n{2}\r\nset string_rtruncation on\r\n{2}\r\nCreate Materialized View {0} \r\n/*(alternative_column_name, ... )*/ \r\n/*constraint constraint_name unique (column_name,...)*/\r\n/*immediate | manual refresh*/\r\n/*populate | nopopulate*/\r\n/*enable | disable*/\r\n/*enable | disable use in optimization*/\r\n/*lock datarows | datapages | allpages*/\r\n/*on segment_name*/\r\n/*partition_clause*/\r\n  AS\r\n{1}\r\n", objects, selectStatement, _connection.BatchTerminator );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Fills in the constraint, refresh and enable clauses that the other overload leaves
		/// commented. Only populate, lock, segment and partition stay as placeholders.
		/// </summary>
		public AseSqlBuilder CreateMaterializedView( string owner, string name, string selectStatement, string ConstraintName, string Columns, string RefreshType, string isEnable, string isEnableOptimizer )
		{

			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			// The slots map as {2} constraint name, {6} column list, {3} refresh type, {4}
			// isEnable, {5} optimizer flag and {7} terminator. For example, RefreshType
			// "immediate" becomes immediate refresh.
			_sb.AppendFormat( "Set ansinull on\r\n{7}\r\nset arithabort on\r\n{7}\r\nset arithignore off\r\n{7}\r\nset string_rtruncation on\r\n{7}\r\nCreate Materialized View {0} \r\n/*(alternative_column_name, ... )*/ \r\nconstraint {2} unique ({6})\r\n{3} refresh\r\n/*populate | nopopulate*/\r\n{4}\r\n{5} use in optimization\r\n/*lock datarows | datapages | allpages*/\r\n/*on segment_name*/\r\n/*partition_clause*/\r\n  AS\r\n{1}\r\n", objects, selectStatement, ConstraintName, RefreshType, isEnable, isEnableOptimizer, Columns, _connection.BatchTerminator );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// With isAlter set, 16 and later use create or replace. Older servers first get a drop
		/// view appended, followed by a plain create.
		/// </summary>
		public AseSqlBuilder CreateView( string owner, string name, string selectStatement, bool isAlter )
		{

			string alter = string.Empty;
			if( isAlter )
			{
				// DropView is called before the names are quoted here, so it receives raw names
				// and quotes them itself, which avoids quoting them twice.
				if( _connection.Version.Major >= 16 )
					alter = " or replace";
				else
					DropView( owner, name );
			}
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

       string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";  

		_sb.AppendFormat( "create{0} view {1} as\n{2}\n", alter, objects, selectStatement );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Users & roles

		/// <summary>
		/// Quotes the group name when needed and writes sp_addgroup.
		/// </summary>
		public AseSqlBuilder CreateGroup( string name )
		{
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			_sb.AppendFormat( "exec sp_addgroup {0} ", name );
			_sb.AppendLine();

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Both names are placed in single quotes with no identifier quoting or escaping.
		/// </summary>
		public AseSqlBuilder ChangeGroup( string groupName, string userName )
		{
			_sb.AppendFormat( "exec sp_changegroup '{0}', '{1}' ", groupName, userName );
			_sb.AppendLine();

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder DropGroup( string name )
		{
			// Quote the group name if needed
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			_sb.AppendFormat( "exec sp_dropgroup {0}\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Only loginName is quoted. The login comes first and the alias name second.
		/// </summary>
		public AseSqlBuilder CreateAlias( string aliasName, string loginName )
		{
			if( _scheme.NeedsQuoteInSql( _connection, loginName ) )
				loginName = _scheme.Quote( _connection, loginName, true );
			_sb.AppendFormat( "exec sp_addalias {0} ,{1}", loginName, aliasName );
			_sb.AppendLine();

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder DropAlias( string name )
		{
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			_sb.AppendFormat( "exec sp_dropalias {0}\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Wraps the description in double quotes and the language in no quotes, with an empty
		/// language becoming the NULL keyword.
		/// </summary>
		public AseSqlBuilder CreateUserMessages( string errirId, string lagnuage, string description, bool withLog, bool replace )
		{
			// The fifth argument is written only when replace is true, so the other value never
			// reaches the output.
			string param = replace ? "replace" : "enreplace";
			// withLog is written through bool.ToString, so it appears as True or False. ("20001",
			// "", "msg", false, true) gives exec sp_addmessage 20001, "msg", NULL, False,
			// 'replace'.
			lagnuage = String.IsNullOrEmpty(lagnuage) ? "NULL" : lagnuage;
			if( replace )
				_sb.AppendFormat( "exec sp_addmessage {0}, \"{1}\", {2}, {3}, '{4}'", errirId, description, lagnuage, withLog.ToString(), param );
			else
				_sb.AppendFormat( "exec sp_addmessage {0}, \"{1}\", {2}, {3}", errirId, description, lagnuage, withLog.ToString() );
			_sb.AppendLine();

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The language argument is appended only when it is non-empty, and it is written without
		/// quotes.
		/// </summary>
		public AseSqlBuilder DropErrorMessage( int errorId, string language )
		{
			_sb.AppendFormat( "exec sp_dropmessage {0}", errorId );
			if( !string.IsNullOrEmpty( language ) )
				_sb.AppendFormat( ", {0}", language );
			_sb.AppendLine();

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The password clause appears only for a non-empty password, in single quotes, on the same
		/// line as create role.
		/// </summary>
		public AseSqlBuilder CreateRole( string name, string password )
		{
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			_sb.AppendFormat( "create role {0} ", name );

			if( !string.IsNullOrEmpty( password ) )
				_sb.AppendFormat( "with passwd '{0}'", password );

			_sb.AppendLine();

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder DropRole( string name )
		{
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			_sb.AppendFormat( "drop role {0}\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Can produce zero, one or two statements. The existing password is dropped first when
		/// hasPassword is set, then a non-empty new one is added in double quotes.
		/// </summary>
		public AseSqlBuilder ChangeRolePassword( string roleName, string password, bool hasPassword )
		{
			if( _scheme.NeedsQuoteInSql( _connection, roleName ) )
				roleName = _scheme.Quote( _connection, roleName, true );

			// With hasPassword true and an empty password, the role is left without a password.
			if( hasPassword )
				_sb.AppendFormat( "alter role {0} drop passwd\n", roleName );

			if( !string.IsNullOrEmpty( password ) )
				_sb.AppendFormat( "alter role {0} add passwd \"{1}\"\n", roleName, password );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Writes the role quoted when needed, followed by lock or unlock.
		/// </summary>
		public AseSqlBuilder AlterRole( string roleName, bool lockRole )
		{
			if( _scheme.NeedsQuoteInSql( _connection, roleName ) )
				roleName = _scheme.Quote( _connection, roleName, true );

			// true yields lock and false prefixes un, giving unlock.
			_sb.AppendFormat( "alter role {0} {1}lock\n", roleName, lockRole ? string.Empty : "un" );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Builds sp_addlogin with a fixed us_english default language and ANY authentication,
		/// unless a profile is given.
		/// </summary>
		public AseSqlBuilder CreateLogin( string name, string password, string defaultdb, string fullName, string profile )
		{
			// Surrounding square brackets are stripped from defaultdb because it is passed as a
			// string literal.
			defaultdb = Quest.Toad.SAP.Util.StringHelper.IgnoreStartWithAndEndWithString( "[", "]", defaultdb );
			// Remembers where this call's text begins so the profile branch can discard it.
			// Anything built earlier stays intact.
			int start = _sb.Length;
			_sb.AppendFormat( "exec sp_addlogin '{0}', '{1}', @defdb='{2}', @deflanguage='us_english', @auth_mech='ANY' ", name, password, defaultdb );

			if( !string.IsNullOrEmpty( fullName ) )
				_sb.AppendFormat( ", @fullname='{0}'", fullName );

			// A null, empty or "default" profile keeps sp_addlogin. Any other value switches to
			// create login with that profile.
			if ( profile != null && profile != string.Empty && profile != "default" )
			{
				// This removes only the sp_addlogin text built just above; text appended earlier
				// on this builder is kept.
				_sb.Length = start;
				// This form carries only the name, password and profile, so defaultdb and fullName
				// are not written in this branch.
				_sb.AppendFormat("create login '{0}' with password '{1}' login profile {2} ", name, password, profile);
			}
			
			    _sb.AppendLine();

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The login name is written bare. Example: ("", "pw2", "login1") gives exec sp_password
		/// null, 'pw2', login1.
		/// </summary>
		public AseSqlBuilder ChangeLoginPassword( string userPassword, string newPassword, string loginName )
		{
			// An empty password becomes the bare null keyword; anything else is wrapped in single
			// quotes.
			userPassword = string.IsNullOrEmpty( userPassword ) ? "null" : string.Format( "'{0}'", userPassword );
			newPassword = string.IsNullOrEmpty( newPassword ) ? "null" : string.Format( "'{0}'", newPassword );

			_sb.AppendFormat( "exec sp_password {0}, {1}, {2}\n", userPassword, newPassword, loginName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Writes sp_passwordpolicy to expire the passwords of the quoted login.
		/// </summary>
		public AseSqlBuilder ExpireLogin( string loginName )
		{
			_sb.AppendFormat( "exec sp_passwordpolicy 'expire login passwords', '{0}'\n", loginName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The login name is written bare, followed by the lock action in quotes.
		/// </summary>
		public AseSqlBuilder LockLogin( string loginName )
		{
			_sb.AppendFormat( "exec sp_locklogin {0}, 'lock'\n", loginName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder UnlockLogin( string loginName )
		{
			_sb.AppendFormat( "exec sp_locklogin {0}, 'unlock'\n", loginName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Strips brackets from the database name the same way as CreateLogin before quoting it as
		/// a literal.
		/// </summary>
		public AseSqlBuilder ModifyLoginDefaultDatabase( string loginName, string database )
		{
			database = Quest.Toad.SAP.Util.StringHelper.IgnoreStartWithAndEndWithString( "[", "]", database );
			_sb.AppendFormat( "exec sp_modifylogin {0}, defdb, '{1}'\n", loginName, database );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		public AseSqlBuilder ModifyLoginFullName( string loginName, string fullName )
		{
			_sb.AppendFormat( "exec sp_modifylogin {0}, fullname, '{1}'\n", loginName, fullName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Quotes the login when needed and writes sp_droplogin.
		/// </summary>
		public AseSqlBuilder DropLogin( string login )
		{
			if( _scheme.NeedsQuoteInSql( _connection, login ) )
				login = _scheme.Quote( _connection, login, true );

			_sb.AppendFormat( "exec sp_droplogin {0}\n", login );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}
	   
		public AseSqlBuilder DropProfile(string profile )
		{
			if( _scheme.NeedsQuoteInSql( _connection, profile ) )
				profile = _scheme.Quote( _connection, profile, true );

			_sb.AppendFormat( "drop login profile {0}\n", profile );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
	}

		/// <summary>
		/// Writes seven positional arguments, turning each empty one into the null keyword. The
		/// first four are single-quoted when present; enforced, action and scope are written bare.
		/// </summary>
		public AseSqlBuilder DropResourceLimit( string name,
			string appname,
			string rangename,
			string limittype,
			string enforced,
			string action,
			string scope )
		{

			_sb.Append( "exec sp_drop_resource_limit " );
			// Tracing only name "login1" gives exec sp_drop_resource_limit  'login1' ,null ,null
			// ,null ,null,null ,null.
			if( string.IsNullOrEmpty( name ) )
				_sb.Append( " null " );
			else
				_sb.Append( string.Format( " '{0}' ", name ) );

			if( string.IsNullOrEmpty( appname ) )
				_sb.Append( ",null " );
			else
				_sb.Append( string.Format( ",'{0}' ", appname ) );

			if( string.IsNullOrEmpty( rangename ) )
				_sb.Append( ",null " );
			else
				_sb.Append( string.Format( ",'{0}' ", rangename ) );

			if( string.IsNullOrEmpty( limittype ) )
				_sb.Append( ",null " );
			else
				_sb.Append( string.Format( ",'{0}' ", limittype ) );

			// From here on the present values are unquoted because these arguments are numeric
			// codes in the output.
			if( string.IsNullOrEmpty( enforced ) )
				_sb.Append( ",null" );
			else
				_sb.Append( string.Format( ",{0}", enforced ) );

			if( string.IsNullOrEmpty( action ) )
				_sb.Append( ",null " );
			else
				_sb.Append( string.Format( ",{0}", action ) );

			if( string.IsNullOrEmpty( scope ) )
				_sb.Append( ",null" );
			else
				_sb.Append( string.Format( ",{0}", scope ) );

			_sb.AppendLine( "" );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Indexes & Constraints

		/// <summary>
		/// Writes either a create index statement or, when constraint is set, an alter table add
		/// constraint. Compression is inline for plain indexes and a separate alter index for
		/// constraints.
		/// </summary>
		public AseSqlBuilder CreateIndex( string name, string database, string owner, string table, string[] columns
			, string[] orders, bool constraint, bool unique, bool clustered, bool onPK, IndexCompressionEnum compression )
		{

			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			if( _scheme.NeedsQuoteInSql( _connection, database ) )
				database = _scheme.Quote( _connection, database, true );

			if( _scheme.NeedsQuoteInSql( _connection, table ) )
				table = _scheme.Quote( _connection, table, true );

            // database is quoted but does not appear in the output; only the owner and table form
            // the table reference.
            string tableFormat = EnableSetUser ? $"{table}" : $"{owner}.{table}";
			// Plain index path: the unique keyword is optional and exactly one of clustered or
			// nonclustered is always written.
			if( !constraint )
			{
				_sb.Append( "create " );
		
				if( unique )
					_sb.Append( "unique " );
				_sb.Append( clustered ? "clustered " : "nonclustered " );
				_sb.AppendFormat( "index {0} on {1} (", name, tableFormat );

				// Columns pass through QuotedUtil.Quote, and each is paired by position with
				// orders, which must be at least as long. For example, {a, b} with {asc, desc}
				// gives (a asc, b desc).
				int counter = 0;
				foreach( string col in columns )
				{
					_sb.Append( QuotedUtil.Quote( _connection, col, true ) );
					_sb.Append( " " );
					_sb.Append( orders[counter] );
					counter++;
					if( counter < columns.Length )
						_sb.Append( ", " );
				}
				_sb.Append( ")" );
				// Compression is emitted only on 16 and later and only when it is not None. Page
				// writes page; any other value writes none.
				if( _connection.Version.Major >= 16 && compression != IndexCompressionEnum.None )
				{
					_sb.Append( " with index_compression = " );
					if( compression == IndexCompressionEnum.Page )
						_sb.Append( "page" );
					else
						_sb.Append( "none" );

				}
				// The index text has no line ending of its own, so a newline is prefixed before
				// the terminator.
				if( Batch )
					_sb.AppendLine( "\n" + _connection.BatchTerminator );
			}
			else
			{
				// A primary key takes precedence over unique and uses raw column names without
				// sort orders. When neither onPK nor unique is set, no constraint text is written.
				if( onPK )
				{
					_sb.Append( string.Format( "alter table {0} ", tableFormat ) );

					_sb.Append( string.Format( "add constraint {0} primary key(", name ) );
					int counter = 0;
					foreach( string col in columns )
					{
						_sb.Append( col );
						counter++;
						if( counter < columns.Length )
							_sb.Append( ", " );
					}
					_sb.Append( ")" );
				}
				else if ( unique ) 
				{
					// The unique constraint path pairs columns with orders like the index path,
					// but without QuotedUtil quoting.
					_sb.Append( string.Format( "alter table {0} ", tableFormat ) );
					_sb.Append( string.Format( "add constraint {0} unique(", name ) );
					int counter = 0;
					foreach( string col in columns )
					{
						_sb.Append( col );
						_sb.Append( " " );
						_sb.Append( orders[counter] );
						counter++;
						if( counter < columns.Length )
							_sb.Append( ", " );
					}
					_sb.Append( ")" );
				}

				// This terminator comes before the compression statement, so the two statements
				// are in separate batches when Batch is on.
				if( Batch )
					_sb.AppendLine( "\n" + _connection.BatchTerminator );

				// Applies compression as its own alter index statement on table.name, because the
				// constraint syntax above has no compression clause.
				if( _connection.Version.Major >= 16 && compression != IndexCompressionEnum.None )
				{
					_sb.AppendLine();
					_sb.AppendFormat( "alter index {0}.{1} set index_compression = ", tableFormat, name );
					if( compression == IndexCompressionEnum.Page )
						_sb.Append( "page" );
					else
						_sb.Append( "none" );
					if( Batch )
						_sb.AppendLine( "\n" + _connection.BatchTerminator );
				}
			}

			return this;
		}

		/// <summary>
		/// The prefix comes from Parser.Extra[2] and the index name from index.Name.
		/// </summary>
		public AseSqlBuilder AlterIndex( ITrl index, IndexCompressionEnum compression )
		{
			// Quote the table name if needed
			string owner = index.Parser.Extra[2];
			string name = index.Name;
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );
			// With no compression, nothing but the optional terminator is written.
			if( compression != IndexCompressionEnum.None )
			{
				_sb.AppendFormat( "alter index {0}.{1} set index_compression = ", owner, name );
				if( compression == IndexCompressionEnum.Page )
					_sb.AppendFormat( "page" );
				else
					_sb.AppendFormat( "none" );
				_sb.Append( "\n" );
			}
			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Qualifies the index by Parser.Extra[2] and writes drop index prefix.name.
		/// </summary>
		public AseSqlBuilder DropIndex( ITrl index )
		{
			// Quote the table name if needed
			string objowner = index.Parser.Extra[2];
			string name = index.Name;
			string owner = index.Parser.Extra[0];

			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );
			if( _scheme.NeedsQuoteInSql( _connection, objowner ) )
				objowner = _scheme.Quote( _connection, objowner, true );
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			// Only objowner and name appear in the statement.
			_sb.AppendFormat( "drop index {0}.{1}\n", objowner, name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Caches

		/// <summary>
		/// Binds a table to a cache. The cache comes first, then Parser.Schema as the database,
		/// then owner.name.
		/// </summary>
		public AseSqlBuilder BindCache( ITrl trl, string cache )
		{
			// Quote the table name if needed
			string owner = trl.Parser.Extra[0];
			string name = trl.Name;
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			// Parser.Schema and the cache name go inside quotes without identifier quoting or
			// escaping.
			_sb.AppendLine( string.Format( "exec sp_bindcache  '{3}', '{0}', '{1}.{2}'", trl.Parser.Schema, owner, name, cache ) );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Binds an index to a cache. The table comes from Parser.Extra[2], the index name from
		/// trl.Name, and the owner from Extra[0].
		/// </summary>
		public AseSqlBuilder BindCacheIndex( ITrl trl, string cache )
		{
			// Quote the table name if needed
			string owner = trl.Parser.Extra[0];
			string name = trl.Name;
			string index = trl.Parser.Extra[2];

			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			// The slots produce 'cache', 'db', 'owner.table', indexname, with the index name
			// trailing unquoted after the comma.
			_sb.AppendLine( string.Format( "exec sp_bindcache  '{4}', '{0}', '{1}.{3}',{2}", trl.Parser.Schema, owner, name, index, cache ) );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Foreign Keys

		/// <summary>
		/// The owner is Parser.Extra[0] and the table is Parser.Extra[2]; all three names are
		/// quoted when needed.
		/// </summary>
		public AseSqlBuilder DropForeignKey( ITrl foreignKey )
		{

			// Quote the table name if needed
			string ownerName = foreignKey.Parser.Extra[0];
			string tableName = foreignKey.Parser.Extra[2];
			string foreignKeyName = foreignKey.Name;
			// Quote the table name if needed
			if( _scheme.NeedsQuoteInSql( _connection, ownerName ) )
				ownerName = _scheme.Quote( _connection, ownerName, true );
			if( _scheme.NeedsQuoteInSql( _connection, tableName ) )
				tableName = _scheme.Quote( _connection, tableName, true );
			if( _scheme.NeedsQuoteInSql( _connection, foreignKeyName ) )
				foreignKeyName = _scheme.Quote( _connection, foreignKeyName, true );

            // With EnableSetUser only the table name qualifies the alter table.
            var objects = EnableSetUser ? $"{tableName}" : $"{ownerName}.{tableName}";
			_sb.AppendFormat( "alter table {0} drop constraint {1}\n", objects, foreignKeyName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Quotes each name part of both tables separately, then writes three-part references.
		/// Parser.Schema comes first and Parser.Extra[0] second.
		/// </summary>
		public AseSqlBuilder CreateForeignKey( string foreignKeyName, TableTrl referencingTableTrl,
			string referencingColumnName, TableTrl referencedTableTrl, string referencedColumnName )
		{

			string tableName = _scheme.NeedsQuoteInSql( _connection, referencingTableTrl.Name )
										? _scheme.Quote( _connection, referencingTableTrl.Name, true )
										: referencingTableTrl.Name;
			string databaseName = _scheme.NeedsQuoteInSql( _connection, referencingTableTrl.Parser.Extra[0] )
										? _scheme.Quote( _connection, referencingTableTrl.Parser.Extra[0], true )
										: referencingTableTrl.Parser.Extra[0];
			string schemaName = _scheme.NeedsQuoteInSql( _connection, referencingTableTrl.Parser.Schema )
										? _scheme.Quote( _connection, referencingTableTrl.Parser.Schema, true )
										: referencingTableTrl.Parser.Schema;
			string refTable = _scheme.NeedsQuoteInSql( _connection, referencedTableTrl.Name )
										? _scheme.Quote( _connection, referencedTableTrl.Name, true )
										: referencedTableTrl.Name;
			string refDatabase = _scheme.NeedsQuoteInSql( _connection, referencedTableTrl.Parser.Extra[0] )
										? _scheme.Quote( _connection, referencedTableTrl.Parser.Extra[0],
																true )
										: referencedTableTrl.Parser.Extra[0];
			string refSchema = _scheme.NeedsQuoteInSql( _connection, referencedTableTrl.Parser.Schema )
										? _scheme.Quote( _connection, referencedTableTrl.Parser.Schema, true )
										: referencedTableTrl.Parser.Schema;
			// The column lists and foreign key name are inserted as given, so a multi-column key
			// is passed as one comma-separated string.
			_sb.AppendFormat( "alter table {0}.{1}.{2}\n", schemaName, databaseName, tableName );
			_sb.AppendFormat( "add constraint {0}\n", foreignKeyName );
			_sb.AppendFormat( "foreign key ({0})\n", referencingColumnName );
			// EnableSetUser does not affect these references; both tables keep all three parts.
			_sb.AppendFormat( "references {0}.{1}.{2} ({3})\n",
				refSchema, refDatabase, refTable, referencedColumnName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Users

		/// <summary>
		/// Adds a database user; the special case handles guest.
		/// </summary>
		public AseSqlBuilder CreateUser( string name, string login, string group )
		{
			// The name is compared to guest ignoring case, and a guest user gets only its name,
			// without login or group. Otherwise the order is login, name, group.
			if( name.Equals( "guest", StringComparison.InvariantCultureIgnoreCase ) )
				_sb.AppendLine( "exec sp_adduser 'guest'" );
			else
				_sb.AppendFormat( "exec sp_adduser '{0}', '{1}', '{2}'\n", login, name, group );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The user name goes inside single quotes without escaping.
		/// </summary>
		public AseSqlBuilder DropUser( string name )
		{
			_sb.AppendFormat( "exec sp_dropuser '{0}'\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Trigger

		/// <summary>
		/// tableOwner is not quoted, while owner, name and tableName are.
		/// </summary>
		public AseSqlBuilder CreateTrigger( bool orReplace, string name, string owner, string tableOwner, string tableName,
			string triggerTypes, string selectStatement,
			int order, AseTriggerType type )
		{

			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			// Quote the table name if needed
			if( _scheme.NeedsQuoteInSql( _connection, tableName ) )
				tableName = _scheme.Quote( _connection, tableName, true );

            // formatTableName is the trigger reference (owner.name) and formatTableOwner is the
            // table reference (tableOwner.table); EnableSetUser shortens both.
            var formatTableName = EnableSetUser ? $"{name}" : $"{owner}.{name}";
            var formatTableOwner = EnableSetUser ? $"{tableName}" : $"{tableOwner}.{tableName}";

			// The order clause applies only to for triggers with a positive order. For example,
			// order 2 with insert, update writes for insert, update and then order 2 on the next
			// line.
			string subfix = type == AseTriggerType.For && order > 0 ? "\norder "+order.ToString() : string.Empty;

			string creatType = orReplace ? "create or replace" : "create";
			_sb.AppendLine( string.Format( "{0} trigger {1} on {2}", creatType, formatTableName, formatTableOwner ) );

			// Any value other than For is written as instead of.
			_sb.Append( type == AseTriggerType.For ? "for" : "instead of" );
			_sb.AppendLine( string.Format( " {0}{1}", triggerTypes, subfix ) );
			_sb.AppendLine( "as" );
			_sb.AppendLine( selectStatement );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Quotes the owner and trigger name when needed and writes drop trigger.
		/// </summary>
		public AseSqlBuilder DropTrigger( string name, string owner )
		{
			// Quote the owner if needed
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            var objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "drop trigger {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Remote Server

		/// <summary>
		/// Adds droplogins so the server's remote logins are removed with it. The name is quoted as
		/// a literal.
		/// </summary>
		public AseSqlBuilder DropRemoteServer( string name )
		{
			_sb.AppendFormat( "exec sp_dropserver '{0}', droplogins\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// networkName must be non-null because Trim is called on it.
		/// </summary>
		public AseSqlBuilder CreateRemoteServer( string localName, string serverClass, string networkName )
		{
			// A network name made only of whitespace counts as absent, and the third argument is
			// left out.
			if( !string.IsNullOrEmpty( networkName.Trim() ) )
				_sb.AppendFormat( "exec sp_addserver '{0}', {1}, '{2}'\n", localName, serverClass, networkName );
			else
				_sb.AppendFormat( "exec sp_addserver '{0}', {1}\n", localName, serverClass );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );


			return this;
		}

		/// <summary>
		/// The statement gets one, two or three arguments depending on which names are present.
		/// </summary>
		public AseSqlBuilder CreateRemoteLogin( string remoteServer, string loginName, string remoteName )
		{
			// A remote name wins even when loginName is empty, in which case an empty quoted login
			// is written.
			if( !string.IsNullOrEmpty( remoteName ) )
				_sb.AppendFormat( "exec sp_addremotelogin '{0}', '{1}', '{2}'\n", remoteServer, loginName, remoteName );
			else if( !string.IsNullOrEmpty( loginName ) )
				_sb.AppendFormat( "exec sp_addremotelogin '{0}', '{1}'\n", remoteServer, loginName );
			else
				_sb.AppendFormat( "exec sp_addremotelogin '{0}'\n", remoteServer );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );


			return this;
		}

		/// <summary>
		/// The option is written bare and the bool is written through ToString, giving True or
		/// False.
		/// </summary>
		public AseSqlBuilder RemoteOption( string remoteServer, string loginName, string remoteName, string option, bool value )
		{

			_sb.AppendFormat( "exec sp_remoteoption '{0}', '{1}', '{2}', {3}, {4}\n", remoteServer, loginName, remoteName, option, value );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );


			return this;
		}

		#endregion

		#region Java

		/// <summary>
		/// Removes a Java jar; the jar name is single-quoted.
		/// </summary>
		public AseSqlBuilder DropJavaJar( string name )
		{
			_sb.AppendFormat( "remove java jar '{0}'\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Installs a Java jar; both the jar name and the file path are single-quoted without
		/// escaping.
		/// </summary>
		public AseSqlBuilder InstallJavaJar( string name, string path )
		{
			_sb.AppendFormat( "install java jar '{0}' from file '{1}'\n", name, path );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Abstract Plan

		/// <summary>
		/// The plan id is written with default double formatting.
		/// </summary>
		public AseSqlBuilder DropAbstractPlan(double planid)
		{
			_sb.AppendFormat( "sp_drop_qplan {0}\n", planid );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region Encription Key

		/// <summary>
		/// Quotes the owner and key name when needed and writes drop encryption key.
		/// </summary>
		public AseSqlBuilder DropEncryptionKey(string name, string owner)
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            var objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "drop encryption key {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Writes an AES key definition with the key length, init vector and pad values inserted
		/// bare.
		/// </summary>
		public AseSqlBuilder CreateEncryptionKey(bool isDefault, string name, string owner, string keyLength, string password, string initVector, string pad)
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );


       string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
            string setDefault = "";
			// Without isDefault the empty setDefault leaves two spaces between the key reference
			// and for.
			if( isDefault )
				setDefault = "as default";

			// The password clause is included only for a non-empty password, and the password is
			// single-quoted.
			if( !string.IsNullOrEmpty( password ) )
				_sb.AppendFormat( "create encryption key {0} {1} for AES with keylength {2} passwd '{3}' init_vector {4} pad {5}\n", objects, setDefault, keyLength, password, initVector, pad );
			else
				_sb.AppendFormat( "create encryption key {0} {1} for AES with keylength {2} init_vector {3} pad {4}\n", objects, setDefault, keyLength, initVector, pad );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;

		}
		#endregion

		#region FUNCTION

		/// <summary>
		/// Quotes the owner and function name when needed and writes drop function.
		/// </summary>
		public AseSqlBuilder DropFunction( string name, string owner)
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            var objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "drop function {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}


		/// <summary>
		/// Builds a parenthesized typed parameter list and a typed return clause, then wraps the
		/// body in begin and end.
		/// </summary>
		public AseSqlBuilder CreateFunction( string name, string owner, List<FunctionParameterProperties> parameters, string sqlstatement, FunctionProperties returnType, bool isAlter = false )
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the ObjectName
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            var objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";

			// On servers before 16.0, alter becomes a drop function followed by a terminator,
			// written regardless of Batch, before the create.
			if (isAlter && _connection.Version < new DatabaseVersion("16.0"))
				_sb.AppendFormat("drop function {0}\n{1}\n",  objects, _connection.BatchTerminator);

			// The opening parenthesis goes in before the first parameter and the closing one after
			// the last. An empty parameter list therefore yields no parentheses at all.
			StringBuilder paramBuilder = new StringBuilder();
			int parameterOrdinal = 0;
			foreach (FunctionParameterProperties aProp in parameters)
			{
				if (parameterOrdinal == 0)
					paramBuilder.Append("(");
				string paramName = aProp.ParameterName;
				string dataType = aProp.DataType.Name;
				// Length takes precedence over precision and scale. Precision is used only when
				// both precision and scale are visible. For example, @a int and @b varchar of
				// length 10 give (@a int, @b varchar(10)).
				if ( aProp.LengthVisible )
					paramBuilder.AppendFormat("{0} {1}({2})", aProp.ParameterName,aProp.DataType.Name,aProp.Length);
				else if ( aProp.PrecisionVisible && aProp.ScaleVisible )
					paramBuilder.AppendFormat("{0} {1}({2},{3})", aProp.ParameterName,aProp.DataType.Name,aProp.Precision, aProp.Scale);
				else
					paramBuilder.AppendFormat("{0} {1}", aProp.ParameterName, aProp.DataType.Name);

				if (parameterOrdinal < parameters.Count - 1)
					paramBuilder.Append(", "); //adding "," only if not the last parameter
				else
					paramBuilder.Append(")"); //adding close bracket
				parameterOrdinal++;
			}

            // Mirrors the drop above: 16.0 and later get or replace instead of a drop.
            string alter = isAlter && _connection.Version >= new DatabaseVersion("16.0") ? " or replace" : string.Empty;
       
			_sb.AppendFormat( "create{0} function ", alter );

			// The return type follows the same length, then precision and scale, precedence as the
			// parameters.
			if( returnType.LengthVisible )
				_sb.AppendFormat( "{0}{1}\nreturns {2}({3})\nas\nbegin\n{4}\nend\n", objects, paramBuilder.ToString(), returnType.ReturnType.Name, returnType.Length, sqlstatement );
			else if( returnType.PrecisionVisible && returnType.ScaleVisible )
				_sb.AppendFormat( "{0}{1}\nreturns {2}({3},{4})\nas\nbegin\n{5}\nend\n", objects, paramBuilder.ToString(), returnType.ReturnType.Name, returnType.Precision, returnType.Scale, sqlstatement );
			else
				_sb.AppendFormat( "{0}{1}\nreturns {2}\nas\nbegin\n{3}\nend\n", objects, paramBuilder.ToString(), returnType.ReturnType.Name, sqlstatement );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// This simpler overload always writes parentheses, even with no parameters. Parameters are
		/// separated by a comma without a space and have no lengths, and there is no alter
		/// handling.
		/// </summary>
		public AseSqlBuilder CreateFunction( string name, string owner, List<FunctionParameterProperties> parameters, string sqlstatement, string returnType )
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the ObjectName
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            var objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";

			string paramBuilder = string.Empty;
			int parameterOrdinal = 0;
			// For example, @a int and @b int become @a int,@b int inside the parentheses.
			foreach (FunctionParameterProperties aProp in parameters)
			{
				string paramName = aProp.ParameterName;
				string dataType = aProp.DataType.Name;
				paramBuilder = paramBuilder + paramName + " " + dataType;
				if (parameterOrdinal < parameters.Count - 1)
					paramBuilder += ","; //adding "," only if not the last parameter
				parameterOrdinal++;
			}

			_sb.AppendFormat( "create function {0}({1})\nreturns {2}\nas\nbegin\n{3}\nend\n",
				objects, paramBuilder, returnType, sqlstatement );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}
		#endregion

		#region PROCEDURE

		/// <summary>
		/// Quotes the owner and procedure name when needed and writes drop procedure.
		/// </summary>
		public AseSqlBuilder DropProcedure( string name, string owner, int groupnumber = 1 )
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

          string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "drop procedure {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Accepts a name such as proc;2, where the suffix after the semicolon is the group number.
		/// The owner is written unquoted.
		/// </summary>
		public AseSqlBuilder CreateProcedure( string name, string owner, ProcedureProperties properties, string parameters, string sqlstatement )
		{
			int groupnumber = 1;
			// TryParse sets groupnumber to 0 on failure, so a non-numeric suffix leaves the whole
			// name, semicolon included, to be quoted as one piece.
			if( name.Contains( ";" ) && int.TryParse( name.Split( ';' )[1], out groupnumber ) )
				name = name.Split( ';' )[0];

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			// The group suffix is added back after quoting so it stays outside the quotes. Group 1
			// gets no suffix.
			if( groupnumber > 1 )
				name = name + ";" + groupnumber;

			// The comment text comes from GetComment and is placed before the create line.
			if( !string.IsNullOrEmpty( properties.ProcedureComments ) )
				_sb.AppendLine( properties.GetComment() );

			if( string.IsNullOrEmpty( parameters ) )
				_sb.AppendFormat( "create procedure {0}.{1}\n", owner, name );
			else
				_sb.AppendFormat( "create procedure {0}.{1} {2}\n", owner, name, parameters );

			// On 16 and later the With setting chooses recompile or execute as. Older servers use
			// only the Recompile flag.
			if( _dbVersion.Major >= 16 )
			{
				if( properties.With == WithActionEnum.Recompile )
					_sb.AppendLine( "with recompile" );
				if( properties.With == WithActionEnum.ExecuteAs )
					_sb.AppendFormat( "with execute as {0}\n", properties.ExecuteAs );
			}
			else
			if( properties.Recompile )
				_sb.AppendLine( "with recompile" );

			_sb.AppendFormat( "as\n{0}\n", sqlstatement );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Takes the group number from properties instead of parsing it from the name.
		/// </summary>
		public AseSqlBuilder AlterProcedure( string name, string owner, ProcedureProperties properties, string parameters, string sqlstatement )
		{
			string create;
			// On 16 and later the procedure is replaced in place. Older servers get a drop first,
			// which uses properties.Owner rather than the owner argument.
			if( _dbVersion.Major >= 16 )
			{

				create = "create or replace procedure ";

			}
			else
			{
				// Called with the still-unquoted name because DropProcedure quotes it itself.
				DropProcedure( name, properties.Owner, properties.groupNumber );
				create = "create procedure ";
			}

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			// Only groups above 1 get the ;n suffix, added after quoting.
			if( properties.groupNumber > 1 )
				name = name + ";" + properties.groupNumber;

			if( !string.IsNullOrEmpty( properties.ProcedureComments ) )
				_sb.AppendLine( properties.GetComment() );

			if( string.IsNullOrEmpty( parameters ) )
				_sb.AppendFormat( "{0}{1}.{2}\n", create, owner, name );
			else
				_sb.AppendFormat( "{0}{1}.{2} {3}\n", create, owner, name, parameters );

			if( _dbVersion.Major >= 16 )
			{
				if( properties.With == WithActionEnum.Recompile )
					_sb.AppendLine( "with recompile" );
				if( properties.With == WithActionEnum.ExecuteAs )
					_sb.AppendFormat( "with execute as {0}\n", properties.ExecuteAs );
			}
			else
			if( properties.Recompile )
				_sb.AppendLine( "with recompile" );

			_sb.AppendFormat( "as\n{0}\n", sqlstatement );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region DEFAULT

		/// <summary>
		/// Quotes the owner and default name when needed and writes drop default.
		/// </summary>
		public AseSqlBuilder DropDefault( string name, string owner )
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

          string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "drop default {0}\n",objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Writes create default with the expression inserted as given.
		/// </summary>
		public AseSqlBuilder CreateDefault( string name, string owner, string expression, bool replace )
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

            string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";

			// or replace is added only for version 16 and later; older versions create without
			// it.
			string alter = replace && _dbVersion.Major >= 16 ? " or replace" : string.Empty;

			_sb.AppendFormat( "create{0} default {1}\nas\n{2}\n", alter, objects, expression );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region RULE

		/// <summary>
		/// Quotes the owner and rule name when needed and writes drop rule.
		/// </summary>
		public AseSqlBuilder DropRule( string name, string owner )
		{
			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

			string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";

			_sb.AppendFormat( "drop rule {0}\n", objects );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Follows the same alter pattern as CreateView: or replace on 16 and later, otherwise an
		/// appended drop rule before the create.
		/// </summary>
		public AseSqlBuilder CreateRule( string name, string owner, string expression, bool isAlter )
		{
			string alter = string.Empty;
			// DropRule receives the raw names because quoting happens after this block.
			if( isAlter )
			{
				if( _connection.Version.Major >= 16 )
					alter = " or replace";
				else
					DropRule( name, owner );
			}

			// if we need quoting, quote the owner
			if( _scheme.NeedsQuoteInSql( _connection, owner ) )
				owner = _scheme.Quote( _connection, owner, true );

			// if we need quoting, quote the name
			if( _scheme.NeedsQuoteInSql( _connection, name ) )
				name = _scheme.Quote( _connection, name, true );

      string objects = EnableSetUser ? $"{name}" : $"{owner}.{name}";
			_sb.AppendFormat( "create{0} rule {1}\nas\n{2}\n", alter, objects, expression );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		#endregion

		#region UDDT

		/// <summary>
		/// Writes sp_droptype with the type name single-quoted.
		/// </summary>
		public AseSqlBuilder DropUDDT( string name )
		{
			_sb.AppendFormat( "exec sp_droptype '{0}'\n", name );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Expands the base type with its size or precision before calling sp_addtype. modifier
		/// must be non-null because Equals is called on it.
		/// </summary>
		public AseSqlBuilder CreateUDDT( bool showSetUser, string name, string owner, string currentUser, string datatype, string modifier, decimal size, decimal precision, decimal scale)
		{
			// An identity type forces scale to 0, so numeric with precision 10 and scale 2 becomes
			// numeric(10, 0).
			if( modifier.Equals( "identity", StringComparison.InvariantCultureIgnoreCase ) )
				scale = 0;

			// Types in the first list, matched ignoring case through the In extension, get (size).
			// decimal and numeric get (precision, scale). Other types are written unchanged.
			if( datatype.In( new[] { "binary", "char", "float", "nchar", "nvarchar", "univarchar", "unichar", "varbinary", "varchar" }
								, StringComparison.InvariantCultureIgnoreCase ) )
				datatype += string.Format( "({0})", size );
			else if( datatype.In( new[] { "decimal", "numeric" }, StringComparison.InvariantCultureIgnoreCase ) )
				datatype += string.Format( "({0}, {1})", precision, scale );

			_sb.AppendFormat( "exec sp_addtype '{0}', '{1}', '{2}'\n", name, datatype, modifier );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Same type expansion as the other overload, but it can switch to the type's owning user
		/// first.
		/// </summary>
		public AseSqlBuilder CreateUDDT(bool showSetUser, string name, UserTrl userTrl, string currentUser, string datatype, string modifier, decimal size, decimal precision, decimal scale)
		{
			if( modifier.Equals( "identity", StringComparison.InvariantCultureIgnoreCase ) )
				scale = 0;

			if( datatype.In( new[] { "binary", "char", "float", "nchar", "nvarchar", "univarchar", "unichar", "varbinary", "varchar" }
								, StringComparison.InvariantCultureIgnoreCase ) )
				datatype += string.Format( "({0})", size );
			else if( datatype.In( new[] { "decimal", "numeric" }, StringComparison.InvariantCultureIgnoreCase ) )
				datatype += string.Format( "({0}, {1})", precision, scale );

			// setuser is written only in batch mode, when showSetUser is set and userTrl.LoginName
			// differs from currentUser by case-sensitive comparison. It uses userTrl.Name followed
			// by a terminator.
			if ( Batch )  { 
                if( showSetUser && !userTrl.LoginName.Equals( currentUser ) )
				    _sb.AppendFormat( "setuser '{0}'\n{1}\n", userTrl.Name, _connection.BatchTerminator );
            }
			  
			_sb.AppendFormat( "exec sp_addtype '{0}', '{1}', '{2}'\n", name, datatype, modifier );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}


		#endregion

		#region Segment
		/// <summary>
		/// Adds a segment; the name, database and device are each single-quoted.
		/// </summary>
		public AseSqlBuilder CreateSegment( string name, string database, string device )
		{
			_sb.AppendFormat( "exec sp_addsegment '{0}', '{1}', '{2}'\n", name, database, device );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// The device argument is optional; without it, only the segment name and database are
		/// passed.
		/// </summary>
		public AseSqlBuilder DropSegment( string name, string database, string device )
		{
			if( string.IsNullOrEmpty( device ) )
				_sb.AppendFormat( "exec sp_dropsegment  '{0}', '{1}'\n", name, database );
			else
				_sb.AppendFormat( "exec sp_dropsegment  '{0}', '{1}', '{2}'\n", name, database, device );


			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}
		#endregion

		#region Cache
		/// <summary>
		/// The size is single-quoted and storage is written bare.
		/// </summary>
		public AseSqlBuilder CreateCache( string name, string size, string storage )
		{
			_sb.AppendFormat( "exec sp_cacheconfig '{0}', '{1}', {2}\n", name, size, storage );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Configures the named cache with size '0'.
		/// </summary>
		public AseSqlBuilder DropCache( string name)
		{
			_sb.AppendFormat( "exec sp_cacheconfig '{0}', '0'\n", name);

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}
		#endregion


		/// <summary>
		/// Writes update statistics, optionally wrapped in an if block over datachange results,
		/// followed by a target clause, a using clause and a with clause.
		/// </summary>
		public AseSqlBuilder UpdateStatistics( StatisticsProperties properties )
		{

			// The datachange guard needs a positive threshold and a server strictly above 15.5.
			// The same test reappears later to close the block with end.
			if( ( properties.AutomaticUpdateThreshold > 0 ) && ( _connection.Version > new DatabaseVersion( "15.5" ) ) )
			{
				string partition = "NULL";
				if( properties.Partition != null )
					partition = string.Format( "'{0}'", properties.Partition.Name );

				// An index's columns come from splitting IndexData.Columns on commas without
				// trimming. Explicit columns are used only when index statistics are not
				// requested.
				string[] columns = null;
				if( properties.Index != null )
				{
					IndexTrl index = properties.Index as IndexTrl;
					if( index != null )
										columns = index.IndexData.Columns.Split( ',' );
				} else if ( !properties.UpdateIndexStatistics && properties.Columns != null && properties.Columns.Count > 0 )
				{
					columns = properties.Columns.Select( s => s.Name ).ToArray();
				}
				// Builds one threshold <= datachange(table, partition, column) test per column
				// joined by and. With no columns a single test over NULL covers the whole table.
				if( ( columns != null ) && ( columns.Length > 0 ) )
				{
					AppendLine(string.Format("if ( " ) );
					int count = 0;
					foreach( string col in columns )
					{
						if( count > 0 )
							AppendLine(string.Format(" and " ) );
						AppendLine(string.Format("({3} <= (select datachange('{0}', {1}, '{2}')))", properties.TableName, partition, col, properties.AutomaticUpdateThreshold ) );
						count++;
					}
					AppendLine(string.Format(" )" ) );
				}
				else
					AppendLine(string.Format( "if (({2} <= (select datachange('{0}', {1}, NULL))))", properties.TableName, partition, properties.AutomaticUpdateThreshold ) );

				// begin opens the block that the end line later closes.
				AppendLine("begin");
			}

			// Index statistics add the index keyword, giving update index statistics.
			string index1 = string.Empty;
			if( properties.UpdateIndexStatistics )
				index1 = "index ";

			// The target is Parser.Schema, then TableData.Owner, then the table name, all
			// unquoted.
			AppendLine(string.Format("update {3}statistics {0}.{1}.{2} ", properties.TableTrl.Parser.Schema, properties.TableTrl.TableData.Owner, properties.TableTrl.Name, index1 ));

			string where = string.Empty;
			// The partition clause needs 15.5 or later inclusive, while the if wrapper needs
			// strictly above 15.5.
			if( _connection.Version >= new DatabaseVersion( "15.5" ) && properties.Partition != null )
			{
				where = string.Format("partition {0}", properties.Partition.Name);
			}

			// Explicit columns follow the partition, giving partition p1 (c1, c2). An index name
			// goes before it instead, giving idx partition p1.
			if( !properties.UpdateIndexStatistics && properties.Index == null
				&& properties.Columns != null && properties.Columns.Count > 0 )
			{

				where = string.Format("{0} ({1})", where, string.Join( ", ", properties.Columns.Select( s => s.Name ) ));
			}
			else
				if( properties.Index != null )
			{
				where = string.Format("{0} {1}", properties.Index.Name, where);
			}
			// Trim removes the spaces left when one part of the clause is empty.
			if( !string.IsNullOrEmpty( where ) )
				AppendLine(where.Trim());
			
			
			// A positive histogram step adds using n values.
			if( properties.HistogramStep > 0 )
				AppendLine(string.Format( "using {0} values", properties.HistogramStep ));

			// consumers applies only when explicit columns are given and the count is positive.
			string with = string.Empty;
			if( properties.Columns != null && properties.Columns.Count > 0
				&& properties.Consumers > 0 )
			{
				with = string.Format("consumers = {0}", properties.Consumers);
			}

			// Sampling needs 15.5 or later and a value from 1 to 100; each later option is joined
			// with a comma, a line break and a tab.
			if( _connection.Version >= new DatabaseVersion( "15.5" ) && properties.Sampling > 0 && properties.Sampling <= 100 )
			{
				if( !string.IsNullOrEmpty( with ) )
					with += ",\r\n\t";
				with += string.Format( "sampling = {0} percent", properties.Sampling );
			}
			
			// hashing or partial_hashing, max_resource_granularity and histogram_tuning_factor are
			// emitted only on 16.0 and later.
			if( _connection.Version >= new DatabaseVersion( "16.0" ) )
			{
				if( properties.Hashing != HashingEnum.NoHashing )
				{
					if ( !string.IsNullOrEmpty(with ) )
						with += ",\r\n\t";
					if( properties.Hashing == HashingEnum.Hashing )
						with += "hashing";
					else
						with += "partial_hashing";
				}

				if( properties.MaxResourceGranularity > 0 )
				{
					if( !string.IsNullOrEmpty( with ) )
						with += ",\r\n\t";
					with += string.Format("max_resource_granularity = {0} percent",properties.MaxResourceGranularity);
				}

				if( properties.HistogramTuningFactor > 0 )
				{
					if( !string.IsNullOrEmpty( with ) )
						with += ",\r\n\t";
					with += string.Format(  "histogram_tuning_factor = {0}",properties.HistogramTuningFactor );
				}
			}

			if( !string.IsNullOrEmpty( with ) )
				AppendLine(string.Format("with {0}", with));

			// Closes the begin written by the matching guard at the top.
			if( ( properties.AutomaticUpdateThreshold > 0 ) && ( _connection.Version > new DatabaseVersion( "15.5" ) ) ){

				AppendLine("end");
			}

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );
			return this;
		}


		/// <summary>
		/// The object and user names are inserted as given.
		/// </summary>
		public AseSqlBuilder GrantCreatePermission( string dbObjName, string userName )
		{
			_sb.AppendFormat( "GRANT CREATE ON {0} TO {1} \n", dbObjName, userName );

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

		/// <summary>
		/// Grants an action on an object, optionally qualified by its owner.
		/// </summary>
		public AseSqlBuilder GrantObjectPermission( string action, string dbObject, string objectOwner, string user, bool withGrant )
		{
			string objName = string.Empty;
			// The object passes through QuotedUtil.Quote with true and the owner with false, and
			// they are joined as owner.object only when an owner is given.
			objName = QuotedUtil.Quote( _connection, dbObject, true );
			if( !string.IsNullOrEmpty(objectOwner) )
				objName = string.Format("{0}.{1}", QuotedUtil.Quote( _connection, objectOwner, false ), objName );

			// The action is lowercased; the grant option clause is added when withGrant is set.
			_sb.AppendFormat("grant {0} on {1} to {2}{3}", action.ToLower(), objName, user, withGrant ? " with grant option": string.Empty);

			if( Batch )
				_sb.AppendLine( _connection.BatchTerminator );

			return this;
		}

	
		#endregion
		/// <summary>
		/// CreateTrigger writes For as for and InsteadOf as instead of, and only For can carry an
		/// order clause.
		/// </summary>
		public enum AseTriggerType { For, InsteadOf }
	}
}
