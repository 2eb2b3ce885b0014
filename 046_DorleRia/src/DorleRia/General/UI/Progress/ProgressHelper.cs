/*
 * Maps progress step numbers to icon indices through the switcher and carries the ImageList that
 * ProgressExControl.ImageHelper copies into its logo list.
 */
namespace DorleRia.General.UI.Progress
{
	using System;
	using System.Windows.Forms;
	using DorleRia.Schema.Common.PlInterfaces;
	using DorleRia.General.SysInterfaces.Progress;

	public class ProgressHelper:IProgressHelper
	{
		public ProgressHelper(ICNSSwitcher icnsSwitcher)
		{
			m_icnsSwitcher = icnsSwitcher;
		}

		#region Implementation of IProgrssHelper

		public virtual int GetRealIndex(int nPrStep)
		{
			// Without a switcher there is no mapping, and -1 is returned.
			if (m_icnsSwitcher == null)
				return -1;

			return ImageListsColl.GetIconIndex((ProgressSteps) nPrStep, m_icnsSwitcher);
		}

		public virtual ICNSSwitcher Switcher
		{
			get { return m_icnsSwitcher; }
		}

		public ImageList ProgressIL
		{
			get { return m_ProgressIL; }
			set { m_ProgressIL = value; }
		}

		#endregion

		private ICNSSwitcher m_icnsSwitcher;
		private ImageList m_ProgressIL;
	}
}
