// Stand-in for the desktop host's plug-in services: the main window, the current connection, the UI thread, recent files and recovery files.
using System;
using System.Collections.Generic;
using System.IO;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Util;

namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        private static readonly List<string> recentFiles = new List<string>();

        public static ToadMainForm MainForm { get { return Global.MainForm; } }

        public static Quest.Toad.Db.IConnection CurrentConnection
        {
            get { return Global.CurrentConnection; }
            set { Global.CurrentConnection = value as Quest.Toad.Db.Connection; }
        }

        public static bool InvokeRequired { get { return Global.InvokeRequired; } }

        public static void Invoke(Action action)
        {
            Global.Invoke(action);
        }

        /// <summary>Runs the delegate on the UI thread and returns its result.</summary>
        public static object Invoke(Delegate method)
        {
            if (MainForm != null && MainForm.InvokeRequired)
                return MainForm.Invoke(method);
            return method.DynamicInvoke();
        }

        /// <summary>The open connections.</summary>
        public static Quest.Toad.Db.IConnection[] Connections
        {
            get
            {
                List<Quest.Toad.Db.IConnection> list = new List<Quest.Toad.Db.IConnection>();
                foreach (Quest.Toad.Db.Connection c in Quest.Toad.ConnectionManager.ConnectionFacade.OpenConnections)
                    list.Add(c);
                return list.ToArray();
            }
        }

        [System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        public static void BeginInvoke(Action action)
        {
            if (MainForm != null && MainForm.IsHandleCreated)
                MainForm.BeginInvoke(action);
            else
                action();
        }

        public static IList<string> RecentFiles { get { return recentFiles; } }

        public static void AddRecentFile(string file)
        {
            recentFiles.Remove(file);
            recentFiles.Insert(0, file);
        }

        /// <summary>The auto-recovery copy of a document (its file name with ".recover" added).</summary>
        public static void DeleteRecoveryFile(IDocumentForm document)
        {
            if (document == null || string.IsNullOrEmpty(document.FileName))
                return;
            string recovery = document.FileName + ".recover";
            if (File.Exists(recovery))
                File.Delete(recovery);
        }
    }
}
