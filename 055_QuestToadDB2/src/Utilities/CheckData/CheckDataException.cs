/*
 * Describes one exception-table pair for CHECK DATA: a FOR table and a USE table, each picked as a
 * schema TRL and then a table-name TRL. Changing a schema clears the matching name. Any schema or
 * name change raises CommonUpdated through a handler list keyed by a static object.
 * CreateForTableTrl and CreateUseTableTrl build SQL-backed lists of the tables under the chosen
 * schema; ForTableObjectList and UseTableObjectList return these lists, and their names appear in
 * the TrlEditor attributes of the name properties. ExceptionOrdinal sets the position that
 * CompareTo uses when instances are sorted.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.CheckData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;
using POrder = Quest.Toad.GlobalizedProperties.PropertyOrderAttribute;

namespace Quest.Toad.DB2.Utilities.CheckData
{

	[Serializable]
	public sealed class CheckDataException : DB2BaseUtilObject, IComparable
	{
		private int m_Ordinal;
		/// <summary>
		/// Static identity key shared by all instances for storing CommonUpdated handlers in
		/// Events; each instance keeps its own handlers under it.
		/// </summary>
		private static readonly object commonUpdatedEvent = new object();

		private ITrl forTableSchemaTrl;
		private ITrl forTableNameTrl;
		private ITrl useTableSchemaTrl;
		private ITrl useTableNameTrl;

		private BaseTrl dummyTrl;

		//--------------------------------------------------------------------------------------
		[Browsable(false)]
		public string ForTableFullName
		{
			get
			{
				// Only the name TRL is checked. The result is "SCHEMA.TABLE", for example
				// "ADM.ERRTAB", or null until a table is chosen.
				if(forTableNameTrl != null)
					return forTableSchemaTrl.Name + "." + forTableNameTrl.Name;
				return null;
			}
			
		}

		//--------------------------------------------------------------------------------------
		[Browsable(false)]
		public string UseTableFullName
		{
			get
			{
				if(useTableNameTrl != null)
					return useTableSchemaTrl.Name + "." + useTableNameTrl.Name;
				return null;
			}
			
		}

		//--------------------------------------------------------------------------------------
		public CheckDataException( IConnection connection)
		{
			Connection =connection;
			// set the schema to the user setting for the connection
			string schemaTrlLocation;
			ITrl schemaTrl = connection.SchemaTrl;
			// The connection's last schema is encoded and appended under the schema TRL location.
			// Both the FOR and USE schemas start at that same location, as separate SchemaTrl
			// objects.
			schemaTrlLocation = schemaTrl.Location + "/" + TrlParser.Encode(connection.LastSchema);
			forTableSchemaTrl = new SchemaTrl(schemaTrlLocation, connection);
			forTableNameTrl = null;
			useTableSchemaTrl = new SchemaTrl(schemaTrlLocation, connection);
			useTableNameTrl = null;
		}

		//--------------------------------------------------------------------------------------
		[Browsable(false)]
		public event EventHandler CommonUpdated
		{
			add
			{
				Events.AddHandler( commonUpdatedEvent, value );
			}
			remove
			{
				Events.RemoveHandler( commonUpdatedEvent, value );
			}
		}

		//--------------------------------------------------------------------------------------
		[Browsable(false)]
		public int ExceptionOrdinal
		{
			get { return m_Ordinal; }
			set { m_Ordinal = value; }
		}

		[GlobalizedName("Creator")]
		[GlobalizedCategory(" For Table")]
		[GlobalizedDescription("Schema of exception table")]
		[PropertyChange(true)]
		[POrder(1)]
		[TrlEditor( "SchemaList")]
		[Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
		public ITrl ForTableSchema
		{
			get
			{
				return forTableSchemaTrl;
			}
			set
			{
				// The new value must be non-null, since its Location is compared. Picking the same
				// location again does nothing. A different location drops the chosen table name,
				// which belonged to the old schema, and raises CommonUpdated.
				if(forTableSchemaTrl.Location != value.Location)
				{
					forTableSchemaTrl = value;
					forTableNameTrl = null;
					OnCommonUpdated( this, null );
				}
			}
		}
		[GlobalizedName("Name")]
		[GlobalizedCategory(" For Table")]
		[GlobalizedDescription("Name of exception table")]
		[PropertyChange(true)]
		[POrder(2)]
		[TrlEditor( "ForTableObjectList", default(TrlDisplayType), false )]
		[Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
		[Required(typeof(TrlEditor))]
		public ITrl ForTableName
		{
			get
			{
				return forTableNameTrl;
			}
			set
			{
				// Unlike the schema setter, this raises CommonUpdated on every assignment, even
				// when the same table is chosen again.
				forTableNameTrl = value;
				OnCommonUpdated( this, null );
			}
		}

		[Browsable(false)]
		public ITrl ForTableObjectList
		{
			get
			{
				if(ForTableSchema == null)
					return null;
				return CreateForTableTrl(null);
			}
		}


		[GlobalizedName("Creator")]
		[GlobalizedCategory(" Use Table")]
		[GlobalizedDescription("Schema of exception table")]
		[PropertyChange(true)]
		[POrder(3)]
		[TrlEditor( "SchemaList")]
		[Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
		public ITrl UseTableSchema
		{
			get
			{
				return useTableSchemaTrl;
			}
			set
			{
				if(useTableSchemaTrl.Location != value.Location)
				{
					useTableSchemaTrl = value;
					useTableNameTrl = null;
					OnCommonUpdated( this, null );
				}
			}
		}
		[GlobalizedName("Name")]
		[GlobalizedCategory(" Use Table")]
		[GlobalizedDescription("Name of exception table")]
		[PropertyChange(true)]
		[POrder(4)]
		[TrlEditor( "UseTableObjectList", default(TrlDisplayType), false )]
		[Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
		[Required(typeof(TrlEditor))]
		public ITrl UseTableName
		{
			get
			{
				return useTableNameTrl;
			}
			set
			{
				useTableNameTrl = value;
				OnCommonUpdated( this, null );
			}
		}

		[Browsable(false)]
		public ITrl UseTableObjectList
		{
			get
			{
				if(ForTableSchema == null)
					return null;
				return CreateUseTableTrl(null);
			}
		}

		//--------------------------------------------------------------------------------------
		[Browsable(false)]
		public ITrl SchemaList
		{
			get{ return Connection.SchemaTrl; }
		}

		//--------------------------------------------------------------------------------------
		[Browsable(false)]
		public BaseTrl DummyTrl
		{
			get 
			{
				if(dummyTrl == null)
				{
					// Built once, on first read, from the connection's type TRL and reused after
					// that.
					TrlParser parser = new TrlParser(Connection.TypeTrl);
					dummyTrl = new BaseTrl(parser.BaseTrl);
				}
				return dummyTrl;
			}
		}
		//--------------------------------------------------------------------------------------
		public ITrl CreateForTableTrl(string baseName)
		{

			string statement;
			// Single quotes in the schema name are doubled for the SQL literal, so A'B becomes
			// A''B, and a null name gives CREATOR = ''. Only tables of TYPE 'T' are listed, sorted
			// by name and read with uncommitted read.
			statement = String.Format( "SELECT NAME FROM SYSIBM.SYSTABLES WHERE "
				+ "CREATOR = '{0}' AND TYPE = 'T' " 
				+ "ORDER BY NAME FOR FETCH ONLY WITH UR",
				(ForTableSchema.Name ?? String.Empty).Replace("'", "''"));

			string tableTrlLocation;
			// The location depends on the schema and the optional baseName. Schema ADM gives
			// "...FORTABLEOBJECTLIST/ADM", and adding baseName T1 gives
			// "...FORTABLEOBJECTLIST/ADM/T1".
			if(String.IsNullOrEmpty(baseName))
				tableTrlLocation = Connection.TypeTrl.Location + "FORTABLEOBJECTLIST/" + ForTableSchema.Name;
			else
				tableTrlLocation = Connection.TypeTrl.Location + "FORTABLEOBJECTLIST/" + ForTableSchema.Name + "/" + baseName;
			SqlTrl tableObjectList = new SqlTrl( tableTrlLocation, Connection );
			tableObjectList.InvalidateCache();
			tableObjectList.Statement = statement;
			return tableObjectList;
		}

		//--------------------------------------------------------------------------------------
		public ITrl CreateUseTableTrl(string baseName)
		{

			string statement;
			// Uses the same query and quoting as the FOR list, but reads UseTableSchema and builds
			// the location under USETABLEOBJECTLIST.
			statement = String.Format( "SELECT NAME FROM SYSIBM.SYSTABLES WHERE "
				+ "CREATOR = '{0}' AND TYPE = 'T' " 
				+ "ORDER BY NAME FOR FETCH ONLY WITH UR",
				(UseTableSchema.Name ?? String.Empty).Replace("'", "''"));

			string tableTrlLocation;
			if(String.IsNullOrEmpty(baseName))
				tableTrlLocation = Connection.TypeTrl.Location + "USETABLEOBJECTLIST/" + UseTableSchema.Name;
			else
				tableTrlLocation = Connection.TypeTrl.Location + "USETABLEOBJECTLIST/" + UseTableSchema.Name + "/" + baseName;
			SqlTrl tableObjectList = new SqlTrl( tableTrlLocation, Connection );
			tableObjectList.InvalidateCache();
			tableObjectList.Statement = statement;
			return tableObjectList;
		}



		//--------------------------------------------------------------------------------------
		public int CompareTo(object obj)
		{
			// Any argument that is not a CheckDataException, null included, throws
			// InvalidCastException.
			if(!(obj is CheckDataException))
				throw new InvalidCastException( "Sorting failed" );

			CheckDataException cexcptobj = (CheckDataException) obj;
			// Ordering is by ordinal only. Ordinals 2 and 5 give a negative result, so 2 sorts
			// first, and equal ordinals compare as 0.
			return m_Ordinal.CompareTo( cexcptobj.m_Ordinal );
		}

		//--------------------------------------------------------------------------------------
		private void OnCommonUpdated(object sender, EventArgs args)
		{
			// With no connection, handlers are not invoked at all.
			if( Connection == null )
				return;

			EventHandler eventHandler = (EventHandler) Events[ commonUpdatedEvent ];
			if( eventHandler != null )
				eventHandler( sender, args );
		}
	}
}
