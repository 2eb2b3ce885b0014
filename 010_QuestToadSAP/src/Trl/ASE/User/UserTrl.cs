/*
 * Represents one database user. It builds the user's tabs, permission views, add script and drop
 * script. The constructor keeps the optional UserData. LoginName falls back to the user name, and
 * both feed the sp_adduser script in Source, which RecreateSource returns unchanged. Each
 * permission property builds a new SybaseShowTrl through UserInfoTab on every read. GetDropSql
 * chooses its statement according to the connection's provider.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Table;
using Quest.Toad.Util;

using Quest.Toad.SAP.LiveCache;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.ASE.User
{

	public sealed class UserTrl : BaseDatabaseObjectTrl, ITrlDrop, ITrlSource
	{
		/// <summary>
		/// Stays null unless the constructor received a UserData instance. Source reads it to
		/// decide whether to add the group argument.
		/// </summary>
		UserData userData;

		public UserTrl(string database,string userName, object userData, IConnection conn):base(TrlStrings.CreateNewStringTrl(typeof(UserTrl), database, userName, null, userData, conn), conn)

		{
			
			// A UserData passed as any other type is ignored here, and the field stays null.
			if ( userData != null && userData is UserData )
				this.userData = (UserData)userData;
		}

		public UserData UserData
		{
			get{ return userData;}
		}
		
		#region SP Stanza
		private string m_loginName;
		/// <summary>
		/// An unset or empty login falls back to Name, and that value is kept in the field. Setting
		/// null or an empty string makes the next read fall back to Name again.
		/// </summary>
		public string LoginName
		{
			get{ 
				if(String.IsNullOrEmpty(this.m_loginName))
					this.m_loginName = this.Name;
				return m_loginName;
			}
			set{
				this.m_loginName = value;
			}
		}
		
		/// <summary>
		/// Each permission property builds a new node on every read. The cast throws
		/// InvalidCastException if UserInfoTab returns some other type.
		/// </summary>
		public SybaseShowTrl DatabasePermissions
		{
			get{ 
				return (SybaseShowTrl)UserInfoTab.CreateDatabasePermissions(this, Connection);
			}
		}
		
		public SybaseShowTrl TablePermissions
		{
			get{ 
				return (SybaseShowTrl)UserInfoTab.CreateTablePermissions(this, Connection);
			}
			
		}
		
		public SybaseShowTrl ViewPermissions
		{
			get{ 
				return (SybaseShowTrl)UserInfoTab.CreateViewPermissions(this, Connection);
			}
			
		}

		public SybaseShowTrl ProcedurePermissions
		{
			get{ 
				return (SybaseShowTrl)UserInfoTab.CreateProcedurePermissions(this, Connection);
			}
		}
		
		public SybaseShowTrl FunctionPermissions
		{
			get{ 
				return (SybaseShowTrl)UserInfoTab.CreateFunctionPermissions(this, Connection);
			}
		}
		#endregion
		/// <summary>
		/// The tab order is info, permissions, owned objects, then source. Insert(0) on the empty
		/// collection works the same as Add.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			
			TrlCollection collection = new TrlCollection();
			collection.Insert(0, (ITrl)UserInfoTab.CreateTrl(this, Connection));
			// add permission Page
             collection.Add(UserInfoTab.CreateUserPermissions(this, Connection));
			
             collection.Add((ITrl)UserInfoTab.CreateOwnObjectsShowTrl(this,Connection));
             collection.Add((ITrl)SourceTab.CreateTrl(this, Connection));
            return collection;
		}
		
		public override int ImageIndex 
		{
			get { return (int)SybaseImages.User;}
		}
		
		public override string Description
		{
			get{ return Global.GetString("User - ") + Parser.DatabaseObject;}
		}

		/// <summary>
		/// This node offers no extra column values.
		/// </summary>
		public override List<TrlExtraColumnValue> ExtraColumns
		{
			get { return null;}
		}
		
		#region ITrlDrop

		/// <summary>
		/// SybaseProvider connections use the builder's DropUser. Any other provider gets a literal
		/// "drop user" line with Name inserted exactly as it is.
		/// </summary>
		public string GetDropSql(object options)
		{
			AseSqlBuilder sqlBuild = new AseSqlBuilder(Connection) {Batch = false};
			 if(Connection.Provider is SybaseProvider){ 
					sqlBuild.DropUser(Name);
			} else {
			sqlBuild.Append(String.Format("drop user {0}\n", Name));
			}
			return sqlBuild.ToString();
		}

		/// <summary>
		/// No extra TRL
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		#endregion
		#region MSG

		/// <summary>
		/// For example, LoginName app_login, Name app_user and group readers give: exec sp_adduser
		/// 'app_login', 'app_user', 'readers'.
		/// </summary>
		public string Source
		{
			get {
				StringBuilder code = new StringBuilder();
				// Values are placed between single quotes without escaping, so a name containing a
				// quote breaks the script. The group is left out when UserData is null.
				code .AppendLine(this.UserData == null ? string.Format("exec sp_adduser '{0}', '{1}'",this.LoginName,this.Name) : string.Format("exec sp_adduser '{0}', '{1}', '{2}'",this.LoginName,this.Name,this.UserData.UserGroup));
				return code.ToString() ;
			}
		}

		/// <summary>
		/// The recreate script is identical to Source.
		/// </summary>
		public string RecreateSource
		{
			get { return this.Source; }
		}

		#endregion
	}
}
