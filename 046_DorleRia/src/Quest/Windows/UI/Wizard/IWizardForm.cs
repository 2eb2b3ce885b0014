/*
 * Contract for a wizard form that keeps a list of steps, findable by control or name, and exposes
 * form settings such as title, icons, fonts, mode and navigation panel. Steps are added, inserted
 * at a position, removed by name, selected by name or index, and enabled per name; SelectedStep
 * reports the current one. It raises the same page, cancel and finish events as IWizardControl and
 * is shown modally through ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DevExpress.Utils;
using DevExpress.XtraWaitForm;

using Quest.Toad.Controls;

namespace Quest.Windows.UI.Wizard
{
	[ComVisible( false )]
	public interface IWizardForm : IWin32Window
	{
		string Title { get; set; }

		WizardMode Mode { get;  set; }		
		Image LeftBackground { get;  set; }		
		Image TopBanner { get;  set; }
		Icon WizardIcon { get;  set; }
		Icon ApplicationIcon { get;  set; }
		
		string ExitMessage { get;  set; }
		string HelpFileName { get;  set; }
		string HelpFilePath { get;  set; }
		IWizardStepControl SelectedStep { get; }
		
		bool Changed { get; }

		bool AllowBackNext { get;  set; }
		bool AlwaysAskExitMessage { get;  set; }
		bool ShowNavigationPanel { get;  set; }
		int NavigationPanelWidth { get;  set; }
		Size Size { get;  set; }
		bool ControlBox { get;  set; }
		Font LinkFont { get;  set; }
		Font SelectedLinkFont { get;  set; }
		/// <summary>
		/// Resolves to Quest.Windows.UI.Padding, not the Windows Forms one: the enclosing namespace
		/// is searched before the file's using directives.
		/// </summary>
		Padding Padding { get;  set; }

		//events
		event WizardControlEventHandler PageChanging;
		event WizardControlEventHandler PageChanged;
		event WizardControlEventHandler Canceling;
		event WizardControlEventHandler Canceled;
		event WizardControlEventHandler Finishing;
		event WizardControlEventHandler Finished;
		event WizardControlEventHandler FinishFailed;
		event WizardControlEventHandler ShowHelp;

		
		//methods
		int IndexOf( IWizardStepControl control );
		int IndexOf( string name );
		int Add( IWizardStepControl control );
		/// <summary>
		/// This overload supplies the name, captions, banner text and help page alongside the
		/// control.
		/// </summary>
		int Add( string name, IWizardStepControl control, string caption, string bannerCaption, string bannerText, string helpPage );
		void Insert( int position, IWizardStepControl control );
		void Remove( string name );

		void SelectStep( string name );
		void SelectStep( int stepIndex );
		void GoToNextStep();
        void Show(string name);
        void Hide(string name);

		void SetFocus( WizardButtonType buttonType );
		void SetDefaultButton( WizardButtonType buttonType );

		void SetEnabled( string name, bool enabled );
		void LockSelectedControl();
		void UnlockSelectedControl();

		void SetButtonText( WizardButtonType buttonType, string text );
		void SetButtonEnabled( WizardButtonType buttonType, bool enabled );
		void SetButtonVisible(WizardButtonType buttonType, bool bVisible);
		Size GetButtonSize( WizardButtonType buttonType );

		/// <summary>
		/// Takes an owner window and returns the DialogResult of a modal show.
		/// </summary>
		DialogResult ShowDialog( IWin32Window owner );
		void Close();

		void DisableAcceptButton();
		void EnableAcceptButton();
		void DisableCancelButton();
		void EnableCancelButton();
		void HideTopPanel();
	}
}
