// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>What a hub folder list keeps between reads: its top folders and the folders its objects are in.</summary>
    public class CloudListCache : LiveCacheEntry
    {
        private readonly List<TrlFolderInfo> folders = new List<TrlFolderInfo>();

        public CloudListCache(ITrl trl, object data) { Trl = trl; Data = data; }
        public ITrl Trl { get; private set; }
        public object Data { get; set; }
        public string[] TopFolders { get; set; }
        public bool HasFolderInfo { get; private set; }

        public void SetFolderInfo(IEnumerable<TrlFolderInfo> info)
        {
            folders.Clear();
            folders.AddRange(info);
            HasFolderInfo = true;
        }

        public IEnumerable<TrlFolderInfo> GetFolderInfo(ITrl trl) { return folders; }
    }
}
