// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;

namespace Quest.Toad.Notification
{
    /// <summary>A notification by the taskbar: a balloon that runs the handler when clicked.</summary>
    public static class ToadTaskbarNotification
    {
        public static void Show(string title, string message, EventHandler onClick)
        {
            if (Quest.Toad.Util.Global.BatchMode) return;
            var icon = new NotifyIcon { Icon = System.Drawing.SystemIcons.Information, Visible = true, BalloonTipTitle = title, BalloonTipText = message };
            if (onClick != null) icon.BalloonTipClicked += onClick;
            icon.BalloonTipClosed += (s, e) => icon.Dispose();
            icon.ShowBalloonTip(10000);
        }
    }
}
