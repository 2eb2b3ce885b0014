using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using Quest.Toad.Workflow.Activities;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// Keeps the snippets (saved activity settings) the toolbox offers.
	/// </summary>
	public interface ISnippetManagerService
	{
		/// <summary>The folder the snippet files are kept in.</summary>
		string SnippetsDirectory { get; set; }

		/// <summary>Saves the activity's settings as a snippet under the name.</summary>
		void SaveSnippet(Activity activity, string name);

		/// <summary>Reads the snippet files again.</summary>
		void RefreshSnippets();
	}
}
