/*
 * Builds a folder tree in which each node holds a name, a path, an id and a list of child nodes.
 * AddChild creates the child, appends it to Children and returns it, so callers can keep adding
 * beneath it.
 */
using System;

using System.Collections.Generic;







namespace Quest.Analytics.Utils

{
    public class TreeStructure

    {

        public String FolderName { get; set; }



        public String FolderPath { get; set; }



        /// <summary>
        /// Both constructors reset id to -1; nothing here assigns any other value.
        /// </summary>
        public int id = -1;

        public List<TreeStructure> Children;



        public TreeStructure(string item)
        {

            FolderName = item;

            FolderPath = string.Empty;

            id = -1;

            Children = new List<TreeStructure>();

        }



        public TreeStructure(string item, string path)
        {

            FolderName = item;

            FolderPath = path;

            id = -1;

            Children = new List<TreeStructure>();

        }



        public TreeStructure AddChild(String FolderName, String folderPath)
        {

            TreeStructure childStructure = new TreeStructure(FolderName, folderPath);

            Children.Add(childStructure);

            return childStructure;

        }



        public TreeStructure AddChild(String FolderName)
        {

            TreeStructure childStructure = new TreeStructure(FolderName);

            Children.Add(childStructure);

            return childStructure;

        }



    }

}
