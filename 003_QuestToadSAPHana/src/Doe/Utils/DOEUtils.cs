using System;
using System.Collections;
using System.Collections.Generic;
using Quest.Toad.SAPHana.Doe.Common;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe.Utils
{
	public sealed class DoeUtils
	{
		/// <summary>
		/// Gets the globalized name.
		/// </summary>
		/// <param name="eValue">The enum value.</param>
		public static string GetGlobalizedName(Enum eValue)
		{
		    return EnumExtensions.GlobalizedName(eValue);
		}

		/// <summary>
		/// Encloses the specified name in square brackets. Handles specific syntaxis
		/// like several qualifiers in single string.
		/// </summary>
		/// <param name="asNames">The object names array.</param>
		public static string EncloseInSquareBrackets(params string[] asNames)
		{
			// A null array returns an empty string, not null.
			string qualifiedName = string.Empty;
			if (asNames != null)
			{
				string[] newNames = new string[asNames.Length];
				for (int i = 0; i < asNames.Length; i++)
				{
					// Null or empty parts become empty strings but keep their slot, so a missing
					// part still leaves its dot, for example "", "t" gives ".[t]".
					newNames[i] = string.IsNullOrEmpty(asNames[i]) ? string.Empty : (ConstStrings.SqlDelimiter_SquareOpen + DuplicateBrackets(asNames[i]) + ConstStrings.SqlDelimiter_SquareClose);
				}
				qualifiedName = CompoundName(newNames);
			}
			return qualifiedName;
		}

		private static string DuplicateBrackets(string str)
		{
			// Doubling each closing bracket keeps it inside the identifier, so a]b becomes [a]]b];
			// opening brackets need no escape.
			return str.Replace(ConstStrings.SqlDelimiter_SquareClose, "]]");
		}

		/// <summary>
		/// Compounds the name with specified names (concatenates with delimiter).
		/// </summary>
		public static string CompoundName(params string[] asNames)
		{
			string qualifiedName = StringConcatWDelimiter(ConstStrings.SqlDelimiter_Dot, asNames);
			return qualifiedName;
		}

		/// <summary>
		/// Concatenates the strings with delimiter.
		/// </summary>
		/// <param name="sDelimiter">The string delimiter.</param>
		/// <param name="ilst">The strings list.</param>
		public static string StringConcatWDelimiter(string sDelimiter, IList ilst)
		{
			// A null list gives an empty string; a null element would throw on ToString.
			string sResult = string.Empty;
			if (ilst != null)
			{
				string[] str = new string[ilst.Count];
				for (int i = 0; i < ilst.Count; i++)
				{
					str[i] = ilst[i].ToString();
				}
				sResult = string.Join(sDelimiter, str);
			}
			return sResult;
		}

		/// <summary>
		/// Encloses the in script string.
		/// </summary>
		/// <param name="currentString">Current script string.</param>
		public static string EncloseInScriptString(string currentString)
		{
			// Prefixes the quoted literal with the string-constant marker, such as N for a Unicode
			// literal.
			return ConstStrings.SqlIdentifierStart_StringConst + EncloseInScriptStringWithoutN(currentString);
		}

		/// <summary>
		/// Encloses the in script string without N.
		/// </summary>
		/// <param name="currentString">Current script string.</param>
		public static string EncloseInScriptStringWithoutN(string currentString)
		{
			return ConstStrings.SqlDelimiter_QuotationMark + DuplicateQuotas(currentString) + ConstStrings.SqlDelimiter_QuotationMark;
		}

		/// <summary>
		/// Duplicates quotation symbols.
		/// </summary>
		/// <param name="str">The string to check for quotas.</param>
		public static string DuplicateQuotas(string str)
		{
			// Null passes through unchanged, so a null input to EncloseInScriptStringWithoutN
			// yields just the two quotation marks.
			if (str == null)
				return null;

			// Each quotation mark is doubled so that O'Brien becomes O''Brien inside the literal.
			return str.Replace(ConstStrings.SqlDelimiter_QuotationMark, "''");

		}
	}
}
