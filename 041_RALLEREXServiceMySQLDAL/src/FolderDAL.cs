/*
 * Reads and changes folder records, folder shares and folder-to-object links through database
 * views, functions and stored procedures, all run through the inherited DBHelper. Read methods
 * select from views such as ui_get_all_folders and map columns by alias onto entities. Methods
 * that include the per-user flag columns must bind a userName, which defaults to the current
 * context user. Writes mostly call stored procedures with dictionaries of parameters, while
 * workbook folders and the second object-link method use plain inserts. A folder id of -1, and in
 * several methods any id of 0 or less, stands for "no folder": it becomes a null parent or matches
 * unassigned objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ToadBIIdentityService;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
	/// <summary>
	/// Function for manipulating FOLDER master and folder security info
	/// </summary>
	public class FolderDAL : BaseDAL, IFolderDAL, IConnectionInfo
	{
		private const string SQL_QUERY_COLUMNS = @"f.folder_id as FolderId, f.folder_name as FolderName, f.folder_parent as FolderParent, 
            f.is_secured as IsSecured, f.owner as Owner, f.created_at as CreatedAt, f.modified_by as ModifiedBy, f.modified_at as ModifiedAt, 
            f.visibility as Visibility, f.public_can_manage as CanManage, f.attribute as Attribute,
            ui_is_folder_user_visible(f.folder_id, @userName) as IsVisibility,
            ui_is_folder_user_manager(f.folder_id, @userName) as IsManager,
            ui_is_folder_user_publisher(f.folder_id, @userName) as IsPublisher";

		/// <summary>
		/// Builds an in-memory placeholder for objects with no folder link; it is never read from
		/// the database. Its id of -1 is the same sentinel that GetFolderObject and
		/// CheckFolderObjectNameExists treat as "no folder". It grants visibility and manager
		/// rights and carries an empty share list rather than null.
		/// </summary>
		public FolderEntity GetNoFolderAssigned()
		{
			var entity = new FolderEntity
			{
				FolderId = -1,
				FolderName = "No folder assigned",
				IsSecured = false,
				IsVisibility = true,
				IsManager = true,
				Visibility = "PRIVATE",
				CanManage = false,
                SharedWith = new List<Entity.Artifact.SharedMember>()
			};
			return entity;
		}

		/// <summary>
		/// Looks up one folder by id, with the flag columns computed for userName, or for the
		/// context user when userName is empty. Share members are loaded only if requested and a
		/// row was found. Unlike ListFolders, this does not check IsSecured or visibility first. A
		/// missing row leaves entity null, and it is returned as is.
		/// </summary>
		public FolderEntity GetSingle(int folderId, bool includeShareWith = false, string userName = "")
		{
			if (string.IsNullOrEmpty(userName))
			{
				userName = UserContext.Instance.UserName;
			}
			var entity = DBHelper.QueryOne<FolderEntity>(
				string.Format($@"select {SQL_QUERY_COLUMNS} from ui_get_all_folders f where f.folder_id = @folder_id"),
				new
				{
					folder_id = folderId,
					userName = userName
				}, useSpecialUser: UseSpecialUser);

			if (includeShareWith && entity != null)
			{
				entity.SharedWith = GetAllSharedWiths(entity.FolderId);
			}

			return entity;
		}

        /// <summary>
        /// Finds a folder by name within one parent. A parent id of 0 or less means top level, so
        /// the query tests folder_parent is null instead of comparing with the id. For example,
        /// ("Reports", 0) matches only a root folder named Reports, while ("Reports", 5) matches
        /// one under folder 5.
        /// </summary>
        public FolderEntity GetSingle(string folderName, int folderParentID = -1, string userName = "")
		{
			if (string.IsNullOrEmpty(userName))
			{
				userName = UserContext.Instance.UserName;
			}

            string sql = string.Empty;
			if (folderParentID <= 0)
            {
                sql = string.Format($@"select {SQL_QUERY_COLUMNS} from ui_get_all_folders f where f.folder_name = @folder_name and f.folder_parent is null");
                return DBHelper.QueryOne<FolderEntity>(sql, new
                        {
                            folder_name = folderName,
                            userName = userName
                        }, useSpecialUser: UseSpecialUser);
            }

            sql = string.Format($@"select {SQL_QUERY_COLUMNS} from ui_get_all_folders f where f.folder_name=@folder_name and f.folder_parent = @folder_parent");
			return DBHelper.QueryOne<FolderEntity>(sql, new
			{
				folder_name = folderName,
				folder_parent = folderParentID,
				userName = userName
			}, useSpecialUser: UseSpecialUser);
		}

		/// <summary>
		/// Finds the folder that holds the object named by database and object name, by joining
		/// folder rows to folder-object links. When no link exists, the placeholder from
		/// GetNoFolderAssigned is returned instead of null, so callers always get an entity.
		/// </summary>
		public FolderEntity GetSingle(string databaseName, string objectName, string userName = "")
		{
			if (string.IsNullOrEmpty(userName))
			{
				userName = UserContext.Instance.UserName;
			}

            var entity = DBHelper.QueryOne<FolderEntity>(
				string.Format($@"select {SQL_QUERY_COLUMNS} from ui_get_all_folders f, ui_get_folder_objects fo where fo.database_name = @database_name and fo.object_name=@object_name and fo.folder_id=f.folder_id"),
				new
                {
					database_name = databaseName,
                    object_name = objectName,
                    userName = userName
                }, useSpecialUser: UseSpecialUser);
            if (entity == null)
            {
                return GetNoFolderAssigned();
            }

            return entity;
        }

		/// <summary>
		/// We need a anonymous function because this function usually used to copy/update a object in the folder.
		/// When copy artifact in a folder, we need check the folder and the object.
		/// If we need recheck folder security access, this function will cause recursive call.
		/// </summary>
		/// <returns>The folder id.</returns>
		/// <param name="databaseName">Database name.</param>
		/// <param name="objectName">Object name.</param>
		public int GetFolderIdAnonymous(string databaseName, string objectName)
		{
			// Reads only the link view, binds no userName and omits the special-user flag, so no
			// per-user folder function is evaluated here.
			var sql = string.Format($@"select folder_objects.folder_id from ui_get_folder_objects folder_objects where folder_objects.database_name = @database_name and folder_objects.object_name = @object_name");
			var result = DBHelper.ExecuteScalar<int>(sql, new
			{
				database_name = databaseName,
                object_name = objectName
            });

			return result;
		}

		/// <summary>
		/// Lists every folder in the view, computing flags for the name UserContext gives for the
		/// UseSpecialUser setting. With includeShareWith, share members are attached afterwards,
		/// costing two extra queries per qualifying folder.
		/// </summary>
		public List<RALLEREXService.Entity.Folder.FolderEntity> ListFolders(bool includeShareWith = false)
		{
			string sql = string.Format($@"select {SQL_QUERY_COLUMNS} from ui_get_all_folders f");
			var resultFolders = DBHelper.Query<RALLEREXService.Entity.Folder.FolderEntity>(sql, new { userName = UserContext.GetUserName(UseSpecialUser) });

			if (includeShareWith)
			{
				SetSharedWithInformation(resultFolders);
			}

			return resultFolders;
		}

        /// <summary>
        /// Same columns as the other overload, but computed for an explicit user and without share
        /// members.
        /// </summary>
        public List<RALLEREXService.Entity.Folder.FolderEntity> ListFolders(string userName)
        {
            string sql = string.Format($@"select {SQL_QUERY_COLUMNS} from ui_get_all_folders f");
            return DBHelper.Query<RALLEREXService.Entity.Folder.FolderEntity>(sql, new { userName = userName });
        }

        private void SetSharedWithInformation(List<RALLEREXService.Entity.Folder.FolderEntity> listFolders)
		{
			foreach (var folder in listFolders)
			{
				// Only secured folders whose visibility is SHARED, compared case-insensitively,
				// get their members loaded; other folders keep whatever SharedWith the mapping
				// left.
				if (folder.IsSecured && folder.Visibility.EqualsIgnoreCase("SHARED"))
				{
					folder.SharedWith = GetAllSharedWiths(folder.FolderId);
				}
			}
		}

		/// <summary>
		/// Returns user shares followed by group shares for a folder. User rows fill UserName and
		/// group rows fill GroupName, and the group list is appended onto the user list, which
		/// becomes the result.
		/// </summary>
		public List<SharedMember> GetAllSharedWiths(int folderId)
		{
			string selectUserSql = @"SELECT shared_with as UserName, can_manage as CanManage, can_publish as CanPublish FROM ui_get_folder_shares fs where fs.folder_id = @folder_id";
			var users = DBHelper.Query<SharedMember>(selectUserSql, new { folder_id = folderId });

			string selectGroupSql = @"SELECT shared_with as GroupName, can_manage as CanManage, can_publish as CanPublish FROM ui_get_folder_groups fg where fg.folder_id  = @folder_id";
			var groups = DBHelper.Query<SharedMember>(selectGroupSql, new { folder_id = folderId });

			users.AddRange(groups);
			// CanManage and CanPublish are strings on SharedMember. Each is passed through
			// ToBoolean and back, so the result holds the bool's text form, "True" or "False",
			// whatever the database returned.
			foreach (var user in users)
			{
				user.CanManage = user.CanManage.ToBoolean().ToString();
				user.CanPublish = user.CanPublish.ToBoolean().ToString();
			}

			return users;
		}

		public List<FolderNameBase> ListSubFoldersName(int folderID)
		{
			// A folder id above 0 lists the children of that folder; 0 or less lists root folders
			// whose parent is null. Only names are returned.
			if (folderID > 0)
			{
				return DBHelper.Query<FolderNameBase>(@"select folder_name as FolderName from ui_get_all_folders where folder_parent = @folderParent",
					new
					{
						folderParent = folderID
					});
			}
			else
			{
				return DBHelper.Query<FolderNameBase>(@"select folder_name as FolderName from ui_get_all_folders where folder_parent is null");
			}
		}

		public List<ArtifactNameBase> ListRunningSnaopshot(string folderIDS)
		{
			string sql = $@"SELECT s.snapshot_name as ObjectName FROM hub_get_snapshots s 
                JOIN ui_get_folder_objects obj ON s.database_name = obj.database_name AND s.snapshot_name = obj.object_name
                WHERE s.status = 'running' and obj.folder_id in @folderIDS";

			// folderIDS is a comma-separated id string such as "3,8", turned into an int array for
			// the in-list. The result names snapshots with status running that are linked to any
			// of those folders.
			return DBHelper.Query<ArtifactNameBase>(sql, new { folderIDS = folderIDS.toIntArray(',') });
		}

		public int GetCountOfFolderObjects(string folderIDS)
		{
			var sql = @"select count(*) from ui_get_folder_objects where folder_id in @folderIDS";
			// Counts folder-object links across all listed folders, using the same comma-separated
			// id format.
			return DBHelper.ExecuteScalar<int>(sql, new { folderIDS = folderIDS.toIntArray(',') });
		}

		public List<ArtifactNameBase> ListObjectsLockedByOther(string folderIDS)
		{
			// Returns objects in the listed folders that carry a lock held by someone other than
			// the context user; unlocked objects are excluded by the not-null test.
			var sql = @"select obj.object_name as ObjectName, obj.display_name as DisplayName from hub_get_objects obj
                join ui_get_folder_objects uiObj on uiObj.database_name = obj.database_name and uiObj.object_name = obj.object_name
                where obj.locked_by is not null and obj.locked_by <> @userName and uiObj.folder_id in @folderIDS";

			return DBHelper.Query<ArtifactNameBase>(sql, new
			{
				userName = UserContext.Instance.UserName,
				folderIDS = folderIDS.toIntArray(',')
			});
		}

		public List<ArtifactNameBase> ListNotManageableObjects(string folderIDS)
		{
			// Returns objects in the listed folders for which hub_is_manager, called with a null
			// third argument, is false.
			var sql = @"select obj.object_name as ObjectName, obj.display_name as DisplayName from hub_get_objects obj
                join ui_get_folder_objects uiObj on uiObj.database_name = obj.database_name and uiObj.object_name = obj.object_name
                where not hub_is_manager(obj.database_name, obj.object_name, null) and uiObj.folder_id in @folderIDS";
			return DBHelper.Query<ArtifactNameBase>(sql, new { folderIDS = folderIDS.toIntArray(',') });
		}

		public List<ArtifactNameBase> ListObjects(string folderIDS)
		{
			var sql = @"select obj.database_name as DatabaseName, obj.object_name as ObjectName from hub_get_objects obj
                join ui_get_folder_objects uiObj on uiObj.database_name = obj.database_name and uiObj.object_name = obj.object_name
                where uiObj.folder_id in @folderIDS";
			return DBHelper.Query<ArtifactNameBase>(sql, new { folderIDS = folderIDS.toIntArray(',') });
		}

        /// <summary>
        /// Drops the folder through a stored procedure. MySQL error 1142 is replaced with a message
        /// about objects the caller cannot delete. Any other MySQL error is rethrown with a bare
        /// throw, so its stack trace is kept.
        /// </summary>
        public void DeleteFolder(int folderId)
        {
            try
            {
				Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("folder_id", folderId);
                DBHelper.CallStoredProcedure("ui_folder_drop", parameters);
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                if (ex.Number == 1142)
                {
                    throw new Exception("Unable to delete folder. The folder contains objects that you do not have rights to delete.");
                }
                throw;
            }
        }

        public bool IsSubFolderExists(int? folderParentID, string folderName)//-1表示没有父文件夹
        {
            // Only -1 is turned into a null parent here; other values, including 0 or null, go to
            // ui_sub_folder_exists unchanged.
            var parentFolderIdObj = folderParentID == -1 ? null : folderParentID;
            return DBHelper.ExecuteScalar<bool>($@"select ui_sub_folder_exists(@parentFolderId, @folderName)",
                new
                {
                    parentFolderId = parentFolderIdObj,
                    folderName = folderName
                });
        }

        public void CreateReadOnlyFolder(int folderParentID, string folderName)
        {
            var dictionaryParam = GetParameters(folderParentID, folderName);
            DBHelper.CallStoredProcedure("ui_folder_read_only_create", dictionaryParam);
            return;
        }

        public void CreateNormalFolder(int folderParentID, string folderName)
        {
            var dictionaryParam = GetParameters(folderParentID, folderName);
            DBHelper.CallStoredProcedure("ui_folder_create", dictionaryParam);
            return;
        }

        public void CreateSecuredFolder(int folderParentID, string folderName)
        {
            var dictionaryParam = GetParameters(folderParentID, folderName);
            DBHelper.CallStoredProcedure("ui_secured_folder_create", dictionaryParam);
            return;
        }

		/// <summary>
		/// Inserts a folder row directly, tagged with attribute Workbook. Owner is used both as
		/// owner and as modified_by, and both timestamps are set by sysdate(6). A null folder is
		/// ignored.
		/// </summary>
		public void CreateWorkbookFolder(FolderEntity folder)
		{
			if (folder == null)
				return;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("folderName", folder.FolderName);
			parameters.Add("folderParentID", folder.FolderParent);
			parameters.Add("isSecured", folder.IsSecured ? 1 : 0);
			parameters.Add("readonly", folder.Readonly ? 1 : 0);
			parameters.Add("loginUser", folder.Owner);
			parameters.Add("visibility", folder.Visibility);
			parameters.Add("publicCanManage", folder.CanManage ? 1 : 0);

			string insertSql = @"INSERT INTO ui_folders(folder_name, folder_parent, is_secured, read_only, owner, created_at, modified_by, modified_at, attribute, visibility, public_can_manage) 
            VALUES(@folderName, @folderParentID, @isSecured, @readonly, @loginUser, sysdate(6), @loginUser, sysdate(6), 'Workbook', @visibility, @publicCanManage);";
			DBHelper.Execute(insertSql, parameters);

			// For a secured folder, a procedure then adds the owner to the share list. It
			// identifies the new folder by parent and name, so it must run after the insert.
			// GetParameters passes a parent of 0 or less as null here.
			if (folder.IsSecured)
            {
                var otherParameters = GetParameters(folder.FolderParent, folder.FolderName);
                DBHelper.CallStoredProcedure("hub_information_schema.ui_add_secured_folder_owner_in_share_with", otherParameters);
            }
		}

		/// <summary>
		/// Builds the folder_name and folder_parent parameters used by the create procedures and by
		/// the secured-owner step. A parent of 0 or less becomes DBNull, so the folder sits at top
		/// level: (0, "Q1") gives a null parent, while (12, "Q1") gives 12.
		/// </summary>
		private Dictionary<string, object> GetParameters(int folderParentID, string folderName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("folder_name", folderName);

			if (folderParentID <= 0)
			{
				parameters.Add("folder_parent", DBNull.Value);
			}
			else
			{
				parameters.Add("folder_parent", folderParentID);
			}
            return parameters;
		}

        public void RenameFolder(int folderId, string newFolderName)
        {
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("folder_id", folderId);
			parameters.Add("folder_name", newFolderName);
			DBHelper.CallStoredProcedure("ui_folder_rename", parameters);
        }

        public void MoveFolder(int folderId, int parentFolderId)
        {
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("folder_id", folderId);

			// A parent of 0 or less moves the folder to the top level by passing a null parent.
			if (parentFolderId <= 0)
			{
				parameters.Add("folder_parent", DBNull.Value);
			}
			else
			{
				parameters.Add("folder_parent", parentFolderId);
			}

			DBHelper.CallStoredProcedure("ui_folder_move", parameters);
		}

		public FolderCreationType GetUserOfFolderCreationType()
		{
			// Reads both creation rights in one row from parameterless database functions; no user
			// name is bound here.
			var sql = @"select ui_can_create_non_secured_folder() as AllowCreateNonSecuredFolders, ui_can_create_secured_folder() as AllowCreateSecuredFolders;";
			var queryAllowCreationType = DBHelper.QueryOne<FolderCreationType>(sql, null);
			return queryAllowCreationType;
		}

        /// <summary>
        /// Sets the folder's visibility and whether the public can manage it through
        /// ui_share_folder; individual members are changed by the ShareFolder methods.
        /// </summary>
        public void UpdatePermissionBaseInfo(int folderId, string visibility, bool canManage)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("folder_id", folderId);
            parameters.Add("visibility", visibility);
            parameters.Add("public_can_manage", canManage);
            DBHelper.CallStoredProcedure("ui_share_folder", parameters);
            return;
        }

		public void ShareFolderAddMember(int folderId, SharedMember member)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("folder_id", folderId);
			parameters.Add("can_manage", member.CanManage.ToBoolean());
			parameters.Add("can_publish", member.CanPublish.ToBoolean());
            // isUser picks both the name sent as shared_with and the procedure, so a group member
            // sends GroupName to the group procedure. The flag strings are converted with
            // ToBoolean before binding.
            parameters.Add("shared_with", member.isUser ? member.UserName : member.GroupName);
            string procName = member.isUser ? "ui_share_folder_add_user" : "ui_share_folder_add_group";
            DBHelper.CallStoredProcedure(procName, parameters);
        }

		public void ShareFolderRemoveUser(int folderId, string userName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("folder_id", folderId);
			parameters.Add("shared_with", userName);
			DBHelper.CallStoredProcedure("ui_share_folder_remove_user", parameters);
		}

		public void ShareFolderRemoveGroup(int folderId, string groupName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("folder_id", folderId);
			parameters.Add("shared_with", groupName);
			DBHelper.CallStoredProcedure("ui_share_folder_remove_group", parameters);
		}

		/// <summary>
		/// Links an object to a folder through a procedure, sending a folder id of 0 or less as
		/// null. A null artifact is ignored.
		/// </summary>
		public void AddFolderObject(int folderId, ArtifactKey artifact)
		{
			if (artifact == null)
				return;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("folder_id", folderId <= 0 ? (object)DBNull.Value : folderId);
			parameters.Add("database_name", artifact.DatabaseName);
			parameters.Add("object_name", artifact.ObjectName);

			DBHelper.CallStoredProcedure("ui_folder_add_object", parameters);
		}

		/// <summary>
		/// Inserts the link row directly rather than through the procedure. The folder id is passed
		/// unchanged, with no mapping of 0 or less to null.
		/// </summary>
		public void AddFolderObject2(int folderId, ArtifactKey artifact)
		{
			if (artifact == null)
				return;

			string sql = "INSERT INTO ui_folder_object(folder_id, database_name, object_name) VALUES (@folder_id, @database_name, @object_name);";
			var parameters = new Dictionary<string, object>()
			{
				["@folder_id"] = folderId,
				["@database_name"] = artifact.DatabaseName,
				["@object_name"] = artifact.ObjectName
			};

			DBHelper.Execute(sql, parameters);
		}

		public List<FolderEntity> ListSimpleFolders()
		{
			// The parameterless overload passes this instance as the connection info.
			return ListSimpleFolders(this);
		}

		public List<FolderEntity> ListSimpleFolders(IConnectionInfo dal)
		{
			// Selects only id, name, parent, secured flag and owner, so no userName is needed and
			// the per-user flag properties are not filled.
			string sql = @"select f.folder_id as FolderId, f.folder_name as FolderName, f.folder_parent as FolderParent, f.is_secured as IsSecured, f.owner as Owner from ui_get_all_folders f";
			return DBHelper.Query<FolderEntity>(sql, null);
		}

		public bool CheckFolderObjectNameExists(int folderId, string objectType, string objectName)
		{
			var sql = "SELECT hub_information_schema.ui_folder_object_name_exists(@folderId, @objectType, @objectName)";
			// A folder id of -1 becomes null before the database function is called; other ids are
			// passed as is.
			return DBHelper.ExecuteScalar<bool>(sql, new
			{
				folderId = folderId == -1 ? (int?)null : folderId,
				objectType = objectType,
				objectName = objectName
			});
		}

		public ArtifactKey GetFolderObject(string objectType, string objectName, int folderId = -1)
		{
			// Nees to use the display_name as a key to query folder object
			// Why hasn't checked the security right, the reason is that when a sessions open a dashboard, other session can 
			// drag this dashboard from the public folder into another secured folder, we cannot make sure the access right, so we do not check it.
			string sql = @"SELECT o.database_name as DatabaseName, o.object_name as ObjectName, o.object_type as ObjectType FROM hub_objects o
            WHERE o.object_type = @objectType
            AND @objectName = IFNULL(o.display_name, o.object_name)
            AND((o.database_name, o.object_name) IN(
                SELECT fo.database_name, fo.object_name
                FROM ui_folder_object fo
                WHERE fo.folder_id = @folderId
            ) OR(
                @folderId = @noAssignedFolderId AND NOT EXISTS(SELECT f.folder_id FROM ui_folder_object f 
                WHERE f.database_name = o.database_name AND f.object_name = o.object_name)
            )); ";

			// noAssignedFolderId is -1, so with a folderId of -1 the second branch selects objects
			// that have no folder link at all; with any other id, only objects linked to that
			// folder match. The name is compared with display_name, falling back to object_name
			// when display_name is null.
			ArtifactKey entity = DBHelper.QueryOne<ArtifactKey>(sql, new
			{
				folderId = folderId,
				objectType = objectType,
				objectName = objectName,
				noAssignedFolderId = -1
			}, useSpecialUser: true);

			return entity;
		}
	}
}
