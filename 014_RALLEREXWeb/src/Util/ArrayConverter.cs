/*
 * Json.NET converter that reads any non-null scalar token as a one-element string array and writes
 * values unchanged.
 */
using System;
using Newtonsoft.Json;

namespace RALLEREX.Web.Util
{
    public class ArrayConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            else
                return new String[] { reader.Value.ToString() };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
