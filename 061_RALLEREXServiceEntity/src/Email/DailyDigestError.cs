/*
 * Digest entry for a failed operation: who ran it, what they were doing, and the error detail.
 */
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Email/DailyDigestError.cs
namespace RALLEREXService.Entity.Email
{
	[DataContract]
	public class DailyDigestError : DailyDigestBase
	{
		[DataMember(Name = "error_detail")]
		public string ErrorDetail { get; set; }
		
		[DataMember(Name = "operator")]
		public string Operator { get; set; }

		[DataMember(Name = "operate")]
		public string Operate { get; set; }

		public override string ToString()
		{
			// Reads as "<operator> encountered an error when <operate> <type> <name> at <time>",
			// with the time in TIME_FORMAT.
			return this.Operator
				+ " encountered an error when " + this.Operate + " " + this.ObjectType + " " + this.ObjectName
				+ " at " + this.EventTime.ToString(TIME_FORMAT);
		}

		public string TruncatedDetail()
		{
			// Long details are cut to 100 characters plus an ellipsis.
			return TruncatedString(ErrorDetail);
		}
	}
}
