/*
 * Builds the app server plugin list from a configuration section, creating each child element's
 * "type" attribute through its parameterless constructor. A child that fails to resolve, create or
 * cast is silently dropped, so the list may be shorter than the section, or empty.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using RALLEREXService.DBConnector;

namespace ToadBI.AppServer
{
    public class PluginSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            ICollection<IAppServerPlugin> plugins = new List<IAppServerPlugin>();
            foreach (XmlNode childNode in section.ChildNodes)
            {
                try
                {
                    // An unknown type name gives null here, which makes CreateInstance throw into
                    // the empty catch.
                    Type pluginType = Type.GetType(childNode.Attributes["type"].Value);
                    IAppServerPlugin plugin = (IAppServerPlugin)Activator.CreateInstance(pluginType);
                    plugins.Add(plugin);
                }
                catch (Exception)
                {

                }
            }
            return plugins;
        }
    }
}
