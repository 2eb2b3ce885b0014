// Stand-in for the desktop host's query builder document: the connections a query-builder project (.tsm) stores, and swapping them.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;

namespace Quest.Toad.QueryBuilder
{
    public partial class QueryBuilder : Quest.Toad.Gui.DocumentForm
    {
        public bool CanShowDialogSaveResults { get; set; }
        public bool CanChangeConnection { get; set; }

        /// <summary>The connections under SqlModelerElement/Connections.</summary>
        public static List<IConnectMediator> GetConnections(string projectPath)
        {
            List<IConnectMediator> result = new List<IConnectMediator>();
            XmlDocument doc = Load(projectPath);
            XmlNode connections = doc == null ? null : doc.SelectSingleNode("SqlModelerElement/Connections");
            if (connections != null)
                foreach (XmlNode node in connections.ChildNodes)
                    result.Add(ConnectMediator.CreateInstance(node.OuterXml));
            return result;
        }

        /// <summary>Replaces the stored connections with those of the given open connections and saves the project.</summary>
        public static void DoChangeConnectionAndSaveToFile(string projectPath, Dictionary<IConnectMediator, IConnection> connections)
        {
            XmlDocument doc = Load(projectPath);
            if (doc == null)
                return;
            XmlNode root = doc.SelectSingleNode("SqlModelerElement");
            XmlNode node = root.SelectSingleNode("Connections");
            if (node == null)
                node = root.AppendChild(doc.CreateElement("Connections"));
            node.RemoveAll();
            foreach (IConnection connection in connections.Values)
            {
                XmlDocument mediator = new XmlDocument();
                mediator.LoadXml(connection.ConnectOptions.Xml);
                node.AppendChild(doc.ImportNode(mediator.DocumentElement, true));
            }
            doc.Save(projectPath);
        }

        private static XmlDocument Load(string projectPath)
        {
            if (!File.Exists(projectPath))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(projectPath);
            return doc;
        }
    }
}
