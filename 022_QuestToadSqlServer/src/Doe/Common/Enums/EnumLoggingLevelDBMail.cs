namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>Database Mail's LoggingLevel setting (msdb.dbo.sysmail_configuration).</summary>
	public enum EnumLoggingLevelDBMail
	{
		Normal = 1,
		Extended = 2,
		Verbose = 3
	}
}
