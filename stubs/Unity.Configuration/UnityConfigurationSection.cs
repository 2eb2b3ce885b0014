// Stand-in for Unity.Configuration (not served): the <unity> config section with its aliases,
// assemblies, namespaces and containers of <register type mapTo name> elements, applied to a
// container of the served Unity package.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        public const string SectionName = "unity";

        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
        private readonly List<string> assemblies = new List<string>();
        private readonly List<string> namespaces = new List<string>();

        public List<ContainerElement> Containers { get; } = new List<ContainerElement>();

        /// <summary>
        /// Only alias, assembly, namespace, container and register elements are read, with their
        /// type, mapTo, name and lifetime; constructor, property and method injection elements are
        /// dropped, unlike the real section.
        /// </summary>
        protected override void DeserializeSection(XmlReader reader)
        {
            XElement root = XElement.Load(reader);
            XNamespace ns = root.Name.Namespace;
            foreach (XElement alias in root.Descendants(ns + "alias"))
            {
                aliases[(string)alias.Attribute("alias")] = (string)alias.Attribute("type");
            }
            assemblies.AddRange(root.Elements(ns + "assembly").Select(e => (string)e.Attribute("name")));
            namespaces.AddRange(root.Elements(ns + "namespace").Select(e => (string)e.Attribute("name")));
            foreach (XElement container in root.Elements(ns + "container"))
            {
                Containers.Add(new ContainerElement
                {
                    Name = (string)container.Attribute("name") ?? string.Empty,
                    Registrations = container.Elements(ns + "register").Select(r => new RegisterElement
                    {
                        TypeName = (string)r.Attribute("type"),
                        MapToName = (string)r.Attribute("mapTo"),
                        Name = (string)r.Attribute("name"),
                        Lifetime = (string)r.Element(ns + "lifetime")?.Attribute("type")
                    }).ToList()
                });
            }
        }

        /// <summary>
        /// Registers in the container every mapping of the named container (an empty name picks
        /// the unnamed one).
        /// </summary>
        public IUnityContainer Configure(IUnityContainer container, string configuredContainerName)
        {
            ContainerElement element = Containers.FirstOrDefault(c => c.Name == (configuredContainerName ?? string.Empty));
            if (element == null)
            {
                throw new ArgumentException("No unity container named '" + configuredContainerName + "' is configured");
            }

            foreach (RegisterElement register in element.Registrations)
            {
                Type from = ResolveType(register.TypeName);
                Type to = string.IsNullOrEmpty(register.MapToName) ? from : ResolveType(register.MapToName);
                // Only "singleton" or a name starting with "ContainerControlled" gives a
                // container-controlled lifetime, and every other name, unknown ones included,
                // gives transient; the real configuration resolves whatever lifetime type or alias
                // is named, such as per-thread or hierarchical.
                ITypeLifetimeManager lifetime = IsSingleton(register.Lifetime) ? new ContainerControlledLifetimeManager() : (ITypeLifetimeManager)new TransientLifetimeManager();
                container.RegisterType(from, to, register.Name, lifetime);
            }
            return container;
        }

        private static bool IsSingleton(string lifetime)
        {
            return lifetime != null && (lifetime.Equals("singleton", StringComparison.OrdinalIgnoreCase) || lifetime.StartsWith("ContainerControlled", StringComparison.OrdinalIgnoreCase));
        }

        private Type ResolveType(string name)
        {
            if (aliases.TryGetValue(name, out string aliased))
            {
                name = aliased;
            }

            Type type = Type.GetType(name);
            if (type != null)
            {
                return type;
            }

            foreach (string candidate in new[] { name }.Concat(namespaces.Select(n => n + "." + name)))
            {
                foreach (string assembly in assemblies)
                {
                    type = Type.GetType(candidate + ", " + assembly);
                    if (type != null)
                    {
                        return type;
                    }
                }
            }
            throw new ConfigurationErrorsException("The type name or alias " + name + " could not be resolved");
        }
    }

    public class ContainerElement
    {
        public string Name { get; set; }

        public List<RegisterElement> Registrations { get; set; }
    }

    public class RegisterElement
    {
        public string TypeName { get; set; }

        public string MapToName { get; set; }

        public string Name { get; set; }

        public string Lifetime { get; set; }
    }
}
