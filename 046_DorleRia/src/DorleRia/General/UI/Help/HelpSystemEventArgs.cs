/*
 * Carries the help item for a help request and a modal flag; each setter stores only a differing
 * value, and IsModal starts false.
 */
namespace DorleRia.General.UI.Help
{
	/// <summary>
	/// Help event class.
	/// </summary>
	public class HelpSystemEventArgs
	{
		private HelpItem m_Item;
		private bool m_IsModal;

		public HelpSystemEventArgs(HelpItem hitem)
		{
			Item = hitem;
		}

		public HelpItem Item
		{
			get {return m_Item;}
			set
			{
				if (!ReferenceEquals(m_Item, value))
				{
					m_Item = value;
				}
			}
		}

		public bool IsModal
		{
			get {return m_IsModal;}
			set
			{
				if (m_IsModal != value)
				{
					m_IsModal = value;
				}
			}
		}
	}
}
