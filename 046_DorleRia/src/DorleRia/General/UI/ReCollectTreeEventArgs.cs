/*
 * Carries two image lists back from a RecollectImageListHandler callback: ThreeStateTreeView
 * passes an empty instance when its handle is created, the handler fills CheckList and IconList,
 * and the view then copies them into CheckBoxImages and Icons.
 */
namespace DorleRia.General.UI
{
    using System;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using Quest.Toad.Util;

    /// <summary>
	/// Summary description for ReCollectTreeEventArgs.
	/// </summary>
	public class ReCollectTreeEventArgs:EventArgs
	{
		private ImageList	m_CheckList= null;
		private ImageList	m_IconList= null;

		public ImageList CheckList
		{
			get { return m_CheckList; }
			set
			{
				if (m_CheckList != value)
					m_CheckList= value;
			}
		}
		public ImageList IconList
		{
			get { return m_IconList; }
			set
			{
				if (m_IconList != value)
					m_IconList= value;
			}
		}
				
		public ReCollectTreeEventArgs()
		{
		}
	}
}
