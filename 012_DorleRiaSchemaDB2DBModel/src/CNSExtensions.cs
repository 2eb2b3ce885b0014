/*
 * Lookup helpers for CNS2Database that return null instead of failing when a node is not found.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using System;
    using System.Linq;
    using DorleRia.Schema.Common.PlInterfaces;

    public static class CNSExtensions
    {
        /// <summary>
        /// Returns null for a null id or database, and also when FindNode throws, so callers need
        /// only test for null.
        /// </summary>
        public static ICNSNode FindNodeById(this CNS2Database database, NodeId nodeId)
        {
            if (nodeId == null)
            {
                return null;
            }

            if (database is null)
            {
                return null;
            }

            ICNSNode node = null;
            try
            {
                node = database.FindNode(nodeId);
            }
            catch (Exception) { }

            return node;
        }

        public static ICNSNode FindNodeByName(this CNS2Database database, string nodeName)
        {
            if (string.IsNullOrEmpty(nodeName))
            {
                return null;
            }

            // A name without a dot is matched against Name; a dotted one, such as "S.P", against
            // each node's RealFullID text.
            bool simpleName = !nodeName.Contains(".");

            if (simpleName)
            {
                return database.GetNodesFullList().FirstOrDefault(n => n.Name == nodeName);
            }

            return database.GetNodesFullList().FirstOrDefault(n => n.RealFullID.ToString() == nodeName);
        }
    }
}
