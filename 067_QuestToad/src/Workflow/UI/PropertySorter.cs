using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// Lists an object's properties in PropertyOrder order (properties without the attribute last,
	/// by name), so the property grid shows them as the activity declares.
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes);
			string[] names = properties.Cast<PropertyDescriptor>()
				.OrderBy(p =>
				{
					PropertyOrderAttribute order = (PropertyOrderAttribute)p.Attributes[typeof(PropertyOrderAttribute)];
					return order == null ? int.MaxValue : order.Order;
				})
				.ThenBy(p => p.Name, StringComparer.Ordinal)
				.Select(p => p.Name)
				.ToArray();
			return properties.Sort(names);
		}
	}
}
