using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.User;

namespace ToadBIIdentityService
{
	/// <summary>
	/// The user the current request runs for. The name comes from the security context WCF made
	/// for the call, or else from the request's Basic authorization header, whose password is
	/// checked against the hub (HubCredentialsValidator) before the name is handed out; without
	/// valid credentials it throws a RALLEREXException with status 401.
	/// </summary>
	public class UserContext : IUserContext
	{
		private static readonly UserContext instance = new UserContext();

		public static UserContext Instance
		{
			get { return instance; }
		}

		public string UserName
		{
			get
			{
				var identity = ServiceSecurityContext.Current?.PrimaryIdentity;
				if (identity != null && identity.IsAuthenticated && !string.IsNullOrEmpty(identity.Name))
				{
					return identity.Name;
				}

				string user, password;
				if (TryGetBasicCredentials(out user, out password))
				{
					try
					{
						new HubCredentialsValidator().Validate(user, password);
					}
					catch (FaultException e)
					{
						throw new RALLEREXException(e.Message, HttpStatusCode.Unauthorized);
					}
					return user;
				}

				throw new RALLEREXException("The request carries no user credentials", HttpStatusCode.Unauthorized);
			}
		}

		/// <summary>
		/// The name a query runs under: the app server's own account or the calling user.
		/// </summary>
		public static string GetUserName(bool useSpecialUser)
		{
			return useSpecialUser ? SpecialHubUser.RallerexAppServerUser.GetUsername() : Instance.UserName;
		}

		/// <summary>
		/// The name the user logged in with (DOMAIN\user for a Windows user).
		/// </summary>
		public string ADUserName
		{
			get { return this.UserName; }
		}

		/// <summary>
		/// Reads "Authorization: Basic base64(user:password)" from the current web request.
		/// </summary>
		public static bool TryGetBasicCredentials(out string user, out string password)
		{
			user = null;
			password = null;
			string header = WebOperationContext.Current?.IncomingRequest?.Headers[HttpRequestHeader.Authorization];
			if (string.IsNullOrEmpty(header) || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}

			string decoded;
			try
			{
				decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
			}
			catch (FormatException)
			{
				return false;
			}

			int colon = decoded.IndexOf(':');
			if (colon <= 0)
			{
				return false;
			}
			user = decoded.Substring(0, colon);
			password = decoded.Substring(colon + 1);
			return true;
		}
	}
}
