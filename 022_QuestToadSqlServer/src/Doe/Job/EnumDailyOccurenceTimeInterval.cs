namespace Quest.Toad.SqlServer.Doe.Job
{
	/// <summary>The unit of a schedule's repeat within a day (msdb.dbo.sysschedules freq_subday_type).</summary>
	public enum EnumDailyOccurenceTimeInterval
	{
		Second = 2,
		Minute = 4,
		Hour = 8
	}
}
