using Newtonsoft.Json;
using System.Collections.Generic;

namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines RALLEREX Folder Model.
    /// </summary>
    public class RALLEREXFolder
    {
        /// <summary>
        /// Creates a new instance of RALLEREXFolder.
        /// </summary>
        public RALLEREXFolder()
        {
            // Minus one marks a folder with no id yet, so a fresh instance can't collide with any
            // stored folder id.
            folder_id = -1;
            label = string.Empty;
            // Minus one as parent id means no parent is set, which the shown code treats the same
            // as an unsaved value.
            parent_folder_id = -1;
            is_secured = false;
            can_manage = false;
            // Visible by default, unlike the other permission flags which start false; these
            // nullable flags are never null on a new instance unless set so later.
            is_visibility = true;
            is_manager = false;
            is_publisher = false;
            // Children start as an empty list so tree walks need no null check, but JSON with an
            // explicit null "subfolders" still leaves it null; shared_with is never initialised
            // here and may be null.
            children = new List<RALLEREXFolder>();
        }

        /// <summary>
        /// Gets or sets folder ID.
        /// </summary>
        [JsonProperty(propertyName: "folder_id")]
        public int folder_id { get; set; }

        /// <summary>
        /// Gets or sets folder label.
        /// </summary>
        [JsonProperty(propertyName: "folder_name")]
        public string label { get; set; }

        /// <summary>
        /// Gets or sets parent folder ID.
        /// </summary>
        [JsonProperty(propertyName: "parent_folder_id")]
        public int parent_folder_id { get; set; }

        /// <summary>
        /// Gets or sets folder secured indicator.
        /// </summary>
        [JsonProperty(propertyName: "is_secured")]
        public bool is_secured { get; set; }

        /// <summary>
        /// Gets or sets the owner of folder.
        /// </summary>
        [JsonProperty(propertyName: "owner")]
        public string owner { get; set; }

        /// <summary>
        /// Gets or sets folder creation date.
        /// </summary>
        [JsonProperty(propertyName: "created_at")]
        public string created_at { get; set; }

        /// <summary>
        /// Gets or sets the user modified the folder.
        /// </summary>
        [JsonProperty(propertyName: "modified_by")]
        public string modified_by { get; set; }

        /// <summary>
        /// Gets or sets the date folder modified.
        /// </summary>
        [JsonProperty(propertyName: "modified_at")]
        public string modified_at { get; set; }

        /// <summary>
        /// Gets or sets visibility value for folder.
        /// </summary>
        [JsonProperty(propertyName: "visibility")]
        public Visibility visibility { get; set; }

        /// <summary>
        /// Gets or sets folder manage permission value.
        /// </summary>
        [JsonProperty(propertyName: "can_manage")]
        public bool? can_manage { get; set; }

        /// <summary>
        /// Gets or sets the folder visibility indicator for logged-in user.
        /// </summary>
        [JsonProperty(propertyName: "is_visibility")]
        public bool? is_visibility { get; set; }

        /// <summary>
        /// Gets or sets the folder manager indicator for logged-in user.
        /// </summary>
        [JsonProperty(propertyName: "is_manager")]
        public bool? is_manager { get; set; }

        /// <summary>
        /// Gets or sets the folder publisher indicator for logged-in user.
        /// </summary>
        [JsonProperty(propertyName: "is_publisher")]
        public bool? is_publisher { get; set; }

        /// <summary>
        /// Gets or sets the list of sharing details for the folder.
        /// </summary>
        [JsonProperty(propertyName: "shared_with")]
        public List<SharingDetail> shared_with { get; set; }

        /// <summary>
        /// Gets or sets the list of sub-folders.
        /// </summary>
        [JsonProperty(propertyName: "subfolders")]
        public List<RALLEREXFolder> children { get; set; }
    }
}
