/*
 * Registers the Cassandra database provider. It hands out a new create-params control on each
 * request and turns a stored datasource XML, as built by that control, into readable host, port,
 * keyspace and user lines.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Quest.Toad.Db;
using Quest.Toad.Plugin;

namespace Quest.Toad.CloudDB.DatabaseProviders.Cassandra
{
    public class CassandraDatabaseProvider : DatabaseProviderBase
    {
        public override string GetConfigDisplayValues(string xml)
        {           
            XNamespace ns = "http://wiki.hubschema.example/index.php/Xmlns/datasource";
            // Single throws unless exactly one connection element exists in that namespace.
            var connectionNode = XElement.Parse(xml).Descendants(ns + "connection").Single();
            var uri = new Uri((string)connectionNode.Attribute("uri"));
            var username = (string)connectionNode.Attribute("username");
            var displayValues = new System.Text.StringBuilder();
            displayValues.AppendFormat("HOST: {0}\r\n", uri.Host);
            displayValues.AppendFormat("PORT: {0}\r\n", uri.Port);
            displayValues.AppendFormat("KEYSPACE: {0}\r\n", uri.Segments[1]);
            // A missing username attribute gives null, which prints as an empty value.
            displayValues.AppendFormat("USERNAME: {0}", username);
            return displayValues.ToString();
        }        

        /// <summary>
        /// Ignores both arguments and returns a fresh, empty control each time.
        /// </summary>
        public override DatabaseCreateProviderSpecificParamsBase GetDatabaseCreateControl(IConnection conn, bool needControl)
        {
            return new CassandraDatabaseCreateParams();
        }

        public override int DatabaseOverlayImageIndex
        {
            get
            {
                return 723;
            }
        }

        public override bool SupportsSubTables()
        {
            return true;
        }
    }
}
