using System;
using System.Security.Principal;
using System.ServiceModel;
using log4net;

namespace ToadBIIdentityService
{
	/// <summary>
	/// Runs a piece of code as the Windows user who made the current call.
	/// </summary>
	public static class Impersonator
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Impersonates the calling Windows user; null when the call carries no Windows identity
		/// or it cannot be impersonated. The caller undoes the returned context.
		/// </summary>
		public static WindowsImpersonationContext DoImpersonate()
		{
			try
			{
				WindowsIdentity identity = ServiceSecurityContext.Current?.WindowsIdentity;
				if (identity == null || identity.IsAnonymous)
				{
					return null;
				}
				return identity.Impersonate();
			}
			catch (Exception e)
			{
				log.Error("Impersonation failed", e);
				return null;
			}
		}
	}
}
