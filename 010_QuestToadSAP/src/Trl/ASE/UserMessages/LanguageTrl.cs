/*
 * Represents one language by name only. It has no child tabs, and a clone keeps the name and
 * connection but leaves the user data out.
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
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.ASE.UserMessages {
	public sealed class LanguageTrl : BaseDatabaseObjectTrl, ICloneable
	{
     	/// <summary>
     	/// Name returns this field, so the display name is exactly what the list read from the row.
     	/// </summary>
     	string m_name;
     	
		public LanguageTrl(string name, object userData, IConnection conn):base(TrlStrings.CreateNewStringTrl(typeof(LanguageTrl), null, name, null, userData, conn), conn)
		{
			m_name = name;
		}
		
		public override string Name
		{
			get{ return m_name;}
		}
		
		#region Trls
		/// <summary>
		/// Returns an empty collection, so a language node has no tabs.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			TrlCollection collection = new TrlCollection();
			
		
			return collection;
		}
		#endregion
		
		#region ICloneable
			
		/// <summary>
		/// The user data is not passed to the copy.
		/// </summary>
		public object Clone()
		{
			LanguageTrl trl = new LanguageTrl(Name, null, Connection);
			return trl;
		}
			
		#endregion
	}
}
