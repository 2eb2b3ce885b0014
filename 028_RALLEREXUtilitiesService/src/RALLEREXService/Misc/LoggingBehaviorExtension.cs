using System;
using System.ServiceModel.Configuration;

namespace RALLEREXService.Misc
{
    /// <summary>
    /// The logging behaviour as a configuration element (&lt;hubLogging /&gt; in a service
    /// behavior), for hosts that do not apply behaviour attributes of the service class.
    /// </summary>
    public class LoggingBehaviorExtension : BehaviorExtensionElement
    {
        public override Type BehaviorType => typeof(LoggingBehaviorAttribute);

        protected override object CreateBehavior() => new LoggingBehaviorAttribute();
    }
}
