/*
 * Keeps per-node drop settings in the DropOptions dictionary of the DB2 root manager, keyed by
 * NodeId. The get, set and clear helpers first check that the root manager is a CNS2RootManager.
 * The node overload uses the node's RealFullID and its own root manager. FindDropDependent and
 * ContainsDropDependent narrow a set of ids to those whose stored settings have DropDependent set.
 */
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
    public class NodeDropOptions
    {
        public bool Hierarchy { get; set; }
        public bool DropDependent { get; set; }
        public bool Restrict { get; set; }
    }

    public static class NodeDropOptionsExtensions
    {
        /// <summary>
        /// Returns null when no settings were stored for the id. Throws ArgumentNullException for a
        /// null root manager and InvalidOperationException for one that is not a CNS2RootManager.
        /// </summary>
        public static NodeDropOptions GetDropOptions(this NodeId nodeId, ICNSRootManager rootManager)
        {
            if (rootManager == null) throw new ArgumentNullException(nameof(rootManager));
            if (!(rootManager is CNS2RootManager)) throw new InvalidOperationException($"{nameof(rootManager)} must be {nameof(CNS2RootManager)}");

            NodeDropOptions opt;
            if ((rootManager as CNS2RootManager).DropOptions.TryGetValue(nodeId, out opt))
            {
                return opt;
            }
            return null;
        }

        /// <summary>
        /// The node must implement IHasRootManager; otherwise the explicit cast throws
        /// InvalidCastException.
        /// </summary>
        public static NodeDropOptions GetDropOptions(this ICNSNode node)
        {
            NodeId id = node.RealFullID;
            return id.GetDropOptions(((IHasRootManager)node).RootManager);
        }

        /// <summary>
        /// Replaces any earlier entry for the same id, so the last call wins. A stored null reads
        /// back the same as no settings.
        /// </summary>
        public static void SetDropOptions(this NodeId nodeId, NodeDropOptions dropOptions, ICNSRootManager rootManager)
        {
            if (rootManager == null) throw new ArgumentNullException(nameof(rootManager));
            if (!(rootManager is CNS2RootManager)) throw new InvalidOperationException($"{nameof(rootManager)} must be {nameof(CNS2RootManager)}");

            CNS2RootManager db2RootManager = rootManager as CNS2RootManager;
            if (db2RootManager.DropOptions.ContainsKey(nodeId))
            {
                db2RootManager.DropOptions[nodeId] = dropOptions;
            }
            else
            {
                db2RootManager.DropOptions.Add(nodeId, dropOptions);
            }
        }

        /// <summary>
        /// Count() walks the whole filtered sequence rather than stopping at the first match.
        /// </summary>
        public static bool ContainsDropDependent(this IEnumerable<NodeId> nodeIds, ICNSRootManager rootManager)
        {
            return nodeIds.FindDropDependent(rootManager).Count() > 0;
        }

        /// <summary>
        /// The filter is deferred, so the root manager checks in GetDropOptions run only when the
        /// result is enumerated, and an empty id list never triggers them. Ids without stored
        /// settings are excluded.
        /// </summary>
        public static IEnumerable<NodeId> FindDropDependent(this IEnumerable<NodeId> nodeIds, ICNSRootManager rootManager)
        {
            return nodeIds.Where(n =>
            {
                NodeDropOptions opts = n.GetDropOptions(rootManager);
                return opts != null && opts.DropDependent;
            });
        }

        /// <summary>
        /// Removes the settings of every node at once, with the same root manager checks as the
        /// other helpers.
        /// </summary>
        public static void ClearDropOptions(this ICNSRootManager rootManager)
        {
            if (rootManager == null) throw new ArgumentNullException(nameof(rootManager));
            if (!(rootManager is CNS2RootManager)) throw new InvalidOperationException($"{nameof(rootManager)} must be {nameof(CNS2RootManager)}");

            CNS2RootManager db2RootManager = rootManager as CNS2RootManager;
            db2RootManager.DropOptions.Clear();

        }
    }
}
