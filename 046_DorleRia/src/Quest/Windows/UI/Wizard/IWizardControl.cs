/*
 * Contract for the wizard host control: steps are added as IWizardStepControl instances but
 * selected, shown and hidden by name, while buttons are addressed by WizardButtonType. It raises
 * paired -ing and -ed events for page change, cancel and finish, plus FinishFailed and ShowHelp.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

using Quest.Toad.Controls;
using Quest.Toad.Gui;

namespace Quest.Windows.UI.Wizard
{
	[ComVisible( false )]
	public interface IWizardControl : IWin32Window
	{
		Image TopBanner { get; set; }
		
		bool AllowBackNext { get; set;	}
		
		Size Size { get; set;	}
		ProgressPanel ProgressPanel { get;	}
		HelpTopicProvider HelpTopicProvider { get; }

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
        int Add(IWizardStepControl control);
		void SelectStep( string name );
		void GoToNextStep();
		void ShowStep( string name );
		void HideStep( string name );
		void SetFocus( WizardButtonType buttonType );
		void SetDefaultButton( WizardButtonType buttonType );
		void SetButtonText( WizardButtonType buttonType, string text );
		/// <summary>
		/// Buttons are indexed by WizardButtonType, so Next is 3 and Finish 4 whatever text
		/// SetButtonText assigns.
		/// </summary>
		void SetButtonEnabled( WizardButtonType buttonType, bool enabled );
		void SetButtonVisible( WizardButtonType buttonType, bool bVisible );
		void HideTopPanel();

	}
}
