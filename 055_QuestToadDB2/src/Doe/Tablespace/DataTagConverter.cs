/*
 * Maps a table space's integer data tag to the text a property grid shows, and maps that text
 * back. -2 appears as Default, -1 as Inherit and 0 as None. It also offers a fixed drop-down list
 * whose entries depend on the TablespaceProperties being edited.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Quest.Toad.DB2.Doe.Tablespace
{
	internal class DataTagConverter: Int32Converter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type t)
		{
			return t == typeof (string);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			switch ((int)value)
			{
				case -2:
					return "Default";	
				case -1:
					return "Inherit";
				case 0:
					return "None";
				// Any other number keeps its plain decimal text, so 5 shows as "5".
				default:
					return value.ToString();
			}
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			switch (value as string)
			{
				case "Default":
					return -2;
				case "Inherit":
					return -1;
				case "None":
					return 0;
			}
			// Text that is not one of the three names goes through int.Parse, so "7" becomes 7.
			return int.Parse(value as string);
		}
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			TablespaceProperties tsProps = context.Instance as TablespaceProperties;
			ArrayList arrValues = new ArrayList();
			// Default (-2) is listed only when the table space is not being altered. Inherit (-1)
			// is listed only under automatic management. 0 through 9 always follow, so an altered
			// automatic table space lists -1, 0, 1 … 9.
			if (!tsProps.IsAlter)
			{
				arrValues.Add(-2);
			}
			if (tsProps.ManagedByAuto == TSManagedByAuto.AUTOMATIC)
			{
				arrValues.Add(-1);
			}
			arrValues.AddRange(new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9});
			return new StandardValuesCollection(arrValues);
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// Returning true limits the grid to the listed values instead of free typing.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

	}
}
