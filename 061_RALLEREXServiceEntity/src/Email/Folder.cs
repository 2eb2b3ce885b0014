using System;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class Folder
    {

        //Every object has a folder id
        [DataMember(Name = "folder_id")]
        public string FolderId { get; set; }

        //user visible folder name of this object
        [DataMember(Name = "folder_name")]
        public string FolderName { get; set; }

        /*
         * user visible, logical folder path of this object in a form
         * str1/str2/str3
         */
        [DataMember(Name = "folder_path")]
        public string FolderPath { get; set; }

        /// <summary>
        /// Converts Folder to a proper string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null FolderPath is treated as empty so the concatenation below never throws; for
            // example, path "a/b" with name "c" gives "a/b/c".
            var path = FolderPath == null ? "" : FolderPath;

            if (!string.IsNullOrEmpty(FolderName))
            {
                path = path + "/" + FolderName;
            }
            else if (string.IsNullOrEmpty(FolderPath))
            {
                // Only reached when both name and path are null or empty.
                path = "No folder assigned";
            }
            // Drops the leading slash that appears when the path is empty but the name is set: ""
            // + "/" + "c" becomes "c".
            return path.TrimStart('/');
        }
    }
}
