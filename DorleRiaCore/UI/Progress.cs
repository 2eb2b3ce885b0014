// Own code: the progress and synchronisation interfaces the engine's commands report through.
using System;
using System.ComponentModel;

namespace DorleRia.General.SysInterfaces
{
    /// <summary>A progress display a long command writes its state to.</summary>
    public interface IProgressStatus
    {
        event EventHandlerAdv Abort;
        bool AbortEnable { get; set; }
        void Init();
        void Deinit();
        void RepaintProgress();
        void SetCaption(string sCaption);
        void SetMessage(string sMessage);
        void SetErrorText(string text);
        void ClearErrorText();
        void SetCurrentIndex(int nIndex);
        int GetCurrentIndex();
        void SetIndexInterval(int nBeginIndex, int nEndIndex);
        void SetIndexInterval(Interval intervalIndex);
        Interval GetIndexInterval();
    }
}

namespace DorleRia.General.SysInterfaces
{
    // Calls a progress display runs on its own thread (through BeginInvoke) when asked from a worker thread.
    public delegate void Init_IProgressStatus_Invoker();
    public delegate void Deinit_IProgressStatus_Invoker();
    public delegate void RepaintProgress_IProgressStatus_Invoker();
    public delegate void SetErrorText_ICommandProgress_Invoker(string text);
    public delegate void ClearErrorText_ICommandProgress_Invoker();
}

namespace DorleRia.General.SysInterfaces.Progress
{
    /// <summary>An object that runs a call on the thread that owns it (a control), also when asked from a worker thread.</summary>
    public interface ISynchronizeInvokeAdv : ISynchronizeInvoke
    {
    }
}
