using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using RALLEREXService.Common;

namespace RALLEREXService.Misc
{
    /// <summary>
    /// Put on a service class: every request and reply of the service goes through the
    /// MessageLogger, after a DELETE's body is read where Mono's channel left it (DeleteBodyInspector), and a
    /// failed request is answered as JSON (JsonErrorHandler). Operation
    /// behaviours declared as attributes on the contract's methods (TokenFilterAttribute) are
    /// applied here where the WCF runtime has not applied them itself (Mono's does not).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LoggingBehaviorAttribute : Attribute, IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                if (channelDispatcherBase is ChannelDispatcher channelDispatcher)
                {
                    channelDispatcher.ErrorHandlers.Add(new JsonErrorHandler());
                    foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
                    {
                        endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new DeleteBodyInspector());
                        endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new MessageLogger());
                        ApplyDeclaredOperationBehaviors(serviceDescription, endpointDispatcher);
                    }
                }
            }
        }

        private static void ApplyDeclaredOperationBehaviors(ServiceDescription serviceDescription, EndpointDispatcher endpointDispatcher)
        {
            foreach (ServiceEndpoint endpoint in serviceDescription.Endpoints.Where(e => e.Contract.Name == endpointDispatcher.ContractName))
            {
                foreach (OperationDescription operation in endpoint.Contract.Operations)
                {
                    MethodInfo method = operation.SyncMethod ?? operation.TaskMethod ?? operation.BeginMethod;
                    DispatchOperation dispatchOperation = endpointDispatcher.DispatchRuntime.Operations.FirstOrDefault(o => o.Name == operation.Name);
                    if (method == null || dispatchOperation == null)
                    {
                        continue;
                    }
                    foreach (IOperationBehavior declared in method.GetCustomAttributes(true).OfType<IOperationBehavior>())
                    {
                        if (!operation.Behaviors.Any(b => b.GetType() == declared.GetType()))
                        {
                            declared.ApplyDispatchBehavior(operation, dispatchOperation);
                        }
                    }
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
