/*
 * Reads and maintains user groups and their membership. Reads query the hub_get_groups view with a
 * fixed column list, and the filtered listing builds its SQL from small helpers that each add to
 * one shared parameter dictionary. Creation, deletion and membership changes go through stored
 * procedures, with one call per member. Owner changes update hub_groups directly.
 */
using System.Collections.Generic;
using ToadBIIdentityService;
using RALLEREXService.Entity.Group;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
	public class GroupDAL: BaseDAL, IGroupDAL, IConnectionInfo
	{
		/// <summary>
		/// Column list used by the filtered listing; GetSingle and the parameterless ListGroups
		/// spell out the same columns inline.
		/// </summary>
		private const string SQL_QUERY_COLUMNS = @"hg.groupname as GroupName, hg.fullname as Fullname, hg.email as Email, hg.win_domain as WinDomain, hg.description as Description, hg.notes as Notes, hg.owner as Owner";
		public GroupBase GetSingle(string groupName)
		{
			string sql = "select hg.groupname as GroupName, hg.fullname as Fullname, hg.email as Email, hg.win_domain as WinDomain, hg.description as Description, hg.notes as Notes, hg.owner as Owner from hub_get_groups hg where groupname = @groupname";

			return DBHelper.QueryOne<GroupBase>(sql, new { groupname = groupName });
		}

		public List<GroupBase> ListGroups()
		{
			string sql = "select hg.groupname as GroupName, hg.fullname as Fullname, hg.email as Email, hg.win_domain as WinDomain, hg.description as Description, hg.notes as Notes, hg.owner as Owner from hub_get_groups hg";

			return DBHelper.Query<GroupBase>(sql);
		}

		/// <summary>
		/// Both helpers write into the same dictionary, so every parameter name they place in the
		/// SQL is bound by the single query call. ContainCurUser is 1 for groups holding
		/// queryParams.UserName and 0 otherwise.
		/// </summary>
		public List<GroupBase> ListGroups(ListGroupParams queryParams)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			string containCurUserSql = GetContainCurUserSql(queryParams, parameters);
			string whereSql = GetWhereSql(queryParams, parameters);
			string sql = $"select {SQL_QUERY_COLUMNS},{containCurUserSql} as ContainCurUser from hub_get_groups hg {whereSql}";
			return DBHelper.Query<GroupBase>(sql, parameters);
		}

		public void CreateOrUpdate(GroupEntity entity)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("groupname", entity.GroupName);
			parameters.Add("fullname", entity.FullName);
			parameters.Add("email", entity.Email);
			parameters.Add("win_domain", entity.WinDomain);
			parameters.Add("description", entity.Description);
			parameters.Add("notes", entity.Notes);
			DBHelper.CallStoredProcedure("hub_create_group", parameters);
		}

		public void Delete(string groupName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Clear();
			parameters.Add("groupname", groupName);
			DBHelper.CallStoredProcedure("hub_drop_group", parameters);
		}

		/// <summary>
		/// Counts other groups, excluding groupName itself, that already use fullName, and returns
		/// that count read as a bool.
		/// </summary>
		public bool CheckDuplicateFullname(string groupName, string fullName)
		{
			string sql = "select count(*) from hub_get_groups where groupname != @groupname and fullname = @fullname";
			return DBHelper.ExecuteScalar<bool>(sql, new
			{
				groupname = groupName,
				fullname = fullName
			});
		}

		/// <summary>
		/// Adds each listed user with a separate procedure call; an empty list makes no calls.
		/// </summary>
		public void CreateGroupMembers(GroupMembers members)
		{
			foreach (var user in members.Members)
			{
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Clear();
				parameters.Add("groupname", members.GroupName);
				parameters.Add("username", user);
				DBHelper.CallStoredProcedure("hub_group_user_add", parameters);
			}
		}

		public void DeleteGroupMembers(GroupMembers members)
		{
			foreach (var user in members.Members)
			{
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Clear();
				parameters.Add("groupname", members.GroupName);
				parameters.Add("username", user);
				DBHelper.CallStoredProcedure("hub_group_user_remove", parameters);
			}
		}

        /// <summary>
        /// Updates the owner directly and records the context user and the current time as the
        /// modifier, using the UseRallerexAppserverUser setting for the connection.
        /// </summary>
        public void ChangeGroupOwner(string groupName, string groupOwner)
        {
            string sql = "update hub_groups set owner=@groupOwner, modified_by=@modifiedBy, modified_at=now() where groupname=@groupName;";
            DBHelper.Execute(sql, new
            {
                groupName = groupName,
                groupOwner = groupOwner,
                modifiedBy = UserContext.Instance.UserName
            }, UseRallerexAppserverUser);
        }

		/// <summary>
		/// With no UserName the expression is the literal 0, so every row reports not containing
		/// the user and no parameter is added. Otherwise a correlated subquery yields 1 for a
		/// membership row, and IFNULL turns a missing row into 0.
		/// </summary>
		private string GetContainCurUserSql(ListGroupParams queryParams, Dictionary<string, object> parameters)
		{
            if (string.IsNullOrEmpty(queryParams.UserName))
            {
                return "0";
            }

			parameters["curUserName"] = queryParams.UserName;
			return "IFNULL((select 1 from hub_get_group_users hgu where hgu.groupname = hg.groupname and username = @curUserName),0)";
		}

		private string GetWhereSql(ListGroupParams queryParams, Dictionary<string, object> parameters)
		{
			string sql = $"where 1=1";
			if (!string.IsNullOrEmpty(queryParams.Owner))
			{
				sql += " and hg.owner = @owner";
				parameters["owner"] = queryParams.Owner;
			}

			int index = 0;
            foreach (var member in queryParams.Members)
			{
				string parameterName = "member" + index;
				sql += $" and exists(select * from hub_get_group_users hgu where hgu.groupname = hg.groupname and hgu.username = @{parameterName})";
				parameters[parameterName] = member;
				index++;
			}
			return sql;
		}
	}
}
