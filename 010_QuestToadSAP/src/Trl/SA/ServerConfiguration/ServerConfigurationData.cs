/*
 * Carries three settable strings: a name, a value and a user name.
 */
using System;

namespace Quest.Toad.SAP.Trl.SA.ServerConfiguration
{
    public sealed class ServerConfigurationData
    {
        public String Name { get; set; }
        public String Value { get; set; }
        public String UserName { get; set; }
    }
}
