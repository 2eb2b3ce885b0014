/*
 * Builds the drop-down list for a property editor: a first entry standing for null, followed by
 * one entry for each constant of the property's enum type, with Nullable<T> unwrapped to T. Each
 * constant is labelled with its GlobalizedNameAttribute text if it has one, otherwise with its
 * field name. ApplyItem writes the chosen entry's value back through the property descriptor, and
 * CompareItem matches the current value to an entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using Quest.Toad.DB2.Common;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe
{
	public sealed class MultiEnumEditor : BaseListEditor
	{
		protected override ArrayList GetItems(ITypeDescriptorContext context, object value)
		{
			ArrayList items = new ArrayList();
			
			// The null entry is labelled GlobalString.Unchanged unless the property carries a
			// GlobalizedNullAsAttribute; the first such attribute found wins.
			string nullValue = GlobalString.Unchanged;

			foreach (Attribute attribute in context.PropertyDescriptor.Attributes)
				if(attribute is GlobalizedNullAsAttribute)
				{
					nullValue = ((GlobalizedNullAsAttribute)attribute).Value;
					break;
				}

			// The null entry always comes first, so choosing it sets the property to null.
			items.Add(new BaseListEditor.ListItem(nullValue, null));

			Type propType = context.PropertyDescriptor.PropertyType;
			// A Nullable<T> property is reduced to T, so a nullable enum property still lists its
			// constants.
			if(propType.IsValueType && propType.FullName.StartsWith("System.Nullable", StringComparison.InvariantCulture))
			{
				propType = Nullable.GetUnderlyingType(context.PropertyDescriptor.PropertyType);
			}
			if(propType.IsEnum)
			{
				FieldInfo[] fiInfos = propType.GetFields();
				foreach(FieldInfo fi in fiInfos)
				{
					// Enum constants are the static fields, so the enum's instance value field is
					// not listed.
					if(fi.IsStatic && !fi.IsSpecialName)
					{
						bool found = false;
						foreach(Attribute attribute in fi.GetCustomAttributes(true))
						{
							if(attribute is GlobalizedNameAttribute)
							{
								items.Add(new BaseListEditor.ListItem(((GlobalizedNameAttribute)attribute).Value, fi.GetValue(null)));
								found = true;
								break;
							}
						}
						if(!found)
						{
							items.Add(new BaseListEditor.ListItem(fi.Name, fi.GetValue(null)));
						}
					}
				}
			}

			return items;
		}

		protected override object ApplyItem(ITypeDescriptorContext context, object item)
		{
			ListItem listItem = (ListItem)item;

			context.PropertyDescriptor.SetValue(context.Instance, listItem.Value);

			return listItem.Value;
		}

		protected override bool CompareItem(object value, object item)
		{
			ListItem listItem = (ListItem)item;

			// object.Equals accepts nulls, so a null current value matches the first entry.
			return object.Equals(value, listItem.Value);
		}
	}
}
