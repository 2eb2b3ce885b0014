using System.Collections.Generic;
using System.Data;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using CNSPLProgress = DorleRia.Schema.Common.Pl.CNSPLProgress;
namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Class used for filtering on the objects to migrate. 
	/// Stored as CompareParams.filter for further serialization
	/// </summary>
	public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
	{
		/// <summary>
		/// Builds a list of NodeIds of User objects
		/// </summary>
		/// <param name="dr">iDataReader</param>
		/// <param name="ilist">hashset</param>
		/// <summary>
		/// Calls the action for each column of the user list query that holds a user name.
		/// </summary>
		private static void PutIdsList( System.Action<string> put )
		{
			put( "GRANTEE" );
		}

		private void PutIdsList( IDataReader dr, HashSet<NodeId> ilist )
		{
			PutIdsList( delegate( string field )
						{
							string text = dr[field] as string;
							if( string.IsNullOrEmpty(text) )
								return;
							NodeId nodeId = NodeId.Create( text, SQLObject.User, null );
							ilist.Add( nodeId );
						} );
		}
	}	//CNS2FilterComponent


	/// <summary>
	/// Supports <see cref="CNS2FilterComponent"/> object and <see cref="CNS2DDLFilterComponent"/> object
	/// </summary>
	[System.Serializable]
	[System.Runtime.Serialization.KnownType( typeof( CNS2FilterComponent ) )]
	[System.Runtime.Serialization.KnownType( typeof( CNS2DDLFilterComponent ) )]
	public abstract class CNS2FilterComponentBase
	{  
		/// <summary>
		/// Serialize object
		/// </summary>
		/// <param name="file">file name for save</param>
		/// <param name="component">object for serialization</param>
		protected void SaveInternal( string file, IFilterComponent component )
		{
			var componentSerializer = new CNS2FilterComponentSerializer();
			componentSerializer.Save( file, component, BeforeSerilization );
		}//SaveInternal

		/// <summary>
		/// Deserializes object
		/// </summary>
		/// <param name="file">file name for load</param>
		/// <returns><see cref="IFilterComponent"/></returns>
		protected IFilterComponent LoadInternal( string file )
		{
			var componentSerializer = new CNS2FilterComponentSerializer();
			return componentSerializer.Load( file );
		}//LoadInternal

		/// <summary>
		/// Action executed before serialization
		/// </summary>
		public abstract void BeforeSerilization();

		/// <summary>
		/// Gets list of Ids of checked objects for source connection
		/// </summary>
		/// <returns>List of Ids of checked objects for source connection</returns>
		public abstract List<NodeId> GetCheckedIDsListSource( bool extendedMode );
		/// <summary>
		/// Gets list of Ids of checked objects for target connection
		/// </summary>
		/// <returns>List of Ids of checked objects for target connection</returns>		
		public IList<NodeId> GetCheckedIDsListTarget( bool extendedMode )
		{
			IList<NodeId> selectedItems = GetCheckedIDsListSource( extendedMode );
			if( selectedItems == null )
				return null;

			IList<NodeId> ret = new List<NodeId>( selectedItems.Count );

			foreach( NodeId item in selectedItems )
			{
				switch( item.Type )
				{
					case SQLObject.User :
						NodeId id = null;
						if(m_iRootMngr.DBType == DBInd.DB2iSeries)
						{
							NodeId schema = NodeId.Create(item.Parent.Name, SQLObject.Library, null);
							NodeId user = NodeId.Create(item.Current.Name, SQLObject.User, null);
							id = NodeId.Create(
								NodeId.Create(m_iRootMngr.Mapper.GetMappedOrEqual(schema,null).Name, SQLObject.Library, null),
								NodeId.Create(m_iRootMngr.Mapper.GetMappedOrEqual(user,null).Name, SQLObject.User, null)
							);
							if (!ret.Contains(id))
								ret.Add(id);
						}
						else
						{
							foreach (var n in m_iRootMngr.Mapper.GetAllDistinctMappings( item ))
								ret.Add(MapSchemaToTarget( n, SQLObject.Library ));
							ret.Add(MapSchemaToTarget(item, SQLObject.Library ));
						}
						break;

					case SQLObject.Library:
						var nodeIdSchema =  m_iRootMngr.Mapper.GetMappedOrEqual( item, null );
						ret.Add( nodeIdSchema );
						break;

					case SQLObject.UDT:
						var nodeIdUdt =  m_iRootMngr.Mapper.GetMappedOrEqual( item, null );
						ret.Add( nodeIdUdt );
						break;

					default:
						ret.Add(MapSchemaToTarget( item, SQLObject.Schema ));
						break;
				}
			}
			return ret;
		}//GetCheckedIDsListTarget

		protected NodeId MapSchemaToTarget( NodeId iSource, SQLObject parentType )
		{
			return m_iRootMngr.Mapper.GetMappedOrEqual( iSource, null );
		}//MapSchemaToTarget

		/// <summary>
		/// Collection of filters on objects for migration
		/// </summary>
		[field: System.NonSerialized]
		protected System.Collections.Generic.ICollection<IFilterColumn> m_icollFilterColumns =
			new System.Collections.Generic.List<IFilterColumn>();

		/// <summary>
		/// Sets and gets list of selected items
		/// </summary>
		public List<NodeId> SelectedItems
		{
			get { return m_SelectedItems; }
			set { m_SelectedItems = value; }
		}//SelectedItems

		/// <summary>
		/// Sets and gets default WHERE filter string
		/// </summary>
		public string DefaultFilterString
		{
			get { return m_sDefaultFilterString; }
			set { m_sDefaultFilterString = value; }
		}//DefaultFilterString

		/// <summary>
		/// Collection of column filters on objects for migration
		/// </summary>
		public System.Collections.Generic.ICollection<IFilterColumn> FilterColumnCollection
		{
			get { return m_icollFilterColumns; }
		}//FilterColumnCollection

		/// <summary>
		/// Sets and gets WHERE filter string
		/// </summary>
		public string FilterString
		{
			get { return m_sFilterString; }
			set { m_sFilterString = value; }
		}//FilterString

		/// <summary>
		/// Child objects in table.
		/// </summary>
		public ReferencesKindInd DependenciesKind
		{
			get { return m_indDependenciesKind; }
			set { m_indDependenciesKind = value; }
		}//DependenciesKind

		/// <summary>
		/// Multiple objects in table.
		/// </summary>
		public bool Multiple
		{
			get { return m_Multiple; }
			set { m_Multiple = value; }
		}

        [System.Obsolete]
		public bool IncludeDependencies
		{
			get { return m_IncludeDependencies; }
			set { m_IncludeDependencies = value; }
		}//IncludeDependencies

        [System.Obsolete]
		public bool DefaultIncludeDependencies
		{
			get { return m_DefaultIncludeDependencies; }
			set { m_DefaultIncludeDependencies = value; }
		}//DefaultIncludeDependencies

		public MigrateStatiscticType Statistic
		{
			get { return m_bIncludeStatistic; }
			set { m_bIncludeStatistic = value; }
		}//Statistic

		public bool MigrateStructure
		{
			get { return m_bMigrateStructure; }
			set { m_bMigrateStructure = value; }
		}
		
		public bool MigrateData
		{
			get { return m_bMigrateData; }
			set { m_bMigrateData = value; }
		}

		/// <summary>
		/// Default child objects in table
		/// </summary>
		public ReferencesKindInd DefaultDependenciesKind
		{
			get { return m_bDefaultIncludeDependencies; }
			set { m_bDefaultIncludeDependencies = value; }
		}//DefaultDependenciesKind

		/// <summary>
		/// Default aggregate expression
		/// </summary>
		public bool DefaultIncludeStatistic
		{
			get { return m_bDefaultIncludeStatistic; }
			set { m_bDefaultIncludeStatistic = value; }
		}//DefaultIncludeStatistic

		public bool DefaultMigrateData
		{
			get { return m_bDefaultMigrateData; }
			set { m_bDefaultMigrateData = value; }
		}//DefaultMigrateData
		
		public bool DefaultMigrateStructure
		{
			get { return m_bDefaultMigrateStructure; }
			set { m_bDefaultMigrateStructure = value; }
		}//DefaultMigrateStructure

		/// <summary>
		/// Sets and gets database schema class
		/// </summary>
		public ICNSRootManager RootManager
		{
			get { return m_iRootMngr; }
			set { m_iRootMngr = value; }
		}//RootManager
		
		#region icsmComponent

		/// <summary>
		/// Flag that load aborting
		/// </summary>
		public bool IsAbortingLoad { get; set; }

		#endregion	//icsmComponent


		public virtual CNS2Database GetRoutinesOnSource( List<NodeId> routineIds )
		{
			using (var finder = new CNS2RoutineFinder(RootManager.ServerFirst.Connection.Parameters))
			{
				return finder.GetRoutines(routineIds);
			}
		}

		public CNS2Database GetRoutinesOnTarget( List<NodeId> routineIds )
		{
			using (var finder = new CNS2RoutineFinder(RootManager.ServerForExecute.Connection.Parameters))
			{
				return finder.GetRoutines(routineIds);
			}
		}

		public CNS2Database GetRoutinesInSchemasOnTarget( List<NodeId> schemas )
		{
			using (var finder = new CNS2RoutineFinder(RootManager.ServerForExecute.Connection.Parameters))
			{
				return finder.GetRoutinesInSchemas(schemas);
			}
		}

		#region protected fields

		protected List<NodeId> m_SelectedItems;
		[System.NonSerialized]
		protected ICNSRootManager m_iRootMngr;
		[System.NonSerialized]
		protected string m_sDefaultFilterString;
		protected string m_sFilterString;
		protected ReferencesKindInd m_indDependenciesKind;
		protected bool m_Multiple;
		protected MigrateStatiscticType m_bIncludeStatistic;
		protected bool m_bMigrateData;
		protected bool m_bMigrateStructure;
		[System.NonSerialized]
		protected bool m_bDefaultIncludeStatistic;
		[System.NonSerialized]
		protected bool m_bDefaultMigrateData;
		[System.NonSerialized]
		private bool m_IncludeDependencies;
		[System.NonSerialized]
		private bool m_DefaultIncludeDependencies;
		[System.NonSerialized]
		protected ReferencesKindInd m_bDefaultIncludeDependencies = ReferencesKindInd.LocalObjects;
		[System.NonSerialized]
		protected bool m_bDefaultMigrateStructure = true;
		#endregion	//protected fields
	}	//CNS2FilterComponentBase
}	//DorleRia.Schema.DB2.DBModel
