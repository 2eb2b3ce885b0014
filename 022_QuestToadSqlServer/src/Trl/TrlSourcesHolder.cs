using System;
using System.Collections;
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// The script sources of an object's preparation runs, each kept under the id of its run; the
    /// last one set is the current source.
    /// </summary>
    public sealed class TrlSourcesHolder : IEnumerable<ITrlSourceAsynchronous>, IDisposable
    {
        private readonly object _sync = new object();
        private readonly List<KeyValuePair<Guid, ITrlSourceAsynchronous>> _sources = new List<KeyValuePair<Guid, ITrlSourceAsynchronous>>();

        /// <summary>Keeps the source of a run (a run set again replaces its source and becomes the last).</summary>
        public void SetTrlSource(ITrlSourceAsynchronous source, Guid id)
        {
            lock (_sync)
            {
                _sources.RemoveAll(pair => pair.Key == id);
                _sources.Add(new KeyValuePair<Guid, ITrlSourceAsynchronous>(id, source));
            }
        }

        public ITrlSourceAsynchronous GetLastSource()
        {
            lock (_sync)
                return _sources.Count == 0 ? null : _sources[_sources.Count - 1].Value;
        }

        public void Clear()
        {
            lock (_sync)
                _sources.Clear();
        }

        public IEnumerator<ITrlSourceAsynchronous> GetEnumerator()
        {
            List<ITrlSourceAsynchronous> copy;
            lock (_sync)
                copy = _sources.ConvertAll(pair => pair.Value);
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
