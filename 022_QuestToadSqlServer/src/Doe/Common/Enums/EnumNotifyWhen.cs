namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>When an Agent job notifies an operator or writes the event log (msdb.dbo.sysjobs notify_level_*).</summary>
	public enum EnumNotifyWhen
	{
		Never = 0,
		OnSuccess = 1,
		OnFailure = 2,
		Always = 3
	}
}
