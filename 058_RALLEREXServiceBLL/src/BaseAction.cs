/*
 * Subclasses supply Validate and DoProcess and leave their output in Result, and callers go
 * through Process alone. Services come from the DAL container in UnityIocHelper, and the admin
 * check resolves the login user context from that same container on first use.
 */
using log4net;
using System;
using System.Net;
using System.Reflection;
using RALLEREXService.Common.Exception;

namespace RALLEREXService.BLL
{
    /// <summary>
    /// Base for a shared action: Process runs Validate, then DoProcess, and converts every failure
    /// into a logged RALLEREXException for the caller.
    /// </summary>
    public abstract class BaseAction<T>
    {
        protected const string ADMIN_USERNAME = "root";

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected ToadBIIdentityService.IUserContext LoginUserContext { get; set; }

        /// <summary>
        /// DoProcess is meant to set this. Process never assigns it, so after a failed Validate it
        /// keeps its earlier value, which is default(T) if nothing set it.
        /// </summary>
        internal T Result { get; set; }

        public void Process()
        {
            try
            {
                // A false Validate ends Process quietly, without logging or throwing.
                if (!Validate())
                {
                    return;
                }

                DoProcess();
            }
            catch (RALLEREXException te)
            {
                log.Error(te.Message, te);
                throw te;
            }
            catch (TICDBException tde)
            {
                log.Error(tde.Message, tde);
                // Database errors are wrapped with no status code, unlike the catch-all below,
                // which passes InternalServerError.
                throw new RALLEREXException(tde.Message, tde);
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                throw new RALLEREXException(e.Message, HttpStatusCode.InternalServerError, e);
            }
        }

        protected abstract bool Validate();

        protected abstract void DoProcess();

        protected T GetServiceInstance<T>()
        {
            return UnityIocHelper.DALInstance.GetService<T>();
        }

        protected bool IsLoginUserAdmin()
        {
            if (LoginUserContext == null)
            {
                LoginUserContext = UnityIocHelper.DALInstance.GetService<ToadBIIdentityService.IUserContext>();
            }

            return User.UserUtils.IsAdministrator(LoginUserContext.UserName);
        }
    }
}
