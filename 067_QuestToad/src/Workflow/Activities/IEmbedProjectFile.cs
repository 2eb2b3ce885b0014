namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// An activity whose project file can be embedded in the automation script (or kept as a link
	/// to the file) when the script is saved.
	/// </summary>
	public interface IEmbedProjectFile
	{
		void EmbedProjectFile(bool embedSql);
	}
}
