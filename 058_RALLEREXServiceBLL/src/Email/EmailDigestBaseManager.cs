/*
 * Gives email digest managers shared helpers: the data-access objects, a delay until the next 7
 * o'clock run, and a check to run before sending. PreSendEmailValidation reads the "email.enabled"
 * setting first and the stored SMTP configuration second. It returns false if either check fails
 * or throws, so a caller can skip sending without handling exceptions.
 */
using System;
using RALLEREXService.Common.Config;
using RALLEREXService.Entity.Email;
using RALLEREXService.Entity.Report;
using System.Net.Mail;
using RALLEREXService.Common.Encryption;
using System.IO;
using System.Net.Sockets;
using System.Net.Security;
using System.Reflection;
using log4net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.User;
using RALLEREXService.Common;
using RALLEREXService.IDAL;
using RALLEREXService.IBLL;
using RALLEREXService.Entity.Setting;

namespace RALLEREXService.BLL.Email
{
    public class EmailDigestBaseManager
    {
        /// <summary>
        /// Protected and static, so every subclass logs through this one logger, which is named
        /// after this base type.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 1000 * 60 * 60 * 24 = 86,400,000 milliseconds in a day.
        /// </summary>
        protected const long ONE_DAY = 1000L * 60 * 60 * 24;
 
        /// <summary>
        /// Each access returns whatever DataAccess holds at that moment; nothing is cached in this
        /// class.
        /// </summary>
        protected IEmail SpecialEmailDal
        {
            get { return DataAccess.SpecialEmailDAL; }
        }

        protected IUserDAL SpecialUserDal
        {
            get { return DataAccess.SpecialUserDAL; }
        }

        protected  IArtifactDAL SpecialArtifactDal
        {
            get { return DataAccess.SpecialArtifactDAL; }
        }

        protected IReportDAL SpecialReportDal
        {
            get { return DataAccess.SpecialReportDAL; }
        }

        protected IFolderDAL SpecialFolderDal
        {
            get { return DataAccess.SpecialFolderDAL; }
        }

        protected IHealthCheckDAL SpecialHealthCheckDal
        {
            get { return DataAccess.SpecialHealthCheckDAL; }
        }

        protected INotificationDAL SpecialNotificationDal
        {
            get { return DataAccess.SpecialNotificationDAL; }
        }

        protected ISetting SpecialSettingDal
        {
            get { return DataAccess.SpecialSettingDAL; }
        }

        protected IHealthCheckDAL HealthCheckDal
        {
            get { return DataAccess.HealthCheckDAL; }
        }

        /// <summary>
        /// Result is in milliseconds and uses local time. At 05:30:00 it is (59 + 29 * 60 + 1 *
        /// 3600) * 1000 = 5,399,000. At 06:30:00 the hour term is 0, giving 1,799,000.
        /// </summary>
        protected static long MilliSecsTo7am
        {
            get
            {
                DateTime dt = DateTime.Now;
                int toNextReport = 0, toNextMin = 0;
                // (30 - hour) % 24 whole hours remain. At 07:xx it gives 23, so from 07:00 onward
                // the target moves to the next day.
                toNextReport = ((24 - dt.Hour + 6) % 24);
                toNextMin = 60 - dt.Minute - 1;
                return ((60 - dt.Second - 1) + (toNextMin * 60) + (toNextReport * 3600)) * 1000;
            }
        }

        protected bool PreSendEmailValidation()
        {
            try
            {
                if (!CheckSendEmailEnabled())
                {
                    return false;
                }

                if (!CheckSMTPConfig())
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }

            return true;                     
        }
        /// <summary>
        /// bool.Parse accepts only "true" or "false", in any case. Any other stored value throws
        /// FormatException, which PreSendEmailValidation catches and turns into false.
        /// </summary>
        private bool CheckSendEmailEnabled()
        {
            var dbPropSendEmail = SpecialSettingDal.GetSingle("email.enabled");
            if (dbPropSendEmail == null || !bool.Parse(dbPropSendEmail.PropertyValue))
            {
                log.Info("Server property 'email.enabled' is false. Email digests will not be sent.");
                return false;
            }

            return true;
        }

        private bool CheckSMTPConfig()
        {
            // check smtp config file
            try
            {
                // The returned configuration is discarded. The call only proves the file can be
                // read and decrypted, and on success it also fills the cache that Get keeps.
                SmtpConfigurationManager.Get();
            }
            catch (FileNotFoundException)
            {
                log.Error("No saved SMTP configuration found. Email digests will not be sent.");
                return false;
            }
            catch (Exception ex)
            {
                log.Error("Get SMTP configuration error. Email digests will not be sent.", ex);
                return false;
            }

            return true;
        }
    }
}
