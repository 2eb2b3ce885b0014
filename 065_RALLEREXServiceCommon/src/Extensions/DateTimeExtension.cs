/*
 * Formats DateTime values as strings for UTC output, for output with an offset, and for database
 * use.
 */
using System;

namespace RALLEREXService.Common.Extensions
{
    public static class DateTimeExtension
    {
		public static string ToUTCString(this DateTime input)
		{
			return input.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'");
		}

		public static string ToUTCDetailString(this DateTime input)
		{
			return input.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz");
		}

		public static string ToDBString(this DateTime input)
		{
			// This unquoted ':' follows the current culture's time separator.
			return input.ToString("yyyy-MM-dd HH:mm:ss");
		}

	}
}
