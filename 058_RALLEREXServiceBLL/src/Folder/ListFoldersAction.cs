/*
 * Answers a folder listing request with UTF-8 JSON in a stream: a single folder by id, the whole
 * folder tree, or the contents under one path. InitActionParameters must store the query first,
 * since every later step reads it, and DoProcess then picks a branch by FolderId. The flat list
 * from the data layer is turned into a name-sorted tree by CreateFolderTree. That tree is either
 * serialized with ids or collapsed by CreateAllFoldersResultSet into nested objects keyed by name.
 * A path is resolved to an id by matching names level by level from the top, and an unknown folder
 * or path ends in a not-found exception.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Unity.Attributes;
using Newtonsoft.Json;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Folder
{
    public class ListFoldersAction : BaseAction<Stream>
    {
        private IFolderDAL FolderDal { get; set; }

        [InjectionConstructor]
        public ListFoldersAction(IFolderDAL folderDal)
        {
            FolderDal = folderDal;
        }

        /// <summary>
        /// Set by InitActionParameters. Validate and DoProcess dereference it directly, so it must
        /// be set before processing.
        /// </summary>
        private QueryParams queryParams;
        public void InitActionParameters(QueryParams queryParams)
        {
            this.queryParams = queryParams;
        }

        protected override bool Validate()
        {
            var folder_id = queryParams.FolderId;
            return true;
        }

        protected override void DoProcess()
        {
            if (OnlyGetSingleFolder)
            {
                GetSingleFolder();
            }
            else
            {
                GetMultipleFolders();
            }
        }

        /// <summary>
        /// Any positive id selects the single-folder branch. Zero or a negative id falls back to
        /// listing, where FolderPath then decides between the whole tree and one path.
        /// </summary>
        private bool OnlyGetSingleFolder => queryParams.FolderId > 0;

        private void GetSingleFolder()
        {
            var folder = FolderDal.GetSingle(queryParams.FolderId, queryParams.IncludeSharewith, "");
            // A folder that is not found comes back as null and is reported as 404, with the
            // message naming it by id, e.g. id[42].
            if(folder == null)
            {
                string folderName = string.Format("id[{0}]", queryParams.FolderId);
                throw new RALLEREXException(string.Format("Folder '{0}' does not exist or is not shared with you.", folderName), HttpStatusCode.NotFound);
            }

            string jsonResult = JsonConvert.SerializeObject(folder);
            // Result is a fresh MemoryStream over the UTF-8 bytes of the JSON, positioned at its
            // start.
            this.Result = new MemoryStream(Encoding.UTF8.GetBytes(jsonResult));
        }

        private void GetMultipleFolders()
        {
            var all_folders = FolderDal.ListFolders(queryParams.IncludeSharewith);
            // With no path the full tree is returned. With ids it is a list of top-level folder
            // objects under a 'folders' key; without ids it is nested objects keyed by folder
            // name, e.g. {"a":{"b":{}}}.
            if (string.IsNullOrEmpty(queryParams.FolderPath))
            {
                string jsonResult = string.Empty;
                var folderTree = CreateFolderTree(all_folders);
                if (queryParams.IncludeIds)
                {
                    jsonResult = JsonConvert.SerializeObject(new { folders = folderTree.SubFolders });
                }
                else
                {
                    Dictionary<string, object> result_set = new Dictionary<string, object>();
                    CreateAllFoldersResultSet(folderTree, result_set);
                    jsonResult = JsonConvert.SerializeObject(result_set.ToDictionary(x => x.Key, y => y.Value));
                }

                this.Result = new MemoryStream(Encoding.UTF8.GetBytes(jsonResult));
                return;
            }

            // Got folder_path 
            var folder_id = GetInputFolderId(queryParams.FolderPath, all_folders);
            // GetInputFolderId yields -1 when any path segment fails to match, and this is
            // reported as a not-found parent.
            if (-1 == folder_id)
            {
                throw new RALLEREXException("The parent parameter is invalid", HttpStatusCode.NotFound);
            }

            string result = "";
            // With ids, the folder is looked up by FolderUtils.GetFolder in a tree rebuilt from
            // the same flat list and serialized. Without ids, only the names one level below it
            // are listed.
            if (queryParams.IncludeIds)
            {
                var all_folders_tree = CreateFolderTree(all_folders);
                result = JsonConvert.SerializeObject(FolderUtils.GetFolder(all_folders_tree, folder_id));
            }
            else
            {
                result = GetSingleLevelSubFolders(folder_id);
            }

            this.Result = new MemoryStream(Encoding.UTF8.GetBytes(result));
        }

        /// <summary>
        /// Relational folders list is a flat list, we need to convert it to a tree.
        /// </summary>
        /// <param name="all_folders"></param>
        /// <returns></returns>
        private static FolderEntity CreateFolderTree(List<FolderEntity> all_folders)
        {
            // The root is a bare entity used only as a container; callers read just its
            // SubFolders.
            FolderEntity root = new FolderEntity();
            // For each candidate parent folder_1, the inner loop attaches every folder not yet
            // placed. A folder whose parent is -1 goes to the root, and one whose FolderParent
            // equals folder_1's id goes under folder_1. AlreadyUsed is set on the entities
            // themselves, so each folder is placed once. A folder whose parent id is neither -1
            // nor present in the list is never attached. Example: with A(id 1, parent -1) and B(id
            // 2, parent 1), the first outer pass puts A under the root and B under A. The work
            // grows with the square of the list size.
            foreach (var folder_1 in all_folders)
            {
                foreach (var folder_2 in all_folders)
                {
                    if (folder_2.AlreadyUsed != true)
                    {
                        if (-1 == folder_2.FolderParent)
                        {
                            root.SubFolders.Add(folder_2);
                            folder_2.AlreadyUsed = true;
                        }
                        else if (folder_1.FolderId == folder_2.FolderParent)
                        {
                            folder_1.SubFolders.Add(folder_2);
                            folder_2.AlreadyUsed = true;
                        }
                    }
                }
            }

            // Sorting runs after the tree is complete, so siblings are ordered by name at every
            // level.
            SortByFolderName(root);

            return root;
        }

        private static void SortByFolderName(FolderEntity folder)
        {
            if (folder.SubFolders == null || folder.SubFolders.Count == 0)
            {
                return;
            }

            // string.CompareTo uses the current culture's comparison, so the order is
            // culture-sensitive rather than ordinal.
            folder.SubFolders.Sort((x, y) => x.FolderName.CompareTo(y.FolderName));
            foreach (var sub in folder.SubFolders)
            {
                if (sub.SubFolders != null && sub.SubFolders.Count > 0)
                {
                    SortByFolderName(sub);
                }
            }
        }

        /// <summary>
        /// Defines the shape of the single-level listing JSON; the lowercase property names become
        /// the keys, e.g. {"count":2,"subfolders":[...]}.
        /// </summary>
        class SubFolders
        {
            public int count { get; set; }
            public List<FolderNameBase> subfolders { get; set; }

            public SubFolders()
            {
                subfolders = new List<FolderNameBase>();
            }
        }

        /// <summary>
        /// Each folder becomes a key in its parent's dictionary, mapped to a new dictionary for its
        /// own children, filled depth-first. When siblings share a name, only the first in sorted
        /// order is kept with its subtree, and the later one is skipped.
        /// </summary>
        private static void CreateAllFoldersResultSet(FolderEntity node, Dictionary<string, object> result)
        {
            if (node.SubFolders == null || node.SubFolders.Count == 0)
            {
                return;
            }

            foreach (var folder in node.SubFolders)
            {
                var dict = new Dictionary<string, object>();
                if (!result.ContainsKey(folder.FolderName))
                {
                    result.Add(folder.FolderName, dict);
                    CreateAllFoldersResultSet(folder, dict);
                }
            }
        }

        /// <summary>
        /// Returns 0 for "/", the id of the last folder for a full match, or -1 otherwise. Names
        /// compare exactly, so case must match.
        /// </summary>
        private static int GetInputFolderId(string folder_path, List<FolderEntity> all_folders)
        {
            int folder_id = -1;

            // Surrounding whitespace is dropped first, so " / " also counts as the root.
            folder_path = folder_path.Trim();

            if ("/" == folder_path)
            {
                folder_id = 0;
                return folder_id;
            }

            // Only one leading slash is removed, so the segments run from the top level down.
            if (folder_path.Length > 1 && '/' == folder_path[0])
            {
                folder_path = folder_path.Substring(1);
            }

            // Example : folder_path = "/folder1/folder2/folder3";
            List<FolderEntity> result = new List<FolderEntity>();
            var folder_list = folder_path.Split('/');
            // Trace for "/a/b": the segments are [a, b]. a must be a top-level folder (parent -1),
            // and b must have the last matched folder's id as its parent. For each segment, the
            // first qualifying folder in list order wins.
            for (int i = 0; i < folder_list.Length; ++i)
            {
                var single_folder = folder_list[i];
                foreach (var folder in all_folders)
                {
                    if (single_folder == folder.FolderName)
                    {
                        if (0 == i)
                        {
                            if (-1 == folder.FolderParent)
                            {
                                result.Add(folder);
                                break;
                            }
                        }
                        else
                        {
                            if (result.Count > 0)
                            {
                                if (folder.FolderParent == result.Last().FolderId)
                                {
                                    result.Add(folder);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Every segment must have produced a match. Fewer matches mean part of the path is
            // unknown, and -1 is returned.
            if (result.Count == folder_list.Length)
            {
                if (result.Last().FolderName == folder_list[folder_list.Length - 1])
                {
                    folder_id = result.Last().FolderId;
                }
            }

            return folder_id;
        }

        private string GetSingleLevelSubFolders(int parentFolderId)
        {
            // Lists only the direct children of the parent, by name, and sets count from the list
            // the data layer returns.
            SubFolders sub = new SubFolders();
            sub.subfolders = FolderDal.ListSubFoldersName(parentFolderId);
            sub.count = sub.subfolders.Count;
            return JsonConvert.SerializeObject(sub);
        }
    }
}
