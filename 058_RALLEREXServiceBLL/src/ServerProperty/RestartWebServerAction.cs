/*
 * Restarts a local Windows service for an administrator without blocking the request. DoProcess
 * hands the work to a new thread and returns at once, so success or failure appears only in the
 * log. The worker runs under a static lock shared by all instances. If the service is running, the
 * worker stops it and waits up to three minutes, then starts it and waits up to three minutes
 * again.
 */
using log4net;
using System;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using Unity.Attributes;

namespace RALLEREXService.BLL.ServerProperty
{
    public class RestartWebServerAction : BaseAction<object>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IUserContext _userContext;

        [InjectionConstructor]
        public RestartWebServerAction(IUserContext userContext)
        {
            _userContext = userContext;
        }

        private static readonly object runningLock = new object();
        private static bool isRestarting = false;

        protected override bool Validate()
        {
            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException(
                    string.Format("Only Administrator is allowed to restart web server service."),
                    HttpStatusCode.Forbidden);
            }
            return true;
        }

        protected override void DoProcess()
        {
            // The thread is neither joined nor observed, so RestartWebServer handles its own
            // exceptions and Process never sees them.
            var t = new Thread(RestartWebServer);
            t.Start();
        }

        private void RestartWebServer()
        {
            // runningLock and isRestarting are static, so the guard covers every instance the
            // container creates.
            lock(runningLock)
            {
                if (isRestarting) { return; }

                isRestarting = true;
                try
                {
                    using (var serviceController = new ServiceController("ToadIntelligenceCentralWebServer"))
                    {
                        // stage records which wait timed out. It is 0 while waiting for Stopped,
                        // and 1 once the stop has completed and the start wait is in progress.
                        int stage = 0;
                        try
                        {
                            // A service that is stopped or in transition is not started; the
                            // situation is only logged.
                            if (serviceController.Status == ServiceControllerStatus.Running)
                            {
                                serviceController.Stop();
                                serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(3));
                                stage++;
                                serviceController.Start();
                                serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(3));
                            }
                            else
                            {
                                log.Error("ToadIntelligenceCentralWebServer service is not in running status. You can not restart it.");
                            }
                        }
                        catch (System.ServiceProcess.TimeoutException)
                        {
                            if (stage == 0)
                            {
                                log.Error("Can not stop ToadIntelligenceCentralWebServer service in 3 minutes.");
                            }
                            else if (stage == 1)
                            {
                                log.Error("Can not start ToadIntelligenceCentralWebServer service in 3 minutes.");
                            }
                        }
                    }
                    return;
                }
                catch (Exception ex)
                {
                    // Other failures land here and are logged, for example when no service with
                    // that name exists and reading Status throws.
                    log.Error("Not able to restart ToadIntelligenceCentralWebServer service.", ex);
                }
                finally
                {
                    // This runs after both the normal return and the catch, so the flag is cleared
                    // before the lock is released.
                    isRestarting = false;
                }
            }
        }
    }
}
