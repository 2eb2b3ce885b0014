/*
 * One audit log record: the event, a description, and the user, database and object it concerns.
 */
namespace RALLEREXService.Entity.Log
{
	public class AuditLogEntity
	{
		public AuditLogEvent Event { get; set; }
		public string Description { get; set; }
		public string UserName { get; set; }
		public string DatabaseName { get; set; }
		public string ObjectName { get; set; }
	}

	public static class AuditLogEventExtension
	{
		/// <summary>
		/// Gives the event's ToString text as its name.
		/// </summary>
		public static string Name(this AuditLogEvent logEvent)
		{
			return logEvent.ToString();
		}
	}
}
