using System;
using System.IdentityModel.Selectors;
using System.ServiceModel;
using CacheManager.Core;
using log4net;

namespace ToadBIIdentityService
{
	/// <summary>
	/// Checks a hub user's name and password by logging in to the hub database as that user, and
	/// keeps the outcome for five minutes of inactivity (the USER_CREDENTIALS cache).
	/// </summary>
	public class HubCredentialsValidator : UserNamePasswordValidator
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private static readonly ICacheManager<UserCredential> credentials = RALLEREXService.Common.Extensions.CacheFactory.CreateCredentialCache<UserCredential>();

		public static UserCredential GetCachedCredential(string username)
		{
			if (string.IsNullOrEmpty(username))
			{
				return null;
			}
			return credentials.Get(username.ToLowerInvariant());
		}

		public static void AddCachedCredential(string username, UserCredential credential)
		{
			credentials.Put(username.ToLowerInvariant(), credential);
		}

		/// <summary>
		/// Forgets the user, so the next call logs in again (after a password change, disabling or
		/// deleting).
		/// </summary>
		public static void RemoveCachedCredential(string username)
		{
			if (!string.IsNullOrEmpty(username))
			{
				credentials.Remove(username.ToLowerInvariant());
			}
		}

		public override void Validate(string userName, string password)
		{
			if (string.IsNullOrEmpty(userName))
			{
				throw new FaultException("A user name is required");
			}

			UserCredential cached = GetCachedCredential(userName);
			if (cached != null && !cached.IsUnauthorized && cached.UserKey == password)
			{
				return;
			}

			try
			{
				using (Utils.GetHubConnectionWithoutPooling("hub_information_schema", userName, password))
				{
				}
			}
			catch (Exception e)
			{
				log.Warn("Hub login failed for user " + userName, e);
				throw new FaultException($"User '{userName}' is either not registered on this server, is currently disabled or gave a wrong password");
			}

			AddCachedCredential(userName, new UserCredential
			{
				Username = userName,
				UserKey = password,
				IsWinAuth = false
			});
		}
	}
}
