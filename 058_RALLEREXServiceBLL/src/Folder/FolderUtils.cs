/*
 * Holds the path patterns and folder lookups shared by the folder actions. In the patterns, group
 * 1 is the first segment of a slash-separated path and each capture of group 3 is a later one.
 * GetFolder searches a folder tree. GetArtifactFolderFullPath rebuilds an object's path by
 * following parent links in a flat folder list.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Folder
{
    public class FolderUtils
    {
        /// <summary>
        /// Each segment is letters, digits and underscores and may not start with an underscore.
        /// </summary>
        internal const string FOLDER_RESTRICTION_PATTERN = @"^((?!_)[A-Za-z0-9_]+){1}((?:/)((?!_)[A-Za-z0-9_]+))*$";
        internal const string FOLDER_NAME_PATTERN = @"^(?!_)[A-Za-z0-9_]+$";
        internal const string EXISTS_FOLDER_PATTERN = @"^([^/]+){1}((?:/)([^/]+))*$";
        
        /// <summary>
        /// Searches parent and its SubFolders depth-first; returns null when no folder in the tree
        /// has the id.
        /// </summary>
        internal static FolderEntity GetFolder(FolderEntity parent, int folderId)
        {
            if (folderId == parent.FolderId)
            {
                return parent;
            }

            foreach (FolderEntity folder in parent.SubFolders)
            {
                FolderEntity foundFolder = GetFolder(folder, folderId);
                if (foundFolder != null)
                {
                    return foundFolder;
                }
            }

            return null;
        }

        public static string GetArtifactFolderFullPath(IFolderDAL specialFolderDal, string databaseName, string objectName)
        {
            int folderId = specialFolderDal.GetFolderIdAnonymous(databaseName, objectName);
            // An id of 0 means the object has no folder and yields the name of the no-folder
            // entry.
            if (folderId == 0)
            {
                return specialFolderDal.GetNoFolderAssigned().FolderName;
            }

            List<FolderEntity> listfolders = specialFolderDal.ListSimpleFolders();
            bool isFolderParentNull = false;
            string folder_full_path = string.Empty;
            GetFolderFullPathRecursive(listfolders, folderId, ref isFolderParentNull, ref folder_full_path);

            return folder_full_path;
        }

        /// <summary>
        /// Prepends "/" and each folder's name while following FolderParent upward, so C under B
        /// under A, with A's parent -1, gives "/A/B/C". The ref flag is set at the top level and
        /// stops the outer loops from adding more names as the recursion unwinds.
        /// </summary>
        public static void GetFolderFullPathRecursive(List<FolderEntity> allFolder, int folder_id, ref bool is_folder_parent_null, ref string folder_full_path)
        {
            foreach (FolderEntity item in allFolder)
            {
                if (!is_folder_parent_null && item.FolderId == folder_id)
                {
                    folder_full_path = "/" + item.FolderName + folder_full_path;
                    folder_id = item.FolderParent;
                    if (-1 == item.FolderParent || item.FolderParent == null)
                    {
                        is_folder_parent_null = true;
                        return;
                    }
                    GetFolderFullPathRecursive(allFolder, folder_id, ref is_folder_parent_null, ref folder_full_path);
                }
            }
        }

        /// <summary>
        /// -1 returns the no-folder entry without a lookup by id.
        /// </summary>
        public static FolderEntity GetSingel(IFolderDAL folderDal, int folderId, bool includeShareWith = false)
        {
            if (folderId == -1)
            {
                return folderDal.GetNoFolderAssigned();
            }

            FolderEntity folder = folderDal.GetSingle(folderId, includeShareWith, "");
            return folder;
        }
    }
}
