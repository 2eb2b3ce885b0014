using Quest.Toad.DatabaseMap.ViewModel;
using Quest.Toad.DatabaseMap.ViewModel.SearchAndFilters;
using Quest.Toad.DatabaseMap.ViewModel.Template;
using System;
using System.Collections.Generic;
using System.Linq;

using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.DatabaseMap
{
    /// <summary>
    /// Builds the dependency map for HANA objects from reloaded object references.
    /// </summary>
    public class HANADBMap : DBMapCore
    {
        /// <summary>
        /// data holds two entries per object in order: what it uses, then what uses it. At least
        /// two entries are needed, otherwise nothing is built. The pairs are matched by position to
        /// the input list; objects that no longer exist are skipped.
        /// </summary>
        protected override bool BuildVisualGraph(TrlCollection trls, bool replace, object[] data)
        {
            if (data == null || data.Length < 2)
            {
                return false;
            }

            VisualGraphBuilder graph = new VisualGraphBuilder(this, replace);

            if (replace)
            {
                LegendItems.Clear();
                SearchViewModel.AvailableVertexes.Clear();
            }

            int i = 0;

            foreach (ITrl trl in ReloadTrls(trls))
            {
                if (trl == null)
                {
                    i += 2;
                    continue;
                }

                // Keeps the object the user dragged up to date when it is reloaded with a
                // different Location.
                int idx = draggedTrls.FindIndex(x => CompareTrls(x, trl) && x.Location != trl.Location);
                if (idx != -1)
                {
                    draggedTrls[idx] = trl;
                }
                graph.AddVertex(trl);

                TrlCollection usesTrls = data[i] as TrlCollection;

                if (usesTrls != null)
                {
                    foreach (ITrl usesTrl in usesTrls)
                    {
                        graph.AddVertex(usesTrl);
                        graph.AddEdge(trl.Location, usesTrl.Location);
                    }
                }

                TrlCollection usedByTrls = data[i + 1] as TrlCollection;

                if (usedByTrls != null)
                {
                    foreach (ITrl usedByTrl in usedByTrls)
                    {
                        graph.AddVertex(usedByTrl);
                        graph.AddEdge(usedByTrl.Location, trl.Location);
                    }
                }

                i += 2;
            }

            UpdateDisplayNames(graph.Vertices.Select(x => x.Value));

            graph.ApplyGraphChanges();

            return true;
        }

        /// <summary>
        /// Matches objects by type, schema and name only, leaving out the connection and location.
        /// </summary>
        protected override bool CompareTrls(ITrl trl1, ITrl trl2)
        {
            return trl1.Parser.Type == trl2.Parser.Type &&
                   trl1.Parser.Schema == trl2.Parser.Schema &&
                   trl1.Parser.DatabaseObject == trl2.Parser.DatabaseObject;
        }

        protected override bool VerifyTrlDropped(ITrl trl)
        {
            return ReloadTrl(trl) == null;
        }

        protected override bool VerifyTrlRenamed(ITrl oldTrl, ITrl newTrl)
        {
            return ReloadTrl(newTrl) != null;
        }

        private void UpdateDisplayNames(IEnumerable<VisualVertex> vertexes)
        {
            foreach (VisualVertex vertex in vertexes)
            {
                vertex.PrintName = vertex.Trl.Connection.Scheme.GetObjectName(vertex.Trl, vertex.Trl.Connection.Scheme);
            }
        }
        
        /// <summary>
        /// Loads the current object list for the type and finds the matching object; null means it
        /// no longer exists. The cache, keyed by type and schema, makes a full reload faster.
        /// </summary>
        private ITrl ReloadTrl(ITrl trl, Dictionary<string, TrlCollection> cache = null)
        {
            TrlCollection results;
            string cacheKey = trl.Parser.Type + "\0" + trl.Parser.Schema;

            if (cache == null || !cache.TryGetValue(cacheKey, out results))
            {
                ITrlList trlList = TrlScheme.CreateTrl(trl.Parser.Type, trl.Parser.Schema, null, null,
                    trl.Parser.Extra != null ? trl.Parser.Extra[0] : null, trl.Connection) as ITrlList;
                results = trlList != null ? trlList.GetTrls() : null;
            
                if (cache != null)
                {
                    cache[cacheKey] = results;
                }
            }
            
            if (results != null)
            {
                return results.FirstOrDefault(x => CompareTrls(x, trl));
            }

            return null;
        }

        private TrlCollection ReloadTrls(TrlCollection trls)
        {
            var cache = new Dictionary<string, TrlCollection>();

            // Objects that no longer exist leave a null slot at their own position, so positions
            // match the input.
            ITrl[] buffer = new ITrl[trls.Count];
            int tempCount = 0;

            foreach (ITrl trl in trls)
            {
                buffer[tempCount++] = ReloadTrl(trl, cache);
            }

            return new TrlCollection(buffer);
        }
    }
}
