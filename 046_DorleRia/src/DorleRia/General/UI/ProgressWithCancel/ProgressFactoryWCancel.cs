/*
 * Creates on demand one interruptible progress display per kind (a double dialog, a single dialog
 * and a status-bar display) and holds in Progress the one a caller is using. Prepare calls Init on
 * the instance for the given kind. Finish calls Deinit on the factory's instance whose type
 * matches Progress. Reset drops a dialog instance. Finish does nothing when Progress is null or is
 * none of the three types.
 */
namespace DorleRia.General.UI.ProgressWithCancel
{
	using System;
	using System.Windows.Forms;
	using DorleRia.General.SysInterfaces;

	public class ProgressFactoryWCancel
	{
		#region Fields
		private IProgressStatus m_Progress;
		private ProgressStatusWCancel m_ProgressInStatus;
		private ProgressWCancel m_ProgressInDialog;
		private InterruptableDoubleProgress m_doubleprogressInDialog;
		#endregion
		#region Constructors
		public ProgressFactoryWCancel()
		{
		}
		#endregion
		#region Methods
		public void Prepare( DorleRia.General.UI.Progress.ProgressTypes dialog )
		{
			switch( dialog )
			{
					case DorleRia.General.UI.Progress.ProgressTypes.DoubleDialog:
						DoubleProgressInDialog.Init();
						break;
					case DorleRia.General.UI.Progress.ProgressTypes.Dialog:
						ProgressInDialog.Init();
						break;
					case DorleRia.General.UI.Progress.ProgressTypes.Status:
						ProgressInStatus.Init();
						break;
			}
		}

		public void Reset( DorleRia.General.UI.Progress.ProgressTypes dialog )
		{
			switch( dialog )
			{
				case DorleRia.General.UI.Progress.ProgressTypes.DoubleDialog:
					DoubleProgressInDialog = null;
					// The getter now creates a fresh instance, so Progress points at a new object
					// that has not been through Init.
					this.Progress = DoubleProgressInDialog;
					break;
				case DorleRia.General.UI.Progress.ProgressTypes.Dialog:
					ProgressInDialog = null;
					this.Progress = ProgressInDialog;
					break;
				case DorleRia.General.UI.Progress.ProgressTypes.Status:
					// The status instance is kept, and Progress stays as it was.
					break;
			}
		}
		
		public void Finish()
		{
			IProgressStatus ips = this.Progress;
			// Deinit goes to the factory's own instance of the matching kind, not to ips itself;
			// the first test that matches wins.
			if( ips is DoubleProgress )
			{
				DoubleProgressInDialog.Deinit();
			}
			else if(ips is ProgressWithCancel.ProgressWCancel)
			{
				ProgressInDialog.Deinit();
			}
			else if( ips is ProgressWithCancel.ProgressStatusWCancel)
			{
				ProgressInStatus.Deinit();
			}
		}
		#endregion
		#region Properties
		public DorleRia.General.SysInterfaces.IProgressStatus Progress
		{
			get{ return this.m_Progress;}
			set
			{
				if(this.m_Progress!= value)
					this.m_Progress = value;
			}
		}
		public ProgressStatusWCancel ProgressInStatus
		{
			get
			{
				if(this.m_ProgressInStatus==null)
					this.m_ProgressInStatus = new ProgressStatusWCancel();
				return this.m_ProgressInStatus;
			}
			set
			{
				if( this.m_ProgressInStatus != value )
					this.m_ProgressInStatus = value;
			}
		}
		
		public ProgressWCancel ProgressInDialog
		{
			get
			{
				if( this.m_ProgressInDialog == null )
					this.m_ProgressInDialog = new InterruptableProgress();
				return this.m_ProgressInDialog;
			}
			set
			{
				if( this.m_ProgressInDialog != value )
					this.m_ProgressInDialog = value;
			}
		}

		public InterruptableDoubleProgress DoubleProgressInDialog
		{
			get
			{
				if( this.m_doubleprogressInDialog == null )
					this.m_doubleprogressInDialog = new InterruptableDoubleProgress();
				return this.m_doubleprogressInDialog;
			}
			set
			{
				if( this.m_doubleprogressInDialog != value )
					this.m_doubleprogressInDialog = value;
			}
		}
		#endregion

	}
}
