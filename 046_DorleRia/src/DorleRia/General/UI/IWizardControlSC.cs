/*
 * Adds sizing, an InProgress flag, disposal and Invoke to the wizard control contract; a
 * UserControl already supplies every listed member except InProgress.
 */
using System;
using System.Drawing;
using DorleRia.General.SysInterfaces;
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Interface to implement a window
	/// </summary>
	public interface IWizardControlSC : IWizardControl, ICNSInstantiated, System.IDisposable
	{
		Size MinimumSize { get; set; }
		
		bool InProgress { get; set; }

		int Height { get; set; }

		object Invoke(Delegate method);
	}
}
