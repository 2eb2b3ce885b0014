/*
 * Stores typed values in the ASP.NET Core session as JSON strings and reads them back, returning
 * the type's default value when the key is absent.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace RALLEREX.Web.Extensions
{
	public static class SessionExtensions
	{
		public static void Set<T>(this ISession session, string key, T value)
		{
			session.SetString(key, JsonConvert.SerializeObject(value));
		}

		public static T Get<T>(this ISession session, string key)
		{
			var value = session.GetString(key);
			return value == null ? default(T) : JsonConvert.DeserializeObject<T>(value);
		}
	}
}
