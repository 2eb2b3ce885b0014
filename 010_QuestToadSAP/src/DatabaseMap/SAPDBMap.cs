using System.Collections.Generic;
using System.Linq;
using Quest.Toad.DatabaseMap.ViewModel;
using Quest.Toad.Log;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.DatabaseMap
{
    public class SAPDBMap : DBMapCore
    {
        #region Protected methods

        /// <summary>
        /// data holds pairs per source object: data[2k] lists children and data[2k+1] lists parents
        /// of the k-th object. Any object that fails to reload is skipped along with its pair, so
        /// later objects keep their own pairs.
        /// </summary>
        protected override bool BuildVisualGraph(TrlCollection trls, bool replace, object[] data)
        {
            if (data == null || data.Length < 2) return false;

            var graphBuilder = new VisualGraphBuilder(this, replace);

            // In replace mode the legend and search list are rebuilt from scratch.
            if (replace)
            {
                LegendItems.Clear();
                SearchViewModel.AvailableVertexes.Clear();
            }

            int j = 0;
            foreach (var trl in ReloadTrls(trls))
            {
                if (trl == null)
                {
                    j += 2;
                    continue;
                }
                // A dragged entry that matches by identity but sits at an old location is swapped
                // for the reloaded object, so it tracks the current one.
                int ind = this.draggedTrls.FindIndex(x => CompareTrls(x, trl) && x.Location != trl.Location);
                if (ind != -1) this.draggedTrls[ind] = trl;
                graphBuilder.AddVertex(trl);

                var childs = data[j] as TrlCollection;

                if (childs != null)
                {
                    foreach (var child in childs)
                    {
                        graphBuilder.AddVertex(child);
                        // Edges run from parent to child, so the object points to its children and
                        // its parents point to it.
                        graphBuilder.AddEdge(trl.Location, child.Location);
                    }
                }

                var parents = data[j + 1] as TrlCollection;

                if (parents != null)
                {
                    foreach (var parent in parents)
                    {
                        graphBuilder.AddVertex(parent);
                        graphBuilder.AddEdge(parent.Location, trl.Location);
                    }
                }

                j += 2;
            }

            // Display names are refreshed on every vertex, including children and parents, before
            // the builder commits.
            UpdateDisplayNames(graphBuilder.Vertices.Select(x => x.Value));

            graphBuilder.ApplyGraphChanges();

            return true;
        }

        /// <summary>
        /// An object counts as dropped when a fresh lookup no longer finds it.
        /// </summary>
        protected override bool VerifyTrlDropped(ITrl trl)
        {
            return ReloadTrl(trl, null) == null;
        }

        protected override bool VerifyTrlRenamed(ITrl oldTrl, ITrl newTrl)
        {
            return ReloadTrl(newTrl) != null;
        }

        #endregion // Protected methods

        #region Private methods

        private void UpdateDisplayNames(IEnumerable<VisualVertex> vertexes)
        {
            foreach (var vertex in vertexes)
            {
                vertex.PrintName = vertex.Trl.Connection.Scheme.GetObjectName(vertex.Trl, vertex.Trl.Connection.Scheme);
            }
        }

        /// <summary>
        /// Re-fetches objects of the same type and schema and returns the one matching by
        /// CompareTrls, or null. Pass a cache to share one fetch per type across a batch; the cache
        /// key is the type, schema and object name.
        /// </summary>
        private ITrl ReloadTrl(ITrl trl, Dictionary<string, TrlCollection> cache = null)
        {
            TrlCollection typedTrls;
            string key = trl.Parser.Type + "\n" + trl.Parser.Schema + "\n" + (trl.Parser.Extra != null ? trl.Parser.Extra[0] : null);

            if (cache == null || !cache.TryGetValue(key, out typedTrls))
            {
                var trlList = TrlScheme.CreateTrl(trl.Parser.Type,
                    trl.Parser.Schema, //trlSchema
                    null, //filter
                    null, //pattern
                    trl.Parser.Extra != null ? trl.Parser.Extra[0] : null, //objectName: object from context menu
                    trl.Connection) as ITrlList;

                typedTrls = trlList != null ? trlList.GetTrls() : null;

                if (cache != null)
                {
                    cache[key] = typedTrls;
                }
            }

            return typedTrls == null ? null : typedTrls.Where(x => CompareTrls(x, trl)).FirstOrDefault();
        }

        private TrlCollection ReloadTrls(TrlCollection trls)
        {
            var cache = new Dictionary<string, TrlCollection>();
            // Unfound objects leave a null slot at their own position, so positions match the
            // input.
            ITrl[] arr = new ITrl[trls.Count];
            int j = 0;
            foreach (var trl in trls)
            {
                var res = ReloadTrl(trl, cache);
                arr[j++] = res;
            }

            return new TrlCollection(arr);
        }

        #endregion // Private methods

        public SAPDBMap()
        {

        }


    }

}
