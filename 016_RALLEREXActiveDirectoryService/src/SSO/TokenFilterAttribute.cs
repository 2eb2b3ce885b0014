/*
 * Adds a credential check in front of a service operation. When the flag is set,
 * ApplyDispatchBehavior replaces the operation's invoker with VerifyingInvoker, which wraps the
 * original one. A synchronous call reads the current user name first; if that throws the service's
 * own exception, its status code and message go into the HTTP response with a Basic challenge and
 * no result is returned, otherwise the call passes on unchanged. The other behavior hooks do
 * nothing.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Net;
using System.ServiceModel.Web;
using RALLEREXService.Common.Exception;
using ToadBIIdentityService;

namespace RALLEREXService.Common.SSO
{
    /// <summary>
    /// Put on an operation: when isVerificationRequired, the caller's credentials are checked
    /// against the hub before the operation runs, and a caller without valid ones gets 401 (the
    /// operation does not run).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class TokenFilterAttribute : Attribute, IOperationBehavior
    {
        /// <summary>
        /// Read only in ApplyDispatchBehavior, so it counts only while the service builds its
        /// dispatch behavior.
        /// </summary>
        public bool isVerificationRequired { get; set; }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            if (isVerificationRequired)
            {
                // The original invoker is kept inside the wrapper, so the operation itself still
                // runs once the check passes.
                dispatchOperation.Invoker = new VerifyingInvoker(dispatchOperation.Invoker);
            }
        }

        public void Validate(OperationDescription operationDescription)
        {
        }

        private class VerifyingInvoker : IOperationInvoker
        {
            private readonly IOperationInvoker inner;

            public VerifyingInvoker(IOperationInvoker inner)
            {
                this.inner = inner;
            }

            public bool IsSynchronous => inner.IsSynchronous;

            public object[] AllocateInputs() => inner.AllocateInputs();

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                try
                {
                    // Reading the user name checks the credentials.
                    string userName = UserContext.Instance.UserName;
                }
                catch (RALLEREXException ex)
                {
                    OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
                    response.StatusCode = ex.StatusCode;
                    response.StatusDescription = ex.Message;
                    // The challenge header asks the client to send basic credentials, with the
                    // realm fixed to hub.
                    response.Headers[HttpResponseHeader.WwwAuthenticate] = "Basic realm=\"hub\"";
                    // Outputs must be assigned before returning; an empty array fills no out
                    // parameters.
                    outputs = new object[0];
                    return null;
                }
                return inner.Invoke(instance, inputs, out outputs);
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                // The same user-name read runs before an asynchronous call is started.
                string userName = UserContext.Instance.UserName;
                return inner.InvokeBegin(instance, inputs, callback, state);
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => inner.InvokeEnd(instance, out outputs, result);
        }
    }
}
