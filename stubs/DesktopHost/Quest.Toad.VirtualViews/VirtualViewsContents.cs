// Stand-in for the desktop host's Toad Views manager: the views saved under the Toad Views folder.
using System;
using System.Collections.Generic;
using System.IO;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.VirtualViews.ToadView;

namespace Quest.Toad.VirtualViews
{
    public static class VirtualViewsContents
    {
        private static readonly Dictionary<string, VirtualViewItem> views = new Dictionary<string, VirtualViewItem>(StringComparer.OrdinalIgnoreCase);

        public static string SaveLocation
        {
            get
            {
                string dir = Path.Combine(Global.ApplicationLocalData, "Toad Views");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>Raised when the list of views changed.</summary>
        public static event EventHandler Changed;

        internal static string LocalPath(string fileName)
        {
            return (fileName ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>A view by its dotted name (folder.name).</summary>
        public static VirtualViewItem FindToadView(string name)
        {
            lock (views)
            {
                VirtualViewItem item;
                return views.TryGetValue(name, out item) ? item : null;
            }
        }

        public static void RemoveToadView(string name)
        {
            lock (views)
            {
                VirtualViewItem item;
                if (views.TryGetValue(name, out item))
                {
                    views.Remove(name);
                    if (File.Exists(item.FileName))
                        File.Delete(item.FileName);
                }
            }
            Refresh();
        }

        /// <summary>Saves a new view for the query and adds it to the list.</summary>
        public static VirtualViewItem CreateNewToadView(string fileName, string statement, string database, string connectionName, IConnection connection, bool open)
        {
            string path = LocalPath(fileName);
            string name = Path.GetFileNameWithoutExtension(path);
            string location = "toadview://" + (connectionName ?? string.Empty) + "/VIEW/" + (database ?? string.Empty) + "/" + name;
            VirtualViewItem item = new VirtualViewItem
            {
                Name = name,
                FileName = path,
                ViewTrl = new ToadViewTrl(location, statement, database, connectionName, connection)
            };
            item.SaveXML();
            string key = Path.GetFileName(Path.GetDirectoryName(path)) + "." + name;
            lock (views)
                views[key] = item;
            Refresh();
            return item;
        }

        public static void Refresh()
        {
            Changed?.Invoke(null, EventArgs.Empty);
        }

        public static void RefreshToadView()
        {
            Refresh();
        }

        /// <summary>Opens the view's query in an editor: here its query is made the current connection's last statement.</summary>
        public static void OpenAndSendToEditor(VirtualViewItem item)
        {
            if (item == null || item.ViewTrl == null)
                return;
            Global.CurrentConnection = item.ViewTrl.Connection as Connection ?? Global.CurrentConnection;
            OpenRequested?.Invoke(null, new ToadViewEventArgs(item));
        }

        /// <summary>Raised when a view is to be opened in an editor (the editor plug-in handles it).</summary>
        public static event EventHandler<ToadViewEventArgs> OpenRequested;
    }
}
