using System;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// The app server's address from the web's settings, and the JSON calls the repositories share.
    /// </summary>
    public partial class Repository
    {
        /// <summary>
        /// Base address of the app server (ending in '/'), from the setting "AppServer". Where it is set
        /// it is used instead of the install's app-server config file, which is found through the
        /// Windows registry.
        /// </summary>
        public static String AppServerAddress { get; set; }

        protected const string JSON_CONTENT_TYPE = "application/json; charset=utf-8";

        /// <summary>
        /// A path segment made safe for the URI, e.g. an artifact key `db`.`name`.
        /// </summary>
        protected static string Segment(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        protected static T Get<T>(string uri, NetworkCredential cred)
        {
            return Send<T>(uri, null, RequestMethod.GET, cred);
        }

        /// <summary>
        /// Reads the member named key of the JSON object the server replies with, e.g. "users" of
        /// {"count": 2, "users": [...]}; a missing member gives default(T).
        /// </summary>
        protected static T Get<T>(string uri, NetworkCredential cred, string key)
        {
            return Member<T>(Get<JObject>(uri, cred), key);
        }

        protected static T Member<T>(JObject reply, string key)
        {
            JToken member = reply == null ? null : reply[key];
            return member == null || member.Type == JTokenType.Null ? default(T) : member.ToObject<T>();
        }

        /// <summary>
        /// Sends the body as JSON and reads the JSON reply as T; an empty reply gives default(T).
        /// </summary>
        protected static T Send<T>(string uri, object body, RequestMethod method, NetworkCredential cred)
        {
            byte[] data = body == null ? null : Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
            // An empty POST or PUT goes as the empty JSON object: the app server's HTTP layer under
            // Mono stops on a JSON request with no body at all.
            if (data != null && data.Length == 0 && (method == RequestMethod.POST || method == RequestMethod.PUT))
                data = Encoding.UTF8.GetBytes("{}");
            RestResponse response = AuthenticatedRestHelper.Send(uri, JSON_CONTENT_TYPE, method, cred, data);
            if (response == null || response.Body == null)
                return default(T);
            string json = Encoding.UTF8.GetString(response.Body);
            if (typeof(T) == typeof(string) && !json.TrimStart().StartsWith("\""))
                return (T)(object)json;
            return JsonConvert.DeserializeObject<T>(json);
        }

        protected static void Send(string uri, object body, RequestMethod method, NetworkCredential cred)
        {
            Send<string>(uri, body, method, cred);
        }
    }
}
