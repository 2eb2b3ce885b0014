using System.Collections.Generic;
 using System.Runtime.Serialization;
using Newtonsoft.Json;
//CODE/SERVICES/RALLEREXService.Entity/Notification/NotificationEntity.cs
namespace RALLEREXService.Entity.Notification
{
	/// <summary>
	/// Notification as exchanged with clients; the dynamic payload goes out under "data".
	/// </summary>
	[DataContract]
	public class NotificationEntity
	{
		/// <summary>
		/// An empty dictionary is created here, so a new instance never has null DynamicProperties.
		/// </summary>
		public NotificationEntity()
		{
			//Set the default value to make sure we don't get NRE
			DynamicProperties = new Dictionary<string, object>();
		}

		[DataMember(Name = "id")]
		public string ID { get; set; }	//This is used for storing notification in notification_storage

		[DataMember(Name = "timestamp")]
		public string Timestamp { get; set; }

		[DataMember(Name = "event_type")]
		public string EventType { get; set; }

		[DataMember(Name = "sender")]
		public string Sender { get; set; }

		[DataMember(Name = "acknowledged")]
		public string Acknowledged { get; set; }

		[DataMember(Name = "recipient")]
		public string Recipient { get; set; }

		[DataMember(Name = "data")]
		public Dictionary<string, object> DynamicProperties { get; set; }

		//This property is used for storing the JSON of DynamicProperties in the notification_storage
		public string Data { get; set; }
	}

	/// <summary>
	/// Notification pushed at once, with its payload already as a string under "notice_data".
	/// </summary>
	[DataContract]
	public class InstantNotificationEntity
	{
		[DataMember(Name = "event_type")]
		public string EventType { get; set; }

		[DataMember(Name = "notice_data")]
		public string Data { get; set; }

		[DataMember(Name = "notice_sender")]
		public string Sender { get; set; }

		[DataMember(Name = "recipient")]
		public string Recipient { get; set; }

		[DataMember(Name = "recipient_type")]
		public string RecipientType { get; set; }
	}
}
