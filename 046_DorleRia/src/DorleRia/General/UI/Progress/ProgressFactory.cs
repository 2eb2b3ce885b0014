/*
 * Keeps one lazily created progress target of each kind, a status-bar ProgressStatus and a
 * FormProgressEx dialog, alongside a Progress callback that the caller sets. Prepare shows the
 * dialog modally. Reset disposes the dialog and drops all references, so the next access builds a
 * fresh form. For any ProgressTypes value other than Dialog, both methods do nothing.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.Progress
{
	public class ProgressFactory
	{
		private IProgressCallbackEx m_Progress;
		private ProgressStatus  m_ProgressInStatus;
		private FormProgressEx m_ProgressInDialog;

		public ProgressFactory()
		{
		}

		public IProgressCallbackEx Progress
		{
			get
			{
				return this.m_Progress;
			}
			set
			{
				if (this.m_Progress != value)
					this.m_Progress = value;
			}
		}

		public ProgressStatus ProgressInStatus
		{
			get
			{
				if( this.m_ProgressInStatus == null )
					this.m_ProgressInStatus = new ProgressStatus();

				return this.m_ProgressInStatus;
			}
			set
			{
				if( this.m_ProgressInStatus != value )
					this.m_ProgressInStatus = value;
			}
		}

		public FormProgressEx ProgressInDialog
		{
			get
			{
				if( this.m_ProgressInDialog == null )
					this.m_ProgressInDialog = new FormProgressEx();

				return this.m_ProgressInDialog;
			}
			set
			{
				if( this.m_ProgressInDialog != value )
					this.m_ProgressInDialog = value;
			}
		}

		public void Prepare( ProgressTypes dialog )
		{
			switch( dialog )
			{
				case ProgressTypes.Dialog:
					this.ProgressInDialog.Visible = false;
					this.ProgressInDialog.Determine( true );
					this.ProgressInDialog.DialogResult = System.Windows.Forms.DialogResult.None;
					// ShowDialog blocks the calling thread until the form closes.
					this.ProgressInDialog.ShowDialog();
					break;
			}
		}

		public void Reset( ProgressTypes dialog )
		{
			switch( dialog )
			{
				case ProgressTypes.Dialog:
					this.ProgressInDialog.Dispose();
					// Clearing the field lets the getter create a new form the next time it is
					// read.
					this.ProgressInDialog = null;
					this.Progress = null;
					break;
			}
		}
	}
}
