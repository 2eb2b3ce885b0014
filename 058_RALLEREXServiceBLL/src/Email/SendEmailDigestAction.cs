/*
 * Runs the email digest job. The constructor sets UseSpecialUser on the injected data-access
 * object, and DoProcess creates a fresh EmailDigestManager and calls ProcessEmailDigests. Validate
 * accepts every request because the action takes no parameters.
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
	public class SendEmailDigestAction : BaseAction<object>
	{
		private IEmail EmailDal { get; set; }


        [InjectionConstructor]
        public SendEmailDigestAction(IEmail emailDal)
		{
			EmailDal = emailDal;

			EmailDal.UseSpecialUser = true;
		}

		protected override void DoProcess()
		{
            var manager = new EmailDigestManager();

            manager.ProcessEmailDigests();
        }

		protected override bool Validate()
		{
			return true;
		}
	}
}
