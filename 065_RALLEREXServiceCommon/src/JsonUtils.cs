using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace RALLEREXService.Common
{
    /// <summary>
    /// Reading values out of parsed JSON.
    /// </summary>
    public static class JsonUtils
    {
        /// <summary>
        /// Returns the value of the property with the given name among the tokens (the children of
        /// an object), as a string; null when there is no such property or its value is null.
        /// </summary>
        public static string GetJsonValue(IEnumerable<JToken> tokens, string name)
        {
            var property = tokens.OfType<JProperty>().FirstOrDefault(p => p.Name == name);
            if (property == null || property.Value.Type == JTokenType.Null)
            {
                return null;
            }
            return property.Value.ToString();
        }

        /// <summary>
        /// Returns the value of the named property of a JSON object as a string.
        /// </summary>
        public static string GetJsonValue(JToken token, string name)
        {
            return GetJsonValue(token.Children(), name);
        }
    }
}
