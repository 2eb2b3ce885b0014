/*
 * Carries two flags, read from JSON by Newtonsoft, saying whether secured and non-secured folders
 * may be created.
 */
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
   public class FolderCreationType
   {
       [JsonProperty("allow_create_secured_folders")]
       public bool AllowCreateSecuredFolders { get; set; }
       [JsonProperty("allow_create_non_secured_folders")]
       public bool AllowCreateNonSecuredFolders { get; set; }
   }
}
