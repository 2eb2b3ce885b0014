// Stand-in for System.Workflow.ComponentModel.Serialization (WF3, not served): reading and writing activity trees as XOML markup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Xml;

namespace System.Workflow.ComponentModel.Serialization
{
	public static class StandardXomlKeys
	{
		public const string WorkflowXmlNs = "http://schemas.microsoft.com/winfx/2006/xaml/workflow";
		public const string Definitions_XmlNs = "http://schemas.microsoft.com/winfx/2006/xaml";
		public const string CLRNamespaceQualifier = "clr-namespace:";
		public const string AssemblyNameQualifier = "Assembly=";
	}

	public partial class WorkflowMarkupSerializer
	{
		private const string XNs = StandardXomlKeys.Definitions_XmlNs;

		/// <summary>Writes the object (an activity tree) as XOML.</summary>
		public void Serialize(XmlWriter writer, object obj)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (obj == null)
				throw new ArgumentNullException("obj");
			Dictionary<string, string> prefixes = new Dictionary<string, string>();
			WriteObject(writer, obj, prefixes, true);
		}

		/// <summary>Reads an object (an activity tree) from XOML.</summary>
		public object Deserialize(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			XmlDocument doc = new XmlDocument();
			doc.Load(reader);
			return ReadObject(doc.DocumentElement);
		}

		#region Writing

		private static string XmlNamespaceOf(Type type)
		{
			if (type.Assembly == typeof(WorkflowMarkupSerializer).Assembly)
				return StandardXomlKeys.WorkflowXmlNs;
			return StandardXomlKeys.CLRNamespaceQualifier + type.Namespace + ";" + StandardXomlKeys.AssemblyNameQualifier + type.Assembly.GetName().Name;
		}

		private static string PrefixOf(XmlWriter writer, Type type, Dictionary<string, string> prefixes, out string ns)
		{
			ns = XmlNamespaceOf(type);
			if (ns == StandardXomlKeys.WorkflowXmlNs)
				return null;
			string prefix;
			if (!prefixes.TryGetValue(ns, out prefix))
			{
				prefix = "ns" + prefixes.Count;
				prefixes[ns] = prefix;
			}
			return prefix;
		}

