/*
 * Mail server connection settings. A new instance defaults to port 25 with no secure connection.
 */
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine.Share
{
	public class ServerSetting : IServerSetting
	{
		public string Server { get; set; }
		public int Port { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public ServerSecureEnum ServerSecure { get; set; }

		public ServerSetting()
		{	
			Port = 25;
			ServerSecure = ServerSecureEnum.NoSecure;
		}
	}
}
