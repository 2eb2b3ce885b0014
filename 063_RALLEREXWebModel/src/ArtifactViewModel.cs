/*
 * Builds a folder tree from artifact summaries and converts it into nodes for a UI tree view.
 * AddChild splits an artifact's slash-separated folder path and adds each missing level through
 * AddTreeStructureNode, after checking IsTreeNodePresent. It then attaches the artifact to the
 * last level through AddArtifactDetailToNode. Nodes are identified by folder name plus a path such
 * as $root/a/b, and each keeps a parent_node link. CUITreeData walks children recursively,
 * producing one node per folder with its artifacts after its subfolders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    public class TreeStructure
    {
        // folders name
        public string folder_name { get; set; }
        //full folder path,unique key
        public string folder_path { get; set; }

        /// <summary>
        /// Artifacts filed directly in this folder; every constructor creates the list, so callers
        /// can add to it without a null check.
        /// </summary>
        public List<ArtifactInfo> artifacts_info;
        // sub folders of that folder
        public List<TreeStructure> children;
        // parent folder
        public TreeStructure parent_node;

        //Directories
        public List<CUItreeNode> CUITreeData
        {
            get
            {
                List<CUItreeNode> fileTreeNodes = new List<CUItreeNode>();
                // Only children become nodes, so the node this property is read on adds no entry
                // of its own and its own artifacts_info is not listed.
                foreach (var child in children)
                {
                    var fileTree = new CUItreeNode()
                    {
                        //create id i.e.key from CUITreeData to match it in fileview 
                        id = child.folder_name,
                        label = child.folder_name,
                        icon = "ticfolder-close"
                    };

                    //recurisive add directories in tree 
                    fileTree.children = child.CUITreeData;

                    // Artifacts are appended to the list returned by the recursive call, so
                    // subfolders come first and artifacts follow. An artifact node's id is its
                    // name, while its label falls back to the key when the name is empty.
                    foreach (var artifacts in child.artifacts_info)
                    {
                        fileTree.children.Add(new CUItreeNode()
                        {
                            id = artifacts.name,
                            label = string.IsNullOrEmpty(artifacts.name) ? artifacts.key : artifacts.name,
                            icon = artifacts.artifact_type,
                            visibility = artifacts.visibility,
                            owner = artifacts.owner,
                            updated = artifacts.updated,
                        });
                    }

                    fileTreeNodes.Add(fileTree);
                }
                return fileTreeNodes;
            }
        }
        public TreeStructure(string item)
        {
            folder_name = item;
            folder_path = string.Empty;
            artifacts_info = new List<ArtifactInfo>();
            children = new List<TreeStructure>();
        }
        public TreeStructure(string item, string path)
        {
            folder_name = item;
            folder_path = path;
            artifacts_info = new List<ArtifactInfo>();
            children = new List<TreeStructure>();
        }

        public TreeStructure(string item, string path, ArtifactInfo arft)
        {
            folder_name = item;
            folder_path = path;
            artifacts_info = new List<ArtifactInfo>();
            artifacts_info.Add(arft);
            children = new List<TreeStructure>();
        }

        /// <summary>
        /// Files one artifact into the tree rooted at treeStruct and returns that root. Trace for
        /// "$root/Sales/Q1": $root keeps the path at $root and counts as present. Sales makes
        /// $root/Sales and is added under the root. Q1 makes $root/Sales/Q1, is added under Sales
        /// and, as the last segment, receives the artifact.
        /// </summary>
        public TreeStructure AddChild(TreeStructure treeStruct, ArtifactInfo artf)
        {
            // artf.folder must be non-null, since Split is called on it directly.
            string[] folderHyrerachy = artf.folder.Split(new string[] { "/" }, StringSplitOptions.None);
            string folderPath = "$root";
            string folderName = string.Empty;
            int i = 0;
            foreach (var item in folderHyrerachy)
            {
                folderName = item;
                if ((item != "$root") && (item != ""))
                {
                    folderPath += "/" + item;
                }
                // An empty folder string splits into one empty segment, which files the artifact
                // under a child named "No folder assigned" with path $root.
                if ((item == "") && (folderHyrerachy.Length == 1))
                {
                    folderName = "No folder assigned";
                    folderPath = "$root";
                }
                else if (item == "")
                {
                    // An empty segment within a longer path, as from the leading slash in
                    // "/Sales", is treated as the root itself.
                    folderName = "$root";
                    folderPath = "$root";
                }

                // Presence is judged by name and full path together, so same-named folders under
                // different parents stay separate nodes.
                if (IsTreeNodePresent(folderName, folderPath, treeStruct))
                {
                    // Only the last segment receives the artifact; earlier segments only make sure
                    // the folder chain exists.
                    if (i == folderHyrerachy.Length - 1)
                    {
                        treeStruct = AddArtifactDetailToNode(treeStruct, artf, folderName, folderPath);
                    }
                    i++;
                }
                else
                {
                    treeStruct = AddTreeStructureNode(treeStruct, folderName, folderPath);
                    if (i == folderHyrerachy.Length - 1)
                    {
                        treeStruct = AddArtifactDetailToNode(treeStruct, artf, folderName, folderPath);
                    }
                    i++;
                }
            }
            return treeStruct;
        }

        /// <summary>
        /// Searches the whole subtree depth-first for a child matching both name and path. The name
        /// $root or an empty name counts as present without searching, since the root is the tree
        /// passed in.
        /// </summary>
        public bool IsTreeNodePresent(string folder, string folderPath, TreeStructure treeStruct)
        {
            if ((folder == "$root") || (string.IsNullOrEmpty(folder)))
            {
                return true;
            }

            foreach (TreeStructure child in treeStruct.children)
            {
                if ((child.folder_name == folder) && (child.folder_path == folderPath))
                {
                    return true;
                }
                else
                {
                    if (IsTreeNodePresent(folder, folderPath, child))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches the children of treeStruct depth-first for the node with this name and path and
        /// adds the artifact there. The break stops scanning siblings once a direct child matches.
        /// treeStruct itself is never compared against folder and folderPath.
        /// </summary>
        public TreeStructure AddArtifactDetailToNode(TreeStructure treeStruct, ArtifactInfo artf, string folder, string folderPath)
        {

            foreach (TreeStructure child in treeStruct.children)
            {
                if ((child.folder_name == folder) && (child.folder_path == folderPath))
                {
                    child.artifacts_info.Add(artf);
                    break;
                }
                else
                {
                    AddArtifactDetailToNode(child, artf, folder, folderPath);
                }
            }
            return treeStruct;
        }

        /// <summary>
        /// Derives the parent path by deleting "/" + folder from folderPath; for Q1 at
        /// $root/Sales/Q1 that gives $root/Sales. The new node goes directly under treeStruct when
        /// the result is $root, otherwise under the descendant whose path equals it, found
        /// depth-first.
        /// </summary>
        public TreeStructure AddTreeStructureNode(TreeStructure treeStruct, string folder, string folderPath)
        {
            if (folder == "$root")
            {
                return treeStruct;
            }

            string subFolderPath = folderPath.Replace("/" + folder, "");

            if (subFolderPath == "$root")
            {
                TreeStructure childTreeNode = new TreeStructure(folder, folderPath);
                childTreeNode.parent_node = treeStruct;
                treeStruct.children.Add(childTreeNode);

                return treeStruct;
            }
            else
            {
                foreach (TreeStructure child in treeStruct.children)
                {
                    if (child.folder_path == subFolderPath)
                    {
                        TreeStructure childTreeNode = new TreeStructure(folder, folderPath);
                        childTreeNode.parent_node = child;
                        child.children.Add(childTreeNode);
                        break;
                    }
                    else
                    {
                        AddTreeStructureNode(child, folder, folderPath);
                    }
                }
            }
            return treeStruct;
        }
    }

    /// <summary>
    /// Node shape for the UI tree. Folder nodes use the folder name as id with the ticfolder-close
    /// icon, artifact nodes use their type as icon, and visible starts as the string "true".
    /// </summary>
    public class CUItreeNode
    {
        public string id { get; set; }

        public string label { get; set; }

        public string icon { get; set; }

        public string visibility { get; set; }

        public string owner { get; set; }

        public string updated { get; set; }

        /// <summary>
        /// children stays null unless set; CUITreeData assigns it for folder nodes and leaves it
        /// null on artifact nodes.
        /// </summary>
        public List<CUItreeNode> children;

        public string visible = "true";
    }
}
