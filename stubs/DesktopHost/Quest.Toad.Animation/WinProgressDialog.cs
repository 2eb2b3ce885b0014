// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Animation
{
    /// <summary>
    /// The host's progress dialog. Start runs the step callback until Complete reaches Total (each
    /// call returns the number of steps done so far); the flags and animation only shape the
    /// Windows dialog and are kept as given.
    /// </summary>
    public sealed class WinProgressDialog : IDisposable
    {
        [Flags]
        public enum ProgressFlags : uint
        {
            Normal = 0x0,
            Modal = 0x1,
            AutoTime = 0x2,
            NoTimeLeft = 0x4,
            NoMinimize = 0x8,
            NoProgressBar = 0x10,
            MarqueeProgress = 0x20,
            NoCancel = 0x40,
            ShowProgressBar = 0x100,
            CanCancel = 0x200,
            SmoothReverse = 0x400,
            ProgressVisible = 0x800
        }

        [Flags]
        public enum ProgressAnimations : uint
        {
            None = 0x0,
            FindingItemSrc = 0x1,
            FindingItemDest = 0x2,
            BounceClockwise = 0x4,
            ShowStepNumber = 0x8,
            Save = 0x10
        }

        public delegate uint ProgressOperationCallback();

        public WinProgressDialog(IntPtr owner) { Owner = owner; }

        public IntPtr Owner { get; private set; }
        public string Title { get; set; }
        public ProgressFlags Flags { get; set; }
        public ProgressAnimations Animation { get; set; }
        public uint Total { get; set; }
        public uint Complete { get; set; }

        public void Start(ProgressOperationCallback callback)
        {
            if (callback == null)
                return;
            do
            {
                uint done = callback();
                Complete = done <= Complete ? Complete + 1 : done;
            }
            while (Complete < Total);
        }

        public void Dispose() { }
    }
}
