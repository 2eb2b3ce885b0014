using System;
using System.Collections.Concurrent;
using System.DirectoryServices;
using System.IdentityModel.Selectors;
using System.ServiceModel;
using log4net;

namespace ToadBIIdentityService
{
	/// <summary>
	/// Checks a Windows user's DOMAIN\user name and password by binding to the domain's directory
	/// with them, and keeps the credentials of each user it let in (UserCredentials, by that name)
	/// for the calls that browse the directory on the user's behalf.
	/// </summary>
	public class ActiveDirectoryCredentialsValidator : UserNamePasswordValidator
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public static readonly ConcurrentDictionary<string, UserCredential> UserCredentials = new ConcurrentDictionary<string, UserCredential>(StringComparer.OrdinalIgnoreCase);

		public override void Validate(string userName, string password)
		{
			int slash = userName == null ? -1 : userName.IndexOf('\\');
			if (slash <= 0 || string.IsNullOrEmpty(password))
			{
				throw new FaultException("A Windows user name (DOMAIN\\user) and password are required");
			}

			try
			{
				using (var entry = new DirectoryEntry("LDAP://" + userName.Substring(0, slash), userName, password))
				{
					object bound = entry.NativeObject;
				}
			}
			catch (Exception e)
			{
				log.Warn("Directory login failed for user " + userName, e);
				throw new FaultException($"User '{userName}' could not be authenticated by the domain");
			}

			UserCredentials[userName] = new UserCredential
			{
				Username = userName,
				UserKey = password,
				IsWinAuth = true
			};
		}
	}
}
