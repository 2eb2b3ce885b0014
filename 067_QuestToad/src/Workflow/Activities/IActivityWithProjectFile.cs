namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// An activity that works from a project file of another window (e.g. a Transform and Cleanse
	/// file): the file's path, or its content when the file is embedded in the script.
	/// </summary>
	public interface IActivityWithProjectFile
	{
		string FileName { get; set; }

		string FileNameXml { get; set; }
	}
}
