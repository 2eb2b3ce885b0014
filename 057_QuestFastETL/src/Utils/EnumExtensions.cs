/*
 * Lists the values of an enum type T, either as a lazy sequence or as a list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quest.FastETL.Utils
{
	public static class EnumExtensions
	{
		public static IEnumerable<T> GetValues<T>()
		{
			return Enum.GetValues(typeof (T)).Cast<T>();
		}

		/// <summary>
		/// Each value is unboxed to int and parsed back from its number, so T must be an enum whose
		/// underlying type is int.
		/// </summary>
		public static List<T> EnumToList<T>()
		{
			Type enumType = typeof(T);

			Array enumValArray = Enum.GetValues(enumType);
			List<T> enumValList = new List<T>(enumValArray.Length);

			foreach (int val in enumValArray)
			{
				enumValList.Add((T) Enum.Parse(enumType, val.ToString(CultureInfo.InvariantCulture)));
			}

			return enumValList;
		}
	}
}
