using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace RALLEREXService.Common.Extensions
{
    public static class StringExtension
    {
		public static bool EqualsIgnoreCase(this string input, string compare)
		{
			return string.Equals(input, compare, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Null, empty or non-numeric input throws a FormatException only when
		/// throwExceptionIfFailed is set.
		/// </summary>
		public static int ToInt(this string input, int defaultOutput = 0, bool throwExceptionIfFailed = false)
		{
			int output;
			if (!int.TryParse(input, out output))
			{
				if (throwExceptionIfFailed)
					throw new FormatException($"'{input}' cannot be converted as int");
				output = defaultOutput;
			}
			return output;
		}

		/// <summary>
		/// Parses with the current culture. A failed parse that does not throw returns
		/// DateTime.MinValue.
		/// </summary>
		public static DateTime ToDate(this string input, bool throwExceptionIfFailed = true)
		{
			DateTime output;
			if (!DateTime.TryParse(input, out output) && throwExceptionIfFailed)
				throw new FormatException($"'{input}' cannot be converted as DateTime");
			return output;
		}

		/// <summary>
		/// The parsed value is treated as local time and converted to UTC.
		/// </summary>
		public static DateTime ToUniversalTime(this string input, bool throwExceptionIfFailed = true)
		{
			return input.ToDate(throwExceptionIfFailed).ToUniversalTime();
		}

		public static string ToUniversalTimeString(this string input, bool throwExceptionIfFailed = true)
		{
			return input.ToUniversalTime(throwExceptionIfFailed).ToUTCString();
		}

		public static string ToUTCDetailString(this string input, bool throwExceptionIfFailed = true)
		{
			return input.ToDate(throwExceptionIfFailed).ToUTCDetailString();
		}

		public static string ToDBTimeString(this string input, bool throwExceptionIfFailed = true)
		{
			return input.ToDate(throwExceptionIfFailed).ToDBString();
		}

		/// <summary>
		/// Convert to double using Invariant culture
		/// </summary>
		/// <param name="input"></param>
		/// <param name="throwExceptionIfFailed"></param>
		/// <returns></returns>
		public static double ToDouble(this string input, bool throwExceptionIfFailed = false)
		{
			var output = 0d;
			// Only digits and a '.' decimal point are accepted, with no sign, grouping or
			// whitespace. "1.5" gives 1.5, while "-1" and "1,5" fail and give 0.
			if (!double.TryParse(input, NumberStyles.AllowDecimalPoint,
				new NumberFormatInfo() {NumberDecimalSeparator = "."}, out output) &&
			    throwExceptionIfFailed)
				throw new FormatException($"'{input}' cannot be converted as double");
			return output;
		}

		public static bool ToBoolean(this string input)
		{
			// Besides "true" and "false" in any case, "1" and "0" are accepted; any other text
			// gives false.
			if (string.IsNullOrEmpty(input)) return false;

			bool result = false;
			if (!bool.TryParse(input, out result))
			{
				if (input.EqualsIgnoreCase("1")) return true;
				else if (input.EqualsIgnoreCase("0")) return false;
			}

			return result;
		}

		public static string Reverse(this string input)
		{
			// Null or whitespace-only input gives an empty string, not the reversed whitespace.
			if (string.IsNullOrWhiteSpace(input))
				return string.Empty;

			var chars = input.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}

		public static string GetFirst(this string input, int howMany)
		{
			if (string.IsNullOrWhiteSpace(input))
				return string.Empty;

			// Counts after trimming, so "  abc ".GetFirst(2) gives "ab". A count at or above the
			// trimmed length returns the whole trimmed string, and a negative count throws from
			// Substring.
			var toTrimInput = input.Trim();
			if (howMany < toTrimInput.Length)
			{
				return toTrimInput.Substring(0, howMany);
			}
			else
			{
				return toTrimInput;
			}
		}

		public static string GetLast(this string input, int howMany)
		{
			if (string.IsNullOrWhiteSpace(input))
				return string.Empty;

			// Counts after trimming, so " abcd ".GetLast(2) gives "cd".
			var toTrimInput = input.Trim();
			if (howMany < toTrimInput.Length)
			{
				return toTrimInput.Substring(toTrimInput.Length - howMany);
			}
			else
			{
				return toTrimInput;
			}
		}

		public static bool IsValidBoolean(this string input)
		{
			if (String.IsNullOrEmpty(input)) return false;
			// Only "true" or "false" in any case pass; "1" and "0" are rejected here even though
			// ToBoolean accepts them.
			if (!input.EqualsIgnoreCase("true") && !input.EqualsIgnoreCase("false")) return false;

			return true;
		}

		public static bool isEmail(this string input)
		{
			try
			{
				// Only FormatException is caught, so null or empty input throws instead of
				// returning false.
				var mAdd = new MailAddress(input);
				// Return true if no exception was thrown
				return true;
			}
			catch (FormatException)
			{
				// Return false if exception occurs
				return false;
			}
		}

		public static bool IsPhone(this string input)
		{
			// This takes into account:
			// (###)###-####
			// ###-###-####
			// #########
			// ### ### ####
			// (###)### ####
			return Regex.Match(input,
				@"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$",
				RegexOptions.IgnoreCase).Success;
		}

		public static bool IsNumber(this string input)
		{
			// match any number
			return Regex.Match(input,
				@"^[0-9]+$",
				RegexOptions.IgnoreCase).Success;
		}

		public static List<string> toList(this string input, char separ)
		{
			// Empty pieces are kept, so "a,,b" gives three items.
			if (string.IsNullOrEmpty(input)) return new List<string>();

			return input.Split(separ).ToList();
		}

		public static int[] toIntArray(this string input, char separ)
		{
			// Null input throws. Pieces that are not integers become 0, e.g. "1,x,3" gives [1, 0,
			// 3].
			var arrays = input.Split(separ);
			var output = new int[arrays.Length];
			for (int i = 0; i < output.Length; i++)
			{
				output[i] = arrays[i].ToInt();
			}

			return output;
		}

		public static bool IsStripSQLInjection(this string sql)
		{
			if (string.IsNullOrEmpty(sql)) return false;

			// Returns true if either pattern matches. r1 is case-sensitive; r2 matches the keyword
			// in any case, as a whole word followed by whitespace.
			string r1 = @"\s+exec(\s|\+)+(s|x)p\w+";
			string r2 = @"\b(INSERT|UPDATE|ALTER|DELETE|UPDATE|DROP|CREATE|TRUNCATE)\s";
			return Regex.IsMatch(sql, r1) || Regex.IsMatch(sql, r2, RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// 支持cultureInfo参数的ToUpper方法
		/// </summary>
		/// <param name="input">value</param>
		/// <param name="cultureInfo">如果为空将使用当前的文化</param>
		public static string ToUpperWithCultureInfo(this string input, CultureInfo cultureInfo = null)
		{
			if (string.IsNullOrEmpty(input))
				return string.Empty;

			// A null culture falls back to the current thread culture.
			if (cultureInfo == null)
				return input.ToUpper(CultureInfo.CurrentCulture);
			return input.ToUpper(cultureInfo);
		}
		/// <summary>
		/// Formats the value of the current instance using the specified format.
		/// </summary>
		/// <param name="format">The format to use.</param>
		/// <param name="args">An object array that contains zero or more objects to format.</param>
		/// <returns>A copy of format in which the format items have been replaced by the string representation of the corresponding objects in args.</returns>
		/// <example>
		/// var output = "Hello {0}!".InvariantCultureFormat("World");
		/// </example>
		public static string InvariantCultureFormat(this string format, params object[] args)
		{
			// Invariant culture keeps number formatting fixed, so 1.5 always renders as "1.5"
			// whatever the thread culture.
			return string.Format(CultureInfo.InvariantCulture, format, args);
		}
	}
}
