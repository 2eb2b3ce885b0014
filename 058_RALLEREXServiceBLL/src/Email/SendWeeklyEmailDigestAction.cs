/*
 * Runs the weekly email digest job. Each call builds a new EmailDigestManager and calls
 * ProcessWeeklyEmailDigests, and the constructor sets UseSpecialUser on the injected data-access
 * object. Validate always passes because no request data is read.
 */
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Logger;
using RALLEREXService.IBLL;
using Unity.Attributes;
using RALLEREXService.Entity.Email;

namespace RALLEREXService.BLL.Email
{
	internal class SendWeeklyEmailDigestAction : BaseAction<object>
	{
		private IEmail EmailDal { get; set; }


        [InjectionConstructor]
        public SendWeeklyEmailDigestAction(IEmail emailDal)
		{
			EmailDal = emailDal;

			EmailDal.UseSpecialUser = true;
		}

		protected override void DoProcess()
		{
            var manager = new EmailDigestManager();

            manager.ProcessWeeklyEmailDigests();
        }

		protected override bool Validate()
		{
			return true;
		}
	}
}
