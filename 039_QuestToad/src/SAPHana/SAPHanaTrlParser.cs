using System;

using Quest.Common.Util.Extensions;

using Quest.Toad.SAPHana.Util;
using Quest.Toad.Trl;
using System.Web.Script.Serialization;

namespace Quest.Toad.SAPHana
{
    public sealed class SAPHanaTrlParser : TrlParser
    {
        private string hostName;
        private string user;
        private int instance;
        private string tenantDatabase;

        public SAPHanaTrlParser(ITrl trl)
            : base(trl)
        {

        }

        public SAPHanaTrlParser(string trl)
            : base(trl)
        {

        }

        public SAPHanaTrlParser()
        {

        }

        public override string BaseTrl
        {
            get
            {
                // SCHEME_TYPE is prefixed as is, so it must be set before reading;
                // SAPHanaProvider.Trl sets it to the provider type. Without a user the "@" is
                // dropped, and a non-empty tenantDatabase adds a third colon-separated part.
                string endpoint = string.IsNullOrEmpty(user) ? Encode(hostName) : $"{Encode(user)}@{Encode(hostName)}";
                if (string.IsNullOrEmpty(tenantDatabase))
                {
                    return SCHEME_TYPE + "://" + endpoint + ":" + Encode(instance);
                }
                else
                {
                    return SCHEME_TYPE + "://" + endpoint + ":" + Encode(instance) + ":" + Encode(tenantDatabase);
                }
            }
            set
            {
                // If the text after the scheme is admin@db01:0:TEN and Decode leaves it alone,
                // user becomes admin, host db01, instance 0 and tenant TEN.
                if (!string.IsNullOrEmpty(value))
                {
                    string tempTrl = value;
                    //first trim out the Scheme information
                    int pos = value.IndexOf("://");
                    tempTrl = tempTrl.Substring(pos + 3);
                    // The user is cut off at the first "@" and decoded on its own. Host, instance
                    // and tenant are decoded together and only then split on ':'.
                    pos = tempTrl.IndexOf("@");
                    if (pos >= 0)
                    {
                        user = Decode(tempTrl.Substring(0, pos));
                        // remove the user information from the string
                        string trimTrl = Decode(tempTrl.Substring(pos + 1));
                        // Split the rest
                        string[] parts = trimTrl.Split(':');
                        if (parts.Length >= 1)
                        {
                            hostName = parts[0];
                        }
                        if (parts.Length >= 2)
                        {
                            // TryParse sets instance to 0 when the part is not a number. Parts
                            // that are absent leave the earlier hostName, instance or
                            // tenantDatabase in place, because only user is reset on this path.
                            Int32.TryParse(parts[1], out instance);
                        }
                        if (parts.Length >= 3)
                        {
                            tenantDatabase = parts[2];
                        }
                    }
                    else
                    {
                        user = string.Empty;
                        string trimTrl = Decode(tempTrl);
                        // Split the rest
                        string[] parts = trimTrl.Split(':');
                        if (parts.Length >= 1)
                        {
                            hostName = parts[0];
                        }
                        if (parts.Length >= 2)
                        {
                            Int32.TryParse(parts[1], out instance);
                        }
                        if (parts.Length >= 3)
                        {
                            tenantDatabase = parts[2];
                        }
                    }
                }
                else
                {
                    // An empty or null value clears user, host and tenant but leaves instance
                    // unchanged.
                    user = string.Empty;
                    hostName = string.Empty;
                    tenantDatabase = string.Empty;
                }
            }
        }

        public string SCHEME_TYPE { get; set; }

        public string HostName
        {
            get { return hostName; }
            set { hostName = value; }
        }

        public int Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        public string User
        {
            get { return user; }
            set { user = value; }
        }

        public string TenantDatabase
        {
            get { return tenantDatabase; }
            set { tenantDatabase = value; }
        }

        public string Owner
        {
            get
            {
                // Reads the first entry of the base's Extra array, or returns empty when there is
                // none.
                if (Extra != null && Extra.Length >= 1)
                    return Extra[0];
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Retrieves a type of data stored in the Extra element of the TRL.
        /// The data should be serialized/deserialized to/from JSON Format.
        /// </summary>
        /// <typeparam name="T">The type of data currently stored in the extra.  Must have default ctor.</typeparam>
        /// <returns>The extra information</returns>
        public T ExtraData<T>() where T : new()
        {

            // The encoded JSON sits in the second Extra entry. With fewer than two entries a new
            // default T is returned instead of null, and malformed JSON makes Deserialize throw.
            if (Extra != null && Extra.Length >= 2)
            {
                JavaScriptSerializer javaScript = new JavaScriptSerializer();
                return javaScript.Deserialize<T>(Decode(Extra[1]));
            }

            return new T();
        }

        public static string JSONSerializeObject(object T)
        {
            JavaScriptSerializer javaScript = new JavaScriptSerializer();
            // A null argument is serialized as an empty object, "{}", before encoding.
            return Encode(javaScript.Serialize(T ?? new object()));
        }

        public static T JSONDeSerializeObject<T>(string json)
        {
            JavaScriptSerializer javaScript = new JavaScriptSerializer();
            return javaScript.Deserialize<T>(Decode(json));
        }

        /// <summary>
        /// Surrounds a string in quotes
        /// </summary>
        /// <param name="val">A non-null string.</param>
        public static string Quote(string val)
        {
            if (!string.IsNullOrEmpty(val))
            {
                // Only the start is checked: a string that already opens with a quote comes back
                // unchanged, "abc" becomes "\"abc\"", and null or empty is returned as given.
                if (val.StartsWith("\""))
                    return val;
                return $"\"{val}\"";
            }

            return val;
        }

        /// <summary>
        /// Takes a string that starts and ends with a quote and returns the same string without the wrapping quotes.
        /// </summary>
        public static string Unquote(string val)
        {
            if (!string.IsNullOrEmpty(val))
            {
                // Needs a quote at both ends and a length of at least 2. A lone "\"" is therefore
                // returned as is, while "\"\"" becomes an empty string.
                if (val.StartsWith("\"") && val.EndsWith("\"") && val.Length >= 2)
                {
                    return val.Substring(1, val.Length - 2);
                }
            }
            return val;
        }
    }
}
