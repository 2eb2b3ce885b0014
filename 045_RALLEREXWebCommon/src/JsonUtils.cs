/*
 * Searches a token sequence depth-first for the first property named key, descending into objects
 * and into properties whose value is an object, and returns that value as text, or null when
 * nothing matches.
 */
using Newtonsoft.Json.Linq;
using System;

namespace RALLEREX.Web.Common
{
    public static class JsonUtils
    {
        public static string GetJsonValue(this JEnumerable<JToken> jToken, String key)
        {
            var valueIter = jToken.GetEnumerator();

            while (valueIter.MoveNext())
            {
                JToken jProperty = (JToken)valueIter.Current;
                // Recursion returns its result only when found, so siblings after a nested object
                // are still searched.
                if ((jProperty is JObject) || ((JProperty)jProperty).Value is JObject)
                {
                    string found = GetJsonValue(jProperty.Children(), key);
                    if (found != null)
                        return found;
                    continue;
                }

                // Names compare with ==, so case matters; arrays are not searched inside, and a
                // matching property holding an array returns its JSON text.
                if (((JProperty)jProperty).Name == key)
                {
                    return ((JProperty)jProperty).Value.ToString();
                }
            }

            return null;
        }
    }
}
