/*
 * Fetches email unsubscriber records through the email DAL, which is switched to its special user
 * at construction. With no user name set it returns the whole list. With a name it wraps that
 * user's single record in a new EmailUnsubscriberList. Validate accepts every input.
 */
using log4net;
using System.Reflection;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Email;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Email
{
    public class ListEmailUnsubscribersAction : BaseAction<EmailUnsubscriberList>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string userName;

        #region init action
        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public ListEmailUnsubscribersAction(IEmail emailDal)
        {
            this.EmailDal = emailDal;

            // set UseSpecialUser = true to make sure the BLL layer can always connect to the database.
            this.EmailDal.UseSpecialUser = true;
        }

        public void InitActionParameters(string userName)
        {
            this.userName = userName;
        }
        #endregion

        protected override void DoProcess()
        {
            EmailUnsubscriberList unsubscribers;

            // Null, empty and whitespace-only names all take the full-list path; for example "  "
            // returns every unsubscriber.
            if (string.IsNullOrWhiteSpace(userName))
            {
                unsubscribers = EmailDal.GetEmailUnsubscriberList();
            }
            else
            {
                // The single record goes into a one-element list, so both branches give callers
                // the same EmailUnsubscriberList shape.
                var entity = EmailDal.GetEmailUnsubscriber(userName);
                unsubscribers = new EmailUnsubscriberList();
                var entities = new System.Collections.Generic.List<EmailUnsubscriberEntity>();
                entities.Add(entity);
                unsubscribers.Users = entities;
            }

            this.Result = unsubscribers;
        }

        protected override bool Validate()
        {
            return true;
        }
    }
}
