/*
 * Stops named Windows services one after another, logging each service's status before the stop
 * and logging any failure instead of throwing it.
 */
using System;
using System.ServiceProcess;

namespace ToadBIInstaller
{
    class ServiceOperator
    {
        public void StopAllRallerexServices()
        {
            StopService("ToadIntelligenceCentral");
            StopService("ToadIntelligenceCentralProxy");
            StopService("ToadBIAppServer");
        }

        public void StopService(string service_name)
        {
            try
            {
                ServiceController controller = new ServiceController();
                controller.ServiceName = service_name;

                Log.WriteLog("ServiceOperator StopService ServiceName={0} Status={1}", service_name, controller.Status.ToString());

                controller.Stop();
                // WaitForStatus has no timeout, so this blocks until the service reports Stopped,
                // and StopAllRallerexServices only moves to the next service afterwards.
                controller.WaitForStatus(ServiceControllerStatus.Stopped);
            }
            catch (System.Exception exp)
            {
                // A missing service or one that cannot be stopped throws here; the error is logged
                // and the next service is still attempted.
                Log.WriteLog("ServiceOperator StopService ServiceName={0} Exception.Message={1}", service_name, exp.Message);
            }
        }

    
    }
}
