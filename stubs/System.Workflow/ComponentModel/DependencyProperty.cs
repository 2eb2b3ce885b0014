// Stand-in for System.Workflow.ComponentModel (WF3, not served): dependency properties as the activities call them.
using System;
using System.Collections.Generic;

namespace System.Workflow.ComponentModel
{
	[Flags]
	public enum DependencyPropertyOptions
	{
		Default = 1,
		ReadOnly = 2,
		Optional = 4,
		Metadata = 8,
		NonSerialized = 16,
		DelegateProperty = 32
	}

	public class PropertyMetadata
	{
		public PropertyMetadata() : this(null, DependencyPropertyOptions.Default) { }
		public PropertyMetadata(object defaultValue) : this(defaultValue, DependencyPropertyOptions.Default) { }
		public PropertyMetadata(DependencyPropertyOptions options) : this(null, options) { }
		public PropertyMetadata(object defaultValue, DependencyPropertyOptions options)
		{
			DefaultValue = defaultValue;
			Options = options;
		}
		public object DefaultValue { get; set; }
		public DependencyPropertyOptions Options { get; set; }
		public bool IsMetaProperty { get { return (Options & DependencyPropertyOptions.Metadata) != 0; } }
		public bool IsReadOnly { get { return (Options & DependencyPropertyOptions.ReadOnly) != 0; } }
	}

	public sealed class DependencyProperty
	{
		private static readonly Dictionary<string, DependencyProperty> registered = new Dictionary<string, DependencyProperty>();

		private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, bool attached)
		{
			Name = name;
			PropertyType = propertyType;
			OwnerType = ownerType;
			DefaultMetadata = metadata ?? new PropertyMetadata();
			IsAttached = attached;
		}

		public string Name { get; private set; }
		public Type PropertyType { get; private set; }
		public Type OwnerType { get; private set; }
		public PropertyMetadata DefaultMetadata { get; private set; }
		public bool IsAttached { get; private set; }
		public bool IsEvent { get { return typeof(Delegate).IsAssignableFrom(PropertyType); } }

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
		{
			return Register(name, propertyType, ownerType, null);
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
		{
			return Add(new DependencyProperty(name, propertyType, ownerType, defaultMetadata, false));
		}

		public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType)
		{
			return RegisterAttached(name, propertyType, ownerType, null);
		}

		public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
		{
			return Add(new DependencyProperty(name, propertyType, ownerType, defaultMetadata, true));
		}

		public static DependencyProperty FromName(string propertyName, Type ownerType)
		{
			lock (registered)
			{
				for (Type t = ownerType; t != null; t = t.BaseType)
				{
					DependencyProperty dp;
					if (registered.TryGetValue(t.FullName + "." + propertyName, out dp))
						return dp;
				}
			}
			return null;
		}

		/// <summary>
		/// A null name or owner type is not checked here and gives NullReferenceException when the
		/// key is built. WF3's Register throws ArgumentNullException instead.
		/// </summary>
		private static DependencyProperty Add(DependencyProperty dp)
		{
			lock (registered)
			{
				string key = dp.OwnerType.FullName + "." + dp.Name;
				if (registered.ContainsKey(key))
					throw new InvalidOperationException("Dependency property '" + key + "' is already registered.");
				registered[key] = dp;
			}
			return dp;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
