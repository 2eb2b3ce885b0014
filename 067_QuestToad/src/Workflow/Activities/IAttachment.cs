using System.Collections.Generic;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// An activity whose output files can be attached to the script's e-mails.
	/// </summary>
	public interface IAttachment
	{
		List<FileDescription> Items { get; }
	}
}
