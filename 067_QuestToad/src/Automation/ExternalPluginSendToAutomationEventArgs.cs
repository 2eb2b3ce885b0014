using System;

namespace Quest.Toad.Automation
{
	/// <summary>
	/// A plug-in's request to build an automation script (for example a DB2 server compare).
	/// </summary>
	public class ExternalPluginSendToAutomationEventArgs : EventArgs
	{
		/// <summary>The plug-in module the request comes from.</summary>
		public string ModuleName { get; set; }

		/// <summary>The module's settings (its project file).</summary>
		public string Settings { get; set; }

		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(ModuleName); }
		}
	}
}
