namespace Quest.Toad.Automation
{
	/// <summary>
	/// What a script does when an activity fails: log the error and go on, or stop.
	/// </summary>
	public enum ErrorAction
	{
		Continue,
		Stop
	}
}
