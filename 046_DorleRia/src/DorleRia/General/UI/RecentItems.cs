using System;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraBars;

using DorleRia.General.UI.Recentlist;
using DorleRia.General.Sys.ThreadUtils;

namespace DorleRia.General.UI
{
    // --<< RecentItems >>------ 04/19/2010 09:44:32 AM ------

    /// <summary>
    /// This recomputes the recent link items in the Recent tab menu when a DB is connected,
    /// or a different list of recent items is displayed in the Recent tab
    /// </summary>
    //===================================================================================
    public class RecentItems
    //===================================================================================
    {
        //=================================================================================
        // Data
        //=================================================================================
        private RecentEventArgs m_Args;

        //=================================================================================
        // Events
        //=================================================================================
        public OpenEventHandler Open;

        //---------------------------------------------------------------------------------
        // Properties
        //

        //=================================================================================
        protected RecentEventArgs Args
        {
            get { return m_Args; }
            set { if (m_Args != value) { m_Args = value; } }
        }

        //=================================================================================
        // Methods
        //

        //---------------------------------------------------------------------------------
        // Create the list of recently used connections.
        //
        //=================================================================================
        public bool RecreateRecentList(RecentEventArgs args)
        //=================================================================================
        {
            // Kept so the click handler uses the RecentType and InvokedControl of the most
            // recently built list, not the ones from when a button was made.
            Args = args;

            // always remove and recreate, in case the count changes
            //
            args.Container.ClearLinks();
            // A limit of zero or less builds no items and returns false, even when ShowRecent is
            // set.
            if (args.RecentLimitCount > 0)
            {
                if (args.ShowRecent)
                {
                    CreateItemsFromList(args);
                }

                // Tells the caller whether the list is shown; the links were cleared above either
                // way.
                return args.ShowRecent;
            }
            return false;

        } // RecreateRecentList


        //---------------------------------------------------------------------------------
        // Pair up the file names with their settings
        //
        //=================================================================================
        private void CreateItemsFromList(RecentEventArgs args)
        //=================================================================================
        {
            int count = 0;
            int idx = 1;

            // Walks from the end, so the last entry in RecentList gets menu number 1. With 12
            // entries and a limit of 5, entries 11 down to 7 become items 1 to 5.
            for (int n = args.RecentList.Count - 1; n >= 0; n--)
            {
                count++;
                CreateContainerItem(args, (string)args.RecentList[n], idx++);

                // The limit is checked after adding, so a non-empty list always yields at least
                // one item. The caller only gets here with a limit above zero.
                if (args.RecentLimitCount <= count)
                {
                    break;
                }

            } // -- for loop -- //

        } // CreateItemsFromList


        //---------------------------------------------------------------------------------
        // Create the UI buttons for a single recently used file path
        //
        //=================================================================================
        private void CreateContainerItem(RecentEventArgs args, string item, int idx)
        //=================================================================================
        {

            // The caption reads like "&3. C:\...\name.ext". The full path is kept in Tag for
            // opening and in Hint for the tooltip.
            BarButtonItem btn = new BarButtonItem(args.Container.Manager, (IntToMenuIdx(idx) + ". " + GetFriendlyFileName(item)));

            btn.Tag = item;
            btn.Hint = item;
            btn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(recentButton_ItemClick);

            args.Container.AddItem(btn);

        } // container item


        //---------------------------------------------------------------------------------
        // Accelerator key with only one digit, or with two digits.
        //
        //=================================================================================
        private string IntToMenuIdx(int nIdx)
        //=================================================================================
        {

            // Zero or less gives no prefix. Values 1 to 9 become "&n", so the digit is the
            // accelerator key. Ten becomes "1&0", which makes 0 its key. Above ten there is no
            // accelerator.
            if (nIdx <= 0) { return String.Empty; }
            if (nIdx < 10) { return ("&" + nIdx.ToString()); }
            if (nIdx > 10) { return nIdx.ToString(); }
            return "1&0";

        } // IntToMenuIdx


        //---------------------------------------------------------------------------------
        // Try to make an abbreviated path for displaying, with the ... For instance
        // C:\...\Installing_Gen_2008f.mcwbd.
        //
        //=================================================================================
        private string GetFriendlyFileName(string file)
        //=================================================================================
        {
            // Only the root and the file name are kept, whatever the depth. A relative path has an
            // empty root, so "sub\a.txt" shows as "...\a.txt".
            string friendly = Path.GetPathRoot(file) + "..." + "\\" + Path.GetFileName(file);

            return friendly;

        } // GetFriendlyFileName


        //---------------------------------------------------------------------------------
        // Notify the backing model of the request to open a DB connection settings in
        // the Recent tab.
        //
        // You might have heard of Invoke() in C#. A typical Invoke() is as follows:
        //    this.myPanel.Invoke( new MethodInvoker( deleg ), new Object[] { msg } );
        //
        // It's safe any time, but it pauses the UI thread until the
        // invoked delegate returns control. To get the UI thread back
        // just use
        //    BeginInvoke
        // instead of
        //    Invoke.
        //
        // Use Invoke() when the worker thread needs to wait synchronously for an
        // action to be performed on the UI thread or to return something to it.
        // Use BeginInvoke() to let the worker thread continue while the UI thread
        // is executing.
        //
        //=================================================================================
        private void recentButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        //=================================================================================
        {

            // With no subscriber a click does nothing.
            if (Open != null)
            {
                string file = (string)e.Item.Tag;

                switch (Args.RecentType)
                {

                    case (RecentOpenType.DirectCall):
                        {
                            Open(file);
                        }
                        break;

                    case (RecentOpenType.UseBeginInvoke):
                        {
                            // Queues Open on the thread that owns InvokedControl and returns at
                            // once. The control must have its handle created.
                            Args.InvokedControl.BeginInvoke(Open, new object[] { file });
                        }
                        break;

                    case (RecentOpenType.UseDynamicInvoke):
                        {
                            ThreadUtil.FireAndForget(Open, new object[] { file });
                        }
                        break;

                    // An unknown RecentType leaves the click unhandled.
                    default:
                        break;

                } // -- switch -- //

            } // -- if not null -- //

        } // button click


    }  // class RecentItems

} // namespace
