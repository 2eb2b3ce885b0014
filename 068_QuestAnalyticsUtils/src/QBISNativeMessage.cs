/*
 * Win32 interop for posting window messages, with a message id registered by name when the class
 * first loads.
 */
using System;


using System.Runtime.InteropServices;



namespace Quest.Analytics.Utils

{
    public static class QBISNativeMessage

    {

        [DllImport("user32")]

        public static extern bool PostMessage(IntPtr hwnd,

                                              int msg,

                                              IntPtr wparam,

                                              IntPtr lparam);

        [DllImport("user32")]

        public static extern int RegisterWindowMessage(string message);

        /// <summary>
        /// Passing this handle to PostMessage sends the message to every top-level window.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;
        public readonly static int WM_LOADSENDTOFILES = RegisterWindowMessage("WM_LOADSENDTOFILES");

    }

}
