using System;
using System.Collections.Generic;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.LiveCache
{
    /// <summary>
    /// Cached data of a tab that also depends on other objects (e.g. the logins and users of a
    /// permissions tab): once it listens to their TRLs, a change of any of them drops this data too.
    /// </summary>
    [Serializable]
    public class DBObjectLiveCacheWithListener : DBObjectLiveCache
    {
        private readonly List<string> _listenPaths = new List<string>();
        private string _ownerLocation;

        public DBObjectLiveCacheWithListener(ITrl trl, object data)
            : base(trl, data)
        {
        }

        /// <summary>The TRLs this data depends on.</summary>
        public IList<string> ListenPaths
        {
            get { return _listenPaths.AsReadOnly(); }
        }

        public void StartListen(string[] paths, string ownerLocation)
        {
            _ownerLocation = ownerLocation;
            _listenPaths.Clear();
            if (paths != null)
                _listenPaths.AddRange(paths);
        }

        /// <summary>Whether a change of the object at the TRL makes this data stale.</summary>
        public bool DependsOn(string trl)
        {
            if (trl == null)
                return false;
            foreach (string path in _listenPaths)
                if (trl.StartsWith(path, StringComparison.Ordinal))
                    return true;
            return false;
        }

        public override void InvalidateCache(bool update)
        {
            base.InvalidateCache(update);
            if (_ownerLocation != null)
                Quest.Toad.Cache.LiveCache.InvalidateCache(_ownerLocation, update);
        }
    }
}
