/*
 * Wraps virtual-view operations and file moves and deletes so that failures in saving, moving or
 * deleting are logged instead of thrown, while refresh, open and load calls pass straight through.
 */
using Quest.Toad.VirtualViews;
using Quest.Toad.Gui;
using System;

namespace Quest.WorkflowEngine.Reports
{
    public class ToadViewWrapper : IToadViewWrapper
    {
        public void SaveXml(VirtualViewItem viewItem)
        {
            try
            {
                viewItem.SaveXML();
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
            }
        }

        /// <summary>
        /// A failed move is only logged, so callers cannot tell whether the file moved.
        /// </summary>
        public void MoveFile(string fileName, string newPath)
        {
            try
            {
                System.IO.File.Move(fileName,newPath);
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
            }
        }

        public void VirtViewsContentsRefresh()
        {
            VirtualViewsContents.Refresh();
        }

        public void VirtViewsContentsRefreshToadView()
        {
            VirtualViewsContents.RefreshToadView();
        }

        public void OpenAndSendToEditor(VirtualViewItem virtualViewItem)
        {
            VirtualViewsContents.OpenAndSendToEditor(virtualViewItem);
        }

        /// <summary>
        /// Returns silently for a missing file; a failed delete is only logged.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
            {
                return;
            }

            try
            {
                System.IO.File.Delete(fileName);
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
            }
        }

        public VirtualViewItem LoadFromXml(string s)
        {
            return VirtualViewItem.LoadFromXml(s);
        }
    }
}
