/*
 * Triggers the health-check email. Each call runs ProcessHealthCheckEmail on a fresh
 * EmailDigestManager, and the injected data-access object gets UseSpecialUser set in the
 * constructor. With no input to check, Validate always passes.
 */
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Logger;
using RALLEREXService.IBLL;
using Unity.Attributes;
using RALLEREXService.Entity.Email;
using RALLEREXService.Common;

namespace RALLEREXService.BLL.Email
{
	public class SendHealthCheckDigestAction : BaseAction<object>
	{
		private IEmail EmailDal { get; set; }


        [InjectionConstructor]
        public SendHealthCheckDigestAction(IEmail emailDal)
		{
			EmailDal = emailDal;

			EmailDal.UseSpecialUser = true;
		}

		protected override void DoProcess()
		{
            new EmailDigestManager().ProcessHealthCheckEmail();
        }

		protected override bool Validate()
		{
			return true;
		}
	}
}
