using System;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using log4net;
using RALLEREXService.Common.Exception;

namespace RALLEREXService.Misc
{
    /// <summary>
    /// Answers a request that fails before or after its operation (a body that does not
    /// deserialize, an unexpected error) with an HTTP status and the error text as JSON, instead
    /// of a SOAP fault, which a REST client cannot read.
    /// </summary>
    public class JsonErrorHandler : IErrorHandler
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public bool HandleError(Exception error)
        {
            log.Error(error.Message, error);
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            HttpStatusCode status = HttpStatusCode.InternalServerError;
            if (error is RALLEREXException rallerexException)
            {
                status = rallerexException.StatusCode;
            }
            else if (error is SerializationException || error is FormatException || error is InvalidOperationException
                || error.InnerException is SerializationException || error.InnerException is FormatException)
            {
                status = HttpStatusCode.BadRequest;
            }

            fault = Message.CreateMessage(version, null, error.Message, new DataContractJsonSerializer(typeof(string)));
            fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
            var response = new HttpResponseMessageProperty { StatusCode = status };
            response.Headers[HttpResponseHeader.ContentType] = "application/json; charset=utf-8";
            fault.Properties.Add(HttpResponseMessageProperty.Name, response);
            if (WebOperationContext.Current != null)
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = status;
            }
        }
    }
}
