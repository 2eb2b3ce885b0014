/*
 * For each checked source procedure or function whose mapped target id can't be found on the
 * target, this looks up a routine with the same name among all routines in the parent schemas of
 * those target ids, and records an Existed mapping from the source routine to it. AddMapping is
 * the entry point and calls AddRoutineNamesMapping. That method returns early when the filter
 * component isn't a CNS2FilterComponentBase, when no routines are checked, or when every mapped
 * target id was found on the target. All lookups and the new mappings go through the shared
 * _rootManager.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DorleRia.Schema.Common.PlInterfaces;

    public class CNS2AutoMapper : ICNSAutoMapper
    {
        CNS2RootManager _rootManager;

        public CNS2AutoMapper(CNS2RootManager rootManager) { _rootManager = rootManager; }

        public void AddMapping()
        {
            AddRoutineNamesMapping();
        }

        private void AddRoutineNamesMapping()
        {
            // The routine lookups below are called on this subtype, so any other filter component
            // leaves the mappings unchanged.
            if (!(_rootManager.FilterComponent is CNS2FilterComponentBase filterComponent))
            {
                return;
            }

            List<NodeId> proceduresIds = _rootManager.FilterComponent.GetCheckedIDsListSource(false)
                .Where(id => id.Type.In(SQLObject.Procedures, SQLObject.Functions)).ToList();

            if (proceduresIds.Count == 0)
            {
                return;
            }

            // Each checked routine id is keyed to the id that GetMappedOrEqual returns for it on
            // the target side.
            Dictionary<NodeId, NodeId> sourceToRealTargetIdsMap = proceduresIds.ToDictionary(id => id,
                id => _rootManager.Mapper.GetMappedOrEqual(id));

            // procedures and functions on target could be in a different schema and
            // TargetRoot wouldn't have them in its CheckedIDsListSource. So, get them 
            // manually
            CNS2Database targetRoot = filterComponent.GetRoutinesOnTarget(sourceToRealTargetIdsMap.Values.ToList());

            Dictionary<NodeId, NodeId> sourceRoutineIdToRoutineNameMap = new Dictionary<NodeId, NodeId>();
            // Only pairs whose target id is missing from targetRoot are kept. For example, if P1's
            // target resolves and P2's doesn't, only P2 is matched by name below.
            foreach (var sourceToTargetIdMapItem in sourceToRealTargetIdsMap)
            {
                ICNSNode routineOnTarger = targetRoot.FindNodeById(sourceToTargetIdMapItem.Value);

                if (routineOnTarger is null)
                {
                    sourceRoutineIdToRoutineNameMap.Add(sourceToTargetIdMapItem.Key, sourceToTargetIdMapItem.Value);
                }
            }

            if (sourceRoutineIdToRoutineNameMap.Count == 0)
            {
                return;
            }

            CNS2Database sourceRoot = filterComponent.GetRoutinesOnSource(sourceRoutineIdToRoutineNameMap.Keys.ToList());
            // Null parents are dropped and duplicates are removed, so each target schema is
            // queried once.
            List<NodeId> parents = sourceRoutineIdToRoutineNameMap.Values
                .Select(id => id.Parent)
                .Where(sch => sch != null)
                .Distinct()
                .ToList();

            // Now, get all routines within parents
            targetRoot = filterComponent.GetRoutinesInSchemasOnTarget(parents);
            List<ICNSNode> targetRootNodes = targetRoot.GetNodesFullList().ToList();

            foreach (var kvp in sourceRoutineIdToRoutineNameMap)
            {
                ICNSNode sourceNode = sourceRoot.FindNodeById(kvp.Key);

                // If lookup by id fails, the key's name is tried instead; a dotted name is
                // compared with full ids.
                if (sourceNode is null)
                {
                    // Search by name
                    sourceNode = sourceRoot.FindNodeByName(kvp.Key.Name);

                    if (sourceNode is null)
                    {
                        continue;
                    }
                }

                string sourceNodeName = sourceNode.Name;
                // The first target routine with an equal name wins, so when two schemas hold that
                // name, the list order decides.
                ICNSNode nodeOnTarget = targetRootNodes.FirstOrDefault(t => t.Name == sourceNode.Name);

                // The mapping is added only when no Existed mapping is recorded for this source
                // node yet, which stops a duplicate entry.
                if (nodeOnTarget != null
                    && _rootManager.Mapper.GetDistinctMapped(sourceNode.RealFullID, MappingItemTypeInd.Existed) == null)
                {
                    _rootManager.Mapper.Add(sourceNode.RealFullID, nodeOnTarget.RealFullID,
                        null, MappingItemTypeInd.Existed);
                }
            }
        }
    }
}
