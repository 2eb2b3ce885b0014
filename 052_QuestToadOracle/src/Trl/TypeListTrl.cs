/*
 * Builds the top-level folder list of object types for an Oracle connection. GetTrls picks one of
 * five fixed child lists based on the server major version and whether the analysts application is
 * running; for version 10 only, it also checks whether the connection is DBA. Each child is a new
 * list object that shares this connection, with its location formed from this Location plus a type
 * key. The folder reports its name through Global.GetString and says it is outside any schema,
 * with no parent description or subfolder.
 */
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Map;

namespace Quest.Toad.Oracle.Trl
{
	/// <summary>
	/// Holds no state beyond what BaseTrl keeps; every GetTrls call builds fresh child objects
	/// instead of reusing earlier ones.
	/// </summary>
	public sealed class TypeListTrl : BaseTrl, ITrlList, ITrlType
	{

		public TypeListTrl( string trl, Connection conn )
			: base( trl, conn )
		{
		}

		// ITrl implementation
		public override string Name
		{
			// The name is looked up through Global.GetString with the key Types rather than
			// returned as a literal.
			get { return Global.GetString( "Types" ); }
		}

		/// <summary>
		/// The analysts-application check runs before the DBA check, so on version 10 a DBA session
		/// in the analysts application still gets the short list. Type keys are concatenated
		/// directly onto Location, so a Location of X gives XTABLE; any separator has to end
		/// Location already for the key to form its own segment.
		/// </summary>
		public TrlCollection GetTrls()
		{
			// The cast throws InvalidCastException if Connection is not an OracleToadConnection;
			// the cast is needed to reach Version and IsDba.
			OracleToadConnection conn = (OracleToadConnection)Connection;

			DatabaseVersion version = conn.Version;
			// Only major version 10 takes this branch. For example, 9 or 11 fall to the else
			// branch, whose lists have no recycle-bin folders.
			if ( version.Major == 10 )
			{
				// Includes all the folders from the other versions
				if ( MapValidation.IsAnalystsApp() )
				{
					// Eleven folders, with no index, sequence, directory, recycle-bin,
					// materialized-view-log or user-defined-type folder.
					return new TrlCollection(
						new Tables.TableListTrl( Location + "TABLE", Connection ),								// Folder
						new Views.ViewListTrl( Location + "VIEW", Connection ),									// Folder
						new Triggers.TriggerListTrl( Location + "TRIGGER", Connection ),						// Folder
						new Users.SchemaListTrl( Location + "SCHEMA", Connection ),								// Folder
						new Procedures.ProcedureListTrl( Location + "PROCEDURE", Connection ),					// Folder
						new Procedures.FunctionListTrl( Location + "FUNCTION", Connection ),					// Folder
						new Procedures.PackageListTrl( Location + "PACKAGE", Connection ),						// Folder
						new DBLinks.DBLinkListTrl( Location + "DATABASELINK", Connection ),						// Folder
						new Synonyms.PublicSynonymListTrl( Location + "PUBLICSYNONYM", Connection ),			// Folder
						new Synonyms.SynonymListTrl( Location + "SYNONYM", Connection ),						// Folder
						new MaterializedViews.MaterializedViewListTrl( Location + "MATERIALIZEDVIEW", Connection )	// Folder
					);
				}

				else if ( conn.IsDba )
				{
					// Eighteen folders; this is the only list with RECYCLEBINDBA next to the
					// per-user RECYCLEBIN.
					return new TrlCollection(
						new Tables.TableListTrl( Location + "TABLE", Connection ),								// Folder
						new Views.ViewListTrl( Location + "VIEW", Connection ),									// Folder
						new Indexes.IndexListTrl( Location + "INDEX", Connection ),								// Folder
						new Sequences.SequenceListTrl( Location + "SEQUENCES", Connection ),					// Folder
						new Triggers.TriggerListTrl( Location + "TRIGGER", Connection ),						// Folder
						new Users.SchemaListTrl( Location + "SCHEMA", Connection ),								// Folder
						new Procedures.ProcedureListTrl( Location + "PROCEDURE", Connection ),					// Folder
						new Procedures.FunctionListTrl( Location + "FUNCTION", Connection ),					// Folder
						new Procedures.PackageListTrl( Location + "PACKAGE", Connection ),						// Folder
						new Synonyms.PublicSynonymListTrl( Location + "PUBLICSYNONYM", Connection ),			// Folder
						new Synonyms.SynonymListTrl( Location + "SYNONYM", Connection ),						// Folder
						new Directories.DirectoryListTrl( Location + "DIRECTORY", Connection ),					// Folder
						new DBLinks.DBLinkListTrl( Location + "DATABASELINK", Connection ),						// Folder
						new RecycleBin.RecyclebinUserListTrl( Location + "RECYCLEBIN", Connection ),			// Folder
						new RecycleBin.RecycleBinDbaListTrl( Location + "RECYCLEBINDBA", Connection ),			// Folder
						new MaterializedViews.MaterializedViewListTrl( Location + "MATERIALIZEDVIEW", Connection ),	// Folder
						new MaterializedViewLogs.MaterializedViewLogListTrl( Location + "MATERIALIZEDVIEWLOG", Connection ),	// Folder
						new UserDefinedTypes.UserDefinedTypesListTrl( Location + "USERDEFINEDTYPE", Connection )	// Folder
					);
				}
				else
				{
					// Seventeen folders: the DBA list without RECYCLEBINDBA.
					return new TrlCollection(
						new Tables.TableListTrl( Location + "TABLE", Connection ),								// Folder
						new Views.ViewListTrl( Location + "VIEW", Connection ),									// Folder
						new Indexes.IndexListTrl( Location + "INDEX", Connection ),								// Folder
						new Sequences.SequenceListTrl( Location + "SEQUENCES", Connection ),					// Folder
						new Triggers.TriggerListTrl( Location + "TRIGGER", Connection ),						// Folder
						new Users.SchemaListTrl( Location + "SCHEMA", Connection ),								// Folder
						new Procedures.ProcedureListTrl( Location + "PROCEDURE", Connection ),					// Folder
						new Procedures.FunctionListTrl( Location + "FUNCTION", Connection ),					// Folder
						new Procedures.PackageListTrl( Location + "PACKAGE", Connection ),						// Folder
						new Synonyms.PublicSynonymListTrl( Location + "PUBLICSYNONYM", Connection ),			// Folder
						new Synonyms.SynonymListTrl( Location + "SYNONYM", Connection ),						// Folder
						new Directories.DirectoryListTrl( Location + "DIRECTORY", Connection ),					// Folder
						new DBLinks.DBLinkListTrl( Location + "DATABASELINK", Connection ),						// Folder
						new RecycleBin.RecyclebinUserListTrl( Location + "RECYCLEBIN", Connection ),			// Folder
						new MaterializedViews.MaterializedViewListTrl( Location + "MATERIALIZEDVIEW", Connection ),	// Folder
						new MaterializedViewLogs.MaterializedViewLogListTrl( Location + "MATERIALIZEDVIEWLOG", Connection ),	// Folder
						new UserDefinedTypes.UserDefinedTypesListTrl( Location + "USERDEFINEDTYPE", Connection )	// Folder
					);
				}
			}

			else
			{
				// Outside version 10, IsDba is not consulted, so DBA and non-DBA sessions get the
				// same list.
				if ( MapValidation.IsAnalystsApp() )
				{
					// The same eleven folders as the version 10 analysts list.
					return new TrlCollection(
						new Tables.TableListTrl( Location + "TABLE", Connection ),								// Folder
						new Views.ViewListTrl( Location + "VIEW", Connection ),									// Folder
						new Triggers.TriggerListTrl( Location + "TRIGGER", Connection ),						// Folder
						new Users.SchemaListTrl( Location + "SCHEMA", Connection ),								// Folder
						new Procedures.ProcedureListTrl( Location + "PROCEDURE", Connection ),					// Folder
						new Procedures.FunctionListTrl( Location + "FUNCTION", Connection ),					// Folder
						new Procedures.PackageListTrl( Location + "PACKAGE", Connection ),						// Folder
						new DBLinks.DBLinkListTrl( Location + "DATABASELINK", Connection ),						// Folder
						new Synonyms.PublicSynonymListTrl( Location + "PUBLICSYNONYM", Connection ),			// Folder
						new Synonyms.SynonymListTrl( Location + "SYNONYM", Connection ),						// Folder
						new MaterializedViews.MaterializedViewListTrl( Location + "MATERIALIZEDVIEW", Connection )	// Folder
					);
				}
				else
				{
					// Sixteen folders: the version 10 non-DBA list without RECYCLEBIN.
					return new TrlCollection(
						new Tables.TableListTrl( Location + "TABLE", Connection ),								// Folder
						new Views.ViewListTrl( Location + "VIEW", Connection ),									// Folder
						new Indexes.IndexListTrl( Location + "INDEX", Connection ),								// Folder
						new Sequences.SequenceListTrl( Location + "SEQUENCES", Connection ),					// Folder
						new Triggers.TriggerListTrl( Location + "TRIGGER", Connection ),						// Folder
						new Users.SchemaListTrl( Location + "SCHEMA", Connection ),								// Folder
						new Procedures.ProcedureListTrl( Location + "PROCEDURE", Connection ),					// Folder
						new Procedures.FunctionListTrl( Location + "FUNCTION", Connection ),					// Folder
						new Procedures.PackageListTrl( Location + "PACKAGE", Connection ),						// Folder
						new Synonyms.PublicSynonymListTrl( Location + "PUBLICSYNONYM", Connection ),			// Folder
						new Synonyms.SynonymListTrl( Location + "SYNONYM", Connection ),						// Folder
						new Directories.DirectoryListTrl( Location + "DIRECTORY", Connection ),					// Folder
						new DBLinks.DBLinkListTrl( Location + "DATABASELINK", Connection ),						// Folder
						new MaterializedViews.MaterializedViewListTrl( Location + "MATERIALIZEDVIEW", Connection ),	// Folder
						new MaterializedViewLogs.MaterializedViewLogListTrl( Location + "MATERIALIZEDVIEWLOG", Connection ),	// Folder
						new UserDefinedTypes.UserDefinedTypesListTrl( Location + "USERDEFINEDTYPE", Connection )	// Folder
					);
				}
			}
		}

		/// <summary>
		/// Always false, so this folder is treated as standing outside any schema.
		/// </summary>
		public bool InSchema
		{
			get { return false; }
		}

		public string ParentDescription
		{
			// Returns null rather than an empty string, so callers must handle a missing
			// description.
			get { return null; }
		}

		public string SubFolder
		{
			// Returns null, meaning no subfolder is given for this folder.
			get { return null; }
		}
	}
}
