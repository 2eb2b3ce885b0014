/*
 * Event arguments that add the database indicator to the Tag of EventArgsAdv when a filter list is
 * to be refilled.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.Filter
{
	public class FilterEventArgs : EventArgsAdv
	{
		public FilterEventArgs()
			: base()
		{
		}

		private DBInd m_FilledForDB;
		public DBInd FilledForDB
		{
			get{return m_FilledForDB;}
			set{m_FilledForDB = value;}
		}
	}
}
