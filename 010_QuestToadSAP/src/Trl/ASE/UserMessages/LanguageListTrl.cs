/*
 * Lists server languages as LanguageTrl nodes. It runs LanguageListSql, whose text is registered
 * in UserMessagesListTrl.Init, so that Init must have run first. Each row gives a language name,
 * and results are wrapped in an UncachedCache.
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
	public sealed class LanguageListTrl : BaseSybaseSqlTrl, ITrlType, ICloneable
	{
		/// <summary>
		/// Has no database argument, because the language query reads from master.
		/// </summary>
		public LanguageListTrl(IConnection conn):base(TrlStrings.CreateNewStringTrl(typeof(LanguageListTrl), null, null, null, null, conn), conn)
		{
			Sql = UserMessagesListTrl.LanguageListSql;
		}
		/// <summary>
		/// Column 1 is the language name, since the query selects langid and then name. A null name
		/// becomes an empty string.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			var localame = string.Empty;
			if(row[1] != null)
				localame = row[1].ToString();
			return new LanguageTrl(localame, null, Connection);
		}
		public static void Init()
		{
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
		
		public override string Description
		{
			get { return Global.GetString("List of Languages"); }
		}

		public override string Name
		{
			get { return Global.GetString("Languages"); }
		}
		#endregion

		/// <summary>
		/// Uses UncachedCache, unlike the other lists, which use cached wrappers.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new UncachedCache(this, data);
		}
		
		#region ICloneable
			
		/// <summary>
		/// Builds a new list on the same connection. No loaded rows are carried over.
		/// </summary>
		public object Clone()
		{
			LanguageListTrl trl = new LanguageListTrl(Connection);
			return trl;
		}
			
		#endregion
	}
}
