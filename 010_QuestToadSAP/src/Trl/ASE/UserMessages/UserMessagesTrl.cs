/*
 * Represents one user defined error message. The data comes from the UserMessageData handed in by
 * the list. GetTrls shows the message tab, its constraint bindings and its source. The create
 * script comes from CreateUserMessages, and the drop script from DropErrorMessage using the error
 * number and language.
 */
using System;

using Quest.Toad;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Table;
using Quest.Toad.Util;

using Quest.FastData;

using Quest.Toad.SAP.LiveCache;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.Constraints;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Trl.ASE.UserMessages {
	public sealed class UserMessagesTrl : BaseDatabaseObjectWithSourceTrl, ICloneable, ITrlDrop
	{
		private UserMessageData m_UserMessageData;
		private string m_dataBase;
		private string m_name;
		private string m_owner;
		
		/// <summary>
		/// The data is cast directly. A non-null object of any other type throws
		/// InvalidCastException, while null is kept and only fails later, in GetDropSql or
		/// GetTrlSource.
		/// </summary>
		public UserMessagesTrl(string database, IConnection conn, string name, string onwer, object data ):base(TrlStrings.CreateNewStringTrl(typeof(UserMessagesTrl), database, name, onwer, data, conn), conn)
		{
			m_dataBase = database;
			m_name = name;
			m_owner = onwer;
			m_UserMessageData = (UserMessageData)data;
		}
		
        public override string Name
        {
			get{ return m_name; }
		}
		public UserMessageData UserMessageData
        {
			get { return m_UserMessageData; }
		}
		#region Trls
		/// <summary>
		/// The tab order is message details, constraint bindings, then source.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			TrlCollection collection = new TrlCollection();
			collection.Add(UserMessagesTab.CreateTrl(this, Connection));
			collection.Add(UserMessagesTab.CreateBindTrl(this, Connection));
			collection.Add(SourceTab.CreateTrl(this, Connection));
			return collection;
		}		
		#endregion
		
		public static void Init()
		{
		}
		
		#region ITrlType Members
		/// <summary>
		/// Unlike the list folder, a single message reports that it is not in a schema.
		/// </summary>
		public override bool InSchema
		{
			get { return false; }
		}
		
		public override string ParentDescription
		{
			get { return null; }
		}
		
		public override string SubFolder
		{
			get { return null; }
		}
		#endregion
		
		#region ITrlImages Members

		public override int ImageIndex
		{
			get { return (int)SybaseImages.UserMessageFolder; }
		}

		public override int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public override int StateImageIndex
		{
			get { return -1; }
		}
        #endregion
		#region ICloneable
			
		/// <summary>
		/// The copy shares the same UserMessageData instance, because it is a class.
		/// </summary>
		public object Clone()
		{
			UserMessagesTrl trl = new UserMessagesTrl(m_dataBase, Connection, Name, m_owner, this.UserMessageData);
			return trl;
		}
		
		#endregion
		
		#region ITrlDrop

		/// <summary>
		/// Name must be numeric text: "20001" becomes 20001, and anything else makes
		/// Convert.ToInt32 throw FormatException. The language comes from the message data, so the
		/// drop targets that language's entry.
		/// </summary>
		public string GetDropSql(object options)
		{		
			AseSqlBuilder sqlBuild = new AseSqlBuilder(Connection) {Batch = false};
			var errorVal = Convert.ToInt32(Name);
			var languge = UserMessageData.Language;
			sqlBuild.DropErrorMessage(errorVal, languge);
			return sqlBuild.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}
		
		#endregion

		/// <summary>
		/// The with-log flag is true only when Dlevel is exactly "128", the same test that
		/// UserMessageData.WithLog uses.
		/// </summary>
		public string GetTrlSource(bool setuser)
		{
			AseSqlBuilder sqlBuild = new AseSqlBuilder(Connection) {Batch = false};
			sqlBuild.CreateUserMessages(this.Name, this.m_UserMessageData.Language, this.m_UserMessageData.Description, this.m_UserMessageData.Dlevel == "128", false );
			return sqlBuild.ToString();
		}
		
		/// <summary>
		/// The base class gets the script built with setuser set to false.
		/// </summary>
		protected override string GetTrlSource()
		{
			return GetTrlSource(false);
		}
	}
}