		private void WriteObject(XmlWriter writer, object obj, Dictionary<string, string> prefixes, bool root)
		{
			Type type = obj.GetType();
			string ns;
			string prefix = PrefixOf(writer, type, prefixes, out ns);
			writer.WriteStartElement(prefix, type.Name, ns);
			if (root)
			{
				writer.WriteAttributeString("xmlns", "x", null, XNs);
				if (prefix != null)
					writer.WriteAttributeString("xmlns", null, null, StandardXomlKeys.WorkflowXmlNs);
				// The namespaces of the activities below are declared here once, as WF writes them.
				CompositeActivity rootComposite = obj as CompositeActivity;
				if (rootComposite != null)
					DeclareNamespaces(writer, rootComposite, prefixes);
			}
			Activity activity = obj as Activity;
			if (activity != null && !string.IsNullOrEmpty(activity.Name))
				writer.WriteAttributeString("x", "Name", XNs, activity.Name);

			List<PropertyDescriptor> complex = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(obj))
			{
				if (pd.Name == "Name" && activity != null)
					continue;
				if (pd.SerializationVisibility == DesignerSerializationVisibility.Hidden)
					continue;
				if (pd.ComponentType == typeof(Activity) || pd.ComponentType == typeof(CompositeActivity) || pd.ComponentType == typeof(DependencyObject) || pd.ComponentType == typeof(Component))
				{
					if (pd.Name != "Description" && pd.Name != "Enabled")
						continue;
				}
				object value;
				try
				{
					value = pd.GetValue(obj);
				}
				catch
				{
					continue;
				}
				if (value == null)
					continue;
				if (pd.SerializationVisibility == DesignerSerializationVisibility.Content || (pd.IsReadOnly && value is IList))
				{
					if (value is IList && ((IList)value).Count > 0)
						complex.Add(pd);
					continue;
				}
				if (pd.IsReadOnly)
					continue;
				if (!pd.ShouldSerializeValue(obj) && pd.Attributes[typeof(DesignerSerializationVisibilityAttribute)] == null && IsDefault(pd, value))
					continue;
				string text;
				if (TryToString(pd, value, out text))
					writer.WriteAttributeString(pd.Name, text);
				else
					complex.Add(pd);
			}
			foreach (PropertyDescriptor pd in complex)
			{
				object value = pd.GetValue(obj);
				writer.WriteStartElement(prefix, type.Name + "." + pd.Name, ns);
				IList list = value as IList;
				if (list != null)
				{
					foreach (object item in list)
						if (item != null)
							WriteItem(writer, item, prefixes);
				}
				else
				{
					WriteItem(writer, value, prefixes);
				}
				writer.WriteEndElement();
			}
			CompositeActivity composite = obj as CompositeActivity;
			if (composite != null)
				foreach (Activity child in composite.Activities)
					WriteObject(writer, child, prefixes, false);
			writer.WriteEndElement();
		}

		private static void DeclareNamespaces(XmlWriter writer, CompositeActivity composite, Dictionary<string, string> prefixes)
		{
			foreach (Activity child in composite.Activities)
			{
				string ns;
				bool known = prefixes.ContainsKey(XmlNamespaceOf(child.GetType()));
				string prefix = PrefixOf(writer, child.GetType(), prefixes, out ns);
				if (prefix != null && !known)
					writer.WriteAttributeString("xmlns", prefix, null, ns);
				CompositeActivity inner = child as CompositeActivity;
				if (inner != null)
					DeclareNamespaces(writer, inner, prefixes);
			}
		}

		private void WriteItem(XmlWriter writer, object item, Dictionary<string, string> prefixes)
		{
			Type t = item.GetType();
			if (t == typeof(string) || t.IsPrimitive || t.IsEnum)
			{
				string ns;
				string prefix = PrefixOf(writer, t, prefixes, out ns);
				writer.WriteStartElement(prefix, t.Name, ns);
				writer.WriteString(Convert.ToString(item, CultureInfo.InvariantCulture));
				writer.WriteEndElement();
				return;
			}
			WriteObject(writer, item, prefixes, false);
		}

		private static bool IsDefault(PropertyDescriptor pd, object value)
		{
			DefaultValueAttribute dv = pd.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
			return dv != null && Equals(dv.Value, value);
		}

		private bool TryToString(PropertyDescriptor pd, object value, out string text)
		{
			text = null;
			WorkflowMarkupSerializer custom = CustomSerializer(pd.PropertyType) ?? CustomSerializer(value.GetType());
			if (custom != null && custom.CanSerializeToString(null, value))
			{
				text = custom.SerializeToString(null, value);
				return true;
			}
			if (CanSerializeToString(null, value))
			{
				text = SerializeToString(null, value);
				return true;
			}
			return false;
		}

		private static WorkflowMarkupSerializer CustomSerializer(Type type)
		{
			foreach (DesignerSerializerAttribute a in type.GetCustomAttributes(typeof(DesignerSerializerAttribute), true))
			{
				Type st = Type.GetType(a.SerializerTypeName);
				if (st != null && typeof(WorkflowMarkupSerializer).IsAssignableFrom(st))
					return (WorkflowMarkupSerializer)Activator.CreateInstance(st);
			}
			return null;
		}

		#endregion

		#region Reading

		private static Type ResolveType(XmlElement element)
		{
			string ns = element.NamespaceURI;
			string name = element.LocalName;
			if (ns == StandardXomlKeys.WorkflowXmlNs || string.IsNullOrEmpty(ns))
			{
				// The workflow namespace is mapped by trying three fixed CLR namespace prefixes,
				// where WF looks up the XmlnsDefinition attributes of the loaded assemblies; a
				// workflow type outside these prefixes is not found here.
				foreach (string n in new[] { "System.Workflow.Activities.", "System.Workflow.ComponentModel.", "System." })
				{
					Type t = typeof(WorkflowMarkupSerializer).Assembly.GetType(n + name) ?? Type.GetType(n + name);
					if (t != null)
						return t;
				}
				// Errors in the markup throw InvalidOperationException here, where WF throws
				// WorkflowMarkupSerializationException.
				throw new InvalidOperationException("Unknown workflow type '" + name + "'.");
			}
			if (!ns.StartsWith(StandardXomlKeys.CLRNamespaceQualifier, StringComparison.Ordinal))
				throw new InvalidOperationException("Unknown XML namespace '" + ns + "'.");
			string rest = ns.Substring(StandardXomlKeys.CLRNamespaceQualifier.Length);
			string clrNs = rest;
			string asm = null;
			int semi = rest.IndexOf(';');
			if (semi >= 0)
			{
				clrNs = rest.Substring(0, semi);
				string a = rest.Substring(semi + 1).Trim();
				if (a.StartsWith(StandardXomlKeys.AssemblyNameQualifier, StringComparison.OrdinalIgnoreCase))
					asm = a.Substring(StandardXomlKeys.AssemblyNameQualifier.Length);
			}
			string full = clrNs + "." + name;
			Type type = null;
			if (asm != null)
			{
				string simple = new AssemblyName(asm).Name;
				foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
					if (loaded.GetName().Name == simple)
					{
						type = loaded.GetType(full);
						break;
					}
				if (type == null)
				{
					try { type = Assembly.Load(simple).GetType(full); } catch { }
				}
			}
			if (type == null)
			{
				foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = loaded.GetType(full);
					if (type != null)
						break;
				}
			}
			if (type == null)
				throw new InvalidOperationException("Cannot find type '" + full + "'.");
			return type;
		}

		private object ReadObject(XmlElement element)
		{
			Type type = ResolveType(element);
			if (type == typeof(string) || type.IsPrimitive || type.IsEnum)
				return ConvertText(null, type, element.InnerText);
			object obj = Activator.CreateInstance(type);
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
			foreach (XmlAttribute attr in element.Attributes)
			{
				if (attr.Prefix == "xmlns" || attr.Name == "xmlns")
					continue;
				if (attr.NamespaceURI == XNs)
				{
					if (attr.LocalName == "Name" && obj is Activity)
						((Activity)obj).Name = attr.Value;
					continue;
				}
				PropertyDescriptor pd = props[attr.LocalName];
				if (pd == null)
					throw new InvalidOperationException("Type '" + type.FullName + "' has no property '" + attr.LocalName + "'.");
				// Only {x:Null} and the {} escape are read as markup here; any other value in
				// braces, such as an ActivityBind extension that WF reads as a binding, is
				// converted as plain text.
				if (attr.Value == "{x:Null}")
				{
					pd.SetValue(obj, null);
					continue;
				}
				string text = attr.Value.StartsWith("{}", StringComparison.Ordinal) ? attr.Value.Substring(2) : attr.Value;
				pd.SetValue(obj, ConvertText(pd, pd.PropertyType, text));
			}
			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				if (child == null)
					continue;
				int dot = child.LocalName.IndexOf('.');
				if (dot > 0)
				{
					string propName = child.LocalName.Substring(dot + 1);
					PropertyDescriptor pd = props[propName];
					if (pd == null)
						throw new InvalidOperationException("Type '" + type.FullName + "' has no property '" + propName + "'.");
					List<object> items = new List<object>();
					foreach (XmlNode n in child.ChildNodes)
						if (n is XmlElement)
							items.Add(ReadObject((XmlElement)n));
					if (pd.PropertyType.IsArray && !pd.IsReadOnly)
					{
						// an array property takes a new array of the items (an array's size is fixed)
						Array array = Array.CreateInstance(pd.PropertyType.GetElementType(), items.Count);
						for (int i = 0; i < items.Count; i++)
							array.SetValue(items[i], i);
						pd.SetValue(obj, array);
						continue;
					}
					IList current = typeof(IList).IsAssignableFrom(pd.PropertyType) ? pd.GetValue(obj) as IList : null;
					if (current != null && (pd.IsReadOnly || !(items.Count == 1 && pd.PropertyType.IsInstanceOfType(items[0]))))
					{
						current.Clear();
						foreach (object item in items)
							current.Add(item);
					}
					else if (items.Count == 1)
					{
						pd.SetValue(obj, items[0]);
					}
					continue;
				}
				object childObj = ReadObject(child);
				CompositeActivity composite = obj as CompositeActivity;
				if (composite != null && childObj is Activity)
					composite.Activities.Add((Activity)childObj);
				else if (obj is IList)
					((IList)obj).Add(childObj);
				else
					throw new InvalidOperationException("'" + type.FullName + "' cannot hold '" + childObj.GetType().FullName + "'.");
			}
			return obj;
		}

		private object ConvertText(PropertyDescriptor pd, Type type, string text)
		{
			WorkflowMarkupSerializer custom = CustomSerializer(type);
			if (custom != null)
				return custom.DeserializeFromString(null, type, text);
			if (type == typeof(string))
				return text;
			if (type == typeof(object))
				return text;
			return DeserializeFromString(null, type, text);
		}

		#endregion
	}
}
