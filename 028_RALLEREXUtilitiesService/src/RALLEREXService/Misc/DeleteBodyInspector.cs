using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace RALLEREXService.Misc
{
    /// <summary>
    /// Hands a DELETE's body (e.g. the JSON of DELETE keys, licenses, groups/{name}/members) to its operation. Mono's
    /// HTTP channel (HttpReplyChannel.TryReceiveRequest) reads a request's body only for POST and PUT and gives a
    /// DELETE an empty message, leaving the body unread in the HTTP request its request context keeps: it is read
    /// from there with the channel's own encoder, as the channel reads a POST's.
    /// </summary>
    internal class DeleteBodyInspector : IDispatchMessageInspector
    {
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            if (!request.IsEmpty || !request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out object property)
                || ((HttpRequestMessageProperty)property).Method != "DELETE")
            {
                return null;
            }
            object context = OperationContext.Current.RequestContext;
            object httpRequest = Property(Property(context, "Context"), "Request");
            if (httpRequest == null || (long)Property(httpRequest, "ContentLength64") <= 0)
            {
                return null;
            }
            var encoder = (MessageEncoder)Property(Property(context, "Channel"), "Encoder");
            Message body = encoder.ReadMessage((Stream)Property(httpRequest, "InputStream"), int.MaxValue, (string)Property(httpRequest, "ContentType"));
            body.Headers.CopyHeadersFrom(request);
            body.Properties.CopyProperties(request.Properties);
            request = body;
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
        }

        private static object Property(object target, string name)
        {
            return target?.GetType().GetProperty(name)?.GetValue(target);
        }
    }
}
