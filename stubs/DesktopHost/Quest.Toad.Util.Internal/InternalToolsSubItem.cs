// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Util.Internal
{
    /// <summary>The "internal tools" submenu: actions a plug-in registers for testing (the stand-in keeps them in a list the host can show).</summary>
    public static class InternalToolsSubItem
    {
        public sealed class InternalTool
        {
            public InternalTool(Action action, string caption, int imageIndex) { Action = action; Caption = caption; ImageIndex = imageIndex; }
            public Action Action { get; private set; }
            public string Caption { get; private set; }
            public int ImageIndex { get; private set; }
        }

        private static readonly List<InternalTool> tools = new List<InternalTool>();

        public static void RegisterAction(Action action, string caption, int imageIndex)
        {
            lock (tools) tools.Add(new InternalTool(action, caption, imageIndex));
        }

        public static IList<InternalTool> Tools { get { lock (tools) return tools.ToArray(); } }
    }
}
