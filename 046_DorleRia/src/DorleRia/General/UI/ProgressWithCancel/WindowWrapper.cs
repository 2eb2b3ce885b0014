// Own code: a window known only by its handle, to own a dialog.
using System;
using System.Windows.Forms;

namespace DorleRia.General.UI.ProgressWithCancel
{
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
