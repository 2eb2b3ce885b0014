/*
 * Plain data shapes for an artifact record and its sharing entries; with Newtonsoft.Json's default
 * settings, public fields map to JSON properties with these same snake_case names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    public class HubArtifactObject
    {
        public bool can_manage;
        /// <summary>
        /// Strings and collections start empty rather than null, so a freshly built object can be
        /// read without null checks; can_manage defaults to false.
        /// </summary>
        public string key = "";
        public string contributor_code = "";
        public string artifact_type = "";
        public string version = "";
        public string name = "";
        public string description = "";
        public string visibility = "";
        public List<HubArtifactSharedWith> shared_with = new List<HubArtifactSharedWith>();
        public string folder = "";
        public string[] tags = new string[0];
        public string owner = "";
        public string created_at = "";
        public string modified_by = "";
        public string modified_at = "";
        public string etag = "";
        public string database = "";
    }
    public class HubArtifactSharedWith
    {
        public string user_name;
        public bool can_manage;
    }
}
