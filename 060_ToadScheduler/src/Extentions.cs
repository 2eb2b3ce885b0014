/*
 * Adds an extension that turns an enum value into display text, using its Description attribute
 * when present and otherwise the value's own name.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Toad.Scheduler
{
	public static class Extentions
	{
		public static string GetEnumDescription(this Enum value)
		{
			var attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
			if (attributes != null && attributes.Any())
			{
				return attributes.First().Description;
			}

			return value.ToString();
		}
	}
}
