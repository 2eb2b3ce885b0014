// Stand-in for System.Workflow.ComponentModel.Serialization (WF3, not served): value-to-string conversion used when activities are written as markup.
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace System.Workflow.ComponentModel.Serialization
{
	public class WorkflowMarkupSerializationManager : IDesignerSerializationManager
	{
		private readonly IDesignerSerializationManager inner;

		public WorkflowMarkupSerializationManager(IDesignerSerializationManager manager)
		{
			inner = manager;
		}

		public IDesignerSerializationManager SerializationManager { get { return inner; } }

		public ContextStack Context { get { return inner != null ? inner.Context : null; } }
		public PropertyDescriptorCollection Properties { get { return inner != null ? inner.Properties : PropertyDescriptorCollection.Empty; } }
		/// <summary>
		/// Handlers given to these two events are dropped and never called, though the
		/// IDesignerSerializationManager contract raises them.
		/// </summary>
		public event ResolveNameEventHandler ResolveName { add { } remove { } }
		public event EventHandler SerializationComplete { add { } remove { } }
		public void AddSerializationProvider(IDesignerSerializationProvider provider) { if (inner != null) inner.AddSerializationProvider(provider); }
		/// <summary>
		/// The arguments, name and container flag are ignored and the parameterless constructor is
		/// used, while the interface expects the arguments to pick the constructor and the instance
		/// to be named and added when asked.
		/// </summary>
		public object CreateInstance(Type type, System.Collections.ICollection arguments, string name, bool addToContainer) { return Activator.CreateInstance(type); }
		public object GetInstance(string name) { return inner != null ? inner.GetInstance(name) : null; }
		public string GetName(object value) { return inner != null ? inner.GetName(value) : null; }
		public object GetSerializer(Type objectType, Type serializerType) { return inner != null ? inner.GetSerializer(objectType, serializerType) : null; }
		public Type GetType(string typeName) { return inner != null ? inner.GetType(typeName) : Type.GetType(typeName); }
		public void RemoveSerializationProvider(IDesignerSerializationProvider provider) { if (inner != null) inner.RemoveSerializationProvider(provider); }
		public void ReportError(object errorInformation) { if (inner != null) inner.ReportError(errorInformation); }
		public void SetName(object instance, string name) { if (inner != null) inner.SetName(instance, name); }
		public object GetService(Type serviceType) { return inner != null ? inner.GetService(serviceType) : null; }
	}

	/// <summary>Writes simple values as strings through their TypeConverter; subclasses handle their own types.</summary>
	public partial class WorkflowMarkupSerializer
	{
		protected internal virtual bool CanSerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
		{
			if (value == null)
				return true;
			Type t = value.GetType();
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Guid) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(decimal) || t == typeof(Type);
		}

		protected internal virtual string SerializeToString(WorkflowMarkupSerializationManager serializationManager, object value)
		{
			if (value == null)
				return null;
			if (value is Type)
				return ((Type)value).AssemblyQualifiedName;
			return TypeDescriptor.GetConverter(value.GetType()).ConvertToString(null, CultureInfo.InvariantCulture, value);
		}

		protected internal virtual object DeserializeFromString(WorkflowMarkupSerializationManager serializationManager, Type propertyType, string value)
		{
			if (propertyType == typeof(Type))
				return Type.GetType(value);
			return TypeDescriptor.GetConverter(propertyType).ConvertFromString(null, CultureInfo.InvariantCulture, value);
		}
	}
}
