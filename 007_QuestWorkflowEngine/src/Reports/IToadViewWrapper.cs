/*
 * Declares the file and editor operations a virtual-view wrapper supplies: XML save and load,
 * moving and deleting files, refreshing contents, and opening items in an editor.
 */
using Quest.Toad;
using Quest.Toad.VirtualViews;

namespace Quest.WorkflowEngine.Reports
{
	public interface IToadViewWrapper
	{
		void SaveXml(VirtualViewItem viewItem);

		void MoveFile(string fileName, string newPath);

		void VirtViewsContentsRefreshToadView();

		void VirtViewsContentsRefresh();

		void OpenAndSendToEditor(VirtualViewItem virtualViewItem);

		void DeleteFile(string fileName);

		VirtualViewItem LoadFromXml(string s);
	}
}
