/*
 * Contract for one wizard page: sizing, naming and banner properties, validity checks, and hooks
 * for the page's selection lifecycle. Each On-method matches an event of the same stem, and
 * selection comes in -ing and -ed pairs. Changed is read-only, so a page reports edits but callers
 * cannot reset them through this interface.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
	[ComVisible(false)]
	public interface IWizardStepControl
	{
		int Height { get; set; }
		int Width { get; set; }
		System.Drawing.Size Size { get; set; }
		string StepName { get; set; }
		int Index { get; set; }
		bool NoFocus { get; set; }

		string Caption { get; set;	}
		string BannerCaption { get; set;	}
		string BannerText { get; set;	}
		Image TopBanner{ get; set;	}

		bool Changed { get;	}
		bool Enabled { get; set; }
		bool Visible { get; set; }
		string HelpPageName { get; set; }

		bool IsValid();
		/// <summary>
		/// This overload takes a ValidationMode such as Deselect (1) or Finish (2); the
		/// parameterless form carries none.
		/// </summary>
		bool IsValid( ValidationMode validationMode );
		
		void OnFirstSelect();
		void OnSelecting( WizardControlEventArgs e );
		void OnSelected( WizardControlEventArgs e );
		void OnDeselecting( WizardControlEventArgs e );
		void OnDeselected( WizardControlEventArgs e );

		void SetFocus();

		bool OwnerDraw	{ get; }
		bool HasBanner { get; }
		OwnerDrawMode OwnerDrawMode { get; }

		event WizardControlEventHandler StateChangedInternal;
		event WizardControlEventHandler StateChanged;
		event WizardControlEventHandler ValidateControl;
		event WizardControlEventHandler FirstSelect;
		event WizardControlEventHandler Selecting;
		event WizardControlEventHandler Selected;
		event WizardControlEventHandler Deselecting;
		event WizardControlEventHandler Deselected;
	}
}
