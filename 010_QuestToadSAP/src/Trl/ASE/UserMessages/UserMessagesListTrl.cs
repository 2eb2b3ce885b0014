/*
 * Lists the user defined error messages in sysusermessages. Init registers five SQL texts: this
 * list query, plus the language, foreign key, check constraint and binding queries that other
 * nodes use. CreateTrl reads the named columns into a UserMessageData and wraps it in a
 * UserMessagesTrl whose name is the error number. Loaded rows are wrapped in a DBObjectLiveCache.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Quest.Toad;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Table;
using Quest.Toad.Util;

using Quest.FastData;

using Quest.Toad.SAP.LiveCache;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.ASE.UserMessages {
	public sealed class UserMessagesListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable, ICloneable
	{
		/// <summary>
		/// This query is only run by this list. The four public ones below are read by other
		/// classes, for example LanguageListSql by LanguageListTrl.
		/// </summary>
		private static readonly Sql UserMessagesListSql = new Sql(typeof(UserMessagesListTrl), "UserMessagesListSql", "List of all error messages");
		public static readonly Sql LanguageListSql = new Sql(typeof(UserMessagesListTrl), "LanguageListSql", "List of all language");
		public static readonly Sql CheckConstainListSql = new Sql(typeof(UserMessagesListTrl), "CheckConstainListSql", "List of all CheckConstain");
		public static readonly Sql ForeinKeysListSql = new Sql(typeof(UserMessagesListTrl), "ForeinKeysListSql", "List of all ForeinKeys");
		public static readonly Sql BindingDataForErrorSql = new Sql(typeof(UserMessagesListTrl), "BindingDataForErrorSql", "List of s error message binding datas");
		
		/// <summary>
		/// Passed to each child and to clones.
		/// </summary>
		private readonly string m_database;

		public UserMessagesListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(UserMessagesListTrl), database, null, null, null, conn), conn)
		{
			m_database = database;
			Sql = UserMessagesListSql;			
		}
		
		
		#region Factory
		/// <summary>
		/// Reads the columns by the names the list query gives them. A null column becomes an empty
		/// string. The child's name is the error number as text, such as "20001".
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			string error = string.Empty,owner = string.Empty,description= string.Empty,langid= string.Empty,dlevel= string.Empty;
			if(row["error"] != null)
				error = row["error"].ToString();
			if(row["owner"] != null)
				owner = row["owner"].ToString();
			if(row["description"] != null)
				description = row["description"].ToString();
			if(row["language"] != null)
				langid = row["language"].ToString();
			if(row["dlevel"] != null)
				dlevel = row["dlevel"].ToString();
				
				UserMessageData userMgs = new UserMessageData(){
					Owner = owner,
					ErrorId = error,
					Description = description,
					Language = langid,
					Dlevel = dlevel
				};
			// The same UserMessageData goes both into the node's data argument and into its later
			// drop and source logic.
			UserMessagesTrl trl = new UserMessagesTrl(m_database, Connection, error, owner, userMgs);
			return trl;
		}
		#endregion
		
		/// <summary>
		/// Must run before any of these Sql objects is executed.
		/// </summary>
		public static void Init()
		{
			
			StringBuilder sb = new StringBuilder();
			// The left join keeps messages that have no matching syslanguages row. ISNULL then
			// reports the session's current language name for them.
			sb.AppendLine("select su.error,user_name(su.uid) as owner,su.description,language = ISNULL (L.name, @@language),su.dlevel \r\n" +
			                  "                                  from sysusermessages su \r\n" +
			                  "                                  LEFT OUTER JOIN master.dbo.syslanguages L ON su.langid = L.langid");
			UserMessagesListSql.Add(sb.ToString(), "ASE", "11.0.0");
			
			 sb = new StringBuilder();
			// Puts the session's own langid and language next to every syslanguages row. UNION
			// drops the duplicate row when the current language is also in the table.
			sb.AppendLine(@"select @@langid,@@language union select langid,name from master..syslanguages ");
			LanguageListSql.Add(sb.ToString(), "ASE", "11.0.0");
			
			sb = new StringBuilder();
			// Rows with constraint status 64 are labelled 'Foreign Key'. The next query does the
			// same for status 128 with 'Check Constraint'.
			sb.AppendLine(@"SELECT OBJECT_NAME (C.constrid) name, USER_NAME (O.uid) owner,object_name(C.tableid) as TableName,Type='Foreign Key'
                       FROM sysobjects O INNER JOIN sysconstraints C ON O.id = C.constrid
                       WHERE C.status = 64");
			ForeinKeysListSql.Add(sb.ToString(), "ASE", "11.0.0");
			
			sb = new StringBuilder();
			sb.AppendLine(@"SELECT OBJECT_NAME (C.constrid) name, USER_NAME (O.uid) owner,object_name(C.tableid) as TableName,Type='Check Constraint'
                       FROM sysobjects O INNER JOIN sysconstraints C ON O.id = C.constrid
                       WHERE C.status = 128");
			CheckConstainListSql.Add(sb.ToString(), "ASE", "11.0.0");
			
			sb = new StringBuilder();
			// Finds the constraints bound to one error number. {{Unquote(?)}} inserts the number
			// without quotes. An object type of 'R' is labelled Check Constraint, and 'RI' is
			// labelled Foreign Key.
			sb.AppendLine(@"SELECT O2.name name,
                            USER_NAME (O2.uid) owner,object_name(C.tableid) as TableName,
                         Type =  case when RTRIM (O2.type) = 'R' then 'Check Constraint' else 'Foreign Key' end 
                      FROM sysusermessages UM
                           INNER JOIN sysconstraints C ON UM.error = C.error
                           INNER JOIN sysobjects O ON C.tableid = O.id
                           INNER JOIN sysobjects O2 ON C.constrid = O2.id
                     WHERE UM.error = {{Unquote(?)}}
                           AND RTRIM (O2.type) IN ('RI', 'R')");
			BindingDataForErrorSql.Add(sb.ToString(), "ASE", "11.0.0");
			
		}
		#region ITrlType Members
		public bool InSchema
		{
			get { return true; }
		}

		public string ParentDescription
		{
			get { return null; }
		}
		
		public string SubFolder
		{
			get { return null; }
		}

		#endregion

		#region ITrlImages Members

		public int ImageIndex
		{
			get { return (int)SybaseImages.UserMessageFolder; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

        public override string Description
        {
			get { return Global.GetString("List of user defined error messages"); }
		}

        public override string Name
        {
			get { return Global.GetString("User Messages"); }
		}

		#endregion

		/// <summary>
		/// Unlike LanguageListTrl, the rows are kept in a DBObjectLiveCache.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}
		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// Builds a new list on each read, holding one extra column labelled error.
		/// </summary>
		public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
		{
            get
            {
				System.Collections.Generic.List<TrlExtraColumn> list = new System.Collections.Generic.List<TrlExtraColumn>();
				list.Add(new SimpleExtraColumn(Global.GetString("error"), "0", false));
				return list;
            }
        }
        #endregion
             
		#region ICloneable
			
		/// <summary>
		/// Builds a fresh list for the same database and connection. No loaded rows are carried
		/// over.
		/// </summary>
		public object Clone()
		{
			var trl = new UserMessagesListTrl(m_database, Connection);
			return trl;
		}
			
		#endregion
	}
}
