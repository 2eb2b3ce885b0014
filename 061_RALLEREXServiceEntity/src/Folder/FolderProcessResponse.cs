/*
 * Pairs a response URL with the HTTP status code of a folder operation.
 */
using System.Net;
using System.Runtime.Serialization;
namespace RALLEREXService.Entity.Folder
{
	[DataContract]
	public class FolderProcessResponse
	{
		public string ResponseUrl { get; set; }
		public HttpStatusCode StatusCode { get; set; }
	}
}
