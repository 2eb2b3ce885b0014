// Stand-in for System.Workflow.ComponentModel (WF3, not served): values and handlers kept per dependency property.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Workflow.ComponentModel
{
	public abstract class DependencyObject : Component
	{
		private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

		public object GetValue(DependencyProperty dependencyProperty)
		{
			if (dependencyProperty == null)
				throw new ArgumentNullException("dependencyProperty");
			object value;
			if (values.TryGetValue(dependencyProperty, out value))
				return value;
			object defaultValue = dependencyProperty.DefaultMetadata.DefaultValue;
			if (defaultValue == null && dependencyProperty.PropertyType.IsValueType)
				defaultValue = Activator.CreateInstance(dependencyProperty.PropertyType);
			return defaultValue;
		}

		public void SetValue(DependencyProperty dependencyProperty, object value)
		{
			if (dependencyProperty == null)
				throw new ArgumentNullException("dependencyProperty");
			values[dependencyProperty] = value;
		}

		public bool IsBindingSet(DependencyProperty dependencyProperty)
		{
			// This stub always returns false, unlike WF3, which returns true when an ActivityBind
			// is set for the property.
			return false;
		}

		public void RemoveProperty(DependencyProperty dependencyProperty)
		{
			values.Remove(dependencyProperty);
		}

		public void AddHandler(DependencyProperty dependencyEvent, object value)
		{
			Delegate current = values.ContainsKey(dependencyEvent) ? values[dependencyEvent] as Delegate : null;
			values[dependencyEvent] = Delegate.Combine(current, (Delegate)value);
		}

		public void RemoveHandler(DependencyProperty dependencyEvent, object value)
		{
			Delegate current = values.ContainsKey(dependencyEvent) ? values[dependencyEvent] as Delegate : null;
			values[dependencyEvent] = Delegate.Remove(current, (Delegate)value);
		}

		protected T[] GetInvocationList<T>(DependencyProperty dependencyEvent)
		{
			Delegate current = values.ContainsKey(dependencyEvent) ? values[dependencyEvent] as Delegate : null;
			if (current == null)
				return new T[0];
			Delegate[] list = current.GetInvocationList();
			T[] result = new T[list.Length];
			for (int i = 0; i < list.Length; i++)
				result[i] = (T)(object)list[i];
			return result;
		}
	}
}
