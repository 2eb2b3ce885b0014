/*
 * Reads and changes the hub's folder tree through the folders resource, sending the caller's
 * credentials with each request. Reads return either one tree under a root made on the client, or
 * a single folder found by id or by path. Writes address folders by path, except renaming, which
 * uses the folder id.
 */
using System.Collections.Generic;
using System.Net;
using RALLEREX.Web.Common;
using RALLEREX.Web.Model;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// The hub's folders on the app server.
    /// </summary>
    public class FolderRepository : Repository
    {
        private string FoldersURI { get { return RallerexServiceURI + Constants.FOLDERS; } }

        public RALLEREXFolder GetFolderStructure(NetworkCredential cred)
        {
            // With include_ids the server answers {"folders": [the top folders, each with its subfolders]}.
            var folders = Get<List<RALLEREXFolder>>(FoldersURI + "?include_ids=true&include_sharewith=true", cred, Constants.FOLDERS) ?? new List<RALLEREXFolder>();
            // Wraps the top folders in a root that exists only on the client, with id and parent
            // id -1 and an empty label, so callers always get one tree; when the server gives no
            // answer its children list is empty.
            return new RALLEREXFolder { folder_id = -1, parent_folder_id = -1, label = string.Empty, children = folders };
        }

        public RALLEREXFolder GetSingleFolder(string folderId, NetworkCredential cred)
        {
            return Get<RALLEREXFolder>(FoldersURI + "?folder_id=" + Segment(folderId), cred);
        }

        /// <summary>
        /// The folder at the given path, one name per level.
        /// </summary>
        public RALLEREXFolder GetFolder(string[] folderPath, NetworkCredential cred)
        {
            // The levels are joined with "/" before Segment, so {"Sales","East"} becomes
            // "Sales/East".
            return Get<RALLEREXFolder>(FoldersURI + "?include_ids=true&folder_path=" + Segment(string.Join("/", folderPath)), cred);
        }

        public FolderCreationType GetFolderCreationType(NetworkCredential cred)
        {
            return Get<FolderCreationType>(FoldersURI + "/creation-type", cred);
        }

        /// <summary>
        /// Creates the given folders of the path, one after the other, each under its parent folder.
        /// </summary>
        public void CreateFolder(string[] folderPath, List<RALLEREXFolder> folders, NetworkCredential cred)
        {
            // Folders are posted in list order, one request each, and every request carries the
            // same path query.
            foreach (var folder in folders)
            {
                // Visibility is sent as the enum's name text, not its number.
                var entity = new { folder_name = folder.label, parent_folder_id = folder.parent_folder_id, owner = folder.owner, visibility = folder.visibility.ToString(), is_secured = folder.is_secured };
                Send(FoldersURI + "?path=" + Segment(string.Join("/", folderPath)), entity, RequestMethod.POST, cred);
            }
        }

        public void DropFolder(string folderPath, NetworkCredential cred)
        {
            // DELETE carries no body; the folder is named only by the path query.
            Send(FoldersURI + "?path=" + Segment(folderPath), null, RequestMethod.DELETE, cred);
        }

        public void MoveFolder(string folderPath, string targetFolderPath, NetworkCredential cred)
        {
            Send(FoldersURI + "/move", new { folder = folderPath, target_folder = targetFolderPath }, RequestMethod.PUT, cred);
        }

        public void RenameFolder(string folderId, string folderName, NetworkCredential cred)
        {
            Send(FoldersURI + "/" + Segment(folderId) + "/name", new { name = folderName }, RequestMethod.PUT, cred);
        }

        public void UpdateFolderProperties(RALLEREXFolder folder, NetworkCredential cred)
        {
            Send(FoldersURI + "/properties", folder, RequestMethod.PUT, cred);
        }
    }
}
