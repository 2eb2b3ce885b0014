/*
 * Exposes the Form members wizard code needs (position, border, caption, key preview, Controls,
 * Move and Invoke) plus an InProgress flag. A Form already provides each of them except
 * InProgress.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using DorleRia.General.SysInterfaces;
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Interface to implement a window
	/// </summary>
	public interface IWizardFormSC : IWizardForm, ICNSInstantiated
	{
		event System.EventHandler Move;
		bool KeyPreview { get; set; }
		string Text { get; set; }
		bool MaximizeBox { get; set; }
		Size MinimumSize { get; set; }
		FormBorderStyle FormBorderStyle { get; set; }
		FormStartPosition StartPosition { get; set; }
		bool InProgress { get; set; }
		Point Location { get; set; }
		Control.ControlCollection Controls { get; }
		int Height { get; set; }
		object Invoke(Delegate method);
	}
}
