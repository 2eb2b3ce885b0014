/*
 * Describes a hosted browser: pipe names, window handles, URL and an id that defaults to a new
 * Guid.
 */
using System;

using Quest.Analytics.StringResources;
using Newtonsoft.Json;
namespace Quest.Analytics.Utils.Web
{
    public class TDPBrowserProxyData
    {
        /// <summary>
        /// Left out of JSON, so it is null after deserializing.
        /// </summary>
        [JsonIgnore]
        public object ParentControl;


    
        public string PipeName=string.Empty;

        public string ClientPipeName = string.Empty;
        public IntPtr ParentHandle = IntPtr.Zero;
        public IntPtr BrowserHandle = IntPtr.Zero;
        public string URL = string.Empty;
        public Guid Id = Guid.NewGuid();
    }
}
