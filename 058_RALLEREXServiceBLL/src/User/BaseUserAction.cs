/*
 * Shared base for the create and update user actions: a subclass fills the user entity, then calls
 * BaseValidate from its own Validate to apply the common field rules before any store lookups.
 * BaseValidate throws a BadRequest RALLEREXException at the first rule that fails and otherwise
 * returns true, so the checks run in a fixed order and only one message is reported. The
 * reserved-name list is virtual, so a subclass can allow a name that the base forbids.
 */
using System.Collections.Generic;
using System.Net;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.User;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using ToadBIIdentityService;


namespace RALLEREXService.BLL.User
{
    public abstract class BaseUserAction<T> : BaseAction<T>
    {
        protected IUserDAL UserDal { get; set; }
        /// <summary>
        /// Request entity under validation; the subclass's InitActionParameters sets it and
        /// BaseValidate reads it, so it must be assigned before validation runs.
        /// </summary>
        internal UserEntity user { get; set; }

        protected bool BaseValidate()
        {
            if (user == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrWhiteSpace(user.UserName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "user_name"), HttpStatusCode.BadRequest);
            }

            // The length and character rules apply only to local users; names of non-local users
            // skip both checks.
            if (user.IsLocalUser && user.UserName.Length > 16)
            {
                throw new RALLEREXException(string.Format("{0} cannot be longer than {1} characters.", "user_name", 16), HttpStatusCode.BadRequest);
            }

            if (user.IsLocalUser && !Utils.ValidateIdentifier(user.UserName))
            {
                throw new RALLEREXException(string.Format("{0} can only contain alpha-numeric characters and underscore(_).", "user_name"), HttpStatusCode.BadRequest);
            }

            // List.Contains compares strings ordinally and case-sensitively, so 'mobile' is caught
            // but 'Mobile' is not.
            if (GetReservedUserNames().Contains(user.UserName))
            {
                throw new RALLEREXException(string.Format("Username '{0}' is reserved. Please change a different user_name.", user.UserName), HttpStatusCode.BadRequest);
            }

            // Email is mandatory only for local users, but any email that is supplied must still
            // pass the length and format checks below.
            if (user.IsLocalUser && string.IsNullOrWhiteSpace(user.Email))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "email"), HttpStatusCode.BadRequest);
            }

            if (!string.IsNullOrWhiteSpace(user.Email))
            {
                if(user.Email.Length > 320)
                {
                    throw new RALLEREXException(string.Format("{0} cannot be longer than {1} characters.", "email", 320), HttpStatusCode.BadRequest);
                }

                if(!user.Email.isEmail())
                {
                    throw new RALLEREXException(string.Format("The format of '{0}' is invalid.", "email"), HttpStatusCode.BadRequest);
                }
            }

            // Full name is required for local users and for any user sent without a password; for
            // example, a non-local user that has a password set skips both full-name checks.
            if (user.IsLocalUser || string.IsNullOrWhiteSpace(user.Password))
            {
                if (string.IsNullOrWhiteSpace(user.FullName))
                {
                    throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "full_name"), HttpStatusCode.BadRequest);
                }

                if (user.FullName.Length > 128)
                {
                    throw new RALLEREXException(string.Format("{0} cannot be longer than {1} characters.", "Full name", 128), HttpStatusCode.BadRequest);
                }
            }

            return true;
        }

        protected virtual List<string> GetReservedUserNames()
        {
            return new List<string>
                        {
                            ADMIN_USERNAME,
                            "event_scheduler",
                            "mobile"
                        };
        }
    }
}
