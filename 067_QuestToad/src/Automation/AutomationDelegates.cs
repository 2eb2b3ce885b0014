using System.Collections.Generic;
using System.IO;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Trl;

namespace Quest.Toad.Automation
{
	/// <summary>A call marshalled to the form's thread.</summary>
	public delegate void SimpleDelegate();

	/// <summary>A call marshalled to the form's thread that answers yes or no.</summary>
	public delegate bool SimpleBoolDelegate();

	/// <summary>Opens a script read from the hub on the form's thread.</summary>
	public delegate void DelegateOpenFromServer(MemoryStream script, ITrl trl, List<ConnectMediator> mediators, bool editing);
}
